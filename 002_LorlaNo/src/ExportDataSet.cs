using System;
using System.Data;
using System.Linq;

namespace LorlaNo
{
    /// <summary>
    /// A group with its sub-groups, their units, the units' checks and the group links, as the
    /// export writes it to XML and the import reads it back. Tables and columns carry the database's
    /// names; checks is a readable list of each group's checks that the import leaves out.
    /// </summary>
    public partial class ExportDataSet : DataSet
    {
        public grupa_monitoringDataTable grupa_monitoring { get; } = new grupa_monitoringDataTable();
        public ruterDataTable ruter { get; } = new ruterDataTable();
        public checksDataTable checks { get; } = new checksDataTable();
        public pingDataTable ping { get; } = new pingDataTable();
        public arpDataTable arp { get; } = new arpDataTable();
        public snmpDataTable snmp { get; } = new snmpDataTable();
        public signalDataTable signal { get; } = new signalDataTable();
        public grupa_monitoring_ruterDataTable grupa_monitoring_ruter { get; } = new grupa_monitoring_ruterDataTable();

        public ExportDataSet()
        {
            DataSetName = "ExportDataSet";
            Tables.AddRange(new DataTable[] { grupa_monitoring, ruter, checks, ping, arp, snmp, signal, grupa_monitoring_ruter });
            // A group's idParnet names its parent in the set; the exported root's is null.
            grupa_monitoring.Constraints.Add(new ForeignKeyConstraint("FK_grupa_monitoring_0",
                grupa_monitoring.Columns["idGrupe"], grupa_monitoring.Columns["idParnet"]));
        }

        public class grupa_monitoringDataTable : TypedTable<grupa_monitoringRow>
        {
            public grupa_monitoringDataTable() : base("grupa_monitoring", "idGrupe# idParnet# nazivGrupe opisGrupe") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder rb) => new grupa_monitoringRow(rb);
        }
        public class ruterDataTable : TypedTable<ruterRow>
        {
            public ruterDataTable() : base("ruter", "idRutera# ipAdresa username password naziv_rutera idGrupe#") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder rb) => new ruterRow(rb);
        }
        public class checksDataTable : TypedTable<DataRow>
        {
            public checksDataTable() : base("checks", "idGrupe# idRutera# naziv_rutera idTipaAkcije# nazivAkcije idAkcije#") { }
        }
        public class pingDataTable : TypedTable<DataRow>
        {
            public pingDataTable() : base("ping", "idAkcije# idTipaAkcije# idRutera# brojPaketa# velicinaPaketa# timeout# uslov_responseTime# periodProvere# enabled#") { }
        }
        public class arpDataTable : TypedTable<DataRow>
        {
            public arpDataTable() : base("arp", "idAkcije# idTipaAkcije# idRutera# periodProvere# enabled#") { }
        }
        public class snmpDataTable : TypedTable<DataRow>
        {
            public snmpDataTable() : base("snmp", "idAkcije# idTipaAkcije# idRutera# commString ojd tipRezultata timeout# brojPokusaja# uslovZaProlaz vrednostZaProlaz# periodProvere# enabled# port# poredjenje") { }
        }
        public class signalDataTable : TypedTable<DataRow>
        {
            public signalDataTable() : base("signal", "idAkcije# idTipaAkcije# idRutera# timeout# minimum# periodProvere# enabled#") { }
        }
        public class grupa_monitoring_ruterDataTable : TypedTable<DataRow>
        {
            public grupa_monitoring_ruterDataTable() : base("grupa_monitoring_ruter", "idGrupe# idRutera# idTipaAkcije# idAkcije#") { }
        }

        public class grupa_monitoringRow : DataRow
        {
            internal grupa_monitoringRow(DataRowBuilder rb) : base(rb) { }
            public long idGrupe => (long)this["idGrupe"];
            public void SetidParnetNull() { this["idParnet"] = DBNull.Value; }
        }
        public class ruterRow : DataRow
        {
            internal ruterRow(DataRowBuilder rb) : base(rb) { }
            public long idRutera => (long)this["idRutera"];
        }
    }
}

namespace LorlaNo.ExportDataSetTableAdapters
{
    using LorlaNo.ruterDataSetTableAdapters;

    /// <summary>
    /// Fills by the column a query names, and inserts a table of the set with new ids.
    /// </summary>
    public abstract class ExportAdapter : AdapterBase
    {
        protected int Fill(DataTable t, string column, long id)
        {
            FillTable(t, string.Format("SELECT * FROM {0} WHERE {1} = @p0", t.TableName, column), id);
            return t.Rows.Count;
        }

        /// <summary>
        /// Inserts every row of t without its key (the first column), so the database gives it a new
        /// id, and writes that id into the columns that point at the row. A check's id goes only
        /// into links of its own check type. All ids first turn negative (below -1, the top-level
        /// mark), so no new id meets an old one still waiting for its turn.
        /// </summary>
        protected int InsertRekeyed(DataTable t, params DataColumn[] refs)
        {
            DataColumn[] cols = t.Columns.Cast<DataColumn>().Skip(1).ToArray();
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT last_insert_rowid()", t.TableName,
                string.Join(", ", cols.Select(c => c.ColumnName)), string.Join(", ", cols.Select((c, i) => "@p" + i)));
            foreach (DataRow r in t.Rows)
                Rekey(r, -2 - (long)r[0], refs);
            foreach (DataRow r in t.Rows)
                Rekey(r, (long)Scalar(sql, cols.Select(c => r[c]).ToArray()), refs);
            return t.Rows.Count;
        }

