/*
 * Drives a ZENTARELDataGrid docked in a real form by raising its protected mouse and key handlers
 * through Helpers, then checks pixels copied from the screen, selection flags, column widths and
 * private edit state. Other tests exercise ZENTARELDataTable alone, both in memory and over a
 * temporary SQLite file, along with the cell editor on its own and the design-time verb. The pixel
 * and click positions rest on a layout the assertions pin down: a 20-pixel row header, columns 100
 * pixels wide by default, and a header band and rows each RowHeight tall. Every test gets its own
 * grid, because xUnit builds a new instance of the class for each test.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using MireTix.Grid;
using Xunit;
using static MireTix.Tests.Helpers;

namespace MireTix.Tests
{
    public class DataGridTests
    {
        ZENTARELDataGrid grid = new ZENTARELDataGrid();

        /// <summary>
        /// Builds an in-memory table with a string column and an integer column, where row i holds
        /// "Shell i" and 50 + i; for example, row 3 holds "Shell 3" and 53.
        /// </summary>
        static ZENTARELDataTable Table(int rows)
        {
            ZENTARELDataTable table = new ZENTARELDataTable();
            table.AddColumn("Shell", ZENTARELDataType.String);
            table.AddColumn("Caliber", ZENTARELDataType.Integer);
            for (int i = 0; i < rows; i++)
            {
                ZENTARELDataRow row = table.AddRow();
                row.Cells[0].Value = "Shell " + i;
                row.Cells[1].Value = 50 + i;
            }
            return table;
        }

        /// <summary>
        /// The header band and each row are font height plus 4 pixels, so y = RowHeight * k + 2
        /// lands 2 pixels into the k-th band, which is data row k - 1.
        /// </summary>
        int RowHeight { get { return grid.Font.Height + 4; } }

        /// <summary>
        /// Sends MouseDown then MouseUp at one point with no move between them, which the grid
        /// reads as a click rather than a drag.
        /// </summary>
        void Click(int x, int y)
        {
            Mouse(grid, "MouseDown", x, y);
            Mouse(grid, "MouseUp", x, y);
        }

        /// <summary>
        /// Creates a temporary SQLite file holding five records named a to e with calibers 1 to 5
        /// and IDs from 1, and returns its path. The column defaults 'new' and 0 are what added
        /// rows get later in these tests.
        /// </summary>
        public static string NewDatabase()
        {
            string file = Path.GetTempFileName();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
            {
                c.Open();
                new SqliteCommand("CREATE TABLE Shells (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT DEFAULT 'new', Caliber INTEGER DEFAULT 0);" +
                    "INSERT INTO Shells (Name, Caliber) VALUES ('a', 1), ('b', 2), ('c', 3), ('d', 4), ('e', 5);", c).ExecuteNonQuery();
            }
            return file;
        }

        [Fact]
        public void ShowsHeadersInTheirStylesAndScrolls()
        {
            using (Form form = Show(grid, 300, 200))
            {
                ZENTARELDataTable table = Table(40);
                // Only column 0 gets the gradient style; column 1 gets the same colours but keeps
                // its default style, and the assertions below tell the two apart.
                table.GetColumn(0).Header.Style = ZENTARELDataHeaderStyle.Gradient;
                table.GetColumn(0).Header.GradientColorStart = Color.Red;
                table.GetColumn(0).Header.GradientColorEnd = Color.Blue;
                table.GetColumn(1).Header.GradientColorStart = Color.Red;
                table.GetColumn(1).Header.GradientColorEnd = Color.Blue;
                grid.Table = table;
                grid.RowHeader.Style = ZENTARELDataHeaderStyle.Gradient;
                grid.Invalidate();
                // Lets the form paint before the screen is copied; the capture reads real screen
                // pixels, so the grid must be visible and uncovered.
                Pump(300);

                Bitmap screen = new Bitmap(300, 200);
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(grid.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                Func<int, int, Color> at = (x, y) => screen.GetPixel(x, y);
                // the gradient header goes from red to blue, the flat one is their middle
                Assert.True(at(70, 2).R > at(70, 2).B && at(70, RowHeight - 3).B > at(70, RowHeight - 3).R);
                // x = 170 lies in column 1 (pixels 120 to 219, after the 20-pixel row header and
                // column 0's 100 pixels). Its top and bottom pixels are equal, so that header has
                // no vertical gradient.
                Assert.Equal(at(170, 3), at(170, RowHeight - 4));
                Assert.InRange(at(170, 3).R, 120, 135);
                // gradient row headers are light above and dark below
                Assert.True(at(10, RowHeight + 2).R > at(10, 2 * RowHeight - 3).R);

                VScrollBar scroll = Get<VScrollBar>(grid, "vScrollBar");
                // Forty rows cannot fit in 200 pixels, so the private scroll bar gets a range
                // above 20.
                Assert.True(scroll.Maximum > 20);
                // Rows are counted from the scroll value, so a click on the first visible row
                // after scrolling to 10 selects row 10.
                scroll.Value = 10;
                Click(5, RowHeight + 2);
                Assert.True(table.GetRow(10).IsSelected);

                // shrunk below its scroll bars, as in a minimized window, it keeps going and draws when grown again
                form.ClientSize = new Size(10, 10);
                form.ClientSize = new Size(300, 200);
                // Forces a synchronous paint at the restored size; the test only needs this not to
                // throw.
                grid.Refresh();
            }
        }

        [Fact]
        public void SelectsRowsColumnsAndCellsAndResizesColumns()
        {
            using (Form form = Show(grid, 300, 200))
            {
                ZENTARELDataTable table = Table(5);
                grid.Table = table;

                // x = 5 falls in the row header, so the click selects all of row 1.
                Click(5, RowHeight * 2 + 2);
                Assert.True(table.GetRow(1).IsSelected);
                // y = 3 falls in the header band over column 1; selecting a column drops the
                // earlier row selection.
                Click(20 + 150, 3);
                Assert.True(table.GetColumn(1).IsSelected);
                Assert.False(table.GetRow(1).IsSelected);

                // While Control is held, clicks add cells to the selection, and a second click on
                // a selected cell removes it.
                Key(grid, Keys.Control | Keys.ControlKey);
                Click(30, RowHeight + 2);
                Click(30, RowHeight * 3 + 2);
                Assert.True(table.GetColumn(1).IsSelected && table.GetRow(0).Cells[0].IsSelected && table.GetRow(2).Cells[0].IsSelected);
                Click(30, RowHeight * 3 + 2);
                Assert.False(table.GetRow(2).Cells[0].IsSelected);
                // Releasing Control makes the next click replace the whole selection, so the
                // earlier cell and column are cleared.
                Call(grid, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                Click(30, RowHeight * 5 + 2);
                Assert.False(table.GetRow(0).Cells[0].IsSelected || table.GetColumn(1).IsSelected);

                // The last pixel of column 0 (20 + 100 - 1 = 119) starts a resize instead of a
                // header click.
                int edge = 20 + table.GetColumn(0).Width - 1;
                Mouse(grid, "MouseDown", edge, 3);
                Mouse(grid, "MouseMove", edge + 30, 3);
                // Dragging 30 pixels right takes the width from 100 to 130.
                Assert.Equal(130, table.GetColumn(0).Width);
                Mouse(grid, "MouseMove", edge - 300, 3);
                Mouse(grid, "MouseUp", edge - 300, 3);
                // Dragging 300 pixels left would make the width negative; it stops at 16 instead.
                Assert.Equal(16, table.GetColumn(0).Width);
            }
        }

        [Fact]
        public void EditsACellAndStoresItInTheConnectedTable()
        {
            string file = NewDatabase();
            using (Form form = Show(grid, 300, 200))
            {
                // With an empty table name, the grid opens the file's only table, Shells.
                grid.Table = new ZENTARELDataTable(file, "");
                // x = 150 is the Name column and y is row 1, which holds "b". The first click
                // selects the cell, and the second click on the selected cell enters edit mode.
                Click(150, RowHeight * 2 + 2);
                Click(150, RowHeight * 2 + 2);
                Assert.True(Get<bool>(grid, "editMode"));
                // Back erases "b", X types a lower-case "x", and Return leaves edit mode and
                // writes the value.
                Key(grid, Keys.Back);
                Key(grid, Keys.X);
                Key(grid, Keys.Return);
                Assert.False(Get<bool>(grid, "editMode"));
                Assert.Equal("x", grid.Table.GetRow(1).Cells[1].Value);

                // a key on a selected cell starts editing too; that key is not typed
                Key(grid, Keys.A);
                Key(grid, Keys.Z);
                Key(grid, Keys.Return);
                Assert.Equal("xz", grid.Table.GetRow(1).Cells[1].Value);
            }
            // The file is reopened after the form is disposed, so the edited value must have been
            // stored in the database, not just in the grid.
            Assert.Equal("xz", new ZENTARELDataTable(file, "Shells").GetRow(1).Cells[1].Value);
        }

        [Fact]
        public void TheEditorEditsItsBufferAndEndsOnEnterEscapeAndTab()
        {
            Shared.VisualEditor editor = new Shared.VisualEditor();
            // The key sequence below only gives "cQ7. " if the cursor starts at the end of "abc".
            // Left then Back gives "ac", Home then Delete gives "c", End moves the cursor to the
            // end, and Shift+Q, 7, period and space are appended.
            editor.BeginEdit("abc", 0, 0);
            foreach (Keys k in new[] { Keys.Left, Keys.Back, Keys.Home, Keys.Delete, Keys.End, Keys.Shift | Keys.Q, Keys.D7, Keys.OemPeriod, Keys.Space })
                Assert.True(editor.HandleKeyDown(new KeyEventArgs(k)));
            Assert.Equal("cQ7. ", editor.Buffer);
            // These keys return false, which means the editor does not consume them and leaves
            // ending the edit to its caller.
            foreach (Keys k in new[] { Keys.Enter, Keys.Escape, Keys.Tab })
                Assert.False(editor.HandleKeyDown(new KeyEventArgs(k)));

            // Repaint draws on whatever Graphics is set as Target; here that is an off-screen
            // bitmap, and the test checks only that it does not throw.
            editor.Target = Graphics.FromImage(new Bitmap(100, 20));
            editor.Repaint(SystemFonts.DefaultFont, 0, 10);
        }

        [Fact]
        public void ConnectedTableReadsAddsUpdatesAndDeletesRecords()
        {
            string file = NewDatabase();
            ZENTARELDataTable table = new ZENTARELDataTable(file, "");
            Assert.Equal(new[] { "ID", "Name", "Caliber" }, new[] { table.GetColumn(0).Name, table.GetColumn(1).Name, table.GetColumn(2).Name });
            Assert.Equal(5, table.RowCount);
            Assert.Equal("c", table.GetRow(2).Cells[1].Value);

            // AddRow inserts a record right away, so the autoincrement key gives it ID 6 and the
            // Name column takes its default.
            ZENTARELDataRow added = table.AddRow();
            Assert.Equal("6", added.Cells[0].Value);
            Assert.Equal("new", added.Cells[1].Value);
            table.AddRowRange(2);

            table.GetRow(0).Cells[1].Value = "A";
            // UpdateCell writes one cell and UpdateRow writes all of a row's cells; both changes
            // show up after the reopen below.
            table.UpdateCell(table.GetRow(0).Cells[1]);
            added.Cells[1].Value = "F";
            added.Cells[2].Value = "60";
            table.UpdateRow(added);

            // in the open table a deleted record keeps its place: later rows are found by their records
            table.DeleteRow(1);                       // b
            table.DeleteRows(new[] { 2, 1 }, true);   // c and d
            table.DeleteRow(1);                       // e
            // Five records plus one added row plus two from AddRowRange make 8 rows; deleting b,
            // c, d and e leaves 4.
            Assert.Equal(4, table.RowCount);
            ZENTARELDataRow last = table.AddRow();
            last.Cells[1].Value = "G";
            table.UpdateCell(last.Cells[1]);

            table = new ZENTARELDataTable(file, "Shells");
            string names = "";
            for (int i = 0; i < table.RowCount; i++)
                names += table.GetRow(i).Cells[1].Value + "" + table.GetRow(i).Cells[2].Value + " ";
            // Reading back gives a renamed to A, then the added row, then the two default rows,
            // then G. The four deleted records are gone.
            Assert.Equal("A1 F60 new0 new0 G0 ", names);

            // a table with no records opens with no rows, and takes new ones
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
            {
                c.Open();
                new SqliteCommand("DELETE FROM Shells", c).ExecuteNonQuery();
            }
            table = new ZENTARELDataTable(file, "Shells");
            Assert.Equal(0, table.RowCount);
            Assert.Equal("new", table.AddRow().Cells[1].Value);

            // A file that does not exist makes the constructor throw; the type of exception is not
            // checked.
            Assert.ThrowsAny<Exception>(() => new ZENTARELDataTable(file + ".missing", ""));
        }

        [Fact]
        public void InMemoryTableAddsFindsDeletesAndPlacesRowsAndColumns()
        {
            ZENTARELDataTable table = Table(3);
            // Added string cells start as "", and Index is the row's position when it was created.
            table.AddRowRange(3);
            Assert.Equal(6, table.RowCount);
            Assert.Equal("", table.GetRow(5).Cells[0].Value);
            Assert.Equal(5, table.GetRow(5).Index);

            // In memory, deletion shifts rows up. After removing Shell 0 the rows are Shell 1,
            // Shell 2 and three blanks, so deleting 4 and 1 removes the last blank and Shell 2.
            // The remaining blank at position 1 keeps Index 3 from when it was created.
            table.DeleteRow(0);
            table.DeleteRows(new[] { 4, 1 }, true);
            Assert.Equal(new object[] { "Shell 1", "" , "" }, new[] { table.GetRow(0).Cells[0].Value, table.GetRow(1).Cells[0].Value, table.GetRow(2).Cells[0].Value });
            Assert.Equal(3, table.GetRow(1).Index);
            table.DeleteRows(new[] { 0, 2 }, false);
            Assert.Equal(3, Assert.Single(new[] { table.GetRow(0) }).Index);

            table.GetColumn(0).Width = 70;
            // Caliber starts after the 20-pixel row header and column 0's 70 pixels, at 90; the
            // second argument of 5 is subtracted, giving 85. An unknown column name gives -1.
            Assert.Equal(20 + 70 - 5, table.GetColumnScreenPosition("Caliber", 5));
            Assert.Equal(-1, table.GetColumnScreenPosition("None", 0));
            // Row 4 with first visible row 1 and row height 17 is at (4 - 1) * 17 = 51. Passing a
            // row object uses its position, not its Index: GetRow(0) has Index 3 but gives -17. A
            // row that is not in the table gives -1.
            Assert.Equal((4 - 1) * 17, table.GetRowScreenPosition(4, 1, 17));
            Assert.Equal(-17, table.GetRowScreenPosition(table.GetRow(0), 1, 17));
            Assert.Equal(-1, table.GetRowScreenPosition(new ZENTARELDataRow(new ZENTARELDataColumn[0], 0), 0, 17));
        }

        [Fact]
        public void DesignerVerbFillsTheGridWithItsSampleTable()
        {
            // Creates the grid's design-time designer; invoking its first verb fills the grid with
            // a sample table.
            IDesigner designer = TypeDescriptor.CreateDesigner(grid, typeof(IDesigner));
            designer.Initialize(grid);
            Assert.Equal("DataTable Designer", designer.Verbs[0].Text);
            designer.Verbs[0].Invoke();
            Assert.Equal(2, grid.Table.ColumnCount);
            Assert.Equal("Atom Shell", grid.Table.GetRow(0).Cells[1].Value);
            Assert.IsType<ZENTARELDataGridActionList>(((ComponentDesigner)designer).ActionLists[0]);
        }
    }
}
