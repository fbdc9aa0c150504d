/*
 * Holds the drawing settings of one header: flat or gradient style, the two colours used for the
 * header box, and the colours of the header text, cell background, cell text and cell box. The
 * grid reads one instance for its row headers and one per column for that column's header and
 * cells. The constructor sets a flat White-to-DarkGray look with black text on white cells.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MireTix.Grid
{
    public class ZENTARELDataHeader
    {
        ZENTARELDataHeaderStyle style;
        ZENTARELDataHeaderGradientDirection gradientDirection;
        /// <summary>
        /// For the Flat style these two colours are averaged for the fill and used for the edge
        /// highlights; for the gradient style they are the top and bottom of the blend.
        /// </summary>
        Color gradientColorStart;
        Color gradientColorEnd;
        Color cellBackgroundColor;
        Color cellForegroundColor;
        Color headerTextColor;

        Color cellBoxColor;

        public ZENTARELDataHeader()
        {
            style = ZENTARELDataHeaderStyle.Flat;
            gradientDirection = ZENTARELDataHeaderGradientDirection.TopToBottom;
            gradientColorStart = Color.White;
            gradientColorEnd = Color.DarkGray;
            cellBackgroundColor = Color.White;
            cellForegroundColor = Color.Black;
            headerTextColor = Color.Black;
            cellBoxColor = Color.DarkGray;
        }

        public ZENTARELDataHeaderStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public ZENTARELDataHeaderGradientDirection GradientDirection
        {
            get { return gradientDirection; }
            set { gradientDirection = value; }
        }

        public Color GradientColorStart
        {
            get { return gradientColorStart; }
            set { gradientColorStart = value; }
        }

        public Color GradientColorEnd
        {
            get { return gradientColorEnd; }
            set { gradientColorEnd = value; }
        }

        public Color CellBackgroundColor
        {
            get { return cellBackgroundColor; }
            set { cellBackgroundColor = value; }
        }

        public Color CellForegroundColor
        {
            get { return cellForegroundColor; }
            set { cellForegroundColor = value; }
        }

        public Color HeaderTextColor
        {
            get { return headerTextColor; }
            set { headerTextColor = value; }
        }

        public Color CellBoxColor
        {
            get { return cellBoxColor; }
            set { cellBoxColor = value; }
        }
    }
}
