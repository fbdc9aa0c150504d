namespace MireTix.Grid
{
    partial class ZENTARELDataGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Button dummy_button;
        private System.Windows.Forms.Timer timer1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.dummy_button = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.LargeChange = 1;
            this.hScrollBar.Location = new System.Drawing.Point(0, 195);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(211, 17);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.hScrollBar_PreviewKeyDown);
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.LargeChange = 1;
            this.vScrollBar.Location = new System.Drawing.Point(211, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 195);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.vScrollBar_PreviewKeyDown);
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // dummy_button
            // 
            this.dummy_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dummy_button.Enabled = false;
            this.dummy_button.Location = new System.Drawing.Point(211, 195);
            this.dummy_button.Name = "dummy_button";
            this.dummy_button.Size = new System.Drawing.Size(18, 18);
            this.dummy_button.TabIndex = 2;
            this.dummy_button.TabStop = false;
            this.dummy_button.UseVisualStyleBackColor = true;
            this.dummy_button.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dummy_button_PreviewKeyDown);
            this.dummy_button.Click += new System.EventHandler(this.dummy_button_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ZENTARELDataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.dummy_button);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.DoubleBuffered = false;
            this.Name = "ZENTARELDataGrid";
            this.Size = new System.Drawing.Size(228, 212);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ZENTARELDataGrid_PreviewKeyDown);
            this.Load += new System.EventHandler(this.ZENTARELDataGrid_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZENTARELDataGrid_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZENTARELDataGrid_MouseMove);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ZENTARELDataGrid_KeyUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZENTARELDataGrid_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZENTARELDataGrid_MouseUp);
            this.SizeChanged += new System.EventHandler(this.ZENTARELDataGrid_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ZENTARELDataGrid_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
