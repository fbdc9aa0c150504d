/*
 * Holds one node of the grid: either a category whose SubItems are drawn beneath it, or a typed
 * property whose Value the grid displays and edits. Value is untyped, and the grid casts it
 * according to Type, reading an int index for Enumeration and an int 0xRRGGBB for Color.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace MireTix.PropertyGrid
{
public class VisualPropertyGridItem
{
    private string caption;
    private string description;
    private string key;
    private object val;
    private VisualPropertyGridItemType type;
    private List<VisualPropertyGridItem> childList; // subitems
    private List<string> enumItems;
    private bool isExpanded;

    public VisualPropertyGridItem()
    {
        caption = "";
        description = "";
        key = "";
        val = null;
        type = VisualPropertyGridItemType.None;
        childList = new List<VisualPropertyGridItem>();
        enumItems = new List<string>();
        isExpanded = false;
    }

    public VisualPropertyGridItem(string _caption, string _key, string _description, VisualPropertyGridItemType _type, object _val)
    {
        caption = _caption;
        key = _key;
        description = _description;
        type = _type;
        val = _val;
        // Only categories built with this constructor start expanded; the default constructor
        // gives type None, not expanded.
        if (type == VisualPropertyGridItemType.Category)
        {
            isExpanded = true;
        }
        else
        {
            isExpanded = false;
        }
        childList = new List<VisualPropertyGridItem>();
        enumItems = new List<string>();
    }

    public string Caption
    {
        get { return caption; }
        set { caption = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public object Value
    {
        get { return val; }
        set { val = value; }
    }

    public bool IsExpanded
    {
        get { return isExpanded; }
        set { isExpanded = value; }
    }

    public VisualPropertyGridItemType Type
    {
        get { return type; }
        set { type = value; }
    }

    public List<VisualPropertyGridItem> SubItems
    {
        get { return childList; }
    }

    public List<string> EnumItems
    {
        get { return enumItems; }
    }

    /// <summary>
    /// Sets Value to the index of the first exact, case-sensitive match, or -1 if none. For
    /// example, items "Low", "High" with "High" gives 1.
    /// </summary>
    public void SetEnumByString(string str)
    {
        val = -1;
        for (int i = 0; i < enumItems.Count; i++)
        {
            if (enumItems[i].Equals(str))
            {
                val = i;
                return;
            }
        }
    }

    public string GetEnumString()
    {
        // A null value or an index outside EnumItems yields an empty string instead of throwing.
        int idx = val == null ? -1 : (int)val;
        if (idx >= 0 && idx < enumItems.Count)
            return enumItems[idx];
        else
            return "";
    }
}
}
