using System.Data;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// A group's figures: the unit totals MainForm counted, and what the database holds for the
    /// checks of the group and its sub-groups (their number, how many failed last, and the tests
    /// run and passed).
    /// </summary>
    internal partial class StatisticsGroup : Form
    {
        public StatisticsGroup(TreeNode node, int devices, int downDevices)
        {
            InitializeComponent();
            GroupNode group = (GroupNode)node.Tag;
            Text = "Statistics: " + group.nazivGrupe;
            DataRow r = new ruterDataSetTableAdapters.grupa_monitoringTableAdapter().GetCheckStats(group.idGrupe);
            long total = System.Convert.ToInt64(r["total"]), success = System.Convert.ToInt64(r["success"]);
            Add("Units", devices);
            Add("Units down", downDevices);
            Add("Checks", r["checks"]);
            Add("Checks failing", r["failed"]);
            Add("Tests run", total);
            Add("Tests passed", success);
            Add("Availability", total == 0 ? "-" : (100.0 * success / total).ToString("0.00") + " %");
        }

        void Add(string name, object value)
        {
            lvStats.Items.Add(new ListViewItem(new[] { name, value.ToString() }));
        }
    }
}
