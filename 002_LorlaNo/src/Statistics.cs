using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// The counters of one check (stats: total and successful results, success rate) and its state
    /// history (state_changed, newest first).
    /// </summary>
    internal partial class Statistics : Form
    {
        public Statistics(int idGroup, int idRutera, int idTipaAkcije, int idAkcije)
        {
            InitializeComponent();
            ruterDataSet.statsDataTable stats = new ruterDataSet.statsDataTable();
            new statsTableAdapter().FillByCheck(stats, idRutera, idTipaAkcije, idAkcije);
            new state_changedTableAdapter().FillByCheck(history, idRutera, idTipaAkcije, idAkcije);
            long total = 0, success = 0;
            if (stats.Rows.Count > 0)
            {
                total = (long)stats.Rows[0]["total"];
                success = (long)stats.Rows[0]["success_count"];
            }
            lblTotal.Text = total.ToString();
            lblSuccess.Text = success.ToString();
            lblFailed.Text = (total - success).ToString();
            // With no results yet there is no rate.
            lblRate.Text = total == 0 ? "-" : (100.0 * success / total).ToString("0.0") + " %";
        }
    }
}
