namespace LorlaNo
{
    partial class AlarmCheck
    {
        private void InitializeComponent()
        {
            this.details = new LorlaNo.AlarmDetails();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.details.Location = new System.Drawing.Point(6, 6);
            this.details.Name = "details";
            this.btnOK.Location = new System.Drawing.Point(177, 281);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(258, 281);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(345, 312);
            this.Controls.Add(this.details);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlarmCheck";
            this.ShowIcon = false;
            this.Text = "Add alarm to check";
            this.ResumeLayout(false);
        }

        private LorlaNo.AlarmDetails details;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
