using System.Data;

namespace LorlaNo.ruterDataSetTableAdapters
{
    public partial class grupa_monitoringTableAdapter
    {
        /// <summary>Adds a group (idParnet -1: top level) and gives its new id.</summary>
        public long InsertGroup(long idParnet, string nazivGrupe, string opisGrupe)
        {
            return (long)Scalar("INSERT INTO grupa_monitoring (idParnet, nazivGrupe, opisGrupe) VALUES (@p0, @p1, @p2); SELECT last_insert_rowid()",
                idParnet, nazivGrupe, opisGrupe);
        }

        /// <summary>
        /// One row for the checks linked to the group and its sub-groups at every depth: checks,
        /// failed (last result 0), total and success (the tests counted in stats).
        /// </summary>
        public DataRow GetCheckStats(long idGrupe)
        {
            DataTable t = new DataTable();
            FillTable(t, "WITH RECURSIVE g(id) AS (SELECT @p0 UNION SELECT m.idGrupe FROM grupa_monitoring m JOIN g ON m.idParnet = g.id) " +
                "SELECT count(*) AS checks, ifnull(sum(li.rezultatTesta = 0), 0) AS failed, ifnull(sum(s.total), 0) AS total, " +
                "ifnull(sum(s.success_count), 0) AS success FROM grupa_monitoring_ruter l " +
                "LEFT JOIN last_info li ON li.idTipaAkcije = l.idTipaAkcije AND li.idAkcije = l.idAkcije " +
                "LEFT JOIN stats s ON s.idTipaAkcije = l.idTipaAkcije AND s.idAkcije = l.idAkcije " +
                "WHERE l.idGrupe IN (SELECT id FROM g)", idGrupe);
            return t.Rows[0];
        }
    }
}
