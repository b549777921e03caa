using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Adds a check to the selected unit, or to every unit of the selected group and its
    /// subgroups, or edits one check (the row of the table MainForm.EditCheck passes). The pages
    /// are in the order of Type_checks (0 ping, 1 SNMP, 2 ARP, 3 signal level); each page's Tag is
    /// its idTipaAkcije and each field's Tag its column.
    /// </summary>
    internal partial class AddCheck : Form
    {
        private readonly TreeNode node;
        private readonly DataRow row;
        private readonly MainForm mainForm;

        public AddCheck(TreeNode node, int checkType, MainForm mainForm)
        {
            InitializeComponent();
            this.node = node;
            this.mainForm = mainForm;
            lblTarget.Text = node.Text;
            tabChecks.SelectedIndex = checkType;
        }

        public AddCheck(string deviceName, string address, DataTable dt, int idTipaAkcije, MainForm mainForm)
        {
            InitializeComponent();
            this.mainForm = mainForm;
            lblTarget.Text = deviceName + " (" + address + ")";
            row = dt.Rows[0];
            // Only the page of the check's own type stays.
            TabPage page = new[] { null, tabPing, tabArp, tabSnmp, tabSignal }[idTipaAkcije];
            tabChecks.TabPages.Clear();
            tabChecks.TabPages.Add(page);
            foreach (Control c in page.Controls)
                if (c.Tag != null)
                    c.Text = row[(string)c.Tag].ToString();
            chkEnabled.Checked = (long)row["enabled"] == 1;
        }

        private static IEnumerable<HostNode> units(TreeNode n)
        {
            if (n.Tag is HostNode)
                yield return (HostNode)n.Tag;
            foreach (TreeNode child in n.Nodes)
                foreach (HostNode h in units(child))
                    yield return h;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (row != null)
                    save((long)row["idAkcije"], 0);
                else
                    foreach (HostNode h in units(node))
                        new grupa_monitoring_ruterTableAdapter().Insert(h.idGroup, h.idRutera, (long)tabChecks.SelectedTab.Tag, save(0, h.idRutera));
            }
            catch (FormatException)
            {
                MessageBox.Show("Please enter whole numbers.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The tree is rebuilt (which restarts a running service) and the grid refilled.
            mainForm.reflectDataChanges(DialogResult.OK);
            mainForm.refreshRuterDataSet();
            DialogResult = DialogResult.OK;
            Close();
        }

        private static long n(TextBox t)
        {
            return long.Parse(t.Text);
        }

        /// <summary>Inserts the check of the shown page (idAkcije 0) or updates it; returns its id.</summary>
        private long save(long idAkcije, long idRutera)
        {
            long on = chkEnabled.Checked ? 1 : 0;
            switch ((long)tabChecks.SelectedTab.Tag)
            {
                case 1:
                    return new pingTableAdapter().Save(idAkcije, idRutera, n(txtPackets), n(txtSize), n(txtPingTimeout), n(txtResponse), n(txtPingPeriod), on);
                case 2:
                    return new arpTableAdapter().Save(idAkcije, idRutera, n(txtArpPeriod), on);
                case 3:
                    return new snmpTableAdapter().Save(idAkcije, idRutera, txtCommunity.Text, txtOid.Text, cmbResultType.Text, n(txtSnmpTimeout), n(txtAttempts),
                        cmbCondition.Text, n(txtValue), n(txtSnmpPeriod), on, n(txtPort), txtCompare.Text);
                default:
                    return new signalTableAdapter().Save(idAkcije, idRutera, n(txtSignalTimeout), n(txtMinimum), n(txtSignalPeriod), on);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
