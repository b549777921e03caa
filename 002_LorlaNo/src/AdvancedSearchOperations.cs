using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Finds operations by a part of their name or command text; names and command texts are
    /// edited in the grid and written back by Save.
    /// </summary>
    internal partial class AdvancedSearchOperations : Form
    {
        private MainForm mf;

        public AdvancedSearchOperations(MainForm mf)
        {
            InitializeComponent();
            this.mf = mf;
            komandaTableAdapter.FillBySearch(ruterDataSet.komanda, "");
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            komandaTableAdapter.FillBySearch(ruterDataSet.komanda, txtSearch.Text);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            dgvOperations.EndEdit();
            BindingContext[ruterDataSet.komanda].EndCurrentEdit();
            komandaTableAdapter.Update(ruterDataSet.komanda);
            mf.refreshOperationsTable();
        }
    }
}
