/*
 * Holds a grid's columns and rows in memory, optionally backed by an ADODB recordset over an
 * Access file opened through the Jet OLE DB provider. The file constructor opens the connection
 * and reads every field as a String column, copying each record's values into the row cells. When
 * connected, AddRow, AddRowRange, UpdateCell, UpdateRow, DeleteRow and DeleteRows also write to
 * the recordset. They find a record by calling MoveFirst and then moving forward by the row's
 * stored Index. Screen-position helpers turn column widths and row positions into pixel offsets
 * from the scroll values. Dispose closes the recordset and connection and suppresses the
 * finalizer, which otherwise closes them.
 */
using System;
using System.Windows.Forms;
using MireTix.Grid;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections.Generic;
using Infragistics.Win;

namespace MireTix.Grid
{
    public class ZENTARELDataTable : IDisposable
    {
        private List<ZENTARELDataColumn> columns;
        private List<ZENTARELDataRow> rows;

        /// <summary>
        /// Both stay null for a table built in memory, and IsTableConnected reports true only when
        /// both are set.
        /// </summary>
        private ADODB.ConnectionClass accessConnection;
        private ADODB.Recordset accessRecordset;

        public ZENTARELDataTable()
        {
            columns = new List<ZENTARELDataColumn>();
            rows = new List<ZENTARELDataRow>();
            accessConnection = null;
            accessRecordset = null;

        }
        /// <summary>
        /// Only the name and type are copied from each given column, and the index is renumbered by
        /// array position, so column i gets index i.
        /// </summary>
        public ZENTARELDataTable(ZENTARELDataColumn[] _columns)
        {
            columns = new List<ZENTARELDataColumn>();
            rows = new List<ZENTARELDataRow>();

            for (int i = 0; i < _columns.Length; i++)
                columns.Add(new ZENTARELDataColumn(_columns[i].Name, _columns[i].Type, i));
            accessConnection = null;
            accessRecordset = null;
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization after
        /// closing and clearing both objects.
        /// </summary>
        ~ZENTARELDataTable()
        {
            if (accessRecordset != null)
                accessRecordset.Close();
            if (accessConnection != null)
                accessConnection.Close();
        }

        // closes the Access table now, not when the collector runs the finalizer
        public void Dispose()
        {
            if (accessRecordset != null)
                accessRecordset.Close();
            if (accessConnection != null)
                accessConnection.Close();
            accessRecordset = null;
            accessConnection = null;
            GC.SuppressFinalize(this);
        }
        public ZENTARELDataTable(string accessFilename, string tableName)
        {
            object Missing = System.Type.Missing;
            columns = new List<ZENTARELDataColumn>();
            rows = new List<ZENTARELDataRow>();

            accessConnection = new ADODB.ConnectionClass();
            accessConnection.Open(@"Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + accessFilename, "", "", -1);

            ZENTARELDataRow row;
            ZENTARELDataColumn[] colArr;


            // An empty name makes the code search the database schema for a table to read.
            if (tableName.Length == 0)
            {
                //find a table name if none was provided.
                ADODB.Recordset schemaData = accessConnection.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Missing,
                                                                         Missing);
                // GetRows returns a two-dimensional array indexed as [field, record], and in the
                // tables schema field 2 is TABLE_NAME and field 3 is TABLE_TYPE.
                object[,] schemaArr = schemaData.GetRows(-1, Missing, Missing) as object[,];
                schemaData.Close();
                string tableType;

                // If no entry has the type "table", tableName stays empty for the SELECT below.
                tableName = "";
                for (int i = 0; i <= schemaArr.GetUpperBound(1); i++)
                {
                    tableType = schemaArr[3, i].ToString().ToLower();
                    if (tableType.Equals("table"))
                    {
                        tableName = schemaArr[2, i].ToString();
                        break;
                    }
                }
            }

            accessRecordset = new ADODB.RecordsetClass();
            // Doubling each closing bracket keeps a name that contains ] inside the bracketed
            // identifier, and the dynamic optimistic cursor allows the later AddNew, Update and
            // Delete calls.
            accessRecordset.Open("SELECT * FROM [" + tableName.Replace("]", "]]") + "]", accessConnection, ADODB.CursorTypeEnum.adOpenDynamic,
                                 ADODB.LockTypeEnum.adLockOptimistic, 0);
            // Every field becomes a String column, whatever its database type.
            for (int i = 0; i < accessRecordset.Fields.Count; i++)
                columns.Add(new ZENTARELDataColumn(accessRecordset.Fields[i].Name, ZENTARELDataType.String, columns.Count));
            colArr = columns.ToArray();

            //extract our actual data into an array.
            object[,] dataArr = accessRecordset.EOF ? new object[columns.Count, 0] : accessRecordset.GetRows(-1, Missing, Missing) as object[,];
            int columnCount = columns.Count;
            // Length is fields times records, so 4 fields holding 12 values give 3 rows.
            int rowCount = dataArr.Length/columns.Count;

            //create our data structure.
            for (int i = 0; i < rowCount; i++)
            {
                // Each loaded row's Index is its position in the record order, which the update
                // and delete methods later pass to Move.
                row = new ZENTARELDataRow(colArr, rows.Count);
                rows.Add(row);
                for (int j = 0; j < columnCount; j++)
                    row.Cells[j].Value = dataArr[j, i].ToString();
            }
        }

        public void AddColumn(string name, ZENTARELDataType type)
        {
            columns.Add(new ZENTARELDataColumn(name, type, columns.Count));
        }

        public ZENTARELDataRow AddRow()
        {
            // When connected, the new row's index is the RecordCount taken before the record is
            // added, so it points at the appended record.
            ZENTARELDataRow row = new ZENTARELDataRow(columns.ToArray(), IsTableConnected ? accessRecordset.RecordCount : rows.Count);
            rows.Add(row);

            if (IsTableConnected)
            {
                // AddNew followed by Update commits an empty record, and the loop then copies back
                // whatever field values the database supplies.
                accessRecordset.AddNew(System.Type.Missing, System.Type.Missing);
                accessRecordset.Update(System.Type.Missing, System.Type.Missing);
                for (int i = 0; i < accessRecordset.Fields.Count; i++)
                    row.Cells[i].Value = accessRecordset.get_Collect(i).ToString();
            }

            return row;
        }

        public void AddRowRange(int n)
        {
            if (IsTableConnected)
            {
                ZENTARELDataRow row;
                for (int i = 0; i < n; i++)
                {
                    // Each row takes the RecordCount before its own AddNew, and a single Update
                    // after the loop commits the batch.
                    row = new ZENTARELDataRow(columns.ToArray(), accessRecordset.RecordCount);
                    rows.Add(row);
                    accessRecordset.AddNew(System.Type.Missing, System.Type.Missing);
                    for (int j = 0; j < accessRecordset.Fields.Count; j++)
                        row.Cells[j].Value = accessRecordset.get_Collect(j).ToString();
                }
                accessRecordset.Update(System.Type.Missing, System.Type.Missing);
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    ZENTARELDataRow row = new ZENTARELDataRow(columns.ToArray(), rows.Count);
                    rows.Add(row);
                }
            }
        }

