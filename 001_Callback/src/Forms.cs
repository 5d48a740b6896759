/*
 * Sets form-level properties from any thread. Each method passes its arguments to Form.Invoke when
 * called off the form's UI thread, and assigns directly otherwise.
 */
using System.Windows.Forms;

namespace Callback
{
    public class Forms
    {
        private delegate void TextDelegate(Form form, string text);
        public static void Text(Form form, string text)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new TextDelegate(Text), form, text);
            }
            else
            {
                form.Text = text;
            }
        }

        private delegate void MdiDelegate(Form form, Form mdiparent);
        public static void MdiParent(Form form, Form mdiparent)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new MdiDelegate(MdiParent), form, mdiparent);
            }
            else
            {
                // If mdiparent is not an MDI container, WinForms throws ArgumentException, and
                // through Invoke it reaches the calling thread.
                form.MdiParent= mdiparent;
            }
        }

        private delegate void FormBorderStyleDelegate(Form form, System.Windows.Forms.FormBorderStyle border);
        /// <summary>
        /// The enum is written with its full name because the method shares the name
        /// FormBorderStyle.
        /// </summary>
        public static void FormBorderStyle(Form form, System.Windows.Forms.FormBorderStyle border)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new FormBorderStyleDelegate(FormBorderStyle), form, border);
            }
            else
            {
                form.FormBorderStyle = border;
            }
        }
    }
}
