using System.Drawing;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// A one-line text editor drawn on a Graphics: the data grid edits a cell's text with it in place.
    /// </summary>
    public class VisualEditor
    {
        string buffer;
        int caret;
        Graphics target;
        int x, y;

        public VisualEditor()
        {
            buffer = "";
            caret = 0;
            target = null;
        }

        /// <summary>Starts editing a copy of text, drawn at (_x, _y), with the caret after the text.</summary>
        public void BeginEdit(string text, int _x, int _y)
        {
            buffer = text;
            caret = text.Length;
            x = _x;
            y = _y;
        }

        public string Buffer
        {
            get { return buffer; }
        }

        public Graphics Target
        {
            get { return target; }
            set { target = value; }
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>Edits the buffer with the key; returns false for a key that ends the edit.</summary>
        public bool HandleKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.Escape:
                case Keys.Tab:
                    return false;
                case Keys.Back:
                    if (caret > 0)
                        buffer = buffer.Remove(--caret, 1);
                    return true;
                case Keys.Delete:
                    if (caret < buffer.Length)
                        buffer = buffer.Remove(caret, 1);
                    return true;
                case Keys.Left:
                    if (caret > 0)
                        caret--;
                    return true;
                case Keys.Right:
                    if (caret < buffer.Length)
                        caret++;
                    return true;
                case Keys.Home:
                    caret = 0;
                    return true;
                case Keys.End:
                    caret = buffer.Length;
                    return true;
            }

            char c = KeyToChar(e);
            if (c != '\0')
                buffer = buffer.Insert(caret++, c.ToString());
            return true;
        }

        static char KeyToChar(KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            if (k >= Keys.A && k <= Keys.Z)
                return (char)((e.Shift ? 'A' : 'a') + (k - Keys.A));
            if (k >= Keys.D0 && k <= Keys.D9 && !e.Shift)
                return (char)('0' + (k - Keys.D0));
            if (k >= Keys.NumPad0 && k <= Keys.NumPad9)
                return (char)('0' + (k - Keys.NumPad0));
            switch (k)
            {
                case Keys.Space: return ' ';
                case Keys.OemPeriod: case Keys.Decimal: return '.';
                case Keys.Oemcomma: return ',';
                case Keys.OemMinus: case Keys.Subtract: return e.Shift ? '_' : '-';
                case Keys.Add: return '+';
            }
            return '\0';
        }

        /// <summary>Draws the text at (X, Y) on Target, with a caret shown in the first half of each period.</summary>
        public void Repaint(Font font, int phase, int period)
        {
            target.DrawString(buffer, font, Brushes.Black, x, y);
            if (phase < period / 2)
            {
                int cx = x + (caret > 0 ? (int)target.MeasureString(buffer.Substring(0, caret), font).Width : 0);
                target.DrawLine(Pens.Black, cx, y, cx, y + font.Height - 2);
            }
        }
    }
}
