using System;

namespace MireTix.PropertyGrid
{
    /// <summary>
    /// Type of an item of the visual property grid
    /// </summary>
    public enum VisualPropertyGridItemType
    {
        /// <summary>
        /// None is 0, so it is the default value of this type.
        /// </summary>
        None = 0,
        Category = 1,
        Integer = 2,
        Float = 3,
        Double = 4,
        String = 5,
        Enumeration = 6,
        Color = 7
    };
}
