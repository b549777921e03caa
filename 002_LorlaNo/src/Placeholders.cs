using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

// Forms and types later issues write. Each exists here only with the constructors and members its
// callers use; an issue that writes one for real deletes its block here.
namespace LorlaNo
{
    // ---- Groups ----
    // Issue 5 (Groups) fills AddGroup.
    internal class AddGroup : Form { public AddGroup(int idParent, TreeView tree, ContextMenuStrip menu) { } }
    // Issue 5 (Groups) fills RenameGroup.
    internal class RenameGroup : Form { public RenameGroup(GroupNode group, MainForm mf, TreeNode node) { } }
    // Issue 5 (Groups) fills StatisticsGroup.
    internal class StatisticsGroup : Form { public StatisticsGroup(TreeNode node, int devices, int downDevices) { } }

    // ---- Units ----
    // Issue 6 (Units) fills frmNewUnit.
    internal class frmNewUnit : Form
    {
        public frmNewUnit(MainForm mf, GroupNode group, TreeNode node) { }
        public void clearToolstripLabel() { }
    }
    // Issue 6 (Units) fills AdvancedSearch.
    internal class AdvancedSearch : Form
    {
        public AdvancedSearch(MainForm mf) { }
        public AdvancedSearch(MainForm mf, int[] ids) { }
    }
    // Issue 6 (Units) fills ScanNetworkForRouters.
    internal class ScanNetworkForRouters : Form
    {
        public Hashtable sviRuteri = new Hashtable();
        public ScanNetworkForRouters(MainForm mf, GroupNode group, TreeNode node) { }
        public void onEnquiryFinished(DataTable table) { }
        public void setLabelText(string text, bool b) { }
        public void setProgrressBarMarque() { }
    }
    // Issue 6 (Units) fills Router.
    internal class Router
    {
        public bool enable, start;
        public string auth, dialString, imei, initialString, ipAddress, netmask, password, provider, retry, username;
    }

    // ---- Checks ----
    // Issue 7 (Checks) fills AddCheck.
    internal class AddCheck : Form
    {
        public AddCheck(TreeNode node, int checkType, MainForm mf) { }
        public AddCheck(string deviceName, string address, DataTable dt, int idTipaAkcije, MainForm mf) { }
    }
    // Issue 7 (Checks) fills Statistics.
    internal class Statistics : Form { public Statistics(int idGroup, int idRutera, int idTipaAkcije, int idAkcije) { } }

    // ---- Alarms ----
    // Issue 8 (Alarms) fills AlarmFormDialog.
    internal class AlarmFormDialog : Form { public AlarmFormDialog(TreeView tree, int alarmType) { } }
    // Issue 8 (Alarms) fills AlarmCheck.
    internal class AlarmCheck : Form { public AlarmCheck(long idTipaAkcije, long idAkcije, int alarmType) { } }
    // Issue 8 (Alarms) fills EditSpecificAlarm.
    internal class EditSpecificAlarm : Form
    {
        public event EventHandler<AlarmChangedArgs> AlarmChanged;
        public EditSpecificAlarm(int idTipaAlarma, int idAlarma, int idRutera) { }
    }
    // Issue 8 (Alarms) fills SmsAlarm.
    internal class SmsAlarm : AlarmInterface
    {
        int idAlarma;
        public SmsAlarm(int idAlarma, string gatewayIp, int gatewayPort, string destination, string success, string failure) { this.idAlarma = idAlarma; }
        public override int getIdAlarma() { return idAlarma; }
        public override int getIdTipa() { return 2; }
        public override string getType() { return "Sms"; }
        public override void executeAlarm(string alarmText, bool isUp) { }
    }
    // Issue 8 (Alarms) fills EventLogAlarm.
    internal class EventLogAlarm : AlarmInterface
    {
        int idAlarma;
        public EventLogAlarm(int idAlarma, EventLogEntryType type, string success, string failure) { this.idAlarma = idAlarma; }
        public override int getIdAlarma() { return idAlarma; }
        public override int getIdTipa() { return 4; }
        public override string getType() { return "EventLog"; }
        public override void executeAlarm(string alarmText, bool isUp) { }
    }

