using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Report of an upload to n units: one row per unit (addRow) with its progress and result.
    /// The uploads report from their worker threads; Close is enabled once all n have finished.
    /// </summary>
    public partial class UploadFrm : Form
    {
        int count, done;

        public UploadFrm(int n)
        {
            InitializeComponent();
            count = n;
            btnClose.Enabled = n == 0;
            // The handle exists from here on, so the worker threads can Invoke before ShowDialog.
            CreateHandle();
        }

        public void addRow(FirmwareReport r)
        {
            dgvReport.Rows[dgvReport.Rows.Add(r.Router, r.Group, r.IPAddress, r.Firmware, "", "Waiting")].Tag = r.RouterId;
        }

        DataGridViewRow row(int routerId)
        {
            foreach (DataGridViewRow r in dgvReport.Rows)
                if ((int)r.Tag == routerId) return r;
            return null;
        }

        /// <summary>A byte count goes to the Progress column, a status-only update to Status.</summary>
        public void progress(int routerId, UpdateProgressEventArgs e)
        {
            Invoke((MethodInvoker)delegate
            {
                if (e.Status != null) row(routerId).Cells["Status"].Value = e.Status;
                else if (e.MaxValue > 0) row(routerId).Cells["Progress"].Value = (100L * e.Value / e.MaxValue) + " %";
            });
        }

        public void finished(int routerId, string result)
        {
            Invoke((MethodInvoker)delegate
            {
                row(routerId).Cells["Status"].Value = result;
                btnClose.Enabled = ++done >= count;
            });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
