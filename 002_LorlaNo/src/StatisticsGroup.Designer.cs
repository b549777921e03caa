namespace LorlaNo
{
    partial class StatisticsGroup
    {
        private System.Windows.Forms.ListView lvStats;

        private void InitializeComponent()
        {
            lvStats = new System.Windows.Forms.ListView { Name = "lvStats", Dock = System.Windows.Forms.DockStyle.Fill,
                View = System.Windows.Forms.View.Details, FullRowSelect = true, HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None };
            lvStats.Columns.Add("Item", 140);
            lvStats.Columns.Add("Value", 120);
            ClientSize = new System.Drawing.Size(280, 170);
            Controls.Add(lvStats);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }
    }
}
