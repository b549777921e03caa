/*
 * Handles the main form's menus, tree and grids. A handler acts on the selected tree node (tagged
 * with a GroupNode or HostNode), on the first selected row of ruteriDataGridView, or on the
 * current row of failedChecksBindingSource, and then opens a dialog or changes the SQLite
 * database. Dragging moves groups and devices in the tree and writes the new parent or group to
 * the database. Bulk menus enable, disable or unlink the checks of a device or of a whole group
 * subtree. RefreshChecks refills the shared LastChecksState table under the rwl writer lock and
 * then redraws the grid, the tree and the group counters. GetRoutersStatusByGroup reads that table
 * under the reader lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.Common;
using System.Timers;
using System.Net.Sockets;
using System.Data.SQLite;

namespace LorlaNo
{
    public partial class MainForm : Form
    {
        #region np
        /// <summary>
        /// Expects the selected tree node to carry a HostNode. Its id, caption and address are
        /// passed to the modal dialog together with this form.
        /// </summary>
        private void addOperationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HostNode ruter = (HostNode)groupsTree.SelectedNode.Tag;
            AddOperationToUnit uop = new AddOperationToUnit(ruter.idRutera, ruter.hostCaption, ruter.ipAddress, this);
            uop.ShowDialog();
        }

        /// <summary>
        /// Takes the four ids from the first selected grid row, reading each cell's text and
        /// parsing it as an int. Statistics is opened with Show, not ShowDialog, so several of
        /// these windows can be open at once.
        /// </summary>
        private void statsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int idTipaAkcije, idAkcije, idRutera, idGroup;

            idTipaAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString());
            idAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString());
            idRutera = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idRutera"].Value.ToString());
            idGroup = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idGrupe"].Value.ToString());

            Statistics stat = new Statistics(idGroup, idRutera, idTipaAkcije, idAkcije);
            stat.Show();
        }

        /// <summary>
        /// Acts only on device nodes. AdvancedSearch receives a one-element id array, and its
        /// dialog result goes to reflectDataChanges.
        /// </summary>
        private void editUnitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NodeObject no = (NodeObject)groupsTree.SelectedNode.Tag;

            if (no is HostNode)
            {
                HostNode ruter = (HostNode)no;
                reflectDataChanges(new AdvancedSearch(this, new[] { ruter.idRutera }).ShowDialog());
            }
        }

        /// <summary>
        /// Acts only on group nodes. The dialog receives the TreeNode itself, not just its
        /// GroupNode tag.
        /// </summary>
        private void uploadFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NodeObject no = (NodeObject)groupsTree.SelectedNode.Tag;

            if (no is GroupNode)
            {
                new UploadGroupFile(groupsTree.SelectedNode).ShowDialog();
            }
        }

        /// <summary>
        /// Maps a click on the navigation bar to a grid row by dividing the click's Y by the height
        /// of one bar rectangle and truncating. For example, with rectangles 10 high, a click at Y
        /// = 37 gives row 3.
        /// </summary>
        private void navigationBarPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            Console.WriteLine("pomeri skrol... " + e.X + "  :  " + e.Y);
            int currRow = 0;

            currRow = (int)(e.Y / navigationBarPanel1.rectangleSize().Y);

            // A click below the last grid row is ignored. Clearing the selection first leaves only
            // the row that was jumped to selected.
            if (currRow < ruteriDataGridView.Rows.Count)
            {
                ruteriDataGridView.ClearSelection();
                ruteriDataGridView.CurrentCell = ruteriDataGridView[0, currRow];
            }

            Console.WriteLine("skoci na red " + currRow.ToString());
        }

        private void detachToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a second MainForm in the same process as a stripped-down monitoring window. It
        /// hides the info panel, three group boxes, the tabs and the menu, and stretches the tree,
        /// the grid and the navigation bar to the form height minus 100.
        /// </summary>
        private void detachMonitoringWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {

            MainForm mf = new MainForm();
            // The Deatached flag is read by RefreshRouterStatusByGroup, which then keeps
            // groupInfoPanel hidden in this copy.
            mf.Deatached = true;
            mf.groupInfoPanel.Visible = false;
            mf.groupBox3.Visible = false;
            mf.groupBox4.Visible = false;
            mf.groupBox1.Visible = false;
            mf.tabControl1.Visible = false;
            mf.menuStrip1.Visible = false;
            mf.groupsTree.Height = mf.Size.Height - 100;
            mf.tabData.Height = mf.Size.Height - 100;
            mf.navigationBarPanel1.Height = mf.Size.Height - 100;
            mf.WindowState = FormWindowState.Normal;
            mf.Show();
        }

        private void scanNetworkForZALDEDEXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Casts the selected tag to GroupNode, so the scan is meant to start from a group. The
            // dialog receives this form, the group and its tree node.
            ScanNetworkForRouters snfr = new ScanNetworkForRouters(this, (GroupNode)groupsTree.SelectedNode.Tag,groupsTree.SelectedNode);
            snfr.ShowDialog();
        }

        /// <summary>
        /// Reads the address, host name and group of the first selected grid row. Subscribing to
        /// AlarmChanged before ShowDialog lets alarm edits made in the dialog reload the alarms on
        /// the matching tree node.
        /// </summary>
        private void editAlarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ipAdresa = ruteriDataGridView.SelectedRows[0].Cells["ip_address"].Value.ToString();
            string hostname = ruteriDataGridView.SelectedRows[0].Cells["hostnameDataGridViewTextBoxColumn"].Value.ToString();
            int idGrupe = Convert.ToInt32(ruteriDataGridView.SelectedRows[0].Cells["idGrupe"].Value.ToString());

            EditAlarms en = new EditAlarms(ipAdresa, hostname, idGrupe);
            en.AlarmChanged += editAlarms_AlarmChanged;
            en.ShowDialog();
        }

        /// <summary>
        /// Looks the edited device up by IdRutera. It then empties the device's alarm collection
        /// and lets populateAlarm refill it, so no stale alarms remain.
        /// </summary>
        void editAlarms_AlarmChanged(object sender, AlarmChangedArgs e)
        {
            //imam u event args id rutera menjala se alarma
            HostNode host = FindRuterInTree(groupsTree.Nodes, e.IdRutera);
            host.Alarms.Clear();
            populateAlarm(host);//reload alarma if changed
        }

        /// <summary>
        /// Depth-first search that descends only into nodes tagged GroupNode. It returns the first
        /// HostNode whose idRutera matches, or null when no node matches.
        /// </summary>
        HostNode FindRuterInTree(TreeNodeCollection nodes, int IdRutera)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is GroupNode)
                {
                    var subHostNode = FindRuterInTree(node.Nodes, IdRutera);
                    if (subHostNode != null)
                        return subHostNode;
                }
                if (node.Tag is HostNode && (node.Tag as HostNode).idRutera == IdRutera)
                    return node.Tag as HostNode;
            }
            return null;
        }

        /// <summary>
        /// Writes the parent, name and description to the row keyed by idGrupe before updating the
        /// tree node. The returned row count is printed to the console. The node's text, tooltip
        /// and tag are then replaced so the tree shows the new values.
        /// </summary>
        public void renameGroup(GroupNode newGroupNode, TreeNode selektovanNod)
        {
            grupa_monitoringTableAdapter.Connection.Open();
            Console.WriteLine(grupa_monitoringTableAdapter.Update(newGroupNode.idParent, newGroupNode.nazivGrupe, newGroupNode.opisGrupe, newGroupNode.idGrupe));
            selektovanNod.Text = newGroupNode.nazivGrupe;
            selektovanNod.ToolTipText = newGroupNode.opisGrupe;
            selektovanNod.Tag = newGroupNode;
            grupa_monitoringTableAdapter.Connection.Close();
        }

        /// <summary>
        /// Does nothing unless a group node is selected. RenameGroup receives the group, this form
        /// and the node, which gives it what renameGroup needs.
        /// </summary>
        private void editGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (groupsTree.SelectedNode != null)
            {
                if (groupsTree.SelectedNode.Tag is GroupNode)
                {
                    TreeNode selectedNode = groupsTree.SelectedNode;
                    GroupNode treeNodeValue = (GroupNode)selectedNode.Tag;
                    
                    RenameGroup rg = new RenameGroup(treeNodeValue, this, selectedNode);
                    
                    rg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Deletes a group after a Yes/No confirmation. The connection is opened explicitly so that
        /// ForeignKeysOn and Delete run on the same connection, and finally closes it even when
        /// either call throws.
        /// </summary>
        private void deleteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (groupsTree.SelectedNode != null)
            {
                if (groupsTree.SelectedNode.Tag is GroupNode)
                {
                    TreeNode selectedNode = groupsTree.SelectedNode;
                    GroupNode treeNodeValue = (GroupNode)selectedNode.Tag;

                    if (MessageBox.Show("You are about to delete " + treeNodeValue.nazivGrupe + " group. Are you sure?", "Delete group", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {   
                        grupa_monitoringTableAdapter.Connection.Open();
                        try
                        {
                            grupa_monitoringTableAdapter.ForeignKeysOn();
                            // Only a result of exactly one deleted row removes the node, clears
                            // the group label, reloads the check states and restarts the service
                            // thread. Any other count leaves the tree as it was.
                            if (grupa_monitoringTableAdapter.Delete(treeNodeValue.idGrupe) == 1)
                            {
                                selectedNode.Remove();
                                lblGroupName.Text = string.Empty;
                                RefreshChecks();
                                RestartServiceThread();
                            }
                        }
                        finally
                        {
                            grupa_monitoringTableAdapter.Connection.Close();
                        }
                    }                  
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutBox().ShowDialog();
        }

        /// <summary>
        /// Counts the devices of the selected group subtree, and how many of them are down, from
        /// LastChecksState. The counts are then shown in a modeless StatisticsGroup window.
        /// </summary>
        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (groupsTree.SelectedNode != null)
            {
                if (groupsTree.SelectedNode.Tag is GroupNode)
                {
                    int devices,downDevices;

                    GetRoutersStatusByGroup(groupsTree.SelectedNode,out devices,out downDevices);

                    new StatisticsGroup(groupsTree.SelectedNode, devices, downDevices).Show();
                }
            }
        }

        private void addGroupToolStripMenuItem2_Click_1(object sender, EventArgs e)
        {
            // The selected node's Name is parsed as the parent group id for the new group. The
            // tree and its context menu are handed to the dialog.
            AddGroup ag = new AddGroup(int.Parse(groupsTree.SelectedNode.Name), groupsTree,treeNodeMenuStrip);
            ag.ShowDialog();
        }

        private void addCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The page passed to AddCheck (pingCheck here, 3 for signal level below) selects which
            // kind of check the dialog opens with.
            AddCheck ac = new AddCheck(groupsTree.SelectedNode,(int)Type_checks.pingCheck,this);
            ac.ShowDialog(this);
        }

        private void groupsTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a move drag with the dragged TreeNode as the data. DragEnter allows Move for
            // any data, so the drop handler checks the data format itself.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void groupsTree_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void groupsTree_DragDrop(object sender, DragEventArgs e)
        {
            // See if source data is valid.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                // Get the TreeView raising the event.
                TreeView dest = (TreeView)sender;

                // Get the drop point and tree node.
                Point pt = dest.PointToClient(new Point(e.X, e.Y));
                // GetNodeAt returns null when the drop lands on empty space in the tree. That case
                // falls to the else branch, which turns a dragged group into a top-level group.
                TreeNode destNode = dest.GetNodeAt(pt);

                // Get the node being dragged.
                TreeNode sourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                // Do nothing if dragging to the node's current location.
                if (destNode == sourceNode) return;

                //proveri da nisi povukao svog roditelja u njegovog potomka, to jest da drag and drop ne pravi petlju
                if (IsChildNode(sourceNode, destNode))
                    return;

                // See if dropping on a node.
                if (destNode != null)
                {
                    // Only a group can receive a drop. Dropping onto a device node moves nothing.
                    if (destNode.Tag is GroupNode)
                    {
                        //ovde treba proveriti da li je povucen node ruter ili grupa i strpati u odgovarajuci parent id
                        if (sourceNode.Tag is GroupNode) //ovde je povuceno da se ovaj node stavi kao child nod grupe
                        {
                            ((GroupNode)sourceNode.Tag).idParent = ((GroupNode)destNode.Tag).idGrupe;

                            GroupNode treeNodeValue = (GroupNode)sourceNode.Tag;

                            // Persists the new parent before the tree nodes are moved.
                            grupa_monitoringTableAdapter.Update(treeNodeValue.idParent, treeNodeValue.nazivGrupe, treeNodeValue.opisGrupe, treeNodeValue.idGrupe);
                        }
                        else if (sourceNode.Tag is HostNode)
                        {
                            HostNode hostNode = (HostNode)sourceNode.Tag;
                            // A device move updates three tables. The grupa_monitoring_ruter and
                            // last_info updates also pass the old group id from hostNode.idGroup,
                            // so they have to run before that field is overwritten below.
                            ruterTableAdapter.UpdateGroup(((GroupNode)destNode.Tag).idGrupe, hostNode.idRutera);

                            grupa_monitoring_ruterTableAdapter.UpdateZaDrag(((GroupNode)destNode.Tag).idGrupe, hostNode.idGroup, hostNode.idRutera);
                            ruterDataSetTableAdapters.last_infoTableAdapter lt = new ruterDataSetTableAdapters.last_infoTableAdapter();
                            lt.UpdateZaDrag(((GroupNode)destNode.Tag).idGrupe, hostNode.idGroup, hostNode.idRutera);
                           
                            ((HostNode)sourceNode.Tag).idGroup = ((GroupNode)destNode.Tag).idGrupe;
                        }

                        // Remove the drop node from its current location.
                        destNode.Nodes.Add((TreeNode)sourceNode.Clone());

                        // Ensure the new node is visible.
                        destNode.Expand();

                        sourceNode.Remove();
                        
                        return;
                    }
                }
                else //odmah da se grupa prebaci to je dobro
                {
                    // Only groups can become top-level. A device dropped on empty space stays
                    // where it was.
                    if (sourceNode.Tag is GroupNode)
                    {
                        ((GroupNode)sourceNode.Tag).idParent = -1;

                        GroupNode treeNodeValue = (GroupNode)sourceNode.Tag;

                        grupa_monitoringTableAdapter.Update(treeNodeValue.idParent, treeNodeValue.nazivGrupe, treeNodeValue.opisGrupe, treeNodeValue.idGrupe);

                        // Remove the drop node from its current location.
                        groupsTree.Nodes.Add((TreeNode)sourceNode.Clone());
                        sourceNode.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain from node. It returns true when parent appears among node's
        /// ancestors, and false for a null node or after reaching a root without a match.
        /// </summary>
        private bool IsChildNode(TreeNode parent, TreeNode node)
        {
            if (node == null) return false;

            if (node.Parent != null)
            {
                if (node.Parent == parent)
                    return true;
                else
                    return IsChildNode(parent, node.Parent);
            }
            else
                return false;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm();
            settingsForm.Show(this);
        }

        /// <summary>
        /// Takes idRutera from the current failed-check row and selects the matching device in the
        /// tree. Setting SelectedNode raises AfterSelect, which refreshes the side panels and the
        /// grid. Nothing happens when no node matches.
        /// </summary>
        private void mnuFindRouter_Click(object sender, EventArgs e)
        {
            int idRutera;
               
            idRutera = Convert.ToInt32((failedChecksBindingSource.Current as DataRowView)["idRutera"]);

            TreeNode nod = FindRouterRecursive(groupsTree.Nodes, idRutera);

            if (nod != null)
            {
                groupsTree.SelectedNode = nod;
                groupsTree.Focus();
            }
        }

        /// <summary>
        /// Together with the overload below, this performs a pre-order, depth-first search that
        /// returns the TreeNode itself. Unlike FindRuterInTree, it descends under every node, not
        /// just groups.
        /// </summary>
        private TreeNode FindRouterRecursive(TreeNodeCollection nodes, int idRutera)
        {
            foreach (TreeNode n in nodes)
            {
                TreeNode rn = FindRouterRecursive(n, idRutera);
                if (rn != null)
                    return rn;
            }

            return null;
        }

        private TreeNode FindRouterRecursive(TreeNode node, int idRutera)
        {
            if (node.Tag is HostNode && (node.Tag as HostNode).idRutera == idRutera)
                return node;

            return FindRouterRecursive(node.Nodes, idRutera);
        }

        /// <summary>
        /// On a right-click over a cell, moving CurrentCell to that row first makes
        /// failedChecksBindingSource.Current point at the clicked row before any menu handler reads
        /// it. Right-clicks on headers or empty space open no menu.
        /// </summary>
        private void dataGridfailedChecks_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hti = dataGridfailedChecks.HitTest(e.X, e.Y);
                if (hti.Type == DataGridViewHitTestType.Cell)
                {
                    dataGridfailedChecks.CurrentCell = dataGridfailedChecks.Rows[hti.RowIndex].Cells[0];
                    failedChecksMenu.Show(dataGridfailedChecks, e.Location);
                }
            }
        }

        /// <summary>
        /// Stops the service thread while the check row is deleted. Whether it was running
        /// beforehand is remembered, so it is restarted only in that case.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            //Ovde izbrisati check iz monitoringa

            bool running = serviceRunning;

            StopServiceThread();

            int idTipaAkcije, idAkcije;

            idTipaAkcije = int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString());
            idAkcije = int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString());

            // Opens the shared adapter connection only if it is not already open. The finally
            // block below closes it either way.
            if (ruterTableAdapter.Connection.State != ConnectionState.Open)
                ruterTableAdapter.Connection.Open();

            SQLiteCommand cmd = new SQLiteCommand(ruterTableAdapter.Connection);
            cmd.CommandType = CommandType.Text;
            string adCheck = "";
            switch (idTipaAkcije)
            {
                case 1:
                    adCheck = "ping";
                    break;
                case 2:
                    adCheck = "arp";
                    break;
                case 3:
                    adCheck = "snmp";
                    break;
                case 4:
                    adCheck = "signal";
                    break;
            }
            // idTipaAkcije picks the table: 1 ping, 2 arp, 3 snmp, 4 signal. Any other value
            // leaves adCheck empty, the statement fails, and the exception is shown.
            cmd.CommandText = string.Format("delete from " + adCheck +" where idAkcije = {0}", idAkcije);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Error"); }
            finally
            {
                ruterTableAdapter.Connection.Close();
                // The restart sits in finally, so the service resumes even after a failed delete,
                // whose message has already been shown.
                if (running)
                    StartServiceThread();
            }

            reflectDataChanges(DialogResult.OK);
        }

        /// <summary>
        /// Does the same as editAlarmsToolStripMenuItem_Click but reads the current failed-check
        /// row, where the host name column is called "hostname".
        /// </summary>
        private void mnuEditAlarm_Click(object sender, EventArgs e)
        {
            string ip = (failedChecksBindingSource.Current as DataRowView)["ip_address"].ToString();
            string hostname = (failedChecksBindingSource.Current as DataRowView)["hostname"].ToString();
            int idGrupe = int.Parse((failedChecksBindingSource.Current as DataRowView)["idGrupe"].ToString());

            var ea = new EditAlarms(ip, hostname, idGrupe);
            ea.AlarmChanged += editAlarms_AlarmChanged;
            ea.ShowDialog();

        }

        /// <summary>
        /// Opens the statistics window for the current failed-check row, reading the same four ids
        /// as statsToolStripMenuItem_Click does from the main grid.
        /// </summary>
        private void mnuStatistic_Click(object sender, EventArgs e)
        {
            int idTipaAkcije, idAkcije, idRutera, idGroup;

            idTipaAkcije = int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString());
            idAkcije = int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString());
            idRutera = int.Parse((failedChecksBindingSource.Current as DataRowView)["idRutera"].ToString());
            idGroup = int.Parse((failedChecksBindingSource.Current as DataRowView)["idGrupe"].ToString());

            Statistics stat = new Statistics(idGroup, idRutera, idTipaAkcije, idAkcije);
            stat.Show();
        }

        /// <summary>
        /// mnuEventLog, mnuSMS, mnuMail and mnuBaloon differ only in the last AlarmCheck argument:
        /// Type_checks.erroLogCheck, 2, 1 and 3. Each passes the check type and id of the current
        /// failed-check row, and hands the dialog result to reflectDataChanges.
        /// </summary>
        private void mnuEventLog_Click(object sender, EventArgs e)
        {
            AlarmCheck ac = new AlarmCheck(int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString()), int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString()), (int)Type_checks.erroLogCheck);
            DialogResult dr = ac.ShowDialog();
            reflectDataChanges(dr);
        }

        private void mnuSMS_Click(object sender, EventArgs e)
        {
            AlarmCheck ac = new AlarmCheck(int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString()), int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString()), 2);
            DialogResult dr = ac.ShowDialog();
            reflectDataChanges(dr);
        }

        private void mnuMail_Click(object sender, EventArgs e)
        {
            AlarmCheck ac = new AlarmCheck(int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString()), int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString()), 1);
            DialogResult dr = ac.ShowDialog();
            reflectDataChanges(dr);
        }

        private void mnuBaloon_Click(object sender, EventArgs e)
        {
            AlarmCheck ac = new AlarmCheck(int.Parse((failedChecksBindingSource.Current as DataRowView)["idTipaAkcije"].ToString()), int.Parse((failedChecksBindingSource.Current as DataRowView)["idAkcije"].ToString()), 3);
            DialogResult dr = ac.ShowDialog();
            reflectDataChanges(dr);
        }

        private void siganlLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddCheck ac = new AddCheck(groupsTree.SelectedNode, 3, this);
            ac.ShowDialog(this);
        }

        #endregion

        #region Test

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The loop runs on a thread of its own, once a second, until the device stops
            // answering; every pass opens a new connection and closes it in finally.
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // A new Communication is created on every pass from the testAddress
                        // setting. The finally block below closes its socket before the one-second
                        // sleep.
                        Communication com = new Communication(Properties.Settings.Default.testAddress);

                        string test = "admin\radmin\r";

                        // Sends the ASCII bytes of the text and prints the reply decoded as ASCII.
                        // The parse below discards its result, and a parse failure is ignored.
                        byte[] result = com.sendCommand(Encoding.ASCII.GetBytes(test), 4, 8, false);
                        string resultStr = Encoding.ASCII.GetString(result);
                        Console.WriteLine(resultStr);
                        try
                        {
                            decimal.Parse(resultStr);
                        }
                        catch (Exception)
                        {

                        }
                        finally
                        {
                            com.closeSocket();
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // An exception outside the inner parse, such as one from creating the
                    // connection or sending, ends the thread after its message is printed.
                    Console.WriteLine(ex.Message);
                }
            }) { IsBackground = true }.Start();

        }

        #endregion

        /// <summary>
        /// Runs RefreshDataGrid again after each user sort of the grid.
        /// </summary>
        private void ruteriDataGridView_Sorted(object sender, EventArgs e)
        {
            RefreshDataGrid();
        }

        /// <summary>
        /// Reads the check type, check id, host name and address from the first selected grid row,
        /// then opens the edit dialog for that check.
        /// </summary>
        private void editStripMenuItem_Click(object sender, EventArgs e)
        {
            int idTipaAkcije, idAkcije;

            idTipaAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idTipaAkcije"].Value.ToString());
            idAkcije = int.Parse(ruteriDataGridView.SelectedRows[0].Cells["idAkcije"].Value.ToString());

            string deviceName = ruteriDataGridView.SelectedRows[0].Cells["hostnameDataGridViewTextBoxColumn"].Value.ToString();
            string ipAddress = ruteriDataGridView.SelectedRows[0].Cells["ip_address"].Value.ToString();

            EditCheck(deviceName, ipAddress, idTipaAkcije, idAkcije);
        }

        /// <summary>
        /// Loads the check's data through the adapter that matches its type (1 ping, 2 arp, 3 snmp,
        /// 4 signal). Any other type leaves dt null, and AddCheck receives null. The edit
        /// constructor of AddCheck is used, and the title is changed to "Edit check".
        /// </summary>
        private void EditCheck(string deviceName, string address, int idTipaAkcije, int idAkcije)
        {
            DataTable dt = null;
            switch (idTipaAkcije)
            {
                case 1: //ping
                    ruterDataSetTableAdapters.pingTableAdapter ta = new ruterDataSetTableAdapters.pingTableAdapter();
                    dt = ta.GetDataById(idAkcije);
                    break;
                case 2: //arp
                    ruterDataSetTableAdapters.arpTableAdapter taa = new ruterDataSetTableAdapters.arpTableAdapter();
                    dt = taa.GetDataById(idAkcije);
                    break;
                case 3: //snmp
                    ruterDataSetTableAdapters.snmpTableAdapter tas = new ruterDataSetTableAdapters.snmpTableAdapter();
                    dt = tas.GetDataById(idAkcije);
                    break;
                case 4: //signal
                    ruterDataSetTableAdapters.signalTableAdapter tass = new ruterDataSetTableAdapters.signalTableAdapter();
                    dt = tass.GetDataById(idAkcije);
                    break;
            }
            AddCheck ac = new AddCheck(deviceName, address, dt, idTipaAkcije, this);
            ac.Text = "Edit check";
            ac.ShowDialog(this);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The tray icon is hidden before it is disposed, so its image does not stay in the
            // notification area after the form closes.
            notifyIconTray.Visible = false;
            notifyIconTray.Dispose();
            notifyIconTray = null;
        }

        private void disableAllChecksMenuItem_Click(object sender, EventArgs e)
        {
            ChangeCheckState(false);
        }

        /// <summary>
        /// Builds one batch of four UPDATE statements that set enabled to 1 or 0 in the ping, arp,
        /// snmp and signal tables. For a group, the batch covers every device linked in
        /// grupa_monitoring_ruter to the group or to any group GetAllGroups returns for it. For
        /// example, with ids 5 and 7 the filter is "idgrupe in (5,7)".
        /// </summary>
        private void ChangeCheckState(bool enabled)
        {
            SQLiteCommand cmd = new SQLiteCommand(ruterTableAdapter.Connection);

            StringBuilder sb = new StringBuilder();

            // Returns before the try, so a missing selection neither opens nor closes the
            // connection.
            if (groupsTree.SelectedNode == null || groupsTree.SelectedNode.Tag == null)
                return;

            try
            {
                if (groupsTree.SelectedNode.Tag is GroupNode)
                {
                    List<GroupNode> gg = GetAllGroups(groupsTree.SelectedNode);
                    List<string> ids = new List<string>();

                    foreach (GroupNode g in gg)
                    {
                        ids.Add(g.idGrupe.ToString());
                    }

                    sb.Append(string.Format("update ping set enabled = {0} where idrutera in (select idrutera from grupa_monitoring_ruter where idgrupe in ({1}));", enabled ? 1 : 0, string.Join(",", ids.ToArray())));
                    sb.Append(string.Format("update arp set enabled = {0} where idrutera in (select idrutera from grupa_monitoring_ruter where idgrupe in ({1}));", enabled ? 1 : 0, string.Join(",", ids.ToArray())));
                    sb.Append(string.Format("update snmp set enabled = {0} where idrutera in (select idrutera from grupa_monitoring_ruter where idgrupe in ({1}));", enabled ? 1 : 0, string.Join(",", ids.ToArray())));
                    sb.Append(string.Format("update signal set enabled = {0} where idrutera in (select idrutera from grupa_monitoring_ruter where idgrupe in ({1}));", enabled ? 1 : 0, string.Join(",", ids.ToArray())));
                }
                else
                {
                    // Any tag other than a GroupNode is treated as a HostNode, and only that
                    // device's rows are changed.
                    HostNode host = groupsTree.SelectedNode.Tag as HostNode;
                    sb.Append(string.Format("update ping set enabled = {0} where idrutera = {1};", enabled ? 1 : 0, host.idRutera));
                    sb.Append(string.Format("update arp set enabled = {0} where idrutera = {1};", enabled ? 1 : 0, host.idRutera));
                    sb.Append(string.Format("update snmp set enabled = {0} where idrutera = {1};", enabled ? 1 : 0, host.idRutera));
                    sb.Append(string.Format("update signal set enabled = {0} where idrutera = {1};", enabled ? 1 : 0, host.idRutera));

                }

                cmd.CommandText = sb.ToString();

                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                // ExecuteNonQuery reports the rows changed by the whole batch. The service is
                // restarted only when at least one row changed.
                if (cmd.ExecuteNonQuery() > 0)
                    RestartService();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Program.ProductData.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        private void enableAllChecksMenuItem_Click(object sender, EventArgs e)
        {
            ChangeCheckState(true);
        }

        /// <summary>
        /// Removes the grupa_monitoring_ruter links, either of every group in the selected subtree
        /// or of the selected device. The ping, arp, snmp and signal tables are left alone. The
        /// service is restarted only if some row was deleted.
        /// </summary>
        private void deleteAllChecksByRouterMenu_Click(object sender, EventArgs e)
        {
            SQLiteCommand cmd = new SQLiteCommand(ruterTableAdapter.Connection);

            StringBuilder sb = new StringBuilder();

            if (groupsTree.SelectedNode == null || groupsTree.SelectedNode.Tag == null)
                return;

            try
            {
                if (groupsTree.SelectedNode.Tag is GroupNode)
                {
                    List<GroupNode> gg = GetAllGroups(groupsTree.SelectedNode);
                    List<string> ids = new List<string>();

                    foreach (GroupNode g in gg)
                    {
                        ids.Add(g.idGrupe.ToString());
                    }

                    sb.Append(string.Format("delete from grupa_monitoring_ruter where idgrupe in ({0});", string.Join(",", ids.ToArray())));
                }
                else
                {
                    HostNode host = groupsTree.SelectedNode.Tag as HostNode;
                    sb.Append(string.Format("delete from grupa_monitoring_ruter where idrutera = {0};", host.idRutera));
                }

                cmd.CommandText = sb.ToString();

                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                if (cmd.ExecuteNonQuery() > 0)
                    RestartService();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Program.ProductData.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Reloads every check's last state with the golemUpit query. It then redraws the grid and
        /// the tree, and finally the group counters through Invoke.
        /// </summary>
        private void RefreshChecks()
        {
            MethodInvoker mi = null;

            try
            {
                dataAdapter.SelectCommand.CommandText = golemUpit;

                // The writer lock spans both the clear and the fill, so GetRoutersStatusByGroup,
                // which takes the reader lock, never sees a half-filled LastChecksState.
                rwl.AcquireWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    LastChecksState.Clear();
                    dataAdapter.Fill(LastChecksState);
                }
                finally
                {
                    rwl.ReleaseWriterLock();
                }   
                
                RefreshDataGrid();

                RefreshTreeView();
               
                // Invoke on a disposed form throws. This check, together with the catch below,
                // stops a refresh that overlaps the form closing from raising an error.
                if (!IsDisposed)
                {
                    if (mi == null)
                        mi = new MethodInvoker(delegate
                        {
                            RefreshRouterStatusByGroup();
                        });

                    this.Invoke(mi);
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void ruteriDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            DataGridViewRow row = ruteriDataGridView.Rows[e.RowIndex];

            // The status cell is parsed as an int. A status of 1 sets the ok icon, 0 paints the
            // row pink with the failed icon, and -1 or -2 paint it grey with the stop icon. Any
            // other value leaves the row as it is.
            int statusa = int.Parse(row.Cells["status"].Value.ToString());

            // A stopped service or a check in the "Turned off" state is drawn as stopped (grey, stop
            // icon) whatever its status; each paint sets one icon, as a changed cell repaints its row.
            if (serviceRunning == false || row.Cells["state"].Value.ToString().Equals("Turned off"))
                statusa = -1;
            switch (statusa)
            {
                case 1:
                    (row.Cells["status_icon"] as DataGridViewImageCell).Value = okIcon;
                    break;
                case 0:
                    row.DefaultCellStyle.SelectionForeColor = Color.White;
                    row.DefaultCellStyle.BackColor = Color.LightPink;
                    (row.Cells["status_icon"] as DataGridViewImageCell).Value = failedIcon;
                    break;
                case -2: //nemoze da se informacija dobavi pa je means nepoznata
                case -1:
                    row.DefaultCellStyle.SelectionForeColor = Color.White;
                    row.DefaultCellStyle.BackColor = Color.LightGray;
                    (row.Cells["status_icon"] as DataGridViewImageCell).Value = stopIcon;
                    break;
            }

        }

        private void ruteriDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Chooses the branch by the runtime type name of the selected tag. A group shows its name
        /// and description and recomputes the counters. A device hides the group panel and stores
        /// its ids in RouterParams before RefreshRouterInfo runs. The grid is refreshed for every
        /// selection.
        /// </summary>
        private void groupsTree_AfterSelect_1(object sender, TreeViewEventArgs e)
        {
            switch (groupsTree.SelectedNode.Tag.GetType().Name)
            {
                case "GroupNode":
                    GroupNode treeNodeValue = groupsTree.SelectedNode.Tag as GroupNode;
                    lblGroupName.Text = treeNodeValue.nazivGrupe;
                    txtDescription.Text = treeNodeValue.opisGrupe;
                    RefreshRouterStatusByGroup();
                    break;
                case "HostNode":

                    groupInfoPanel.Visible = false;
                    HostNode host = groupsTree.SelectedNode.Tag as HostNode;

                    RouterParams.currentGroupId = host.idGroup;
                    RouterParams.currentRouterId = host.idRutera;
                    RefreshRouterInfo();

                    break;
            }
            RefreshDataGrid();
        }

        /// <summary>
        /// With nothing selected, both counters are set to 0. A selected device leaves the labels
        /// untouched. For a group, the counters are recomputed, and the panel is shown only in a
        /// window that is not Deatached.
        /// </summary>
        private void RefreshRouterStatusByGroup()
        {
            int devices, downDevices;

            if (groupsTree.SelectedNode == null)
            {
                lblDownDevices.Text = "0";
                lblTotalDevices.Text = "0";
                return;
            }

            if (groupsTree.SelectedNode.Tag is HostNode)
                return;

            GetRoutersStatusByGroup(groupsTree.SelectedNode, out devices, out downDevices);
            
            lblDownDevices.Text = downDevices.ToString();
            lblTotalDevices.Text = devices.ToString();

            if (!Deatached)
                groupInfoPanel.Visible = true;

        }

        /// <summary>
        /// totalDevices is the number of HostNodes that GetAllRouters returns for the subtree. A
        /// device counts as down when the highest of its status values in LastChecksState is 0. A
        /// device with no rows there is not counted as down.
        /// </summary>
        private void GetRoutersStatusByGroup(TreeNode groupNode, out int totalDevices, out int downDevices)
        {
            downDevices = 0;
            totalDevices = 0;

            List<HostNode> hostNodes = GetAllRouters(groupNode);
            totalDevices = hostNodes.Count;
            List<string> idoviRutera = new List<string>();
            foreach (HostNode hn in hostNodes)
            {
                idoviRutera.Add(hn.idRutera.ToString());
            }

            DataTable lrs = null;

            rwl.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                // An empty device list is replaced by "-1", which keeps the IN expression valid.
                // Rows are sorted by idRutera and then by status, highest first. ToTable(true,
                // ...) keeps one row for each distinct (idRutera, status) pair.
                DataView dv = new DataView(LastChecksState, string.Format("idRutera in ({0})", idoviRutera.Count == 0 ? "-1" : string.Join(",", idoviRutera.ToArray())), "idRutera ASC, status DESC", DataViewRowState.OriginalRows);
                lrs = dv.ToTable(true, new string[] { "idRutera", "status" });
            }
            finally
            {
                // The reader lock covers only the copy into lrs. The per-device filtering below
                // works on that copy, so RefreshChecks can refill LastChecksState in the meantime.
                rwl.ReleaseReaderLock();
            }

            foreach (HostNode hn in hostNodes)
            {
                lrs.DefaultView.RowFilter = string.Format("idRutera = {0}", hn.idRutera);

                if (lrs.DefaultView.ToTable().Rows.Count > 0)
                {
                    // The first filtered row holds the device's highest status, because the copy
                    // kept the descending order. Statuses {1, 0} give 1, so the device is up.
                    // Statuses {0} or {0, -1} give 0, so the device counts as down.
                    if (lrs.DefaultView.ToTable().Rows[0]["status"].ToString().Equals("0"))
                        downDevices++;
                }

            }
        }
    }
}
