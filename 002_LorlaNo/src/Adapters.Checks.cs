/*
 * Stores the four kinds of check (ping, ARP, SNMP, signal) through one shared insert-or-update,
 * links a check to its group and unit, and reads a check's stats and state-change rows. Each check
 * adapter hands CheckRow its own Exec and Scalar, its table name, and a comma-separated column
 * list. The order of that list must match the order of the values passed, because CheckRow numbers
 * the parameters @p0, @p1 and so on in that order.
 */
using System;
using System.Linq;

namespace LorlaNo.ruterDataSetTableAdapters
{
    /// <summary>The insert-or-update the four check adapters share.</summary>
    static class CheckRow
    {
        /// <summary>
        /// Inserts a check row of the unit idRutera when idAkcije is 0 (the database assigns the
        /// id), else updates the columns of that check; returns the check's id.
        /// </summary>
        public static long Save(Func<string, object[], int> exec, Func<string, object[], object> scalar, string table, string columns,
            long idAkcije, long idRutera, params object[] values)
        {
            // The column count c.Length is also the index of the id parameter appended next, so
            // values must hold exactly one value per column.
            string[] c = columns.Split(',');
            // Exactly one id goes last: the check's own id for an update, used in the WHERE
            // clause, or the unit's id for an insert, filling the idRutera column. For example,
            // arp with values 60000 and 1 gives p = [60000, 1, 5] when inserting for unit 5, and
            // [60000, 1, 7] when updating check 7.
            object[] p = values.Concat(new object[] { idAkcije == 0 ? idRutera : idAkcije }).ToArray();
            if (idAkcije != 0)
            {
                // For the update above, this builds UPDATE arp SET periodProvere = @p0,enabled =
                // @p1 WHERE idAkcije = @p2. idRutera is not used here, so an update never moves a
                // check to another unit.
                exec(string.Format("UPDATE {0} SET {1} WHERE idAkcije = @p{2}", table, string.Join(",", c.Select((x, i) => x + " = @p" + i)), c.Length), p);
                return idAkcije;
            }
            // The placeholders run over all of p, so the insert above becomes INSERT INTO arp
            // (periodProvere,enabled, idRutera) VALUES (@p0,@p1,@p2). last_insert_rowid in the
            // same command then gives the new check's id.
            return (long)scalar(string.Format("INSERT INTO {0} ({1}, idRutera) VALUES ({2}); SELECT last_insert_rowid()", table, columns,
                string.Join(",", p.Select((x, i) => "@p" + i))), p);
        }
    }

    public partial class pingTableAdapter
    {
        public long Save(long idAkcije, long idRutera, long brojPaketa, long velicinaPaketa, long timeout, long uslov_responseTime, long periodProvere, long enabled)
        {
            // The arguments after idRutera follow the order of the column string; reordering one
            // without the other stores values in the wrong columns.
            return CheckRow.Save(Exec, Scalar, "ping", "brojPaketa,velicinaPaketa,timeout,uslov_responseTime,periodProvere,enabled", idAkcije, idRutera,
                brojPaketa, velicinaPaketa, timeout, uslov_responseTime, periodProvere, enabled);
        }
    }

    public partial class arpTableAdapter
    {
        public long Save(long idAkcije, long idRutera, long periodProvere, long enabled)
        {
            return CheckRow.Save(Exec, Scalar, "arp", "periodProvere,enabled", idAkcije, idRutera, periodProvere, enabled);
        }
    }

    public partial class snmpTableAdapter
    {
        public long Save(long idAkcije, long idRutera, string commString, string ojd, string tipRezultata, long timeout, long brojPokusaja,
            string uslovZaProlaz, long vrednostZaProlaz, long periodProvere, long enabled, long port, string poredjenje)
        {
            return CheckRow.Save(Exec, Scalar, "snmp", "commString,ojd,tipRezultata,timeout,brojPokusaja,uslovZaProlaz,vrednostZaProlaz,periodProvere,enabled,port,poredjenje",
                idAkcije, idRutera, commString, ojd, tipRezultata, timeout, brojPokusaja, uslovZaProlaz, vrednostZaProlaz, periodProvere, enabled, port, poredjenje);
        }
    }

    public partial class signalTableAdapter
    {
        public long Save(long idAkcije, long idRutera, long timeout, long minimum, long periodProvere, long enabled)
        {
            return CheckRow.Save(Exec, Scalar, "signal", "timeout,minimum,periodProvere,enabled", idAkcije, idRutera, timeout, minimum, periodProvere, enabled);
        }
    }

    public partial class grupa_monitoring_ruterTableAdapter
    {
        /// <summary>Links a check to its group and unit; the schema's trigger adds its last_info and stats rows.</summary>
        public int Insert(long idGrupe, long idRutera, long idTipaAkcije, long idAkcije)
        {
            // AddCheck calls this for each unit with the id that CheckRow.Save returned for that
            // unit's new check.
            return Exec("INSERT INTO grupa_monitoring_ruter (idGrupe, idRutera, idTipaAkcije, idAkcije) VALUES (@p0, @p1, @p2, @p3)", idGrupe, idRutera, idTipaAkcije, idAkcije);
        }
    }

    public partial class statsTableAdapter : AdapterBase
    {
        public int FillByCheck(ruterDataSet.statsDataTable t, long idRutera, long idTipaAkcije, long idAkcije)
        {
            FillTable(t, "SELECT * FROM stats WHERE idRutera = @p0 AND idTipaAkcije = @p1 AND idAkcije = @p2", idRutera, idTipaAkcije, idAkcije);
            // The result is the row count of t once the rows have been filled.
            return t.Rows.Count;
        }
    }

    public partial class state_changedTableAdapter : AdapterBase
    {
        public int FillByCheck(ruterDataSet.state_changedDataTable t, long idRutera, long idTipaAkcije, long idAkcije)
        {
            // Rows come with the highest idStateChanged first, so row 0 holds the largest id.
            FillTable(t, "SELECT * FROM state_changed WHERE idRutera = @p0 AND idTipaAkcije = @p1 AND idAkcije = @p2 ORDER BY idStateChanged DESC", idRutera, idTipaAkcije, idAkcije);
            return t.Rows.Count;
        }
    }
}
