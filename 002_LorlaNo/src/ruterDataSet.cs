/*
 * Builds the typed tables and rows of a DataSet over ruter.db from compact column specs. Each
 * table class passes its name and a space-separated spec to TypedTable, which turns each token
 * into a DataColumn of long, byte[] or string. Each table overrides NewRowFromBuilder, so the rows
 * it creates are its own row class. Row classes read values by column name through the DataRow
 * indexer: numeric columns are cast to long, text and blob columns use "as". The DataSet
 * constructor runs InitClass between BeginInit and EndInit, the table properties return the table
 * objects held in its fields, and each table also has a constructor that copies only the
 * table-level settings of another DataTable.
 */
using System;
using System.Data;

namespace LorlaNo
{
    /// <summary>
    /// Base of the typed tables. The columns come as one string of names: a name ending in '#'
    /// is an INTEGER column (long), one ending in '*' a BLOB (byte[]), any other TEXT (string).
    /// Column properties look their column up by name, so InitVars has nothing to cache.
    /// </summary>
    public abstract class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        /// <summary>
        /// The name becomes TableName and columns are added in spec order, so "idRutera# ipAdresa"
        /// gives column 0 idRutera of type long and column 1 ipAdresa of type string.
        /// </summary>
        protected TypedTable(string name, string columns)
        {
            TableName = name;
            // RemoveEmptyEntries drops the empty pieces that doubled spaces would leave, and an
            // empty spec adds no columns at all. TrimEnd removes every trailing '#' and '*', and
            // the '#' test comes before the '*' test. Trace: "sadrzaj_fajla*" does not end in '#'
            // but does end in '*', so it becomes column sadrzaj_fajla of type byte[]. A name
            // repeated within one spec makes Columns.Add throw DuplicateNameException, so the
            // table is never built.
            foreach (string c in columns.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Columns.Add(c.TrimEnd('#', '*'), c.EndsWith("#") ? typeof(long) : c.EndsWith("*") ? typeof(byte[]) : typeof(string));
        }

        // The copy ReadXmlSerializable makes: the columns arrive with the merge that follows.
        protected TypedTable(DataTable t)
        {
            // Only table-level settings are copied; after this constructor the table has no
            // columns and no rows. CaseSensitive and Locale are copied so that string comparisons
            // in Select, sorting and filtering behave as they did on the source table.
            TableName = t.TableName; CaseSensitive = t.CaseSensitive; Locale = t.Locale;
            Namespace = t.Namespace; Prefix = t.Prefix; MinimumCapacity = t.MinimumCapacity;
        }

        /// <summary>
        /// The body is empty, so calling it at any point, before or after columns exist, leaves the
        /// table unchanged.
        /// </summary>
        internal void InitVars() { }

        /// <summary>
        /// DataTable uses this type when it builds row arrays, for example the result of Select, so
        /// those arrays are TRow[] and not plain DataRow[].
        /// </summary>
        protected override Type GetRowType() { return typeof(TRow); }
    }

