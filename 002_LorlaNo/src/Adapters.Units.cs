using System.Data;

namespace LorlaNo.ruterDataSetTableAdapters
{
    // Units: new (frmNewUnit, ScanNetworkForRouters), search and edit (AdvancedSearch).
    public partial class ruterTableAdapter
    {
        /// <summary>Stores a unit in its group and gives its new id.</summary>
        public long InsertUnit(string ipAdresa, string username, string password, string naziv_rutera, long idGrupe)
        {
            return (long)Scalar("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, @p1, @p2, @p3, @p4); SELECT last_insert_rowid()",
                ipAdresa, username, password, naziv_rutera, idGrupe);
        }

        public void FillById(ruterDataSet.ruterDataTable t, long idRutera) { FillTable(t, "SELECT * FROM ruter WHERE idRutera = @p0", idRutera); }

        /// <summary>The units whose name or address contains the text.</summary>
        public void FillBySearch(ruterDataSet.ruterDataTable t, string text)
        {
            FillTable(t, "SELECT * FROM ruter WHERE naziv_rutera LIKE @p0 OR ipAdresa LIKE @p0", "%" + text + "%");
        }

        /// <summary>Saves address, login and name of the Modified rows.</summary>
        public void UpdateUnits(ruterDataSet.ruterDataTable t)
        {
            foreach (DataRow r in t.Select(null, null, DataViewRowState.ModifiedCurrent))
                Exec("UPDATE ruter SET ipAdresa = @p0, username = @p1, password = @p2, naziv_rutera = @p3 WHERE idRutera = @p4",
                    r["ipAdresa"], r["username"], r["password"], r["naziv_rutera"], r["idRutera"]);
            t.AcceptChanges();
        }
    }
}
