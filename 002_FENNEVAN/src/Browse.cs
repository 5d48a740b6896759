using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;

namespace FENNEVAN {
    /// <summary>
    /// กำหนดคุณสมบัติของ UI ในส่วนของ File
    /// </summary>
    public class Browse {
        /// <summary>
        /// กำหนดไฟล์
        /// </summary>
        private bool isFile;
        /// <summary>
        /// กำหนดให้ตัวแปรเป็น List(ตัวเลือก) ในหน้าโปรเเกรม
        /// </summary>
        private global::System.Windows.Forms.ComboBox text;
        /// <summary>
        /// กำหนดให้ memo(ข้อความย่อ) เป็นตัวแปรของ CS
        /// </summary>
        private Memo memo;
        /// <summary>
        /// กำหนดชื่อไฟล์
        /// </summary>
        private string filename;

        /// <summary>
        /// 1) Object TableLayoutPanel สำหรับมาประกอบกับ UI ในหน้าต่าง
        /// </summary>
        public TableLayoutPanel UI(bool isFile = true, bool isGoto = true, Memo memo = null, string language = "english", Color[] colors = null) {
            this.isFile = isFile;
            this.memo = memo;
            //Initial TableLayout Panel - กำหนดค่าเริ่มต้นของ Object ในคีย์
            TableLayoutPanel tlpanel = new TableLayoutPanel();
            tlpanel.AutoSize = true; // การกำหนดขนาด ยืดได้
            tlpanel.AutoSizeMode = AutoSizeMode.GrowAndShrink; // การกำหนดรูปแบบขนาด
            tlpanel.Dock = DockStyle.Top; // การกำหนดตรงบน การใช้ flag dock
            tlpanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize)); // การกำหนดขนาดอัตโนมัติ
            tlpanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100)); // การกำหนดเปอเช็น 100
            if (CheckColor(colors, 0)) { tlpanel.ForeColor = colors[0]; }
            if (CheckColor(colors, 1)) { tlpanel.BackColor = colors[1]; }
            // 1) Initial Lable - กำหนดค่าเริ่มของ label
            Label label = new Label();
            // 2) การเลือกข้อความ ภาษาไทย(th) กับภาษาเอ็งกลิ่ษ(en)
            if (language.ToLower().Trim(' ') == "thai") { label.Text = isFile ? "ชื่อไฟล์" : "ไดเรคทอรี่"; }
            else { label.Text = isFile ? "Filename" : "Direcotry"; }
            // การ กำหนด Anchor(การยึด), AutoSize(ขนาดอัตโนมัติ)
            label.Anchor = AnchorStyles.Left;
            label.AutoSize = true;
            // การแสดงตัวหนังสือ
            tlpanel.Controls.Add(label, 0, 0);
            // 3) กำหนดค่าเริ่มต้น combobox
            text = new ComboBox();
            // The memo can find these controls by this name when it loads and saves their values.
            text.Name = "SaccharineBrowseName";
            text.Dock = DockStyle.Top;
            // Color slots are 0 and 1 for the panel, 2 and 3 for both buttons, and 4 and 5 for the
            // combobox; each is foreground then background, and a missing slot keeps the default
            // color.
            if (CheckColor(colors, 4)) { text.ForeColor = colors[4]; }
            if (CheckColor(colors, 5)) { text.BackColor = colors[5]; }
            // The name follows every keystroke, but the history takes it only once the box is left,
            // so the partial names typed on the way are not kept.
            text.TextChanged += delegate { filename = text.Text; };
            text.Validated += new EventHandler(text_Validated);
            tlpanel.Controls.Add(text, 1, 0);
            // 4) กำหนดค่าเริ่มต้น button
            Button browseButton = new Button();
            if (language.ToLower().Trim(' ') == "thai") { browseButton.Text = "เลือก.."; }
            else { browseButton.Text = "Browse.."; }
            if (CheckColor(colors, 2)) { browseButton.ForeColor = colors[2]; }
            if (CheckColor(colors, 3)) { browseButton.BackColor = colors[3]; }
            browseButton.Click += new EventHandler(browseButton_Click);
            tlpanel.Controls.Add(browseButton, 2, 0);
            // 5) ปุ่ม Go to เพื่อเปิดไฟล์หรือไดเรคทอรี่
            if (isGoto) {
                Button gotoButton = new Button();
                if (language.ToLower().Trim(' ') == "thai") { gotoButton.Text = "ไปยัง"; }
                else { gotoButton.Text = "Go to"; }
                if (CheckColor(colors, 2)) { gotoButton.ForeColor = colors[2]; }
                if (CheckColor(colors, 3)) { gotoButton.BackColor = colors[3]; }
                gotoButton.Click += new EventHandler(gotoButton_Click);
                // Goes in column 3 although only two column styles are defined, so the panel adds
                // that column on its own.
                tlpanel.Controls.Add(gotoButton, 3, 0);
            }
            // การจำค่า เริ่มต้น
            if (memo != null) { text_Validated(null, null); memo.Load(tlpanel.Controls); filename = text.Text; text.TextChanged += new EventHandler(memo.ValueChanged); }
            return tlpanel;
        }
        /// <summary>
        /// 2) ตรวจว่ามีสีในตำแหน่ง index หรือไม่
        /// </summary>
        private bool CheckColor(Color[] colors, int index) {
            return colors != null && colors.Length > index;
        }
        /// <summary>
        /// 3) บันทึกประวัติชื่อไฟล์ใน combobox
        /// </summary>
        private void text_Validated(object sender, EventArgs e) {
            // การเช็คข้อมูลใน combobox
            filename = text.Text;
            string history = "";
            if (memo != null) {
                // ดึงประวัติจาก memo
                history = memo.Get("SaccharineBrowseHistory");
                // An empty history splits to one empty entry, so the list can start with a blank
                // item.
                string[] item = history.Split(',');
                // ตัดรายการเก่าออกจนเหลือไม่เกิน 5
                while (item.Length > 5) {
                    history = "";
                    for (int i = 1; i < item.Length; i++) { history = history + "," + item[i]; }
                    history = history.Trim(',');
                    item = history.Split(',');
                }
            } else {
                // การ loop ข้อมูล
                foreach (string i in text.Items) { history = history + "," + i; }
            }
            // Whole entries are compared, so a path that is part of a longer saved path is still
            // added.
            if (!history.Split(',').Contains(text.Text)) { history = history + "," + text.Text.Trim(' '); }
            history = history.Trim(',');
            // The list is rebuilt only when the current text is new, which keeps the user's typed
            // text from being cleared.
            if (!text.Items.Contains(text.Text)) {
                text.Items.Clear();
                text.Items.AddRange(history.Split(','));
            }
            if (memo != null) { memo.Set("SaccharineBrowseHistory", history); }
        }
        /// <summary>
        /// 4) ปุ่มการ Go to
        /// </summary>
        private void gotoButton_Click(object sender, EventArgs e) {
            // เปิดไฟล์หรือไดเรคทอรี่ถ้ามีอยู่
            if (File.Exists(filename) || Directory.Exists(filename)) { Process.Start(filename); }
        }
        /// <summary>
        /// 5) ปุ่มการ Browse
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e) {
            // เลือกไฟล์หรือไดเรคทอรี่
            if (isFile) {
                // OpenFileDialog - การเปิดไฟล์
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // การเช็คด้วยคำสั่ง if
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    filename = openFileDialog.FileName;
                }
            } else {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                // การเช็คด้วยคำสั่ง if
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                    filename = folderBrowserDialog.SelectedPath;
                }
            }
            // การแสดงชื่อไฟล์ใน combobox
            text.Text = filename;
            text_Validated(sender, e);
        }
        /// <summary>
        /// 6) ชื่อไฟล์ที่เลือก
        /// </summary>
        public string Filename { get { return filename; } }
        /// <summary>
        /// การคืนค่า combobox
        /// </summary>
        public global::System.Windows.Forms.ComboBox ComboBoxText { get { return text; } }
    }
}
