// Stand-in for Infragistics' Windows Forms controls (Infragistics.Win, .Misc, .UltraWinEditors),
// which no registry serves here: only the members that MireTix calls, on the framework's own controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum HAlign { Default, Left, Center, Right }

	public enum VAlign { Default, Top, Middle, Bottom }

	public enum UIElementButtonStyle { Default, Flat, FlatBorderless }

	/// <summary>How a control looks: its text colour and its image.</summary>
	public class Appearance
	{
		public Color ForeColor = Color.Empty;
		public object Image;
		public HAlign ImageHAlign = HAlign.Center;
		public VAlign ImageVAlign = VAlign.Middle;
	}
}

namespace Infragistics.Win.Misc
{
	/// <summary>A label whose Appearance's ForeColor colours the text.</summary>
	public class UltraLabel : Label
	{
		private Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();

		public Infragistics.Win.Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				if (value.ForeColor != Color.Empty)
					ForeColor = value.ForeColor;
			}
		}

		// one line, clipped at the edge rather than hidden when the font is taller than the label
		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(ForeColor))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
		}
	}

	/// <summary>A button that shows its Appearance's Image.</summary>
	public class UltraButton : Button
	{
		private Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
		private Infragistics.Win.UIElementButtonStyle buttonStyle;

		public bool SupportThemes { get; set; }

		public Infragistics.Win.Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				Image = value.Image as Image;
				ImageAlign = ContentAlignment.MiddleCenter;
				if (value.ForeColor != Color.Empty)
					ForeColor = value.ForeColor;
			}
		}

		public Infragistics.Win.UIElementButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set
			{
				buttonStyle = value;
				FlatStyle = value == Infragistics.Win.UIElementButtonStyle.Default ? FlatStyle.Standard : FlatStyle.Flat;
				FlatAppearance.BorderSize = value == Infragistics.Win.UIElementButtonStyle.FlatBorderless ? 0 : 1;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A one-line text editor that raises AfterExitEditMode when the user leaves it.</summary>
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public event EventHandler AfterExitEditMode;

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (AfterExitEditMode != null)
				AfterExitEditMode(this, EventArgs.Empty);
		}
	}
}
