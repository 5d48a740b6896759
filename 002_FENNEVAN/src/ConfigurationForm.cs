/*
 * An editable two-column grid of one Configurations object's keys and values, titled with its
 * Name. Each committed edit to a row whose key is filled is written straight back through
 * Configurations.Set, so there is no separate save step, and rows cannot be deleted.
 */
namespace FENNEVAN {
	public class ConfigurationForm : System.Windows.Forms.Form {
		Configurations configurations;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn keyColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
		#region " Windows Form Designer generated code "

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// New rows are offered only when isAddable is true.
		/// </summary>
		public ConfigurationForm(Configurations configurations, bool isAddable) {
			this.configurations = configurations;
			InitializeComponent();
			Text = configurations.Name;
			dataGridView1.AllowUserToAddRows = isAddable;
			LoadKeys();
		}
		private void LoadKeys() {
			// One row per key. The key of a saved row cannot be edited, so renaming cannot leave
			// the old key in the file.
			foreach (string key in configurations.KeysList) {
				int i = dataGridView1.Rows.Add(key, configurations.Get(key));
				dataGridView1.Rows[i].Cells[0].ReadOnly = true;
			}
			// Attached only after the rows are filled, so loading the grid never calls Set.
			dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
		}

		private void dataGridView1_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
			if (e.RowIndex < 0) return;
			System.Windows.Forms.DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
			// Convert.ToString gives an empty string for a null cell, so the untouched key of a
			// new row counts as empty.
			string key = System.Convert.ToString(row.Cells[0].Value);
			// A row whose key is still empty is not saved.
			if (key == "") return;
			configurations.Set(key, System.Convert.ToString(row.Cells[1].Value));
			// Once saved, a new row's key locks like a loaded one.
			row.Cells[0].ReadOnly = true;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.keyColumn, this.valueColumn });
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(392, 273);
			this.dataGridView1.TabIndex = 0;
			this.keyColumn.HeaderText = "Key";
			this.keyColumn.Name = "Key";
			this.valueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.valueColumn.HeaderText = "Value";
			this.valueColumn.Name = "Value";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 273);
			this.Controls.Add(this.dataGridView1);
			this.Name = "ConfigurationForm";
			this.Text = "ConfigurationForm";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
