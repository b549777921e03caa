/*
 * Lets the user pick an operation from the komanda table. On Add it inserts that operation with
 * the typed options once for each group that MainForm.GetAllGroups yields for the chosen node.
 * MainForm then reloads its assignments and the dialog closes, while any failure is shown in a
 * message box and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Assigns an operation, with extra options, to every unit of a group and of its sub-groups.
    /// </summary>
    internal partial class AddOperationToGroup : Form
    {
        private MainForm mf;
        private TreeNode node;

        public AddOperationToGroup(MainForm mf, TreeNode node)
        {
            InitializeComponent();
            this.mf = mf;
            this.node = node;
            lblTarget.Text = node.Text;
            new komandaTableAdapter().Fill(ruterDataSet.komanda);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                ruter_komandaTableAdapter rk = new ruter_komandaTableAdapter();
                // With no operation selected, SelectedValue is null and the cast throws, so the
                // error box appears instead.
                foreach (GroupNode g in MainForm.GetAllGroups(node))
                    rk.InsertByGroup(g.idGrupe, (long)cmbOperation.SelectedValue, txtOptions.Text);
                mf.refreshRuterKomandaTableAdapter();
                Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
