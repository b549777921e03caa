/*
 * Shows a group's current name and description for editing; on OK it passes MainForm.renameGroup a
 * new GroupNode that keeps the group's ids but carries the edited texts, together with the tree
 * node to update.
 */
using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Edits a group's name and description; MainForm.renameGroup saves them and updates the node.
    /// </summary>
    internal partial class RenameGroup : Form
    {
        readonly GroupNode group;
        readonly MainForm mf;
        readonly TreeNode node;

        public RenameGroup(GroupNode group, MainForm mf, TreeNode node)
        {
            InitializeComponent();
            this.group = group;
            this.mf = mf;
            this.node = node;
            txtName.Text = group.nazivGrupe;
            txtDescription.Text = group.opisGrupe;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The group passed in is left untouched; only the copy holds the edits.
            mf.renameGroup(new GroupNode { idGrupe = group.idGrupe, idParent = group.idParent, nazivGrupe = txtName.Text, opisGrupe = txtDescription.Text }, node);
            // Setting DialogResult ends the dialog when it is shown modally.
            DialogResult = DialogResult.OK;
        }
    }
}
