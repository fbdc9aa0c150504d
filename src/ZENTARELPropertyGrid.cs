using System;
using System.Windows.Forms;
using System.Collections;
using ADODB;
using System.ComponentModel;

namespace MireTix 
{
    ///
    /// <summary>
    ///		This container provides customization for the selected object
    /// </summary>
    public class ZENTARELPropertyContainer : ICustomTypeDescriptor
    {
        public ZENTARELPropertyGrid PropGrid;
        /// <summary>
        /// Holds only ZENTARELPropertyGridItemCategory objects; GetProperties and the grid's
        /// lookups cast every entry.
        /// </summary>
        public ArrayList Categories;
        /// <summary>
        /// Rebuilt on every GetProperties call.
        /// </summary>
        private PropertyDescriptorCollection convertedProperties;

		/// <summary>
		/// Constructor
		/// </summary>
        public ZENTARELPropertyContainer()
        {
			Categories = new ArrayList();
            PropGrid = null;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="grid">grid issued</param>
        public ZENTARELPropertyContainer(ZENTARELPropertyGrid grid)
        {
			Categories = new ArrayList();
            PropGrid = grid;
        }

        ///
        /// <summary>Get the object class name</summary>
        /// <returns>The object class name</returns>
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        ///
        /// <summary>Get the object attributes</summary>
        /// <returns>The object attributes</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        ///
        /// <summary>Get the object name</summary>
        /// <returns>The object name</returns>
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        ///
        /// <summary>Get the object converter</summary>
        /// <returns>The object converter</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        ///
        /// <summary> Get the object default event</summary>
        /// <returns>The default event</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        ///
        /// <summary> Get the object default property</summary>
        /// <returns>The default property</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        ///
        /// <summary>Get the object editor</summary>
        /// <param name="editorBaseType">the editor base type</param>
        /// <returns>The editor</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        ///
        /// <summary>Get the object events</summary>
        /// <param name="attributes">the events attributes</param>
        /// <returns>The event collection</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        ///
        /// <summary>Get the object events</summary>
        /// <returns>The event collection</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        ///
        /// <summary>Get the object properties</summary>
        /// <param name="attributes">the properties attributes</param>
        /// <returns>The property collection</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            ZENTARELPropertyDescriptor pd;                 // property descriptor
            ZENTARELPropertyDescriptor[] propertyArray;
            ZENTARELPropertyGridItemCategory currCategory; // current category
			int totalItems;				              // total number of items

            // compute the number of items
            totalItems = 0;
            // One descriptor per direct item of each category; sub-items are not listed here. Two
            // categories of 3 and 2 items give 5 descriptors.
            for (int n = 0; n < Categories.Count; n++)
            {
                currCategory = (ZENTARELPropertyGridItemCategory)Categories[n];
                totalItems = totalItems + currCategory.Count;
            }
            propertyArray = new ZENTARELPropertyDescriptor[totalItems];

			// convert each item into a property
			int iterArray = 0;
			for (int n = 0; n < Categories.Count; n++)
			{
				currCategory = (ZENTARELPropertyGridItemCategory)Categories[n];
				int itemCount = currCategory.Count;
				for (int m = 0; m < itemCount; m++)
				{
                    PropertyDescriptorCollection itemProperties = TypeDescriptor.GetProperties(currCategory[m]);
                    // Only the item's first reflected property is used; the descriptor reads and
                    // writes the value through it.
                    pd = new ZENTARELPropertyDescriptor(itemProperties[0]);
                    
					// An item that is itself a category expands through the category converter and
					// cannot be edited as a value.
					if (currCategory[m].ItemType == ZENTARELPropertyGridItemType.Category)
					{
						ZENTARELPropertyGridItemCategoryConverter converter = new ZENTARELPropertyGridItemCategoryConverter();
						converter.CategoryToConvert = (ZENTARELPropertyGridItemCategory)currCategory[m];
						pd.InternalConverter = converter;
						pd.InternalIsReadOnly = true;
					}
					else if (currCategory[m].SubItems.Count > 0)
					{
						ZENTARELPropertyGridItemCategoryConverter converter = new ZENTARELPropertyGridItemCategoryConverter();
						converter.CategoryToConvert = currCategory[m];
						// Only enum items reach this point with a converter (set by the
						// descriptor's constructor), so the cast holds. The enum keeps its names
						// and gains its children.
						if (pd.InternalConverter != null)
						{
							ZENTARELPropertyGridItemEnumConverter enumConverter = (ZENTARELPropertyGridItemEnumConverter)pd.InternalConverter;
							enumConverter.CategoryConverter = converter;
						}
						else
						{
							pd.InternalConverter = converter;
						}
					}

					// The drop-down is shared with the item, so it is primed with the current
					// selection each time the properties are rebuilt.
					if (currCategory[m].ItemType == ZENTARELPropertyGridItemType.Enum)
					{
						ZENTARELPropertyGridItemEnumEditor enumEditor = new ZENTARELPropertyGridItemEnumEditor();
						enumEditor.DropDownControl = ((ZENTARELPropertyGridItemEnum)currCategory[m]).DropDownControl;
						((ZENTARELPropertyGridEnumDropDown)enumEditor.DropDownControl).SelectedItem = 
							((ZENTARELPropertyGridItemEnum)currCategory[m]).SelectedIndex;
						((ZENTARELPropertyGridEnumDropDown)enumEditor.DropDownControl).ValidateDropDown();
						pd.InternalEditor = enumEditor;
					}

					if (currCategory[m].ItemType == ZENTARELPropertyGridItemType.BitmapArray)
					{
						ZENTARELPropertyGridItemBitmapArrayEditor bitmapEditor = new ZENTARELPropertyGridItemBitmapArrayEditor();
						bitmapEditor.DropDownControl = ((ZENTARELPropertyGridItemBitmapArray)currCategory[m]).DropDownControl;
						((ZENTARELPropertyGridBitmapDropDown)bitmapEditor.DropDownControl).BitmapArray = (ZENTARELPropertyGridItemBitmapArray)currCategory[m];
						((ZENTARELPropertyGridBitmapDropDown)bitmapEditor.DropDownControl).ValidateDropDown();
                        pd.InternalEditor = bitmapEditor;
					}

					// Checked after the enum and bitmap editors, so an in-place button replaces
					// either of them.
					if (currCategory[m].ShowInPlaceButton == true)
					{
						ZENTARELPropertyGridItemBrowserEditor browserEditor = new ZENTARELPropertyGridItemBrowserEditor();
						browserEditor.Item = currCategory[m];
						pd.InternalEditor = browserEditor;
					}

					// AddCategory keeps category captions unique, which keeps the descriptor's
					// Name (category plus caption) unique across categories.
					pd.InternalCategory = currCategory.Caption;
					pd.InternalDescription = currCategory[m].Description;
					pd.InternalDisplayName = currCategory[m].Caption;
					// Set last: this is what links an enum converter to its item.
					pd.InternalItem = currCategory[m];
                    pd.InternalItem.PropGrid = PropGrid;

					propertyArray[iterArray++] = pd;
				}
			}
			
            convertedProperties = new PropertyDescriptorCollection(propertyArray);
            return convertedProperties;
        }

