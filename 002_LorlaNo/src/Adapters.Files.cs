/*
 * Adapters for stored files and their links to units: files are inserted, searched together with
 * their type's name, listed by type when a unit does not have them yet, and have their names and
 * versions saved from an edited table; the link adapter records that a unit has a file.
 */
using System.Data;

namespace LorlaNo.ruterDataSetTableAdapters
{
    public partial class fajlTableAdapter
    {
        public int Insert(long idTipaFajla, string nazivFajla, string verzija, byte[] sadrzaj_fajla)
        {
            return Exec("INSERT INTO fajl (idTipaFajla, nazivFajla, verzija, sadrzaj_fajla) VALUES (@p0, @p1, @p2, @p3)", idTipaFajla, nazivFajla, verzija, sadrzaj_fajla);
        }

        /// <summary>The files whose name or version contains the text, with their type's name.</summary>
        public void FillBySearch(ruterDataSet.fajlDataTable t, string text)
        {
            // The text is wrapped in %, so an empty text matches every file whose name or version
            // is not null.
            FillTable(t, "SELECT f.*, t.NazivTipa FROM fajl f JOIN tip_fajla t ON t.idTipaFajla = f.idTipaFajla WHERE f.nazivFajla LIKE @p0 OR f.verzija LIKE @p0", "%" + text + "%");
        }

        /// <summary>The files of the type not yet given to the unit.</summary>
        public void FillNotOnRouter(ruterDataSet.fajlDataTable t, long idTipaFajla, long idRutera)
        {
            // The NOT IN subquery leaves out the files already linked to this unit.
            FillTable(t, "SELECT * FROM fajl WHERE idTipaFajla = @p0 AND idFajla NOT IN (SELECT idFajla FROM ruter_fajl WHERE idRutera = @p1)", idTipaFajla, idRutera);
        }

        /// <summary>Writes the name and version of the changed rows.</summary>
        public int Update(ruterDataSet.fajlDataTable t)
        {
            int n = 0;
            // Only rows in the Modified state are written; added and deleted rows are skipped.
            foreach (DataRow r in t.Select(null, null, DataViewRowState.ModifiedCurrent))
                n += Exec("UPDATE fajl SET nazivFajla = @p0, verzija = @p1 WHERE idFajla = @p2", r["nazivFajla"], r["verzija"], r["idFajla"]);
            // After this, every row counts as unchanged, so calling Update again writes nothing.
            t.AcceptChanges();
            return n;
        }
    }

    public partial class ruter_fajlTableAdapter
    {
        public int Insert(long idRutera, long idFajla) { return Exec("INSERT INTO ruter_fajl (idRutera, idFajla) VALUES (@p0, @p1)", idRutera, idFajla); }
    }
}
