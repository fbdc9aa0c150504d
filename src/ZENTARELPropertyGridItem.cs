/*
 * Builds a tree of typed property items and turns it into property descriptor collections that a
 * property grid can show. Each node keeps its children in SubItems, AddItem creates the subclass
 * matching a type value, and lookups by Key ignore case. When the grid asks a category converter
 * for properties, it wraps each child's first property in a ZENTARELPropertyDescriptor and picks a
 * converter and editor by the child's type. It also copies the parent's PropGrid down to the
 * child, which the browser editor later needs to reach the grid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace MireTix
{
	/// <summary>
	/// Base node of the tree: holds caption, key, description and child items; the typed subclasses
	/// below add a Value.
	/// </summary>
	public class ZENTARELPropertyGridItem
	{
		public string Caption;
		public string Key;
		public string Description;
		/// <summary>
		/// Set by the typed subclasses' constructors; the converters and the browser editor branch
		/// on it rather than on the runtime type.
		/// </summary>
		public ZENTARELPropertyGridItemType ItemType;
		public bool ShowInPlaceButton;
		public ZENTARELPropertyGrid PropGrid;

		/// <summary>
		/// Children in insertion order; the indexer, GetItem(int) and the converters read it by
		/// position, and an index out of range throws from ArrayList.
		/// </summary>
		public ArrayList SubItems;

		public ZENTARELPropertyGridItem()
		{
			Caption = "";
			Key = "";
			Description = "";
			ItemType = ZENTARELPropertyGridItemType.None;
			SubItems = new ArrayList();
			ShowInPlaceButton = false;
		}

		public ZENTARELPropertyGridItem this[int index]
		{
			get
			{
				return (ZENTARELPropertyGridItem)SubItems[index];
			}
		}

		public ZENTARELPropertyGridItem AddItem(string caption, string key, string description,
			ZENTARELPropertyGridItemType type)
		{
			return AddItem(caption, key, description, type, false);
		}

		public ZENTARELPropertyGridItem AddItem(string caption, string key, string description,
			ZENTARELPropertyGridItemType type, bool buttonDown)
		{
			// An empty key falls back to the caption, so an item added as ("Size", "") can later
			// be found with GetItem("size").
			if (key == "")
				key = caption;

			ZENTARELPropertyGridItem item = null;

			if (type == ZENTARELPropertyGridItemType.Boolean)
				item = new ZENTARELPropertyGridItemBoolean();

			if (type == ZENTARELPropertyGridItemType.Category)
				item = new ZENTARELPropertyGridItemCategory();

			if (type == ZENTARELPropertyGridItemType.Color)
				item = new ZENTARELPropertyGridItemColor();

			if (type == ZENTARELPropertyGridItemType.Enum)
				item = new ZENTARELPropertyGridItemEnum();

			if (type == ZENTARELPropertyGridItemType.Float)
				item = new ZENTARELPropertyGridItemFloat();

			if (type == ZENTARELPropertyGridItemType.Font)
				item = new ZENTARELPropertyGridItemFont();

			if (type == ZENTARELPropertyGridItemType.Integer)
				item = new ZENTARELPropertyGridItemInteger();

			if (type == ZENTARELPropertyGridItemType.Picture)
				item = new ZENTARELPropertyGridItemPicture();

			if (type == ZENTARELPropertyGridItemType.String)
				item = new ZENTARELPropertyGridItemString();

			if (type == ZENTARELPropertyGridItemType.BitmapArray)
				item = new ZENTARELPropertyGridItemBitmapArray();

			// A type with no matching subclass, such as None, leaves item null, so nothing is
			// added and null is returned.
			if (item != null)
			{
				item.Caption = caption;
				item.Key = key;
				item.Description = description;

				SubItems.Add(item);

				item.ShowInPlaceButton = buttonDown;
			}

			return item;
		}

		/// <summary>
		/// Removes only the first child whose key matches without regard to case, then stops; an
		/// unknown key leaves the list unchanged.
		/// </summary>
		public void DeleteItem(string key)
		{
			int num = SubItems.Count;

			for (int i = 0; i < num; i++)
			{
				ZENTARELPropertyGridItem item = (ZENTARELPropertyGridItem)(SubItems[i]);

				if (String.Compare(item.Key, key, true) == 0)
				{
					SubItems.RemoveAt(i);
					return;
				}
			}
		}

		public void ClearItems()
		{
			SubItems.Clear();
		}

		/// <summary>
		/// Returns the first child whose key matches ignoring case, or null when none does.
		/// </summary>
		public ZENTARELPropertyGridItem GetItem(string key)
		{
			int num = SubItems.Count;

			for (int i = 0; i < num; i++)
			{
				ZENTARELPropertyGridItem item = (ZENTARELPropertyGridItem)(SubItems[i]);

				if (String.Compare(item.Key, key, true) == 0)
				{
					return item;
				}
			}

			return null;
		}

		public ZENTARELPropertyGridItem GetItem(int index)
		{
			return (ZENTARELPropertyGridItem)(SubItems[index]);
		}

		/// <summary>
		/// Searches like GetItem but returns null as soon as the first key match is not a category,
		/// without looking at later children with the same key.
		/// </summary>
		public ZENTARELPropertyGridItemCategory GetCategory(string key)
		{
			int num = SubItems.Count;

			for (int i = 0; i < num; i++)
			{
				ZENTARELPropertyGridItem item = (ZENTARELPropertyGridItem)(SubItems[i]);

				if (String.Compare(item.Key, key, true) == 0)
				{
					if (item.ItemType == ZENTARELPropertyGridItemType.Category)
						return (ZENTARELPropertyGridItemCategory)(SubItems[i]);

					return null;
				}
			}

			return null;
		}

		public int Count
		{
			get
			{
				return SubItems.Count;
			}
		}
	}

	/// <summary>
	/// Caption and key pair stored in an enum item's list.
	/// </summary>
	public class ZENTARELPropertyGridItemCaption
	{
		public string Caption;
		public string Key;

		public ZENTARELPropertyGridItemCaption()
		{
			Caption = "";
			Key = "";
		}

		public ZENTARELPropertyGridItemCaption(string caption, string key)
		{
			Caption = caption;
			Key = key;
		}
	}

	/// <summary>
	/// Editor for rows with ShowInPlaceButton set; the Modal edit style makes the grid show a
	/// button on the row.
	/// </summary>
	public class ZENTARELPropertyGridItemBrowserEditor : System.Drawing.Design.UITypeEditor
	{
		private ZENTARELPropertyGridItem item;

		public ZENTARELPropertyGridItemBrowserEditor()
		{
			item = null;
		}

		public ZENTARELPropertyGridItem Item
		{
			set
			{
				this.item = value;
			}
			get
			{
				return this.item;
			}
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return false;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
			IServiceProvider provider, object value)
		{
			// Relies on PropGrid, which the converters set when they build the row. The grid's
			// handler runs first and the value is read afterwards, so whatever the handler left in
			// the item is returned; types other than the four below return null.
			item.PropGrid.CallOnInPlaceButtonDown(item);

			if (item.ItemType == ZENTARELPropertyGridItemType.Boolean)
				return ((ZENTARELPropertyGridItemBoolean)(item)).Value;

			if (item.ItemType == ZENTARELPropertyGridItemType.Float)
				return ((ZENTARELPropertyGridItemFloat)(item)).Value;

			if (item.ItemType == ZENTARELPropertyGridItemType.Integer)
				return ((ZENTARELPropertyGridItemInteger)(item)).Value;

			if (item.ItemType == ZENTARELPropertyGridItemType.String)
				return ((ZENTARELPropertyGridItemString)(item)).Value;

			return null;
		}
	}

	/// <summary>
	/// Exposes a category's children as expandable rows in the grid.
	/// </summary>
	public class ZENTARELPropertyGridItemCategoryConverter : ArrayConverter
	{
		public ZENTARELPropertyGridItem CategoryToConvert;

		public ZENTARELPropertyGridItemCategoryConverter()
		{
			CategoryToConvert = null;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}


		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Needs CategoryToConvert set; one descriptor is built per child, in SubItems order.
			int num = CategoryToConvert.Count;
			ZENTARELPropertyDescriptor [] properties = new ZENTARELPropertyDescriptor[num];

			for (int i = 0; i < num; i++)
			{
				PropertyDescriptorCollection itemProperties = TypeDescriptor.GetProperties(CategoryToConvert[i]);

				// Each descriptor wraps the first property that TypeDescriptor reports for the
				// child item.
				ZENTARELPropertyDescriptor pd = new ZENTARELPropertyDescriptor(itemProperties[0]);
				
				// A nested category gets its own converter so it expands in turn, and its row is
				// made read-only.
				if (CategoryToConvert[i].ItemType == ZENTARELPropertyGridItemType.Category)
				{
					ZENTARELPropertyGridItemCategoryConverter conv = new ZENTARELPropertyGridItemCategoryConverter();
					conv.CategoryToConvert = (ZENTARELPropertyGridItemCategory)CategoryToConvert[i];
					pd.InternalConverter = conv;
					pd.InternalIsReadOnly = true;
				}
				else
				{
					// A non-category item with children also becomes expandable; if the descriptor
					// already carries a converter, it is cast to an enum converter and handed the
					// category converter, which switches on that converter's
					// GetPropertiesSupported.
					if (CategoryToConvert[i].SubItems.Count > 0)
					{
						ZENTARELPropertyGridItemCategoryConverter conv = new ZENTARELPropertyGridItemCategoryConverter();
						conv.CategoryToConvert = CategoryToConvert[i];

						if (pd.InternalConverter != null)
						{
							ZENTARELPropertyGridItemEnumConverter newconv = (ZENTARELPropertyGridItemEnumConverter)pd.InternalConverter;

							newconv.CategoryConverter = conv;
						}
						else
						{
							pd.InternalConverter = conv;
						}
					}
				}

				// Enum items get a drop-down editor whose list is primed with the item's current
				// selection before ValidateDropDown runs.
				if (CategoryToConvert[i].ItemType == ZENTARELPropertyGridItemType.Enum)
				{
					ZENTARELPropertyGridItemEnumEditor editor = new ZENTARELPropertyGridItemEnumEditor();

					editor.DropDownControl = ((ZENTARELPropertyGridItemEnum)CategoryToConvert[i]).DropDownControl;
					((ZENTARELPropertyGridEnumDropDown)editor.DropDownControl).SelectedItem = 
						((ZENTARELPropertyGridItemEnum)CategoryToConvert[i]).SelectedIndex;
					((ZENTARELPropertyGridEnumDropDown)editor.DropDownControl).ValidateDropDown();

					pd.InternalEditor = editor;
				}

				// Bitmap-array items likewise get a drop-down editor pointed at the item itself.
				if (CategoryToConvert[i].ItemType == ZENTARELPropertyGridItemType.BitmapArray)
				{
					ZENTARELPropertyGridItemBitmapArrayEditor editor = new ZENTARELPropertyGridItemBitmapArrayEditor();

					editor.DropDownControl = ((ZENTARELPropertyGridItemBitmapArray)CategoryToConvert[i]).DropDownControl;
					((ZENTARELPropertyGridBitmapDropDown)editor.DropDownControl).BitmapArray = 
						((ZENTARELPropertyGridItemBitmapArray)CategoryToConvert[i]);
					((ZENTARELPropertyGridBitmapDropDown)editor.DropDownControl).ValidateDropDown();

					pd.InternalEditor = editor;
				}
				
				// Checked after the enum and bitmap cases, so an in-place button replaces any
				// drop-down editor set above.
				if (CategoryToConvert[i].ShowInPlaceButton)
				{
					ZENTARELPropertyGridItemBrowserEditor browserEditor = new ZENTARELPropertyGridItemBrowserEditor();

					browserEditor.Item = CategoryToConvert[i];
					pd.InternalEditor = browserEditor;
				}

				// Rows are grouped under the parent's caption. The parent's PropGrid is pushed to
				// each child here, so deeper items receive it only when their own converter builds
				// its rows.
				pd.InternalCategory = CategoryToConvert.Caption;
				pd.InternalDescription = CategoryToConvert[i].Description;
				pd.InternalDisplayName = CategoryToConvert[i].Caption;
				pd.InternalItem = CategoryToConvert[i];
				pd.InternalItem.PropGrid = CategoryToConvert.PropGrid;

				properties[i] = pd;
			}

			return new PropertyDescriptorCollection(properties);
		}
	}

	/// <summary>
	/// Converter for enum items: offers the item's captions as a fixed list and, once
	/// CategoryConverter is set, also expands the item's child items.
	/// </summary>
	public class ZENTARELPropertyGridItemEnumConverter : ExpandableObjectConverter
	{
		public ZENTARELPropertyGridItemEnum EnumListToConvert;
		public ZENTARELPropertyGridItemCategoryConverter CategoryConverter;
		
		public ZENTARELPropertyGridItemEnumConverter()
		{
			EnumListToConvert = null;
			CategoryConverter = null;
		}

		/// <summary>
		/// Expansion is offered only after a category converter has been attached by one of the
		/// GetProperties loops.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			if (CategoryConverter != null)
				return true;
		
			return false;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
			object value, Attribute[] attributes)
		{
			// Builds the child rows the same way as the category converter does, from the item
			// held by CategoryConverter; returns null when none was attached.
			if (CategoryConverter != null)
			{
				ZENTARELPropertyGridItem cat = CategoryConverter.CategoryToConvert;
				int num = cat.Count;

				ZENTARELPropertyDescriptor [] properties = new ZENTARELPropertyDescriptor[num];

				for (int i = 0; i < num; i++)
				{
					PropertyDescriptorCollection itemProperties = TypeDescriptor.GetProperties(cat[i]);

					ZENTARELPropertyDescriptor pd = new ZENTARELPropertyDescriptor(itemProperties[0]);
					
					if (cat[i].ItemType == ZENTARELPropertyGridItemType.Category)
					{
						ZENTARELPropertyGridItemCategoryConverter conv = new ZENTARELPropertyGridItemCategoryConverter();
						conv.CategoryToConvert = (ZENTARELPropertyGridItemCategory) cat[i];
						pd.InternalConverter = conv;
						pd.InternalIsReadOnly = true;
					}
					else
					{
						if (cat[i].SubItems.Count > 0)
						{
							ZENTARELPropertyGridItemCategoryConverter conv = new ZENTARELPropertyGridItemCategoryConverter();
							conv.CategoryToConvert = cat[i];

							if (pd.InternalConverter != null)
							{
								ZENTARELPropertyGridItemEnumConverter newconv = (ZENTARELPropertyGridItemEnumConverter)pd.InternalConverter;

								newconv.CategoryConverter = conv;
							}
							else
							{
								pd.InternalConverter = conv;
							}
						}
					}

					if (cat[i].ItemType == ZENTARELPropertyGridItemType.Enum)
					{
						ZENTARELPropertyGridItemEnumEditor editor = new ZENTARELPropertyGridItemEnumEditor();

						editor.DropDownControl = ((ZENTARELPropertyGridItemEnum)cat[i]).DropDownControl;
						((ZENTARELPropertyGridEnumDropDown)editor.DropDownControl).SelectedItem = ((ZENTARELPropertyGridItemEnum)cat[i]).SelectedIndex;
						((ZENTARELPropertyGridEnumDropDown)editor.DropDownControl).ValidateDropDown();

						pd.InternalEditor = editor;
					}

					if (cat[i].ItemType == ZENTARELPropertyGridItemType.BitmapArray)
					{
						ZENTARELPropertyGridItemBitmapArrayEditor editor = new ZENTARELPropertyGridItemBitmapArrayEditor();

						editor.DropDownControl = ((ZENTARELPropertyGridItemBitmapArray)cat[i]).DropDownControl;
						((ZENTARELPropertyGridBitmapDropDown)editor.DropDownControl).BitmapArray = (ZENTARELPropertyGridItemBitmapArray)cat[i];
						((ZENTARELPropertyGridBitmapDropDown)editor.DropDownControl).ValidateDropDown();

						pd.InternalEditor = editor;
					}
				
					if (cat[i].ShowInPlaceButton)
					{
						ZENTARELPropertyGridItemBrowserEditor browserEditor = new ZENTARELPropertyGridItemBrowserEditor();

						browserEditor.Item = cat[i];
						pd.InternalEditor = browserEditor;
					}

					pd.InternalCategory = cat.Caption;
					pd.InternalDescription = cat[i].Description;
					pd.InternalDisplayName = cat[i].Caption;
					pd.InternalItem = cat[i];
					pd.InternalItem.PropGrid = cat.PropGrid;

					properties[i] = pd;
				}

				return new PropertyDescriptorCollection(properties);
			}

			return null;
		}		
		
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Needs EnumListToConvert set; captions are listed in the order they were added.
			int num = EnumListToConvert.EnumCount;

			string[] items = new string[num];

			for (int i = 0; i < num; i++)
			{
				items[i] = ((ZENTARELPropertyGridItemCaption)EnumListToConvert.Enums[i]).Caption;
			}

			return new TypeConverter.StandardValuesCollection(items);
		}

		/// <summary>
		/// True limits input to the listed captions.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}

	/// <summary>
	/// Item whose value is one entry in a list of caption and key pairs, tracked by position in
	/// selectedIndex, where -1 means nothing is selected.
	/// </summary>
	public class ZENTARELPropertyGridItemEnum : ZENTARELPropertyGridItem
	{
		private ArrayList enumList;
		private int selectedIndex;
		private ZENTARELPropertyGridEnumDropDown dropDownControl;

		public ZENTARELPropertyGridItemEnum()
		{
			enumList = new ArrayList();
			selectedIndex = -1;
			ItemType = ZENTARELPropertyGridItemType.Enum;
			// The drop-down is created once per item and linked back to it through Enumeration.
			dropDownControl = new ZENTARELPropertyGridEnumDropDown();
			dropDownControl.Enumeration = this;
		}

		public void Add(string caption, string key)
		{
			enumList.Add(new ZENTARELPropertyGridItemCaption(caption, key));
		}

		/// <summary>
		/// Clearing the list also clears the selection, so selectedIndex never points past the end.
		/// </summary>
		public void Clear()
		{
			enumList.Clear();
			selectedIndex = -1;
		}

		/// <summary>
		/// Keeps selectedIndex on the same entry: with 3 selected, deleting 1 moves it to 2,
		/// deleting 3 resets it to -1, and deleting 5 leaves it at 3.
		/// </summary>
		public void Delete(int position)
		{
			enumList.RemoveAt(position);
			if (position == selectedIndex)
				selectedIndex = -1;
			else if (position < selectedIndex)
				selectedIndex--;
		}

		public int EnumCount
		{
			get
			{
				return enumList.Count;
			}
		}

		public ArrayList Enums
		{
			get
			{
				return enumList;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				selectedIndex = value;
			}
		}

		/// <summary>
		/// Matches captions ignoring case; the first match wins, and no match leaves the selection
		/// as it was.
		/// </summary>
		public void SetSelectedIndexByString(string str)
		{
			int num = enumList.Count;

			for (int i = 0; i < num; i++)
			{
				ZENTARELPropertyGridItemCaption temp = (ZENTARELPropertyGridItemCaption)enumList[i];

				if (String.Compare(temp.Caption, str, true) == 0)
				{
					selectedIndex = i;
					return;
				}
			}
		}

		public ZENTARELPropertyGridEnumDropDown DropDownControl
		{
			get
			{
				return dropDownControl;
			}
			set
			{
				dropDownControl = value;
			}
		}

		/// <summary>
		/// Returns an empty string when nothing is selected.
		/// </summary>
		public string GetSelectedEnum()
		{
			if (selectedIndex != -1)
			{
				ZENTARELPropertyGridItemCaption item = (ZENTARELPropertyGridItemCaption)enumList[selectedIndex];
				return item.Caption;
			}
			else
			{
				return "";
			}
		}
	}

	/// <summary>
	/// Integer item; Value starts at the default of 0.
	/// </summary>
	public class ZENTARELPropertyGridItemInteger : ZENTARELPropertyGridItem
	{
		private int value_I;

		public ZENTARELPropertyGridItemInteger()
		{
			ItemType = ZENTARELPropertyGridItemType.Integer;
		}

		public int Value
		{
			get
			{
				return value_I;
			}
			set
			{
				value_I = value;
			}
		}
	}

	/// <summary>
	/// Float item; Value starts at 0.
	/// </summary>
	public class ZENTARELPropertyGridItemFloat : ZENTARELPropertyGridItem
	{
		private float value_F;

		public ZENTARELPropertyGridItemFloat()
		{
			ItemType = ZENTARELPropertyGridItemType.Float;
		}

		public float Value
		{
			get
			{
				return value_F;
			}
			set
			{
				value_F = value;
			}
		}
	}

	/// <summary>
	/// String item; Value starts as an empty string rather than null.
	/// </summary>
	public class ZENTARELPropertyGridItemString : ZENTARELPropertyGridItem
	{
		private string value_S = "";
		public ZENTARELPropertyGridItemString()
		{
			ItemType = ZENTARELPropertyGridItemType.String;
		}

		public string Value
		{
			get
			{
				return value_S;
			}
			set
			{
				value_S = value;
			}
		}
	}

	/// <summary>
	/// Boolean item; Value starts false.
	/// </summary>
	public class ZENTARELPropertyGridItemBoolean : ZENTARELPropertyGridItem
	{
		private Boolean value_B;
		
		public ZENTARELPropertyGridItemBoolean()
		{
			ItemType = ZENTARELPropertyGridItemType.Boolean;
		}

		public Boolean Value
		{
			get
			{
				return value_B;
			}
			set
			{
				value_B = value;
			}
		}
	}

	public class ZENTARELPropertyGridItemColor : ZENTARELPropertyGridItem
	{
		/// <summary>
		/// FromArgb with three arguments sets alpha to 255, so the default is opaque black.
		/// </summary>
		private System.Drawing.Color value_C = Color.FromArgb(0, 0, 0);
		
		public ZENTARELPropertyGridItemColor()
		{
			ItemType = ZENTARELPropertyGridItemType.Color;
		}

		public System.Drawing.Color Value
		{
			get
			{
				return value_C;
			}
			set
			{
				value_C = value;
			}
		}
	}

	public class ZENTARELPropertyGridItemFont : ZENTARELPropertyGridItem
	{
		/// <summary>
		/// Each font item allocates its own default font when it is created.
		/// </summary>
		private System.Drawing.Font value_F = new System.Drawing.Font("Verdana", 8.0F);
		
		public ZENTARELPropertyGridItemFont()
		{
			ItemType = ZENTARELPropertyGridItemType.Font;

		}

		public System.Drawing.Font Value
		{
			get
			{
				return value_F;
			}
			set
			{
				value_F = value;
			}
		}
	}


	public class ZENTARELPropertyGridItemPicture : ZENTARELPropertyGridItem
	{
		/// <summary>
		/// Default value is a new 8 by 8 bitmap, allocated for each picture item.
		/// </summary>
		private System.Drawing.Bitmap value_B = new System.Drawing.Bitmap(8, 8, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
		
		public ZENTARELPropertyGridItemPicture()
		{
			ItemType = ZENTARELPropertyGridItemType.Picture;
		}

		public Bitmap Value
		{
			get
			{
				return value_B;
			}
			set
			{
				value_B = value;
			}
		}
	}

	/// <summary>
	/// Pairs a bitmap with a description and key; the parameterless form starts with no bitmap and
	/// empty strings.
	/// </summary>
	public class ZENTARELPropertyGridItemBitmapDescription
	{
		private System.Drawing.Bitmap bitmap;

		private string description;

		private string key;

		public ZENTARELPropertyGridItemBitmapDescription()
		{
			bitmap = null;
			description = "";
			key = "";
		}

		public ZENTARELPropertyGridItemBitmapDescription(Bitmap _bitmap, string _description, string _key)
		{
			bitmap = _bitmap;
			description = _description;
			key = _key;
		}

		public string Description
		{
			get
			{
				return description;
			}

			set
			{
				description = value;
			}
		}

		public System.Drawing.Bitmap Bitmap
		{
			get
			{
				return bitmap;
			}

			set
			{
				bitmap = value;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}

			set
			{
				key = value;
			}
		}

	}
}