    // ---- Files ----
    // Issue 9 (Files) fills Files.
    internal class Files : Form { public Files(MainForm mf) { } }
    // Issue 9 (Files) fills frmEditFile.
    internal class frmEditFile : Form { public frmEditFile(MainForm mf) { } }
    // Issue 9 (Files) fills AddFileToUnitForm.
    internal class AddFileToUnitForm : Form { public AddFileToUnitForm(int idRutera, int fileType, MainForm mf, string hostCaption, string ipAddress) { } }
    // Issue 9 (Files) fills ViewFileContent.
    internal class ViewFileContent : Form { public ViewFileContent(byte[] content, bool flag, ruterDataSet.fajlDataTable table) { } }
    // Issue 9 (Files) fills UploadFrm.
    internal class UploadFrm : Form
    {
        public UploadFrm(int n) { }
        public void addRow(FirmwareReport r) { }
    }
    // Issue 9 (Files) fills UploadGroupFile.
    internal class UploadGroupFile : Form { public UploadGroupFile(TreeNode node) { } }
    // Issue 9 (Files) fills UploadFilesGrupe (the upload and the router field); issue 10's part is UploadFilesGrupe.Commands.cs.
    internal partial class UploadFilesGrupe
    {
        public UploadFilesGrupe(ruterDataSet.fajlRow file, string mode, ruterDataSet.ruterRow router, UploadFrm form) { }
        ruterDataSet.ruterRow router;
        public void uploadFile() { }
    }

    // ---- Issue 11 ----
    // Issue 11 fills AboutBox.
    internal class AboutBox : Form { }
    // Issue 11 fills Form3.
    internal class Form3 : Form { }
    // Issue 11 fills ExportDataSet (export and import of a group subtree).
    public partial class ExportDataSet : DataSet
    {
        public partial class grupa_monitoringDataTable : DataTable { }
        public partial class ruterDataTable : DataTable { }
        public partial class checksDataTable : DataTable { }
        public partial class pingDataTable : DataTable { }
        public partial class arpDataTable : DataTable { }
        public partial class snmpDataTable : DataTable { }
        public partial class signalDataTable : DataTable { }
        public partial class grupa_monitoring_ruterDataTable : DataTable { }
        public partial class grupa_monitoringRow : DataRow
        {
            internal grupa_monitoringRow(DataRowBuilder rb) : base(rb) { }
            public long idGrupe => (long)this["idGrupe"];
            public void SetidParnetNull() { this["idParnet"] = DBNull.Value; }
        }
        public partial class ruterRow : DataRow
        {
            internal ruterRow(DataRowBuilder rb) : base(rb) { }
            public long idRutera => (long)this["idRutera"];
        }
        public grupa_monitoringDataTable grupa_monitoring { get; } = new grupa_monitoringDataTable();
        public ruterDataTable ruter { get; } = new ruterDataTable();
        public checksDataTable checks { get; } = new checksDataTable();
        public pingDataTable ping { get; } = new pingDataTable();
        public arpDataTable arp { get; } = new arpDataTable();
        public snmpDataTable snmp { get; } = new snmpDataTable();
        public signalDataTable signal { get; } = new signalDataTable();
        public grupa_monitoring_ruterDataTable grupa_monitoring_ruter { get; } = new grupa_monitoring_ruterDataTable();
    }
}

// Issue 11 fills the ExportDataSet adapters.
namespace LorlaNo.ExportDataSetTableAdapters
{
    using LorlaNo.ruterDataSetTableAdapters;

    public partial class grupa_monitoringTableAdapter : AdapterBase
    {
        public int FillByIdGrupe(ExportDataSet.grupa_monitoringDataTable t, long idGrupe) { return 0; }
        public int FillByParent(ExportDataSet.grupa_monitoringDataTable t, long idParnet) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class ruterTableAdapter : AdapterBase
    {
        public int FillByIdGrupe(ExportDataSet.ruterDataTable t, long idGrupe) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class checksTableAdapter : AdapterBase { public int FillByGroup(ExportDataSet.checksDataTable t, long idGrupe) { return 0; } }
    public partial class pingTableAdapter : AdapterBase
    {
        public int FillByIdRutera(ExportDataSet.pingDataTable t, long idRutera) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class arpTableAdapter : AdapterBase
    {
        public int FillByIdRutera(ExportDataSet.arpDataTable t, long idRutera) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class snmpTableAdapter : AdapterBase
    {
        public int FillByIdRutera(ExportDataSet.snmpDataTable t, long idRutera) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class signalTableAdapter : AdapterBase
    {
        public int FillByIdRutera(ExportDataSet.signalDataTable t, long idRutera) { return 0; }
        public int Insert(ExportDataSet ds) { return 0; }
    }
    public partial class grupa_monitoring_ruterTableAdapter : AdapterBase
    {
        public int FillByIdGrupe(ExportDataSet.grupa_monitoring_ruterDataTable t, long idGrupe) { return 0; }
        public int Update(ExportDataSet.grupa_monitoring_ruterDataTable t) { return 0; }
    }
}
