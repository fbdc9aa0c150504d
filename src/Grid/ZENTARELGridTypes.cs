using System;
using System.Windows.Forms;
using MireTix;

namespace MireTix.Grid
{
    /// <summary>
    /// Indicates the direction on which the gradient color will be distributed
    /// </summary>
    public enum ZENTARELDataHeaderGradientDirection
    {
        /// <summary>
        /// From left to right
        /// </summary>
        LeftToRight,
        /// <summary>
        /// From top to bottom.
        /// </summary>
        TopToBottom
    };

    /// <summary>
    /// Indicates the style of the header
    /// </summary>
    public enum ZENTARELDataHeaderStyle
    {
        /// <summary>
        /// The color is picked from the first HeaderColor property
        /// </summary>
        Flat, 
        /// <summary>
        /// From the values of HeaderColor, the direction depends on the HeaderDirection
        /// </summary>
        Gradient 
    };

    /// <summary>
    /// Type of the data held by a column
    /// </summary>
    public enum ZENTARELDataType
    {
        /// <summary>
        /// Numbering starts at 1, so default(ZENTARELDataType), which is 0, matches no named member
        /// and must be handled separately.
        /// </summary>
        Integer = 1,
        String = 2,
        Float = 3
    };
}
