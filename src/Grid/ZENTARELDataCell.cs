/*
 * Holds one grid cell: its value, a selection flag, and the column and row it was built for, which
 * can't change afterwards. The value starts as an empty string rather than null, so reading a cell
 * that was never set gives "".
 */
namespace MireTix.Grid
{
    public class ZENTARELDataCell
    {
        object value;
        bool isSelected;
        ZENTARELDataColumn column;
        ZENTARELDataRow row;

        public ZENTARELDataCell(ZENTARELDataColumn _column, ZENTARELDataRow _row)
        {
            column = _column;
            row = _row;
            value = "";
            isSelected = false;
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        public ZENTARELDataColumn Column
        {
            get { return column; }
        }

        public ZENTARELDataRow Row
        {
            get { return row; }
        }
    }
}
