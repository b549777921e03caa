using System.Data.SQLite;

namespace LorlaNo.ruterDataSetTableAdapters
{
    public partial class komandaTableAdapter
    {
        public int Insert(string nazivKomande, string tekstKomande) { return Exec("INSERT INTO komanda (nazivKomande, tekstKomande) VALUES (@p0, @p1)", nazivKomande, tekstKomande); }
        /// <summary>The operations whose name or command text holds the given text.</summary>
        public void FillBySearch(ruterDataSet.komandaDataTable t, string text) { FillTable(t, "SELECT * FROM komanda WHERE nazivKomande LIKE @p0 OR tekstKomande LIKE @p0", "%" + text + "%"); }

        /// <summary>Writes the edited rows back.</summary>
        public int Update(ruterDataSet.komandaDataTable t)
        {
            using (SQLiteDataAdapter a = new SQLiteDataAdapter("SELECT * FROM komanda", Connection))
            using (new SQLiteCommandBuilder(a))
                return a.Update(t);
        }
    }

    public partial class ruter_komandaTableAdapter
    {
        /// <summary>Assigns an operation to a unit; assigning it again replaces its extra options.</summary>
        public int Insert(long idRutera, long idKomande, string extraOptions) { return Exec("INSERT OR REPLACE INTO ruter_komanda VALUES (@p0, @p1, @p2)", idRutera, idKomande, extraOptions); }
        /// <summary>Assigns an operation to every unit of a group.</summary>
        public int InsertByGroup(long idGrupe, long idKomande, string extraOptions) { return Exec("INSERT OR REPLACE INTO ruter_komanda SELECT idRutera, @p1, @p2 FROM ruter WHERE idGrupe = @p0", idGrupe, idKomande, extraOptions); }
    }
}
