/*
 * Backs the unit-status part of the main window: it loads a host's alarm actions from the database
 * into its Alarms list, fetches live parameters from a router and shows or stores them, and keeps
 * the check grids and navigation bar current. A live info request starts in button1_Click, which
 * hands the router id to showInfo on a new thread. showInfo talks to the router through
 * Communication and then marshals to the UI thread in fillInfoTextFieldsZaShowInfo, which fills
 * the labels and updates or inserts the ruter_info row. RefreshDataGrid reads controls only
 * through Invoke and copies rows out of LastChecksState while holding the reader lock rwl, the
 * lock checkStatus also takes. The file, command and upload handlers all act on the static
 * RouterParams.currentRouterId, which cell clicks and tree refreshes set.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LorlaNo
{
  public partial class MainForm : Form
  {
      /// <summary>
      /// Sets alarm actions.
      /// </summary>
      /// <param name="hn">Hostnode</param>
      public void populateAlarm(HostNode hn)
      {
          // The host's idGroup and idRutera pass through ToString and long.Parse to become the
          // adapter's long arguments, so a non-numeric value throws here, before any alarm is
          // built.
          alarm_akcijaTableAdapter1.FillZaAlarmePoGrupiRuteru(ruterDataSet.alarm_akcija, long.Parse(hn.idGroup.ToString()), long.Parse(hn.idRutera.ToString()));
  
          // Each action row sits in its own try block, so a bad row is logged at the catch and the
          // loop moves on to the next row.
          foreach (ruterDataSet.alarm_akcijaRow row in ruterDataSet.alarm_akcija.Rows)
          {
              try
              {
                  // idTipaAlarma picks the alarm kind: 1 email, 2 SMS, 3 tray notification, 4
                  // event log. Any other value is passed over without adding an alarm.
                  if (row.idTipaAlarma == 1)
                  {
                      // FillById loads the detail row for this alarm into the shared email_alarm
                      // table, and only the first row is used. An empty result makes Rows[0]
                      // throw, and the catch below logs it.
                      email_alarmTableAdapter1.FillById(ruterDataSet.email_alarm, row.idAlarma);
                      ruterDataSet.email_alarmRow email = ruterDataSet.email_alarm.Rows[0] as ruterDataSet.email_alarmRow;
                      // smtpPort is stored as text and parsed here, so a non-numeric port throws
                      // and this alarm is skipped.
                      EmailAlarm emailAlarm = new EmailAlarm((int)row.idAlarma, email.smtpAddress, int.Parse(email.smtpPort),
                                                              email.username, email.password, email.messageSubject, email.senderAddress,
                                                              email.destinationAddress, email.successMessage, email.failureMessage);
                      hn.Alarms.Add(emailAlarm);
                  }
  
                  else if (row.idTipaAlarma == 2)
                  {
                      // The SMS detail row is read the same way as the email one; the gateway port
                      // is cast to int rather than parsed.
                      sms_alarmTableAdapter1.FillById(ruterDataSet.sms_alarm, row.idAlarma);
                      ruterDataSet.sms_alarmRow sms = ruterDataSet.sms_alarm.Rows[0] as ruterDataSet.sms_alarmRow;
                      SmsAlarm smsAlarm = new SmsAlarm((int)row.idAlarma, sms.smsGatewayIpAddress, (int)sms.smsGatewayPort, sms.smsDestination,
                                                          sms.successMessage, sms.failureMessage);
                      hn.Alarms.Add(smsAlarm);
                  }
  
                  else if (row.idTipaAlarma == 3)
                  {
                      notify_alarmTableAdapter1.FillById(ruterDataSet.notify_alarm, row.idAlarma);
                      ruterDataSet.notify_alarmRow notify = ruterDataSet.notify_alarm.Rows[0] as ruterDataSet.notify_alarmRow;
                      // The notify alarm takes its id from the notify row rather than the action
                      // row and is given the form's tray icon, notifyIconTray.
                      NotifyAlarm notifyAlarm = new NotifyAlarm((int)notify.idAlarma, notifyIconTray, notify.successMessage, notify.failureMessage);
                      hn.Alarms.Add(notifyAlarm);
                  }
  
                  else if (row.idTipaAlarma == 4)
                  {
                      event_alarmTableAdapter1.FillById(ruterDataSet.event_alarm, row.idAlarma);
                      ruterDataSet.event_alarmRow eventLog = ruterDataSet.event_alarm.Rows[0] as ruterDataSet.event_alarmRow;
                      // Event-log alarms are always built with the Information entry type,
                      // whatever the row holds.
                      EventLogAlarm eventLogAlarm = new EventLogAlarm((int)eventLog.idAlarma, System.Diagnostics.EventLogEntryType.Information, eventLog.successMessage, eventLog.failureMessage);
                      hn.Alarms.Add(eventLogAlarm);
                  }
              }
  
              catch (Exception ex)
              {
                  // Both the message and the stack trace go to the debug file. The exception is
                  // swallowed, so the caller gets a host that is only missing the failed alarms.
                  TextFile.debugWrite(string.Format("Populate alarm error: {0}\n{1}", ex.Message, ex.StackTrace));
              }
          }
      }
      /// <summary>
      /// Check status for specified TreeNode.
      /// </summary>
      /// <param name="tn">Specified tree node(unit tree node)</param>
      private bool checkStatus(TreeNode tn)
      {
          // tn must be a host node whose parent is a group node. A null parent throws
          // NullReferenceException, and a wrong tag type throws InvalidCastException.
          int groupID = ((GroupNode)tn.Parent.Tag).idGrupe;
          int routerID = ((HostNode)tn.Tag).idRutera;
  
          DataTable dt = null;
          // LastChecksState is shared with other threads, so it is read only under the reader
          // lock. Timeout.Infinite waits as long as a writer holds it.
          rwl.AcquireReaderLock(Timeout.Infinite);
          try
          {
              // Filters to this group and router in the original row versions. ToTable copies the
              // rows, so dt can be read after the lock is released.
              DataView dv = new DataView(LastChecksState, string.Format("idGrupe={0} and idRutera={1}", groupID, routerID), "", DataViewRowState.OriginalRows);
              dt = dv.ToTable();
          }
          finally
          {
              rwl.ReleaseReaderLock();
          }
  
          // Returns true as soon as any row has status "0". For statuses 1, 0, 1 the result is
          // true; with no matching rows it is false.
          foreach (DataRow row in dt.Rows)
          {
              if (row["status"].ToString() == "0")
                  return true;
          }
          return false;
      }
      /// <summary>
      /// Shows status for selected unit
      /// </summary>
      private void button1_Click(object sender, EventArgs e)
      {
          // Acts only when a host node is selected; a selected group node, or no selection, does
          // nothing.
          if (groupsTree.SelectedNode != null && groupsTree.SelectedNode.Tag is HostNode)
          {
              HostNode host = groupsTree.SelectedNode.Tag as HostNode;
  
              lblStatus.Visible = true;
              lblStatus.Text = "Requesting info for " + host.hostCaption + ", ip address: " + host.ipAddress;
              progressBarStatus.Visible = true;
  
              // The router exchange runs on its own thread. The label and progress bar shown here
              // are cleared at the end of fillInfoTextFieldsZaShowInfo, which every outcome of
              // showInfo reaches.
              Thread thr = new Thread(showInfo);
              thr.Start(host.idRutera);
          }
      }
      /// <summary>
      /// Shows status for selected router.
      /// </summary>
      /// <param name="ruter">ID of router that we want to show status from</param>
      private void showInfo(object ruter)
      {
          if (ruter != null)
          {
              // The id arrives as object and is parsed from its string form. rdt[0] assumes Find
              // returned at least one row.
              ruterDataSet.ruterDataTable rdt = ruterTableAdapter.Find(long.Parse(ruter.ToString()));
              Communication comm = null;
              try
              {
                  // If building the Communication object fails with a SocketException, the error
                  // is shown and the labels are blanked with success false, so nothing is written
                  // to ruter_info.
                  comm = new Communication(rdt[0].ipAdresa);
              }
              catch (System.Net.Sockets.SocketException exp)
              {
                  MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  fillInfoTextFieldsZaShowInfo(new RouterParams(), false);
                  return;
              }
  
              // The login payload is the username and password, each followed by a carriage
              // return, for example "user\rpass\r", and is sent as ASCII bytes.
              string message = rdt[0].username + "\r" + rdt[0].password + "\r";
  
              RouterParams rp = null;
              try
              {
                  // The reply from sendCommand is parsed by the RouterParams constructor. IDRutera
                  // is set afterwards so the save step knows which ruter_info row to update or
                  // insert.
                  rp = new RouterParams(comm.sendCommand(Encoding.ASCII.GetBytes(message), 4, 4, false));
                  rp.IDRutera = rdt[0].idRutera;
              }
              catch (System.IO.IOException exp)
              {
                  MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  comm.closeSocket();
                  fillInfoTextFieldsZaShowInfo(new RouterParams(), false);
                  return;  
              }
              catch (Exception)
              {
                  MessageBox.Show("Command is not valid.\nCheck username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  comm.closeSocket();
                  fillInfoTextFieldsZaShowInfo(new RouterParams(), false);
                  return;
              }
              comm.closeSocket();
  
              // Only this path passes success true, which stamps the time and saves the
              // parameters.
              fillInfoTextFieldsZaShowInfo(rp, true);
          }
      }
      /// <summary>
      /// Filling up text fields with specified RouterParams, used when showing info.
      /// </summary>
      private void fillInfoTextFields(RouterParams rp, bool success)
      {
          // The RowEnter handler calls this. If it is called off the UI thread, it re-invokes
          // itself on the UI thread with the same arguments and returns, so controls are touched
          // only there.
          if (InvokeRequired)
          {
              FillInfoTextFields a = fillInfoTextFields;
              this.Invoke(a, new object[] { rp, success });
              return;
          }
          
          lblIpAddress.Text = rp.IPAddress;
          lblSubnetmask.Text = rp.SubnetMask;
          lblBroadcast.Text = rp.Broadcast;
          lblMacAddress.Text = rp.MACAddress;
          lblModel.Text = rp.Model;
          lblFirmwareVersion.Text = rp.FirmwareVersion;
          // Kernel strings longer than 27 characters are cut to their first 27; a 40-character
          // release shows characters 0 to 26. A null value is assigned as is.
          if (rp.KernelRelease != null && rp.KernelRelease.Length > 27)
              lblKernelRelease.Text = rp.KernelRelease.Substring(0, 27);
          else
              lblKernelRelease.Text = rp.KernelRelease;
          if (rp.KernelVersion != null && rp.KernelVersion.Length > 27)
              lblKernelVersion.Text = rp.KernelVersion.Substring(0, 27);
          else
              lblKernelVersion.Text = rp.KernelVersion;
          if (rp.UpTime != null)
          {
              // UpTime holds seconds as text and is parsed with the current culture. For example,
              // 93784 seconds gives 1 day, 2 h, 3 min, 4 s, shown as "1 02:03:04", with days first
              // through placeholder {3}.
              TimeSpan upTimeSpan = TimeSpan.FromSeconds(Double.Parse(rp.UpTime));
              lblUpTime.Text = string.Format("{3} {0:D2}:{1:D2}:{2:D2}", upTimeSpan.Hours, upTimeSpan.Minutes, upTimeSpan.Seconds, upTimeSpan.Days);
          }
          else
          {
              lblUpTime.Text = "";
          }
          lblModelName.Text = rp.ProductInfo;
          lblModemSerialNumber.Text = rp.RouterID;
          lblRevision.Text = rp.RevisionInfo;
          lblOperator.Text = rp.OperatorInfo;
          lblCellID.Text = rp.CellID;
          // " dBm" is added only when there is a signal value, so an empty or null value leaves
          // the label blank with no unit.
          lblSignalStrength.Text = rp.Signal_info + (rp.Signal_info != "" && rp.Signal_info != null ? " dBm" : "");
          lblWanAddress.Text = rp.WanAddress;
          lblPrimaryDNS.Text = rp.PrimaryDns;
          lblSecondaryDns.Text = rp.SecondaryDns;
          if (rp.ActivityTime != null)
          {
              TimeSpan aTimeSpan = TimeSpan.FromSeconds(Double.Parse(rp.ActivityTime));
              lblActivityTime.Text = string.Format("{3} {0:D2}:{1:D2}:{2:D2}", aTimeSpan.Hours, aTimeSpan.Minutes, aTimeSpan.Seconds, aTimeSpan.Days);
          }
          else
          {
              lblActivityTime.Text = "";
          }
          // The stored timestamp is shown as is. When success is true it is overwritten just
          // below.
          if (rp.LastInfo != "" && rp.LastInfo != null)
              lblLastInfo.Text = rp.LastInfo;
          else
              lblLastInfo.Text = "";
  
          if (success)
          {
              // The current time, in dd.MM.yyyy HH:mm:ss form, goes into the label and is then
              // saved from lblLastInfo.Text as the row's last-info value.
              lblLastInfo.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
              ruterinfoBindingSource.EndEdit();
              // Upsert: if a ruter_info row already exists for this router it is updated;
              // otherwise a new one is inserted.
              if (ruter_infoTableAdapter.FindByIdRutera(rp.IDRutera).Count != 0)
                  ruter_infoTableAdapter.UpdateByIDRutera(rp.Model, rp.FirmwareVersion, rp.KernelVersion, rp.KernelRelease, rp.UpTime, rp.IPAddress, rp.SubnetMask,
                      rp.Broadcast, rp.MACAddress, rp.ProductInfo, rp.RouterID, rp.RevisionInfo, rp.OperatorInfo, rp.CellID, rp.Signal_info,
                      rp.WanAddress, rp.PrimaryDns, rp.SecondaryDns, rp.ActivityTime, lblLastInfo.Text, rp.IDRutera);
              else
                  ruter_infoTableAdapter.Insert(rp.IDRutera, rp.Model, rp.FirmwareVersion, rp.KernelVersion, rp.KernelRelease, rp.UpTime, rp.IPAddress, rp.SubnetMask, rp.Broadcast,
                                                  rp.MACAddress, rp.ProductInfo, rp.RouterID, rp.RevisionInfo, rp.OperatorInfo, rp.CellID, rp.Signal_info, rp.WanAddress,
                                                  rp.PrimaryDns, rp.SecondaryDns, rp.ActivityTime, lblLastInfo.Text);
          }
      }
      /// <summary>
      /// Filling up text fields with specified RouterParams, used when showing info.
      /// </summary>
      private void fillInfoTextFieldsZaShowInfo(RouterParams rp, bool success)
      {
          // This variant serves the live request from showInfo, which runs on a worker thread, so
          // the Invoke branch is the usual path here.
          if (this.InvokeRequired)
          {
              FillInfoTextFields a = fillInfoTextFieldsZaShowInfo;
              this.Invoke(a, new object[] { rp, success });
              return;
          }
  
          // Each "meltera" in the kernel release is replaced with the lower-cased
          // Program.ProductData.Manufactor before the value is shown and saved.
          if (rp.KernelRelease != null)
          {
              rp.KernelRelease = rp.KernelRelease.Replace("meltera", Program.ProductData.Manufactor.ToLower());
          }
  
          lblIpAddress.Text = rp.IPAddress;
          lblSubnetmask.Text = rp.SubnetMask;
          lblBroadcast.Text = rp.Broadcast;
          lblMacAddress.Text = rp.MACAddress;
          lblModel.Text = rp.Model;
          lblFirmwareVersion.Text = rp.FirmwareVersion;
          // The truncation and uptime formatting match fillInfoTextFields: strings over 27
          // characters are cut, and seconds become "days hh:mm:ss".
          if (rp.KernelRelease != null && rp.KernelRelease.Length > 27)
              lblKernelRelease.Text = rp.KernelRelease.Substring(0, 27);
          else
              lblKernelRelease.Text = rp.KernelRelease;
          if (rp.KernelVersion != null && rp.KernelVersion.Length > 27)
              lblKernelVersion.Text = rp.KernelVersion.Substring(0, 27);
          else
              lblKernelVersion.Text = rp.KernelVersion;
          if (rp.UpTime != null)
          {
              TimeSpan uTimeSpan = TimeSpan.FromSeconds(Double.Parse(rp.UpTime));
              lblUpTime.Text = string.Format("{3} {0:D2}:{1:D2}:{2:D2}", uTimeSpan.Hours, uTimeSpan.Minutes, uTimeSpan.Seconds, uTimeSpan.Days);
          }
          else
          {
              lblUpTime.Text = "";
          }
          lblModelName.Text = rp.ProductInfo;
          lblModemSerialNumber.Text = rp.RouterID;
          lblRevision.Text = rp.RevisionInfo;
          lblOperator.Text = rp.OperatorInfo;
          lblCellID.Text = rp.CellID;
          lblSignalStrength.Text = rp.Signal_info + (rp.Signal_info != "" && rp.Signal_info != null ? " dBm" : "");
          lblWanAddress.Text = rp.WanAddress;
          lblPrimaryDNS.Text = rp.PrimaryDns;
          lblSecondaryDns.Text = rp.SecondaryDns;
          if (rp.ActivityTime != null)
          {
              TimeSpan aTimeSpan = TimeSpan.FromSeconds(Double.Parse(rp.ActivityTime));
              lblActivityTime.Text = string.Format("{3} {0:D2}:{1:D2}:{2:D2}", aTimeSpan.Hours, aTimeSpan.Minutes, aTimeSpan.Seconds, aTimeSpan.Days);
          }
          else
          {
              lblActivityTime.Text = "";
          }
          if (rp.LastInfo != "" && rp.LastInfo != null)
              lblLastInfo.Text = rp.LastInfo;
          else
              lblLastInfo.Text = "";
  
          // DoEvents processes pending window messages, so the new label values paint before the
          // database calls below run.
          Application.DoEvents();
  
          if (success)
          {
              lblLastInfo.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
              ruterinfoBindingSource.EndEdit();
              // Same update-or-insert as in fillInfoTextFields, keyed on rp.IDRutera, which
              // showInfo set after parsing.
              if (ruter_infoTableAdapter.FindByIdRutera(rp.IDRutera).Count != 0)
                  ruter_infoTableAdapter.UpdateByIDRutera(rp.Model, rp.FirmwareVersion, rp.KernelVersion, rp.KernelRelease, rp.UpTime, rp.IPAddress, rp.SubnetMask,
                      rp.Broadcast, rp.MACAddress, rp.ProductInfo, rp.RouterID, rp.RevisionInfo, rp.OperatorInfo, rp.CellID, rp.Signal_info,
                      rp.WanAddress, rp.PrimaryDns, rp.SecondaryDns, rp.ActivityTime, lblLastInfo.Text, rp.IDRutera);
              else
                  ruter_infoTableAdapter.Insert(rp.IDRutera, rp.Model, rp.FirmwareVersion, rp.KernelVersion, rp.UpTime, rp.IPAddress, rp.SubnetMask, rp.Broadcast,
                                                  rp.MACAddress, rp.ProductInfo, rp.RouterID, rp.RevisionInfo, rp.OperatorInfo, rp.CellID, rp.Signal_info, rp.WanAddress,
                                                  rp.PrimaryDns, rp.SecondaryDns, rp.ActivityTime, lblLastInfo.Text, rp.KernelRelease);
          }
  
          // Clears the request label and hides the progress bar that button1_Click showed. This
          // runs on success and failure alike.
          lblStatus.Text = "";
          progressBarStatus.Visible = false;
      }
      /// <summary>
      /// Refresh ruterDataSet.ruter DataTable.
      /// </summary>
      public void refreshRuterDataSet()
      {
          // Safe to call from any thread: off the UI thread it re-invokes itself there. The ruter
          // table is reloaded before RefreshChecks runs.
          if (this.InvokeRequired)
          {
              RefreshRuterDataSet refreshRuterDataSetDelegate = refreshRuterDataSet;
              this.Invoke(refreshRuterDataSetDelegate);
              return;
          }
          ruterTableAdapter.Fill(ruterDataSet.ruter);
          RefreshChecks();
      }
      /// <summary>
      /// FireEvenet on row clicked from ruterTreeGrid.
      /// </summary>
      private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
      {
          if (ruteriDataGridView.CurrentRow != null)
          {
              // Loads the stored ruter_info row for the idRutera in the entered grid row. Some
              // columns map to differently named properties: kernelRevision to KernelRelease,
              // modemModel to ProductInfo, modemSerialNumber to RouterID.
              ruterDataSet.ruter_infoDataTable ruterInfoDT = ruter_infoTableAdapter.FindByIdRutera(int.Parse(ruteriDataGridView.Rows[e.RowIndex].Cells["idRutera"].Value.ToString()));
              if (ruterInfoDT.Rows.Count > 0)
              {
                  RouterParams rptmp = new RouterParams();
                  ruterDataSet.ruter_infoRow row = ruterInfoDT.Rows[0] as ruterDataSet.ruter_infoRow;
  
                  rptmp.ActivityTime = row.activityTime;
                  rptmp.Broadcast = row.broadcast;
                  rptmp.CellID = row.cellId;
                  rptmp.FirmwareVersion = row.firmwareVersion;
                  rptmp.IDRutera = row.idRutera;
                  rptmp.IPAddress = row.ipAddress;
                  rptmp.KernelVersion = row.kernelVersion;
                  rptmp.KernelRelease = row.kernelRevision;
                  rptmp.MACAddress = row.macAddress;
                  rptmp.Model = row.model;
                  rptmp.OperatorInfo = row._operator;
                  rptmp.PrimaryDns = row.primaryDNS;
                  rptmp.ProductInfo = row.modemModel;
                  rptmp.RevisionInfo = row.revision;
                  rptmp.RouterID = row.modemSerialNumber;
                  rptmp.SecondaryDns = row.secondaryDNS;
                  rptmp.Signal_info = row.signalStrength;
                  rptmp.SubnetMask = row.subnetMask;
                  rptmp.UpTime = row.upTime;
                  rptmp.WanAddress = row.wanAddress;
                  rptmp.LastInfo = row.lastInfo;
                  // success false means stored values are only displayed and nothing is written
                  // back.
                  fillInfoTextFields(rptmp, false);
              }
              else
              {
                  // A router with no stored info row gets an empty RouterParams, which blanks
                  // every label.
                  fillInfoTextFields(new RouterParams(), false);
              }
              try
              {
                  // The file and command lists are keyed by the static
                  // RouterParams.currentRouterId, not by the entered row. A null file-type
                  // selection throws during parsing and is shown in a message box.
                  ruter_fajlTableAdapter.FillByIDRutera(ruterDataSet.ruter_fajl, RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString()));
                  ruter_komandaTableAdapter.FillByIDRutera(ruterDataSet.ruter_komanda, RouterParams.currentRouterId);
              }
              catch (Exception exp)
              {
                  MessageBox.Show(exp.Message);
              }
          }
          else
          {
              fillInfoTextFields(new RouterParams(), false);
              try
              {
                  // With no current row, the file list is filled with -1 for both the router and
                  // the file type.
                  ruter_fajlTableAdapter.FillByIDRutera(ruterDataSet.ruter_fajl, -1, -1);
              }
              catch (Exception exp)
              {
                  MessageBox.Show(exp.Message);
              }
          }
      }
      /// <summary>
      /// Opens up form for registering new unit.
      /// </summary>
      private void newUnitToolStripMenuItem_Click(object sender, EventArgs e)
      {
          try
          {
              // Needs a selected node tagged with a GroupNode. No selection, or a selected host
              // node, throws and lands in the catch.
              frmNewUnit fn = new frmNewUnit(this, (GroupNode)groupsTree.SelectedNode.Tag, groupsTree.SelectedNode);
              fn.ShowDialog();
          }
          catch (Exception)
          {
              // Any exception from the new-unit dialog also ends here and shows this same message.
              MessageBox.Show("Device group must be created first.", Program.ProductData.ProductName);
          }
      }
      /// <summary>
      /// Occurs when we click on unit that we want to show status from.
      /// </summary>
      private void ruteriDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
      {
          // RowIndex -1 is the header row, which sets no router. A clicked unit row becomes the
          // current router.
          if (e.RowIndex != -1)
          {
              dgvRouterId = ruteriDataGridView.Rows[e.RowIndex].Cells["idRutera"].Value.ToString();
              // currentRouterId is static and shared: the file, command, upload and execute
              // handlers read it.
              RouterParams.currentRouterId = int.Parse(dgvRouterId);
          }
          if (ruteriDataGridView.CurrentRow != null)
              ruteriDataGridView.CurrentRow.Selected = true;
      }
      /// <summary>
      /// Refreshes datagridview, not using bindingsource
      /// </summary>
      private void RefreshDataGrid()
      {
          // Every control access goes through Invoke, so this method can run on a worker thread.
          // Each IsDisposed check ends the refresh once the form is gone.
          TabPage tmpSelectedTab = null;
  
          if (!this.IsDisposed)
          {
              Invoke(new MethodInvoker(() => tmpSelectedTab = tabData.SelectedTab));
          }
          else
          {
              return;
          }
  
          // The checks tab shows rows for the tree selection; any other tab shows only the failed
          // checks.
          if (tmpSelectedTab.Name == "tabPageChecks")
          {
              MethodInvoker refreshDgvMI = null;
  
              TreeNode tmpSelectednode = null;
              if (!this.IsDisposed)
              {
                  this.Invoke(new MethodInvoker(() => tmpSelectednode = groupsTree.SelectedNode));
              }
              else
              {
                  return;
              }
              DataView dv = null;
              if (tmpSelectednode != null)
              {
                  if (tmpSelectednode.Tag as GroupNode != null)
                  {
                      // The filter below builds an IN list from GroupIds and RouterIds, so this
                      // call comes first. For example, "1,2" and "5,7" give "idGrupe in (1,2) and
                      // idRutera in (5,7)".
                      traverseAllChildrenOfSelectedGroup(tmpSelectednode);
  
                      rwl.AcquireReaderLock(Timeout.Infinite);
                      try
                      {
                          // Only rows in the Unchanged state pass this view, whereas checkStatus
                          // reads OriginalRows.
                          dv = new DataView(LastChecksState, string.Format("idGrupe in ({0}) and idRutera in ({1})", GroupIds, RouterIds), "", DataViewRowState.Unchanged);
                      }
                      finally
                      {
                          rwl.ReleaseReaderLock();
                      }
                  }
                  else
                  {
                      HostNode tmpHost = tmpSelectednode.Tag as HostNode;
  
                      // Selecting a host during a refresh also sets the static current group and
                      // router ids that other handlers read.
                      RouterParams.currentGroupId = tmpHost.idGroup;
                      RouterParams.currentRouterId = tmpHost.idRutera;
  
                      rwl.AcquireReaderLock(Timeout.Infinite);
                      try
                      {
                          dv = new DataView(LastChecksState, string.Format("idGrupe = {0} and idRutera = {1}", tmpHost.idGroup, tmpHost.idRutera), "", DataViewRowState.Unchanged);
                      }
                      finally
                      {
                          rwl.ReleaseReaderLock();
                      }
                  }
  
                  if (!this.IsDisposed)
                  {
                      if (refreshDgvMI == null)
                      {
                          // Runs on the UI thread. It remembers the current row index, swaps in
                          // the filtered rows, then restores that row if it still exists. If row 3
                          // was current and only 2 rows remain, no row is restored.
                          refreshDgvMI = () =>
                          {
                              int tmpCurrentIndex = 0;
                              if (ruteriDataGridView.CurrentRow != null)
                              {
                                  tmpCurrentIndex = ruteriDataGridView.CurrentRow.Index;
                              }
                              /* brisemo trenutne podatke u tabeli */
                              ruterDataSet.stanje_unita.Clear();
  
                              rwl.AcquireReaderLock(Timeout.Infinite);
                              try
                              {
                                  // dv is read again through ToTable here, so the copy is taken
                                  // under the reader lock too. Nothing is merged when
                                  // LastChecksState is empty.
                                  if (LastChecksState.Rows.Count > 0)
                                  {
                                      ruterDataSet.stanje_unita.Merge(dv.ToTable());
                                  }
                              }
                              finally
                              {
                                  rwl.ReleaseReaderLock();
                              }
  
                              if (tmpCurrentIndex >= 0 && tmpCurrentIndex <= (ruteriDataGridView.Rows.Count - 1))
                              {
                                  ruteriDataGridView.CurrentCell = ruteriDataGridView.Rows[tmpCurrentIndex].Cells[0];
                              }
                          };
                      }
                      // pozovemo refresh.
                      this.Invoke(refreshDgvMI);
                  }
                  else
                  {
                      return;
                  }
              }
              else if (!this.IsDisposed)
              {
                  // With no tree node selected, the checks table is cleared so the grid shows
                  // nothing.
                  this.Invoke(new MethodInvoker(() => ruterDataSet.stanje_unita.Clear()));
              }
          }
          else
          {
              if (!this.IsDisposed)
              {
                  MethodInvoker refreshDgvMI = () =>
                  {
                      int tmpCurrentIndex = 0;
                      if (dataGridfailedChecks.CurrentRow != null)
                      {
                          tmpCurrentIndex = dataGridfailedChecks.CurrentRow.Index;
                      }
                      dataGridfailedChecks.ClearSelection();
                      rwl.AcquireReaderLock(Timeout.Infinite);
                      try
                      {
                          // Status 0 rows go into ruterDataSet1, a dataset separate from the one
                          // behind the checks grid, and its current row is restored the same way.
                          DataView dv = new DataView(LastChecksState, "status = 0", "", DataViewRowState.OriginalRows);
                          ruterDataSet1.stanje_unita.Clear();
                          ruterDataSet1.stanje_unita.Merge(dv.ToTable());
                      }
                      finally
                      {
                          rwl.ReleaseReaderLock();
                      }
                      if (tmpCurrentIndex >= 0 && tmpCurrentIndex <= (dataGridfailedChecks.Rows.Count - 1))
                      {
                          dataGridfailedChecks.CurrentCell = dataGridfailedChecks.Rows[tmpCurrentIndex].Cells[0];
                      }
                  };
                  // pozovemo refresh.
                  this.Invoke(refreshDgvMI);
              }
              else
              {
                  return;
              }
          }
  
          // Gets one state value per ruteriDataGridView row, in grid order, for the navigation
          // bar.
          ArrayList navBarList = new ArrayList();
  
          if (!this.IsDisposed)
          {
              Invoke(new MethodInvoker(() =>
              {
                  try
                  {
                      int stateVal;
                      foreach (DataGridViewRow dgvr in ruteriDataGridView.Rows)
                      {
                          // postavi ikonice i boje
                          stateVal = int.Parse(dgvr.Cells["status"].Value.ToString());
                          // Status 1 gets the ok icon; 0 gets a pink row and the failed icon; -1
                          // and -2 get a grey row and the stop icon. Any other value leaves the
                          // row style unchanged but is still added to the list.
                          switch (stateVal)
                          {
                              case 1:
                                  (dgvr.Cells["status_icon"] as DataGridViewImageCell).Value = okIcon;
                                  break;
                              case 0:
                                  dgvr.DefaultCellStyle.SelectionForeColor = Color.White;
                                  dgvr.DefaultCellStyle.BackColor = Color.LightPink;
                                  (dgvr.Cells["status_icon"] as DataGridViewImageCell).Value = failedIcon;
                                  break;
                              case -1:
                              case -2:
                                  dgvr.DefaultCellStyle.SelectionForeColor = Color.White;
                                  dgvr.DefaultCellStyle.BackColor = Color.LightGray;
                                  (dgvr.Cells["status_icon"] as DataGridViewImageCell).Value = stopIcon;
                                  break;
                          }
                          // When the service is not running or the unit is "Turned off", the row
                          // is greyed and -3 replaces its value, whatever the status was.
                          if (!serviceRunning || dgvr.Cells["state"].Value.ToString().Equals("Turned off"))
                          {
                              dgvr.DefaultCellStyle.SelectionForeColor = Color.White;
                              dgvr.DefaultCellStyle.BackColor = Color.LightGray;
                              (dgvr.Cells["status_icon"] as DataGridViewImageCell).Value = stopIcon;
                              stateVal = -3;
                          }
                          // dodaj u listu za navbar
                          navBarList.Add(stateVal);
                      }
                  }
                  catch (Exception)
                  {
                  }
              }));
          }
          // refreshujemo navbar
          navigationBarPanel1.setArray(navBarList);
          // setArray hands over the new list, and Invalidate makes the panel repaint with it. If a
          // parse failed above, the list holds only the rows processed before it.
          navigationBarPanel1.Invalidate();
      }
  
      private void button2_Click(object sender, EventArgs e)
      {
      }
  
      private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
      {
          try
          {
              // The selected file-type id drives both lists: the current router's files and all
              // files of that type. Type 2 also shows the View column.
              if (cmbFileType.SelectedValue != null)
              {
                  ruter_fajlTableAdapter.FillByIDRutera(ruterDataSet.ruter_fajl, 
                      RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString())); 
                  fajlTableAdapter.FillByTipFajla(ruterDataSet.fajl, long.Parse(cmbFileType.SelectedValue.ToString()));
                  if (int.Parse(cmbFileType.SelectedValue.ToString()) == 2)
                      View.Visible = true;
                  else
                      View.Visible = false;
              }
          }
          catch (Exception exp)
          {
              MessageBox.Show(exp.Message);
          }
      }
  
      private void button4_Click(object sender, EventArgs e)
      {
      }
  
      private void dgvFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
         
          // The View column opens the file's stored content. The second argument is true only for
          // file type 2.
          if (dgvFiles.Columns[e.ColumnIndex].Name == "View")
          {
              ruterDataSet.fajlDataTable fdt = fajlTableAdapter.Find(long.Parse(dgvFiles.Rows[e.RowIndex].Cells["idFajla"].Value.ToString()));
              new ViewFileContent(fdt[0].sadrzaj_fajla, fdt[0].idTipaFajla == 2 ? true : false, fdt).Show();
          }
          else if (dgvFiles.Columns[e.ColumnIndex].Name == "upload")
          {
              /* cuvamo tekuci ruter */
              ruterDataSet.ruterDataTable rdt = ruterTableAdapter.Find(RouterParams.currentRouterId);
              // The target router comes from currentRouterId, and the file and its type name come
              // from the clicked row's idFajla.
              ruterDataSet.ruterRow iRutera = rdt.Rows[0] as ruterDataSet.ruterRow;
  
              ruterDataSet.fajlDataTable firm = fajlTableAdapter.Find(long.Parse(dgvFiles.Rows[e.RowIndex].Cells["idFajla"].Value.ToString()));
              ruterDataSet.tip_fajlaDataTable tef = tip_fajlaTableAdapter.Find((firm.Rows[0] as ruterDataSet.fajlRow).idTipaFajla);
              string nazivTipaFajla = (tef.Rows[0] as ruterDataSet.tip_fajlaRow).NazivTipa;
              if (MessageBox.Show("You are about to upload " + nazivTipaFajla + " to " +
                                      iRutera.naziv_rutera + " unit, with " + iRutera.ipAdresa +
                                      " IP address. Do you wish to proceed?",
                                      "Upload firmware",
                                      MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Information) == DialogResult.Yes)
              {
                  byte[] extractedFile = (firm.Rows[0] as ruterDataSet.fajlRow).sadrzaj_fajla;
                  ruterDataSet.fajlRow fr = firm.Rows[0] as ruterDataSet.fajlRow;
                  UploadFrm uploadFW = new UploadFrm(1);
  
                  //first id of currently selected group
                  GroupNode grNode;
                  // The group name in the report comes from the selected tree node, or from its
                  // parent when a host node is selected.
                  if ((groupsTree.SelectedNode.Tag as GroupNode) != null)
                      grNode = groupsTree.SelectedNode.Tag as GroupNode;
                  else
                      grNode = (groupsTree.SelectedNode.Parent.Tag as GroupNode);
                  
                  string groupName = grNode.nazivGrupe;
                  uploadFW.addRow(new FirmwareReport((int)iRutera.idRutera, iRutera.naziv_rutera, groupName, iRutera.ipAdresa, fr.verzija));
  
                  // The upload kind is "firmware" when the type name contains "firmware" in any
                  // case, for example "Firmware image"; otherwise it is "config".
                  UploadFilesGrupe ufg = new UploadFilesGrupe(fr, nazivTipaFajla.IndexOf("firmware", StringComparison.InvariantCultureIgnoreCase) != -1 ? "firmware" : "config", iRutera, uploadFW);
                  
                  // The upload runs on a worker thread while ShowDialog blocks this window on the
                  // report form, which already holds the row added above.
                  Thread tr = new Thread(ufg.uploadFile);
                  tr.Start();
                  uploadFW.ShowDialog();
              }
          }
      }
  
      private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
          try
          {
              // Execute sends tekstKomande, a space, and the row's extraOptions, for example "cmd"
              // + " " + "opt". A null extraOptions throws and is shown by the catch.
              if (dataGridView2.Columns[e.ColumnIndex].Name == "btnExecute")
              {
                  ruterDataSet.ruterDataTable rdt = ruterTableAdapter.Find(RouterParams.currentRouterId);
                  // The (long) cast unboxes the cell value, so idKomande must be stored as a long
                  // or the cast throws.
                  ruterDataSet.komandaDataTable kdt = komandaTableAdapter.Find((long)dataGridView2["idKomande", e.RowIndex].Value);
                  string chosenOption = (kdt.Rows[0] as ruterDataSet.komandaRow).tekstKomande + " " + dataGridView2.Rows[e.RowIndex].Cells["extraOptions"].Value.ToString();
  
                  // The command is executed on the UI thread, which waits until
                  // executeSpecificCommand returns.
                  UploadFilesGrupe ufg = new UploadFilesGrupe(rdt.Rows[0] as ruterDataSet.ruterRow);
                  ufg.executeSpecificCommand(chosenOption);
              }
              else if (dataGridView2.Columns[e.ColumnIndex].Name == "btnRemove")
              {
                  // Removes the link between the current router and this command, then reloads the
                  // list so the removed row disappears.
                  ruter_komandaTableAdapter.Delete(RouterParams.currentRouterId, (long)dataGridView2["idKomande", e.RowIndex].Value);
                  ruter_komandaTableAdapter.FillByIDRutera(ruterDataSet.ruter_komanda, RouterParams.currentRouterId);
              }
          }
          catch (Exception exp)
          {
              MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
      }
  
      private void searchAndEditUnitsToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // The result of the search dialog is passed to reflectDataChanges.
          reflectDataChanges(new AdvancedSearch(this).ShowDialog());
      }
  
      private void newFileToolStripMenuItem_Click(object sender, EventArgs e)
      {
          new Files(this).ShowDialog();
      }
  
      private void searchAndEditFilesToolStripMenuItem_Click(object sender, EventArgs e)
      {
          new frmEditFile(this).ShowDialog();
      }
  
      public void refreshOperationsTable()
      {
          // Re-invokes itself on the UI thread if needed. It reloads all commands, then the
          // current router's assigned commands.
          if (this.InvokeRequired)
          {
              RefreshRuterDataSet refreshRuterDataSetDelegate = refreshOperationsTable;
              this.Invoke(refreshRuterDataSetDelegate);
              return;
          }
          komandaTableAdapter.Fill(ruterDataSet.komanda);
          ruter_komandaTableAdapter.FillByIDRutera(ruterDataSet.ruter_komanda, RouterParams.currentRouterId);
      }
      public void refreshFajlTable()
      {
          // Like refreshOperationsTable, this may be called from any thread. A null
          // cmbFileType.SelectedValue throws here, and nothing in this method catches it.
          if (this.InvokeRequired)
          {
              RefreshRuterDataSet refreshRuterDataSetDelegate = refreshFajlTable;
              this.Invoke(refreshRuterDataSetDelegate);
              return;
          }
          fajlTableAdapter.FillByTipFajla(ruterDataSet.fajl, long.Parse(cmbFileType.SelectedValue.ToString()));
          ruter_fajlTableAdapter.FillByIDRutera(this.ruterDataSet.ruter_fajl, RouterParams.currentRouterId, int.Parse(cmbFileType.SelectedValue.ToString()));
      }
      private void newOperationToolStripMenuItem_Click(object sender, EventArgs e)
      {
          new Operations(this).ShowDialog();
      }
  
      private void searchAndEditOperationsToolStripMenuItem_Click(object sender, EventArgs e)
      {
          new AdvancedSearchOperations(this).ShowDialog();
      }
  }
}
