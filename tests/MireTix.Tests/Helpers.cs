/*
 * Test helpers that read and write fields and call methods by name through reflection, including
 * non-public and static members, so tests can raise a control's protected On* handlers directly.
 * Show docks a control in a visible form and pumps messages, and ClickInNextDialog waits for a
 * modal dialog and clicks its button from a timer. Parallel runs are turned off because these
 * tests share the UI message loop, Application.OpenForms and the real screen.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MireTix.Tests
{
    /// <summary>Reaches the controls' private parts, shows them in a form and runs their events.</summary>
    static class Helpers
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// GetField searches only the runtime type and does not return private fields declared on
        /// its base classes. An unknown name gives null, so GetValue then throws
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return FindMethod(o.GetType(), name, args.Length).Invoke(o, args);
        }

        /// <summary>
        /// Walks from the most derived type to its base types, so a protected handler declared on
        /// Control is found and an override is taken first. It matches on name and parameter count
        /// only and throws MissingMethodException when nothing matches.
        /// </summary>
        static MethodInfo FindMethod(Type t, string name, int count)
        {
            for (; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == count)
                        return m;
            throw new MissingMethodException(name);
        }

        /// <summary>Shows the control in a form (its Load runs) and returns the form.</summary>
        public static Form Show(Control control, int width, int height)
        {
            Form form = new Form();
            form.ClientSize = new System.Drawing.Size(width, height);
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // Lets Load and the first paint run before the form is handed back.
            Pump(100);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The do-while runs DoEvents at least once, even for zero milliseconds.
            do { Application.DoEvents(); System.Threading.Thread.Sleep(5); } while (DateTime.Now < end);
        }

        /// <summary>Mouse and key events raised on a control as the framework raises them.</summary>
        public static void Mouse(Control c, string what, int x, int y)
        {
            // Left button, one click and no wheel delta; "what" names the handler without its "On"
            // prefix.
            Call(c, "On" + what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public static void Key(Control c, Keys key)
        {
            Call(c, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>Clicks the button of that text in the next modal dialog (a message box, a folder dialog), once it shows.</summary>
        public static void ClickInNextDialog(string buttonText, Action<Form> first = null)
        {
            // A Windows Forms timer ticks on the UI thread, including inside a dialog's modal
            // loop. That is why this must be called before the action that opens the dialog, which
            // blocks. If no modal form ever appears, the timer keeps ticking.
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal)
                    {
                        t.Stop();
                        // The callback fills the dialog's fields before the button is clicked.
                        if (first != null)
                            first(f);
                        Find<Button>(f, b => b.Text == buttonText).PerformClick();
                        return;
                    }
            };
            t.Start();
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // Searches depth first in child order; a control of type T that does not match is
                // still searched for matching children.
                T found = c is T && match((T)c) ? (T)c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
