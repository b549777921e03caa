/*
 * Exports a selected group and everything beneath it from the group tree to an XML file, imports
 * such a file back into the database, and handles a few grid and menu events. Export builds a
 * typed ExportDataSet in stages: the root group row with its parent cleared, then sub-groups and
 * routers recursively, then checks per group, then ping, arp, snmp and signal rows per router,
 * then group-router links, and finally calls WriteXml. Import reads the file into the same dataset
 * type and writes each table through adapters that share one connection inside a TransactionScope.
 * The tree and the service thread are refreshed only when the import succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace LorlaNo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Walks the tree depth-first, collecting every node whose Tag is a HostNode in tree order
        /// and descending into every other node, so host nodes' own children are never visited; an
        /// empty group yields an empty list.
        /// </summary>
        private static List<HostNode> GetAllRouters(TreeNode groupNode)
        {
            List<HostNode> nodes = new List<HostNode>();
            foreach (TreeNode node in groupNode.Nodes)
            {
                if (node.Tag is HostNode)
                {
                    nodes.Add(node.Tag as HostNode);
                }
                else
                {
                    nodes.AddRange(GetAllRouters(node));
                }
            }
            return nodes;
        }
        internal string GroupIds
        {
            get
            {
                // Joins the dictionary's values with commas, for example "3" and "7" give "3,7";
                // an empty dictionary gives "-1" instead of an empty string.
                List<string> allIds = new List<string>(_allChildrenOfSelectedGroupGroupIDs.Values);
                if (allIds.Count == 0)
                    return "-1";
                else
                    return string.Join(",", allIds.ToArray());
            }

            private set { }
        }
        internal string RouterIds
        {
            get
            {
                // Same rule as GroupIds: comma-joined values, or "-1" when there are none.
                List<string> allIds = new List<string>(_allChildrenOfSelectedGroupRouterIDs.Values);
                if (allIds.Count == 0)
                    return "-1";
                else
                    return string.Join(",", allIds.ToArray());
            }

            private set { }
        }
        private void tabData_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshDataGrid();
        }
        private void dataGridfailedChecks_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 is the column header row, so double-clicks on headers are ignored.
            if (e.RowIndex > -1)
            {
                // The cells are parsed with int.Parse, so the two ID columns of each row must hold
                // integer text or the handler throws.
                int idTipaAkcije = int.Parse(dataGridfailedChecks.Rows[e.RowIndex].Cells["idTipaAkcije1"].Value.ToString());
                int idAkcije = int.Parse(dataGridfailedChecks.Rows[e.RowIndex].Cells["idAkcije1"].Value.ToString());
                string hostname = dataGridfailedChecks.Rows[e.RowIndex].Cells["hostname"].Value.ToString();
                string ipaddress = dataGridfailedChecks.Rows[e.RowIndex].Cells["ipaddressDataGridViewTextBoxColumn"].Value.ToString();
                EditCheck(hostname, ipaddress, idTipaAkcije, idAkcije);
            }
        }
        private void exportThisNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportDataSet exportData = new ExportDataSet();
            // Nothing is exported unless the selected tree node carries a GroupNode.
            if (groupsTree.SelectedNode != null && groupsTree.SelectedNode.Tag is GroupNode)
            {
                GroupNode group = (GroupNode)groupsTree.SelectedNode.Tag;

                ExportDataSetTableAdapters.grupa_monitoringTableAdapter mtableAdapter =
                    new ExportDataSetTableAdapters.grupa_monitoringTableAdapter();
                // The foreign key is removed while the root group is loaded, because that row's
                // parent group is not in the dataset; the parent column is then set null so the
                // exported root has no parent, and the constraint is re-added.
                Constraint fK = exportData.grupa_monitoring.Constraints["FK_grupa_monitoring_0"];
                exportData.grupa_monitoring.Constraints.Remove(fK);
                mtableAdapter.FillByIdGrupe(exportData.grupa_monitoring, group.idGrupe);
                (exportData.grupa_monitoring.Rows[0] as ExportDataSet.grupa_monitoringRow).SetidParnetNull();
                exportData.grupa_monitoring.Constraints.Add(fK);
                // Adds routers for the root group and every descendant group, together with the
                // descendant group rows themselves.
                FillSubGroupsWithRouters(exportData, group.idGrupe);
                ExportDataSetTableAdapters.checksTableAdapter checksTableAdapter =
                    new ExportDataSetTableAdapters.checksTableAdapter();
                // With ClearBeforeFill off, each Fill appends to the table; left on, only the last
                // group's checks would remain.
                checksTableAdapter.ClearBeforeFill = false;
                // At this point grupa_monitoring holds the root and all its descendants, so checks
                // are gathered for the whole subtree.
                foreach (ExportDataSet.grupa_monitoringRow gmdr in exportData.grupa_monitoring.Rows)
                {
                    checksTableAdapter.FillByGroup(exportData.checks, gmdr.idGrupe);
                }
                ExportDataSetTableAdapters.pingTableAdapter pingAdapter = new
                    ExportDataSetTableAdapters.pingTableAdapter();
                pingAdapter.ClearBeforeFill = false;
                ExportDataSetTableAdapters.arpTableAdapter arpAdapter = new ExportDataSetTableAdapters.arpTableAdapter();
                arpAdapter.ClearBeforeFill = false;
                ExportDataSetTableAdapters.snmpTableAdapter snmpAdapter = new ExportDataSetTableAdapters.snmpTableAdapter();
                snmpAdapter.ClearBeforeFill = false;
                ExportDataSetTableAdapters.signalTableAdapter signalAdapter = new ExportDataSetTableAdapters.signalTableAdapter();
                signalAdapter.ClearBeforeFill = false;
                // Loads the four per-router tables for each router collected by
                // FillSubGroupsWithRouters.
                foreach (ExportDataSet.ruterRow rr in exportData.ruter.Rows)
                {
                    pingAdapter.FillByIdRutera(exportData.ping, rr.idRutera);
                    arpAdapter.FillByIdRutera(exportData.arp, rr.idRutera);
                    snmpAdapter.FillByIdRutera(exportData.snmp, rr.idRutera);
                    signalAdapter.FillByIdRutera(exportData.signal, rr.idRutera);
                }

                ExportDataSetTableAdapters.grupa_monitoring_ruterTableAdapter groupRouterAdapter = new ExportDataSetTableAdapters.grupa_monitoring_ruterTableAdapter();
                groupRouterAdapter.ClearBeforeFill = false;
                foreach (ExportDataSet.grupa_monitoringRow gmdr in exportData.grupa_monitoring.Rows)
                {
                    groupRouterAdapter.FillByIdGrupe(exportData.grupa_monitoring_ruter, gmdr.idGrupe);
                }
                // The dialog proposes the group's name as the file name; cancelling discards the
                // built dataset without writing anything.
                exportFileDialog.FileName = String.Format("{0}.xml", group.nazivGrupe);
                if (exportFileDialog.ShowDialog() == DialogResult.OK)
                {
                    exportData.WriteXml(exportFileDialog.FileName);
                    MessageBox.Show(String.Format("Node exported in file {0}.", exportFileDialog.FileName), Program.ProductData.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
        }
        /// <summary>
        /// Appends the routers of groupID to exportData, loads the child groups into a separate
        /// temporary table, copies each into exportData with ImportRow, and recurses, so each
        /// parent group row is added before its children.
        /// </summary>
        private void FillSubGroupsWithRouters(ExportDataSet exportData, int groupID)
        {
            ExportDataSetTableAdapters.grupa_monitoringTableAdapter mtableAdapter =
                new ExportDataSetTableAdapters.grupa_monitoringTableAdapter();
            ExportDataSetTableAdapters.ruterTableAdapter rAdapter = new ExportDataSetTableAdapters.ruterTableAdapter();
            ExportDataSet.grupa_monitoringDataTable gmt = new ExportDataSet.grupa_monitoringDataTable();
            mtableAdapter.ClearBeforeFill = false;
            rAdapter.ClearBeforeFill = false;
            rAdapter.FillByIdGrupe(exportData.ruter, groupID);
            mtableAdapter.FillByParent(gmt, groupID);
            foreach (ExportDataSet.grupa_monitoringRow gmdr in gmt.Rows)
            {
                exportData.grupa_monitoring.ImportRow(gmdr);
                FillSubGroupsWithRouters(exportData, (int)gmdr.idGrupe);
            }

        }

        private void importGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (importFileDialog.ShowDialog() == DialogResult.OK)
            {
                ExportDataSet exportData = new ExportDataSet();
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With DTDs prohibited and no resolver, the reader fetches no external resources,
                // and a file containing a DTD raises an XmlException, which this handler does not
                // catch.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(importFileDialog.FileName, readerSettings))
                {
                    exportData.ReadXml(reader);
                }
                ExportDataSetTableAdapters.grupa_monitoringTableAdapter mtableAdapter =
                                    new ExportDataSetTableAdapters.grupa_monitoringTableAdapter();
                ExportDataSetTableAdapters.ruterTableAdapter rAdapter = new ExportDataSetTableAdapters.ruterTableAdapter();
                // Every adapter is given the group adapter's connection, so all inserts run on the
                // single connection opened inside the transaction scope.
                rAdapter.Connection = mtableAdapter.Connection;
                ExportDataSetTableAdapters.pingTableAdapter pingAdapter = new
                    ExportDataSetTableAdapters.pingTableAdapter();
                pingAdapter.Connection = mtableAdapter.Connection;
                ExportDataSetTableAdapters.signalTableAdapter signalAdapter = new
                    ExportDataSetTableAdapters.signalTableAdapter();
                signalAdapter.Connection = mtableAdapter.Connection;
                ExportDataSetTableAdapters.snmpTableAdapter snmpAdapter = new
                    ExportDataSetTableAdapters.snmpTableAdapter();
                snmpAdapter.Connection = mtableAdapter.Connection;
                ExportDataSetTableAdapters.arpTableAdapter arpAdapter = new
                    ExportDataSetTableAdapters.arpTableAdapter();
                arpAdapter.Connection = mtableAdapter.Connection;
                ExportDataSetTableAdapters.grupa_monitoring_ruterTableAdapter grAdapter = new
                    ExportDataSetTableAdapters.grupa_monitoring_ruterTableAdapter();
                grAdapter.Connection = mtableAdapter.Connection;
                using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
                {
                    try
                    {
                        mtableAdapter.Connection.Open();
                        // Group rows are written first, then routers, then the per-router tables,
                        // and the group-router links last.
                        mtableAdapter.Insert(exportData);
                        rAdapter.Insert(exportData);
                        pingAdapter.Insert(exportData);
                        signalAdapter.Insert(exportData);
                        snmpAdapter.Insert(exportData);
                        arpAdapter.Insert(exportData);
                        // Update writes rows according to their RowState; rows loaded by ReadXml
                        // are in the Added state, so they are inserted.
                        grAdapter.Update(exportData.grupa_monitoring_ruter);
                        // Complete marks the scope to commit when it is disposed; if an exception
                        // skips this call, disposal rolls the whole import back.
                        ts.Complete();
                        mtableAdapter.Connection.Close();

                    }
                    catch (Exception ex)
                    {
                        // On failure the connection is closed and the user sees the message, and
                        // the method returns before the tree reload and service restart.
                        mtableAdapter.Connection.Close();
                        MessageBox.Show(string.Format("Import failed.\n{0}", ex.Message));
                        return;
                    }
                }
                // Reloads the tree and restarts the service thread so they pick up the imported
                // groups and routers.
                populateRoots();
                RestartServiceThread();
            }
        }

        private void ruteriDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Setting ThrowException to false suppresses the exception the grid would otherwise
            // raise for a cell data error.
            e.ThrowException = false;
        }

        private void addCommandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The cast requires a selected node whose Tag is a GroupNode; a null selection or any
            // other tag throws before the dialog opens.
            GroupNode group = (GroupNode)groupsTree.SelectedNode.Tag;
            new AddOperationToGroup(this, groupsTree.SelectedNode).ShowDialog();
        }
        /// <summary>
        /// Releases the designer's components container only when disposing is true, then defers to
        /// the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
