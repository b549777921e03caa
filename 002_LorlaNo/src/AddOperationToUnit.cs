/*
 * Lets the user pick an operation from the komanda table and, on Add, stores one assignment of it
 * to unit idRutera with the typed options. MainForm then reloads its assignments and the dialog
 * closes, while a failed insert is only reported in a message box.
 */
using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Assigns an operation, with extra options appended to its command text, to one unit.
    /// </summary>
    internal partial class AddOperationToUnit : Form
    {
        private int idRutera;
        private MainForm mf;

        public AddOperationToUnit(int idRutera, string hostCaption, string ipAddress, MainForm mf)
        {
            InitializeComponent();
            this.idRutera = idRutera;
            this.mf = mf;
            lblTarget.Text = hostCaption + " (" + ipAddress + ")";
            // This runs after InitializeComponent, which creates the data set the operation list
            // is bound to.
            new komandaTableAdapter().Fill(ruterDataSet.komanda);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                new ruter_komandaTableAdapter().Insert(idRutera, (long)cmbOperation.SelectedValue, txtOptions.Text);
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
