using System;
using System.ComponentModel;
using System.Drawing;

namespace MireTix
{
	/// <summary>
	/// The property that the grid shows for an item: made from the item's first reflected property,
	/// it reads and writes the item's value and reports the converter, editor and texts that the container sets.
	/// </summary>
	public class ZENTARELPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor baseDescriptor;
		private ZENTARELPropertyGridItem item;

		public TypeConverter InternalConverter;
		public bool InternalIsReadOnly;
		public object InternalEditor;
		public string InternalCategory;
		public string InternalDescription;
		public string InternalDisplayName;

		public ZENTARELPropertyDescriptor(PropertyDescriptor descriptor) : base(descriptor)
		{
			baseDescriptor = descriptor;
			InternalConverter = null;
			InternalIsReadOnly = false;
			InternalEditor = null;
			InternalCategory = "";
			InternalDescription = "";
			InternalDisplayName = descriptor.DisplayName;
			item = null;

			// Enum items get their converter here. GetProperties then chains a category converter
			// into it rather than replacing it.
			if (descriptor.ComponentType == typeof(ZENTARELPropertyGridItemEnum))
				InternalConverter = new ZENTARELPropertyGridItemEnumConverter();
		}

		public ZENTARELPropertyGridItem InternalItem
		{
			get
			{
				return item;
			}
			set
			{
				item = value;
				// Only the enum converter needs the item, for its names. Set InternalItem after
				// the converter is settled, or the link is lost.
				if (InternalConverter is ZENTARELPropertyGridItemEnumConverter)
					((ZENTARELPropertyGridItemEnumConverter)InternalConverter).EnumListToConvert = (ZENTARELPropertyGridItemEnum)item;
			}
		}

		// every item's first property has the same name ("Value"): the grid tells them apart by their names
		public override string Name
		{
			get { return InternalCategory + "." + InternalDisplayName; }
		}

		public override Type ComponentType
		{
			get { return baseDescriptor.ComponentType; }
		}

		public override Type PropertyType
		{
			get
			{
				// Enums show and edit as their selected name and bitmap arrays as the selected
				// Bitmap, matching GetValue and SetValue below.
				if (baseDescriptor.ComponentType == typeof(ZENTARELPropertyGridItemEnum))
					return typeof(string);
				if (baseDescriptor.ComponentType == typeof(ZENTARELPropertyGridItemBitmapArray))
					return typeof(Bitmap);
				// Mono's grid raises no value change for a sub-item whose parent's type is a value type
				if (item != null && item.SubItems.Count > 0)
					return typeof(object);
				return baseDescriptor.PropertyType;
			}
		}

		public override bool IsReadOnly
		{
			get { return InternalIsReadOnly; }
		}

		public override TypeConverter Converter
		{
			get
			{
				if (InternalConverter != null)
					return InternalConverter;
				// With no converter of its own, this falls back to the default for the type
				// reported above.
				return TypeDescriptor.GetConverter(PropertyType);
			}
		}

		public override object GetEditor(Type editorBaseType)
		{
			if (InternalEditor != null)
				return InternalEditor;
			return base.GetEditor(editorBaseType);
		}

		public override string Category
		{
			get { return InternalCategory; }
		}

		public override string Description
		{
			get { return InternalDescription; }
		}

		public override string DisplayName
		{
			get { return InternalDisplayName; }
		}

		// the component the grid hands is the container or the parent's value: the value is the item's
		public override object GetValue(object component)
		{
			// InternalItem must be set before the grid reads or writes; a null item throws here.
			if (item.ItemType == ZENTARELPropertyGridItemType.Enum)
				return ((ZENTARELPropertyGridItemEnum)item).GetSelectedEnum();

			if (item.ItemType == ZENTARELPropertyGridItemType.BitmapArray)
			{
				ZENTARELPropertyGridItemBitmapArray bitmaps = (ZENTARELPropertyGridItemBitmapArray)item;
				// -1 means no bitmap is chosen, shown as an empty value.
				if (bitmaps.SelectedBitmapIndex == -1)
					return null;
				return bitmaps.GetBitmap(bitmaps.SelectedBitmapIndex).Bitmap;
			}

			return baseDescriptor.GetValue(item);
		}

		public override void SetValue(object component, object value)
		{
			if (item.ItemType == ZENTARELPropertyGridItemType.Enum)
				((ZENTARELPropertyGridItemEnum)item).SetSelectedIndexByString((string)value);
			else if (item.ItemType == ZENTARELPropertyGridItemType.BitmapArray)
				((ZENTARELPropertyGridItemBitmapArray)item).SelectedBitmapIndex =
					((ZENTARELPropertyGridItemBitmapArray)item).GetBitmapIndex((Bitmap)value);
			else
				baseDescriptor.SetValue(item, value);

			// Raised for every write, enum and bitmap ones included.
			OnValueChanged(component, EventArgs.Empty);
		}

		/// <summary>
		/// Values have no default, so the grid offers no reset and never draws a value as changed.
		/// </summary>
		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
