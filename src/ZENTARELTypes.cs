using System;

/// <summary>
/// Handler called when the in-place button of a property is pressed
/// </summary>
/// <param name="e">parameters</param>
public delegate void OnInPlaceButtonDown_Delegate(MireTix.ZENTARELPropertyInPlaceButtonDownEventArgs e);

/// <summary>
/// Handler called when the value of a property changes
/// </summary>
/// <param name="e">parameters</param>
public delegate void OnValueChanged_Delegate(MireTix.ZENTARELPropertyValueChangedEventArgs e);

namespace MireTix
{
    /// <summary>
    /// Indicates how the cursor is shown
    /// </summary>
    public enum CursorViewType
    {
        /// <summary>
        /// Starts at 1, so a default value of 0 names no cursor view type.
        /// </summary>
        Normal = 1,
        VerticalLine = 2
    };

    /// <summary>
    /// Type of an item of the property grid
    /// </summary>
    public enum ZENTARELPropertyGridItemType
    {
        /// <summary>
        /// Numbers differ from VisualPropertyGridItemType (Float is 2 here, 3 there), so do not
        /// convert between the two by casting.
        /// </summary>
        None = 0,
        Integer = 1,
        Float = 2,
        String = 3,
        Boolean = 4,
        Color = 5,
        Font = 6,
        Enum = 7,
        Picture = 8,
        BitmapArray = 9,
        Category = 10
    };
}
