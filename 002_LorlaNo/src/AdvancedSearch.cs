using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Finds units by name or address and edits them in the grid; OK saves the changes and
    /// returns OK, so MainForm rebuilds the tree. Given unit ids, it opens with just those units.
    /// </summary>
    internal partial class AdvancedSearch : Form
    {
        private ruterTableAdapter adapter = new ruterTableAdapter();
        private ruterDataSet.ruterDataTable units = new ruterDataSet.ruterDataTable();

        public AdvancedSearch(MainForm mf)
        {
            InitializeComponent();
            unitsBindingSource.DataSource = units;
            // The group is changed by dragging the unit in the tree.
            units.Columns["idRutera"].ReadOnly = units.Columns["idGrupe"].ReadOnly = true;
        }

        public AdvancedSearch(MainForm mf, int[] ids) : this(mf)
        {
            adapter.ClearBeforeFill = false;
            foreach (int id in ids)
                adapter.FillById(units, id);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            adapter.ClearBeforeFill = true;
            adapter.FillBySearch(units, txtSearch.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgvUnits.EndEdit();
            unitsBindingSource.EndEdit();
            adapter.UpdateUnits(units);
            DialogResult = DialogResult.OK;
        }
    }
}
