/*
 * Implements a form for placing round dots ("stars") on one pattern, with pen, line, circle,
 * polygon, flood-fill, eraser, selection and pick-from-image tools. Mouse handlers on the picture
 * box turn pixel positions into coordinates from 0 to 1 of the box size and add or remove dots on
 * currentPattern. They then set needRepaint; a 20 ms timer calls RefreshPattern, which redraws an
 * off-screen buffer and copies it to the box. Callers supply the library and pattern through
 * SetPatternLibrary and SetPatternToEdit, and fill the star types with SetParticles before Run. A
 * dot's diameter is the star-size field divided by the pattern's BuiltCaliber, as a fraction of
 * the box width. The pattern can be saved as an image or exported as one database row per dot with
 * pan and tilt angles.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.OleDb;

namespace MireTix
{
	/// <summary>
	/// Holds all editing state in private fields shared by the mouse handlers and RefreshPattern;
	/// nothing is drawn directly from the handlers, they only set needRepaint.
	/// </summary>
	public class PatternEditor : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinEditors.UltraTextEditor starSize_ultraTextEditor;
		private System.Windows.Forms.ComboBox starType_comboBox;
		private Infragistics.Win.Misc.UltraButton pickFromImage_ultraButton;
		private Infragistics.Win.Misc.UltraButton pen_ultraButton;
		private Infragistics.Win.Misc.UltraButton line_ultraButton;
		private Infragistics.Win.Misc.UltraButton circle_ultraButton;
		private Infragistics.Win.Misc.UltraButton polygon_ultraButton;
		private Infragistics.Win.Misc.UltraButton fill_ultraButton;
		private Infragistics.Win.Misc.UltraButton saveBitmap_ultraButton;
		private Infragistics.Win.Misc.UltraButton openImage_ultraButton;
		private Infragistics.Win.Misc.UltraButton plotImage_ultraButton;
		private System.Windows.Forms.CheckBox displayGrid_checkBox;
		private System.Windows.Forms.CheckBox displayCircularFrame_checkBox;
		private System.Windows.Forms.CheckBox displayImage_checkBox;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.ImageList imageList1;
		private Infragistics.Win.Misc.UltraLabel starType_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel starSize_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel patternName_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel numberOfStars_ultraLabel;
		private Infragistics.Win.Misc.UltraButton rubber_ultraButton;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox color0_pictureBox;
		private System.Windows.Forms.PictureBox color1_pictureBox;
		private System.Windows.Forms.PictureBox color2_pictureBox;
		private System.Windows.Forms.PictureBox color3_pictureBox;
		private System.Windows.Forms.PictureBox color6_pictureBox;
		private System.Windows.Forms.PictureBox color7_pictureBox;
		private System.Windows.Forms.PictureBox color4_pictureBox;
		private System.Windows.Forms.PictureBox color5_pictureBox;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox Stars_groupBox;
		private System.Windows.Forms.GroupBox General_groupBox;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor baseCaliber_ultraTextEditor;
		private Infragistics.Win.Misc.UltraButton deleteAllStars_ultraButton;
		private Infragistics.Win.Misc.UltraLabel tailLength_ultraLabel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tailLength_ultraTextEditor;
		private Infragistics.Win.Misc.UltraLabel tailLength2_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel starType2_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel starSize2_ultraLabel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tailLength2_ultraTextEditor;
		private System.Windows.Forms.ComboBox starType2_comboBox;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor starSize2_ultraTextEditor;
		private Infragistics.Win.Misc.UltraButton selection_ultraButton;
		private System.Windows.Forms.GroupBox StarProperties_groupBox;
		private System.Windows.Forms.PictureBox currentColor6_pictureBox;
		private System.Windows.Forms.PictureBox currentColor7_pictureBox;
		private System.Windows.Forms.PictureBox currentColor4_pictureBox;
		private System.Windows.Forms.PictureBox currentColor5_pictureBox;
		private System.Windows.Forms.PictureBox currentColor2_pictureBox;
		private System.Windows.Forms.PictureBox currentColor3_pictureBox;
		private System.Windows.Forms.PictureBox currentColor0_pictureBox;
		private System.Windows.Forms.PictureBox currentColor1_pictureBox;
		private Infragistics.Win.Misc.UltraLabel patternNameV_ultraLabel;
		private Infragistics.Win.Misc.UltraLabel numberOfStars2_ultraLabel;
		private Infragistics.Win.Misc.UltraButton saveAsScx_ultraButton;
		private System.Windows.Forms.CheckBox displayNumbers_checkBox;

		private Localization.SDLocalization.MsgTexts messages;

		/// <summary>
		/// Off-screen image the size of the picture box; created on demand by RefreshPattern and
		/// discarded on form resize so it is rebuilt at the new size.
		/// </summary>
		private Bitmap buffer;
		/// <summary>
		/// True between a mouse-down with a tool chosen and the next mouse-up, so MouseMove keeps
		/// painting, dragging or erasing.
		/// </summary>
		bool mouseActive;
		/// <summary>
		/// Dirty flag read and cleared by timer1_Tick; setting it is the only way the handlers ask
		/// for a redraw.
		/// </summary>
		bool needRepaint;
		ZENTARELSupport.PatternLibrary library;
		/// <summary>
		/// Current tool code: 0 none, 1 pen, 2 line, 3 circle, 4 polygon, 5 flood fill, 7 eraser, 8
		/// pick color from image, 10 selection.
		/// </summary>
		int toolActive;
		/// <summary>
		/// Position of currentPattern in the library, or -1 when the pattern is not stored there.
		/// </summary>
		int currentPatternIndex;
		/// <summary>
		/// Eight palette entries as 0xRRGGBB with no alpha; copied into each new dot. Entry 0 is
		/// the dot's fill colour and entry 1, when not zero, its rim colour.
		/// </summary>
		int[] colors;
		bool lineActive;
		/// <summary>
		/// Start and end of the line being dragged, in picture-box pixels.
		/// </summary>
		int lineX1, lineY1;
		int lineX2, lineY2;
		int lineColor;
		bool circleActive;
		/// <summary>
		/// Distance from the box centre to the cursor, measured in box fractions on each axis, so a
		/// circle maps to an ellipse when the box is not square.
		/// </summary>
		float circleRadius;
		int circleColor;
		bool polygonActive;
		/// <summary>
		/// Polygon vertices in pixels, allocated with 128 slots in the constructor; polygonCount is
		/// the number in use.
		/// </summary>
		int[] polygonX = null;
		int[] polygonY = null;
		int polygonCount = 0;
		int polygonColor;
		/// <summary>
		/// Optional background image loaded from disk; shown under the dots and sampled by the
		/// pick-color and plot-image tools.
		/// </summary>
		Bitmap backBitmap = null;
		/// <summary>
		/// Rename state used by the label-edit handler: the old pattern name and whether
		/// currentPattern must also take the new name.
		/// </summary>
		bool labelEditing;
		bool labelEditing_mustRefreshCurrentPattern;
		string labelEditing_patternName;
		ZENTARELSupport.Pattern currentPattern;
		/// <summary>
		/// Index of the selected dot in currentPattern, or -1 for no selection.
		/// </summary>
		int selectedDotPos;
		public PatternEditor()
		{
			// Must run before the rest, since RefreshColors and InitMessages write to controls it
			// creates.
			InitializeComponent();
			
			library = new ZENTARELSupport.PatternLibrary();
			toolActive = 0;
			currentPattern = null;
			currentPatternIndex = -1;
			mouseActive = false;
			lineActive = false;
			circleActive = false;
			polygonActive = false;
			polygonCount = 0;
			polygonX = new int[128];
			polygonY = new int[128];
			colors = new int[8];
			// Palette starts with white in slot 0 and black elsewhere; a black (zero) slot 1 means
			// dots are drawn without a rim.
			colors[0] = 0xffffff;
			colors[1] = 0x000000;
			colors[2] = 0x000000;
			colors[3] = 0x000000;
			colors[4] = 0x000000;
			colors[5] = 0x000000;
			colors[6] = 0x000000;
			colors[7] = 0x000000;
			backBitmap = null;
			RefreshColors();
			labelEditing = false;
			labelEditing_patternName = "";
			labelEditing_mustRefreshCurrentPattern = false;
			InitMessages();
			needRepaint = true;
			// Stays off until Run, so no redraw is attempted before a pattern and star types are
			// set.
			timer1.Enabled = false;
			selectedDotPos = -1;
			buffer = null;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternEditor));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Stars_groupBox = new System.Windows.Forms.GroupBox();
			this.selection_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.tailLength_ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tailLength_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.color6_pictureBox = new System.Windows.Forms.PictureBox();
			this.color7_pictureBox = new System.Windows.Forms.PictureBox();
			this.color4_pictureBox = new System.Windows.Forms.PictureBox();
			this.color5_pictureBox = new System.Windows.Forms.PictureBox();
			this.color2_pictureBox = new System.Windows.Forms.PictureBox();
			this.color3_pictureBox = new System.Windows.Forms.PictureBox();
			this.plotImage_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.openImage_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.pickFromImage_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.rubber_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.saveBitmap_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.fill_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.polygon_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.circle_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.line_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.pen_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.color0_pictureBox = new System.Windows.Forms.PictureBox();
			this.color1_pictureBox = new System.Windows.Forms.PictureBox();
			this.starType_comboBox = new System.Windows.Forms.ComboBox();
			this.starSize_ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.starType_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.starSize_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.General_groupBox = new System.Windows.Forms.GroupBox();
			this.displayNumbers_checkBox = new System.Windows.Forms.CheckBox();
			this.numberOfStars2_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.patternNameV_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.deleteAllStars_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.baseCaliber_ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.displayImage_checkBox = new System.Windows.Forms.CheckBox();
			this.displayCircularFrame_checkBox = new System.Windows.Forms.CheckBox();
			this.displayGrid_checkBox = new System.Windows.Forms.CheckBox();
			this.patternName_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.numberOfStars_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.saveAsScx_ultraButton = new Infragistics.Win.Misc.UltraButton();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.starType2_comboBox = new System.Windows.Forms.ComboBox();
			this.starSize2_ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.currentColor6_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor7_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor4_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor5_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor2_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor3_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor0_pictureBox = new System.Windows.Forms.PictureBox();
			this.currentColor1_pictureBox = new System.Windows.Forms.PictureBox();
			this.StarProperties_groupBox = new System.Windows.Forms.GroupBox();
			this.tailLength2_ultraTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tailLength2_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.starType2_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.starSize2_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.Stars_groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tailLength_ultraTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color6_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color7_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color4_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color5_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color2_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color3_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color0_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color1_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.starSize_ultraTextEditor)).BeginInit();
			this.General_groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.baseCaliber_ultraTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.starSize2_ultraTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor6_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor7_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor4_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor5_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor2_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor3_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor0_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor1_pictureBox)).BeginInit();
			this.StarProperties_groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tailLength2_ultraTextEditor)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(440, 488);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBox.Resize += new System.EventHandler(this.pictureBox_Resize);
			this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// Stars_groupBox
			// 
			this.Stars_groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Stars_groupBox.BackColor = System.Drawing.Color.Transparent;
			this.Stars_groupBox.Controls.Add(this.selection_ultraButton);
			this.Stars_groupBox.Controls.Add(this.tailLength_ultraTextEditor);
			this.Stars_groupBox.Controls.Add(this.tailLength_ultraLabel);
			this.Stars_groupBox.Controls.Add(this.color6_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color7_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color4_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color5_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color2_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color3_pictureBox);
			this.Stars_groupBox.Controls.Add(this.plotImage_ultraButton);
			this.Stars_groupBox.Controls.Add(this.openImage_ultraButton);
			this.Stars_groupBox.Controls.Add(this.pickFromImage_ultraButton);
			this.Stars_groupBox.Controls.Add(this.rubber_ultraButton);
			this.Stars_groupBox.Controls.Add(this.saveBitmap_ultraButton);
			this.Stars_groupBox.Controls.Add(this.fill_ultraButton);
			this.Stars_groupBox.Controls.Add(this.polygon_ultraButton);
			this.Stars_groupBox.Controls.Add(this.circle_ultraButton);
			this.Stars_groupBox.Controls.Add(this.line_ultraButton);
			this.Stars_groupBox.Controls.Add(this.pen_ultraButton);
			this.Stars_groupBox.Controls.Add(this.color0_pictureBox);
			this.Stars_groupBox.Controls.Add(this.color1_pictureBox);
			this.Stars_groupBox.Controls.Add(this.starType_comboBox);
			this.Stars_groupBox.Controls.Add(this.starSize_ultraTextEditor);
			this.Stars_groupBox.Controls.Add(this.starType_ultraLabel);
			this.Stars_groupBox.Controls.Add(this.starSize_ultraLabel);
			this.Stars_groupBox.Location = new System.Drawing.Point(442, 8);
			this.Stars_groupBox.Name = "Stars_groupBox";
			this.Stars_groupBox.Size = new System.Drawing.Size(248, 192);
			this.Stars_groupBox.TabIndex = 8;
			this.Stars_groupBox.TabStop = false;
			this.Stars_groupBox.Text = "Stars Creation";
			// 
			// selection_ultraButton
			// 
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			this.selection_ultraButton.Appearance = appearance1;
			this.selection_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.selection_ultraButton.Location = new System.Drawing.Point(8, 96);
			this.selection_ultraButton.Name = "selection_ultraButton";
			this.selection_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.selection_ultraButton.SupportThemes = false;
			this.selection_ultraButton.TabIndex = 26;
			this.toolTip1.SetToolTip(this.selection_ultraButton, "Pen");
			this.selection_ultraButton.Click += new System.EventHandler(this.selection_ultraButton_Click);
			// 
			// tailLength_ultraTextEditor
			// 
			this.tailLength_ultraTextEditor.AutoSize = true;
			this.tailLength_ultraTextEditor.Location = new System.Drawing.Point(112, 64);
			this.tailLength_ultraTextEditor.Name = "tailLength_ultraTextEditor";
			this.tailLength_ultraTextEditor.Size = new System.Drawing.Size(48, 21);
			this.tailLength_ultraTextEditor.TabIndex = 25;
			this.tailLength_ultraTextEditor.Text = "1";
			// 
			// tailLength_ultraLabel
			// 
			this.tailLength_ultraLabel.Location = new System.Drawing.Point(8, 68);
			this.tailLength_ultraLabel.Name = "tailLength_ultraLabel";
			this.tailLength_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.tailLength_ultraLabel.TabIndex = 24;
			this.tailLength_ultraLabel.Text = "Tail Length:";
			// 
			// color6_pictureBox
			// 
			this.color6_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color6_pictureBox.Location = new System.Drawing.Point(152, 160);
			this.color6_pictureBox.Name = "color6_pictureBox";
			this.color6_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color6_pictureBox.TabIndex = 23;
			this.color6_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color6_pictureBox, "Front Color");
			this.color6_pictureBox.DoubleClick += new System.EventHandler(this.color6_pictureBox_DoubleClick);
			this.color6_pictureBox.Click += new System.EventHandler(this.color6_pictureBox_Click);
			// 
			// color7_pictureBox
			// 
			this.color7_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color7_pictureBox.Location = new System.Drawing.Point(176, 160);
			this.color7_pictureBox.Name = "color7_pictureBox";
			this.color7_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color7_pictureBox.TabIndex = 22;
			this.color7_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color7_pictureBox, "Back Color");
			this.color7_pictureBox.DoubleClick += new System.EventHandler(this.color7_pictureBox_DoubleClick);
			this.color7_pictureBox.Click += new System.EventHandler(this.color7_pictureBox_Click);
			// 
			// color4_pictureBox
			// 
			this.color4_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color4_pictureBox.Location = new System.Drawing.Point(104, 160);
			this.color4_pictureBox.Name = "color4_pictureBox";
			this.color4_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color4_pictureBox.TabIndex = 21;
			this.color4_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color4_pictureBox, "Front Color");
			this.color4_pictureBox.DoubleClick += new System.EventHandler(this.color4_pictureBox_DoubleClick);
			this.color4_pictureBox.Click += new System.EventHandler(this.color4_pictureBox_Click);
			// 
			// color5_pictureBox
			// 
			this.color5_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color5_pictureBox.Location = new System.Drawing.Point(128, 160);
			this.color5_pictureBox.Name = "color5_pictureBox";
			this.color5_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color5_pictureBox.TabIndex = 20;
			this.color5_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color5_pictureBox, "Back Color");
			this.color5_pictureBox.DoubleClick += new System.EventHandler(this.color5_pictureBox_DoubleClick);
			this.color5_pictureBox.Click += new System.EventHandler(this.color5_pictureBox_Click);
			// 
			// color2_pictureBox
			// 
			this.color2_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color2_pictureBox.Location = new System.Drawing.Point(56, 160);
			this.color2_pictureBox.Name = "color2_pictureBox";
			this.color2_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color2_pictureBox.TabIndex = 19;
			this.color2_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color2_pictureBox, "Front Color");
			this.color2_pictureBox.DoubleClick += new System.EventHandler(this.color2_pictureBox_DoubleClick);
			this.color2_pictureBox.Click += new System.EventHandler(this.color2_pictureBox_Click);
			// 
			// color3_pictureBox
			// 
			this.color3_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color3_pictureBox.Location = new System.Drawing.Point(80, 160);
			this.color3_pictureBox.Name = "color3_pictureBox";
			this.color3_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color3_pictureBox.TabIndex = 18;
			this.color3_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color3_pictureBox, "Back Color");
			this.color3_pictureBox.DoubleClick += new System.EventHandler(this.color3_pictureBox_DoubleClick);
			this.color3_pictureBox.Click += new System.EventHandler(this.color3_pictureBox_Click);
			// 
			// plotImage_ultraButton
			// 
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			this.plotImage_ultraButton.Appearance = appearance2;
			this.plotImage_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.plotImage_ultraButton.Location = new System.Drawing.Point(32, 128);
			this.plotImage_ultraButton.Name = "plotImage_ultraButton";
			this.plotImage_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.plotImage_ultraButton.SupportThemes = false;
			this.plotImage_ultraButton.TabIndex = 17;
			this.toolTip1.SetToolTip(this.plotImage_ultraButton, "Plot Dots From Image\'s Colors");
			this.plotImage_ultraButton.Click += new System.EventHandler(this.plotImage_ultraButton_Click);
			// 
			// openImage_ultraButton
			// 
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			this.openImage_ultraButton.Appearance = appearance3;
			this.openImage_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.openImage_ultraButton.Location = new System.Drawing.Point(8, 128);
			this.openImage_ultraButton.Name = "openImage_ultraButton";
			this.openImage_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.openImage_ultraButton.SupportThemes = false;
			this.openImage_ultraButton.TabIndex = 16;
			this.toolTip1.SetToolTip(this.openImage_ultraButton, "Load Image From File");
			this.openImage_ultraButton.Click += new System.EventHandler(this.openImage_ultraButton_Click);
			// 
			// pickFromImage_ultraButton
			// 
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			this.pickFromImage_ultraButton.Appearance = appearance4;
			this.pickFromImage_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.pickFromImage_ultraButton.Location = new System.Drawing.Point(200, 160);
			this.pickFromImage_ultraButton.Name = "pickFromImage_ultraButton";
			this.pickFromImage_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.pickFromImage_ultraButton.SupportThemes = false;
			this.pickFromImage_ultraButton.TabIndex = 14;
			this.toolTip1.SetToolTip(this.pickFromImage_ultraButton, "Pick Color From Image");
			this.pickFromImage_ultraButton.Click += new System.EventHandler(this.pickFromImage_ultraButton_Click);
			// 
			// rubber_ultraButton
			// 
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			this.rubber_ultraButton.Appearance = appearance5;
			this.rubber_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.rubber_ultraButton.Location = new System.Drawing.Point(176, 96);
			this.rubber_ultraButton.Name = "rubber_ultraButton";
			this.rubber_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.rubber_ultraButton.SupportThemes = false;
			this.rubber_ultraButton.TabIndex = 13;
			this.toolTip1.SetToolTip(this.rubber_ultraButton, "Eraser");
			this.rubber_ultraButton.Click += new System.EventHandler(this.rubber_ultraButton_Click);
			// 
			// saveBitmap_ultraButton
			// 
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			this.saveBitmap_ultraButton.Appearance = appearance6;
			this.saveBitmap_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.saveBitmap_ultraButton.Location = new System.Drawing.Point(152, 96);
			this.saveBitmap_ultraButton.Name = "saveBitmap_ultraButton";
			this.saveBitmap_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.saveBitmap_ultraButton.SupportThemes = false;
			this.saveBitmap_ultraButton.TabIndex = 12;
			this.toolTip1.SetToolTip(this.saveBitmap_ultraButton, "Save Pattern As Bitmap");
			this.saveBitmap_ultraButton.Click += new System.EventHandler(this.saveBitmap_ultraButton_Click);
			// 
			// fill_ultraButton
			// 
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			this.fill_ultraButton.Appearance = appearance7;
			this.fill_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.fill_ultraButton.Location = new System.Drawing.Point(128, 96);
			this.fill_ultraButton.Name = "fill_ultraButton";
			this.fill_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.fill_ultraButton.SupportThemes = false;
			this.fill_ultraButton.TabIndex = 11;
			this.toolTip1.SetToolTip(this.fill_ultraButton, "Flood Fill");
			this.fill_ultraButton.Click += new System.EventHandler(this.fill_ultraButton_Click);
			// 
			// polygon_ultraButton
			// 
			appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
			this.polygon_ultraButton.Appearance = appearance8;
			this.polygon_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.polygon_ultraButton.Location = new System.Drawing.Point(104, 96);
			this.polygon_ultraButton.Name = "polygon_ultraButton";
			this.polygon_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.polygon_ultraButton.SupportThemes = false;
			this.polygon_ultraButton.TabIndex = 10;
			this.toolTip1.SetToolTip(this.polygon_ultraButton, "Polygon");
			this.polygon_ultraButton.Click += new System.EventHandler(this.polygon_ultraButton_Click);
			// 
			// circle_ultraButton
			// 
			appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
			appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance9.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.circle_ultraButton.Appearance = appearance9;
			this.circle_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.circle_ultraButton.Location = new System.Drawing.Point(80, 96);
			this.circle_ultraButton.Name = "circle_ultraButton";
			this.circle_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.circle_ultraButton.SupportThemes = false;
			this.circle_ultraButton.TabIndex = 9;
			this.toolTip1.SetToolTip(this.circle_ultraButton, "Circle");
			this.circle_ultraButton.Click += new System.EventHandler(this.circle_ultraButton_Click);
			// 
			// line_ultraButton
			// 
			appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
			this.line_ultraButton.Appearance = appearance10;
			this.line_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.line_ultraButton.Location = new System.Drawing.Point(56, 96);
			this.line_ultraButton.Name = "line_ultraButton";
			this.line_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.line_ultraButton.SupportThemes = false;
			this.line_ultraButton.TabIndex = 8;
			this.toolTip1.SetToolTip(this.line_ultraButton, "Line");
			this.line_ultraButton.Click += new System.EventHandler(this.line_ultraButton_Click);
			// 
			// pen_ultraButton
			// 
			appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
			this.pen_ultraButton.Appearance = appearance11;
			this.pen_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.pen_ultraButton.Location = new System.Drawing.Point(32, 96);
			this.pen_ultraButton.Name = "pen_ultraButton";
			this.pen_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.pen_ultraButton.SupportThemes = false;
			this.pen_ultraButton.TabIndex = 7;
			this.toolTip1.SetToolTip(this.pen_ultraButton, "Pen");
			this.pen_ultraButton.Click += new System.EventHandler(this.pen_ultraButton_Click);
			// 
			// color0_pictureBox
			// 
			this.color0_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.color0_pictureBox.Location = new System.Drawing.Point(8, 160);
			this.color0_pictureBox.Name = "color0_pictureBox";
			this.color0_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color0_pictureBox.TabIndex = 5;
			this.color0_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color0_pictureBox, "Front Color");
			this.color0_pictureBox.DoubleClick += new System.EventHandler(this.color0_pictureBox_DoubleClick);
			this.color0_pictureBox.Click += new System.EventHandler(this.color0_pictureBox_Click);
			// 
			// color1_pictureBox
			// 
			this.color1_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.color1_pictureBox.Location = new System.Drawing.Point(32, 160);
			this.color1_pictureBox.Name = "color1_pictureBox";
			this.color1_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.color1_pictureBox.TabIndex = 4;
			this.color1_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.color1_pictureBox, "Back Color");
			this.color1_pictureBox.DoubleClick += new System.EventHandler(this.color1_pictureBox_DoubleClick);
			this.color1_pictureBox.Click += new System.EventHandler(this.color1_pictureBox_Click);
			// 
			// starType_comboBox
			// 
			this.starType_comboBox.Location = new System.Drawing.Point(112, 40);
			this.starType_comboBox.Name = "starType_comboBox";
			this.starType_comboBox.Size = new System.Drawing.Size(128, 21);
			this.starType_comboBox.TabIndex = 3;
			this.toolTip1.SetToolTip(this.starType_comboBox, "Star Type");
			// 
			// starSize_ultraTextEditor
			// 
			this.starSize_ultraTextEditor.AutoSize = true;
			this.starSize_ultraTextEditor.Location = new System.Drawing.Point(112, 16);
			this.starSize_ultraTextEditor.Name = "starSize_ultraTextEditor";
			this.starSize_ultraTextEditor.Size = new System.Drawing.Size(48, 21);
			this.starSize_ultraTextEditor.TabIndex = 2;
			this.starSize_ultraTextEditor.Text = "10";
			this.toolTip1.SetToolTip(this.starSize_ultraTextEditor, "Star Size");
			this.starSize_ultraTextEditor.AfterExitEditMode += new System.EventHandler(this.starSize_ultraTextEditor_AfterExitEditMode);
			this.starSize_ultraTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.starSize_ultraTextEditor_KeyDown);
			// 
			// starType_ultraLabel
			// 
			this.starType_ultraLabel.Location = new System.Drawing.Point(8, 44);
			this.starType_ultraLabel.Name = "starType_ultraLabel";
			this.starType_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.starType_ultraLabel.TabIndex = 1;
			this.starType_ultraLabel.Text = "Star Type:";
			// 
			// starSize_ultraLabel
			// 
			this.starSize_ultraLabel.Location = new System.Drawing.Point(8, 20);
			this.starSize_ultraLabel.Name = "starSize_ultraLabel";
			this.starSize_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.starSize_ultraLabel.TabIndex = 0;
			this.starSize_ultraLabel.Text = "Star Size:";
			// 
			// General_groupBox
			// 
			this.General_groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.General_groupBox.BackColor = System.Drawing.Color.Transparent;
			this.General_groupBox.Controls.Add(this.displayNumbers_checkBox);
			this.General_groupBox.Controls.Add(this.numberOfStars2_ultraLabel);
			this.General_groupBox.Controls.Add(this.patternNameV_ultraLabel);
			this.General_groupBox.Controls.Add(this.deleteAllStars_ultraButton);
			this.General_groupBox.Controls.Add(this.baseCaliber_ultraTextEditor);
			this.General_groupBox.Controls.Add(this.ultraLabel1);
			this.General_groupBox.Controls.Add(this.displayImage_checkBox);
			this.General_groupBox.Controls.Add(this.displayCircularFrame_checkBox);
			this.General_groupBox.Controls.Add(this.displayGrid_checkBox);
			this.General_groupBox.Controls.Add(this.patternName_ultraLabel);
			this.General_groupBox.Controls.Add(this.numberOfStars_ultraLabel);
			this.General_groupBox.Controls.Add(this.saveAsScx_ultraButton);
			this.General_groupBox.Location = new System.Drawing.Point(442, 208);
			this.General_groupBox.Name = "General_groupBox";
			this.General_groupBox.Size = new System.Drawing.Size(248, 160);
			this.General_groupBox.TabIndex = 9;
			this.General_groupBox.TabStop = false;
			this.General_groupBox.Text = "General";
			// 
			// displayNumbers_checkBox
			// 
			this.displayNumbers_checkBox.Location = new System.Drawing.Point(8, 136);
			this.displayNumbers_checkBox.Name = "displayNumbers_checkBox";
			this.displayNumbers_checkBox.Size = new System.Drawing.Size(232, 16);
			this.displayNumbers_checkBox.TabIndex = 28;
			this.displayNumbers_checkBox.Text = "Display numbers on Dots";
			// 
			// numberOfStars2_ultraLabel
			// 
			this.numberOfStars2_ultraLabel.Location = new System.Drawing.Point(112, 40);
			this.numberOfStars2_ultraLabel.Name = "numberOfStars2_ultraLabel";
			this.numberOfStars2_ultraLabel.Size = new System.Drawing.Size(56, 16);
			this.numberOfStars2_ultraLabel.TabIndex = 17;
			// 
			// patternNameV_ultraLabel
			// 
			this.patternNameV_ultraLabel.Location = new System.Drawing.Point(112, 16);
			this.patternNameV_ultraLabel.Name = "patternNameV_ultraLabel";
			this.patternNameV_ultraLabel.Size = new System.Drawing.Size(128, 16);
			this.patternNameV_ultraLabel.TabIndex = 16;
			// 
			// deleteAllStars_ultraButton
			// 
			appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
			this.deleteAllStars_ultraButton.Appearance = appearance12;
			this.deleteAllStars_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.deleteAllStars_ultraButton.Location = new System.Drawing.Point(168, 32);
			this.deleteAllStars_ultraButton.Name = "deleteAllStars_ultraButton";
			this.deleteAllStars_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.deleteAllStars_ultraButton.SupportThemes = false;
			this.deleteAllStars_ultraButton.TabIndex = 15;
			this.toolTip1.SetToolTip(this.deleteAllStars_ultraButton, "Delete All Stars");
			this.deleteAllStars_ultraButton.Click += new System.EventHandler(this.deleteAllStars_ultraButton_Click);
			// 
			// baseCaliber_ultraTextEditor
			// 
			this.baseCaliber_ultraTextEditor.AutoSize = true;
			this.baseCaliber_ultraTextEditor.Location = new System.Drawing.Point(112, 64);
			this.baseCaliber_ultraTextEditor.Name = "baseCaliber_ultraTextEditor";
			this.baseCaliber_ultraTextEditor.Size = new System.Drawing.Size(56, 21);
			this.baseCaliber_ultraTextEditor.TabIndex = 8;
			this.baseCaliber_ultraTextEditor.AfterExitEditMode += new System.EventHandler(this.baseCaliber_ultraTextEditor_AfterExitEditMode);
			this.baseCaliber_ultraTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.baseCaliber_ultraTextEditor_KeyDown);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(8, 64);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(104, 16);
			this.ultraLabel1.TabIndex = 7;
			this.ultraLabel1.Text = "Base Caliber:";
			// 
			// displayImage_checkBox
			// 
			this.displayImage_checkBox.Location = new System.Drawing.Point(8, 120);
			this.displayImage_checkBox.Name = "displayImage_checkBox";
			this.displayImage_checkBox.Size = new System.Drawing.Size(232, 16);
			this.displayImage_checkBox.TabIndex = 6;
			this.displayImage_checkBox.Text = "Display Image";
			this.displayImage_checkBox.CheckedChanged += new System.EventHandler(this.displayImage_checkBox_CheckedChanged);
			// 
			// displayCircularFrame_checkBox
			// 
			this.displayCircularFrame_checkBox.Checked = true;
			this.displayCircularFrame_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.displayCircularFrame_checkBox.Location = new System.Drawing.Point(8, 104);
			this.displayCircularFrame_checkBox.Name = "displayCircularFrame_checkBox";
			this.displayCircularFrame_checkBox.Size = new System.Drawing.Size(232, 16);
			this.displayCircularFrame_checkBox.TabIndex = 5;
			this.displayCircularFrame_checkBox.Text = "Display Circular Frame";
			this.displayCircularFrame_checkBox.CheckedChanged += new System.EventHandler(this.displayCircularFrame_checkBox_CheckedChanged);
			// 
			// displayGrid_checkBox
			// 
			this.displayGrid_checkBox.Location = new System.Drawing.Point(8, 88);
			this.displayGrid_checkBox.Name = "displayGrid_checkBox";
			this.displayGrid_checkBox.Size = new System.Drawing.Size(232, 16);
			this.displayGrid_checkBox.TabIndex = 4;
			this.displayGrid_checkBox.Text = "Display Grid";
			this.displayGrid_checkBox.CheckedChanged += new System.EventHandler(this.displayGrid_checkBox_CheckedChanged);
			// 
			// patternName_ultraLabel
			// 
			this.patternName_ultraLabel.Location = new System.Drawing.Point(8, 16);
			this.patternName_ultraLabel.Name = "patternName_ultraLabel";
			this.patternName_ultraLabel.Size = new System.Drawing.Size(104, 16);
			this.patternName_ultraLabel.TabIndex = 1;
			this.patternName_ultraLabel.Text = "Pattern Name:";
			// 
			// numberOfStars_ultraLabel
			// 
			this.numberOfStars_ultraLabel.Location = new System.Drawing.Point(8, 40);
			this.numberOfStars_ultraLabel.Name = "numberOfStars_ultraLabel";
			this.numberOfStars_ultraLabel.Size = new System.Drawing.Size(104, 16);
			this.numberOfStars_ultraLabel.TabIndex = 0;
			this.numberOfStars_ultraLabel.Text = "Number of Stars:";
			// 
			// saveAsScx_ultraButton
			// 
			appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
			this.saveAsScx_ultraButton.Appearance = appearance13;
			this.saveAsScx_ultraButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.saveAsScx_ultraButton.Location = new System.Drawing.Point(216, 32);
			this.saveAsScx_ultraButton.Name = "saveAsScx_ultraButton";
			this.saveAsScx_ultraButton.Size = new System.Drawing.Size(24, 24);
			this.saveAsScx_ultraButton.SupportThemes = false;
			this.saveAsScx_ultraButton.TabIndex = 27;
			this.saveAsScx_ultraButton.Click += new System.EventHandler(this.saveAsScx_ultraButton_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 20;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// starType2_comboBox
			// 
			this.starType2_comboBox.Location = new System.Drawing.Point(112, 40);
			this.starType2_comboBox.Name = "starType2_comboBox";
			this.starType2_comboBox.Size = new System.Drawing.Size(128, 21);
			this.starType2_comboBox.TabIndex = 29;
			this.toolTip1.SetToolTip(this.starType2_comboBox, "Star Type");
			this.starType2_comboBox.SelectedIndexChanged += new System.EventHandler(this.starType2_comboBox_SelectedIndexChanged);
			// 
			// starSize2_ultraTextEditor
			// 
			this.starSize2_ultraTextEditor.AutoSize = true;
			this.starSize2_ultraTextEditor.Location = new System.Drawing.Point(112, 16);
			this.starSize2_ultraTextEditor.Name = "starSize2_ultraTextEditor";
			this.starSize2_ultraTextEditor.Size = new System.Drawing.Size(48, 21);
			this.starSize2_ultraTextEditor.TabIndex = 28;
			this.toolTip1.SetToolTip(this.starSize2_ultraTextEditor, "Star Size");
			this.starSize2_ultraTextEditor.AfterExitEditMode += new System.EventHandler(this.starSize2_ultraTextEditor_AfterExitEditMode);
			this.starSize2_ultraTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.starSize2_ultraTextEditor_KeyDown);
			// 
			// currentColor6_pictureBox
			// 
			this.currentColor6_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor6_pictureBox.Location = new System.Drawing.Point(152, 96);
			this.currentColor6_pictureBox.Name = "currentColor6_pictureBox";
			this.currentColor6_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor6_pictureBox.TabIndex = 38;
			this.currentColor6_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor6_pictureBox, "Front Color");
			this.currentColor6_pictureBox.DoubleClick += new System.EventHandler(this.currentColor6_pictureBox_DoubleClick);
			// 
			// currentColor7_pictureBox
			// 
			this.currentColor7_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor7_pictureBox.Location = new System.Drawing.Point(176, 96);
			this.currentColor7_pictureBox.Name = "currentColor7_pictureBox";
			this.currentColor7_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor7_pictureBox.TabIndex = 37;
			this.currentColor7_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor7_pictureBox, "Back Color");
			this.currentColor7_pictureBox.DoubleClick += new System.EventHandler(this.currentColor7_pictureBox_DoubleClick);
			// 
			// currentColor4_pictureBox
			// 
			this.currentColor4_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor4_pictureBox.Location = new System.Drawing.Point(104, 96);
			this.currentColor4_pictureBox.Name = "currentColor4_pictureBox";
			this.currentColor4_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor4_pictureBox.TabIndex = 36;
			this.currentColor4_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor4_pictureBox, "Front Color");
			this.currentColor4_pictureBox.DoubleClick += new System.EventHandler(this.currentColor4_pictureBox_DoubleClick);
			// 
			// currentColor5_pictureBox
			// 
			this.currentColor5_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor5_pictureBox.Location = new System.Drawing.Point(128, 96);
			this.currentColor5_pictureBox.Name = "currentColor5_pictureBox";
			this.currentColor5_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor5_pictureBox.TabIndex = 35;
			this.currentColor5_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor5_pictureBox, "Back Color");
			this.currentColor5_pictureBox.DoubleClick += new System.EventHandler(this.currentColor5_pictureBox_DoubleClick);
			// 
			// currentColor2_pictureBox
			// 
			this.currentColor2_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor2_pictureBox.Location = new System.Drawing.Point(56, 96);
			this.currentColor2_pictureBox.Name = "currentColor2_pictureBox";
			this.currentColor2_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor2_pictureBox.TabIndex = 34;
			this.currentColor2_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor2_pictureBox, "Front Color");
			this.currentColor2_pictureBox.DoubleClick += new System.EventHandler(this.currentColor2_pictureBox_DoubleClick);
			// 
			// currentColor3_pictureBox
			// 
			this.currentColor3_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor3_pictureBox.Location = new System.Drawing.Point(80, 96);
			this.currentColor3_pictureBox.Name = "currentColor3_pictureBox";
			this.currentColor3_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor3_pictureBox.TabIndex = 33;
			this.currentColor3_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor3_pictureBox, "Back Color");
			this.currentColor3_pictureBox.DoubleClick += new System.EventHandler(this.currentColor3_pictureBox_DoubleClick);
			// 
			// currentColor0_pictureBox
			// 
			this.currentColor0_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor0_pictureBox.Location = new System.Drawing.Point(8, 96);
			this.currentColor0_pictureBox.Name = "currentColor0_pictureBox";
			this.currentColor0_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor0_pictureBox.TabIndex = 32;
			this.currentColor0_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor0_pictureBox, "Front Color");
			this.currentColor0_pictureBox.DoubleClick += new System.EventHandler(this.currentColor0_pictureBox_DoubleClick);
			// 
			// currentColor1_pictureBox
			// 
			this.currentColor1_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.currentColor1_pictureBox.Location = new System.Drawing.Point(32, 96);
			this.currentColor1_pictureBox.Name = "currentColor1_pictureBox";
			this.currentColor1_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.currentColor1_pictureBox.TabIndex = 31;
			this.currentColor1_pictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.currentColor1_pictureBox, "Back Color");
			this.currentColor1_pictureBox.DoubleClick += new System.EventHandler(this.currentColor1_pictureBox_DoubleClick);
			// 
			// StarProperties_groupBox
			// 
			this.StarProperties_groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.StarProperties_groupBox.Controls.Add(this.currentColor6_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor7_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor4_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor5_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor2_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor3_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor0_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.currentColor1_pictureBox);
			this.StarProperties_groupBox.Controls.Add(this.tailLength2_ultraTextEditor);
			this.StarProperties_groupBox.Controls.Add(this.starType2_comboBox);
			this.StarProperties_groupBox.Controls.Add(this.starSize2_ultraTextEditor);
			this.StarProperties_groupBox.Controls.Add(this.tailLength2_ultraLabel);
			this.StarProperties_groupBox.Controls.Add(this.starType2_ultraLabel);
			this.StarProperties_groupBox.Controls.Add(this.starSize2_ultraLabel);
			this.StarProperties_groupBox.Location = new System.Drawing.Point(442, 368);
			this.StarProperties_groupBox.Name = "StarProperties_groupBox";
			this.StarProperties_groupBox.Size = new System.Drawing.Size(248, 120);
			this.StarProperties_groupBox.TabIndex = 10;
			this.StarProperties_groupBox.TabStop = false;
			this.StarProperties_groupBox.Text = "Star Properties";
			// 
			// tailLength2_ultraTextEditor
			// 
			this.tailLength2_ultraTextEditor.AutoSize = true;
			this.tailLength2_ultraTextEditor.Location = new System.Drawing.Point(112, 64);
			this.tailLength2_ultraTextEditor.Name = "tailLength2_ultraTextEditor";
			this.tailLength2_ultraTextEditor.Size = new System.Drawing.Size(48, 21);
			this.tailLength2_ultraTextEditor.TabIndex = 30;
			this.tailLength2_ultraTextEditor.AfterExitEditMode += new System.EventHandler(this.tailLength2_ultraTextEditor_AfterExitEditMode);
			this.tailLength2_ultraTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tailLength2_ultraTextEditor_KeyDown);
			// 
			// tailLength2_ultraLabel
			// 
			this.tailLength2_ultraLabel.Location = new System.Drawing.Point(8, 68);
			this.tailLength2_ultraLabel.Name = "tailLength2_ultraLabel";
			this.tailLength2_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.tailLength2_ultraLabel.TabIndex = 27;
			this.tailLength2_ultraLabel.Text = "Tail Length:";
			// 
			// starType2_ultraLabel
			// 
			this.starType2_ultraLabel.Location = new System.Drawing.Point(8, 44);
			this.starType2_ultraLabel.Name = "starType2_ultraLabel";
			this.starType2_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.starType2_ultraLabel.TabIndex = 26;
			this.starType2_ultraLabel.Text = "Star Type:";
			// 
			// starSize2_ultraLabel
			// 
			this.starSize2_ultraLabel.Location = new System.Drawing.Point(8, 20);
			this.starSize2_ultraLabel.Name = "starSize2_ultraLabel";
			this.starSize2_ultraLabel.Size = new System.Drawing.Size(96, 16);
			this.starSize2_ultraLabel.TabIndex = 25;
			this.starSize2_ultraLabel.Text = "Star Size:";
			// 
			// PatternEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(692, 491);
			this.Controls.Add(this.StarProperties_groupBox);
			this.Controls.Add(this.General_groupBox);
			this.Controls.Add(this.Stars_groupBox);
			this.Controls.Add(this.pictureBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PatternEditor";
			this.Text = "Pattern Editor";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PatternEditor_Paint);
			this.Move += new System.EventHandler(this.PatternEditor_Move);
			this.Resize += new System.EventHandler(this.PatternEditor_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.Stars_groupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tailLength_ultraTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color6_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color7_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color4_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color5_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color2_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color3_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color0_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color1_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.starSize_ultraTextEditor)).EndInit();
			this.General_groupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.baseCaliber_ultraTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.starSize2_ultraTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor6_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor7_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor4_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor5_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor2_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor3_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor0_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currentColor1_pictureBox)).EndInit();
			this.StarProperties_groupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tailLength2_ultraTextEditor)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads the language from the visual config file in the user's application-data folder and
		/// loads translated group titles, labels and tool tips.
		/// </summary>
		private void InitMessages()
		{
			ZENTARELSupport.VisualConfigFile config;
			string path = Environment.GetEnvironmentVariable("APPDATA") + @"\ShowDirector";
			config = new ZENTARELSupport.VisualConfigFile();
			config.Load(path + @"\visual.cfg");

			messages = new Localization.SDLocalization.MsgTexts();
			messages.messageFileName = "PatternEditorMessages";
			messages.language(config.GetValue("language"));

			Stars_groupBox.Text = messages.getMessage("Stars_Message");
			General_groupBox.Text = messages.getMessage("General_Message");
			StarProperties_groupBox.Text = messages.getMessage("StarProperties_Message");
			
			starSize_ultraLabel.Text = messages.getMessage("StarSize_Message");
			starType_ultraLabel.Text = messages.getMessage("StarType_Message");
			tailLength_ultraLabel.Text = messages.getMessage("TailLength_Message");

			starSize2_ultraLabel.Text = messages.getMessage("StarSize_Message");
			starType2_ultraLabel.Text = messages.getMessage("StarType_Message");
			tailLength2_ultraLabel.Text = messages.getMessage("TailLength_Message");
			
			numberOfStars_ultraLabel.Text = messages.getMessage("NumberOfStars_Message");
			patternName_ultraLabel.Text = messages.getMessage("PatternName_Message");
			displayImage_checkBox.Text = messages.getMessage("DisplayImage_Message");
			displayGrid_checkBox.Text = messages.getMessage("DisplayGrid_Message");
			displayCircularFrame_checkBox.Text = messages.getMessage("DisplayCircularFrame_Message");

			// ToolTips
			
			this.toolTip1.SetToolTip(selection_ultraButton, messages.getMessage("Selection_Tooltip"));
			this.toolTip1.SetToolTip(pen_ultraButton, messages.getMessage("Pen_Tooltip"));
			this.toolTip1.SetToolTip(line_ultraButton, messages.getMessage("Line_Tooltip"));
			this.toolTip1.SetToolTip(circle_ultraButton, messages.getMessage("Circle_Tooltip"));
			this.toolTip1.SetToolTip(polygon_ultraButton, messages.getMessage("Polygon_Tooltip"));
			this.toolTip1.SetToolTip(fill_ultraButton, messages.getMessage("Fill_Tooltip"));
			this.toolTip1.SetToolTip(saveBitmap_ultraButton, messages.getMessage("SaveBitmap_Tooltip"));
			this.toolTip1.SetToolTip(rubber_ultraButton, messages.getMessage("Eraser_Tooltip"));
			this.toolTip1.SetToolTip(openImage_ultraButton, messages.getMessage("OpenImage_Tooltip"));
			this.toolTip1.SetToolTip(plotImage_ultraButton, messages.getMessage("PlotImage_Tooltip"));
		}
		/// <summary>
		/// Parses s as an integer, uses 0 when parsing throws, then raises the result to min. With
		/// min 1: "12" gives 12, "abc" gives 1, "-5" gives 1. Used for every size, caliber and tail
		/// field, so those values are at least 1 and divisions by BuiltCaliber never divide by
		/// zero.
		/// </summary>
		private int ToInt32(string s, int min)
		{
			int v;

			try
			{
				v=Convert.ToInt32(s);
			}
			catch (Exception)
			{
				v=0;
			}
			if (v<min)
				v=min;
			return v;
		}
		/// <summary>
		/// Replaces the star-type list with the given strings; each item is cast to string, so the
		/// list must hold strings only.
		/// </summary>
		public void SetParticles(ArrayList list)
		{
			int i, n;

			n = list.Count;
			starType_comboBox.Items.Clear();
			for (i=0; i<n; i++)
			{
				string s = (string)list[i];
				starType_comboBox.Items.Add(s);
			}
		}
		/// <summary>
		/// Stores the library that SetPatternToEdit and the pattern commands look up.
		/// </summary>
		public void SetPatternLibrary(ZENTARELSupport.PatternLibrary plib)
		{
			library = plib;
			RefreshLibrary();
		}
		/// <summary>
		/// When the name is not in the library, currentPattern stays null and every mouse handler
		/// returns at once, so nothing can be drawn.
		/// </summary>
		public void SetPatternToEdit(string patternName)
		{
			currentPattern = null;
			currentPatternIndex = library.GetPatternIndex(patternName);

			if (currentPatternIndex != -1)
			{
				currentPattern = library.GetPattern(patternName);
				needRepaint = true;
			}
		}
		public void Run(bool modal)
		{
			// Selects the first star type, so SetParticles must have filled the list before this
			// is called.
			starType_comboBox.SelectedIndex = 0;
			timer1.Enabled = true;
			if (modal)
				ShowDialog();
			else
				Show();
		}
		/// <summary>
		/// Turns 0xRRGGBB into an opaque Color, e.g. 0x00FF80 gives R 0, G 255, B 128.
		/// </summary>
		private Color ToColor(int v)
		{
			return Color.FromArgb ((v>>16)&255, (v>>8)&255, v&255);
		}
		/// <summary>
		/// Redraws the whole view into buffer in a fixed order: background, grid, circular frame,
		/// pattern dots, selection and numbers, then the translucent previews of a line, circle or
		/// polygon in progress. The result is copied onto the box and the shared buffer is
		/// returned, so callers must not dispose it.
		/// </summary>
		private Bitmap RefreshPattern()
		{
			int i, n;

			// A collapsed box yields a throw-away 1x1 image and nothing is drawn.
			if (pictureBox.Width <= 1 || pictureBox.Height <= 1)
				return new Bitmap(1, 1, PixelFormat.Format32bppRgb);

			if(buffer == null) buffer = new Bitmap(pictureBox.Width, pictureBox.Height, PixelFormat.Format32bppRgb);

			Graphics gr = Graphics.FromImage(buffer);
			gr.Clear(Color.Black);
			if (displayImage_checkBox.Checked && backBitmap!=null)
				gr.DrawImage(backBitmap, 0, 0, pictureBox.Width, pictureBox.Height);

			Pen gridPen;
			ZENTARELSupport.PatternDot dot;
			int x, y;

			// Grid has caliber/star-size cells per side. With caliber 100 and star size 10, n is
			// 10 and lines fall every 40 px on a 400 px box.
			if (displayGrid_checkBox.Checked && currentPattern != null)
			{
				gridPen = new Pen(Color.Magenta, 1.0f);
				gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				n = currentPattern.BuiltCaliber/ToInt32(starSize_ultraTextEditor.Text, 1);
				for (i=0; i<n; i++)
				{
					gr.DrawLine(gridPen, (i+1)*pictureBox.Width/n, 0, (i+1)*pictureBox.Width/n, pictureBox.Height);
					gr.DrawLine(gridPen, 0, (i+1)*pictureBox.Height/n, pictureBox.Width, (i+1)*pictureBox.Height/n);
				}
				gridPen.Dispose();
			}

			// Rings are spaced by twice the dot diameter plus 3 px. With size 10, caliber 100 and
			// a 400 px box: diameter 40, spacing 83, n = 200/83 = 2 rings of radius 83 and 166.
			if (displayCircularFrame_checkBox.Checked && currentPattern != null)
			{
				float starSize;
				int sz, ringSpacing;
				starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				sz = (int)(starSize*pictureBox.Width);
				ringSpacing = sz*2+3;
				if (pictureBox.Width>pictureBox.Height)
					n = pictureBox.Height/2/ringSpacing;
				else
					n = pictureBox.Width/2/ringSpacing;

				for (i=0; i<n; i++)
					using (Pen ringPen = new Pen(Color.Magenta, 1.0f))
						gr.DrawEllipse(ringPen, pictureBox.Width/2-ringSpacing*(i+1), pictureBox.Height/2-ringSpacing*(i+1), ringSpacing*(i+1)*2, ringSpacing*(i+1)*2);
			}

			int sx, sy;
			Pen selectionPen;
			if (currentPattern != null)
			{
				// Refreshes the General panel from the pattern on every redraw, including the
				// caliber text, which overwrites any unconfirmed edit in that box.
				n = currentPattern.GetDotCount();
				numberOfStars2_ultraLabel.Text = n.ToString();
				patternNameV_ultraLabel.Text = currentPattern.Name;
				baseCaliber_ultraTextEditor.Text = Convert.ToString(currentPattern.BuiltCaliber);
				for (i=0; i<n; i++)
				{
					dot = currentPattern.GetDot(i);
					// Dot position and size are box fractions; sx and sy are half the diameter in
					// pixels on each axis.
					x = (int)(dot.x*pictureBox.Width);
					y = (int)(dot.y*pictureBox.Height);
					sx = (int)(dot.size*pictureBox.Width)/2;
					sy = (int)(dot.size*pictureBox.Height)/2;
					// Without a rim colour the dot is one filled ellipse; otherwise the rim colour
					// fills the full ellipse and the fill colour is drawn 2 px inside it.
					if (dot.colors[1] == 0)
						using (SolidBrush starBrush = new SolidBrush(ToColor(dot.colors[0])))
							gr.FillEllipse(starBrush, x-sx, y-sy, sx*2, sy*2);
					else
					{
						using (SolidBrush rimBrush = new SolidBrush(ToColor(dot.colors[1])))
							gr.FillEllipse(rimBrush, x-sx, y-sy, sx*2, sy*2);
						using (SolidBrush starBrush = new SolidBrush(ToColor(dot.colors[0])))
							gr.FillEllipse(starBrush, x-sx+2, y-sy+2, sx*2-4, sy*2-4);
					}

					// The selected dot gets a solid yellow box with a green dashed box drawn over
					// it.
					if (selectedDotPos==i)
					{
						gr.DrawRectangle(Pens.Yellow, x-sx, y-sy, sx*2, sy*2);
						selectionPen = new Pen(Color.Green, 1.0f);
						selectionPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						selectionPen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
						gr.DrawRectangle(selectionPen, x-sx, y-sy, sx*2, sy*2);
						selectionPen.Dispose();
					}

					// Four black copies offset by one pixel and a white copy on top give an
					// outlined number; the selected dot is skipped here and numbered after the
					// loop.
					if (displayNumbers_checkBox.Checked && selectedDotPos!=i)
					{
						gr.DrawString((i+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-5, y-sy-4, 32, 16));
						gr.DrawString((i+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-3, y-sy-4, 32, 16));
						gr.DrawString((i+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-4, y-sy-5, 32, 16));
						gr.DrawString((i+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-4, y-sy-3, 32, 16));

						gr.DrawString((i+1).ToString(), this.Font, Brushes.White, new RectangleF(x-sx-4, y-sy-4, 32, 16));
					}
				}

				// Drawn after all dots so the selected dot's yellow number is not covered by later
				// dots.
				if (selectedDotPos!=-1)
				{
					dot = currentPattern.GetDot(selectedDotPos);
					x = (int)(dot.x*pictureBox.Width);
					y = (int)(dot.y*pictureBox.Height);
					sx = (int)(dot.size*pictureBox.Width)/2;
					sy = (int)(dot.size*pictureBox.Height)/2;
					gr.DrawString((selectedDotPos+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-5, y-sy-4, 32, 16));
					gr.DrawString((selectedDotPos+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-3, y-sy-4, 32, 16));
					gr.DrawString((selectedDotPos+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-4, y-sy-5, 32, 16));
					gr.DrawString((selectedDotPos+1).ToString(), this.Font, Brushes.Black, new RectangleF(x-sx-4, y-sy-3, 32, 16));
					gr.DrawString((selectedDotPos+1).ToString(), this.Font, Brushes.Yellow, new RectangleF(x-sx-4, y-sy-4, 32, 16));
				}
			}
			else
			{
				numberOfStars2_ultraLabel.Text = "";
				patternNameV_ultraLabel.Text = "";
				baseCaliber_ultraTextEditor.Text = "";
			}

			int lcount;
			float dx, dy, dotX, dotY, spacing;
			// Preview spacing is one dot diameter plus one caliber unit, stretched so the dots
			// land on both ends. Length 0.5, size 0.1, caliber 100: spacing 0.11, lcount 4,
			// remainder 0.06, spacing 0.125, five dots at 0 to 0.5.
			if (lineActive)
			{
				float starSize;
				starSize= (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				sx = (int)(starSize*pictureBox.Width/2);
				sy = (int)(starSize*pictureBox.Height/2);
				dotX = (float)lineX1/(float)pictureBox.Width;
				dotY = (float)lineY1/(float)pictureBox.Height;
				float ax = (float)lineX2/(float)pictureBox.Width - dotX;
				float ay = (float)lineY2/(float)pictureBox.Height - dotY;

				spacing = starSize + 1.0f/currentPattern.BuiltCaliber;
				float length = (float)Math.Sqrt(ax*ax+ay*ay);
				dx = (ax)/length;
				dy = (ay)/length;
				lcount = (int)(length / spacing);
				float remainder = (length-spacing*lcount);
				spacing += remainder / lcount;
				for (i=0; i<=lcount; i++)
				{
					// OR-ing 0x3f000000 sets the alpha byte, so previews are drawn about one
					// quarter opaque over the dots.
					using (SolidBrush previewBrush = new SolidBrush(Color.FromArgb(lineColor|0x3f000000)))
						gr.FillEllipse(previewBrush, (int)(dotX*pictureBox.Width)-sx, (int)(dotY*pictureBox.Height)-sy, sx*2, sy*2);
					dotX += dx*spacing;
					dotY += dy*spacing;
				}
			}

			float angle;
			float cosine, angleStep, chord, angleRemainder;
			int cx2, cy2;
			// Angle between neighbours comes from the law of cosines, cos a = 1 - c²/(2r²) with
			// chord c. r 0.3, c 0.11: cos 0.9328, a ≈ 0.369 rad, 17 dots, step widened to 2π/17 so
			// the ring closes evenly.
			if (circleActive)
			{
				float starSize;
				starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				chord = starSize + 1.0f/currentPattern.BuiltCaliber;
				sx = (int)(starSize*pictureBox.Width/2);
				sy = (int)(starSize*pictureBox.Height/2);
				cosine = (float)(1.0-chord*chord/(2.0*circleRadius*circleRadius));
				// When the chord exceeds the diameter the cosine falls below -1 and no preview is
				// drawn.
				if (cosine>=-1.0f && cosine<=1.0f)
				{
					angleStep = (float)Math.Acos(cosine);
					lcount = (int)((2*Math.PI) / angleStep);
					angleRemainder = 2*(float)Math.PI-lcount*angleStep;
					angleStep += angleRemainder/lcount;
					angle = 0.0f;
					for (i=0; i<lcount; i++)
					{
						cx2 = pictureBox.Width/2 + (int)(Math.Cos(angle)*(circleRadius)*pictureBox.Width);
						cy2 = pictureBox.Height/2 + (int)(Math.Sin(angle)*(circleRadius)*pictureBox.Height);

						using (SolidBrush previewBrush = new SolidBrush(Color.FromArgb(circleColor|0x3f000000)))
							gr.FillEllipse(previewBrush, cx2-sx, cy2-sy, sx*2, sy*2);
						angle += angleStep;
					}
				}
			}

			int dpx, dpy, k;
			float stepX, stepY, sideSpacing, toX, toY, fromX, fromY, sideRemainder, sideLength;
			// Each side shows dots from its start vertex up to but not including its end; the last
			// vertex is drawn on its own after the loop so the newest click is visible.
			if (polygonActive)
			{
				float starSize;
				starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				dpx = (int)(starSize*pictureBox.Width*.5f);
				dpy = (int)(starSize*pictureBox.Height*.5f);
				for (i=0; i<polygonCount-1; i++)
				{
					fromX = (float)polygonX[i]/(float)pictureBox.Width;
					fromY = (float)polygonY[i]/(float)pictureBox.Height;
					toX = (float)polygonX[i+1]/(float)pictureBox.Width;
					toY = (float)polygonY[i+1]/(float)pictureBox.Height;
					sideLength = (float)Math.Sqrt((toX-fromX)*(toX-fromX) + (toY-fromY)*(toY-fromY));
					stepX = (toX-fromX)/sideLength;
					stepY = (toY-fromY)/sideLength;
					sideSpacing = starSize + 1.0f/currentPattern.BuiltCaliber;
					lcount = (int)(sideLength / sideSpacing);
					sideRemainder = sideLength - sideSpacing*lcount;
					sideSpacing += sideRemainder / lcount;
					for (k=0; k<lcount; k++)
					{
						using (SolidBrush previewBrush = new SolidBrush(Color.FromArgb(polygonColor|0x3f000000)))
							gr.FillEllipse(previewBrush, (int)(fromX*pictureBox.Width)-dpx, (int)(fromY*pictureBox.Height)-dpy, dpx*2, dpy*2);
						fromX += stepX*sideSpacing;
						fromY += stepY*sideSpacing;
					}
				}

				using (SolidBrush previewBrush = new SolidBrush(Color.FromArgb(polygonColor|0x3f000000)))
					gr.FillEllipse(previewBrush, polygonX[polygonCount-1]-dpx, polygonY[polygonCount-1]-dpy, dpx*2, dpy*2);
			}

			// Copies the finished buffer straight to the box surface instead of setting its Image,
			// so anything painted over the box is replaced on the next timer redraw.
			Graphics g2 = pictureBox.CreateGraphics();
			g2.DrawImageUnscaled(buffer, 0, 0);
			g2.Dispose();
			gr.Dispose();

			return buffer;
		}
		private void RefreshLibrary()
		{
		}
		/// <summary>
		/// Shows the eight palette entries on their swatches, dropping any alpha.
		/// </summary>
		private void RefreshColors()
		{
			color0_pictureBox.BackColor = Color.FromArgb ((colors[0]>>16)&255, (colors[0]>>8)&255, colors[0]&255);
			color1_pictureBox.BackColor = Color.FromArgb ((colors[1]>>16)&255, (colors[1]>>8)&255, colors[1]&255);
			color2_pictureBox.BackColor = Color.FromArgb ((colors[2]>>16)&255, (colors[2]>>8)&255, colors[2]&255);
			color3_pictureBox.BackColor = Color.FromArgb ((colors[3]>>16)&255, (colors[3]>>8)&255, colors[3]&255);
			color4_pictureBox.BackColor = Color.FromArgb ((colors[4]>>16)&255, (colors[4]>>8)&255, colors[4]&255);
			color5_pictureBox.BackColor = Color.FromArgb ((colors[5]>>16)&255, (colors[5]>>8)&255, colors[5]&255);
			color6_pictureBox.BackColor = Color.FromArgb ((colors[6]>>16)&255, (colors[6]>>8)&255, colors[6]&255);
			color7_pictureBox.BackColor = Color.FromArgb ((colors[7]>>16)&255, (colors[7]>>8)&255, colors[7]&255);
		}
		private void pen_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 1;
		}
		/// <summary>
		/// Finds the first free name of the form noname plus a number, counting from 1: with
		/// noname1 and noname2 present the new one is noname3. Adds it with caliber 100.
		/// </summary>
		private void newPattern_ultraButton_Click(object sender, System.EventArgs e)
		{
			ZENTARELSupport.Pattern pat;
			int i, k, j;
			bool found;
			String pnameBase = "noname";

			j = 0;
			k = library.GetPatternCount();
			do {
				j ++;
				String pname = pnameBase + j.ToString();
				found = false;

				// Verif qu'il n'existe pas deja
				for (i=0; i<k; i++)
				{
					pat = library.GetPattern(i);
					if (pat.Name == pname)
					{
						found = true;
						break;
					}
				}
			} while (found);
			// j is the first number whose name was not found by the loop.
			pnameBase = pnameBase + j.ToString();

			library.AddPattern(pnameBase);
			library.GetPattern(pnameBase).BuiltCaliber = 100;
			RefreshLibrary();
		}
		private void patterns_listView_ItemActivate(object sender, System.EventArgs e)
		{
		}
		private void showPattern_ultraButton_Click(object sender, System.EventArgs e)
		{
			patterns_listView_ItemActivate(sender, e);
		}
		/// <summary>
		/// A pattern not yet in the library is first added under its name with the same caliber and
		/// its index looked up again; the stored pattern is then replaced by currentPattern.
		/// </summary>
		private void updatePattern_ultraButton_Click(object sender, System.EventArgs e)
		{
			if (currentPatternIndex == -1)
			{
				library.AddPattern(currentPattern.Name);
				library.GetPattern(currentPattern.Name).BuiltCaliber = currentPattern.BuiltCaliber;
				currentPatternIndex = library.GetPatternIndex(currentPattern.Name);
			}
			library.SetPattern(currentPatternIndex, currentPattern);
			RefreshLibrary();
		}
		private void deletePattern_ultraButton_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Adds a dot at a pixel position, skipped when CheckDot reports a dot already there or
		/// when no star type is selected. The new dot takes a copy of all eight palette entries and
		/// the tail length, so later palette changes leave existing dots alone. Every tool that
		/// creates dots goes through here.
		/// </summary>
		private void AddNewDot(int mx, int my)
		{
			float x = (float)mx / (float)pictureBox.Width;
			float y = (float)my / (float)pictureBox.Height;
			float size;
			int index, k;
			int tailLength;

			tailLength = ToInt32(tailLength_ultraTextEditor.Text, 1);
			size = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
			if (currentPattern.CheckDot(x, y, size/2.0f)==false && starType_comboBox.SelectedIndex>=0 && starType_comboBox.SelectedIndex<starType_comboBox.Items.Count)
			{
				index = currentPattern.AddDot(x, y, size, starType_comboBox.Text);
				ZENTARELSupport.PatternDot dot = currentPattern.GetDot(index);
				for (k=0; k<8; k++)
					dot.colors[k] = colors[k];
				dot.tailLength = tailLength;
			}
		}
		/// <summary>
		/// Returns the index of the dot under the pixel position, or -1 when there is none.
		/// </summary>
		private int CheckForDot(int mx, int my)
		{
			float x = (float)mx / (float)pictureBox.Width;
			float y = (float)my / (float)pictureBox.Height;
			return currentPattern.GetDotFromPosition(x, y);
		}
		/// <summary>
		/// Places a dot and recurses up, down, left and right in steps of one diameter plus 2 px.
		/// It stops where CheckDot finds a dot, including the one just placed, or within half a dot
		/// of an edge. 400 px box, size 0.1: step 42, so heading left from x 200 dots land at 158,
		/// 116, 74 and 32.
		/// </summary>
		private void FloodFill(int mx, int my)
		{
			float size = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
			int sx = (int)(size * pictureBox.Width) + 2;
			int sy = (int)(size * pictureBox.Height) + 2;
			if (currentPattern.CheckDot((float)mx/(float)pictureBox.Width, (float)my/(float)pictureBox.Height, size/2.0f)==false)
			{
				AddNewDot(mx, my);
				if (my-sy > size*pictureBox.Height*0.5f)
					FloodFill(mx, my-sy);
				if (my+sy < pictureBox.Height-size*pictureBox.Height*0.5f)
					FloodFill(mx, my+sy);
				if (mx-sx > size*pictureBox.Width*0.5f)
					FloodFill(mx-sx, my);
				if (mx+sx < pictureBox.Width-size*pictureBox.Width*0.5f)
					FloodFill(mx+sx, my);
			}
		}
		private void pictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (currentPattern == null)
				return;

			// Marks a drag as active for any chosen tool so MouseMove keeps acting until mouse-up.
			mouseActive = false;
			if (toolActive != 0)
				mouseActive = true;
			if (toolActive == 1)	// pen
			{
				AddNewDot(e.X, e.Y);
				needRepaint = true;
			}
			if (toolActive == 2)	// line
			{
				lineActive = true;
				lineX1 = e.X;
				lineY1 = e.Y;
				lineX2 = e.X;
				lineY2 = e.Y;
				// Line, circle and polygon previews take the palette's first colour at the moment
				// drawing starts.
				lineColor = colors[0];
				needRepaint = true;
			}
			if (toolActive == 3)	// circle
			{
				circleActive = true;
				float dx, dy;
				// Radius is the cursor's offset from the box centre in box fractions; the circle
				// is always centred on the box.
				dx = (float)(e.X-pictureBox.Width/2)/(float)pictureBox.Width;
				dy = (float)(e.Y-pictureBox.Height/2)/(float)pictureBox.Height;
				circleRadius = (float)Math.Sqrt(dx*dx+dy*dy);
				circleColor = colors[0];
				needRepaint = true;
			}
			if (toolActive == 4)	// polygon
			{
				polygonActive = true;
				// Every click, left or right, appends a vertex; a right click also commits the
				// shape.
				polygonX[polygonCount] = e.X;
				polygonY[polygonCount] = e.Y;
				polygonCount ++;
				polygonColor = colors[0];
				needRepaint = true;
				if (e.Button == MouseButtons.Right)
				{
					// Commits each side with the same spacing rule as the preview, then adds the
					// last vertex, and resets the polygon for the next shape.
					float starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
					int pw = pictureBox.Width;
					int ph = pictureBox.Height;

					for (int i=0; i<polygonCount-1; i++)
					{
						float x1 = (float)polygonX[i]/(float)pw;
						float y1 = (float)polygonY[i]/(float)ph;
						float x2 = (float)polygonX[i+1]/(float)pw;
						float y2 = (float)polygonY[i+1]/(float)ph;
						float l = (float)Math.Sqrt((x2-x1)*(x2-x1) + (y2-y1)*(y2-y1));
						float dx = (x2-x1)/l;
						float dy = (y2-y1)/l;

						float spacing = starSize + 1.0f/currentPattern.BuiltCaliber;
						int k = (int)(l / spacing);
						float remainder = l - spacing*k;
						spacing += remainder / k;
						for (int j=0; j<k; j++)
						{
							AddNewDot((int)(x1*pw), (int)(y1*ph));
							x1 += dx * spacing;
							y1 += dy * spacing;
						}
					}
					AddNewDot(polygonX[polygonCount-1], polygonY[polygonCount-1]);
					polygonActive = false;
					polygonCount = 0;
				}
			}
			if (toolActive == 5)	// flood fill
			{
				FloodFill(e.X, e.Y);
				needRepaint = true;
			}
			if (toolActive == 7)	// eraser
			{
				int index;
				// Clears the selection after a deletion, since the stored index may no longer
				// point at the same dot.
				index = CheckForDot(e.X, e.Y);
				if (index != -1)
					currentPattern.DeleteDot(index);
				if (index != -1)
					selectedDotPos = -1;
				needRepaint = true;
			}
			if (toolActive == 8)	// Pick Color from image
			{
				if (backBitmap != null)
				{
					int cx, cy, col;
					// Scales the click into image pixels: with a 400 px box and an 800 px image, x
					// 100 samples column 200.
					cx = e.X * backBitmap.Width / pictureBox.Width;
					cy = e.Y * backBitmap.Height / pictureBox.Height;
					// The sampled colour goes into every palette slot whose swatch has the sunken
					// border set by SetFixed3DBorder.
					col = backBitmap.GetPixel (cx, cy).ToArgb() & 0xffffff;
					if (color0_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[0] = col;
					if (color1_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[1] = col;
					if (color2_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[2] = col;
					if (color3_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[3] = col;
					if (color4_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[4] = col;
					if (color5_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[5] = col;
					if (color6_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[6] = col;
					if (color7_pictureBox.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
						colors[7] = col;
					RefreshColors();
				}
			}
			if (toolActive == 10)	// selection
			{
				int index;
				// The selection is cleared first, so a click on empty space deselects and blanks
				// the Star Properties panel.
				selectedDotPos = -1;
				index = CheckForDot(e.X, e.Y);
				if (index != -1)
				{
					selectedDotPos = index;
					// Loads the hit dot's type, size, tail length and colours into the Star
					// Properties panel.
					RefreshDotProperties();
				}
				else
				{
					starType2_comboBox.Items.Clear();
					starType2_comboBox.Text = "";
					starSize2_ultraTextEditor.Text = "";
					tailLength2_ultraTextEditor.Text = "";
					
					currentColor0_pictureBox.BackColor = Color.Black;
					currentColor1_pictureBox.BackColor = Color.Black;
					currentColor2_pictureBox.BackColor = Color.Black;
					currentColor3_pictureBox.BackColor = Color.Black;
					currentColor4_pictureBox.BackColor = Color.Black;
					currentColor5_pictureBox.BackColor = Color.Black;
					currentColor6_pictureBox.BackColor = Color.Black;
					currentColor7_pictureBox.BackColor = Color.Black;
				}
			}				
		}
		private void pictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (currentPattern == null)
				return;

			if (mouseActive)
			{
				if (toolActive == 1)		// pen
				{
					// Painting while dragging relies on AddNewDot's overlap check to avoid
					// stacking dots at one spot.
					AddNewDot(e.X, e.Y);
					needRepaint = true;
				}
				if (toolActive == 2)		// line
				{
					lineX2 = e.X;
					lineY2 = e.Y;
					needRepaint = true;
				}
				if (toolActive == 3)		// circle
				{
					float dx, dy;
					dx = (float)(e.X-pictureBox.Width/2)/(float)pictureBox.Width;
					dy = (float)(e.Y-pictureBox.Height/2)/(float)pictureBox.Height;
					circleRadius = (float)Math.Sqrt(dx*dx+dy*dy);
					needRepaint = true;
				}
				// Vertices are added only on clicks; moving just keeps the preview redrawn.
				if (toolActive == 4)		// polygon
				{
					needRepaint = true;
				}
				if (toolActive == 7)	// eraser
				{
					int index;
					index = CheckForDot(e.X, e.Y);
					if (index != -1)
						currentPattern.DeleteDot(index);
					if (index != -1)
						selectedDotPos = -1;
					needRepaint = true;
				}
			}							
		}
		private void pictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (currentPattern == null)
				return;

			// Commits the dragged line using the same spacing as the preview; the loop runs to
			// lcount inclusive, so both end points get a dot.
			if (toolActive == 2)	// line
			{
				int lcount, i;
				float spacing, remainder;
				float x1, y1, x2, y2, dx, dy, l;
				float starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				x1 = (float)lineX1/(float)pictureBox.Width;
				y1 = (float)lineY1/(float)pictureBox.Height;
				x2 = (float)lineX2/(float)pictureBox.Width;
				y2 = (float)lineY2/(float)pictureBox.Height;
				l = (float)Math.Sqrt((x2-x1)*(x2-x1) + (y2-y1)*(y2-y1));
				dx = (x2-x1)/l;
				dy = (y2-y1)/l;

				spacing = starSize + 1.0f/currentPattern.BuiltCaliber;
				lcount = (int)(l / spacing);
				remainder = l - spacing*lcount;
				spacing += remainder / lcount;
				for (i=0; i<=lcount; i++)
				{
					AddNewDot((int)(x1*pictureBox.Width), (int)(y1*pictureBox.Height));
					x1 += dx * spacing;
					y1 += dy * spacing;
				}

			}
			// Commits the circle with the same angle step as its preview.
			if (toolActive == 3)	// circle
			{
				float starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				float cosine, angleStep, angle, angleRemainder;
				float chord = starSize + 1.0f/currentPattern.BuiltCaliber;
				cosine = (float)(1.0-chord*chord/(2.0*circleRadius*circleRadius));
				if (cosine>=-1.0f && cosine<=1.0f)
				{
					angleStep = (float)Math.Acos(cosine);
					int k;
					int count = (int)((2*System.Math.PI) / angleStep);
					angleRemainder = (float)(2*System.Math.PI) - count*angleStep;
					angleStep += angleRemainder/count;
					angle = 0.0f;
					for (k=0; k<count; k++)
					{
						AddNewDot(pictureBox.Width/2 + (int)(Math.Cos(angle)*(circleRadius)*pictureBox.Width), pictureBox.Height/2 + (int)(Math.Sin(angle)*(circleRadius)*pictureBox.Height));
						angle += angleStep;
					}
				}
				needRepaint = true;
			}
			// Ends drags and line and circle previews; polygonActive is not cleared here, so a
			// polygon keeps collecting vertices across clicks.
			mouseActive = false;
			lineActive = false;
			circleActive = false;
			needRepaint = true;
		}
		/// <summary>
		/// Opens a colour dialog for palette slot index and stores the choice as 0xRRGGBB, dropping
		/// the alpha byte.
		/// </summary>
		private void ChangeColor(int index)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = Color.FromArgb ((colors[index]>>16)&255, (colors[index]>>8)&255, colors[index]&255);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				colors[index] = dlg.Color.ToArgb() & 0xffffff;
				RefreshColors();
			}
		}
		private void line_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 2;
		}
		private void circle_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 3;
		}
		private void polygon_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 4;
		}
		private void fill_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 5;
		}
		private void saveBitmap_ultraButton_Click(object sender, System.EventArgs e)
		{
			// Saves what is currently on screen, overlays and previews included, because it saves
			// the buffer RefreshPattern returns.
			Bitmap bmp = RefreshPattern();
			SaveFileDialog dlg = new SaveFileDialog();
			// Ordered like the filter entries; FilterIndex counts from 1, hence the minus one.
			ImageFormat[] formats = { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif };
			dlg.Filter = "BMP files (*.bmp)|*.bmp|JPG files (*.jpg)|*.jpg|GIF files (*.gif)|*.gif";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				bmp.Save(dlg.FileName, formats[dlg.FilterIndex - 1]);
			}
		}
		private void rubber_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 7;		// eraser
		}
		private void openImage_ultraButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "BMP files (*.bmp)|*.bmp|JPG files (*.jpg)|*.jpg|PCX files (*.pcx)|*.pcx|TGA files (*.tga)|*.tga|GIF files (*.gif)|*.gif";

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Releases the previous image before loading the next, then turns on the
				// background display.
				if (backBitmap != null)
					backBitmap.Dispose();
				backBitmap = (Bitmap)Bitmap.FromFile(dlg.FileName, true);
				displayImage_checkBox.Checked = true;
				needRepaint = true;
			}
		}
		/// <summary>
		/// Covers the box with a grid of cells one dot diameter plus 2 px wide and places a dot in
		/// each, coloured by the image pixel under its centre. 400 px box, size 0.1: sx 40, 9
		/// columns, x at 20, 64, 108 and so on.
		/// </summary>
		private void plotImage_ultraButton_Click(object sender, System.EventArgs e)
		{
			if (backBitmap != null && currentPattern != null)
			{
				int columnCount, rowCount, y;
				int i, j, x, sx, sy, bx, by, oldcol;

				float starSize = (float)ToInt32(starSize_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
				sx = (int)(starSize*pictureBox.Width);
				sy = (int)(starSize*pictureBox.Height);
				columnCount = pictureBox.Width / (sx+2);
				rowCount = pictureBox.Height / (sy+2);
				// Palette slot 0 is borrowed for each dot's colour and put back afterwards.
				oldcol = colors[0];
				for (i=0; i<rowCount; i++)
				{
					for (j=0; j<columnCount; j++)
					{
						x = sx/2 + j*pictureBox.Width/columnCount;
						y = sy/2 + i*pictureBox.Height/rowCount;
						bx = x * backBitmap.Width / pictureBox.Width;
						by = y * backBitmap.Height / pictureBox.Height;
						colors[0] = backBitmap.GetPixel (bx, by).ToArgb() & 0xffffff;
						AddNewDot(x, y);
					}
				}
				colors[0] = oldcol;
			}
		}
		/// <summary>
		/// The timer is off during the redraw so a slow RefreshPattern cannot be re-entered by the
		/// next tick.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			if (needRepaint)
			{
				RefreshPattern();
			}
			needRepaint = false;
			timer1.Enabled = true;
		}
		private void patterns_listView_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
		}
		/// <summary>
		/// Renames the library pattern found under the remembered old name, and also currentPattern
		/// when the rename was flagged as affecting it.
		/// </summary>
		private void patterns_listView_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			if (labelEditing)
			{
				ZENTARELSupport.Pattern pat = library.GetPattern(labelEditing_patternName);
				if (pat != null)
				{
					pat.Name = e.Label;
					labelEditing = false;
					if (labelEditing_mustRefreshCurrentPattern)
					{
						currentPattern.Name = e.Label;
						needRepaint = true;
					}
				}
			}
		}
		private void baseCaliber_ultraTextEditor_ValueChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Moving, toggling overlays or a form Paint only flags a redraw; the timer does the
		/// drawing.
		/// </summary>
		private void PatternEditor_Move(object sender, System.EventArgs e)
		{
			needRepaint = true;
		}
		private void displayGrid_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			needRepaint = true;
		}
		private void displayCircularFrame_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			needRepaint = true;
		}
		private void displayImage_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			needRepaint = true;
		}
		/// <summary>
		/// Fits a square picture box into the client area left of the panels (panel width plus 8 px
		/// removed) and 4 px short of the height, centred in that area. Client 692x491 with panels
		/// 248 wide: kx 436, ky 487, side 436, left 0, top 25.
		/// </summary>
		private void PatternEditor_Resize(object sender, System.EventArgs e)
		{
			int kx, ky;		// picturebox sizes
			int sx, sy;
			float tx, ty, sz;
			Size s = ClientSize;
			kx = s.Width-Stars_groupBox.Size.Width-8;
			ky = ClientSize.Height-4;
			tx = kx/(100.0f);
			ty = ky/(100.0f);
			if (tx<ty)
				sz = tx;
			else
				sz = ty;
			sx = (int)(100.0f*sz);
			sy = (int)(100.0f*sz);
			pictureBox.Left = (kx-sx)/2;
			pictureBox.Top = (ky-sy)/2;
			pictureBox.Size = new Size(sx, sx);

			// The old buffer has the wrong size, so it is disposed and nulled for RefreshPattern
			// to rebuild.
			if (buffer != null)
				buffer.Dispose();
			buffer = null; // force recreation
			needRepaint = true;
		}
		/// <summary>
		/// Gives the sunken border to the one swatch at index and a flat border to all others; the
		/// sunken swatch is the target of pick-from-image.
		/// </summary>
		private void SetFixed3DBorder(int index)
		{
			if (index==0)
				color0_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color0_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==1)
				color1_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color1_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==2)
				color2_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color2_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==3)
				color3_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color3_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==4)
				color4_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color4_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==5)
				color5_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color5_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==6)
				color6_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color6_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			if (index==7)
				color7_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				color7_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}
		/// <summary>
		/// Double-clicking a palette swatch edits its colour; a single click makes it the pick
		/// target.
		/// </summary>
		private void color0_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(0);
		}
		private void color1_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(1);
		}
		private void color2_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(2);
		}
		private void color3_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(3);
		}
		private void color4_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(4);
		}
		private void color5_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(5);
		}
		private void color6_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(6);
		}
		private void color7_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeColor(7);
		}

		private void color0_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(0);
		}

		private void color1_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(1);
		}

		private void color2_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(2);
		}

		private void color3_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(3);
		}

		private void color4_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(4);
		}

		private void color5_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(5);
		}

		private void color6_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(6);
		}

		private void color7_pictureBox_Click(object sender, System.EventArgs e)
		{
			SetFixed3DBorder(7);
		}

		private void pickFromImage_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 8;
		}

		private void deleteAllStars_ultraButton_Click(object sender, System.EventArgs e)
		{
			// Clears every dot and the selection.
			if (currentPattern == null)
				return;

			currentPattern.ClearDots();
			needRepaint = true;
			selectedDotPos = -1;
		}

		/// <summary>
		/// Redraws at once on a size change instead of waiting for the timer.
		/// </summary>
		private void pictureBox_Resize(object sender, System.EventArgs e)
		{
			RefreshPattern();
		}

		/// <summary>
		/// Enter in the star-size box repaints so the grid and circular frame follow the new size.
		/// </summary>
		private void starSize_ultraTextEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Enter)
				needRepaint = true;
		}

		private void starSize_ultraTextEditor_AfterExitEditMode(object sender, System.EventArgs e)
		{
			needRepaint = true;
		}

		/// <summary>
		/// Applies the typed caliber to the pattern, at least 1; star sizes in the panels are read
		/// again against it, but existing dot sizes are fractions and do not change.
		/// </summary>
		private void baseCaliber_ultraTextEditor_AfterExitEditMode(object sender, System.EventArgs e)
		{
			if (currentPattern == null)
				return;

			currentPattern.BuiltCaliber = ToInt32(baseCaliber_ultraTextEditor.Text, 1);
			needRepaint = true;
		}

		private void baseCaliber_ultraTextEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Enter) && currentPattern != null)
			{
				currentPattern.BuiltCaliber = ToInt32(baseCaliber_ultraTextEditor.Text, 1);
				needRepaint = true;
			}
		}

		private void selection_ultraButton_Click(object sender, System.EventArgs e)
		{
			toolActive = 10;
		}

		/// <summary>
		/// Converts the typed size back to a fraction using the current caliber: 10 with caliber
		/// 100 gives 0.1.
		/// </summary>
		private void starSize2_ultraTextEditor_AfterExitEditMode(object sender, System.EventArgs e)
		{
			if (selectedDotPos!=-1)
			{
				ZENTARELSupport.PatternDot dot;
				dot = currentPattern.GetDot(selectedDotPos);
				if (dot != null)
				{
					dot.size = (float)ToInt32(starSize2_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
					needRepaint = true;
				}
			}
		}

		/// <summary>
		/// Sets the selected dot's star type to the chosen text.
		/// </summary>
		private void starType2_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (selectedDotPos!=-1)
			{
				ZENTARELSupport.PatternDot dot;
				dot = currentPattern.GetDot(selectedDotPos);
				if (dot != null)
				{
					dot.particleType = starType2_comboBox.Text;
					needRepaint = true;
				}
			}
		
		}

		private void tailLength2_ultraTextEditor_AfterExitEditMode(object sender, System.EventArgs e)
		{
			if (selectedDotPos!=-1)
			{
				ZENTARELSupport.PatternDot dot;
				dot = currentPattern.GetDot(selectedDotPos);
				if (dot != null)
				{
					dot.tailLength = ToInt32(tailLength2_ultraTextEditor.Text, 1);
					needRepaint = true;
				}
			}		
		}
		/// <summary>
		/// Edits one colour slot of the selected dot; the colour is stored as 0xRRGGBB by
		/// rebuilding it from its red, green and blue parts.
		/// </summary>
		private void changeDotColor(int index)
		{
			if (selectedDotPos!=-1)
			{
				ZENTARELSupport.PatternDot dot;
				dot = currentPattern.GetDot(selectedDotPos);
				if (dot != null)
				{
					ColorDialog dlg = new ColorDialog();
					dlg.Color = Color.FromArgb ((dot.colors[index]>>16)&255, (dot.colors[index]>>8)&255, dot.colors[index]&255);
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						dot.colors[index] = dlg.Color.B + (dlg.Color.G<<8) + (dlg.Color.R<<16);
					}
				}
			}
		}
		/// <summary>
		/// After a dot colour is edited, the panel swatches are reloaded from the dot.
		/// </summary>
		private void currentColor0_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(0);
			RefreshDotProperties();
		}

		private void currentColor1_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(1);
			RefreshDotProperties();
		}

		private void currentColor2_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(2);
			RefreshDotProperties();
		}

		private void currentColor3_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(3);
			RefreshDotProperties();
		}

		private void currentColor4_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(4);
			RefreshDotProperties();
		}

		private void currentColor5_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(5);
			RefreshDotProperties();
		}

		private void currentColor6_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(6);
			RefreshDotProperties();
		}

		private void currentColor7_pictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			changeDotColor(7);
			RefreshDotProperties();
		}
		/// <summary>
		/// Fills the Star Properties panel from the selected dot. The type list is copied from the
		/// main star-type list. Size is turned back into caliber units and 0.19999 added before
		/// truncating, so a value stored as 9.9999 shows as 10.
		/// </summary>
		private void RefreshDotProperties()
		{
			if (selectedDotPos!=-1)
			{
				ZENTARELSupport.PatternDot dot;
				dot = currentPattern.GetDot(selectedDotPos);

				// populate starType with the available star types
				starType2_comboBox.Items.Clear();
				for (int i=0; i<starType_comboBox.Items.Count; i++)
					starType2_comboBox.Items.Add(starType_comboBox.Items[i]);
				starType2_comboBox.Text = dot.particleType;

				// star size
				{
					float value = dot.size*currentPattern.BuiltCaliber;
					starSize2_ultraTextEditor.Text = Convert.ToString((int)(value+0.19999f));
				}

				tailLength2_ultraTextEditor.Text = Convert.ToString(dot.tailLength);
				
				currentColor0_pictureBox.BackColor = Color.FromArgb ((dot.colors[0]>>16)&255, (dot.colors[0]>>8)&255, dot.colors[0]&255);
				currentColor1_pictureBox.BackColor = Color.FromArgb ((dot.colors[1]>>16)&255, (dot.colors[1]>>8)&255, dot.colors[1]&255);
				currentColor2_pictureBox.BackColor = Color.FromArgb ((dot.colors[2]>>16)&255, (dot.colors[2]>>8)&255, dot.colors[2]&255);
				currentColor3_pictureBox.BackColor = Color.FromArgb ((dot.colors[3]>>16)&255, (dot.colors[3]>>8)&255, dot.colors[3]&255);
				currentColor4_pictureBox.BackColor = Color.FromArgb ((dot.colors[4]>>16)&255, (dot.colors[4]>>8)&255, dot.colors[4]&255);
				currentColor5_pictureBox.BackColor = Color.FromArgb ((dot.colors[5]>>16)&255, (dot.colors[5]>>8)&255, dot.colors[5]&255);
				currentColor6_pictureBox.BackColor = Color.FromArgb ((dot.colors[6]>>16)&255, (dot.colors[6]>>8)&255, dot.colors[6]&255);
				currentColor7_pictureBox.BackColor = Color.FromArgb ((dot.colors[7]>>16)&255, (dot.colors[7]>>8)&255, dot.colors[7]&255);
				needRepaint = true;
			}
		}

		/// <summary>
		/// Enter applies the typed size at once, the same as leaving the box.
		/// </summary>
		private void starSize2_ultraTextEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				if (selectedDotPos!=-1)
				{
					ZENTARELSupport.PatternDot dot;
					dot = currentPattern.GetDot(selectedDotPos);
					if (dot != null)
					{
						dot.size = (float)ToInt32(starSize2_ultraTextEditor.Text, 1)/(float)currentPattern.BuiltCaliber;
						needRepaint = true;
					}
				}
			}
		}

		/// <summary>
		/// Enter applies the typed tail length at once, the same as leaving the box.
		/// </summary>
		private void tailLength2_ultraTextEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				if (selectedDotPos!=-1)
				{
					ZENTARELSupport.PatternDot dot;
					dot = currentPattern.GetDot(selectedDotPos);
					if (dot != null)
					{
						dot.tailLength = ToInt32(tailLength2_ultraTextEditor.Text, 1);
						needRepaint = true;
					}
				}
			}
		}

		/// <summary>
		/// A form Paint only flags a redraw; the timer then repaints the box from the buffer.
		/// </summary>
		private void PatternEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			needRepaint = true;
		}

		#region SDClipper (Codes copies du projet lui meme)

		/// <summary>
		/// Exports the pattern as a database file: the template bytes are written to the chosen
		/// path, the file is opened through the Jet OLE DB provider, and one EVENTS row is inserted
		/// per dot. The time, position and other fields are copied as typed in the export dialog.
		/// </summary>
		private void saveAsScx_ultraButton_Click(object sender, System.EventArgs e)
		{
			if (currentPattern == null)
				return;

			ExportingForm dialog = new ExportingForm();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				string fn = dialog.destinationFilename_ultraTextEditor.Text;

				int pw = ZENTARELSupport.General.ToInt32(dialog.patternWidth_ultraTextEditor.Text);		// (in Meters)
				int ph = ZENTARELSupport.General.ToInt32(dialog.patternHeight_ultraTextEditor.Text);		// (in Meters)
				int shootingHeight = ZENTARELSupport.General.ToInt32(dialog.shootingHeight_ultraTextEditor.Text);		// (in Meters)

				using (System.IO.FileStream fs = new System.IO.FileStream(fn, System.IO.FileMode.Create))
					fs.Write(SCXTemplate.content, 0, SCXTemplate.content.Length);

				OleDbConnection cn = new OleDbConnection();
				cn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + fn;
				cn.Open();

				OleDbCommand command = cn.CreateCommand();
				try
				{
					for (int i=0; i<currentPattern.GetDotCount(); i++)
					{
						ZENTARELSupport.PatternDot dot = currentPattern.GetDot(i);
						// Dot offset from the pattern centre, scaled to the entered pattern width
						// and height.
						float dx = (float)((dot.x-0.5)*pw);
						float dy = (float)((dot.y-0.5)*ph);
						float d = (float)(Math.Sqrt(dx*dx + dy*dy));
						// Pan is the direction of that offset in degrees, brought into 0 to 359. A
						// dot right of centre gives 0; a dot below centre gives 90.
						int pan = (int)(Math.Atan2(dy,dx)*180.0/(float)Math.PI);
						// Tilt uses the ground distance d and the shooting height h: h 100, d 60
						// gives atan2(80, 60), about 53 degrees.
						int tilt = (int)(Math.Atan2(Math.Sqrt(shootingHeight*shootingHeight-d*d), d)*180.0/(float)Math.PI);		// from 0 to 90
						while (pan < 0)	pan += 360;
						while (pan > 359)	pan -= 360;
						while (tilt < 0)	tilt += 360;
						while (tilt > 359)	tilt += 360;

						// OLE DB binds ? markers by position, so the parameters must be added in
						// column order; their names are not used. QTY is fixed at 1, and CAL
						// receives the shooting-height text.
						command.CommandText = "INSERT INTO EVENTS" +
							"(PAN,TILT,HH,MM,SS,FF,PFT,POS,QTY,CAL,DUR,VISUALREFERENCE) VALUES(?,?,?,?,?,?,?,?,1,?,?,?)";
						command.Parameters.Clear();
						command.Parameters.AddWithValue("@pan", pan.ToString());
						command.Parameters.AddWithValue("@tilt", tilt.ToString());
						command.Parameters.AddWithValue("@hh", dialog.hh_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@mm", dialog.mm_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@ss", dialog.ss_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@ff", dialog.ff_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@pft", dialog.pft_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@pos", dialog.pos_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@cal", dialog.shootingHeight_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@dur", dialog.duration_ultraTextEditor.Text);
						command.Parameters.AddWithValue("@visualReference", dialog.visualReference_ultraTextEditor.Text);
						command.ExecuteNonQuery();
					}
				}
				finally
				{
					// The connection is closed even if an insert throws.
					cn.Close();
				}
			}
		}
		#endregion
	}
}
