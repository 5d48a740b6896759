/*
 * Static setters and a getter for common control properties, usable from any thread. When
 * InvokeRequired is true, each method runs itself again on the control's UI thread through a
 * matching private delegate. Invoke is synchronous, so the caller waits and any exception thrown
 * on the UI thread is rethrown to it.
 */
using System.Windows.Forms;

namespace Callback
{
    public class Control
    {
        private delegate void EnabledDelegate(System.Windows.Forms.Control control, bool value);
        public static void Enabled(System.Windows.Forms.Control control, bool value)
        {
            if (control.InvokeRequired)
            {
                // On the UI thread the repeated call sees InvokeRequired as false and takes the
                // else branch, so there is only one hop.
                control.Invoke(new EnabledDelegate(Enabled), control, value);
            }
            else
            {
                control.Enabled = value;
            }
        }
        private delegate void VisibleDelegate(System.Windows.Forms.Control control, bool value);
        public static void Visible(System.Windows.Forms.Control control, bool value)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new VisibleDelegate(Visible), control, value);
            }
            else
            {
                control.Visible = value;
            }
        }
        private delegate void DockDelegate(System.Windows.Forms.Control control, DockStyle value);
        public static void Dock(System.Windows.Forms.Control control, DockStyle value)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new DockDelegate(Dock), control, value);
            }
            else
            {
                control.Dock = value;
            }
        }
        private delegate void SizeDelegate(System.Windows.Forms.Control control, int widht, int height);
        /// <summary>
        /// The two ints become one Size value. For example, 200 and 100 set Width 200 and Height
        /// 100 in a single assignment.
        /// </summary>
        public static void Size(System.Windows.Forms.Control control, int widht, int height)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SizeDelegate(Size), control, widht, height);
            }
            else
            {
                control.Size = new System.Drawing.Size(widht, height);
            }
        }
        private delegate string GetTextDelegate(System.Windows.Forms.Control control);
        public static string GetText(System.Windows.Forms.Control control)
        {
            if (control.InvokeRequired)
            {
                // Invoke returns the delegate's result as object, so the cast restores the string
                // read on the UI thread.
                return (string)control.Invoke(new GetTextDelegate(GetText), control);
            }
            return control.Text;
        }
    }
}
