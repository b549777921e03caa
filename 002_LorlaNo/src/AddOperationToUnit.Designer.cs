namespace LorlaNo
{
    partial class AddOperationToUnit
    {
        private void InitializeComponent()
        {
            this.ruterDataSet = new LorlaNo.ruterDataSet();
            this.label1 = new System.Windows.Forms.Label { Text = "Unit:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            this.lblTarget = new System.Windows.Forms.Label { Name = "lblTarget", Location = new System.Drawing.Point(100, 15), AutoSize = true };
            this.label2 = new System.Windows.Forms.Label { Text = "Operation:", Location = new System.Drawing.Point(12, 41), AutoSize = true };
            this.cmbOperation = new System.Windows.Forms.ComboBox { Name = "cmbOperation", Location = new System.Drawing.Point(100, 38), Width = 260,
                DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, DisplayMember = "nazivKomande", ValueMember = "idKomande" };
            this.cmbOperation.DataSource = this.ruterDataSet.komanda;
            this.label3 = new System.Windows.Forms.Label { Text = "Extra options:", Location = new System.Drawing.Point(12, 67), AutoSize = true };
            this.txtOptions = new System.Windows.Forms.TextBox { Name = "txtOptions", Location = new System.Drawing.Point(100, 64), Width = 260 };
            this.btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "Add", Location = new System.Drawing.Point(204, 96) };
            this.btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(285, 96), DialogResult = System.Windows.Forms.DialogResult.Cancel };
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { label1, lblTarget, label2, cmbOperation, label3, txtOptions, btnOk, btnCancel });
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(372, 131);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add operation to unit";
        }

        private LorlaNo.ruterDataSet ruterDataSet;
        private System.Windows.Forms.Label label1, lblTarget, label2, label3;
        private System.Windows.Forms.ComboBox cmbOperation;
        private System.Windows.Forms.TextBox txtOptions;
        private System.Windows.Forms.Button btnOk, btnCancel;
    }
}
