// Stand-in for Codejock's Xtreme PropertyGrid, an ActiveX control for Windows that no registry serves:
// a control that a program fills with categories and child items, and that shows them with their values
// and read-only state. Its collections count from 1, as the ActiveX control's do.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XtremePropertyGrid
{
	public enum PropertyItemType { PropertyItemCategory, PropertyItemString, PropertyItemNumber, PropertyItemBool }

	/// <summary>Items counted from 1.</summary>
	public class PropertyGridItems
	{
		private List<PropertyGridItem> items = new List<PropertyGridItem>();
		private Control owner;

		internal PropertyGridItems(Control _owner)
		{
			owner = _owner;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public PropertyGridItem this[int index]
		{
			get { return items[index - 1]; }
		}

		internal PropertyGridItem Add(PropertyItemType type, string caption, object value)
		{
			PropertyGridItem item = new PropertyGridItem(owner, type, caption, value);
			items.Add(item);
			owner.Invalidate();
			return item;
		}
	}

	public class PropertyGridItem
	{
		private Control owner;
		private bool readOnly;
		private object value;

		internal PropertyGridItem(Control _owner, PropertyItemType type, string caption, object _value)
		{
			owner = _owner;
			Type = type;
			Caption = caption;
			value = _value;
			Childs = new PropertyGridItems(owner);
		}

		public PropertyItemType Type { get; private set; }

		public string Caption { get; private set; }

		public PropertyGridItems Childs { get; private set; }

		public object Value
		{
			get { return value; }
			set { this.value = value; owner.Invalidate(); }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; owner.Invalidate(); }
		}

		public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
		{
			return Childs.Add(type, caption, value);
		}
	}
}

namespace AxXtremePropertyGrid
{
	using XtremePropertyGrid;

	/// <summary>The property grid control: its categories, each line a caption and a value, read-only ones greyed.</summary>
	public class AxPropertyGrid : Control, ISupportInitialize
	{
		public AxPropertyGrid()
		{
			Categories = new PropertyGridItems(this);
			BackColor = Color.White;
			DoubleBuffered = true;
		}

		/// <summary>
		/// Stores the state and never reads it, unlike an AxHost wrapper, which restores the
		/// ActiveX control's saved properties from it.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public PropertyGridItems Categories { get; private set; }

		public PropertyGridItem AddCategory(string caption)
		{
			return Categories.Add(PropertyItemType.PropertyItemCategory, caption, null);
		}

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			int y = 0;
			for (int i = 1; i <= Categories.Count; i++)
				y = PaintItem(e.Graphics, Categories[i], 0, y);
		}

		private int PaintItem(Graphics g, PropertyGridItem item, int indent, int y)
		{
			int height = Font.Height + 4;
			int middle = Width / 2;
			if (item.Type == PropertyItemType.PropertyItemCategory)
			{
				g.FillRectangle(SystemBrushes.Control, 0, y, Width, height);
				using (Font bold = new Font(Font, FontStyle.Bold))
					g.DrawString(item.Caption, bold, SystemBrushes.ControlText, indent + 2, y + 2);
			}
			else
			{
				Brush text = item.ReadOnly ? SystemBrushes.GrayText : SystemBrushes.ControlText;
				g.DrawString(item.Caption, Font, text, indent + 2, y + 2);
				g.DrawString(Convert.ToString(item.Value), Font, text, middle + 2, y + 2);
				g.DrawLine(SystemPens.Control, middle, y, middle, y + height);
				g.DrawLine(SystemPens.Control, 0, y + height - 1, Width, y + height - 1);
			}
			y += height;
			for (int i = 1; i <= item.Childs.Count; i++)
				y = PaintItem(g, item.Childs[i], indent + 12, y);
			return y;
		}
	}
}
