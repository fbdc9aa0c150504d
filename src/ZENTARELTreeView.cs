using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MireTix
{
    public class ZENTARELTreeView : UserControl
    {
        private ZENTARELTreeNode root;
        private ZENTARELTreeNode nodeSelected;
        private ZENTARELTreeNode nodeMouseOver;
        private List<ZENTARELTreeSelectionArea> selectionAreas = new List<ZENTARELTreeSelectionArea>();

        private Bitmap backBuffer;
        private bool mouseClicked;
        private int mouseClickX;
        private int mouseClickY;

        private int offsetRow; //number of nodes that are not drawn because of the offset

        private System.ComponentModel.IContainer components;
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;
        private ImageList imageList1;

        /// <summary>
        /// Constructor
        /// </summary>
        public ZENTARELTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get/Set the root node of the tree
        /// </summary>
        public ZENTARELTreeNode Root
        {
            get { return root; }
            set { root = value; }
        }

        /// <summary>
        /// Load event of the component
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">parameters</param>
        private void ZENTARELTreeView_Load(object sender, EventArgs e)
        {
            //Initialize the component
            root = null;
            nodeSelected = null;
            nodeMouseOver = null;
            selectionAreas = new List<ZENTARELTreeSelectionArea>();

            backBuffer = new Bitmap(ClientSize.Width, ClientSize.Height, PixelFormat.Format32bppRgb);
            offsetRow = 0;
        }

        /// <summary>
        /// Returns the width of a string
        /// </summary>
        /// <param name="gr">graphics of the control</param>
        /// <param name="str">string to calculate the width</param>
        /// <returns>the width of the string</returns>
        private int getTextWidth(Graphics gr, String str)
        {
            // The measured width is truncated to whole pixels.
            return (int)gr.MeasureString(str, this.Font).Width;
        }

        /// <summary>
        /// Returns the height of the tree from node as root
        /// </summary>
        /// <param name="node">node to calculate the height</param>
        /// <returns>the height of the subtree</returns>
        private int getWholeTreeHeight(ZENTARELTreeNode node)
        {
            // Each node counts one font height, and children count whether expanded or not.
            // Example: a root with two children and a 13 px font gives 39.
            int height = this.Font.Height;

            for (int i = 0; i < node.Childs.Count; i++)
                height += getWholeTreeHeight(node.Childs[i]);

            return height;
        }

        /// <summary>
        /// Return the height of the tree
        /// </summary>
        /// <returns>the height of the tree, 0 if there is no root</returns>
        private int getWholeTreeHeight()
        {
            if (root != null)
                return getWholeTreeHeight(root);
            return 0;
        }

        /// <summary>
        /// Draws a node of the tree in the screen
        /// </summary>
        /// <param name="gr">graphics of the control</param>
        /// <param name="x">x coordinate of the node</param>
        /// <param name="y">y coordinate of the node</param>
        /// <param name="node">node to draw</param>
        /// <returns>the height in pixels that was draw on the screen</returns>
        private int drawTreeNode(Graphics gr, int x, int y, ZENTARELTreeNode node)
        {
            // Each row is 18 px high, so a collapsed node or a leaf reports one row.
            int ret = 18;
            int cy = y;
            int textWidth = getTextWidth(gr, node.Text);

            //add the bounds of the node to the selection array
            ZENTARELTreeSelectionArea sa = new ZENTARELTreeSelectionArea();
            // The area is recorded before the visibility checks, so rows above the top get one
            // too. Because their Y is negative, the mouse never reaches them.
            sa.X = x;
            sa.Y = y;
            sa.Width = textWidth + 16;
            sa.Height = 18;
            sa.Node = node;
            selectionAreas.Add(sa);

            //if the node is after the last visible position, exits
            if (y >= ClientSize.Height) 
                return 0;

            // Rows scrolled above the top are still walked, so their children can come down into
            // view.
            if (y >= 0) //draw only if the position is bigger than the start position
            {
                //Draw the background according to the state of the node
                if (node == nodeSelected)
                {
                    // In a row with children, the text starts 18 px in, past the 16 px expand
                    // image, and the highlight follows it.
                    if (node.Childs.Count > 0)
                        gr.FillRectangle(Brushes.LightGray, x + 18, y, textWidth, 17);
                    else
                        gr.FillRectangle(Brushes.LightGray, x, y, textWidth, 17);
                }
                else if (node == nodeMouseOver)
                {
                    if (node.Childs.Count > 0)
                        gr.FillRectangle(Brushes.DarkGray, x + 18, y, textWidth, 17);
                    else
                        gr.FillRectangle(Brushes.DarkGray, x, y, textWidth, 17);
                }

                //Draw the image related to the state of the node
                if (node.Childs.Count > 0)
                {
                    // The image list must hold the expanded image at index 0 and the collapsed one
                    // at 1. ImageList hands out a new copy on each index, so disposing it leaves
                    // the list intact.
                    if (node.IsExpanded)
                        using (Image expanded = imageList1.Images[0])
                            gr.DrawImage(expanded, x, y);
                    else
                        using (Image collapsed = imageList1.Images[1])
                            gr.DrawImage(collapsed, x, y);

                    gr.DrawString(node.Text, Font, Brushes.Black, x + 18, y);
                }
                else
                    gr.DrawString(node.Text, Font, Brushes.Black, x, y);
            }

            //Search the childs to be drawn
            if (node.IsExpanded)
            {
                Pen myPen = new Pen(Color.DarkGray);
                myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                for (int i = 0; i < node.Childs.Count; i++)
                {
                    // The dotted connector runs down from under the parent's image to mid-height
                    // of the next child row, then across toward it. Example: a parent at 0 and its
                    // first child at 18 give (8,16)-(8,24) and (8,24)-(22,24).
                    gr.DrawLine(myPen, 8 + x, 16 + cy, 8 + x, 24 + y);
                    gr.DrawLine(myPen, 8 + x, 24 + y, 22 + x, 24 + y);
                    // y moves past each child's subtree, and ret becomes the height of this node
                    // plus its expanded descendants. Example: two leaf children give ret 36, then
                    // 54, which is three rows.
                    y += drawTreeNode(gr, x + 26, y + 18, node.Childs[i]);
                    ret = y - cy + 18;
                }
                myPen.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Draws the tree
        /// </summary>
        private void drawTreeView()
        {
            //Clear the areas for the mouse over and mouse click
            selectionAreas.Clear();

            //Create the backBuffer
            Graphics gr = Graphics.FromImage(backBuffer);
            gr.Clear(Color.White);

            //Recursive drawing of the tree
            if (root != null)
                drawTreeNode(gr, 0, -offsetRow * 18, root);

            //Draws an image with the node name when the mouse was clicked
            if (mouseClicked)
            {
                // An alpha of 63 is about a quarter opacity, which keeps the drag label faint over
                // the tree.
                SolidBrush brush1 = new SolidBrush(Color.FromArgb(63, 64, 64, 64));
                SolidBrush brush2 = new SolidBrush(Color.FromArgb(63, 0, 0, 0));

                gr.FillRectangle(brush1, mouseClickX, mouseClickY, 200, 17);
                // mouseClicked is only set together with nodeSelected, so nodeSelected is set
                // here.
                gr.DrawString(nodeSelected.Text, Font, brush2, mouseClickX, mouseClickY);
                brush1.Dispose();
                brush2.Dispose();
            }

            gr.Dispose();

            //Transfers the backBuffer to the visible control
            using (Graphics g = CreateGraphics())
                g.DrawImage(backBuffer, 0, 0);
        }

        /// <summary>
        /// Paint the control
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">parameters</param>
        private void ZENTARELTreeView_Paint(object sender, PaintEventArgs e)
        {
            drawTreeView();
        }

        /// <summary>
        /// Resizing event of the component
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">parameters</param>
        private void ZENTARELTreeView_SizeChanged(object sender, EventArgs e)
        {
            //draw the component everytime it is resized
            if (ClientSize.Width == 0 || ClientSize.Height == 0)
                return;
            if (backBuffer != null)
                backBuffer.Dispose();
            backBuffer = new Bitmap(ClientSize.Width, ClientSize.Height, PixelFormat.Format32bppRgb);
            drawTreeView();
        }

        private void ZENTARELTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            foreach (ZENTARELTreeSelectionArea sa in selectionAreas)
            {
                // Bounds are inclusive, so a row's bottom edge meets the next row's top. The area
                // listed first wins because of the break.
                if (e.X >= sa.X && e.X <= sa.X + sa.Width && e.Y >= sa.Y && e.Y <= sa.Y + sa.Height)
                {
                    if (sa.Node.Childs.Count > 0)
                    {
                        // The first 16 px of a row with children is the expand image: a click
                        // there toggles the node instead of selecting it.
                        if (e.X < sa.X + 16)
                            sa.Node.IsExpanded = !sa.Node.IsExpanded;
                        else
                        {
                            nodeSelected = sa.Node;

                            mouseClicked = true;
                            // -100 keeps the drag label above the visible area until the first
                            // MouseMove places it at the cursor.
                            mouseClickX = 0;
                            mouseClickY = -100;
                        }
                    }
                    else
                    {
                        nodeSelected = sa.Node;

                        mouseClicked = true;
                        mouseClickX = 0;
                        mouseClickY = -100;
                    }

                    drawTreeView();
                    break;
                }
            }
        }

        private void ZENTARELTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            // The label follows the cursor only while the button is held.
            if (mouseClicked)
            {
                mouseClickX = e.X;
                mouseClickY = e.Y;
            }

            // Reset first, so leaving every row clears the hover highlight.
            nodeMouseOver = null;

            foreach (ZENTARELTreeSelectionArea sa in selectionAreas)
            {
                if (e.X >= sa.X && e.X <= sa.X + sa.Width && e.Y >= sa.Y && e.Y <= sa.Y + sa.Height)
                {
                    nodeMouseOver = sa.Node;
                    break;
                }
            }

            // The tree is redrawn on every move, even when nothing changed.
            drawTreeView();
        }

        private void ZENTARELTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // This ends the drag label. The selection stays.
            mouseClicked = false;

            drawTreeView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZENTARELTreeView));
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(0, 322);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(465, 17);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.Visible = false;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(465, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 322);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ZENTARELTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.Name = "ZENTARELTreeView";
            this.Size = new System.Drawing.Size(482, 339);
            this.Load += new System.EventHandler(this.ZENTARELTreeView_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZENTARELTreeView_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZENTARELTreeView_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZENTARELTreeView_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZENTARELTreeView_MouseUp);
            this.SizeChanged += new System.EventHandler(this.ZENTARELTreeView_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
