/*
 * Gives the rest of the program one-call access to the SQLite tables behind ruterDataSet: each
 * adapter class holds fixed SQL text and passes it, with its arguments, to the helpers of
 * AdapterBase. Writes and single values go through Exec or Scalar, which wrap Run around Command.
 * Reads go through FillTable, which fills a table the caller supplies, or through Get, which fills
 * a new one. Each adapter instance has a connection of its own, so statements on different
 * adapters share no connection state unless a caller gives several of them the same connection
 * object. The two Update(table) methods write only the rows in the Added state and then accept
 * every change of the table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;

namespace LorlaNo.ruterDataSetTableAdapters
{
    /// <summary>
    /// Base of the table adapters of ruterDataSet. Values go in as @p0, @p1, ... in argument
    /// order. A command opens the connection when it is closed and closes it again afterwards;
    /// a connection the caller opened stays open (ForeignKeysOn relies on that).
    /// </summary>
    public class AdapterBase : Component
    {
        public SQLiteConnection Connection { get; set; } = new SQLiteConnection(Properties.Settings.Default.ruterConnectionString);
        /// <summary>
        /// When true, every fill first empties the target table, so afterwards it holds only that
        /// query's rows. When false, the new rows are added to what the table already holds.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;

        SQLiteCommand Command(string sql, object[] p)
        {
            SQLiteCommand c = new SQLiteCommand(sql, Connection);
            for (int i = 0; i < p.Length; i++) c.Parameters.AddWithValue("@p" + i, p[i] ?? DBNull.Value);
            return c;
        }

        T Run<T>(Func<SQLiteCommand, T> f, string sql, object[] p)
        {
            // open is true only when this call had to open the connection, so the finally block
            // closes it only in that case. A connection the caller already opened is left as it
            // was, even when the command throws.
            bool open = Connection.State != ConnectionState.Open;
            if (open) Connection.Open();
            // The command is disposed before the connection is closed, and f's result (a row count
            // or a scalar) is returned after both steps.
            try { using (SQLiteCommand c = Command(sql, p)) return f(c); }
            finally { if (open) Connection.Close(); }
        }

        protected int Exec(string sql, params object[] p) { return Run(c => c.ExecuteNonQuery(), sql, p); }

        /// <summary>
        /// Returns the first column of the first row, or null when the query gives no rows, as
        /// ExecuteScalar does.
        /// </summary>
        protected object Scalar(string sql, params object[] p) { return Run(c => c.ExecuteScalar(), sql, p); }

        protected void FillTable(DataTable t, string sql, params object[] p)
        {
            if (ClearBeforeFill) t.Clear();
            // This does not go through Run: the data adapter's Fill opens a closed connection
            // itself and closes it again when done, and it leaves an open connection open.
            using (SQLiteDataAdapter a = new SQLiteDataAdapter(Command(sql, p))) a.Fill(t);
        }

        /// <summary>A new table of type T filled by the query (the GetData/Find methods).</summary>
        protected T Get<T>(string sql, params object[] p) where T : DataTable, new()
        {
            // A new table is empty, so ClearBeforeFill makes no difference here and the caller
            // gets only the query's rows.
            T t = new T();
            FillTable(t, sql, p);
            return t;
        }
    }

    public partial class ruterTableAdapter : AdapterBase
    {
        /// <summary>
        /// The Fill variants load a table the caller supplies and obey ClearBeforeFill. The GetData
        /// and Find variants return a new table, which is empty when no row matches.
        /// </summary>
        public void Fill(ruterDataSet.ruterDataTable t) { FillTable(t, "SELECT * FROM ruter"); }
        public ruterDataSet.ruterDataTable GetDataByGroup(long idGrupe) { return Get<ruterDataSet.ruterDataTable>("SELECT * FROM ruter WHERE idGrupe = @p0", idGrupe); }
        public ruterDataSet.ruterDataTable Find(long idRutera) { return Get<ruterDataSet.ruterDataTable>("SELECT * FROM ruter WHERE idRutera = @p0", idRutera); }
        /// <summary>
        /// Exec returns the number of rows the statement changed, so DeleteByID and UpdateGroup
        /// give 0 for an idRutera that is not in ruter.
        /// </summary>
        public int DeleteByID(long idRutera) { return Exec("DELETE FROM ruter WHERE idRutera = @p0", idRutera); }
        public int UpdateGroup(long idGrupe, long idRutera) { return Exec("UPDATE ruter SET idGrupe = @p0 WHERE idRutera = @p1", idGrupe, idRutera); }

        /// <summary>Inserts the Added rows with their own ids (the migration in Program).</summary>
        public int Update(ruterDataSet.ruterDataTable t)
        {
            // n adds up the count each INSERT reports, so three Added rows give 3. Rows in the
            // Modified, Deleted or Unchanged state are not selected and write nothing. Each INSERT
            // is its own command, so if one throws, the rows before it are already stored and
            // AcceptChanges is not reached.
            int n = 0;
            foreach (DataRow r in t.Select(null, null, DataViewRowState.Added))
                n += Exec("INSERT INTO ruter (idRutera, ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    r["idRutera"], r["ipAdresa"], r["username"], r["password"], r["naziv_rutera"], r["idGrupe"]);
            // Marks every row of the table Unchanged, so calling Update again with the same table
            // inserts nothing.
            t.AcceptChanges();
            return n;
        }
    }

    public partial class ruter_infoTableAdapter : AdapterBase
    {
        public void Fill(ruterDataSet.ruter_infoDataTable t) { FillTable(t, "SELECT * FROM ruter_info"); }
        public ruterDataSet.ruter_infoDataTable FindByIdRutera(long idRutera) { return Get<ruterDataSet.ruter_infoDataTable>("SELECT * FROM ruter_info WHERE idRutera = @p0", idRutera); }

        public int UpdateByIDRutera(string model, string firmwareVersion, string kernelVersion, string kernelRevision, string upTime, string ipAddress,
            string subnetMask, string broadcast, string macAddress, string modemModel, string modemSerialNumber, string revision, string _operator,
            string cellId, string signalStrength, string wanAddress, string primaryDNS, string secondaryDNS, string activityTime, string lastInfo, long idRutera)
        {
            return Exec("UPDATE ruter_info SET model = @p0, firmwareVersion = @p1, kernelVersion = @p2, kernelRevision = @p3, upTime = @p4, ipAddress = @p5, " +
                "subnetMask = @p6, broadcast = @p7, macAddress = @p8, modemModel = @p9, modemSerialNumber = @p10, revision = @p11, \"operator\" = @p12, " +
                "cellId = @p13, signalStrength = @p14, wanAddress = @p15, primaryDNS = @p16, secondaryDNS = @p17, activityTime = @p18, lastInfo = @p19 WHERE idRutera = @p20",
                model, firmwareVersion, kernelVersion, kernelRevision, upTime, ipAddress, subnetMask, broadcast, macAddress, modemModel, modemSerialNumber,
                revision, _operator, cellId, signalStrength, wanAddress, primaryDNS, secondaryDNS, activityTime, lastInfo, idRutera);
        }

        /// <summary>The values in the table's column order (kernelRevision is the last column).</summary>
        public int Insert(long idRutera, string model, string firmwareVersion, string kernelVersion, string upTime, string ipAddress, string subnetMask,
            string broadcast, string macAddress, string modemModel, string modemSerialNumber, string revision, string _operator, string cellId,
            string signalStrength, string wanAddress, string primaryDNS, string secondaryDNS, string activityTime, string lastInfo, string kernelRevision)
        {
            // The twenty-one arguments go to @p0 through @p20 in the order of the column list. Two
            // string arguments given in swapped order are each stored in the other's column, with
            // no error.
            return Exec("INSERT INTO ruter_info (idRutera, model, firmwareVersion, kernelVersion, upTime, ipAddress, subnetMask, broadcast, macAddress, modemModel, " +
                "modemSerialNumber, revision, \"operator\", cellId, signalStrength, wanAddress, primaryDNS, secondaryDNS, activityTime, lastInfo, kernelRevision) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20)",
                idRutera, model, firmwareVersion, kernelVersion, upTime, ipAddress, subnetMask, broadcast, macAddress, modemModel, modemSerialNumber,
                revision, _operator, cellId, signalStrength, wanAddress, primaryDNS, secondaryDNS, activityTime, lastInfo, kernelRevision);
        }
    }

    public partial class fajlTableAdapter : AdapterBase
    {
        public void Fill(ruterDataSet.fajlDataTable t) { FillTable(t, "SELECT * FROM fajl"); }
        /// <summary>
        /// With ClearBeforeFill left true, the table afterwards holds only the files of that
        /// idTipaFajla.
        /// </summary>
        public void FillByTipFajla(ruterDataSet.fajlDataTable t, long idTipaFajla) { FillTable(t, "SELECT * FROM fajl WHERE idTipaFajla = @p0", idTipaFajla); }
        public ruterDataSet.fajlDataTable Find(long idFajla) { return Get<ruterDataSet.fajlDataTable>("SELECT * FROM fajl WHERE idFajla = @p0", idFajla); }
    }

    public partial class tip_fajlaTableAdapter : AdapterBase
    {
        public void Fill(ruterDataSet.tip_fajlaDataTable t) { FillTable(t, "SELECT * FROM tip_fajla"); }
        public ruterDataSet.tip_fajlaDataTable Find(long idTipaFajla) { return Get<ruterDataSet.tip_fajlaDataTable>("SELECT * FROM tip_fajla WHERE idTipaFajla = @p0", idTipaFajla); }
    }

    public partial class ruter_fajlTableAdapter : AdapterBase
    {
        /// <summary>The files of one type assigned to the router.</summary>
        public void FillByIDRutera(ruterDataSet.ruter_fajlDataTable t, long idRutera, long idTipaFajla)
        {
            // The join keeps only the ruter_fajl rows whose file has the given idTipaFajla.
            // Selecting rf.* returns only ruter_fajl's own columns, so the rows fit
            // ruter_fajlDataTable. A ruter_fajl row whose idFajla has no fajl row is left out.
            FillTable(t, "SELECT rf.* FROM ruter_fajl rf JOIN fajl f ON f.idFajla = rf.idFajla WHERE rf.idRutera = @p0 AND f.idTipaFajla = @p1", idRutera, idTipaFajla);
        }
        /// <summary>
        /// idFajla is taken as object and passed on unchanged. A null becomes SQL NULL, and because
        /// idFajla = NULL is never true, the call then deletes nothing and returns 0.
        /// </summary>
        public int Delete(long idRutera, object idFajla) { return Exec("DELETE FROM ruter_fajl WHERE idRutera = @p0 AND idFajla = @p1", idRutera, idFajla); }
    }

    public partial class ruter_komandaTableAdapter : AdapterBase
    {
        public void FillByIDRutera(ruterDataSet.ruter_komandaDataTable t, long idRutera) { FillTable(t, "SELECT * FROM ruter_komanda WHERE idRutera = @p0", idRutera); }
        /// <summary>
        /// Both keys must match, so only that one command link of the router is removed.
        /// </summary>
        public int Delete(long idRutera, long idKomande) { return Exec("DELETE FROM ruter_komanda WHERE idRutera = @p0 AND idKomande = @p1", idRutera, idKomande); }
    }

    public partial class komandaTableAdapter : AdapterBase
    {
        public void Fill(ruterDataSet.komandaDataTable t) { FillTable(t, "SELECT * FROM komanda"); }
        public ruterDataSet.komandaDataTable Find(long idKomande) { return Get<ruterDataSet.komandaDataTable>("SELECT * FROM komanda WHERE idKomande = @p0", idKomande); }
    }

    public partial class grupa_monitoringTableAdapter : AdapterBase
    {
        public void Fill(ruterDataSet.grupa_monitoringDataTable t) { FillTable(t, "SELECT * FROM grupa_monitoring"); }
        /// <summary>The child groups of a group.</summary>
        public ruterDataSet.grupa_monitoringDataTable GetDataBy1(long idParnet) { return Get<ruterDataSet.grupa_monitoringDataTable>("SELECT * FROM grupa_monitoring WHERE idParnet = @p0", idParnet); }
        public int Update(long idParnet, string nazivGrupe, string opisGrupe, long idGrupe)
        {
            return Exec("UPDATE grupa_monitoring SET idParnet = @p0, nazivGrupe = @p1, opisGrupe = @p2 WHERE idGrupe = @p3", idParnet, nazivGrupe, opisGrupe, idGrupe);
        }
        public int Delete(long idGrupe) { return Exec("DELETE FROM grupa_monitoring WHERE idGrupe = @p0", idGrupe); }
        /// <summary>Turns on foreign keys (and so the cascades) for the connection the caller holds open.</summary>
        public void ForeignKeysOn() { Exec("PRAGMA foreign_keys = ON"); }

        /// <summary>Inserts the Added rows under new ids, 1, 2, 3 in row order once the migration in
        /// Program has emptied the table (which is how it renumbers the old groups).</summary>
        public int Update(ruterDataSet.grupa_monitoringDataTable t)
        {
            // The ids SQLite assigns are not read back: the DataRows keep whatever idGrupe they
            // had, and AcceptChanges below marks them Unchanged anyway. As in the ruter Update,
            // only Added rows are written and n counts the inserts.
            int n = 0;
            foreach (DataRow r in t.Select(null, null, DataViewRowState.Added))
                n += Exec("INSERT INTO grupa_monitoring (idParnet, nazivGrupe, opisGrupe) VALUES (@p0, @p1, @p2)",
                    r["idParnet"], r["nazivGrupe"], r["opisGrupe"]);
            t.AcceptChanges();
            return n;
        }
    }

    public partial class grupa_monitoring_ruterTableAdapter : AdapterBase
    {
        /// <summary>
        /// One query text serves both the Fill and the Get variant, so both return the same rows
        /// for the same idGrupe and idRutera.
        /// </summary>
        const string ByIdGrupeRutera = "SELECT * FROM grupa_monitoring_ruter WHERE idGrupe = @p0 AND idRutera = @p1";
        public void FillByIdGrupeRutera(ruterDataSet.grupa_monitoring_ruterDataTable t, long idGrupe, long idRutera) { FillTable(t, ByIdGrupeRutera, idGrupe, idRutera); }
        public ruterDataSet.grupa_monitoring_ruterDataTable GetDataByIdGrupeRutera(long idGrupe, long idRutera) { return Get<ruterDataSet.grupa_monitoring_ruterDataTable>(ByIdGrupeRutera, idGrupe, idRutera); }
        /// <summary>
        /// Moves the router's link from oldIdGrupe to newIdGrupe. The result is the number of rows
        /// changed, which is 0 when the router has no link to oldIdGrupe.
        /// </summary>
        public int UpdateZaDrag(long newIdGrupe, long oldIdGrupe, long idRutera)
        {
            return Exec("UPDATE grupa_monitoring_ruter SET idGrupe = @p0 WHERE idGrupe = @p1 AND idRutera = @p2", newIdGrupe, oldIdGrupe, idRutera);
        }
    }

    public partial class last_infoTableAdapter : AdapterBase
    {
        /// <summary>
        /// Makes the same move in last_info. It is a separate statement from the
        /// grupa_monitoring_ruter one, so a caller doing both runs two commands with nothing that
        /// joins them into one transaction.
        /// </summary>
        public int UpdateZaDrag(long newIdGrupe, long oldIdGrupe, long idRutera)
        {
            return Exec("UPDATE last_info SET idGrupe = @p0 WHERE idGrupe = @p1 AND idRutera = @p2", newIdGrupe, oldIdGrupe, idRutera);
        }
    }

    /// <summary>Fills stanje_unita with the columns of the main form's check query (golemUpit).</summary>
    public partial class stanje_unitaTableAdapter : AdapterBase
    {
        /// <summary>
        /// Each last_info row is joined to at most one check table, chosen by idTipaAkcije: 1 ping,
        /// 2 arp, 3 snmp, 4 signal. The other three tables give NULL columns, and CASE sends a NULL
        /// enabled to 'Turned off'. The state column takes the first of the four enabled flags that
        /// is 1. For idTipaAkcije 3 with snmp.enabled 1, ping and arp are NULL, so state is 'Turned
        /// on'. Rows without a matching ruter or group keep NULL names, but a row whose
        /// idTipaAkcije is missing from tipAkcije is dropped.
        /// </summary>
        const string Select = "SELECT li.idGrupe, li.idRutera, li.idTipaAkcije, li.idAkcije, r.naziv_rutera AS hostname, r.ipAdresa AS ip_address, r.username, r.password, li.timestamp, " +
            "ta.nazivAkcije AS check_type, gm.nazivGrupe AS groupname, li.poruka AS last_message, li.rezultatTesta AS status, " +
            "ar.periodProvere AS arp_check_time, CASE ar.enabled WHEN 1 THEN 'Turned on' ELSE 'Turned off' END AS arp_state, " +
            "png.periodProvere AS ping_check_time, CASE png.enabled WHEN 1 THEN 'Turned on' ELSE (CASE ar.enabled WHEN 1 THEN 'Turned on' ELSE (CASE sn.enabled WHEN 1 THEN 'Turned on' " +
            "ELSE (CASE sg.enabled WHEN 1 THEN 'Turned on' ELSE 'Turned off' END) END) END) END AS state, " +
            "sn.periodProvere AS snmp_check_time, CASE sn.enabled WHEN 1 THEN 'Turned on' ELSE 'Turned off' END AS snmp_state, " +
            "sg.periodProvere AS signal_check_time, CASE sg.enabled WHEN 1 THEN 'Turned on' ELSE 'Turned off' END AS signal_state " +
            "FROM last_info li LEFT OUTER JOIN ruter r ON li.idRutera = r.idRutera LEFT OUTER JOIN grupa_monitoring gm ON li.idGrupe = gm.idGrupe " +
            "JOIN tipAkcije ta ON li.idTipaAkcije = ta.idTipaAkcije " +
            "LEFT OUTER JOIN arp ar ON ar.idAkcije = li.idAkcije AND li.idTipaAkcije = 2 LEFT OUTER JOIN ping png ON png.idAkcije = li.idAkcije AND li.idTipaAkcije = 1 " +
            "LEFT OUTER JOIN snmp sn ON sn.idAkcije = li.idAkcije AND li.idTipaAkcije = 3 LEFT OUTER JOIN signal sg ON sg.idAkcije = li.idAkcije AND li.idTipaAkcije = 4";

        /// <summary>The checks of one router in one group.</summary>
        public void FillGlavnaTebela(ruterDataSet.stanje_unitaDataTable t, long idRutera, long idGrupe) { FillTable(t, Select + " WHERE li.idRutera = @p0 AND li.idGrupe = @p1", idRutera, idGrupe); }
        /// <summary>Every failed check (result 0).</summary>
        public void FillfailedChecks(ruterDataSet.stanje_unitaDataTable t) { FillTable(t, Select + " WHERE li.rezultatTesta = 0"); }
    }

    public partial class alarm_akcijaTableAdapter : AdapterBase
    {
        /// <summary>The alarms linked to the checks of one router in one group.</summary>
        public void FillZaAlarmePoGrupiRuteru(ruterDataSet.alarm_akcijaDataTable t, long idGrupe, long idRutera)
        {
            // An alarm_akcija row is returned once for each grupa_monitoring_ruter row of that
            // group and router with the same check (idTipaAkcije, idAkcije). aa.* keeps only
            // alarm_akcija's own columns.
            FillTable(t, "SELECT aa.* FROM alarm_akcija aa JOIN grupa_monitoring_ruter g ON aa.idTipaAkcije = g.idTipaAkcije AND aa.idAkcije = g.idAkcije " +
                "WHERE g.idGrupe = @p0 AND g.idRutera = @p1", idGrupe, idRutera);
        }
        public int Delete(long idTipaAkcije, long idAkcije, long idTipaAlarma, long idAlarma)
        {
            // All four key parts must match. Only the link row is removed; the alarm's own row in
            // email_alarm, sms_alarm, notify_alarm or event_alarm is left in place.
            return Exec("DELETE FROM alarm_akcija WHERE idTipaAkcije = @p0 AND idAkcije = @p1 AND idTipaAlarma = @p2 AND idAlarma = @p3", idTipaAkcije, idAkcije, idTipaAlarma, idAlarma);
        }
    }

    public partial class email_alarmTableAdapter : AdapterBase
    {
        /// <summary>
        /// Each of the four alarm tables is keyed by idAlarma alone, so the same idAlarma in two of
        /// them names two different alarms. With ClearBeforeFill left true, the table holds only
        /// the rows with that idAlarma.
        /// </summary>
        public void FillById(ruterDataSet.email_alarmDataTable t, long idAlarma) { FillTable(t, "SELECT * FROM email_alarm WHERE idAlarma = @p0", idAlarma); }
    }

    public partial class sms_alarmTableAdapter : AdapterBase
    {
        public void FillById(ruterDataSet.sms_alarmDataTable t, long idAlarma) { FillTable(t, "SELECT * FROM sms_alarm WHERE idAlarma = @p0", idAlarma); }
    }

    public partial class notify_alarmTableAdapter : AdapterBase
    {
        public void FillById(ruterDataSet.notify_alarmDataTable t, long idAlarma) { FillTable(t, "SELECT * FROM notify_alarm WHERE idAlarma = @p0", idAlarma); }
    }

    public partial class event_alarmTableAdapter : AdapterBase
    {
        public void FillById(ruterDataSet.event_alarmDataTable t, long idAlarma) { FillTable(t, "SELECT * FROM event_alarm WHERE idAlarma = @p0", idAlarma); }
    }

    public partial class za_alarmTableAdapter : AdapterBase
    {
        public ruterDataSet.za_alarmDataTable GetDataByAlarm(long idTipaAlarma, long idAlarma)
        {
            // Matches on both the alarm type and the alarm id, because the same idAlarma can
            // appear under different alarm types.
            return Get<ruterDataSet.za_alarmDataTable>("SELECT * FROM za_alarm WHERE idTipaAlarma = @p0 AND idAlarma = @p1", idTipaAlarma, idAlarma);
        }
        public int Delete(long idTipaAkcije, long idAkcije, long idTipaAlarma, long idAlarma)
        {
            // Uses the same four-part key as alarm_akcija's Delete and removes the za_alarm rows
            // of one check and one alarm.
            return Exec("DELETE FROM za_alarm WHERE idTipaAkcije = @p0 AND idAkcije = @p1 AND idTipaAlarma = @p2 AND idAlarma = @p3", idTipaAkcije, idAkcije, idTipaAlarma, idAlarma);
        }
    }

    public partial class tip_alarmaTableAdapter : AdapterBase { }

    public partial class pingTableAdapter : AdapterBase
    {
        /// <summary>
        /// Returns the matching rows, or an empty table when no ping check has that idAkcije. The
        /// arp, snmp and signal adapters below do the same on their own tables.
        /// </summary>
        public ruterDataSet.pingDataTable GetDataById(long idAkcije) { return Get<ruterDataSet.pingDataTable>("SELECT * FROM ping WHERE idAkcije = @p0", idAkcije); }
    }

    public partial class arpTableAdapter : AdapterBase
    {
        public ruterDataSet.arpDataTable GetDataById(long idAkcije) { return Get<ruterDataSet.arpDataTable>("SELECT * FROM arp WHERE idAkcije = @p0", idAkcije); }
    }

    public partial class snmpTableAdapter : AdapterBase
    {
        public ruterDataSet.snmpDataTable GetDataById(long idAkcije) { return Get<ruterDataSet.snmpDataTable>("SELECT * FROM snmp WHERE idAkcije = @p0", idAkcije); }
    }

    public partial class signalTableAdapter : AdapterBase
    {
        public ruterDataSet.signalDataTable GetDataById(long idAkcije) { return Get<ruterDataSet.signalDataTable>("SELECT * FROM signal WHERE idAkcije = @p0", idAkcije); }
    }
}
