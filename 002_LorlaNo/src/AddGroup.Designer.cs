namespace LorlaNo
{
    partial class AddGroup
    {
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            var lblName = new System.Windows.Forms.Label { Text = "Group name:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            var lblDescription = new System.Windows.Forms.Label { Text = "Description:", Location = new System.Drawing.Point(12, 41), AutoSize = true };
            txtName = new System.Windows.Forms.TextBox { Name = "txtName", Location = new System.Drawing.Point(90, 12), Size = new System.Drawing.Size(220, 20) };
            txtDescription = new System.Windows.Forms.TextBox { Name = "txtDescription", Location = new System.Drawing.Point(90, 38), Size = new System.Drawing.Size(220, 60), Multiline = true };
            btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "OK", Location = new System.Drawing.Point(154, 108) };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(235, 108), DialogResult = System.Windows.Forms.DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(322, 143);
            Controls.AddRange(new System.Windows.Forms.Control[] { lblName, txtName, lblDescription, txtDescription, btnOk, btnCancel });
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Add group";
        }
    }
}
