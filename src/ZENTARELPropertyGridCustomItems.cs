/*
 * Keeps an ordered list of bitmap descriptions for one property grid item and pairs it with a
 * drop-down control that holds a reference back to this item. Entries are added at the end and
 * found by key, by position or by bitmap. The selected index is not stored here; it is read from
 * and written to the drop-down control. The category item only sets its item type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MireTix
{
	public class ZENTARELPropertyGridItemBitmapArray : ZENTARELPropertyGridItem
	{
		ArrayList bitmapArray;
		/// <summary>
		/// Owns the selection state; replacing it through DropDownControl also replaces what
		/// SelectedBitmapIndex reports.
		/// </summary>
		ZENTARELPropertyGridBitmapDropDown dropDownControl;

		public ZENTARELPropertyGridItemBitmapArray() : base()
		{
			this.ItemType = ZENTARELPropertyGridItemType.BitmapArray;
			this.bitmapArray = new ArrayList();
			this.dropDownControl = new ZENTARELPropertyGridBitmapDropDown();
			// Gives the drop-down access to this item's list.
			this.dropDownControl.BitmapArray = this;
		}

		public ArrayList BitmapArray
		{
			get
			{
				return bitmapArray;
			}
		}

		public ZENTARELPropertyGridBitmapDropDown DropDownControl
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

		public void ClearBitmaps()
		{
			bitmapArray.Clear();
		}

		public void AddBitmap(Bitmap bitmap, string description, string key)
		{
			AddBitmap(new ZENTARELPropertyGridItemBitmapDescription(bitmap, description, key));
		}

		public void AddBitmap(ZENTARELPropertyGridItemBitmapDescription bitmapDesc)
		{
			bitmapArray.Add(bitmapDesc);
		}

		/// <summary>
		/// Keys compare case-insensitively, so "Open" matches "OPEN"; only the first match is
		/// removed, and a key with no match changes nothing.
		/// </summary>
		public void DeleteBitmap(string key)
		{
			ZENTARELPropertyGridItemBitmapDescription bitmapDesc;
			int i;

			for (i = 0; i < bitmapArray.Count; i++)
			{
				bitmapDesc = (ZENTARELPropertyGridItemBitmapDescription)bitmapArray[i];
				if (String.Compare(bitmapDesc.Key, key, true) == 0)
				{
					bitmapArray.RemoveAt(i);
					break;
				}
			}
		}

		public void DeleteBitmap(ZENTARELPropertyGridItemBitmapDescription bitmapDesc)
		{
			if (bitmapDesc != null && bitmapArray.Contains(bitmapDesc))
			{
				// Removal goes through the key lookup, so the entry removed is the first one with
				// a matching key.
				DeleteBitmap(bitmapDesc.Key);
			}
		}

		public int BitmapCount
		{
			get
			{
				return bitmapArray.Count;
			}
		}

		public int SelectedBitmapIndex
		{
			set
			{
				dropDownControl.SelectedBitmapIndex = value;
			}
			get
			{
				return dropDownControl.SelectedBitmapIndex;
			}
		}

		public ZENTARELPropertyGridItemBitmapDescription GetBitmap(int index)
		{
			// Out-of-range indexes make the ArrayList indexer throw.
			return (ZENTARELPropertyGridItemBitmapDescription)bitmapArray[index];
		}

		public ZENTARELPropertyGridItemBitmapDescription GetBitmap(string key)
		{
			ZENTARELPropertyGridItemBitmapDescription bitmapDesc;
			int i;

			for (i = 0; i < bitmapArray.Count; i++)
			{
				bitmapDesc = (ZENTARELPropertyGridItemBitmapDescription)bitmapArray[i];
				if (String.Compare(bitmapDesc.Key, key, true) == 0)
				{
					return bitmapDesc;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns -1 when no key matches, including on an empty list.
		/// </summary>
		public int GetBitmapIndex(string key)
		{
			ZENTARELPropertyGridItemBitmapDescription bitmapDesc;
			int i;

			for (i = 0; i < bitmapArray.Count; i++)
			{
				bitmapDesc = (ZENTARELPropertyGridItemBitmapDescription)bitmapArray[i];
				if (String.Compare(bitmapDesc.Key, key, true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		public int GetBitmapIndex(ZENTARELPropertyGridItemBitmapDescription bitmapDesc)
		{
			if (bitmapArray.Contains(bitmapDesc))
			{
				return GetBitmapIndex(bitmapDesc.Key);
			}
			return -1;
		}

		public int GetBitmapIndex(Bitmap bitmap)
		{
			ZENTARELPropertyGridItemBitmapDescription bitmapDesc;
			int i;

			for (i = 0; i < bitmapArray.Count; i++)
			{
				bitmapDesc = (ZENTARELPropertyGridItemBitmapDescription)bitmapArray[i];
				// Bitmap does not overload ==, so this matches the same object, not equal pixels.
				if (bitmapDesc.Bitmap == bitmap)
				{
					return i;
				}
			}
			return -1;

		}
	}

	public class ZENTARELPropertyGridItemCategory : ZENTARELPropertyGridItem
	{
		/// <summary>
		/// Adds no state beyond marking the item as a category.
		/// </summary>
		public ZENTARELPropertyGridItemCategory() : base()
		{
			this.ItemType = ZENTARELPropertyGridItemType.Category;
		}
	}
}
