namespace LorlaNo
{
    partial class AboutBox
    {
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.Button okButton;

        private void InitializeComponent()
        {
            labelProductName = new System.Windows.Forms.Label { Name = "labelProductName", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            labelVersion = new System.Windows.Forms.Label { Name = "labelVersion", Location = new System.Drawing.Point(12, 38), AutoSize = true };
            labelCompanyName = new System.Windows.Forms.Label { Name = "labelCompanyName", Location = new System.Drawing.Point(12, 64), AutoSize = true };
            okButton = new System.Windows.Forms.Button { Name = "okButton", Text = "&OK", Location = new System.Drawing.Point(197, 94), DialogResult = System.Windows.Forms.DialogResult.OK };
            AcceptButton = CancelButton = okButton;
            ClientSize = new System.Drawing.Size(284, 129);
            Controls.AddRange(new System.Windows.Forms.Control[] { labelProductName, labelVersion, labelCompanyName, okButton });
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }
    }
}
