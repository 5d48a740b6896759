/*
 * Checks that the Callback helpers change and read WinForms controls from a worker thread. A
 * second thread builds a form with a button, group box, list, combo box, table and an MDI pair and
 * runs its message loop, while the test thread calls each helper and asserts the new value at
 * once. Because every assertion follows its call with no waiting, the test expects each helper it
 * uses to have finished its work on the UI thread before it returns.
 */
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FENNEVAN.Tests {
    /// <summary>
    /// The test thread is the worker; the form runs its message loop on a thread of its own.
    /// </summary>
    public class CallbackTests {
        [Fact]
        public void CallbackChangesAndReadsControlsOnTheirOwnThread() {
            Form form = null, mdi = null, child = null;
            Button button = null;
            GroupBox group = null;
            ListBox list = null;
            ComboBox combo = null;
            TableLayoutPanel table = null;
            Thread ui = null;
            // Event handlers store the id of the thread they ran on, so the test can tell that a
            // change was made on the UI thread and not on the caller's.
            int enabledOn = 0, titleOn = 0;
            ManualResetEvent shown = new ManualResetEvent(false);
            ui = new Thread(() => {
                button = new Button { Text = "go" };
                group = new GroupBox();
                list = new ListBox();
                list.Items.AddRange(new object[] { "a", "b" });
                combo = new ComboBox();
                combo.Items.AddRange(new object[] { "a", "b", "c" });
                table = new TableLayoutPanel();
                form = new Form();
                form.Controls.AddRange(new Control[] { button, group, list, combo, table });
                button.EnabledChanged += delegate { enabledOn = Thread.CurrentThread.ManagedThreadId; };
                form.TextChanged += delegate { titleOn = Thread.CurrentThread.ManagedThreadId; };
                mdi = new Form { IsMdiContainer = true };
                child = new Form();
                // The MDI container is shown and the signal set only once the main form is up;
                // InvokeRequired is false for a control whose handle does not exist yet, so
                // touching the controls earlier would not cross threads.
                form.Shown += delegate { mdi.Show(); shown.Set(); };
                Application.Run(form);
            });
            ui.Start();
            // Waits at most ten seconds, so a UI thread that never shows its form fails the test
            // instead of hanging it.
            Assert.True(shown.WaitOne(10000));
            try {
                // Proves the calls below really cross threads; were this false, they could pass
                // without invoking anything.
                Assert.True(button.InvokeRequired);
                Callback.Control.Enabled(button, false);
                Assert.False(button.Enabled);
                Assert.Equal(ui.ManagedThreadId, enabledOn);
                Callback.Control.Visible(button, false);
                Assert.False(button.Visible);
                Callback.Control.Dock(button, DockStyle.Bottom);
                Assert.Equal(DockStyle.Bottom, button.Dock);
                Callback.Control.Size(button, 200, 50);
                Assert.Equal(new System.Drawing.Size(200, 50), button.Size);
                Assert.Equal("go", Callback.Control.GetText(button));

                Callback.Forms.Text(form, "title");
                Assert.Equal("title", form.Text);
                Assert.Equal(ui.ManagedThreadId, titleOn);
                Callback.Forms.FormBorderStyle(form, FormBorderStyle.FixedSingle);
                Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
                Callback.Forms.MdiParent(child, mdi);
                Assert.Same(mdi, child.MdiParent);

                Callback.Groupbox.Enable(group, false);
                Assert.False(group.Enabled);
                Callback.Listbox.SelectedIndex(list, 1);
                Assert.Equal(1, list.SelectedIndex);
                Callback.ComboBox.SetSelectedIndex(combo, 2);
                int index;
                Callback.ComboBox.GetSelectedIndex(combo, out index);
                Assert.Equal(2, index);

                Label label = new Label();
                Callback.TableLayoutPanel.AddControl(table, label, 1, 0);
                Assert.Equal(1, table.GetColumn(label));
                Callback.TableLayoutPanel.ClearControls(table);
                Assert.Empty(table.Controls);
            } finally {
                // Closing must run on the UI thread, so it goes through Invoke; closing the main
                // form ends Application.Run and lets Join return, within ten seconds at most.
                form.Invoke((MethodInvoker)delegate { mdi.Close(); form.Close(); });
                ui.Join(10000);
            }
        }
    }
}
