using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Sends the enquiry broadcast, lists the routers that answer, and adds the ticked ones to the
    /// group, under the group's node, with the login given on the form. Broadcast calls back from
    /// the scan thread.
    /// </summary>
    internal partial class ScanNetworkForRouters : Form
    {
        /// <summary>
        /// Routers found by the last scan, keyed by serial number (Broadcast fills it).
        /// </summary>
        public Hashtable sviRuteri;
        private MainForm mf;
        private GroupNode group;
        private TreeNode node;

        public ScanNetworkForRouters(MainForm mf, GroupNode group, TreeNode node)
        {
            InitializeComponent();
            this.mf = mf;
            this.group = group;
            this.node = node;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            btnScan.Enabled = btnAdd.Enabled = false;
            Broadcast b = new Broadcast(this);
            // The enquiry is the info opcode 4,4 without a login; routers answer with 0x84,4.
            b.sendBroadcast(null, 4, 4);
            new Thread(b.waitQueryResponse) { IsBackground = true }.Start();
        }

        public void setProgrressBarMarque()
        {
            if (InvokeRequired) { Invoke(new MethodInvoker(setProgrressBarMarque)); return; }
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
        }

        /// <summary>
        /// True while waiting (text is the idle seconds), false once the wait ran out.
        /// </summary>
        public void setLabelText(string text, bool b)
        {
            if (InvokeRequired) { Invoke(new Action<string, bool>(setLabelText), text, b); return; }
            lblStatus.Text = b ? "Waiting for answers... " + text + " s" : "Scan finished.";
        }

        public void onEnquiryFinished(DataTable table)
        {
            if (InvokeRequired) { Invoke(new Action<DataTable>(onEnquiryFinished), table); return; }
            progressBar1.Visible = false;
            dgvRouters.DataSource = table;
            lblStatus.Text = table.Rows.Count + " router(s) found.";
            btnScan.Enabled = btnAdd.Enabled = true;
        }

        /// <summary>
        /// The form stays open while a scan runs, as the scan thread reports to it.
        /// </summary>
        private void ScanNetworkForRouters_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !btnScan.Enabled;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataTable table = (DataTable)dgvRouters.DataSource;
            dgvRouters.EndEdit();
            BindingContext[table].EndCurrentEdit();
            foreach (DataRow row in table.Select("[Add router to group] = true"))
            {
                frmNewUnit.addUnit(mf, group, node, row["Router name"].ToString(), row["Router Address"].ToString(), txtUsername.Text, txtPassword.Text);
                row.Delete();
            }
        }
    }
}
