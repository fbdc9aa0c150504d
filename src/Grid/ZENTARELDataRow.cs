/*
 * One table row: it holds a cell for each column, a selection flag and the row's index.
 */
using System;

namespace MireTix.Grid
{
    public class ZENTARELDataRow
    {
        ZENTARELDataCell[] cells;
        bool isSelected;
        int index;

        /// <summary>
        /// Leaves the row with no cells and index -1.
        /// </summary>
        private ZENTARELDataRow()
        {
            cells = null;
            isSelected = false;
            index = -1;
        }

        public ZENTARELDataRow(ZENTARELDataColumn[] columns, int _index)
        {
            // One cell per column, in column order, each linked to its column and to this row; the
            // grid reads Cells[i] for column i.
            cells = new ZENTARELDataCell[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                cells[i] = new ZENTARELDataCell(columns[i], this);
            index = _index;
            isSelected = false;
        }

        public ZENTARELDataCell[] Cells
        {
            get { return cells; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