        ///
        /// <summary>Get the object properties</summary>
        /// <returns>The property collection</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        ///
        /// <summary>Get the object property owner object</summary>
        /// <returns>The owner object</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The container owns every row; the descriptors ignore the component and use their own
            // item.
            return this;
        }
    }

	/// <summary>
	/// Summary description for ZENTARELPropertyGrid.
	/// </summary>
	public class ZENTARELPropertyGrid : System.Windows.Forms.PropertyGrid
	{
		private System.ComponentModel.Container components;		// component list
        /// <summary>
        /// The only object this grid ever selects. Categories are added to it and turned into rows
        /// by its GetProperties.
        /// </summary>
        private ZENTARELPropertyContainer categories;                // categories display

		public event OnValueChanged_Delegate OnValueChanged;

		public event OnInPlaceButtonDown_Delegate OnInPlaceButtonDown;

        ///
        /// <summary>
        ///		Summary of constructor
        /// </summary>
        public ZENTARELPropertyGrid()
		{
			// auto-generated
			InitializeComponent();

            // create the categories
            categories = new ZENTARELPropertyContainer(this);
            // Selecting the container makes the grid ask for its properties; it starts with no
            // categories.
            this.SelectedObject = categories;
		}

		///
		/// <summary>
		///		Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // if auto-generated is disposing
			if( disposing )
			{
                // if components are active : disposing
				if(components != null)
				{
					components.Dispose();
				}
			}

			// dispose it
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// initialize primary tags
			this.Name = @"ZENTARELPropertyGrid";
			this.Size = new System.Drawing.Size(456, 296);
		}

		#endregion

        ///
        /// <summary>
        ///		Check for category existence
        /// </summary>
        /// <param name="array">array to work on</param>
        /// <param name="key">the key to check</param>
        /// <returns>True if key exists</returns>
        public bool CheckForKey(ArrayList array, String key)
        {
            ZENTARELPropertyGridItem item;

            // iterate the categories
            for (int n = 0; n < array.Count; n++)
            {
                item = (ZENTARELPropertyGridItem)array[n];
                // Keys compare case-insensitively under the current culture. Only category entries
                // are searched deeper here, unlike the item searches below.
                if (String.Compare(item.Key, key, true) == 0) return true;
                // handle special case of category
                else if (item.ItemType == ZENTARELPropertyGridItemType.Category)
                    if (CheckForKey(((ZENTARELPropertyGridItemCategory)array[n]).SubItems, key))
                        return true;
            }

            // category not found
            return false;
        }

		///
		/// <summary>Refresh categories</summary>
		public void RefreshCategories()
		{
            // set selected object
            this.SelectedObject = categories;
			// Call after adding, removing or changing categories or items: the grid asks for rows
			// again when the object is selected anew.
			this.Refresh();
		}

		///
		/// <summary>Add category</summary>
		/// <param name="caption">the category caption</param>
		/// <param name="key">the category key, uniq</param>
		/// <param name="description">the category description</param>
		/// <returns>The property category</returns>
        public ZENTARELPropertyGridItemCategory AddCategory(String caption, String key, String description)
		{
            // An empty key falls back to the caption as given, before any spaces are added below:
            // caption "Colors" gets key "Colors". Keys are not made unique.
            if (key == "") key = caption;
			bool loop;
			ZENTARELPropertyGridItemCategory newCategory;

			// ensure unique caption
			do
			{
				// don't loop by default
				loop = false;
				
				// check name
				for (int n = 0; n < categories.Categories.Count; n++)
					if (((ZENTARELPropertyGridItemCategory)categories.Categories[n]).Caption.Equals(caption))
					{
						// A clashing caption gets a trailing space and the check repeats, since
						// the new caption may clash too. Adding "Light" three times gives "Light",
						// "Light " and "Light  ". Comparison is case-sensitive.
						caption = caption + " ";
						loop = true;
					}
			} while (loop);

            // insert category
            newCategory = new ZENTARELPropertyGridItemCategory();
            newCategory.Caption = caption;
            newCategory.Description = description;
            newCategory.Key = key;
            categories.Categories.Add(newCategory);

            return newCategory;
        }

		///
		/// <summary>Clears the current set</summary>
        public void ClearCategories()
        {
            // The grid keeps its rows until RefreshCategories.
            categories.Categories.Clear();
        }

		///
		/// <summary>Gets a property category</summary>
		/// <param name="key">the category key</param>
		/// <returns>The property category</returns>
        public ZENTARELPropertyGridItemCategory GetCategory(String key)
        {
            ZENTARELPropertyGridItemCategory category;

            // iterate until found
            for (int n = 0; n < categories.Categories.Count; n++)
            {
                category = (ZENTARELPropertyGridItemCategory)categories.Categories[n];
                // The first match wins, ignoring case; null when none matches.
                if (String.Compare(category.Key, key, true) == 0)
                    return category;
            }

            // not found
            return null;
        }

		///
		/// <summary>Gets a property category, by index</summary>
		/// <param name="index">the category index</param>
		/// <returns>The property category</returns>
        public ZENTARELPropertyGridItemCategory GetCategory(int index)
        {
            // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException.
            return (ZENTARELPropertyGridItemCategory)categories.Categories[index];
        }

		///
		/// <summary>Delete a property category</summary>
		/// <param name="key">the category key</param>
        public void DeleteCategory(String key)
        {
            ZENTARELPropertyGridItemCategory category;

            // iterate until found
            for (int n = 0; n < categories.Categories.Count; n++)
            {
                category = (ZENTARELPropertyGridItemCategory)categories.Categories[n];
                if (String.Compare(category.Key, key, true) == 0)
                {
                    // Removes only the first category with this key; an unknown key does nothing.
                    categories.Categories.RemoveAt(n);
                    break;
                }
            }
        }

        ///
        /// <summary>Search an item by key, scaning whole tree</summary>
        /// <param name="key">the item key</param>
        /// <returns>ZENTARELPropertyGridItem if found, null otherperwise</returns>
        public ZENTARELPropertyGridItem _SearchItemByKey(ArrayList array, String key)
        {
            ZENTARELPropertyGridItem result;	// result item

            // iterate each item
            for (int n = 0; n < array.Count; n++)
            {
                result = (ZENTARELPropertyGridItem)array[n];
                // if key matches
                if (String.Compare(result.Key, key, true) == 0) return result;
                // else, try to see in subitems
                if (result.SubItems.Count > 0)
                {
                    result = _SearchItemByKey(result.SubItems, key);
                    if (result != null) return result;
                }
            }

            // not found
            return null;
        }

        ///
        /// <summary>Search an item by key, scaning whole tree</summary>
        /// <param name="key">the item key</param>
        /// <returns>ZENTARELPropertyGridItem if found, null otherperwise</returns>
        public ZENTARELPropertyGridItem SearchItemByKey(String key)
        {
            return _SearchItemByKey(categories.Categories, key);
        }

        ///
        /// <summary>Search an item by caption, scaning whole tree</summary>
        /// <param name="caption">the item caption</param>
        /// <returns>ZENTARELPropertyGridItem if found, null otherperwise</returns>
        public ZENTARELPropertyGridItem _SearchItemByCaption(ArrayList array, String caption)
        {
            ZENTARELPropertyGridItem result;	// result item

            // iterate each item
            for (int n = 0; n < array.Count; n++)
            {
                result = (ZENTARELPropertyGridItem)array[n];
                // if caption matches
                if (String.Compare(result.Caption, caption, true) == 0) return result;
                // else, try to see in subitems
                if (result.SubItems.Count > 0)
                {
                    result = _SearchItemByCaption(result.SubItems, caption);
                    if (result != null) return result;
                }
            }

            // not found
            return null;
        }

        ///
        /// <summary>Search an item by caption, scaning whole tree</summary>
        /// <param name="caption">the item caption</param>
        /// <returns>ZENTARELPropertyGridItem if found, null otherperwise</returns>
        public ZENTARELPropertyGridItem SearchItemByCaption(String caption)
        {
            return _SearchItemByCaption(categories.Categories, caption);
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            // Only rows built by the container carry this descriptor, so other rows raise nothing.
            // The base method is not called, so listeners use OnValueChanged rather than the
            // grid's own event.
            if (String.Compare(e.ChangedItem.PropertyDescriptor.GetType().Name,
                "ZENTARELPropertyDescriptor", true) == 0)
            {
                ZENTARELPropertyDescriptor pd = (ZENTARELPropertyDescriptor)(e.ChangedItem.PropertyDescriptor);
                ZENTARELPropertyValueChangedEventArgs e2 =
                    new ZENTARELPropertyValueChangedEventArgs();
                e2.Item = pd.InternalItem;
				e2.Parent = null;
				// Parent is set only when the changed row sits under a row with a descriptor, as a
				// sub-item does; otherwise it stays null.
				if (e.ChangedItem.Parent != null)
					if (e.ChangedItem.Parent.PropertyDescriptor != null)
					{
						ZENTARELPropertyDescriptor pd2 =
							(ZENTARELPropertyDescriptor)(e.ChangedItem.Parent.PropertyDescriptor);
						e2.Parent = pd2.InternalItem;
					}
                if (OnValueChanged != null) OnValueChanged(e2);
            }
        }

		/// <summary>
		/// Raised for an item's in-place button; Parent is always null here.
		/// </summary>
		public void CallOnInPlaceButtonDown(ZENTARELPropertyGridItem item)
		{
            ZENTARELPropertyInPlaceButtonDownEventArgs e2 =
                new ZENTARELPropertyInPlaceButtonDownEventArgs();
            e2.Item = item;
            e2.Parent = null;
            if (OnInPlaceButtonDown != null) OnInPlaceButtonDown(e2);
		}
	} //ZENTARELPropertyGrid


	///
	/// <summary>
	///		Class for on value changed event arguments 
	/// </summary>
	public class ZENTARELPropertyValueChangedEventArgs
	{
		/// <summary>
		/// Parent is the item whose row holds the changed sub-item, or null at top level.
		/// </summary>
		private ZENTARELPropertyGridItem item;
		private ZENTARELPropertyGridItem parent;

		public ZENTARELPropertyValueChangedEventArgs()
		{
			Item = null;
			Parent = null;
		}
		public ZENTARELPropertyGridItem Parent
		{
			get { return parent; }
			set { parent = value; }
		}
		public ZENTARELPropertyGridItem Item
		{
			get { return item; }
			set { item = value; }
		}
	}

	///
	/// <summary>
	///		Class for on in place button down event arguments 
	/// </summary>
	public class ZENTARELPropertyInPlaceButtonDownEventArgs
	{
		private ZENTARELPropertyGridItem item;
		private ZENTARELPropertyGridItem parent;

		public ZENTARELPropertyInPlaceButtonDownEventArgs()
		{
			Item = null;
			Parent = null;
		}
		public ZENTARELPropertyGridItem Parent
		{
			get { return parent; }
			set { parent = value; }
		}
		public ZENTARELPropertyGridItem Item
		{
			get { return item; }
			set { item = value; }
		}
	}
} //MireTix
