namespace LorlaNo
{
    partial class Operations
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label { Text = "Name:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            this.txtName = new System.Windows.Forms.TextBox { Name = "txtName", Location = new System.Drawing.Point(100, 12), Width = 260 };
            this.label2 = new System.Windows.Forms.Label { Text = "Command:", Location = new System.Drawing.Point(12, 41), AutoSize = true };
            this.txtCommand = new System.Windows.Forms.TextBox { Name = "txtCommand", Location = new System.Drawing.Point(100, 38), Width = 260 };
            this.btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "Add", Location = new System.Drawing.Point(204, 70) };
            this.btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(285, 70), DialogResult = System.Windows.Forms.DialogResult.Cancel };
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { label1, txtName, label2, txtCommand, btnOk, btnCancel });
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(372, 105);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New operation";
        }

        private System.Windows.Forms.Label label1, label2;
        private System.Windows.Forms.TextBox txtName, txtCommand;
        private System.Windows.Forms.Button btnOk, btnCancel;
    }
}
