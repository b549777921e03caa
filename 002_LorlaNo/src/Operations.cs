using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// A new operation: a named command text that can then be assigned to units and run on them.
    /// </summary>
    internal partial class Operations : Form
    {
        private MainForm mf;

        public Operations(MainForm mf)
        {
            InitializeComponent();
            this.mf = mf;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            new komandaTableAdapter().Insert(txtName.Text, txtCommand.Text);
            mf.refreshOperationsTable();
            Close();
        }
    }
}
