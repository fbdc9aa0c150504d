/*
 * Describes one grid column: name, data type, index, width, selection flag and header, all of
 * which can be replaced after construction. A new column is 100 wide, unselected and has a header
 * of its own. Index is stored as given, and nothing here keeps it in step with the column's actual
 * position in a list.
 */
namespace MireTix.Grid
{
    public class ZENTARELDataColumn
    {
        string name;
        ZENTARELDataType type;
        int index;
        int width;
        bool isSelected;
        ZENTARELDataHeader header;

        public ZENTARELDataColumn(string _name, ZENTARELDataType _type, int _index)
        {
            name = _name;
            type = _type;
            index = _index;
            width = 100;
            isSelected = false;
            header = new ZENTARELDataHeader();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ZENTARELDataType Type
        {
            get { return type; }
            set { type = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        public ZENTARELDataHeader Header
        {
            get { return header; }
            set { header = value; }
        }
    }
}
