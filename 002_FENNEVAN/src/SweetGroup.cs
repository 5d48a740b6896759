/*
 * Builds per-application file paths under the user's roaming application-data folder, and a
 * horizontal strip of promotional controls. The path helpers nest: FileName appends a file name to
 * ApplicationFolder, TextFileName adds .txt, and MemoName and ConfigulationFileName supply fixed
 * base names. Links picks a host from the link text and stores it in the shared website field. It
 * then adds a label followed by four flat bold buttons, whose clicks item_Click routes by their
 * text.
 */
using System;
using System.Windows.Forms;
using Diagnostics = System.Diagnostics;
using System.Drawing;
using FENNEVAN.Feed;

namespace FENNEVAN
{
    public class SweetGroup
    {
        /// <summary>
        /// Set by Links and read by item_Click, so the more-apps and donation buttons use the host
        /// chosen by the last call to Links.
        /// </summary>
        static string website;
        public static string ApplicationFolder(string softwarename)
        {
            // Spaces are removed from the software name before it replaces the placeholder, so "My
            // App" yields ...\MyApp\. The path ends with a separator, which FileName relies on.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SaccharineSoftware\name\".Replace("name", softwarename.Replace(" ", ""));
        }

        public static string MemoName(string softwarename)
        {
            return TextFileName(softwarename, "memo");
        }

        public static string ConfigulationFileName(string softwarename)
        {
            return TextFileName(softwarename, "configuration");
        }

        public static string TextFileName(string softwarename, string name)
        {
            return FileName(softwarename, name + ".txt");
        }

        public static string FileName(string softwarename, string filename)
        {
            return ApplicationFolder(softwarename) + filename;
        }

        public static FlowLayoutPanel Links(string softwarename, string link)
        {
            if (link.Contains("sweet-apps-th.example"))
                website = "sweet-apps-th.example";
            else
                website = "sweet-apps.example";
                
            FlowLayoutPanel p = new FlowLayoutPanel();
            p.AutoSize = true;
            p.Anchor = AnchorStyles.None;
            p.WrapContents = false;

            string[] texts = new string[] { "Do you like " + softwarename + "?", "Rate it.", "Share it.", "Find more Sweet!", "Buy me some chocolate!" };
            foreach (string s in texts)
            {
                Control item;
                // Only the first entry becomes a label and the others become buttons, which the
                // Button casts below depend on.
                if (s == texts[0])
                    item = new System.Windows.Forms.Label();
                else
                    item = new System.Windows.Forms.Button();

                item.AutoSize = true;
                
                if (s != texts[0])
                {
                    (item as Button).AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    (item as Button).FlatStyle = FlatStyle.Flat;
                    (item as Button).FlatAppearance.BorderSize = 0;
                    
                    item.Font = new Font(item.Font.FontFamily, item.Font.Size, FontStyle.Bold);
                }
                item.Anchor = AnchorStyles.None;

                item.Text = s;
                // Every control carries the same link in Name, but only the rate and share buttons
                // open it.
                item.Name = link;

                item.Margin = new Padding(0, 0, 0, 0);
                item.Click += new EventHandler(item_Click);
                p.Controls.Add(item);
            }
            return p;
        }

        private static void item_Click(object sender, EventArgs e)
        {

            Control ctrl = sender as Control;
            // Dispatch depends on the exact button texts set in Links. Changing a text there
            // without matching it here makes that button do nothing. The label's text matches no
            // branch.
            if (ctrl.Text == "Find more Sweet!")
            {
                System.Diagnostics.Process.Start("http://" + website + "/search/label/Download");
            }
            else if (ctrl.Text == "Buy me some chocolate!")
            {
                System.Diagnostics.Process.Start("http://" + website + "/2015/02/donation.html");
            }
            else if ((ctrl.Text == "Rate it.") || (ctrl.Text == "Share it."))
            {
                System.Diagnostics.Process.Start(ctrl.Name);
            }
        }
    }
}
