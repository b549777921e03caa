namespace LorlaNo
{
    partial class AlarmFormDialog
    {
        private void InitializeComponent()
        {
            this.tvUnits = new System.Windows.Forms.TreeView();
            this.details = new LorlaNo.AlarmDetails();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.tvUnits.CheckBoxes = true;
            this.tvUnits.Location = new System.Drawing.Point(6, 6);
            this.tvUnits.Name = "tvUnits";
            this.tvUnits.Size = new System.Drawing.Size(220, 298);
            this.tvUnits.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvUnits_AfterCheck);
            this.details.Location = new System.Drawing.Point(232, 6);
            this.details.Name = "details";
            this.btnOK.Location = new System.Drawing.Point(403, 281);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(484, 281);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(571, 312);
            this.Controls.Add(this.tvUnits);
            this.Controls.Add(this.details);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlarmFormDialog";
            this.ShowIcon = false;
            this.Text = "Add alarm";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView tvUnits;
        private LorlaNo.AlarmDetails details;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
