using System;
using System.Threading;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Registers new units in a group: each Save stores one unit and adds it under the group's
    /// node; the status text goes away 3 s later, so several units can be entered in a row.
    /// </summary>
    internal partial class frmNewUnit : Form
    {
        private MainForm mf;
        private GroupNode group;
        private TreeNode node;

        public frmNewUnit(MainForm mf, GroupNode group, TreeNode node)
        {
            InitializeComponent();
            this.mf = mf;
            this.group = group;
            this.node = node;
            // Throws with no group, which the menu handler reports as a missing group.
            lblGroup.Text = group.nazivGrupe;
        }

        /// <summary>
        /// Stores the unit in the group and adds its node under the group's node.
        /// </summary>
        internal static void addUnit(MainForm mf, GroupNode group, TreeNode node, string name, string ip, string user, string pass)
        {
            long id = new ruterDataSetTableAdapters.ruterTableAdapter().InsertUnit(ip, user, pass, name, group.idGrupe);
            HostNode hn = new HostNode();
            hn.hostCaption = name;
            hn.ipAddress = ip;
            hn.idGroup = group.idGrupe;
            hn.idRutera = (int)id;
            TreeNode child = new TreeNode(name, 1, 1);
            child.Tag = hn;
            child.ContextMenuStrip = mf.unitContextMenu;
            node.Nodes.Add(child);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            addUnit(mf, group, node, txtName.Text, txtIpAddress.Text, txtUsername.Text, txtPassword.Text);
            toolStripStatusLabel1.Text = "Unit " + txtName.Text + " saved.";
            txtName.Text = txtIpAddress.Text = "";
            new Thread(new GuiThreads(this).clearToolStripLabel) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Called by GuiThreads from its worker thread; a dialog closed since Save has nothing to clear.
        /// </summary>
        public void clearToolstripLabel()
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated) Invoke(new MethodInvoker(clearToolstripLabel));
                return;
            }
            toolStripStatusLabel1.Text = "";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
