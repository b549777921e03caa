using LorlaNo.Properties;
using System;
namespace LorlaNo
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private string dgvRouterId;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.TreeView groupsTree;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.DataGridView ruteriDataGridView;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblUpTime;
        private System.Windows.Forms.Label lblKernelRelease;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblMacAddress;
        private System.Windows.Forms.Label lblBroadcast;
        private System.Windows.Forms.Label lblSubnetmask;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblActivityTime;
        private System.Windows.Forms.Label lblSecondaryDns;
        private System.Windows.Forms.Label lblPrimaryDNS;
        private System.Windows.Forms.Label lblWanAddress;
        private System.Windows.Forms.Label lblSignalStrength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblLastInfo;
        private System.Windows.Forms.Label lblCellID;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.Label lblRevision;
        private System.Windows.Forms.Label lblModemSerialNumber;
        private System.Windows.Forms.Label lblModelName;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.BindingSource ruterDataSetBindingSource;
        private ruterDataSet ruterDataSet;
        private System.Windows.Forms.BindingSource ruterBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.ruterTableAdapter ruterTableAdapter;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripProgressBar progressBarStatus;
        private System.Windows.Forms.BindingSource ruterinfoBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.ruter_infoTableAdapter ruter_infoTableAdapter;
        private System.Windows.Forms.BindingSource fajlBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.fajlTableAdapter fajlTableAdapter;
        private System.Windows.Forms.BindingSource tipfajlaBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.tip_fajlaTableAdapter tip_fajlaTableAdapter;
        private LorlaNo.ruterDataSetTableAdapters.ruter_fajlTableAdapter ruter_fajlTableAdapter;
        private LorlaNo.ruterDataSetTableAdapters.ruter_komandaTableAdapter ruter_komandaTableAdapter;
        private System.Windows.Forms.ToolStripMenuItem newUnitToolStripMenuItem;
        private System.Windows.Forms.BindingSource ruterkomandaBindingSource;
        private System.Windows.Forms.BindingSource komandaBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.komandaTableAdapter komandaTableAdapter;
        private System.Windows.Forms.DataGridViewComboBoxColumn idKomandeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn idKomande;
        private System.Windows.Forms.DataGridViewTextBoxColumn extraOptions;
        private System.Windows.Forms.DataGridViewButtonColumn btnExecute;
        private System.Windows.Forms.DataGridViewButtonColumn btnRemove;
        private System.Windows.Forms.ToolStripMenuItem searchAndEditUnitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem newFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchAndEditFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem operationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newOperationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchAndEditOperationsToolStripMenuItem;
        private System.Windows.Forms.BindingSource ruterfajlBindingSource;
        private System.Windows.Forms.DataGridView dgvFiles;
        private System.Windows.Forms.ContextMenuStrip treeMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addGroupToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip treeNodeMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addGroupToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addUnitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addUnitToolStripMenuItem1;
        private System.Windows.Forms.ImageList listaIkonicaZaDrvo;
        private LorlaNo.ruterDataSetTableAdapters.grupa_monitoringTableAdapter grupa_monitoringTableAdapter;
        private LorlaNo.ruterDataSetTableAdapters.grupa_monitoring_ruterTableAdapter grupa_monitoring_ruterTableAdapter;
        private System.Windows.Forms.BindingSource stanjeunitaBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.stanje_unitaTableAdapter stanje_unitaTableAdapter;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem checksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iCMPPingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sNMPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aRPPingToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip unitContextMenu;
        private LorlaNo.ruterDataSetTableAdapters.alarm_akcijaTableAdapter alarm_akcijaTableAdapter1;
        private LorlaNo.ruterDataSetTableAdapters.email_alarmTableAdapter email_alarmTableAdapter1;
        private LorlaNo.ruterDataSetTableAdapters.sms_alarmTableAdapter sms_alarmTableAdapter1;
        private LorlaNo.ruterDataSetTableAdapters.event_alarmTableAdapter event_alarmTableAdapter1;
        private LorlaNo.ruterDataSetTableAdapters.notify_alarmTableAdapter notify_alarmTableAdapter1;
        private System.Windows.Forms.NotifyIcon notifyIconTray;
        private System.Windows.Forms.ToolStripMenuItem alarmsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem searchAndEditAlarmsToolStripMenuItem;
        private LorlaNo.ruterDataSetTableAdapters.za_alarmTableAdapter za_alarmTableAdapter1;
        private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startMonitoringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopMonitoringToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ruteriDataGridContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addAlarmToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteCheckToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem deleteUnitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firmwareFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem editUnitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addOperationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem statsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editAlarmsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem uploadFileToolStripMenuItem;
        private NavigationBarPanel navigationBarPanel1;
        private System.Windows.Forms.ToolStripMenuItem detachToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detachMonitoringWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem scanNetworkForZALDEDEXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addGroupToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem addCheckToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.TabControl tabData;
        private System.Windows.Forms.TabPage tabPageChecks;
        private System.Windows.Forms.TabPage tabPagefailedChecks;
        private System.Windows.Forms.DataGridView dataGridfailedChecks;
        private System.Windows.Forms.BindingSource failedChecksBindingSource;
        private ruterDataSet ruterDataSet1;
        private System.Windows.Forms.ContextMenuStrip failedChecksMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuAlarm;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem mnuEventLog;
        private System.Windows.Forms.ToolStripMenuItem mnuSMS;
        private System.Windows.Forms.ToolStripMenuItem mnuMail;
        private System.Windows.Forms.ToolStripMenuItem mnuBaloon;
        private System.Windows.Forms.ToolStripMenuItem mnuEditAlarm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem mnuStatistic;
        private System.Windows.Forms.ToolStripMenuItem mnuFindRouter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.ToolStripMenuItem siganlLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.DataGridViewComboBoxColumn idFajla;
        private System.Windows.Forms.DataGridViewButtonColumn View;
        private System.Windows.Forms.DataGridViewButtonColumn upload;
        private System.Windows.Forms.DataGridViewButtonColumn @remove;
        private System.Windows.Forms.Panel routerInfoPanel;
        private System.Windows.Forms.Panel groupInfoPanel;
        private System.Windows.Forms.GroupBox grpGroupInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.Label lblDownDevices;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label lblTotalDevices;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private LorlaNo.ruterDataSetTableAdapters.last_infoTableAdapter last_infoTableAdapter1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.ToolStripMenuItem editStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllChecksMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableAllChecksMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableAllChecksMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableAllChecksByRouterMenu;
        private System.Windows.Forms.ToolStripMenuItem disableAllChecksByRouterMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteAllChecksByRouterMenu;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostname;
        private System.Windows.Forms.DataGridViewTextBoxColumn groupname;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipaddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn checktypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timestampDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastmessageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn idAkcije1;
        private System.Windows.Forms.DataGridViewTextBoxColumn idTipaAkcije1;
        private System.Windows.Forms.Label lblKernelVersion;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ToolStripMenuItem exportThisNodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.ToolStripMenuItem importGroupToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog importFileDialog;
        private System.Windows.Forms.ToolStripMenuItem addCommandToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.DataGridViewImageColumn status_icon;
        private System.Windows.Forms.DataGridViewTextBoxColumn idGrupe;
        private System.Windows.Forms.DataGridViewTextBoxColumn idTipaAkcije;
        private System.Windows.Forms.DataGridViewTextBoxColumn idAkcije;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ip_address;
        private System.Windows.Forms.DataGridViewTextBoxColumn idRutera;
        private System.Windows.Forms.DataGridViewTextBoxColumn check_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn last_message;
        private System.Windows.Forms.DataGridViewTextBoxColumn state;
        private System.Windows.Forms.DataGridViewTextBoxColumn username;
        private System.Windows.Forms.DataGridViewTextBoxColumn timestamp;

        /// <summary>
        /// All children id's
        /// </summary>
        private System.Collections.Generic.Dictionary<int, string> _allChildrenOfSelectedGroupRouterIDs = new System.Collections.Generic.Dictionary<int, string>();
        private System.Collections.Generic.Dictionary<int, string> _allChildrenOfSelectedGroupGroupIDs = new System.Collections.Generic.Dictionary<int, string>();        

        /// <summary>
        /// Is window(monitoring form) detached
        /// </summary>
        public bool Deatached { get; set; }

        /// <summary>
        /// Refreshing rate
        /// </summary>
        public int refreshRate = 6000;

        private string serviceName = "MonitoringService";

        System.Drawing.Bitmap okIcon = Resources.pass;
        System.Drawing.Bitmap failedIcon = Resources.failed;
        System.Drawing.Bitmap stopIcon = Resources.stop;
        ruterDataSet.stanje_unitaDataTable LastChecksState = new ruterDataSet.stanje_unitaDataTable();

        System.Data.SQLite.SQLiteDataAdapter dataAdapter = new System.Data.SQLite.SQLiteDataAdapter();

        string golemUpit = string.Empty;
        System.ComponentModel.IContainer components;
        System.Collections.Generic.Dictionary<long,bool> id_state_array = new System.Collections.Generic.Dictionary<long, bool>();

        /// <summary>
        /// Is monitoring service running
        /// </summary>
        public static bool serviceRunning = false;
                
        public MainForm()
        {
            InitializeComponent();
            Text = Program.ProductData.Title;            
            //Initialize data adapter here
            dataAdapter.SelectCommand = this.stanje_unitaTableAdapter.Connection.CreateCommand();

            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append("select li.idGrupe, li.idRutera,li.idTipaAkcije,li.idAkcije, r.naziv_rutera as hostname, r.ipAdresa as ip_address,r.username,r.password, li.timestamp,");
            str.Append("ta.nazivAkcije as check_type, gm.nazivGrupe as groupname, ");
            str.Append("li.poruka as last_message, li.rezultatTesta as status,");
            str.Append("ar.periodProvere as arp_check_time, case ar.enabled when 1 then \"Turned on\" else  \"Turned off\"  end as arp_state,");
            str.Append("png.periodProvere as ping_check_time, case png.enabled when 1 then \"Turned on\" else (case ar.enabled when 1 then \"Turned on\" else (case sn.enabled when 1 then \"Turned on\" else (case sg.enabled when 1 then \"Turned on\" else \"Turned off\" end) end) end) end as state,");
            str.Append("sn.periodProvere as snmp_check_time,case sn.enabled when 1 then \"Turned on\" else \"Turned off\" end as snmp_state, ");
            str.Append("sg.periodProvere as signal_check_time,case sg.enabled when 1 then \"Turned on\" else \"Turned off\" end as signal_state ");
            str.Append("from last_info li left outer join ruter r on li.idRutera=r.idRutera ");
            str.Append("left outer join grupa_monitoring gm on li.idgrupe=gm.idgrupe ");
            str.Append("join tipakcije ta on li.idTipaAkcije=ta.idTipaAkcije ");
            str.Append("left outer join arp ar on ar.idAkcije = li.idAkcije and li.idTipaAkcije=2 ");
            str.Append("left outer join ping png on png.idAkcije = li.idAkcije and li.idTipaAkcije=1 ");
            str.Append("left outer join snmp sn on sn.idAkcije = li.idAkcije and li.idTipaAkcije=3 ");
            str.Append("left outer join signal sg on sg.idAkcije = li.idAkcije and li.idTipaAkcije=4");
            golemUpit = str.ToString();           
        }

        private void Form1_Load(System.Object sender, System.EventArgs e)
        {
            this.komandaTableAdapter.Fill(this.ruterDataSet.komanda);
            this.tip_fajlaTableAdapter.Fill(this.ruterDataSet.tip_fajla);
            this.fajlTableAdapter.Fill(this.ruterDataSet.fajl);
            this.ruter_infoTableAdapter.Fill(this.ruterDataSet.ruter_info);
            this.ruterTableAdapter.Fill(this.ruterDataSet.ruter);
            populateRoots();
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.TraverseTreeView));
            thread.IsBackground = true;
            thread.Start();
            StatusServiceThread();
        }

        private void populateRoots()
        {
            this.grupa_monitoringTableAdapter.ClearBeforeFill = true;
            this.grupa_monitoringTableAdapter.Fill(this.ruterDataSet.grupa_monitoring);
            groupsTree.Nodes.Clear();
            System.Windows.Forms.TreeNode root=null;
            GroupNode gr;
            foreach (ruterDataSet.grupa_monitoringRow dr in ruterDataSet.grupa_monitoring.Rows)
            {
                if (int.Parse(dr["idParnet"].ToString()) == -1)
                {
                    System.Console.WriteLine("\tRoot node is being generated.");
                    root = new System.Windows.Forms.TreeNode();
                    root.Text = dr["nazivGrupe"].ToString();
                    root.Name = dr["idGrupe"].ToString();
                    root.ToolTipText = dr["opisGrupe"].ToString();
                    root.ImageIndex = 0;
                    root.SelectedImageIndex = 0;
                    gr = new GroupNode();
                    gr.idGrupe = int.Parse(root.Name);
                    gr.nazivGrupe = root.Text;
                    gr.idParent = -1;
                    gr.opisGrupe = dr["opisGrupe"].ToString();
                    root.Tag = gr;
                    root.ContextMenuStrip = treeNodeMenuStrip;
                    //populate sublevels
                    populateSubLevel(root);

                    //add hosts
                    populateHosts(root, gr);
                    groupsTree.Nodes.Add(root);
                }
            }
        }
        public void populateSubLevel(System.Windows.Forms.TreeNode tn)
        {            
            ruterDataSet.grupa_monitoringDataTable dt = this.grupa_monitoringTableAdapter.GetDataBy1(((GroupNode)tn.Tag).idGrupe);
            
            System.Windows.Forms.TreeNode groupNode;
            GroupNode gr;            
            foreach (ruterDataSet.grupa_monitoringRow dr in dt.Rows)
            {                
                groupNode = new System.Windows.Forms.TreeNode();
                groupNode.Text = dr["nazivGrupe"].ToString();
                groupNode.Name = dr["idGrupe"].ToString();
                groupNode.ImageIndex = 0;
                groupNode.SelectedImageIndex = 0;
                gr = new GroupNode();
                gr.idGrupe = int.Parse(groupNode.Name);
                gr.nazivGrupe = groupNode.Text;
                gr.idParent = ((GroupNode)tn.Tag).idGrupe;
                gr.opisGrupe = dr["opisGrupe"].ToString();
                groupNode.Tag = gr;
                groupNode.ContextMenuStrip = treeNodeMenuStrip;
                //hosts
                populateHosts(groupNode, gr);
                populateSubLevel(groupNode);
                tn.Nodes.Add(groupNode);
            }
        }

        private void populateHosts(System.Windows.Forms.TreeNode tn, GroupNode gn)
        {
            //dohvati hostove po zadanoj grupi
            ruterDataSet.ruterDataTable dt = this.ruterTableAdapter.GetDataByGroup(gn.idGrupe);
            HostNode hn;
            ruterDataSet.grupa_monitoring_ruterDataTable tempDt;
            System.Windows.Forms.TreeNode child;
            foreach(ruterDataSet.ruterRow dr in dt.Rows)
            {
                hn = new HostNode();
                hn.hostCaption = dr["naziv_rutera"].ToString();
                hn.ipAddress = dr["ipAdresa"].ToString();
                hn.idGroup = gn.idGrupe;
                hn.idRutera = int.Parse(dr["idRutera"].ToString());
                tempDt = this.grupa_monitoring_ruterTableAdapter.GetDataByIdGrupeRutera(gn.idGrupe, hn.idRutera);
                this.grupa_monitoring_ruterTableAdapter.FillByIdGrupeRutera(tempDt,gn.idGrupe,hn.idRutera);
                populateAlarm(hn);//popunjavanje alarma koji su dodeljeni ruteru
                child = new System.Windows.Forms.TreeNode();
                child.Tag = hn;
                child.Text = hn.hostCaption;
                child.ImageIndex = 1;
                child.SelectedImageIndex = 1;
                child.ContextMenuStrip = unitContextMenu;
                System.Console.WriteLine(hn.ToString());
                tn.Nodes.Add(child);
            }
        }

        private readonly object refreshTreeLock = new object();

        /// <summary>
        /// Metoda koja u posebnoj niti obilazi stablo i oznacava cvorove u greski
        /// </summary>
        private void RefreshTreeView()
        {
            System.Windows.Forms.TreeView tview = this.groupsTree;            
            System.Windows.Forms.TreeNode temp = null;            
            
            // One walk at a time, so two refreshes never fire the same pending alarm twice.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(() => { lock (refreshTreeLock) {
                for (int i = 0; i < tview.Nodes.Count; i++)
                {
                    temp = tview.Nodes[i];                    
                    ((NodeObject)temp.Tag).Status = true;//oznaci cvor kao uspesno izvrsen
                    paint(temp, System.Drawing.Color.White);
                    for (int j = 0; j < temp.Nodes.Count; j++)
                    {                        
                        if (visitChildNodes(temp.Nodes[j]))
                        {
                            ((NodeObject)temp.Tag).Status = false;//oznaci cvor kao neuspesno izvrsen
                            paint(temp, System.Drawing.Color.LightPink);
                        }
                    }                    
                }
            } }));
            thread.Start();
        }

        /// <summary>
        /// Colours a node on the window's thread, which Mono does not do itself for the refresh's
        /// worker thread; a window closed meanwhile has nothing to colour.
        /// </summary>
        private void paint(System.Windows.Forms.TreeNode node, System.Drawing.Color color)
        {
            try { groupsTree.Invoke((System.Windows.Forms.MethodInvoker)(() => node.BackColor = color)); }
            catch (System.InvalidOperationException) { }
        }

        bool visitChildNodes(System.Windows.Forms.TreeNode node)
        {
            bool hasError = false;
            paint(node, System.Drawing.Color.White);
            if (node.Tag is HostNode)    
            {
                if (this.checkStatus(node))//hostnode, test mora da nije prosao
                {
                    ((NodeObject)node.Tag).Status = false;//oznaci cvor kao neuspesno izvrsen
                    paint(node, System.Drawing.Color.FromArgb(255, 190, 190));//oboji cvor
                    hasError = true;
                }
                else 
                    if (((NodeObject)node.Tag).Status == false)//cvor je bio u gresci, a sad je u redu, dodeli mu status da nije bio u gresci i uklonu bojicu 
                    {
                        ((NodeObject)node.Tag).Status = true;//oznaci cvor kao uspesno izvrsen                        
                        paint(node, System.Drawing.Color.White);//oboji cvor
                    }

            //AKTIVIRANJE ALARMA
                try
                {
                    HostNode host = (HostNode)node.Tag;
                    if (host.Alarms.Count > 0)
                    {
                        //PROCITAJ KOJI ALARM ZADOVOLJAVA ACTIVATION CONDITION,
                        //PO ID TIPA ALARMA PREKO KOJEG SE TO RADI SAZNACES OBJEKAT KOJI JE TIPA TIPALARMA
                        //POZIVAS METODU SKLADISTo SA PARAMETRIMA STATUSPROVERE I IDALARMA
                        System.Data.DataTable dt;
                        foreach (AlarmInterface ai in host.Alarms)
                        {
                            System.Console.WriteLine("ID tipa = " + ai.getIdTipa() + ", idAlarma=" + ai.getIdAlarma());
                            dt = this.za_alarmTableAdapter1.GetDataByAlarm(ai.getIdTipa(), ai.getIdAlarma());
                            if (dt.Rows.Count>0)
                            {
                                foreach (System.Data.DataRow dr in dt.Rows)
                                {
                                    string check_type = "";
                                    switch(dr["idTipaAkcije"].ToString())
                                    {
                                        case "1": check_type="PING";break;
                                        case "2": check_type="ARP"; break;
                                        case "3": check_type="SNMP"; break;
                                        case "4": check_type="signal"; break;
                                    }
                                    string message = host.hostCaption + " changed state to "+(dr["status"].ToString()=="1"?"ON":"OFF")+" for " + check_type + " check.";
                                    try
                                    {
                                        ai.executeAlarm(message, (dr["status"].ToString() == "1" ? true : false));
                                        this.za_alarmTableAdapter1.Delete(long.Parse(dr["idTipaAkcije"].ToString()), long.Parse(dr["idAkcije"].ToString()),
                                        long.Parse(dr["idTipaAlarma"].ToString()), long.Parse(dr["idAlarma"].ToString()));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        System.Console.WriteLine(ex.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    //cvor nema alarma
                    System.Console.WriteLine(ex.ToString());
                }
            }
            
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    if (visitChildNodes(node.Nodes[i]))
                    {
                        ((NodeObject)node.Tag).Status = false;//oznaci cvor kao neuspesno izvrsen
                        paint(node, System.Drawing.Color.FromArgb(255, 190, 190));//oboji cvor
                        hasError = true;
                    }
                }
            return hasError;
        }
        
    }
}
