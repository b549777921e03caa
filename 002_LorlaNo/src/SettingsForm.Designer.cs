namespace LorlaNo
{
    partial class SettingsForm
    {
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            propertyGrid1 = new System.Windows.Forms.PropertyGrid { Name = "propertyGrid1", Location = new System.Drawing.Point(0, 0), Size = new System.Drawing.Size(400, 260),
                Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right,
                ToolbarVisible = false };
            btnSave = new System.Windows.Forms.Button { Name = "btnSave", Text = "Save", Location = new System.Drawing.Point(232, 268), Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(313, 268), Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right };
            btnSave.Click += btnSave_Click;
            btnCancel.Click += btnCancel_Click;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(400, 300);
            Controls.AddRange(new System.Windows.Forms.Control[] { propertyGrid1, btnSave, btnCancel });
            Text = "Settings";
        }
    }
}
