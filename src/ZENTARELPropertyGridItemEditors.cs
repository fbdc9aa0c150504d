using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MireTix
{
	/// <summary>
	/// Drops down an Enum item's captions and returns the one chosen.
	/// </summary>
	public class ZENTARELPropertyGridItemEnumEditor : UITypeEditor
	{
		public Control DropDownControl;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// DropDownControl must hold a ZENTARELPropertyGridEnumDropDown before the grid edits,
			// or this cast throws.
			ZENTARELPropertyGridEnumDropDown dropDown = (ZENTARELPropertyGridEnumDropDown)DropDownControl;
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without the editor service, as when the editor is not used from a property grid, the
			// value comes back unchanged.
			if (service == null)
				return value;

			// the drop-down selects in the item as it is clicked: the choice is put back and returned,
			// so that the grid sets it through the descriptor and sees the change
			int previous = dropDown.Enumeration.SelectedIndex;
			dropDown.Service = service;
			// This blocks until the drop-down closes, so the choice can be read on the next line.
			service.DropDownControl(dropDown);
			string chosen = dropDown.SelectedItemEnum;
			dropDown.Enumeration.SelectedIndex = previous;
			return chosen;
		}
	}

	/// <summary>
	/// Drops down a BitmapArray item's bitmaps with their descriptions, returns the one chosen and paints it in the value's box.
	/// </summary>
	public class ZENTARELPropertyGridItemBitmapArrayEditor : UITypeEditor
	{
		public Control DropDownControl;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// DropDownControl must hold a ZENTARELPropertyGridBitmapDropDown before the grid
			// edits, or this cast throws.
			ZENTARELPropertyGridBitmapDropDown dropDown = (ZENTARELPropertyGridBitmapDropDown)DropDownControl;
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;

			int previous = dropDown.SelectedBitmapIndex;
			dropDown.Service = service;
			service.DropDownControl(dropDown);
			Bitmap chosen = dropDown.SelectedBitmap;
			// Selecting in the drop-down changes the item itself, so its earlier bitmap is put
			// back here. An index of -1 means there was none, which restores null.
			dropDown.SelectedBitmap = previous == -1 ? null : dropDown.BitmapArray.GetBitmap(previous).Bitmap;
			return chosen;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			// Only a Bitmap is painted, and it is stretched to fill the box. Any other value
			// leaves the box empty.
			if (e.Value is Bitmap)
				e.Graphics.DrawImage((Bitmap)e.Value, e.Bounds);
		}
	}
}
