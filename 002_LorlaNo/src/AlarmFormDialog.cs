using System;
using System.Data;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Adds alarms of a kind (1 e-mail, 2 SMS, 3 balloon, 4 event log) for the checks ticked in a
    /// copy of the main tree, where each unit lists its checks: one alarm of the entered details per
    /// unit, linked to that unit's ticked checks, as the refresh names the unit that holds an alarm.
    /// </summary>
    public partial class AlarmFormDialog : Form
    {
        private static readonly string[] checkNames = { "", "PING", "ARP", "SNMP", "signal" };
        private grupa_monitoring_ruterTableAdapter checksAdapter = new grupa_monitoring_ruterTableAdapter();

        public AlarmFormDialog(TreeView tree, int alarmType)
        {
            InitializeComponent();
            details.Kind = alarmType;
            copyNodes(tree.Nodes, tvUnits.Nodes);
            tvUnits.ExpandAll();
        }

        private void copyNodes(TreeNodeCollection from, TreeNodeCollection to)
        {
            foreach (TreeNode node in from)
            {
                TreeNode copy = to.Add(node.Text);
                HostNode host = node.Tag as HostNode;
                if (host != null)
                    foreach (DataRow r in checksAdapter.GetDataByIdGrupeRutera(host.idGroup, host.idRutera).Rows)
                        copy.Nodes.Add(checkNames[(long)r["idTipaAkcije"]] + " " + r["idAkcije"]).Tag = r;
                copyNodes(node.Nodes, copy.Nodes);
            }
        }

        /// <summary>
        /// Ticking a group or a unit ticks everything below it.
        /// </summary>
        private void tvUnits_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
                child.Checked = e.Node.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            linkChecked(tvUnits.Nodes);
            DialogResult = DialogResult.OK;
        }

        private void linkChecked(TreeNodeCollection nodes)
        {
            long idAlarma = 0;   // a unit's checks are siblings: the first ticked one stores the unit's alarm
            foreach (TreeNode node in nodes)
            {
                DataRow r = node.Tag as DataRow;
                if (node.Checked && r != null)
                {
                    if (idAlarma == 0) idAlarma = details.Save(0);
                    new alarm_akcijaTableAdapter().Insert((long)r["idTipaAkcije"], (long)r["idAkcije"], details.Kind, idAlarma);
                }
                linkChecked(node.Nodes);
            }
        }
    }
}
