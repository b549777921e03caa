using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Gives a unit one of the stored files of a type (1 firmware, 2 configuration) that it does
    /// not have yet; the main window's file grid of the unit then shows it.
    /// </summary>
    public partial class AddFileToUnitForm : Form
    {
        int idRutera;
        MainForm mainForm;

        public AddFileToUnitForm(int idRutera, int fileType, MainForm mf, string hostCaption, string ipAddress)
        {
            InitializeComponent();
            this.idRutera = idRutera;
            mainForm = mf;
            Text = fileType == 1 ? "Add firmware file" : "Add configuration file";
            lblUnit.Text = hostCaption + " (" + ipAddress + ")";
            fajlTableAdapter.FillNotOnRouter(ruterDataSet.fajl, fileType, idRutera);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ruter_fajlTableAdapter.Insert(idRutera, (long)cmbFile.SelectedValue);
                mainForm.refreshRuterFajlTableAdapter();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
