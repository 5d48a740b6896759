using System;
using System.Threading;
using System.Windows.Forms;
using FENNEVAN;

namespace Example {
    /// <summary>
    /// Another program using FENNEVAN: a Browse row whose name the Memo keeps between runs, and a
    /// button whose worker thread changes the window through the Callback helpers.
    /// </summary>
    static class Program {
        [STAThread]
        static void Main() {
            Form form = new Form();
            form.Text = "Example";
            form.Width = 600;
            Browse browse = new Browse();
            Button button = new Button();
            button.Text = "Use this name";
            button.Dock = DockStyle.Top;
            button.Click += delegate {
                new Thread(delegate () {
                    Callback.Control.Enabled(button, false);
                    Callback.Forms.Text(form, browse.Filename);
                    Callback.Control.Enabled(button, true);
                }).Start();
            };
            form.Controls.Add(button);
            form.Controls.Add(browse.UI(memo: new Memo(SweetGroup.MemoName("Example"))));
            Application.Run(form);
        }
    }
}
