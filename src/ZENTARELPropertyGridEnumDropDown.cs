/*
 * Shows the captions of a ZENTARELPropertyGridItemEnum, one per font-height row. At most
 * maxOnScreen rows are visible at once, with a scroll bar for the rest. The owner sets Enumeration
 * and SelectedItem, then calls ValidateDropDown, which sets the scroll range, scrolls the
 * selection into view and resizes the control to the rows it shows. A click writes the row index
 * to both SelectedItem and the enumeration's SelectedIndex, then closes through Service when it is
 * set. All drawing goes through RedrawAll, off-screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace MireTix
{
	/// <summary>
	/// Summary description for ZENTARELPropertyGridEnumDropDown.
	/// </summary>
	public class ZENTARELPropertyGridEnumDropDown : System.Windows.Forms.UserControl
	{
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

        private ZENTARELPropertyGridItemEnum itemEnum;

        public ZENTARELPropertyGridItemEnum Enumeration
        {
            get
            {
                return itemEnum;
            }
            set
            {
                itemEnum = value;
            }
        }

        /// <summary>
        /// -1 means no selection. The owner sets it before ValidateDropDown, and MouseDown sets it
        /// again.
        /// </summary>
        private int selectedItem;

        public int SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
            }
        }

        public string SelectedItemEnum
        {
            get
            {
                // Returns an empty string for -1 or any other out-of-range index. Enumeration must
                // be set.
                if ((selectedItem >= 0) && (selectedItem < itemEnum.EnumCount))
                {
                    return ((ZENTARELPropertyGridItemCaption)
                        (itemEnum.Enums[selectedItem])).Caption;
                }
                else return "";
            }
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.VScrollBar vScrollBar1;

		public ZENTARELPropertyGridEnumDropDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            service = null;
            itemEnum = null;
            selectedItem = -1;
		}

        /// <summary>
        /// Number of rows visible at once. It sets the scroll range, the window of rows drawn and
        /// hit-tested, and the largest height ValidateDropDown gives the control.
        /// </summary>
        private int maxOnScreen = 8;

        /// <summary>
        /// m is the width available for rows: the control width, less 16 pixels while the scroll
        /// bar is visible. The row under the pointer gets a blue box with a translucent fill. The
        /// selected row, when not under the pointer, gets a dashed gray border. With no pointer
        /// position (-1), only the selected row is marked.
        /// </summary>
        private void RedrawAll(Graphics gr, int mouseX, int mouseY)
        {
            if (itemEnum != null)
            {
                Bitmap bmp;
                Graphics gr1;

                int i, m, enumCount;
                m = this.Width;
                if (vScrollBar1.Visible) m = m - 16;

                //create a bitmap
                bmp = new Bitmap(this.Width, this.Height, 
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                gr1 = Graphics.FromImage(bmp);

                //fill with white color all
                gr1.FillRectangle(Brushes.White, 0, 0, m, this.Height);

                enumCount = itemEnum.EnumCount;
                int currY = 0;
                for (i = 0; i < enumCount; i++)
                    if ((i >= vScrollBar1.Value) && (i <= vScrollBar1.Value + maxOnScreen - 1))
                    {
                        gr1.DrawString(((ZENTARELPropertyGridItemCaption)
                            (itemEnum.Enums[i])).Caption, this.Font,
                            Brushes.Black, 2, currY);

                        //draw selection
                        if ((mouseX != -1) && (mouseY != -1))
                        {
                            // This hover band is Font.Height - 1 pixels tall. MouseDown tests the
                            // full Font.Height.
                            if ((mouseX >= 0) && (mouseX < this.Width) &&
                                (mouseY >= currY) && (mouseY < currY + (this.Font.Height - 1)))
                            {
                                gr1.DrawRectangle(Pens.Blue, 0,
                                    currY, m - 1, this.Font.Height);
                                using (SolidBrush hover = new SolidBrush(Color.FromArgb(128, 0, 255, 255)))
                                    gr1.FillRectangle(hover, 1,
                                        currY + 1, m - 2, this.Font.Height - 1);
                            }
                            else
                            {
                                if (selectedItem == i)
                                {
                                    Pen mypen = new Pen(Color.Gray);
                                    mypen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    gr1.DrawRectangle(mypen, 0, currY, m - 1, this.Font.Height);
                                    mypen.Dispose();
                                }
                            }
                        }
                        else
                        {
                            // highlight only if selected index
                            if (selectedItem == i)
                            {
                                Pen mypen = new Pen(Color.Gray);
                                mypen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                gr1.DrawRectangle(mypen, 0, currY, m - 1, this.Font.Height);
                                mypen.Dispose();
                            }
                        }
                        currY = currY + Font.Height;
                    }

                //put image over original
                gr.DrawImage(bmp, 0, 0);
                gr1.Dispose();
                bmp.Dispose();
            }
        }

        private void ZENTARELPropertyGridEnumDropDown_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            RedrawAll(e.Graphics, -1, -1);
        }

        /// <summary>
        /// Uses the same window of rows as RedrawAll, with row i at y (i - scroll value) *
        /// Font.Height. For example, with a Font.Height of 13 and a scroll value of 2, a click at Y
        /// 30 hits item 4. A miss sets SelectedItem to -1 but leaves the enumeration's
        /// SelectedIndex unchanged.
        /// </summary>
        private void ZENTARELPropertyGridEnumDropDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (itemEnum != null)
            {
                int enumCount;
                int i;

                int currY = 0;
                enumCount = itemEnum.EnumCount;
                for (i = 0; i < enumCount; i++)
                    if ((i >= vScrollBar1.Value) && (i <= vScrollBar1.Value + maxOnScreen - 1))
                    {
                        if ((e.Y >= currY) && (e.Y < currY + Font.Height))
                        {
                            selectedItem = i;
                            itemEnum.SelectedIndex = i;
                            if (service != null) service.CloseDropDown();
                            return;
                        }
                        currY = currY + Font.Height;
                    }
            }
            selectedItem = -1;
        }

        private void ZENTARELPropertyGridEnumDropDown_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            using (Graphics gr = this.CreateGraphics())
                RedrawAll(gr, e.X, e.Y);
        }

        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            using (Graphics gr = this.CreateGraphics())
                RedrawAll(gr, -1, -1);
        }

        /// <summary>
        /// Must run after Enumeration and SelectedItem are set. It sets the scroll range, scrolls
        /// the selection into view, and sizes the control.
        /// </summary>
        public void ValidateDropDown()
        {
            int x;

            if (itemEnum != null)
            {
                vScrollBar1.Minimum = 0;

                // For example, with 12 captions the maximum is 4, and a value of 4 shows items 4
                // to 11. Lists with 8 or fewer captions do not scroll.
                if (itemEnum.EnumCount >= maxOnScreen)
                {
                    vScrollBar1.Maximum = itemEnum.EnumCount - maxOnScreen;
                }
                else
                {
                    vScrollBar1.Maximum = 0;
                }

                if (selectedItem != -1)
                {
                    int off = selectedItem;
                    int value;
                    // Places the selection as the bottom visible row. For example, a selected
                    // index of 9 gives a scroll value of 2, which shows items 2 to 9.
                    if (off < maxOnScreen) value = 0;
                    else value = off - maxOnScreen + 1;
                    if ((value >= vScrollBar1.Minimum) &&
                        (value <= vScrollBar1.Maximum))
                    {
                        vScrollBar1.Value = value;
                    }
                }

                // The height is capped at maxOnScreen rows. For example, with a Font.Height of 13,
                // 5 captions give a height of 65 and a hidden scroll bar. 12 captions give a
                // height of 104, and the scroll bar is made 104 pixels tall to match.
                x = itemEnum.EnumCount * Font.Height;
                if (x > maxOnScreen * Font.Height)
                {
                    x = maxOnScreen * Font.Height;
                    vScrollBar1.Height = x;
                }
                else
                {
                    vScrollBar1.Visible = false;
                }
                this.Height = x;
            }
        }
        
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.vScrollBar1.Location = new System.Drawing.Point(226, 0);
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(16, 150);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // ZENTARELPropertyGridEnumDropDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.Name = "ZENTARELPropertyGridEnumDropDown";
            this.Size = new System.Drawing.Size(242, 150);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZENTARELPropertyGridEnumDropDown_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZENTARELPropertyGridEnumDropDown_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZENTARELPropertyGridEnumDropDown_Paint);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
