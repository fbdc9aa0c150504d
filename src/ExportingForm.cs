/*
 * Builds a fixed-size dialog that collects the settings for an SCX export, with one labelled text
 * box per setting stacked 26 pixels apart. The constructor calls AddRow once per setting and
 * advances the shared rows counter, then uses the final count to place the OK and Cancel buttons
 * and size the window. A browse button beside the first row opens a save-file dialog and writes
 * the chosen path into the destination box. The entered values are read from the public editor
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace MireTix
{
	/// <summary>
	/// Asks for the SCX export of a pattern: the destination file, the pattern's size and the shooting height
	/// (in metres), the time (hh, mm, ss, ff), PFT, POS, duration and visual reference of its events.
	/// </summary>
	public class ExportingForm : System.Windows.Forms.Form
	{
		public UltraTextEditor destinationFilename_ultraTextEditor;
		public UltraTextEditor patternWidth_ultraTextEditor;
		public UltraTextEditor patternHeight_ultraTextEditor;
		public UltraTextEditor shootingHeight_ultraTextEditor;
		public UltraTextEditor hh_ultraTextEditor;
		public UltraTextEditor mm_ultraTextEditor;
		public UltraTextEditor ss_ultraTextEditor;
		public UltraTextEditor ff_ultraTextEditor;
		public UltraTextEditor pft_ultraTextEditor;
		public UltraTextEditor pos_ultraTextEditor;
		public UltraTextEditor duration_ultraTextEditor;
		public UltraTextEditor visualReference_ultraTextEditor;

		/// <summary>
		/// Counts the rows added so far; with all 12 rows added, the buttons sit at y = 16 + 12*26
		/// = 328 and the client height is 48 + 312 = 360.
		/// </summary>
		private int rows = 0;

		public ExportingForm()
		{
			Text = "Export as SCX";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;

			// The destination row must come first, because only row 0 has the narrower editor that
			// leaves room for the browse button at y 8.
			destinationFilename_ultraTextEditor = AddRow("Destination file:", "pattern.scx");
			patternWidth_ultraTextEditor = AddRow("Pattern width (m):", "100");
			patternHeight_ultraTextEditor = AddRow("Pattern height (m):", "100");
			shootingHeight_ultraTextEditor = AddRow("Shooting height (m):", "150");
			hh_ultraTextEditor = AddRow("Time, hours:", "0");
			mm_ultraTextEditor = AddRow("Time, minutes:", "0");
			ss_ultraTextEditor = AddRow("Time, seconds:", "0");
			ff_ultraTextEditor = AddRow("Time, frames:", "0");
			pft_ultraTextEditor = AddRow("PFT:", "");
			pos_ultraTextEditor = AddRow("POS:", "");
			duration_ultraTextEditor = AddRow("Duration:", "1");
			visualReference_ultraTextEditor = AddRow("Visual reference:", "");

			UltraButton browse = new UltraButton();
			browse.Text = "...";
			// x 336 is the first editor's left edge 136, plus its width 192, plus an 8-pixel gap.
			browse.Bounds = new Rectangle(336, 8, 32, 21);
			browse.Click += new EventHandler(browse_Click);
			Controls.Add(browse);

			UltraButton ok = new UltraButton();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Bounds = new Rectangle(208, 16 + rows*26, 75, 23);
			Controls.Add(ok);
			AcceptButton = ok;

			UltraButton cancel = new UltraButton();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Bounds = new Rectangle(293, 16 + rows*26, 75, 23);
			Controls.Add(cancel);
			CancelButton = cancel;

			ClientSize = new Size(376, 48 + rows*26);
		}

		private UltraTextEditor AddRow(string caption, string text)
		{
			UltraLabel label = new UltraLabel();
			label.Text = caption;
			label.Bounds = new Rectangle(8, 11 + rows*26, 128, 16);
			Controls.Add(label);

			UltraTextEditor editor = new UltraTextEditor();
			editor.Text = text;
			// Other rows are 232 wide and end at x 368, the same as Cancel's right edge (293 +
			// 75).
			editor.Bounds = new Rectangle(136, 8 + rows*26, rows == 0 ? 192 : 232, 21);
			Controls.Add(editor);
			rows++;
			return editor;
		}

		private void browse_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "SCX files (*.scx)|*.scx";
			// Cancelling the save dialog leaves the typed name unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)
				destinationFilename_ultraTextEditor.Text = dlg.FileName;
		}
	}
}
