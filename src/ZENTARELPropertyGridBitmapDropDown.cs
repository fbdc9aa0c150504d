/*
 * Draws the images of a ZENTARELPropertyGridItemBitmapArray as a scrollable list and lets the user
 * pick one with the mouse. Each image is a 32-pixel row with its description beside it, and up to
 * four rows are visible from the scroll bar's value. The owner sets BitmapArray and, if needed,
 * SelectedBitmap, then calls ValidateDropDown to set the scroll range and bring the selection into
 * view. Paint, mouse moves and scrolling all redraw through RedrawAll. A click stores the chosen
 * bitmap and, when Service is set, closes the drop-down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace MireTix
{
	/// <summary>
	/// Summary description for ZENTARELPropertyGridBitmapDropDown.
	/// </summary>
	public class ZENTARELPropertyGridBitmapDropDown : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.Container components = null;
        private ZENTARELPropertyGridItemBitmapArray bitmapArray;

        public ZENTARELPropertyGridItemBitmapArray BitmapArray
        {
            get
            {
                return bitmapArray;
            }
            set
            {
                bitmapArray = value;
            }
        }

        private System.Drawing.Bitmap selectedBitmap;

        public System.Drawing.Bitmap SelectedBitmap
        {
            get
            {
                // With nothing selected, each read returns a new blank 8x8 bitmap instead of null.
                // The field stays null, so SelectedBitmapIndex still reports -1.
                if (selectedBitmap == null)
                {
                    System.Drawing.Bitmap bmp = new Bitmap(8, 8, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                    return bmp;
                }
                else
                {
                    return selectedBitmap;
                }
            }
            set
            {
                selectedBitmap = value;
            }
        }
        
        public int SelectedBitmapIndex
        {
            get
            {
                // The index is found by looking up the stored Bitmap object in the array.
                if (selectedBitmap == null) return -1;
                else return bitmapArray.GetBitmapIndex(selectedBitmap);
            }
            set
            {
                // Out-of-range values, including -1, are ignored and leave the current selection
                // as it was. BitmapArray must already be set.
                if ((value >= 0) && (value < bitmapArray.BitmapCount))
                {
                    selectedBitmap = bitmapArray.GetBitmap(value).Bitmap;
                }
            }
        }

        public string SelectedBitmapDescription
        {
            get
            {
                int selectedBitmapIndex = bitmapArray.GetBitmapIndex(selectedBitmap);
                // Returns an empty string when the selected bitmap is not found in the array.
                if (selectedBitmapIndex != -1)
                {
                    return bitmapArray.GetBitmap(selectedBitmapIndex).Description;
                }
                else return "";
            }
        }
        
        /// <summary>
        /// Editor service that hosts this control. MouseDown uses it only to close the drop-down
        /// after a pick.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService service;

		public System.Windows.Forms.Design.IWindowsFormsEditorService Service
		{
			get
			{
				return service;
			}
			set
			{
				service = value;
			}
		}

        private VScrollBar vScrollBar1;

		public ZENTARELPropertyGridBitmapDropDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Drawing, clicks and ValidateDropDown do nothing until BitmapArray is assigned.
            bitmapArray = null;
            selectedBitmap = null;
            service = null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(235, 0);
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(16, 151);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // ZENTARELPropertyGridBitmapDropDown
            // 
            this.Controls.Add(this.vScrollBar1);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Name = "ZENTARELPropertyGridBitmapDropDown";
            this.Size = new System.Drawing.Size(251, 151);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZENTARELPropertyGridBitmapDropDown_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZENTARELPropertyGridBitmapDropDown_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZENTARELPropertyGridBitmapDropDown_Paint);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Renders the whole list into an off-screen bitmap the size of the control, then copies it
        /// to gr in one call. The rightmost 16 pixels are left to the scroll bar. When mouseX and
        /// mouseY are -1, the row holding the selected bitmap is highlighted. Otherwise the row
        /// under the pointer is highlighted. For example, with 6 bitmaps and a scroll value of 2,
        /// items 2 to 5 are drawn at y 0, 32, 64 and 96.
        /// </summary>
        private void RedrawAll(Graphics gr, int mouseX, int mouseY)
        {
            if (bitmapArray != null)
            {
                Bitmap bmpTmp, bmp;
                int bitmapCount;
                int i;

                //create a bitmap
                bmp = new Bitmap(this.Width, this.Height, 
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics gr1 = Graphics.FromImage(bmp);

                //fill with white color all
                gr1.FillRectangle(Brushes.White, 0, 0, this.Width - 16, 
                    this.Height);

                int currY = 0;
                bitmapCount = bitmapArray.BitmapCount;
                for (i = 0; i < bitmapCount; i++)
                    if ((i >= vScrollBar1.Value) && (i <= vScrollBar1.Value + 3))
                    {
                        bmpTmp = bitmapArray.GetBitmap(i).Bitmap;
                        gr1.DrawImage(bmpTmp, 0, currY, 32, 32);
                        // Centres the text vertically in the 32-pixel row, beside the
                        // 32-pixel-wide image.
                        gr1.DrawString(bitmapArray.GetBitmap(i).Description, this.Font,
                            Brushes.Black, 32 + 8, currY + 16 - this.Font.Height / 2);

                        //draw selection
                        if ((mouseX != -1) && (mouseY != -1))
                        {
                            // The hover test spans the full control width. The highlight box stops
                            // 16 pixels short, at the scroll bar.
                            if ((mouseX >= 0) && (mouseX < this.Width) &&
                                (mouseY >= currY) && (mouseY < currY + 32))
                            {
                                gr1.DrawRectangle(Pens.Blue, 0,
                                    currY, this.Width - 1 - 16, 31);
                                using (SolidBrush hover = new SolidBrush(Color.FromArgb(128, 0, 255, 255)))
                                    gr1.FillRectangle(hover, 1,
                                        currY + 1, this.Width - 3 - 16, 30);
                            }
                        }
                        else
                        {
                            // This is a reference comparison, so it matches only when the
                            // selection is the same Bitmap object the array holds.
                            if (selectedBitmap == bmpTmp)
                            {
                                gr1.DrawRectangle(Pens.Blue, 0,
                                    currY, this.Width - 1 - 16, 31);
                                using (SolidBrush hover = new SolidBrush(Color.FromArgb(128, 0, 255, 255)))
                                    gr1.FillRectangle(hover, 1,
                                        currY + 1, this.Width - 3 - 16, 30);
                            }
                        }
                        currY = currY + 32;
                    }

                //put image over original
                gr.DrawImage(bmp, 0, 0);
                // The off-screen surface is rebuilt on every redraw, so it is released here each
                // time.
                gr1.Dispose();
                bmp.Dispose();
            }
        }

        private void ZENTARELPropertyGridBitmapDropDown_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            RedrawAll(e.Graphics, -1, -1);
        }

        /// <summary>
        /// Hit-tests the same visible rows that RedrawAll lays out, checking only Y. For example,
        /// with a scroll value of 1, a click at Y 40 falls in the second visible row, which is item
        /// 2. A click below the last visible row, or with no array set, clears the selection to
        /// null without closing.
        /// </summary>
        private void ZENTARELPropertyGridBitmapDropDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (bitmapArray != null)
            {
                Bitmap bmp;
                int bitmapCount;
                int i;

                int currY = 0;
                bitmapCount = bitmapArray.BitmapCount;
                for (i = 0; i < bitmapCount; i++)
                    if ((i >= vScrollBar1.Value) && (i <= vScrollBar1.Value + 3))
                    {
                        bmp = bitmapArray.GetBitmap(i).Bitmap;
                        if ((e.Y >= currY) && (e.Y < currY + 32))
                        {
                            selectedBitmap = bmp;
                            if (service != null) service.CloseDropDown();
                            return;
                        }
                        currY = currY + 32;
                    }
            }
            selectedBitmap = null;
        }

        private void ZENTARELPropertyGridBitmapDropDown_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Draws straight onto the control rather than invalidating it, so the hover highlight
            // follows the pointer at once.
            using (Graphics gr = this.CreateGraphics())
                RedrawAll(gr, e.X, e.Y);
        }

        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            // Scrolling redraws with no hover position, so only the selected row stays
            // highlighted.
            using (Graphics gr = this.CreateGraphics())
                RedrawAll(gr, -1, -1);
        }

        /// <summary>
        /// Must run after BitmapArray and SelectedBitmap are set. The scroll maximum is the count
        /// minus 4, so the last position shows the last four rows. For example, with 10 bitmaps the
        /// maximum is 6, and a value of 6 shows items 6 to 9. LargeChange is 1, so that maximum can
        /// be reached from the scroll bar.
        /// </summary>
        public void ValidateDropDown()
        {
            if (bitmapArray != null)
            {
                vScrollBar1.Minimum = 0;

                if (bitmapArray.BitmapCount > 3)
                {
                    vScrollBar1.Maximum = bitmapArray.BitmapCount - 4;
                }
                else
                {
                    vScrollBar1.Maximum = 0;
                }

                if (bitmapArray.GetBitmapIndex(selectedBitmap) != -1)
                {
                    int off = bitmapArray.GetBitmapIndex(selectedBitmap);
                    int value;
                    // Places the selection as the bottom visible row. For example, a selected
                    // index of 7 gives a scroll value of 4, which shows items 4 to 7. Indexes
                    // below 4 are already visible at a value of 0.
                    if (off < 4) value = 0;
                    else value = off - 3;
                    if ((value >= vScrollBar1.Minimum) &&
                        (value <= vScrollBar1.Maximum))
                    {
                        vScrollBar1.Value = value;
                    }
                }
            }
        }
	}
}
