using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Adds a group under the group idParent (-1: a top-level group) and shows it in the tree with
    /// the group context menu; like the tree's other group nodes, its Name holds its id.
    /// </summary>
    internal partial class AddGroup : Form
    {
        readonly int idParent;
        readonly TreeView tree;
        readonly ContextMenuStrip menu;

        public AddGroup(int idParent, TreeView tree, ContextMenuStrip menu)
        {
            InitializeComponent();
            this.idParent = idParent;
            this.tree = tree;
            this.menu = menu;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            GroupNode gr = new GroupNode { idParent = idParent, nazivGrupe = txtName.Text, opisGrupe = txtDescription.Text };
            gr.idGrupe = (int)new ruterDataSetTableAdapters.grupa_monitoringTableAdapter().InsertGroup(idParent, gr.nazivGrupe, gr.opisGrupe);
            TreeNode node = new TreeNode(gr.nazivGrupe) { Name = gr.idGrupe.ToString(), ToolTipText = gr.opisGrupe, Tag = gr,
                ImageIndex = 0, SelectedImageIndex = 0, ContextMenuStrip = menu };
            (idParent == -1 ? tree.Nodes : tree.Nodes.Find(idParent.ToString(), true)[0].Nodes).Add(node);
            DialogResult = DialogResult.OK;
        }
    }
}