        static void Rekey(DataRow r, long id, DataColumn[] refs)
        {
            object old = r[0];
            r[0] = id;
            bool typed = r.Table.Columns.Contains("idTipaAkcije");
            foreach (DataColumn c in refs)
                foreach (DataRow child in c.Table.Rows)
                    if (child[c].Equals(old) && (!typed || child["idTipaAkcije"].Equals(r["idTipaAkcije"])))
                        child[c] = id;
        }
    }

    public partial class grupa_monitoringTableAdapter : ExportAdapter
    {
        public int FillByIdGrupe(ExportDataSet.grupa_monitoringDataTable t, long idGrupe) => Fill(t, "idGrupe", idGrupe);
        public int FillByParent(ExportDataSet.grupa_monitoringDataTable t, long idParnet) => Fill(t, "idParnet", idParnet);

        /// <summary>Parents come before their children in the set; the root becomes a top-level group (-1).</summary>
        public int Insert(ExportDataSet ds)
        {
            ds.EnforceConstraints = false;
            foreach (ExportDataSet.grupa_monitoringRow r in ds.grupa_monitoring.Rows)
                if (r.IsNull("idParnet")) r["idParnet"] = -1L;
            return InsertRekeyed(ds.grupa_monitoring, ds.grupa_monitoring.Columns["idParnet"],
                ds.ruter.Columns["idGrupe"], ds.grupa_monitoring_ruter.Columns["idGrupe"]);
        }
    }

    public partial class ruterTableAdapter : ExportAdapter
    {
        public int FillByIdGrupe(ExportDataSet.ruterDataTable t, long idGrupe) => Fill(t, "idGrupe", idGrupe);
        public int Insert(ExportDataSet ds) => InsertRekeyed(ds.ruter, ds.ping.Columns["idRutera"], ds.arp.Columns["idRutera"],
            ds.snmp.Columns["idRutera"], ds.signal.Columns["idRutera"], ds.grupa_monitoring_ruter.Columns["idRutera"]);
    }

    public partial class checksTableAdapter : ExportAdapter
    {
        /// <summary>The group's checks with their unit's and type's names.</summary>
        public int FillByGroup(ExportDataSet.checksDataTable t, long idGrupe)
        {
            FillTable(t, "SELECT g.idGrupe, g.idRutera, r.naziv_rutera, g.idTipaAkcije, t.nazivAkcije, g.idAkcije " +
                "FROM grupa_monitoring_ruter g JOIN ruter r ON r.idRutera = g.idRutera " +
                "JOIN tipAkcije t ON t.idTipaAkcije = g.idTipaAkcije WHERE g.idGrupe = @p0", idGrupe);
            return t.Rows.Count;
        }
    }

    public partial class pingTableAdapter : ExportAdapter
    {
        public int FillByIdRutera(ExportDataSet.pingDataTable t, long idRutera) => Fill(t, "idRutera", idRutera);
        public int Insert(ExportDataSet ds) => InsertRekeyed(ds.ping, ds.grupa_monitoring_ruter.Columns["idAkcije"]);
    }

    public partial class arpTableAdapter : ExportAdapter
    {
        public int FillByIdRutera(ExportDataSet.arpDataTable t, long idRutera) => Fill(t, "idRutera", idRutera);
        public int Insert(ExportDataSet ds) => InsertRekeyed(ds.arp, ds.grupa_monitoring_ruter.Columns["idAkcije"]);
    }

    public partial class snmpTableAdapter : ExportAdapter
    {
        public int FillByIdRutera(ExportDataSet.snmpDataTable t, long idRutera) => Fill(t, "idRutera", idRutera);
        public int Insert(ExportDataSet ds) => InsertRekeyed(ds.snmp, ds.grupa_monitoring_ruter.Columns["idAkcije"]);
    }

    public partial class signalTableAdapter : ExportAdapter
    {
        public int FillByIdRutera(ExportDataSet.signalDataTable t, long idRutera) => Fill(t, "idRutera", idRutera);
        public int Insert(ExportDataSet ds) => InsertRekeyed(ds.signal, ds.grupa_monitoring_ruter.Columns["idAkcije"]);
    }

    public partial class grupa_monitoring_ruterTableAdapter : ExportAdapter
    {
        public int FillByIdGrupe(ExportDataSet.grupa_monitoring_ruterDataTable t, long idGrupe) => Fill(t, "idGrupe", idGrupe);

        /// <summary>Inserts the added links (after ReadXml every row is added).</summary>
        public int Update(ExportDataSet.grupa_monitoring_ruterDataTable t)
        {
            int n = 0;
            foreach (DataRow r in t.Select(null, null, DataViewRowState.Added))
                n += Exec("INSERT INTO grupa_monitoring_ruter (idGrupe, idRutera, idTipaAkcije, idAkcije) VALUES (@p0, @p1, @p2, @p3)",
                    r["idGrupe"], r["idRutera"], r["idTipaAkcije"], r["idAkcije"]);
            t.AcceptChanges();
            return n;
        }
    }
}