    /// <summary>
    /// The rest of the typed DataSet of ruter.db (ruterDataSet.Designer.cs holds InitClass and
    /// InitVars). Tables carry the columns the code reads, binds or relates; a table filled only
    /// by SELECT * gets its columns from the fill. String getters return null for NULL.
    /// </summary>
    public partial class ruterDataSet
    {
        /// <summary>
        /// These fields back the table properties below, but only some of the tables have a public
        /// getter; the rest are reachable by name only from inside this class.
        /// </summary>
        alarm_akcijaDataTable tablealarm_akcija; arpDataTable tablearp; email_alarmDataTable tableemail_alarm;
        event_alarmDataTable tableevent_alarm; fajlDataTable tablefajl; grupaDataTable tablegrupa;
        grupa_fajlDataTable tablegrupa_fajl; grupa_komandaDataTable tablegrupa_komanda;
        grupa_monitoringDataTable tablegrupa_monitoring; grupa_monitoring_ruterDataTable tablegrupa_monitoring_ruter;
        komandaDataTable tablekomanda; korisnikDataTable tablekorisnik; last_infoDataTable tablelast_info;
        logDataTable tablelog; notify_alarmDataTable tablenotify_alarm; pingDataTable tableping;
        ruterDataTable tableruter; ruter_fajlDataTable tableruter_fajl; ruter_infoDataTable tableruter_info;
        ruter_komandaDataTable tableruter_komanda; sms_alarmDataTable tablesms_alarm; snmpDataTable tablesnmp;
        state_changedDataTable tablestate_changed; statsDataTable tablestats; tip_eventaDataTable tabletip_eventa;
        tip_fajlaDataTable tabletip_fajla; tip_korisnikaDataTable tabletip_korisnika; tipAkcijeDataTable tabletipAkcije;
        stanje_unitaDataTable tablestanje_unita; za_alarmDataTable tableza_alarm; tip_alarmaDataTable tabletip_alarma;
        tabelaZaIzvestajeDataTable tabletabelaZaIzvestaje; signalDataTable tablesignal;
        upload_firmware_reportDataTable tableupload_firmware_report;
        DataRelation relationFK_grupa_fajl_1, relationFK_grupa_komanda_0, relationFK_grupa_komanda_1, relationFK_korisnik_0,
            relationFK_log_0, relationFK_log_1, relationFK_ruter_fajl_1, relationFK_ruter_info_0, relationFK_ruter_komanda_0,
            relationFK_ruter_komanda_1;

        public ruterDataSet()
        {
            // InitClass has to run between BeginInit and EndInit. The DataSet leaves its
            // initializing state only at EndInit. If InitClass throws, EndInit is skipped and the
            // exception leaves the constructor.
            BeginInit();
            InitClass();
            EndInit();
        }

        /// <summary>
        /// Each getter returns its field as it stands, with no lazy creation. Every caller
        /// therefore gets the same table object that fills write into, and a field that was never
        /// assigned would come back as null.
        /// </summary>
        public alarm_akcijaDataTable alarm_akcija { get { return tablealarm_akcija; } }
        public email_alarmDataTable email_alarm { get { return tableemail_alarm; } }
        public event_alarmDataTable event_alarm { get { return tableevent_alarm; } }
        public fajlDataTable fajl { get { return tablefajl; } }
        public grupa_monitoringDataTable grupa_monitoring { get { return tablegrupa_monitoring; } }
        public komandaDataTable komanda { get { return tablekomanda; } }
        public notify_alarmDataTable notify_alarm { get { return tablenotify_alarm; } }
        public ruterDataTable ruter { get { return tableruter; } }
        public ruter_fajlDataTable ruter_fajl { get { return tableruter_fajl; } }
        public ruter_infoDataTable ruter_info { get { return tableruter_info; } }
        public ruter_komandaDataTable ruter_komanda { get { return tableruter_komanda; } }
        public sms_alarmDataTable sms_alarm { get { return tablesms_alarm; } }
        public tip_fajlaDataTable tip_fajla { get { return tabletip_fajla; } }
        public stanje_unitaDataTable stanje_unita { get { return tablestanje_unita; } }

        public partial class alarm_akcijaDataTable : TypedTable<alarm_akcijaRow>
        {
            /// <summary>
            /// Declares four long columns, but the row class exposes only idTipaAlarma and
            /// idAlarma; idTipaAkcije and idAkcije are still filled and can be read through the
            /// indexer.
            /// </summary>
            public alarm_akcijaDataTable() : base("alarm_akcija", "idTipaAkcije# idAkcije# idTipaAlarma# idAlarma#") { }
            internal alarm_akcijaDataTable(DataTable t) : base(t) { }
            /// <summary>
            /// DataTable calls this for every row it creates, whether through NewRow or a fill, so
            /// each row in this table is an alarm_akcijaRow and typed casts on its rows hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new alarm_akcijaRow(b); }
        }
        public partial class alarm_akcijaRow : DataRow
        {
            internal alarm_akcijaRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// Unboxes directly to long, so a DBNull in this column throws InvalidCastException
            /// instead of returning a default; read it only on rows where the id is set.
            /// </summary>
            public long idTipaAlarma { get { return (long)this["idTipaAlarma"]; } }
            public long idAlarma { get { return (long)this["idAlarma"]; } }
        }

