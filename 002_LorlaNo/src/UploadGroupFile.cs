using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Uploads a stored file to every unit of the tree node's group, one worker thread per unit,
    /// with one report row per unit in an UploadFrm.
    /// </summary>
    public partial class UploadGroupFile : Form
    {
        GroupNode group;

        public UploadGroupFile(TreeNode node)
        {
            InitializeComponent();
            group = (GroupNode)node.Tag;
            lblGroup.Text = group.nazivGrupe;
            tip_fajlaTableAdapter.Fill(ruterDataSet.tip_fajla);
            cmbType_SelectedIndexChanged(null, null);
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbType.SelectedValue is long)
                fajlTableAdapter.FillByTipFajla(ruterDataSet.fajl, (long)cmbType.SelectedValue);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                ruterDataSet.fajlRow fr = (ruterDataSet.fajlRow)((DataRowView)cmbFile.SelectedItem).Row;
                // As for one unit: a type whose name contains "firmware" goes as firmware.
                string mode = cmbType.Text.IndexOf("firmware", StringComparison.InvariantCultureIgnoreCase) != -1 ? "firmware" : "config";
                ruterDataSet.ruterDataTable units = ruterTableAdapter.GetDataByGroup(group.idGrupe);
                UploadFrm frm = new UploadFrm(units.Rows.Count);
                foreach (ruterDataSet.ruterRow r in units)
                    frm.addRow(new FirmwareReport((int)r.idRutera, r.naziv_rutera, group.nazivGrupe, r.ipAdresa, fr.verzija));
                foreach (ruterDataSet.ruterRow r in units)
                    new Thread(new UploadFilesGrupe(fr, mode, r, frm).uploadFile).Start();
                frm.ShowDialog();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
