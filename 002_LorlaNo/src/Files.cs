using System;
using System.IO;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// New file: reads a file from disk into fajl with its type (firmware or configuration), name
    /// and version, then refreshes the main window's file lists.
    /// </summary>
    public partial class Files : Form
    {
        MainForm mainForm;

        public Files(MainForm mf)
        {
            InitializeComponent();
            mainForm = mf;
            tip_fajlaTableAdapter.Fill(ruterDataSet.tip_fajla);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = openFileDialog1.FileName;
                txtName.Text = Path.GetFileName(openFileDialog1.FileName);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                fajlTableAdapter.Insert((long)cmbType.SelectedValue, txtName.Text, txtVersion.Text, File.ReadAllBytes(txtPath.Text));
                mainForm.refreshFajlTable();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
