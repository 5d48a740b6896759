using System;
using System.IO;
using System.Linq;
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
    }
}
