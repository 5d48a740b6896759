namespace FENNEVAN {
	public class AboutBox : System.Windows.Forms.Form {
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelCompanyName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button okButton;

		/// <summary>
		/// Each value is read from FENNEVAN's own assembly attributes.
		/// </summary>
		public AboutBox() {
			InitializeComponent();
			System.Reflection.Assembly assembly = typeof(AboutBox).Assembly;
			labelProductName.Text = Attribute<System.Reflection.AssemblyProductAttribute>(assembly).Product;
			labelVersion.Text = "Version " + assembly.GetName().Version;
			labelCopyright.Text = Attribute<System.Reflection.AssemblyCopyrightAttribute>(assembly).Copyright;
			labelCompanyName.Text = Attribute<System.Reflection.AssemblyCompanyAttribute>(assembly).Company;
			labelDescription.Text = Attribute<System.Reflection.AssemblyDescriptionAttribute>(assembly).Description;
		}

		/// <summary>
		/// Casts the first attribute of type T found on the assembly; an assembly without one gives
		/// an empty array, so the index throws IndexOutOfRangeException.
		/// </summary>
		private static T Attribute<T>(System.Reflection.Assembly assembly) {
			return (T)assembly.GetCustomAttributes(typeof(T), false)[0];
		}

		private void okButton_Click(object sender, System.EventArgs e) {
			Close();
		}
		#region " Windows Form Designer generated code "

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelProductName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelCompanyName = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelProductName, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelVersion, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCopyright, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelCompanyName, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelDescription, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 5);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 9);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(356, 185);
			this.tableLayoutPanel1.TabIndex = 0;
			this.labelProductName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.TabIndex = 0;
			this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.TabIndex = 1;
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.TabIndex = 2;
			this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelCompanyName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelCompanyName.Name = "labelCompanyName";
			this.labelCompanyName.TabIndex = 3;
			this.labelCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.TabIndex = 4;
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(374, 203);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.Padding = new System.Windows.Forms.Padding(9);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About FENNEVAN";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
