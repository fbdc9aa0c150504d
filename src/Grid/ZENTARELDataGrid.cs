/*
 * Draws a table as a scrollable WinForms grid control and handles selection, column resizing and
 * in-place editing of cells. DrawDataGrid paints the whole grid into an off-screen buffer made by
 * CreateGraphicBuffer, copies it to the window, and sets both scroll bar ranges. The mouse
 * handlers select rows, columns or cells, and drag column borders. A second click on the same
 * selected cell within a short window starts editing. The key handlers track Ctrl and pass keys to
 * the shared editor. The timer repaints while editing and counts down the double-click window. The
 * designer classes add a design-time verb that puts a small sample table into the control.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MireTix.Grid
{
    [Designer(typeof(ZENTARELDataGridDesigner))]
    public partial class ZENTARELDataGrid : UserControl
    {
        /// <summary>
        /// Data shown by the grid; it is replaced on Load and by the Table setter.
        /// </summary>
        ZENTARELDataTable table;
        /// <summary>
        /// Off-screen surface that every paint draws into before Render copies it to
        /// windowGraphics; null until the control first has room for it.
        /// </summary>
        BufferedGraphics bufferGraphics;
        Graphics windowGraphics;

        /// <summary>
        /// True while Ctrl is held, so that clicks toggle selection instead of replacing it.
        /// </summary>
        bool controlPressed;
        Shared.VisualEditor editor;
        /// <summary>
        /// Cell that was most recently clicked into selection; it is the target for editing and for
        /// EndEdit.
        /// </summary>
        ZENTARELDataCell lastCellSelected;
        bool editMode;

        /// <summary>
        /// Counts down once per timer tick after a click on a cell; a second click while it is
        /// above zero starts editing.
        /// </summary>
        int doubleClickCounter;
        /// <summary>
        /// Incremented on every tick; its value modulo 10 is passed to the editor when it repaints.
        /// </summary>
        int cursorTimer;

        /// <summary>
        /// Set when a column-header border is pressed; it stays set until MouseUp, and while it is
        /// set MouseMove resizes columnToResize.
        /// </summary>
        bool resizeColumn;
        ZENTARELDataColumn columnToResize;
        int oldMouseX, oldMouseY;

        ZENTARELDataHeader rowHeader;

        public ZENTARELDataGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the buffer to fit the client area minus the scroll bar strips. It returns
        /// without changing anything when the client area is no larger than the scroll bars,
        /// because the buffer size would then be zero or negative.
        /// </summary>
        void CreateGraphicBuffer()
        {
            if (this.ClientSize.Width <= vScrollBar.Width || this.ClientSize.Height <= hScrollBar.Height)
                return;
            // Both objects are released before they are replaced, so a resize does not leak the
            // old buffer or window graphics.
            if (bufferGraphics != null)
            {
                bufferGraphics.Dispose();
                windowGraphics.Dispose();
            }
            windowGraphics = this.CreateGraphics();

            BufferedGraphicsManager.Current.MaximumBuffer = new Size(this.ClientSize.Width, this.ClientSize.Height);
            bufferGraphics = BufferedGraphicsManager.Current.Allocate(windowGraphics, new Rectangle(0, 0, this.ClientSize.Width - vScrollBar.Width, this.ClientSize.Height - hScrollBar.Height));
            bufferGraphics.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            bufferGraphics.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
            bufferGraphics.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            bufferGraphics.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // SourceCopy makes each draw overwrite pixels rather than blend them; the buffer is
            // cleared to BackColor on every paint.
            bufferGraphics.Graphics.CompositingMode = CompositingMode.SourceCopy;
            bufferGraphics.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
        }

        /// <summary>
        /// The table, buffer, editor and edit state are set up even in design mode. The timer and
        /// the row header are only created at run time; DrawDataGrid returns early in design mode,
        /// so it never reads the missing rowHeader.
        /// </summary>
        private void ZENTARELDataGrid_Load(object sender, EventArgs e)
        {
            table = new ZENTARELDataTable();
            CreateGraphicBuffer();
            controlPressed = false;
            editor = new Shared.VisualEditor();
            lastCellSelected = null;
            editMode = false;
            
            if (DesignMode)
                return;

            timer1.Enabled = true;
            doubleClickCounter = 0;
            cursorTimer = 0;
            rowHeader = new ZENTARELDataHeader();
        }

        public ZENTARELDataTable Table
        {
            get { return table; }
            set { table = value; }
        }

        public ZENTARELDataHeader RowHeader
        {
            get { return rowHeader; }
            set { rowHeader = value; }
        }

        /// <summary>
        /// Writes col as 32-bit ARGB values into a w-by-h block, one row at a time. Each row starts
        /// at ptr advanced by stride*y and then offset by x ints.
        /// </summary>
        private unsafe void FillRectangle(char *ptr, int stride, int x, int y, int w, int h, Color col)
        {
            int i, j;
            int[] Buffer;
            int *buffer;

            Buffer = new int[w];
            for (i = 0; i < w; i++)
                Buffer[i] = col.ToArgb();

            for (j = 0; j < h; j++)
            {
                buffer = ((int *)(ptr + (stride * y))) + x;
                for (i = 0; i < w; i++)
                {
                    buffer[i] = Buffer[i];
                }
                y++;
            }
        }

        /// <summary>
        /// Writes col along the top and bottom rows of a w-by-h box, then along its left and right
        /// columns, using the same pointer addressing as FillRectangle.
        /// </summary>
        private unsafe void DrawRectangle(char *ptr, int stride, int x, int y, int w, int h, Color col)
        {
            int i, j;
            int[] Buffer;

            Buffer = new int[w];
            for (i = 0; i < w; i++)
                Buffer[i] = col.ToArgb();

            for (j = 0; j < w; j++)
            {
                ((int *)(ptr + (stride * y)))[x + j] = Buffer[j];
                ((int *)(ptr + (stride * (y + h - 1))))[x + j] = Buffer[j];
            }

            for (i = 0; i < h; i++)
            {
                ((int *)(ptr + (stride * (y + i))))[x] = Buffer[0];
                ((int *)(ptr + (stride * (y + i))))[x + w - 1] = Buffer[0];
            }
        }

        /// <summary>
        /// Draws a raised box. The fill is the per-channel average of the two colours, with alpha
        /// dropped. For example, White (255) and DarkGray (169) give 212 per channel. The box has a
        /// black outline, color1 on its top and left inner edges, and color2 on its bottom and
        /// right inner edges.
        /// </summary>
        private void DrawFlatCell(Graphics gr, int x, int y, int w, int h, Color color1, Color color2)
        {
            int Color1, Color2;
            int r, g, b;
            Color col;

            Color1 = color1.ToArgb();
            Color2 = color2.ToArgb();

            r = (((Color1 >> 16) & 0xFF) + ((Color2 >> 16) & 0xFF)) / 2;
            g = (((Color1 >> 8) & 0xFF) + ((Color2 >> 8) & 0xFF)) / 2;
            b = ((Color1 & 0xFF) + (Color2 & 0xFF)) / 2;

            col = Color.FromArgb(r, g, b);

            SolidBrush brush = new SolidBrush(col);
            Pen pen1 = new Pen(color1), pen2 = new Pen(color2);

            gr.FillRectangle(brush, x, y, w - 1, h - 1);
            gr.DrawRectangle(Pens.Black, x, y, w - 1, h - 1);
            gr.DrawLine(pen1, x, y, x + w - 2, y);
            gr.DrawLine(pen1, x, y, x, y + h - 2);
            gr.DrawLine(pen2, x + 1, y + h - 2, x + w - 2, y + h - 2);
            gr.DrawLine(pen2, x + w - 2, y, x + w - 2, y + h - 2);

            brush.Dispose();
            pen1.Dispose();
            pen2.Dispose();
        }

        /// <summary>
        /// Fills the box with horizontal lines that blend linearly from color1 at the top towards
        /// color2, then draws a black outline. The integer blend truncates: with h=17, row 8 of a
        /// channel going from 255 to 169 gives 255 + (-86*8)/17 = 255 - 40 = 215. The last row
        /// never quite reaches color2.
        /// </summary>
        private void DrawGradientCell(Graphics gr, int x, int y, int w, int h, Color color1, Color color2)
        {
            int Color1, Color2;
            int r1, g1, b1;
            int r2, g2, b2;
            int i, r, g, b;

            Pen pen = new Pen(Color.Black);

            Color1 = color1.ToArgb();
            Color2 = color2.ToArgb();

            r1 = ((Color1 >> 16) & 0xFF);
            g1 = ((Color1 >> 8) & 0xFF);
            b1 = ((Color1 >> 0) & 0xFF);
            r2 = ((Color2 >> 16) & 0xFF);
            g2 = ((Color2 >> 8) & 0xFF);
            b2 = ((Color2 >> 0) & 0xFF);

            for (i = 0; i < h; i++)
            {
                r = r1 + ((r2 - r1) * i) / h;
                g = g1 + ((g2 - g1) * i) / h;
                b = b1 + ((b2 - b1) * i) / h;
                pen.Color = Color.FromArgb(255, r, g, b);
                gr.DrawLine(pen, x, y + i, x + w - 1, y + i);
            }

            gr.DrawRectangle(Pens.Black, x, y, w - 1, h - 1);
            pen.Dispose();
        }

        /// <summary>
        /// Repaints the whole visible grid into the buffer. It draws the corner box, the row
        /// headers, the column headers and then the cell columns, each clipped so that nothing
        /// scrolled left covers the 20-pixel row-header strip. It then renders the buffer to the
        /// window and sets the scroll bar ranges. Every row is Font.Height + 4 pixels high. The
        /// vertical scroll value counts rows, while the horizontal value counts pixels.
        /// </summary>
        void DrawDataGrid()
        {
            if (DesignMode || bufferGraphics == null)
                return;

            ZENTARELDataColumn column;
            ZENTARELDataRow row;
            ZENTARELDataCell cell;
            SizeF s;
            int y, lastRow, clippedWidth, translationX;
            int visibleRows, lastVisibleRow;
            int[] stringSize;
            int tableWidth, tableHeight;
            int i, j;
            int valuePosition;
            int clipX, clipY, clipWidth, clipHeight;

            Pen pen = new Pen(Color.Black);
            SolidBrush brush = new SolidBrush(Color.Black);

            // Caption width plus 4 padding for each column, used to centre the header text.
            stringSize = new int[table.ColumnCount];

            // Starts at 20 for the row-header strip, then adds each column width.
            tableWidth = 20;
            for (i = 0; i < table.ColumnCount; i++)
            {
                column = table.GetColumn(i);
                s = bufferGraphics.Graphics.MeasureString(column.Name, Font);
                stringSize[i] = (int)s.Width + 4;
                tableWidth += column.Width;
            }

            // Adds two extra row heights to the data rows, one of them being the header row.
            tableHeight = ((Font.Height + 4) * (table.RowCount + 2));
            
            // Number of rows left over once the client area (less a 17-pixel scroll bar) is full;
            // this becomes vScrollBar.Maximum. For example, with a row height of 17, 10 rows and a
            // client height of 150: (204 - 133) / 17 = 4. Because LargeChange is 1, a value of 4
            // can be reached.
            lastRow = (tableHeight - (ClientSize.Height - 17)) / (Font.Height + 4);
            // Pixel overflow of the table past the client width; this becomes hScrollBar.Maximum,
            // so one scroll step moves one pixel.
            clippedWidth = (tableWidth - (ClientSize.Width - 17));

            if (lastRow < 0)
                lastRow = 0;
            if (clippedWidth < 0)
                clippedWidth = 0;

            bufferGraphics.Graphics.SetClip(new RectangleF(0, 0, ClientSize.Width - vScrollBar.Width, ClientSize.Height - hScrollBar.Height));
            bufferGraphics.Graphics.Clear(BackColor);

            // The corner above the row headers always uses fixed White/DarkGray colours, whatever
            // rowHeader holds.
            DrawFlatCell(bufferGraphics.Graphics, 0, 0, 20, Font.Height + 4, Color.White, Color.DarkGray);

            y = Font.Height + 4;
            // May count one row more than fits fully, so the last row drawn can be partly clipped.
            visibleRows = ClientSize.Height / (Font.Height + 4);
            lastVisibleRow = vScrollBar.Value + visibleRows;
            // Clamped so that GetRow is never asked for a row past the end; with an empty table
            // this gives -1 and the row loops do not run.
            if (lastVisibleRow >= table.RowCount)
                lastVisibleRow = table.RowCount - 1;

            for (j = vScrollBar.Value; j <= lastVisibleRow; j++)
            {
                row = table.GetRow(j);

                if (rowHeader.Style == ZENTARELDataHeaderStyle.Flat)
                    DrawFlatCell(bufferGraphics.Graphics, 0, y, 20, Font.Height + 4, rowHeader.GradientColorStart, rowHeader.GradientColorEnd);
                else
                    DrawGradientCell(bufferGraphics.Graphics, 0, y, 20, Font.Height + 4, rowHeader.GradientColorStart, rowHeader.GradientColorEnd);
                
                y += Font.Height + 4;
            }

            // Here y holds the running left edge of each column within the table, not a vertical
            // position.
            y = 0;
            for (i = 0; i < table.ColumnCount; i++)
            {
                column = table.GetColumn(i);
                // Centres the caption. A 100-pixel column with a 60-pixel caption gives (100 - 60)
                // / 2 = 20. A caption wider than its column is drawn from the left edge.
                valuePosition = (column.Width - stringSize[i]) / 2;
                if (valuePosition < 0)
                    valuePosition = 0;

                clipX = 20 + y - hScrollBar.Value;
                clipY = 0;
                clipWidth = column.Width;
                clipHeight = Font.Height + 4;

                // When a column is scrolled partly under the row-header strip, the clip is trimmed
                // to start at x=20 so that the header boxes stay visible.
                if (clipX < 20)
                {
                    clipWidth -= 20 - clipX;
                    clipX = 20;
                }

                bufferGraphics.Graphics.SetClip(new Rectangle(clipX, clipY, clipWidth, clipHeight));

                if (column.Header.Style == ZENTARELDataHeaderStyle.Flat)
                    DrawFlatCell(bufferGraphics.Graphics, 20 + y - hScrollBar.Value, 0, column.Width, Font.Height + 4, column.Header.GradientColorStart, column.Header.GradientColorEnd);
                else
                    DrawGradientCell(bufferGraphics.Graphics, 20 + y - hScrollBar.Value, 0, column.Width, Font.Height + 4, column.Header.GradientColorStart, column.Header.GradientColorEnd);

                brush.Color = column.Header.HeaderTextColor;
                bufferGraphics.Graphics.DrawString(column.Name, Font, brush, 22 + y + valuePosition - hScrollBar.Value, 1);
                
                y += column.Width;
            }

            translationX = 0;
            for (i = 0; i < table.ColumnCount; i++)
            {
                column = table.GetColumn(i);
                y = Font.Height + 4;
                
                clipX = 20 + translationX - hScrollBar.Value;
                clipY = Font.Height + 4;
                clipWidth = column.Width;
                // Clip height runs from below the header row to the top of the horizontal scroll
                // bar.
                clipHeight = ClientSize.Height - hScrollBar.Height - (Font.Height + 4);

                if (clipX < 20)
                {
                    clipWidth -= 20 - clipX;
                    clipX = 20;
                }

                bufferGraphics.Graphics.SetClip(new Rectangle(clipX, clipY, clipWidth, clipHeight));

                brush.Color = column.Header.CellBackgroundColor;
                // The background fill covers only the drawn rows, so the area below the last row
                // keeps BackColor.
                clipHeight = lastVisibleRow - vScrollBar.Value + 1;
                clipHeight *= Font.Height + 4;
                bufferGraphics.Graphics.FillRectangle(brush, clipX, clipY, clipWidth, clipHeight);

                for (j = vScrollBar.Value; j <= lastVisibleRow; j++)
                {
                    row = table.GetRow(j);
                    cell = row.Cells[i];

                    // Skips drawing for a column that lies entirely left of the control.
                    if (20 + translationX - hScrollBar.Value + column.Width > 0)
                    {
                        // Any selection of the row, the column or the cell itself highlights the
                        // cell in LightBlue.
                        if (row.IsSelected || cell.IsSelected || column.IsSelected)
                        {
                            brush.Color = Color.LightBlue;
                            bufferGraphics.Graphics.FillRectangle(brush, 20 + translationX - hScrollBar.Value, y, column.Width, Font.Height + 4);
                        }

                        pen.Color = column.Header.CellBoxColor;

                        // The cell under edit is drawn by the editor from its own buffer, not from
                        // cell.Value, so typed text shows before EndEdit stores it.
                        if ((cell == lastCellSelected) && (editMode))
                        {
                            editor.Target = bufferGraphics.Graphics;
                            editor.X = 22 + translationX - hScrollBar.Value;
                            editor.Y = y + 1;
                            editor.Repaint(Font, cursorTimer % 10, 10);
                        }
                        else
                        {
                            brush.Color = column.Header.CellForegroundColor;
                            bufferGraphics.Graphics.DrawString(cell.Value.ToString(), Font, brush, 22 + translationX - hScrollBar.Value, y + 1);
                        }
                        
                    }

                    y += Font.Height + 4;
                }

                translationX += column.Width;
                // Stops once the next column would start at or beyond the right edge of the client
                // area.
                if (20 + translationX - hScrollBar.Value >= ClientSize.Width)
                    break;
            }
            
            bufferGraphics.Render();
            pen.Dispose();
            brush.Dispose();

            // Ranges are set after rendering, from the sizes measured in this pass, so scrolling
            // limits follow table or size changes on the next paint.
            hScrollBar.Maximum = clippedWidth;
            vScrollBar.Maximum = lastRow;
        }

        private void ZENTARELDataGrid_Paint(object sender, PaintEventArgs e)
        {
            DrawDataGrid();
        }

        /// <summary>
        /// Only the buffer is rebuilt here; the grid is redrawn through the Paint that normally
        /// follows a resize.
        /// </summary>
        private void ZENTARELDataGrid_SizeChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            CreateGraphicBuffer();
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;


            DrawDataGrid();
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            DrawDataGrid();
        }

        /// <summary>
        /// Clears the selection flags on every column, every row and every cell of every row.
        /// </summary>
        void DeselectAll()
        {
            for (int i = 0; i < table.ColumnCount; i++)
            {
                ZENTARELDataColumn column = table.GetColumn(i);
                column.IsSelected = false;
            }

            for (int j = 0; j < table.RowCount; j++)
            {
                ZENTARELDataRow row = table.GetRow(j);
                row.IsSelected = false;
                for (int k = 0; k < row.Cells.Length; k++)
                    row.Cells[k].IsSelected = false;
            }
        }

        /// <summary>
        /// Stores the editor's buffer in the selected cell, leaves edit mode and notifies the
        /// table. lastCellSelected must be non-null here.
        /// </summary>
        void EndEdit()
        {
            lastCellSelected.Value = editor.Buffer;
            editMode = false;
            table.UpdateCell(lastCellSelected);
        }

        /// <summary>
        /// Hit-tests the click against three regions in turn: the row-header strip, the
        /// column-header row and the cell area. Each hit selects, toggles (with Ctrl) or starts a
        /// resize, redraws and returns. The row index is the scroll value plus e.Y divided by the
        /// row height, minus one for the header. For example, a row height of 17, e.Y=40 and a
        /// scroll value of 2 give 2 + 2 - 1 = 3.
        /// </summary>
        private void ZENTARELDataGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            if ((e.X < 20) && (e.Y > Font.Height + 4))
            {
                int rowIndex = vScrollBar.Value + e.Y / (Font.Height + 4) - 1;
                if ((rowIndex >= 0) && (rowIndex < table.RowCount))
                {
                    ZENTARELDataRow row = table.GetRow(rowIndex);

                    if (controlPressed)
                    {
                        row.IsSelected = !row.IsSelected;
                    }
                    else
                    {
                        DeselectAll();
                        row.IsSelected = true;
                    }
                    DrawDataGrid();
                    return;
                }
            }

            if ((e.Y < Font.Height + 4) && (e.X > 20))
            {
                int columnPosition = 20 - hScrollBar.Value;
                for (int i = 0; i < table.ColumnCount; i++)
                {
                    ZENTARELDataColumn column = table.GetColumn(i);
                    // A 2-pixel zone around each column's right edge starts a resize. It is tested
                    // before the column body, so a click at the edge resizes rather than selects.
                    if ((e.X >= columnPosition + column.Width - 1) && (e.X < columnPosition + column.Width + 1))
                    {
                        resizeColumn = true;
                        columnToResize = column;
                        oldMouseX = e.X;
                        oldMouseY = e.Y;
                        DrawDataGrid();
                        return;
                    }

                    if ((e.X >= columnPosition) && (e.X < columnPosition + column.Width))
                    {
                        if (controlPressed)
                        {
                            column.IsSelected = !column.IsSelected;
                        }
                        else
                        {
                            DeselectAll();
                            column.IsSelected = true;
                        }
                        DrawDataGrid();
                        return;
                    }
                    columnPosition += column.Width;
                }
                // A header click that hits no column does nothing further.
                return;
            }

            if ((e.X > 20) && (e.Y > Font.Height + 4))
            {
                int rowIndex = vScrollBar.Value + e.Y / (Font.Height + 4) - 1;
                if ((rowIndex >= 0) && (rowIndex < table.RowCount))
                {
                    ZENTARELDataRow row = table.GetRow(rowIndex);

                    int columnPosition = 20 - hScrollBar.Value;
                    for (int i = 0; i < table.ColumnCount; i++)
                    {
                        ZENTARELDataColumn column = table.GetColumn(i);
                        if ((e.X >= columnPosition) && (e.X < columnPosition + column.Width))
                        {
                            ZENTARELDataCell cell = row.Cells[i];

                            if (controlPressed)
                            {
                                cell.IsSelected = !cell.IsSelected;
                            }
                            else
                            {
                                DeselectAll();
                                cell.IsSelected = true;
                            }

                            // Only a click that leaves the cell selected updates the edit target;
                            // a Ctrl-click that deselects the cell leaves editing alone.
                            if (cell.IsSelected)
                            {
                                // Any edit in progress is committed before the target changes.
                                if (editMode)
                                    EndEdit();

                                lastCellSelected = cell;

                                // A click on a selected cell while the counter from an earlier
                                // click is still running begins editing with the cell's current
                                // text. Otherwise the counter is armed for 10 timer ticks.
                                if (doubleClickCounter > 0)
                                {
                                    doubleClickCounter = 0;
                                    editor.BeginEdit(lastCellSelected.Value.ToString(), 0, 0);
                                    editMode = true;
                                }
                                else
                                    doubleClickCounter = 10;
                            }
                            DrawDataGrid();
                            return;
                        }
                        columnPosition += column.Width;
                    }
                }
            }
        }

        /// <summary>
        /// While a resize is active, widens or narrows the column by the mouse movement since the
        /// last event, with a floor of 16 pixels. Otherwise it shows the split cursor only when the
        /// pointer is on a column border in the header row.
        /// </summary>
        private void ZENTARELDataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            if (resizeColumn)
            {
                columnToResize.Width = columnToResize.Width + (e.X - oldMouseX);
                if (columnToResize.Width < 16)
                    columnToResize.Width = 16;
                oldMouseX = e.X;
                DrawDataGrid();
                Cursor = Cursors.VSplit;
                return;
            }
            
            bool borderFound = false;

            if ((e.Y < Font.Height + 4) && (e.X > 20))
            {
                int columnPosition = 20 - hScrollBar.Value;
                for (int i = 0; i < table.ColumnCount; i++)
                {
                    ZENTARELDataColumn column = table.GetColumn(i);
                    if ((e.X >= columnPosition + column.Width - 1) && (e.X < columnPosition + column.Width + 1))
                    {
                        Cursor = Cursors.VSplit;
                        borderFound = true;
                        break;
                    }
                    columnPosition += column.Width;
                }
            }

            if (!borderFound)
                    Cursor = Cursors.Default;
        }

        private void ZENTARELDataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            if (resizeColumn)
            {
                resizeColumn = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A key pressed with Ctrl only records the modifier. Any other key first enters edit mode
        /// on the last selected cell; that key is not passed to the editor. Later keys go to the
        /// editor, and when it returns false the edit is committed.
        /// </summary>
        private void ZENTARELDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (DesignMode)
                return;

            if (e.Control)
            {
                controlPressed = true;
                return;
            }
            
            if (lastCellSelected != null)
            {
                if (!editMode)
                {
                    editor.BeginEdit(lastCellSelected.Value.ToString(), 0, 0);
                    editMode = true;
                }
                else
                {
                    if (!editor.HandleKeyDown(e))
                    {
                        EndEdit();
                    }
                }

                DrawDataGrid();
            }
        }

        /// <summary>
        /// Ctrl is cleared on the first key release that no longer carries the Ctrl modifier.
        /// </summary>
        private void ZENTARELDataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (DesignMode)
                return;

            if (!e.Control)
            {
                controlPressed = false;
            }
        }

        /// <summary>
        /// Marks every key as an input key so that arrows, Tab and similar keys reach KeyDown
        /// instead of moving focus.
        /// </summary>
        private void ZENTARELDataGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (DesignMode)
                return;


            e.IsInputKey = true;
        }

        /// <summary>
        /// The scroll bars and the corner button do the opposite, so those keys are not treated as
        /// input keys by them.
        /// </summary>
        private void vScrollBar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (DesignMode)
                return;

            e.IsInputKey = false;
        }

        private void hScrollBar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (DesignMode)
                return;

            e.IsInputKey = false;
        }

        private void dummy_button_Click(object sender, EventArgs e)
        {

        }

        private void dummy_button_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (DesignMode)
                return;

            e.IsInputKey = false;
        }

        /// <summary>
        /// Repaints only while editing so that the editor's display updates with cursorTimer. It
        /// also counts the double-click window down to zero.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (editMode)
                DrawDataGrid();
            if (doubleClickCounter > 0)
                doubleClickCounter--;
            cursorTimer++;
        }
    }

    /// <summary>
    /// Gives the control's smart-tag panel a single header item and no actions.
    /// </summary>
    public class ZENTARELDataGridActionList : DesignerActionList
    {
        private IComponent component;
        private DesignerActionUIService service;

        public ZENTARELDataGridActionList(IComponent _component)
            : base(_component)
        {
            component = _component;
            service = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem("DataTable Designer"));

            return items;
        }
    }

    /// <summary>
    /// Attaches the action list and a "DataTable Designer" verb to the grid at design time.
    /// </summary>
    public class ZENTARELDataGridDesigner : ComponentDesigner
    {
        private IComponent component;

        public ZENTARELDataGridDesigner() : base()
        {

        }

        public override void Initialize(IComponent _component)
        {
            this.component = _component;
            base.Initialize(_component);
        }

        /// <summary>
        /// A new action list is built on every read, always bound to the component passed to
        /// Initialize.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get { return new DesignerActionListCollection(new DesignerActionList[] { new ZENTARELDataGridActionList(component) }); }
        }

        // Event handler for the default action. Invoked when the
        // default action for the control is invoked at design time.
        public override void DoDefaultAction()
        {
            System.Windows.Forms.MessageBox.Show
                ("The event handler for the default action was invoked.");
        }

        // Provides a custom designer verb.
        public override DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection(
                    new DesignerVerb[]{new DesignerVerb("DataTable Designer", 
                    new EventHandler(onVerb))});
            }
        }

        /// <summary>
        /// Builds a two-column, two-row table of string cells and assigns it to the designed
        /// component as a ZENTARELDataGrid.
        /// </summary>
        private void onVerb(object sender, EventArgs e)
        {
            ZENTARELDataGrid ctrl;
            ZENTARELDataTable table = new ZENTARELDataTable();
            ZENTARELDataRow row;

            table.AddColumn("Property Name", ZENTARELDataType.String);
            table.AddColumn("Property Value", ZENTARELDataType.String);

            row = table.AddRow();
            row.Cells[0].Value = "Shell Name";
            row.Cells[1].Value = "Atom Shell";

            row = table.AddRow();
            row.Cells[0].Value = "Shell Type";
            row.Cells[1].Value = "Aerial";

            ctrl = this.component as ZENTARELDataGrid;

            ctrl.Table = table;
        }
    }
}
