/*
 * Handles the main form's group tree, its file and check grids, and the controls for the
 * monitoring service. Selecting a tree node decides what the grids show. A group node gathers the
 * group and router ids of every host below it and runs one query over them. A host node fills the
 * grid for that single host and loads its details, files and commands. Dialogs that change data
 * report back through reflectDataChanges, which rebuilds the tree while keeping expansion and
 * selection. Service start, stop, restart and polling run on background threads and pass their
 * status to the UI thread through setStatusTextAndColor, which keeps serviceRunning and the
 * start/stop menu items in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.ServiceProcess;
using System.Data.SQLite;
using System.Net;

namespace LorlaNo
{
    public partial class MainForm : Form
    {
        #region Files and groups

        /// <summary>
        /// Handles clicks in the file grid's button columns by checking the column name. "View"
        /// opens the file content, "upload" sends the file to the current router after a prompt,
        /// and "remove" unlinks the file from the current router and reloads the grid. Every branch
        /// reads the file id from the clicked row's idFajla cell. Clicks in any other column do
        /// nothing.
        /// </summary>
        private void dgvFiles_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvFiles.Columns[e.ColumnIndex].Name == "View")
            {
                // Find returns a table and only its first row is used, so the id must exist. The
                // second argument to ViewFileContent is true only when the file's type id is 2.
                ruterDataSet.fajlDataTable tempFT2 = this.fajlTableAdapter.Find(Int64.Parse(dgvFiles.Rows[e.RowIndex].Cells["idFajla"].Value.ToString()));
                new ViewFileContent(tempFT2[0].sadrzaj_fajla, tempFT2[0].idTipaFajla == 2, tempFT2).Show();
            }
            else if (this.dgvFiles.Columns[e.ColumnIndex].Name == "upload")
            {
                // The target is RouterParams.currentRouterId, which was set when a host node was
                // selected, not a value taken from the clicked row.
                ruterDataSet.ruterDataTable tempRT = this.ruterTableAdapter.Find(RouterParams.currentRouterId);
                ruterDataSet.ruterRow tr = (ruterDataSet.ruterRow)tempRT.Rows[0];
                ruterDataSet.fajlDataTable tempfTable = this.fajlTableAdapter.Find(Int64.Parse(dgvFiles.Rows[e.RowIndex].Cells["idFajla"].Value.ToString()));
                // The type's NazivTipa is shown in the prompt and later decides whether the upload
                // runs in "firmware" or "config" mode.
                ruterDataSet.tip_fajlaDataTable tempFtTable = this.tip_fajlaTableAdapter.Find(((ruterDataSet.fajlRow)tempfTable.Rows[0]).idTipaFajla);
                String naz = ((ruterDataSet.tip_fajlaRow)tempFtTable.Rows[0]).NazivTipa;
                if (MessageBox.Show("You are about to upload " + naz + " to " + tr.naziv_rutera + " unit, with " + tr.ipAdresa + " IP address. Do you wish to proceed?", "Upload firmware", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                {
                    ruterDataSet.fajlRow fr = (ruterDataSet.fajlRow)(tempfTable.Rows[0]);

                    // The report form gets one row describing this router before the upload thread
                    // starts.
                    UploadFrm frm = new UploadFrm(1);

                    String grupaRutera;
                    // The group name comes from the selected node when it is a group, otherwise
                    // from its parent, so a selected host is expected to sit directly under a
                    // group node.
                    if (groupsTree.SelectedNode.Tag is GroupNode)
                    {
                        grupaRutera = (groupsTree.SelectedNode.Tag as GroupNode).nazivGrupe;
                    }
                    else
                    {
                        grupaRutera = (groupsTree.SelectedNode.Parent.Tag as GroupNode).nazivGrupe;
                    }
                    frm.addRow(new FirmwareReport((int)tr.idRutera, tr.naziv_rutera, grupaRutera, tr.ipAdresa, fr.verzija));


                    // The type-name search ignores case. A name such as "Router Firmware" selects
                    // "firmware", and every name without that word selects "config".
                    UploadFilesGrupe gp = new UploadFilesGrupe(fr, (naz.IndexOf("firmware",StringComparison.InvariantCultureIgnoreCase)!=-1)?"firmware":"config", tr, frm);
                    // The upload runs on its own thread while ShowDialog blocks this handler, so
                    // the UI thread stays free to run the modal report form while gp.uploadFile
                    // works.
                    Thread loadData = new Thread(gp.uploadFile);
                    loadData.Start();
                    frm.ShowDialog();
                }

            }
            else if (this.dgvFiles.Columns[e.ColumnIndex].Name == "remove")
            {
                // Deletes only the link between the current router and the file, keyed by both
                // ids. The grid is then reloaded with the file type chosen in cmbFileType as the
                // filter.
                this.ruter_fajlTableAdapter.Delete(RouterParams.currentRouterId, dgvFiles.Rows[e.RowIndex].Cells["idFajla"].Value);
                this.ruter_fajlTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_fajl, RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Passes -1 where the other add-group item passes the selected node's id.
        /// </summary>
        private void addGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddGroup ag = new AddGroup(-1, groupsTree, treeNodeMenuStrip);
            ag.ShowDialog();
        }


        private void addGroupToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The selected node's Name must hold a numeric id, or Int32.Parse throws.
            AddGroup ag = new AddGroup(Int32.Parse(groupsTree.SelectedNode.Name.ToString()), groupsTree, treeNodeMenuStrip);
            ag.ShowDialog();
        }

        private void addUnitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The Tag is cast to GroupNode, so this item works only when a group node is selected;
            // a host node makes the cast throw.
            frmNewUnit fNU = new frmNewUnit(this, (GroupNode)groupsTree.SelectedNode.Tag, groupsTree.SelectedNode);
            fNU.ShowDialog();
        }

        /// <summary>
        /// Drives the right-hand views from the tree selection. A null sender marks a call from
        /// afterSelect, which makes this handler call RefreshTreeView first. A group node reloads
        /// the combined grid through getGroupNodes and shows the group's name and description. A
        /// host node hides the group panel, stores the group and router ids, fills the grid for
        /// that host and refreshes its details. In every case the failed-checks grid is refilled
        /// afterwards.
        /// </summary>
        private void groupsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (sender == null)
            {
                RefreshTreeView();
            }

            NodeObject no = (NodeObject)groupsTree.SelectedNode.Tag;
            if (no is GroupNode)
            {
                getGroupNodes();

                lblGroupName.Text = (no as GroupNode).nazivGrupe;
                txtDescription.Text = (no as GroupNode).opisGrupe;
                
            }
            // row carries the current row index of the grid being refilled, so the cursor can be
            // put back after the fill. It is reused for the failed-checks grid; if that grid has
            // no current row, the value left from the host branch, or 0, is used.
            int row = 0;
            if (no is HostNode)
            {
                HostNode hNode = (HostNode)no;
                groupInfoPanel.Visible = false;
                row = 0;
                if (ruteriDataGridView.CurrentRow != null)
                {
                    row = ruteriDataGridView.CurrentRow.Index;
                }
                // The upload, remove and refresh helpers read these static ids, so they must be
                // set before RefreshRouterInfo runs.
                RouterParams.currentGroupId = hNode.idGroup;
                RouterParams.currentRouterId = hNode.idRutera;
                this.stanje_unitaTableAdapter.FillGlavnaTebela(this.ruterDataSet.stanje_unita, hNode.idRutera, hNode.idGroup);
                // The saved index is applied only if the refilled grid still has that many rows.
                // For example, a saved row 5 with only 3 rows leaves the position the fill
                // produced.
                if (row >= 0 && row <= ruteriDataGridView.Rows.Count - 1)
                {
                    ruteriDataGridView.CurrentCell = ruteriDataGridView.Rows[row].Cells[0];
                }
                RefreshRouterInfo();
            }
            navigationBarPanel1.Refresh();
            if (dataGridfailedChecks.CurrentRow != null)
            {
                row = dataGridfailedChecks.CurrentRow.Index;
            }
            // The selection is cleared before the refill, so no stale selection points at rows
            // that the fill replaces.
            dataGridfailedChecks.ClearSelection();
            stanje_unitaTableAdapter.FillfailedChecks(ruterDataSet1.stanje_unita);
            
            if (row >= 0 && row <= dataGridfailedChecks.Rows.Count - 1)
            {
                dataGridfailedChecks.CurrentCell = dataGridfailedChecks.Rows[row].Cells[0];
            }
        }

        /// <summary>
        /// Loads the stored details of the selected host into the info fields and reloads its file
        /// and command grids. It does nothing unless a host node is selected. When no ruter_info
        /// row exists, a new, unfilled RouterParams is passed instead of the previous host's
        /// values.
        /// </summary>
        private void RefreshRouterInfo()
        {
            if (groupsTree.SelectedNode != null && groupsTree.SelectedNode.Tag is HostNode)
            {

                // idRutera is turned into text and parsed back, giving the long that
                // FindByIdRutera takes.
                ruterDataSet.ruter_infoDataTable ruter_Info = this.ruter_infoTableAdapter.FindByIdRutera(long.Parse((groupsTree.SelectedNode.Tag as HostNode).idRutera.ToString()));
                if (ruter_Info.Rows.Count > 0)
                {
                    RouterParams rp = new RouterParams();

                    // Only the first row is used. Several property names differ from their
                    // columns: KernelRelease takes kernelRevision, ProductInfo takes modemModel
                    // and RouterID takes modemSerialNumber.
                    ruterDataSet.ruter_infoRow row = (ruterDataSet.ruter_infoRow)ruter_Info.Rows[0];
                    rp.ActivityTime = row.activityTime;
                    rp.Broadcast = row.broadcast;
                    rp.CellID = row.cellId;
                    rp.FirmwareVersion = row.firmwareVersion;
                    rp.IDRutera = row.idRutera;
                    rp.IPAddress = row.ipAddress;
                    rp.KernelVersion = row.kernelVersion;
                    rp.KernelRelease = row.kernelRevision;
                    rp.MACAddress = row.macAddress;
                    rp.Model = row.model;
                    rp.OperatorInfo = row._operator;
                    rp.PrimaryDns = row.primaryDNS;
                    rp.ProductInfo = row.modemModel;
                    rp.RevisionInfo = row.revision;
                    rp.RouterID = row.modemSerialNumber;
                    rp.SecondaryDns = row.secondaryDNS;
                    rp.Signal_info = row.signalStrength;
                    rp.SubnetMask = row.subnetMask;
                    rp.UpTime = row.upTime;
                    rp.WanAddress = row.wanAddress;
                    rp.LastInfo = row.lastInfo;
                    fillInfoTextFields(rp, false);
                }
                else
                {
                    fillInfoTextFields(new RouterParams(), false);
                }
                // A parse failure on cmbFileType's value, or a failed fill, is shown in a message
                // box instead of propagating out of the selection handler.
                try
                {
                    this.ruter_fajlTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_fajl, RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString()));
                    this.ruter_komandaTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_komanda, RouterParams.currentRouterId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show( ex.Message);
                }
            }
        }

        #region traverese all children methods
        /// <summary>
        /// Returns the given group followed by every group nested beneath it at any depth, in
        /// depth-first order. For example, A holding B (which holds C) and D gives A, B, C, D. It
        /// is static, so it needs only the TreeNode and not the form.
        /// </summary>
        internal static List<GroupNode> GetAllGroups(TreeNode treeNode)
        {
            List<GroupNode> groups = new List<GroupNode>();
            //The clicked on node is a host and not group so we return null
            if (treeNode.Tag is HostNode)
            {
                return null;
            }

            groups.Add(treeNode.Tag as GroupNode);

            groups.AddRange(FindSubGroups(treeNode));

            return groups;

        }

        /// <summary>
        /// Collects group tags depth-first, each parent before its children. Host nodes are skipped
        /// and their children are never visited.
        /// </summary>
        private static List<GroupNode> FindSubGroups(TreeNode groupNode)
        {
            List<GroupNode> groups = new List<GroupNode>();

            foreach (TreeNode treeNode in groupNode.Nodes)
            {
                if (treeNode.Tag is GroupNode)
                {
                    groups.Add(treeNode.Tag as GroupNode);
                    groups.AddRange(FindSubGroups(treeNode));
                }
            }
            return groups;
        }

        /// <summary>
        /// Refills the main grid for a selected group. It gathers the group and router ids of every
        /// host below the group, then appends "where li.idGrupe in (...) and li.idRutera in (...)"
        /// to golemUpit and fills stanje_unita through dataAdapter. GroupIds and RouterIds supply
        /// the two lists and are read only after the traversal has refilled the id dictionaries.
        /// </summary>
        private void getGroupNodes()
        {

            if (this.groupsTree.SelectedNode.Tag is HostNode)
            {
                return;
            }
            int row = 0;
            if (ruteriDataGridView.CurrentRow != null)
            {
                row = ruteriDataGridView.CurrentRow.Index;
            }
            // This must run before the count check below, because that check reads the
            // dictionaries this call fills.
            traverseAllChildrenOfSelectedGroup(this.groupsTree.SelectedNode);

            // When no group id was collected, the grid and the navigation bar are emptied and no
            // query is run.
            if (this._allChildrenOfSelectedGroupGroupIDs.Count < 1)
            {
                this.ruterDataSet.stanje_unita.Clear();
                this.navigationBarPanel1.setArray(null);
                this.navigationBarPanel1.Refresh();
                return;
            }
            // The command text is replaced on every call, so SelectCommand always holds the filter
            // of the group that was selected last.
            StringBuilder query = new StringBuilder(golemUpit);
            query.Append(" where li.idGrupe in ");
            query.Append("(" + GroupIds + ")");
            query.Append(" and li.idRutera in ");
            query.Append("(" + RouterIds + ")");
            (this.dataAdapter.SelectCommand as SQLiteCommand).CommandText = query.ToString();
            // The old rows are cleared before Fill, so rows from the previously selected group do
            // not stay mixed in.
            this.ruteriDataGridView.ClearSelection();
            this.ruterDataSet.stanje_unita.Clear();
            this.dataAdapter.Fill(this.ruterDataSet.stanje_unita);
            if (row >= 0 && row <= ruteriDataGridView.Rows.Count - 1)
            {
                ruteriDataGridView.CurrentCell = ruteriDataGridView.Rows[row].Cells[0];
            }

        }

        /// <summary>
        /// Clears both id dictionaries under thisLock, then walks every child of the given node.
        /// Only host nodes add entries, so a group holding subgroups but no hosts ends with empty
        /// dictionaries. A host passed in also leaves them empty.
        /// </summary>
        private void traverseAllChildrenOfSelectedGroup(TreeNode tview)
        {
            lock (thisLock)
            {
                this._allChildrenOfSelectedGroupGroupIDs.Clear();
                this._allChildrenOfSelectedGroupRouterIDs.Clear();
            }
            if (tview.Tag is HostNode)
            {
                return;
            }
            foreach (TreeNode node in tview.Nodes)
            {

                visitChildNodesClean(node);

            }

        }

        /// <summary>
        /// A host node adds its idGroup and idRutera, each key only once thanks to the ContainsKey
        /// checks, because many hosts share a group id. All children are then visited whatever the
        /// node's type. For example, two hosts in group 7 with routers 10 and 11 give group keys
        /// {7} and router keys {10, 11}, each stored with its own text as the value.
        /// </summary>
        private void visitChildNodesClean(TreeNode node)
        {
            if (node.Tag is HostNode)
            {
                lock (thisLock)
                {
                    if (!this._allChildrenOfSelectedGroupGroupIDs.ContainsKey((node.Tag as HostNode).idGroup))
                    {
                        this._allChildrenOfSelectedGroupGroupIDs.Add((node.Tag as HostNode).idGroup, (node.Tag as HostNode).idGroup.ToString());
                    }
                    if (!this._allChildrenOfSelectedGroupRouterIDs.ContainsKey((node.Tag as HostNode).idRutera))
                    {
                        this._allChildrenOfSelectedGroupRouterIDs.Add((node.Tag as HostNode).idRutera, (node.Tag as HostNode).idRutera.ToString());
                    }
                }

            }
            foreach (TreeNode childNode in node.Nodes)
            {
                visitChildNodesClean(childNode);
            }
        }
        #endregion
         #endregion

        #region Unit options and controll
        /// <summary>
        /// A double-click on a data row reads the check's type id, check id, host name and IP
        /// address from that row and passes them to EditCheck. Header clicks carry row index -1 and
        /// are ignored.
        /// </summary>
        private void ruteriDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                Int32 idTipaAkcije = int.Parse(ruteriDataGridView.Rows[e.RowIndex].Cells["idTipaAkcije"].Value.ToString());
                Int32 idAkcije = int.Parse(ruteriDataGridView.Rows[e.RowIndex].Cells["idAkcije"].Value.ToString());
                string host = ruteriDataGridView.Rows[e.RowIndex].Cells["hostnameDataGridViewTextBoxColumn"].Value.ToString();
                string ipAddress = ruteriDataGridView.Rows[e.RowIndex].Cells["ip_address"].Value.ToString();
                EditCheck(host, ipAddress, idTipaAkcije, idAkcije);
            }
        }
        #endregion

        #region Service controll

        /// <summary>
        /// Re-runs the tree-selection logic, forwarding itself to the UI thread when called from
        /// another thread; Invoke failures are written to the console. If the tree has nodes, it
        /// calls groupsTree_AfterSelect with a null sender. An empty tree instead clears the
        /// navigation bar, both stanje_unita tables and the labels.
        /// </summary>
        public void afterSelect()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    // Invoke blocks the calling background thread until the UI thread has run the
                    // call.
                    TraverseDelegat invoker = new TraverseDelegat(afterSelect);
                    this.Invoke(invoker);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            else
            {
                if (this.groupsTree.Nodes.Count > 0)
                {
                    TreeViewEventArgs tw = new TreeViewEventArgs(this.groupsTree.SelectedNode);
                    this.groupsTree_AfterSelect(null, tw);
                }
                else
                {
                    if (this.navigationBarPanel1.getRowCount() > 0)
                    {
                        this.navigationBarPanel1.setArray(null);
                        this.navigationBarPanel1.Refresh();
                    }
                    this.ruterDataSet.stanje_unita.Clear();
                    this.ruterDataSet1.stanje_unita.Clear();
                    this.lblDownDevices.Text = string.Empty;
                    this.lblTotalDevices.Text = string.Empty;
                    this.lblGroupName.Text = string.Empty;
                    this.txtDescription.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Calls RefreshChecks and then sleeps refreshRate milliseconds in a loop. The method never
        /// returns, so it has to run on its own thread.
        /// </summary>
        public void TraverseTreeView()
        {
            while (true)
            {
                this.RefreshChecks();
                Thread.Sleep(refreshRate);
            }
        }

        /// <summary>
        /// Starts the service named serviceName and waits up to 15 seconds for the Running state
        /// before updating the status bar. If the start fails or the wait runs out, WaitForStatus
        /// throws, the error is written through TextFile.debugWrite and the status text stays as it
        /// was. The call blocks, so the UI reaches it through StartServiceThread.
        /// </summary>
        public void StartService()
        {
            // Start the service, and wait until its status is "Running".
            int Timeout = 15000;
            ServiceController sc = new ServiceController();
            sc.ServiceName = serviceName;
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(Timeout);
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                setStatusTextAndColor("Monitoring service is up and running",System.Drawing.Color.Green);  
            }
            catch(Exception ex)
            {
                TextFile.debugWrite(ex.Message + "\n" + ex.StackTrace);
            }
            
        }
        
        /// <summary>
        /// Follows the same pattern as StartService, but for stopping the service; errors go only
        /// to the console.
        /// </summary>
        public void StopService()
        {

            // Stop the service, and wait until its status is "Stopped".
            ServiceController sc = new ServiceController(serviceName);
            try
            {
                int Timeout = 15000;
                TimeSpan timeout = TimeSpan.FromMilliseconds(Timeout);
                sc.Stop();
                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                setStatusTextAndColor("Monitoring is stopped.", System.Drawing.Color.Red);
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Stops the service if it is running, then starts it, within one shared 30 second budget.
        /// The time spent stopping, measured with Environment.TickCount, is subtracted from the
        /// start timeout. For example, a stop that takes 12000 ms leaves 18000 ms for the service
        /// to reach Running.
        /// </summary>
        public void RestartService()
        {

            ServiceController sc = new ServiceController(serviceName);
            try
            {
                // Count the elapsed time. 
                int Timeout = 30000;
                int millisec1 = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(Timeout);

                // Stop the service if it is running.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                // Count the elapsed time. 
                int millisec2 = Environment.TickCount;
                timeout = TimeSpan.FromMilliseconds(Timeout - (millisec2 - millisec1));

                // Restart the service.
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                setStatusTextAndColor("Monitoring is up and running.", System.Drawing.Color.Green);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

        }

        /// <summary>
        /// Polls the service every 2 seconds, forever. Refresh is needed because ServiceController
        /// keeps the last Status it read until refreshed. Running and Stopped update the status bar
        /// and serviceRunning, while pending states leave both unchanged. Any exception, such as
        /// the service being absent, is swallowed and polling goes on.
        /// </summary>
        public void ServiceStatus()
        {
            ServiceController sc = new ServiceController(serviceName);
            while (true)
            {
                try
                {
                    sc.Refresh();
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        setStatusTextAndColor("Monitoring is up and running.", System.Drawing.Color.Green);  
                        serviceRunning = true;
                    }
                    else if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        setStatusTextAndColor("Monitoring is stopped.", System.Drawing.Color.Red);
                        serviceRunning = false;
                    }
                }
                catch (Exception)
                {
                    
                }
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Each of these wrappers runs a blocking service call on a new background thread. The UI
        /// thread never waits, and the thread does not keep the process alive after the form
        /// closes.
        /// </summary>
        public void StartServiceThread()
        {
            Thread starter = new Thread(this.StartService);
            starter.IsBackground = true;
            starter.Start();
        }

        public void StopServiceThread()
        {
            Thread stopper = new Thread(this.StopService);
            stopper.IsBackground = true;
            stopper.Start();
        }

        public void RestartServiceThread()
        {
            Thread restarter = new Thread(this.RestartService);
            restarter.IsBackground = true;
            restarter.Start();
        }

        /// <summary>
        /// The polling thread is a background thread, so its endless loop ends when the process
        /// exits.
        /// </summary>
        public void StatusServiceThread()
        {
            Thread statsChecker = new Thread(this.ServiceStatus);
            statsChecker.IsBackground = true;
            statsChecker.Start();
        }

        /// <summary>
        /// Sets the status label from any thread by calling itself again on the UI thread through
        /// Invoke. The colour also carries the state: Red sets serviceRunning to false, Green sets
        /// it to true, and any other colour leaves it unchanged. The start item is then enabled
        /// only while stopped and the stop item only while running.
        /// </summary>
        public void setStatusTextAndColor(string text, System.Drawing.Color color)
        {
            if (this.InvokeRequired)
            {
                SetTextAndColor invoker = new SetTextAndColor(setStatusTextAndColor);
                this.Invoke(invoker, new object[] { text, color });
            }
            else
            {
                this.toolStripStatusLabel1.ForeColor = color;
                this.toolStripStatusLabel1.Text = text;
                if(color == Color.Red)
                {
                    serviceRunning = false;
                }
                else if (color == Color.Green)
                {
                    serviceRunning = true;
                }
                startMonitoringToolStripMenuItem.Enabled = !serviceRunning;
                stopMonitoringToolStripMenuItem.Enabled = serviceRunning;

            }
        }
        #endregion

        #region Adding checks
        /// <summary>
        /// The three add-check items pass the selected node and their Type_checks value to
        /// AddCheck. Unlike the alarm dialogs, their dialog result is not passed to
        /// reflectDataChanges.
        /// </summary>
        private void iCMPPingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddCheck form = new AddCheck(groupsTree.SelectedNode, (int)Type_checks.pingCheck, this);
            form.ShowDialog(this);
        }

        private void sNMPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddCheck form = new AddCheck(groupsTree.SelectedNode, (int)Type_checks.snmpCheck, this);
            form.ShowDialog(this);
        }

        private void aRPPingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddCheck form = new AddCheck(groupsTree.SelectedNode, (int)Type_checks.arpCheck, this);
            form.ShowDialog(this);
        }

        /// <summary>
        /// The alarm dialogs send their result to reflectDataChanges, so pressing OK rebuilds the
        /// tree.
        /// </summary>
        private void systemEventLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlarmFormDialog form = new AlarmFormDialog(groupsTree,(int)Type_checks.erroLogCheck);
            DialogResult dr = form.ShowDialog(this);
            reflectDataChanges(dr);

        }

        /// <summary>
        /// Only DialogResult.OK triggers a refresh: the expansion state is saved, then the tree is
        /// rebuilt from it. Cancel or any other result leaves the tree as it is.
        /// </summary>
        internal void reflectDataChanges(DialogResult dr)
        {
            switch (dr)
            {
                case System.Windows.Forms.DialogResult.OK:
                    this.saveExpandState();
                    restoreTreeViewState(id_state_array);
                    break;
            }
        }

        /// <summary>
        /// Records, in id_state_array, each group that has child nodes at any depth, keyed by
        /// idGrupe, with whether it is expanded. Groups without child nodes are skipped.
        /// Dictionary.Add throws ArgumentException if one idGrupe appears twice in the tree.
        /// </summary>
        public void saveExpandState()
        {
            this.id_state_array.Clear();
            foreach (TreeNode tn in groupsTree.Nodes)
            {
                if (tn.Tag is GroupNode)
                {
                    if (tn.Nodes.Count > 0)
                    {
                        id_state_array.Add((tn.Tag as GroupNode).idGrupe, tn.IsExpanded);
                        saveSubNodes(tn);

                    }
                }
            }
        }

        /// <summary>
        /// Recursive part of saveExpandState, with the same rule at every depth: a group is
        /// recorded only if it has child nodes, and only such groups are descended into.
        /// </summary>
        private void saveSubNodes(TreeNode tn)
        {
            foreach (TreeNode sub_node in tn.Nodes)
            {
                if (sub_node.Tag is GroupNode && sub_node.Nodes.Count > 0)
                {
                    id_state_array.Add((sub_node.Tag as GroupNode).idGrupe, sub_node.IsExpanded);
                    this.saveSubNodes(sub_node);
                }
            }
        }

        /// <summary>
        /// Clears the tree and refills it with populateRoots, then walks every node. The node
        /// matching the old selection is selected again, and each group found in state is expanded
        /// or collapsed to match. Groups not in state keep whatever populateRoots gave them. The
        /// tree was cleared, so the old selected node is matched by its ids, not by reference. If
        /// nothing matched, the first root is selected, and a running service is then restarted on
        /// a background thread.
        /// </summary>
        public void restoreTreeViewState(Dictionary<long, bool> state)
        {
            TreeNode selectedNode = groupsTree.SelectedNode;
            this.groupsTree.Nodes.Clear();
            this.populateRoots();
            foreach (TreeNode node in groupsTree.Nodes)
            {
                this.SelectPreviousState(selectedNode, node);
                if (node.Tag is GroupNode)
                {
                    if (state.ContainsKey((node.Tag as GroupNode).idGrupe))
                    {
                        if (state[(node.Tag as GroupNode).idGrupe])
                        {
                            node.Expand();
                        }
                        else
                        {
                            node.Collapse();
                        }
                    }
                    this.restoreSubNodes(node, state, selectedNode);

                }
            }
            if (groupsTree.Nodes.Count > 0 && groupsTree.SelectedNode==null)
            {
                groupsTree.SelectedNode = groupsTree.Nodes[0];
            }
            if (serviceRunning)
            {
                RestartServiceThread();
            }
        }

        /// <summary>
        /// Recursive part of restoreTreeViewState: every node at every depth is checked against the
        /// old selection, and group nodes get their saved expansion before their children are
        /// visited.
        /// </summary>
        private void restoreSubNodes(TreeNode tn, Dictionary<long, bool> state, TreeNode selectedNode)
        {
            foreach (TreeNode sub_node in tn.Nodes)
            {
                this.SelectPreviousState(selectedNode, sub_node);
                if (sub_node.Tag is GroupNode)
                {
                    if (state.ContainsKey((sub_node.Tag as GroupNode).idGrupe))
                    {
                        if (state[(sub_node.Tag as GroupNode).idGrupe])
                        {
                            sub_node.Expand();
                        }
                        else
                        {
                            sub_node.Collapse();
                        }
                    }
                    this.restoreSubNodes(sub_node, state, selectedNode);
                }
            }
        }

        /// <summary>
        /// A group matches a group by idGrupe and a host matches a host by idRutera, so a group and
        /// a host never match even when their ids are equal. A null previous selection does
        /// nothing.
        /// </summary>
        private void SelectPreviousState(TreeNode selectedNode, TreeNode localNode)
        {
            if (selectedNode == null)
                return;
            if (localNode.Tag is GroupNode && selectedNode.Tag is GroupNode)
            {
                if ((localNode.Tag as GroupNode).idGrupe == (selectedNode.Tag as GroupNode).idGrupe)
                {
                    // Setting SelectedNode raises AfterSelect, so the grids are refilled for the
                    // restored node.
                    this.groupsTree.SelectedNode = localNode;
                }
            }
            if (localNode.Tag is HostNode && selectedNode.Tag is HostNode)
            {
                if ((localNode.Tag as HostNode).idRutera == (selectedNode.Tag as HostNode).idRutera)
                {
                    this.groupsTree.SelectedNode = localNode;
                }
            }
        }

        /// <summary>
        /// These items open AlarmFormDialog with different numeric kinds. Like the event-log item,
        /// an OK result rebuilds the tree.
        /// </summary>
        private void sMSNotificationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlarmFormDialog form = new AlarmFormDialog(groupsTree, 2);
            DialogResult dr = form.ShowDialog(this);
            reflectDataChanges(dr);
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlarmFormDialog form = new AlarmFormDialog(groupsTree,1);
            DialogResult dr = form.ShowDialog(this);
            reflectDataChanges(dr);
        }

        private void baloonNotificationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlarmFormDialog form = new AlarmFormDialog(groupsTree, 3);
            DialogResult dr = form.ShowDialog(this);
            reflectDataChanges(dr);
        }
        
        private void startMonitoringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.StartServiceThread();
        }

        private void stopMonitoringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.StopServiceThread();
        }

        private void addAlarmToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// A right-click on a cell selects that row unless it is already selected, and moves the
        /// current cell to its ip_address column. An existing multi-row selection that already
        /// includes the row is kept.
        /// </summary>
        private void ruteriDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo hti = ruteriDataGridView.HitTest(e.X, e.Y);
                if (hti.Type == DataGridViewHitTestType.Cell)
                {
                    if (!ruteriDataGridView.Rows[hti.RowIndex].Selected)
                    {
                        ruteriDataGridView.ClearSelection();
                        ruteriDataGridView.Rows[hti.RowIndex].Selected = true;
                        ruteriDataGridView.CurrentCell = ruteriDataGridView.Rows[hti.RowIndex].Cells["ip_address"];
                    }
                }
                
            }
        }

        private void addAlarmToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selects the node on any mouse click, including a right-click, which the TreeView does
        /// not do by itself. The node-menu handlers then act on the node under the pointer.
        /// </summary>
        private void groupsTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            groupsTree.SelectedNode = e.Node;
        }

        /// <summary>
        /// These items read the check's type and id from the first selected row, so a row must be
        /// selected. They differ only in the kind number passed to AlarmCheck, and an OK result
        /// rebuilds the tree.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            AlarmCheck form = new AlarmCheck(long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString()), long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString()), (int)Type_checks.erroLogCheck);
            DialogResult dr = form.ShowDialog();
            reflectDataChanges(dr);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            AlarmCheck form = new AlarmCheck(long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString()), long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString()), 2);
            DialogResult dr = form.ShowDialog();
            reflectDataChanges(dr);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            AlarmCheck form = new AlarmCheck(long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString()), long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString()), 1);
            DialogResult dr = form.ShowDialog();
            reflectDataChanges(dr);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            AlarmCheck form = new AlarmCheck(long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString()), long.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString()), 3);
            DialogResult dr = form.ShowDialog();
            reflectDataChanges(dr);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }


        private void editAlarmsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void searchAndEditAlarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditAlarms form = new EditAlarms();
            DialogResult dr = form.ShowDialog();
            reflectDataChanges(dr);
        }

        /// <summary>
        /// Deletes the selected check from the table named by its type id: 1 ping, 2 arp, 3 snmp, 4
        /// signal. The shared connection is opened if needed and always closed in finally. The tree
        /// is rebuilt afterwards whether or not the delete succeeded.
        /// </summary>
        private void deleteCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {


            Int32 idTipaAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString());
            Int32 idAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString());
            

            SQLiteCommand command = new SQLiteCommand(this.ruterTableAdapter.Connection);

            command.CommandType = System.Data.CommandType.Text;

            if (this.ruterTableAdapter.Connection.State != System.Data.ConnectionState.Open)
            {
                this.ruterTableAdapter.Connection.Open();

            }

            string checkType="";
            switch (idTipaAkcije)
            {
                
                case 1:
                    checkType = "ping";
                    break;
                case 2:
                    checkType = "arp";
                    break;
                case 3:
                    checkType = "snmp";
                    break;
                case 4 :
                    checkType = "signal";
                    break;
            }
            // For example, idTipaAkcije 3 and idAkcije 42 give "delete from snmp where idAkcije =
            // 42".
            command.CommandText = string.Format("delete from " + checkType + " where idAkcije = {0}", idAkcije);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
            finally
            {
                this.ruterTableAdapter.Connection.Close();
            }
            reflectDataChanges(DialogResult.OK);
        }

        /// <summary>
        /// Deletes the selected host after a prompt and does nothing for group nodes. The
        /// monitoring adapter is pointed at the same connection before ForeignKeysOn, so whatever
        /// that call sets applies to the connection the delete uses. Exactly one deleted row counts
        /// as success and rebuilds the tree; any other count or an exception shows an error.
        /// </summary>
        private void deleteUnitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            NodeObject no = (NodeObject)groupsTree.SelectedNode.Tag;
            if (no is HostNode)
            {
                HostNode hNode = (HostNode)no;
                if (MessageBox.Show("You are about to delete " + hNode.hostCaption + " unit. Do you want to proceed?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        this.grupa_monitoringTableAdapter.Connection = ruterTableAdapter.Connection;
                        if (this.ruterTableAdapter.Connection.State != System.Data.ConnectionState.Open)
                        {
                            this.ruterTableAdapter.Connection.Open();
                        }
                        this.grupa_monitoringTableAdapter.ForeignKeysOn();
                        
                        if (ruterTableAdapter.DeleteByID(hNode.idRutera) == 1)
                        {
                            reflectDataChanges(DialogResult.OK);
                        }
                        else 
                        {
                            MessageBox.Show("Error deleting unit.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        this.ruterTableAdapter.Connection.Close();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error deleting unit.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        this.ruterTableAdapter.Connection.Close();
                    }

                }
            }
        }


        /// <summary>
        /// Reloads the file grid for the current router, filtered by cmbFileType's selected value.
        /// A call from another thread is forwarded through Invoke and returns once the UI thread
        /// has finished it.
        /// </summary>
        public void refreshRuterFajlTableAdapter()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RefreshRuterDataSet(this.refreshRuterFajlTableAdapter));
                return;
            }
            this.ruter_fajlTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_fajl, RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString()));
        }

        /// <summary>
        /// Reloads the command grid for the current router, forwarding itself to the UI thread the
        /// same way.
        /// </summary>
        public void refreshRuterKomandaTableAdapter()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RefreshRuterDataSet(this.refreshRuterKomandaTableAdapter));
                return;
            }
            this.ruter_komandaTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_komanda, RouterParams.currentRouterId);
        }

        /// <summary>
        /// The selected node must be a host, or the cast throws. This item passes 1 as the file
        /// kind and the configuration item passes 2, along with the host's id, caption and IP
        /// address.
        /// </summary>
        private void firmwareFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HostNode hNode = (HostNode)(groupsTree.SelectedNode.Tag);
            AddFileToUnitForm addFirmWare = new AddFileToUnitForm(hNode.idRutera, 1, this, hNode.hostCaption, hNode.ipAddress);
            addFirmWare.ShowDialog();
        }

        private void configurationFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HostNode hNode = (HostNode)(groupsTree.SelectedNode.Tag);
            AddFileToUnitForm addConfiguration = new AddFileToUnitForm(hNode.idRutera, 2, this, hNode.hostCaption, hNode.ipAddress);
            addConfiguration.ShowDialog();
        }

        

    }
}
