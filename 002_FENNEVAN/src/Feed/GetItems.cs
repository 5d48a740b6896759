/*
 * Builds the WinForms controls for one RSS item node: a read-only title text box, a "Read More..."
 * link label, and a 64x64 thumbnail cut from the item's content. Each control keeps the item's
 * feedburner:origLink text in its Name. Its click handler passes that Name to OpenLink, which
 * starts the system's handler only for absolute http or https addresses. Exceptions in the
 * handlers are caught and ignored.
 */
using System;

using System.Xml;
using System.Windows.Forms;
using Diagnostics = System.Diagnostics;
using System.Drawing;
namespace FENNEVAN.Feed
{
    public class GetItems
    {
        /// <summary>
        /// Returns the inner text of the first direct child whose name matches exactly, including
        /// any namespace prefix and letter case. If no child matches it returns an empty string, so
        /// callers get empty text rather than null.
        /// </summary>
        public static string NodeInnnerText(XmlNode RSSNode, string name)
        {
            for (int i = 0; i < RSSNode.ChildNodes.Count; i++)
                if (RSSNode.ChildNodes[i].Name.Equals(name))
                    return RSSNode.ChildNodes[i].InnerText;
            return "";
        }
        public static TextBox Title(XmlNode RSSNode)
        {
            TextBox title = new TextBox(); 
            title.Text = NodeInnnerText(RSSNode, "title") + " ....[Read More]";
            title.Margin = new Padding(5, 0, 0, 0);
            title.BorderStyle = BorderStyle.None;
            title.Multiline = true;
            title.BackColor = SystemColors.Control;
            title.ReadOnly = true;
            title.Name = NodeInnnerText(RSSNode, "feedburner:origLink");
            title.Click += new EventHandler(title_Click);
            title.Cursor = Cursors.Default;
            return title;
        }

        private static void title_Click(object sender, EventArgs e) { 
            try
            {
                OpenLink((sender as TextBox).Name);
            }
            catch { }
        }

        private static void OpenLink(string url)
        {
            Uri uri;
            // TryCreate rejects relative or malformed text, so a missing or bad link starts
            // nothing.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                Diagnostics.Process.Start(uri.AbsoluteUri);
        }

        public static LinkLabel Link(XmlNode RSSNode)
        {
            LinkLabel link = new LinkLabel();
            link.Name = NodeInnnerText(RSSNode, "feedburner:origLink");
            link.Text = "Read More...";
            link.AutoSize = true;
            link.Margin = new Padding(5, 0, 0, 0);
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
            return link;
        }

        private static void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                OpenLink((sender as LinkLabel).Name);
            }
            catch { }
        }

        public static PictureBox Image(XmlNode RSSNode)
        {
            PictureBox p = new PictureBox();
            string PictureURL = NodeInnnerText(RSSNode, "content");

            // The search is narrowed to the first <img ...> tag so that a src attribute elsewhere
            // in the content is not used. For <p><img src="a.jpg"/></p> this leaves <img
            // src="a.jpg"/>.
            if (PictureURL.Contains("<img")){
                PictureURL = PictureURL.Substring(PictureURL.IndexOf("<img"));
                if (PictureURL.Contains(">"))
                    PictureURL = PictureURL.Substring(0, PictureURL.IndexOf(">")) + ">";
            }
            // Skipping the five characters of src=" (or src=') and cutting at the next matching
            // quote leaves only the address. Content with neither form is kept whole and is loaded
            // only if it is itself an absolute http or https address.
            if (PictureURL.Contains("src=\""))
            {
                PictureURL = PictureURL.Substring(PictureURL.IndexOf("src=\"") + 5);
                if (PictureURL.Contains("\""))
                    PictureURL = PictureURL.Substring(0, PictureURL.IndexOf("\""));
            }
            else if (PictureURL.Contains("src='"))
            {
                PictureURL = PictureURL.Substring(PictureURL.IndexOf("src='") + 5);
                if (PictureURL.Contains("'"))
                    PictureURL = PictureURL.Substring(0, PictureURL.IndexOf("'"));
            }

            // A missing or unloadable image leaves the box empty instead of failing the whole
            // entry. Like links, only absolute http or https addresses are loaded.
            try
            {
                Uri uri;
                if (Uri.TryCreate(PictureURL, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    p.Load(uri.AbsoluteUri);
            }
            catch { }

            // StretchImage with a fixed 64x64 size scales every thumbnail to the same square,
            // whatever its source dimensions.
            p.SizeMode = PictureBoxSizeMode.StretchImage;
            p.Size = new System.Drawing.Size(64, 64);
            
            p.Margin = new Padding(0);

            p.Name = NodeInnnerText(RSSNode, "feedburner:origLink");
            p.Click += new EventHandler(p_Click);
            return p;
        }

        private static void p_Click(object sender, EventArgs e)
        {
            try
            {
                OpenLink((sender as PictureBox).Name);
            }
            catch { }
        }
    }
}
