/*
 * Shows a playback position as an hh:mm:ss label and a marker over a bar in panel1, both redrawn
 * on each tick of timer1 once EnableTimeline switches it on. Callers set currentTime and maxTime
 * in the same unit, which the label arithmetic treats as milliseconds. Each tick draws into
 * backBuffer and copies it to the panel; a resize drops the buffer so the next tick rebuilds it at
 * the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace MireTix
{
	public class PlayerTimeline : System.Windows.Forms.UserControl
	{
		private Infragistics.Win.Misc.UltraLabel currentTime_ultraLabel;
		public System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Timer timer1;

		public int currentTime;
		public int maxTime;
		public Bitmap backBuffer;
		
		public PlayerTimeline()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			backBuffer = null;
			// maxTime starts at 1 so the marker division has a nonzero divisor until a caller sets
			// the real length.
			maxTime = 1;
			currentTime = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayerTimeline));
			this.currentTime_ultraLabel = new Infragistics.Win.Misc.UltraLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// currentTime_ultraLabel
			// 
			appearance1.ForeColor = System.Drawing.Color.Black;
			this.currentTime_ultraLabel.Appearance = appearance1;
			this.currentTime_ultraLabel.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.currentTime_ultraLabel.Location = new System.Drawing.Point(8, 4);
			this.currentTime_ultraLabel.Name = "currentTime_ultraLabel";
			this.currentTime_ultraLabel.Size = new System.Drawing.Size(64, 16);
			this.currentTime_ultraLabel.TabIndex = 0;
			this.currentTime_ultraLabel.Text = "00:00:00";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.Silver;
			this.panel1.Location = new System.Drawing.Point(72, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(280, 24);
			this.panel1.TabIndex = 1;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// PlayerTimeline
			// 
			this.BackColor = System.Drawing.Color.Silver;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.currentTime_ultraLabel);
			this.Name = "PlayerTimeline";
			this.Size = new System.Drawing.Size(352, 24);
			this.Resize += new System.EventHandler(this.PlayerTimeline_Resize);
			this.ResumeLayout(false);

		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void PlayerTimeline_Resize(object sender, System.EventArgs e)
		{
			// The next tick allocates a new buffer matching panel1's current size.
			if (backBuffer != null)
				backBuffer.Dispose();
			backBuffer = null;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Re-enabling at the end restarts the interval, so the next tick is counted from the
			// finished redraw.
			timer1.Enabled = false;

			// Example: 3723500 gives seconds 3723 % 60 = 3, minutes 62 % 60 = 2, hours 62 / 60 =
			// 1, shown as 01:02:03.
			int seconds = (currentTime / 1000) % 60;
			int minutes = (currentTime / 60000) % 60;
			int hours = ((currentTime / 60000) / 60) % 24;

			string stringseconds = seconds.ToString();
			string stringminutes = minutes.ToString();
			string stringhours = hours.ToString();

			if (stringseconds.Length == 1)
				stringseconds = "0" + stringseconds;

			if (stringminutes.Length == 1)
				stringminutes = "0" + stringminutes;

			if (stringhours.Length == 1)
				stringhours = "0" + stringhours;

			currentTime_ultraLabel.Text = stringhours + ":" + stringminutes + ":" + stringseconds;

			if (panel1.Width >= 8)
			{
				if (backBuffer == null)
					backBuffer = new Bitmap(panel1.Width, panel1.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

				Graphics g = Graphics.FromImage(backBuffer);

				g.Clear(panel1.BackColor);

				g.FillRectangle(Brushes.White, 10, 10, panel1.Width - 20, panel1.Height - 20);
				g.FillRectangle(Brushes.DarkGray, 11, 11, panel1.Width - 21, panel1.Height - 21);

				// The long cast keeps the product from overflowing int; a 280-wide panel with
				// currentTime 5000 and maxTime 10000 gives 5000 * 260 / 10000 = 130, so the marker
				// lands at x 132.
				int pos = (int)((long)currentTime * (panel1.Width - 20) / maxTime);

				using (Image marker = imageList1.Images[0])
					g.DrawImage(marker, 2 + pos, 2);
				g.Dispose();

				g = panel1.CreateGraphics();

				g.DrawImageUnscaled(backBuffer, 0, 0);
				g.Dispose();
			}

			timer1.Enabled = true;
		}

		public void EnableTimeline()
		{
			timer1.Enabled = true;
		}

		public void DisableTimeline()
		{
			timer1.Enabled = false;
		}
	}
}
