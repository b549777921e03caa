using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Search and edit files: lists the files whose name or version contains the search text, with
    /// their type, and saves the names and versions changed in the grid.
    /// </summary>
    public partial class frmEditFile : Form
    {
        MainForm mainForm;

        public frmEditFile(MainForm mf)
        {
            InitializeComponent();
            mainForm = mf;
            fajlTableAdapter.FillBySearch(ruterDataSet.fajl, "");
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            fajlTableAdapter.FillBySearch(ruterDataSet.fajl, txtSearch.Text);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid's current row stays in edit until ended here.
                dgvFiles.EndEdit();
                fajlBindingSource.EndEdit();
                fajlTableAdapter.Update(ruterDataSet.fajl);
                mainForm.refreshFajlTable();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