        public int ColumnCount
        {
            get { return columns.Count; }
        }

        public int RowCount
        {
            get { return rows.Count; }
        }

        public ZENTARELDataRow GetRow(int index)
        {
            return rows[index];
        }

        public ZENTARELDataColumn GetColumn(int index)
        {
            return columns[index];
        }

        /// <summary>
        /// Matches by exact name and returns -1 when no column has that name.
        /// </summary>
        public int GetColumnScreenPosition(string columnName, int sbx)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Name == columnName)
                {
                    return GetColumnScreenPosition(columns[i], sbx);
                }
            }

            return -1;
        }

        /// <summary>
        /// Sums the widths of all columns before this one, adds a fixed 20 and subtracts the
        /// horizontal scroll; widths 50 and 70 before a column with sbx 30 give 20 + 120 - 30 =
        /// 110.
        /// </summary>
        public int GetColumnScreenPosition(ZENTARELDataColumn column, int sbx)
        {
            int width = 0;
            for (int i = 0; i < column.Index; i++)
            {
                width += columns[i].Width;
            }

            return 20 + width - sbx;
        }

        /// <summary>
        /// Rows above the scroll row sby give negative values; row 10 with sby 4 and fontHeight 16
        /// gives 96.
        /// </summary>
        public int GetRowScreenPosition(int rowIndex, int sby, int fontHeight)
        {
            return (rowIndex - sby)*fontHeight;
        }

        /// <summary>
        /// Finds the row by reference and uses its list position, not its stored Index; returns -1
        /// if the row is absent.
        /// </summary>
        public int GetRowScreenPosition(ZENTARELDataRow row, int sby, int fontHeight)
        {
            for (int i = 0; i < rows.Count; i++)
                if (rows[i] == row)
                    return (i - sby)*fontHeight;

            return -1;
        }

        public bool IsTableConnected
        {
            get
            {
                if (accessConnection != null && accessRecordset != null)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Does nothing when not connected; otherwise it moves from the first record by the row's
        /// Index, writes the value at the column's index and saves it.
        /// </summary>
        public void UpdateCell(ZENTARELDataCell cell)
        {
            if (IsTableConnected)
            {
                accessRecordset.MoveFirst();
                accessRecordset.Move(cell.Row.Index);
                accessRecordset.set_Collect(cell.Column.Index, cell.Value);

                accessRecordset.Update();
            }
        }

        /// <summary>
        /// Writes every column's cell value in column order to the located record before a single
        /// Update.
        /// </summary>
        public void UpdateRow(ZENTARELDataRow row)
        {
            if (IsTableConnected)
            {
                accessRecordset.MoveFirst();
                accessRecordset.Move(row.Index);

                for (int i = 0; i < columns.Count; i++)
                    accessRecordset.set_Collect(i, row.Cells[i].Value);

                accessRecordset.Update();
            }
        }

        /// <summary>
        /// The record index is read before removal, and the list entry is removed even when no
        /// table is connected.
        /// </summary>
        public void DeleteRow(int index)
        {
            int record = rows[index].Index;
            rows.RemoveAt(index);

            if (IsTableConnected)
            {
                accessRecordset.MoveFirst();
                accessRecordset.Move(record);
                accessRecordset.Delete(ADODB.AffectEnum.adAffectCurrent);

                accessRecordset.Update();
            }
        }

        public void DeleteRows(int[] indexes, bool sortIndexes)
        {
            //Sorting indexes will remove the possibility of 
            //deleting rows in the wrong order, as the indexes
            //will not shift when the row is deleted in the
            //actual ZENTARELDataTable row list.
            if (sortIndexes)
                Array.Sort(indexes);
            // Record indexes are captured before any removal, while the given positions still
            // refer to the unchanged list.
            int[] records = Array.ConvertAll(indexes, i => rows[i].Index);

            // Removing from the last position backwards relies on ascending order, so earlier
            // removals do not shift the positions still to be removed.
            for (int i = indexes.Length - 1; i >= 0; i--)
                rows.RemoveAt(indexes[i]);

            if (IsTableConnected)
            {
                // Move is relative to the current record, so each step moves by the gap since the
                // last deleted record; records 2 and 5 give Move(2), then Move(3).
                int prev = 0;
                accessRecordset.MoveFirst();
                for (int i = 0; i < indexes.Length; i++)
                {
                    accessRecordset.Move(records[i] - prev);
                    accessRecordset.Delete(ADODB.AffectEnum.adAffectCurrent);
                    prev = records[i];
                }

                accessRecordset.Update();
            }
        }
    }
}
