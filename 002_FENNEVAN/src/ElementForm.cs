/*
 * Shows a dialog that edits an AbElement with one label and one multiline text box per field,
 * filled from GetHeader and Get. Each box's Name holds its field index, which the TextChanged
 * handler parses back to write the new text into the element through Set. Edits therefore reach
 * the element as they are typed, and Show hands back that same element object.
 */
namespace FENNEVAN {
	public class ElementForm : System.Windows.Forms.Form {
		AbElement element;
		private System.Windows.Forms.Label[] label;
		private System.Windows.Forms.TextBox[] textBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Both branches return the element, so a cancelled dialog still carries any edits already
        /// typed. The element is read before the using block disposes the form.
        /// </summary>
        public static AbElement Show(AbElement e, string title) {
            using (ElementForm form = new ElementForm(e))
            {
                form.Text = title;
                System.Windows.Forms.DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    return form.Element;
                }

                return form.Element;
            }
        }
        public AbElement Element { get { return element; } }
		#region " Windows Form Designer generated code "

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because LoadFields fills tableLayoutPanel1, which
		/// InitializeComponent creates.
		/// </summary>
		public ElementForm(AbElement element) {
			this.element = element;
			InitializeComponent();
			LoadFields();
		}
		private void LoadFields() {
			// With zero fields no rows are built, and only the trailing filler row is added.
			tableLayoutPanel1.RowCount = element.Count;
			label = new System.Windows.Forms.Label[tableLayoutPanel1.RowCount];
			textBox = new System.Windows.Forms.TextBox[tableLayoutPanel1.RowCount];
			for (int i = 0; i < tableLayoutPanel1.RowCount; i++) {
				tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
				label[i] = new System.Windows.Forms.Label();
				label[i].Anchor = System.Windows.Forms.AnchorStyles.Left;
				label[i].AutoSize = true;
				label[i].Name = "label1";
				label[i].TabIndex = 0;
				label[i].Text = element.GetHeader(i);
				textBox[i] = new System.Windows.Forms.TextBox();
				textBox[i].Dock = System.Windows.Forms.DockStyle.Fill;
				// ElementForm_TextChanged converts this index string back to a field number.
				textBox[i].Name = i.ToString();
                textBox[i].Multiline = true;
				textBox[i].Text = element.Get(i);
				textBox[i].Size = new System.Drawing.Size(245, 20);
				textBox[i].TabIndex = 1;
                // The handler is subscribed after Text is set, so filling the box does not call
                // Set.
                textBox[i].TextChanged += new System.EventHandler(ElementForm_TextChanged);
				tableLayoutPanel1.Controls.Add(label[i], 0, i);
				tableLayoutPanel1.Controls.Add(textBox[i], 1, i);
			}
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
		}

		private void ElementForm_TextChanged(object sender, System.EventArgs e) {
			System.Windows.Forms.TextBox box = (System.Windows.Forms.TextBox)sender;
			int i=System.Convert.ToInt32(box.Name);
			element.Set(i, box.Text);            
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Size = new System.Drawing.Size(292, 273);
			this.tableLayoutPanel1.TabIndex = 0;
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 130);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(44, 3);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(245, 267);
			this.textBox1.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ElementForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ElementForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