        public partial class arpDataTable : TypedTable<arpRow>
        {
            /// <summary>
            /// The empty spec leaves this table with no columns at construction, and its row class
            /// has no properties, so its data can be read only through the DataRow indexer.
            /// </summary>
            public arpDataTable() : base("arp", "") { }
            internal arpDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new arpRow(b); }
        }
        public partial class arpRow : DataRow { internal arpRow(DataRowBuilder b) : base(b) { } }

        public partial class email_alarmDataTable : TypedTable<email_alarmRow>
        {
            /// <summary>
            /// Only idAlarma ends in '#'. smtpPort has no suffix and is a TEXT column, so the port
            /// arrives as a string such as "25" and any number parsing is left to the caller.
            /// </summary>
            public email_alarmDataTable() : base("email_alarm", "idAlarma# smtpAddress smtpPort username password messageSubject senderAddress destinationAddress successMessage failureMessage") { }
            internal email_alarmDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new email_alarmRow(b); }
        }
        public partial class email_alarmRow : DataRow
        {
            internal email_alarmRow(DataRowBuilder b) : base(b) { }
            public string smtpAddress { get { return this["smtpAddress"] as string; } }
            /// <summary>
            /// Returns the port as text; compare smsGatewayPort in sms_alarm, which is declared
            /// with '#' and so comes back as a long.
            /// </summary>
            public string smtpPort { get { return this["smtpPort"] as string; } }
            public string username { get { return this["username"] as string; } }
            public string password { get { return this["password"] as string; } }
            public string messageSubject { get { return this["messageSubject"] as string; } }
            public string senderAddress { get { return this["senderAddress"] as string; } }
            public string destinationAddress { get { return this["destinationAddress"] as string; } }
            public string successMessage { get { return this["successMessage"] as string; } }
            public string failureMessage { get { return this["failureMessage"] as string; } }
        }

        public partial class event_alarmDataTable : TypedTable<event_alarmRow>
        {
            /// <summary>
            /// Uses the same three-column spec as notify_alarm, and both row classes expose the
            /// same three members, so code written for one table reads the other unchanged.
            /// </summary>
            public event_alarmDataTable() : base("event_alarm", "idAlarma# successMessage failureMessage") { }
            internal event_alarmDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new event_alarmRow(b); }
        }
        public partial class event_alarmRow : DataRow
        {
            internal event_alarmRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// The unboxing cast throws on DBNull; the two message getters beside it return null in
            /// the same situation.
            /// </summary>
            public long idAlarma { get { return (long)this["idAlarma"]; } }
            public string successMessage { get { return this["successMessage"] as string; } }
            public string failureMessage { get { return this["failureMessage"] as string; } }
        }

        public partial class fajlDataTable : TypedTable<fajlRow>
        {
            /// <summary>
            /// Two long ids, two text columns and one blob. nazivFajla is declared as a column but
            /// has no getter in fajlRow, so it is read through the indexer.
            /// </summary>
            public fajlDataTable() : base("fajl", "idFajla# idTipaFajla# nazivFajla verzija sadrzaj_fajla*") { }
            internal fajlDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new fajlRow(b); }
            /// <summary>
            /// Indexes by position in Rows, not by idFajla: this[0] is the first row in collection
            /// order, and an index outside 0..Count-1 throws IndexOutOfRangeException from the row
            /// collection.
            /// </summary>
            public fajlRow this[int index] { get { return (fajlRow)Rows[index]; } }
        }
        public partial class fajlRow : DataRow
        {
            internal fajlRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// idTipaFajla is a long from its '#' suffix; it matches the idTipaFajla column
            /// declared in tip_fajla.
            /// </summary>
            public long idTipaFajla { get { return (long)this["idTipaFajla"]; } }
            public string verzija { get { return this["verzija"] as string; } }
            /// <summary>
            /// Declared with '*', so the value is a byte[]; "as" yields null for a NULL blob, and
            /// callers must check for null before reading its length.
            /// </summary>
            public byte[] sadrzaj_fajla { get { return this["sadrzaj_fajla"] as byte[]; } }
        }

        public partial class grupaDataTable : TypedTable<grupaRow>
        {
            /// <summary>
            /// Declares only idGrupe, so idGrupeColumn has a column to return even before any fill
            /// has run.
            /// </summary>
            public grupaDataTable() : base("grupa", "idGrupe#") { }
            internal grupaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new grupaRow(b); }
            /// <summary>
            /// Looks the column up by name on every call; if no column of that name exists, the
            /// collection indexer returns null rather than throwing.
            /// </summary>
            public DataColumn idGrupeColumn { get { return Columns["idGrupe"]; } }
        }
        public partial class grupaRow : DataRow { internal grupaRow(DataRowBuilder b) : base(b) { } }

        public partial class grupa_fajlDataTable : TypedTable<grupa_fajlRow>
        {
            public grupa_fajlDataTable() : base("grupa_fajl", "idGrupe#") { }
            internal grupa_fajlDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new grupa_fajlRow(b); }
            public DataColumn idGrupeColumn { get { return Columns["idGrupe"]; } }
        }
        public partial class grupa_fajlRow : DataRow { internal grupa_fajlRow(DataRowBuilder b) : base(b) { } }

        public partial class grupa_komandaDataTable : TypedTable<grupa_komandaRow>
        {
            /// <summary>
            /// Two long key columns, both exposed as DataColumn properties; the rows have no typed
            /// getters.
            /// </summary>
            public grupa_komandaDataTable() : base("grupa_komanda", "idGrupe# idKomande#") { }
            internal grupa_komandaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new grupa_komandaRow(b); }
            public DataColumn idGrupeColumn { get { return Columns["idGrupe"]; } }
            public DataColumn idKomandeColumn { get { return Columns["idKomande"]; } }
        }
        public partial class grupa_komandaRow : DataRow { internal grupa_komandaRow(DataRowBuilder b) : base(b) { } }

        public partial class grupa_monitoringDataTable : TypedTable<grupa_monitoringRow>
        {
            /// <summary>
            /// idGrupe and idParnet are long, while nazivGrupe and opisGrupe are text; the row
            /// class has getters only for the two ids.
            /// </summary>
            public grupa_monitoringDataTable() : base("grupa_monitoring", "idGrupe# idParnet# nazivGrupe opisGrupe") { }
            internal grupa_monitoringDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new grupa_monitoringRow(b); }
        }
        public partial class grupa_monitoringRow : DataRow
        {
            internal grupa_monitoringRow(DataRowBuilder b) : base(b) { }
            public long idGrupe { get { return (long)this["idGrupe"]; } }
            /// <summary>
            /// The setter boxes the long into the column. On an Unchanged row, DataRow marks the
            /// row Modified, so a later adapter update would include it.
            /// </summary>
            public long idParnet { get { return (long)this["idParnet"]; } set { this["idParnet"] = value; } }
        }

        public partial class grupa_monitoring_ruterDataTable : TypedTable<grupa_monitoring_ruterRow>
        {
            public grupa_monitoring_ruterDataTable() : base("grupa_monitoring_ruter", "") { }
            internal grupa_monitoring_ruterDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new grupa_monitoring_ruterRow(b); }
        }
        public partial class grupa_monitoring_ruterRow : DataRow { internal grupa_monitoring_ruterRow(DataRowBuilder b) : base(b) { } }

        public partial class komandaDataTable : TypedTable<komandaRow>
        {
            /// <summary>
            /// idKomande is long and is also exposed as idKomandeColumn; nazivKomande has no
            /// getter, while tekstKomande is read as a string.
            /// </summary>
            public komandaDataTable() : base("komanda", "idKomande# nazivKomande tekstKomande") { }
            internal komandaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new komandaRow(b); }
            public DataColumn idKomandeColumn { get { return Columns["idKomande"]; } }
        }
        public partial class komandaRow : DataRow
        {
            internal komandaRow(DataRowBuilder b) : base(b) { }
            public string tekstKomande { get { return this["tekstKomande"] as string; } }
        }

        public partial class korisnikDataTable : TypedTable<korisnikRow>
        {
            /// <summary>
            /// Holds only the long idTipaKorisnika column, exposed as a DataColumn; it corresponds
            /// by name to idTipa in tip_korisnika further down.
            /// </summary>
            public korisnikDataTable() : base("korisnik", "idTipaKorisnika#") { }
            internal korisnikDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new korisnikRow(b); }
            public DataColumn idTipaKorisnikaColumn { get { return Columns["idTipaKorisnika"]; } }
        }
        public partial class korisnikRow : DataRow { internal korisnikRow(DataRowBuilder b) : base(b) { } }

        public partial class last_infoDataTable : TypedTable<last_infoRow>
        {
            public last_infoDataTable() : base("last_info", "") { }
            internal last_infoDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new last_infoRow(b); }
        }
        public partial class last_infoRow : DataRow { internal last_infoRow(DataRowBuilder b) : base(b) { } }

        public partial class logDataTable : TypedTable<logRow>
        {
            /// <summary>
            /// Two long columns, idGrupe and idRutera, each exposed as a DataColumn property; no
            /// other columns are declared.
            /// </summary>
            public logDataTable() : base("log", "idGrupe# idRutera#") { }
            internal logDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new logRow(b); }
            public DataColumn idGrupeColumn { get { return Columns["idGrupe"]; } }
            public DataColumn idRuteraColumn { get { return Columns["idRutera"]; } }
        }
        public partial class logRow : DataRow { internal logRow(DataRowBuilder b) : base(b) { } }

        public partial class notify_alarmDataTable : TypedTable<notify_alarmRow>
        {
            /// <summary>
            /// Same layout as event_alarm: one long id and two message texts.
            /// </summary>
            public notify_alarmDataTable() : base("notify_alarm", "idAlarma# successMessage failureMessage") { }
            internal notify_alarmDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new notify_alarmRow(b); }
        }
        public partial class notify_alarmRow : DataRow
        {
            internal notify_alarmRow(DataRowBuilder b) : base(b) { }
            public long idAlarma { get { return (long)this["idAlarma"]; } }
            public string successMessage { get { return this["successMessage"] as string; } }
            public string failureMessage { get { return this["failureMessage"] as string; } }
        }

        public partial class pingDataTable : TypedTable<pingRow>
        {
            public pingDataTable() : base("ping", "") { }
            internal pingDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new pingRow(b); }
        }
        public partial class pingRow : DataRow { internal pingRow(DataRowBuilder b) : base(b) { } }

        public partial class ruterDataTable : TypedTable<ruterRow>
        {
            /// <summary>
            /// Trace of the spec: idRutera long, then ipAdresa, username, password and naziv_rutera
            /// as strings, then idGrupe long, giving six columns in that order.
            /// </summary>
            public ruterDataTable() : base("ruter", "idRutera# ipAdresa username password naziv_rutera idGrupe#") { }
            internal ruterDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new ruterRow(b); }
            public DataColumn idRuteraColumn { get { return Columns["idRutera"]; } }
            /// <summary>
            /// Positional indexer like fajl's, with the same out-of-range behaviour, returning the
            /// row already cast to ruterRow.
            /// </summary>
            public ruterRow this[int index] { get { return (ruterRow)Rows[index]; } }
        }
        public partial class ruterRow : DataRow
        {
            internal ruterRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// Throws InvalidCastException if idRutera holds DBNull, for example on a new row whose
            /// id has not been set yet.
            /// </summary>
            public long idRutera { get { return (long)this["idRutera"]; } }
            public string ipAdresa { get { return this["ipAdresa"] as string; } }
            public string username { get { return this["username"] as string; } }
            public string password { get { return this["password"] as string; } }
            public string naziv_rutera { get { return this["naziv_rutera"] as string; } }
            /// <summary>
            /// Writing idGrupe changes the row's group id in memory only; the database changes only
            /// when the modified row is sent through an update.
            /// </summary>
            public long idGrupe { get { return (long)this["idGrupe"]; } set { this["idGrupe"] = value; } }
        }

        public partial class ruter_fajlDataTable : TypedTable<ruter_fajlRow>
        {
            /// <summary>
            /// Two long ids; only idRutera is exposed as a DataColumn, and idFajla is reachable
            /// only by name.
            /// </summary>
            public ruter_fajlDataTable() : base("ruter_fajl", "idRutera# idFajla#") { }
            internal ruter_fajlDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new ruter_fajlRow(b); }
            public DataColumn idRuteraColumn { get { return Columns["idRutera"]; } }
        }
        public partial class ruter_fajlRow : DataRow { internal ruter_fajlRow(DataRowBuilder b) : base(b) { } }

        public partial class ruter_infoDataTable : TypedTable<ruter_infoRow>
        {
            /// <summary>
            /// idRutera is the only long column. The other twenty columns, including upTime,
            /// signalStrength and lastInfo, are text, so no numeric or date conversion happens in
            /// this class.
            /// </summary>
            public ruter_infoDataTable() : base("ruter_info", "idRutera# model firmwareVersion kernelVersion upTime ipAddress subnetMask broadcast macAddress modemModel modemSerialNumber revision operator cellId signalStrength wanAddress primaryDNS secondaryDNS activityTime lastInfo kernelRevision") { }
            internal ruter_infoDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new ruter_infoRow(b); }
            public DataColumn idRuteraColumn { get { return Columns["idRutera"]; } }
            /// <summary>
            /// Reads Rows.Count at call time, so the count includes rows marked Deleted until their
            /// changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }
        }
        public partial class ruter_infoRow : DataRow
        {
            internal ruter_infoRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// Shared helper for the twenty text getters; it returns null when the value is DBNull
            /// or is not a string.
            /// </summary>
            string S(string column) { return this[column] as string; }
            public long idRutera { get { return (long)this["idRutera"]; } }
            public string model { get { return S("model"); } }
            public string firmwareVersion { get { return S("firmwareVersion"); } }
            public string kernelVersion { get { return S("kernelVersion"); } }
            public string upTime { get { return S("upTime"); } }
            public string ipAddress { get { return S("ipAddress"); } }
            public string subnetMask { get { return S("subnetMask"); } }
            public string broadcast { get { return S("broadcast"); } }
            public string macAddress { get { return S("macAddress"); } }
            public string modemModel { get { return S("modemModel"); } }
            public string modemSerialNumber { get { return S("modemSerialNumber"); } }
            public string revision { get { return S("revision"); } }
            /// <summary>
            /// "operator" is a C# keyword, so the property is named _operator while it still reads
            /// the column named "operator".
            /// </summary>
            public string _operator { get { return S("operator"); } }
            public string cellId { get { return S("cellId"); } }
            public string signalStrength { get { return S("signalStrength"); } }
            public string wanAddress { get { return S("wanAddress"); } }
            public string primaryDNS { get { return S("primaryDNS"); } }
            public string secondaryDNS { get { return S("secondaryDNS"); } }
            public string activityTime { get { return S("activityTime"); } }
            public string lastInfo { get { return S("lastInfo"); } }
            public string kernelRevision { get { return S("kernelRevision"); } }
        }

        public partial class ruter_komandaDataTable : TypedTable<ruter_komandaRow>
        {
            /// <summary>
            /// idRutera and idKomande are long and exposed as DataColumns; extraOptions is text and
            /// has no getter in the row class.
            /// </summary>
            public ruter_komandaDataTable() : base("ruter_komanda", "idRutera# idKomande# extraOptions") { }
            internal ruter_komandaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new ruter_komandaRow(b); }
            public DataColumn idRuteraColumn { get { return Columns["idRutera"]; } }
            public DataColumn idKomandeColumn { get { return Columns["idKomande"]; } }
        }
        public partial class ruter_komandaRow : DataRow { internal ruter_komandaRow(DataRowBuilder b) : base(b) { } }

        public partial class sms_alarmDataTable : TypedTable<sms_alarmRow>
        {
            /// <summary>
            /// Here the port is declared with '#', so smsGatewayPort is an INTEGER column read as
            /// long, unlike smtpPort in email_alarm.
            /// </summary>
            public sms_alarmDataTable() : base("sms_alarm", "idAlarma# smsGatewayIpAddress smsGatewayPort# smsDestination successMessage failureMessage") { }
            internal sms_alarmDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new sms_alarmRow(b); }
        }
        public partial class sms_alarmRow : DataRow
        {
            internal sms_alarmRow(DataRowBuilder b) : base(b) { }
            public string smsGatewayIpAddress { get { return this["smsGatewayIpAddress"] as string; } }
            /// <summary>
            /// The unboxing cast throws on a NULL port, while the string getters around it return
            /// null.
            /// </summary>
            public long smsGatewayPort { get { return (long)this["smsGatewayPort"]; } }
            public string smsDestination { get { return this["smsDestination"] as string; } }
            public string successMessage { get { return this["successMessage"] as string; } }
            public string failureMessage { get { return this["failureMessage"] as string; } }
        }

        public partial class snmpDataTable : TypedTable<snmpRow>
        {
            public snmpDataTable() : base("snmp", "") { }
            internal snmpDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new snmpRow(b); }
        }
        public partial class snmpRow : DataRow { internal snmpRow(DataRowBuilder b) : base(b) { } }

        public partial class state_changedDataTable : TypedTable<state_changedRow>
        {
            public state_changedDataTable() : base("state_changed", "") { }
            internal state_changedDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new state_changedRow(b); }
        }
        public partial class state_changedRow : DataRow { internal state_changedRow(DataRowBuilder b) : base(b) { } }

        public partial class statsDataTable : TypedTable<statsRow>
        {
            public statsDataTable() : base("stats", "") { }
            internal statsDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new statsRow(b); }
        }
        public partial class statsRow : DataRow { internal statsRow(DataRowBuilder b) : base(b) { } }

        public partial class tip_eventaDataTable : TypedTable<tip_eventaRow>
        {
            public tip_eventaDataTable() : base("tip_eventa", "") { }
            internal tip_eventaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tip_eventaRow(b); }
        }
        public partial class tip_eventaRow : DataRow { internal tip_eventaRow(DataRowBuilder b) : base(b) { } }

        public partial class tip_fajlaDataTable : TypedTable<tip_fajlaRow>
        {
            /// <summary>
            /// The column name starts with a capital N. DataColumnCollection tries an exact match
            /// first and then a unique case-insensitive match, so "nazivTipa" would also find it.
            /// </summary>
            public tip_fajlaDataTable() : base("tip_fajla", "idTipaFajla# NazivTipa") { }
            internal tip_fajlaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tip_fajlaRow(b); }
        }
        public partial class tip_fajlaRow : DataRow
        {
            internal tip_fajlaRow(DataRowBuilder b) : base(b) { }
            /// <summary>
            /// Returns null for NULL, like the other text getters; this is the only typed member of
            /// tip_fajlaRow.
            /// </summary>
            public string NazivTipa { get { return this["NazivTipa"] as string; } }
        }

        public partial class tip_korisnikaDataTable : TypedTable<tip_korisnikaRow>
        {
            /// <summary>
            /// Holds the long idTipa column, exposed as idTipaColumn; korisnik refers to a type by
            /// idTipaKorisnika.
            /// </summary>
            public tip_korisnikaDataTable() : base("tip_korisnika", "idTipa#") { }
            internal tip_korisnikaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tip_korisnikaRow(b); }
            public DataColumn idTipaColumn { get { return Columns["idTipa"]; } }
        }
        public partial class tip_korisnikaRow : DataRow { internal tip_korisnikaRow(DataRowBuilder b) : base(b) { } }

        public partial class tipAkcijeDataTable : TypedTable<tipAkcijeRow>
        {
            public tipAkcijeDataTable() : base("tipAkcije", "") { }
            internal tipAkcijeDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tipAkcijeRow(b); }
        }
        public partial class tipAkcijeRow : DataRow { internal tipAkcijeRow(DataRowBuilder b) : base(b) { } }

        /// <summary>The result of the main form's check query (golemUpit), one row per check.</summary>
        public partial class stanje_unitaDataTable : TypedTable<stanje_unitaRow>
        {
            /// <summary>
            /// Twenty-one columns. Nine are long: the four ids, status and the four *_check_time
            /// columns. The other twelve, including timestamp and the *_state columns, are text.
            /// The row class has no getters, so row["status"] gives a boxed long or DBNull.
            /// </summary>
            public stanje_unitaDataTable() : base("stanje_unita", "idGrupe# idRutera# idTipaAkcije# idAkcije# hostname ip_address username password timestamp check_type groupname last_message status# arp_check_time# arp_state ping_check_time# state snmp_check_time# snmp_state signal_check_time# signal_state") { }
            internal stanje_unitaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new stanje_unitaRow(b); }
        }
        public partial class stanje_unitaRow : DataRow { internal stanje_unitaRow(DataRowBuilder b) : base(b) { } }

        public partial class za_alarmDataTable : TypedTable<za_alarmRow>
        {
            public za_alarmDataTable() : base("za_alarm", "") { }
            internal za_alarmDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new za_alarmRow(b); }
        }
        public partial class za_alarmRow : DataRow { internal za_alarmRow(DataRowBuilder b) : base(b) { } }

        public partial class tip_alarmaDataTable : TypedTable<tip_alarmaRow>
        {
            /// <summary>
            /// Two columns: the long idTipaAlarma and the text nazivAlarma, which alarm_akcija
            /// refers to by idTipaAlarma.
            /// </summary>
            public tip_alarmaDataTable() : base("tip_alarma", "idTipaAlarma# nazivAlarma") { }
            internal tip_alarmaDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tip_alarmaRow(b); }
        }
        public partial class tip_alarmaRow : DataRow { internal tip_alarmaRow(DataRowBuilder b) : base(b) { } }

        public partial class tabelaZaIzvestajeDataTable : TypedTable<tabelaZaIzvestajeRow>
        {
            public tabelaZaIzvestajeDataTable() : base("tabelaZaIzvestaje", "") { }
            internal tabelaZaIzvestajeDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new tabelaZaIzvestajeRow(b); }
        }
        public partial class tabelaZaIzvestajeRow : DataRow { internal tabelaZaIzvestajeRow(DataRowBuilder b) : base(b) { } }

        public partial class signalDataTable : TypedTable<signalRow>
        {
            public signalDataTable() : base("signal", "") { }
            internal signalDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new signalRow(b); }
        }
        public partial class signalRow : DataRow { internal signalRow(DataRowBuilder b) : base(b) { } }

        public partial class upload_firmware_reportDataTable : TypedTable<upload_firmware_reportRow>
        {
            /// <summary>
            /// Like the other empty specs, this table starts with no columns, and its row class
            /// adds only the constructor that DataTable calls through NewRowFromBuilder.
            /// </summary>
            public upload_firmware_reportDataTable() : base("upload_firmware_report", "") { }
            internal upload_firmware_reportDataTable(DataTable t) : base(t) { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder b) { return new upload_firmware_reportRow(b); }
        }
        public partial class upload_firmware_reportRow : DataRow { internal upload_firmware_reportRow(DataRowBuilder b) : base(b) { } }
    }
}
