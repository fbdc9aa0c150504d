using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace MireTix
{
    /// <summary>
    /// Hosts the ActiveX property grid, docked to fill this control.
    /// </summary>
    public class XPGContainer : UserControl
    {
        private System.ComponentModel.IContainer components;
        public AxXtremePropertyGrid.AxPropertyGrid propertyGrid;
        
        public XPGContainer()
        {
            InitializeComponent();
        }

        public void SetReadOnlyToCategory(XtremePropertyGrid.PropertyGridItem category, bool readOnly)
        {
            for (int i = 0; i < category.Childs.Count; i++)
            {
                // The grid's collections are 1-based, so index i + 1 is used: with Count 3 this
                // reads Childs[1] to Childs[3]. Category rows keep their own state.
                if (category.Childs[i + 1].Type != XtremePropertyGrid.PropertyItemType.PropertyItemCategory)
                    category.Childs[i + 1].ReadOnly = readOnly;
                // Every child is visited, not only categories, so sub-items of ordinary items
                // change too.
                SetReadOnlyToCategory(category.Childs[i + 1], readOnly);
            }
        }

        public void SetReadOnlyToAllItems(bool readOnly)
        {
            // Categories are 1-based as well.
            for (int i = 0; i < propertyGrid.Categories.Count; i++)           
                SetReadOnlyToCategory(propertyGrid.Categories[i + 1], readOnly);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XPGContainer));
            this.propertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("propertyGrid.OcxState")));
            this.propertyGrid.Size = new System.Drawing.Size(296, 281);
            this.propertyGrid.TabIndex = 0;
            // 
            // XPGContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Name = "XPGContainer";
            this.Size = new System.Drawing.Size(296, 281);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
