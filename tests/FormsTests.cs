/*
 * Exercises the library's forms and form helpers through their controls: the about box, the
 * element editor, the configuration grid and its file, Memo, the Browse row, controls built from a
 * feed item, the folder and link helpers, and the pointer position. Several tests work on
 * temporary files from Helpers.TempFile and reopen them, so what a form wrote is read back from
 * disk rather than from the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FENNEVAN.Tests {
    public class FormsTests {
        [Fact]
        public void AboutBoxShowsVersionAndProductOfTheAssembly() {
            Assembly assembly = typeof(AboutBox).Assembly;
            using (AboutBox about = new AboutBox()) {
                // Gathers the text of every label; the version is matched by substring because its
                // label puts a word before the number.
                string[] texts = Helpers.All<Label>(about).Select(l => l.Text).ToArray();
                Assert.Contains(assembly.GetCustomAttribute<AssemblyProductAttribute>().Product, texts);
                Assert.Contains(texts, t => t.Contains(assembly.GetName().Version.ToString()));
                Assert.Equal("About FENNEVAN", about.Text);
            }
        }

        [Fact]
        public void ElementFormWritesAnEditIntoTheElementItReturns() {
            AbElement element = new Configuration.Element("a,b,c");
            string title = null, labels = null;
            // ElementForm.Show does not return until its window closes, so the edit is made from a
            // WinForms timer whose Tick runs in that window's message loop after 100 ms; stopping
            // it first keeps it from firing again.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate {
                timer.Stop();
                ElementForm form = Helpers.Open<ElementForm>();
                title = form.Text;
                // Boxes sorted by name give a,b,c, one per comma-separated part; the box named 1
                // holds b, which becomes z.
                labels = string.Join(",", Helpers.All<TextBox>(form).OrderBy(t => t.Name).Select(t => t.Text));
                Helpers.All<TextBox>(form).Single(t => t.Name == "1").Text = "z";
                form.Close();
            };
            timer.Start();
            AbElement result = ElementForm.Show(element, "Edit");
            Assert.Equal("Edit", title);
            Assert.Equal("a,b,c", labels);
            // The element passed in is the one returned, changed in place.
            Assert.Same(element, result);
            Assert.Equal("a,z,c", result.ToString());
        }

        [Fact]
        public void ConfigurationFormShowsEditsAndAddsKeys() {
            string file = Helpers.TempFile();
            File.WriteAllLines(file, new[] { "alpha=1", "beta=two" });
            Configurations config = new Configurations(file);
            // ShowForm returns while the form stays open, so Helpers.Open can pick it up and the
            // test keeps driving it until the finally block closes it.
            config.ShowForm(true);
            ConfigurationForm form = Helpers.Open<ConfigurationForm>();
            try {
                DataGridView grid = Helpers.All<DataGridView>(form).Single();
                Assert.Equal("settings", form.Text);
                Assert.Equal(new[] { "alpha", "1", "beta", "two" },
                    grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).SelectMany(r => new[] { r.Cells[0].Value, r.Cells[1].Value }));
                Assert.True(grid.Rows[0].Cells[0].ReadOnly);

                // Setting a value cell in code raises CellValueChanged like an edit does, so the
                // file changes at once.
                grid.Rows[1].Cells[1].Value = "three";
                Assert.Contains("beta=three", File.ReadAllLines(file));

                // A new row is saved once its key is typed, never while the key is empty.
                int row = grid.Rows.Count - 1;
                // The last row is the grid's empty new row; its value goes in first, so the file
                // keeps its two lines until the key follows and both are saved together.
                Type(grid, row, 1, "orphan");
                Assert.Equal(2, File.ReadAllLines(file).Length);
                Type(grid, row, 0, "gamma");
                Assert.Contains("gamma=orphan", File.ReadAllLines(file));

                // A second ShowForm on the same Configurations brings back the open form rather
                // than making another.
                config.ShowForm();
                Assert.Same(form, Helpers.Open<ConfigurationForm>());
            } finally {
                form.Close();
            }

            // With false, the grid offers no new row to type into.
            new Configurations(file).ShowForm(false);
            form = Helpers.Open<ConfigurationForm>();
            Assert.False(Helpers.All<DataGridView>(form).Single().AllowUserToAddRows);
            form.Close();
        }

        [Fact]
        public void ConfigurationsExportsOverAFileAndImportsOne() {
            string file = Helpers.TempFile(), copy = Helpers.TempFile(), incoming = Helpers.TempFile();
            File.WriteAllLines(file, new[] { "k=old" });
            File.WriteAllLines(copy, new[] { "stale" });
            Configurations config = new Configurations(file);
            Assert.Equal("old", config.Get("k"));

            // The overwrite is confirmed with OK.
            Helpers.Answer(copy, "Save", "OK");
            // Export writes the configuration over the chosen file, so the stale line is gone and
            // the copy holds exactly k=old.
            config.Export();
            Assert.Equal(new[] { "k=old" }, File.ReadAllLines(copy));

            File.WriteAllLines(incoming, new[] { "k=new" });
            Helpers.Answer(incoming, "Open");
            Assert.True(config.Import());
            Assert.Equal("new", config.Get("k"));
            // After an import, Set still writes to the configuration's own file, which now holds
            // the imported k=new beside the new key.
            config.Set("other", "1");
            Assert.Equal(new[] { "k=new", "other=1" }, File.ReadAllLines(file));
        }

        /// <summary>
        /// Types as a user would: the cell becomes current, its editor opens and takes the text,
        /// and EndEdit commits it, raising CellValueChanged.
        /// </summary>
        private static void Type(DataGridView grid, int row, int column, string text) {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void MemoSavesAndRestoresControlValuesByName() {
            string file = Helpers.TempFile("memo.txt");
            DateTime when = new DateTime(2024, 3, 5, 14, 7, 9);
            Control[] saved = Controls(), restored = Controls();
            Panel panel = new Panel();
            panel.Controls.AddRange(saved);
            // The Memo is attached before any value is set, so the changes below reach the file as
            // they happen; a second Memo then reads that file back into other controls.
            new Memo(file).AssignValueChanged(panel.Controls);
            ((TextBox)saved[0]).Text = "line1\r\nline2";
            ((CheckBox)saved[1]).Checked = true;
            ((NumericUpDown)saved[2]).Value = 50;
            ((ComboBox)saved[3]).SelectedIndex = 1;
            ((HScrollBar)saved[4]).Value = 30;
            ((DateTimePicker)saved[5]).Value = when;
            ((RadioButton)saved[6]).Checked = true;

            ((NumericUpDown)restored[2]).Maximum = 10;
            // The restored controls are new objects with the same names, so values can only be
            // matched by Name.
            panel = new Panel();
            panel.Controls.AddRange(restored);
            new Memo(file).Load(panel.Controls);
            Assert.Equal("line1\r\nline2", restored[0].Text);
            Assert.True(((CheckBox)restored[1]).Checked);
            // The saved 50 is above this control's Maximum of 10, and the test expects 10 back
            // rather than an exception.
            Assert.Equal(10, ((NumericUpDown)restored[2]).Value);
            // The combo box comes back at index 1, whose item is two.
            Assert.Equal("two", restored[3].Text);
            Assert.Equal(30, ((HScrollBar)restored[4]).Value);
            Assert.Equal(when, ((DateTimePicker)restored[5]).Value);
            Assert.True(((RadioButton)restored[6]).Checked);
        }

        /// <summary>
        /// Builds one control of each kind tested with Memo, named the same on every call so two
        /// sets match each other.
        /// </summary>
        private static Control[] Controls() {
            ComboBox combo = new ComboBox { Name = "combo" };
            combo.Items.AddRange(new object[] { "one", "two" });
            return new Control[] {
                new TextBox { Name = "text", Multiline = true }, new CheckBox { Name = "check" },
                new NumericUpDown { Name = "number", Maximum = 100 }, combo, new HScrollBar { Name = "scroll" },
                new DateTimePicker { Name = "date" }, new RadioButton { Name = "radio" } };
        }

        [Fact]
        public void BrowseRestoresTheNameAndKeepsFiveOfHistory() {
            string file = Helpers.TempFile("memo.txt");
            // Seven history entries are stored; once the row is built and shown, the history on
            // file holds only the last five.
            File.WriteAllLines(file, new[] { "SaccharineBrowseName=/data/f", "SaccharineBrowseHistory=a,b,c,d,e,f,/data/f" });
            Browse browse = new Browse();
            using (Form form = new Form()) {
                TableLayoutPanel row = browse.UI(memo: new Memo(file));
                form.Controls.Add(row);
                form.Show();
                Assert.Equal("/data/f", browse.Filename);
                Assert.Equal("/data/f", browse.ComboBoxText.Text);
                Assert.Equal("c,d,e,f,/data/f", new Memo(file).Get("SaccharineBrowseHistory"));

                // Typed key by key, the name is kept in the history only once the box is left.
                browse.ComboBoxText.Focus();
                // Setting Text one character at a time stands in for typing; the box got focus
                // first so that moving focus later counts as leaving it.
                for (int i = 1; i <= "/new".Length; i++)
                    browse.ComboBoxText.Text = "/new".Substring(0, i);
                Assert.Equal("/new", browse.Filename);
                Assert.Equal("/new", new Memo(file).Get("SaccharineBrowseName"));
                Assert.Equal("c,d,e,f,/data/f", new Memo(file).Get("SaccharineBrowseHistory"));
                // Focusing the row's first button leaves the box, and /new is appended after the
                // five kept entries.
                row.Controls.OfType<Button>().First().Focus();
                Assert.Equal("c,d,e,f,/data/f,/new", new Memo(file).Get("SaccharineBrowseHistory"));
            }
        }

        [Fact]
        public void BrowseShowsThaiCaptions() {
            // Built with no memo; every control but the combo box carries a caption in the
            // language asked for, checked in row order.
            TableLayoutPanel row = new Browse().UI(language: "thai");
            Assert.Equal(new[] { "ชื่อไฟล์", "เลือก..", "ไปยัง" },
                row.Controls.Cast<Control>().Where(c => !(c is ComboBox)).Select(c => c.Text));
        }

        [Fact]
        public void FeedItemControlsCarryTheLinkAndLoadOnlyAWebPicture() {
            string picture = Helpers.TempFile("thumb.png");
            // A 4×4 PNG is written and then served, so the item's img tag points at a web address.
            new System.Drawing.Bitmap(4, 4).Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            System.Xml.XmlNode item = FeedItem(Helpers.Serve(File.ReadAllBytes(picture), "thumb.png"));

            // The title gets a fixed suffix, and each control built from the item carries the
            // item's link as its Name.
            Assert.Equal("News ....[Read More]", Feed.GetItems.Title(item).Text);
            Assert.Equal("http://sweet.example/a", Feed.GetItems.Title(item).Name);
            Assert.Equal("http://sweet.example/a", Feed.GetItems.Link(item).Name);
            // The picture comes from the img tag's src, not the earlier src of the p tag, and is
            // shown at 64×64 whatever its own size.
            PictureBox image = Feed.GetItems.Image(item);
            Assert.Equal("http://sweet.example/a", image.Name);
            Assert.NotNull(image.Image);
            Assert.Equal(new System.Drawing.Size(64, 64), image.Size);
            // Given a local file path instead of a web address, no image is loaded.
            Assert.Null(Feed.GetItems.Image(FeedItem(picture)).Image);
        }

        private static System.Xml.XmlNode FeedItem(string picture) {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The content is escaped HTML, as in a feed, so its tags are text inside the content
            // element; the link element sits in an XML namespace of its own.
            doc.LoadXml("<item xmlns:feedburner='urn:fb'><title>News</title><feedburner:origLink>http://sweet.example/a</feedburner:origLink>"
                + "<content>&lt;p src=\"no.png\"&gt;&lt;img alt='x' src=\"" + picture + "\"/&gt;</content></item>");
            return doc.DocumentElement;
        }

        [Fact]
        public void SweetGroupBuildsPathsAndLinks() {
            // The app name loses its space, so My App becomes MyApp in a folder under the user's
            // roaming application data, where the memo and configuration files also sit.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SaccharineSoftware\MyApp\";
            Assert.Equal(folder, SweetGroup.ApplicationFolder("My App"));
            Assert.Equal(folder + "memo.txt", SweetGroup.MemoName("My App"));
            Assert.Equal(folder + "configuration.txt", SweetGroup.ConfigulationFileName("My App"));

            // Links gives a label asking about the app followed by four buttons, each control
            // named with the link.
            FlowLayoutPanel links = SweetGroup.Links("My App", "http://sweet.example/myapp");
            Assert.Equal(5, links.Controls.Count);
            Assert.IsType<Label>(links.Controls[0]);
            Assert.Equal("Do you like My App?", links.Controls[0].Text);
            Assert.All(links.Controls.Cast<Control>().Skip(1), c => Assert.IsType<Button>(c));
            Assert.All(links.Controls.Cast<Control>(), c => Assert.Equal("http://sweet.example/myapp", c.Name));
        }

        [Fact]
        public void ScreenReadsThePointerPosition() {
            // Two different positions are set and read back, so a value that never changes cannot
            // pass.
            Cursor.Position = new System.Drawing.Point(100, 200);
            Assert.Equal(new System.Drawing.Point(100, 200), Screen.GetCurserPos());
            Cursor.Position = new System.Drawing.Point(300, 40);
            Assert.Equal(new System.Drawing.Point(300, 40), Screen.GetCurserPos());
        }
    }
}
