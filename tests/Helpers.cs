using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FENNEVAN.Tests {
    static class Helpers {
        /// <summary>
        /// A path in a new folder of its own under the temp folder; the file is not created.
        /// </summary>
        public static string TempFile(string name = "settings.txt") {
            string folder = Path.Combine(Path.GetTempPath(), "fennevan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        public static T[] All<T>(Control root) where T : Control {
            return root.Controls.Cast<Control>().SelectMany(c => All<T>(c).Concat(c is T ? new[] { (T)c } : new T[0])).ToArray();
        }

        public static T Open<T>() where T : Form {
            return Application.OpenForms.Cast<Form>().OfType<T>().Single();
        }

        /// <summary>
        /// Clicks the given buttons of the dialogs that open next, one a tick and in turn. A file
        /// dialog first gets the path typed into its file name box.
        /// </summary>
        public static void Answer(string path, params string[] buttons) {
            Queue<string> next = new Queue<string>(buttons);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
                    Button button = All<Button>(form).FirstOrDefault(b => b.Text == next.Peek());
                    if (button == null) continue;
                    ComboBox name = All<ComboBox>(form).FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null) name.Text = path;
                    next.Dequeue();
                    if (next.Count == 0) timer.Stop();
                    form.BeginInvoke((MethodInvoker)button.PerformClick);
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers every HTTP request on a free loopback port with the body, and returns the
        /// address of a file there.
        /// </summary>
        public static string Serve(byte[] body, string name) {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(delegate () {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient()) {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream);
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
            }) { IsBackground = true }.Start();
            return "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/" + name;
        }
    }
}
