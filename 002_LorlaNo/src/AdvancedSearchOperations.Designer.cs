namespace LorlaNo
{
    partial class AdvancedSearchOperations
    {
        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(497, 331);
            this.ruterDataSet = new LorlaNo.ruterDataSet();
            this.komandaTableAdapter = new LorlaNo.ruterDataSetTableAdapters.komandaTableAdapter();
            this.label1 = new System.Windows.Forms.Label { Text = "Name or command:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            this.txtSearch = new System.Windows.Forms.TextBox { Name = "txtSearch", Location = new System.Drawing.Point(120, 12), Width = 280 };
            this.btnSearch = new System.Windows.Forms.Button { Name = "btnSearch", Text = "Search", Location = new System.Drawing.Point(410, 10) };
            this.dgvOperations = new System.Windows.Forms.DataGridView { Name = "dgvOperations", Location = new System.Drawing.Point(12, 40), Size = new System.Drawing.Size(473, 250),
                AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right };
            this.nazivKomande = new System.Windows.Forms.DataGridViewTextBoxColumn { Name = "nazivKomande", DataPropertyName = "nazivKomande", HeaderText = "Name", Width = 150 };
            this.tekstKomande = new System.Windows.Forms.DataGridViewTextBoxColumn { Name = "tekstKomande", DataPropertyName = "tekstKomande", HeaderText = "Command",
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill };
            this.dgvOperations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { nazivKomande, tekstKomande });
            this.dgvOperations.DataSource = this.ruterDataSet.komanda;
            this.btnSave = new System.Windows.Forms.Button { Name = "btnSave", Text = "Save", Location = new System.Drawing.Point(329, 298),
                Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right };
            this.btnClose = new System.Windows.Forms.Button { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(410, 298),
                Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right, DialogResult = System.Windows.Forms.DialogResult.Cancel };
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { label1, txtSearch, btnSearch, dgvOperations, btnSave, btnClose });
            this.AcceptButton = btnSearch;
            this.CancelButton = btnClose;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search and edit operations";
        }

        private LorlaNo.ruterDataSet ruterDataSet;
        private LorlaNo.ruterDataSetTableAdapters.komandaTableAdapter komandaTableAdapter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.DataGridView dgvOperations;
        private System.Windows.Forms.DataGridViewTextBoxColumn nazivKomande, tekstKomande;
        private System.Windows.Forms.Button btnSearch, btnSave, btnClose;
    }
}
