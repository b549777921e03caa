/*
 * Drives the LorlaNo main form through xUnit tests. Each test builds a Gui over a seeded TestDb,
 * selects tree nodes and calls MainForm's private handlers by name. It then checks the dialog, the
 * tree and the rows in the database. Modal dialogs are opened through open, which queues the
 * handler so the test thread is free to work the dialog. Message boxes are answered by answer,
 * which is started before the call that shows the box. Control reads and writes go through gui.Ui,
 * and the c helper finds controls by name, so a renamed control fails with an index or cast
 * exception.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LorlaNo;
using Tests.Service;
using Xunit;

namespace Tests.Program
{
    /// <summary>Units new, edited, searched, deleted, their status read, the network scanned.
    /// Dialogs open through MainForm's menu handlers (ShowDialog) and are worked while they are open.</summary>
    public class UnitTests
    {
        static void twoUnits(TestDb db)
        {
            db.Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES ('127.0.6.1', 'admin', 'secret', 'alpha', 1), ('127.0.6.2', 'admin', 'admin', 'beta', 1)");
        }

        /// <summary>
        /// Searches the whole groupsTree inside gui.Ui and gives null when no node has that text.
        /// </summary>
        static TreeNode node(Gui gui, string text) => gui.Ui(() => find(gui.Get<TreeView>("groupsTree").Nodes, text));

        /// <summary>
        /// Walks depth-first in tree order, testing each node before its children. Because Select
        /// is lazy, the walk stops at the first match, so with duplicate texts the earliest node
        /// wins.
        /// </summary>
        static TreeNode find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : find(n.Nodes, text)).FirstOrDefault(n => n != null);

        static void select(Gui gui, string text)
        {
            // The node is looked up in one Ui call and assigned in a second; a text that matches
            // nothing sets SelectedNode to null.
            var n = node(gui, text);
            gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode = n);
        }

        /// <summary>A control of a dialog, by name (on the UI thread).</summary>
        static T c<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void click(Gui gui, Form f, string button) => gui.Ui(() => c<Button>(f, button).PerformClick());

        /// <summary>Runs a MainForm menu handler as the menu does, and gives the dialog it opened.</summary>
        static T open<T>(Gui gui, string handler) where T : Form
        {
            // BeginInvoke queues the handler instead of running it inside Ui. The handler blocks
            // in ShowDialog until the dialog closes, and the test thread has to go on to work the
            // dialog.
            gui.Ui(() => gui.Form.BeginInvoke(new Action(() => gui.Call(handler, null, EventArgs.Empty))));
            T f = null;
            // The assignment inside the condition keeps the first visible form of type T, so the
            // dialog is returned once it is shown, not merely created.
            Assert.True(gui.WaitFor(() => (f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible)) != null));
            return f;
        }

        /// <summary>Answers the next message box with r (on whatever thread shows it) and gives its text.</summary>
        static Task<string> answer(DialogResult r) => Task.Run(() =>
        {
            // Polls every 100 ms for up to 20 seconds. If no box appears in that time the task
            // gives null, so the test's assertion fails rather than hangs.
            for (var end = DateTime.Now.AddSeconds(20); DateTime.Now < end; Thread.Sleep(100))
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) continue;
                // The message is read from the non-public msgbox_text field by reflection, before
                // the box is closed.
                var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // Setting DialogResult on the box's own thread through Invoke ends its modal loop,
                // which lets the handler that showed it return.
                box.Invoke(new Action(() => box.DialogResult = r));
                return text;
            }
            return null;
        });

        [Fact]
        public void NewUnitIsStoredInItsGroupAndTree_AndTheSavedTextGoes3sLater()
        {
            using (var gui = new Gui())
            {
                // New units go into the group selected in the tree, here Default group with
                // idGrupe 1, as the count query below checks.
                select(gui, "Default group");
                var f = open<frmNewUnit>(gui, "newUnitToolStripMenuItem_Click");
                gui.Ui(() =>
                {
                    c<TextBox>(f, "txtName").Text = "gamma";
                    c<TextBox>(f, "txtIpAddress").Text = "127.0.6.9";
                    c<TextBox>(f, "txtUsername").Text = "admin";
                });
                click(gui, f, "btnSave");
                // The status item is taken once and its text read again later, so the same
                // ToolStripItem can be watched going blank.
                var status = gui.Ui(() => ((StatusStrip)f.Controls.Find("statusStrip1", true)[0]).Items[0]);
                Assert.Equal("Unit gamma saved.", gui.Ui(() => status.Text));
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ruter WHERE naziv_rutera = 'gamma' AND ipAdresa = '127.0.6.9' AND username = 'admin' AND idGrupe = 1"));
                Assert.Equal("Default group", gui.Ui(() => node(gui, "gamma").Parent.Text));
                // The saved text must clear on its own; WaitFor is given 5000 ms so a clearing
                // about 3 seconds after saving is seen.
                Assert.True(gui.WaitFor(() => status.Text == "", 5000));
                gui.Ui(() => f.Close());
            }
        }

        [Fact]
        public void NewUnitWithNoGroup_SaysTheGroupMustBeCreatedFirst()
        {
            // Every group row is deleted before the form loads, so the handler finds no group to
            // put a unit in.
            using (var gui = new Gui(db => db.Exec("DELETE FROM grupa_monitoring")))
            {
                // Started before the handler, which waits on the box it shows.
                var box = answer(DialogResult.OK);
                gui.Call("newUnitToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Device group must be created first.", box.Result);
            }
        }

        [Fact]
        public void SearchFindsUnitsByNameOrAddress_OKSavesTheEdits()
        {
            using (var gui = new Gui(twoUnits))
            {
                var f = open<AdvancedSearch>(gui, "searchAndEditUnitsToolStripMenuItem_Click");
                var grid = gui.Ui(() => c<DataGridView>(f, "dgvUnits"));
                gui.Ui(() => c<TextBox>(f, "txtSearch").Text = "0.6.2");
                click(gui, f, "btnSearch");
                Assert.Equal(new[] { "beta" }, gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["naziv_rutera"].Value.ToString()).ToArray()));
                // The change is made in the grid cell, and the count below expects OK to have
                // written it.
                gui.Ui(() => grid.Rows[0].Cells["ipAdresa"].Value = "127.0.6.3");
                click(gui, f, "btnOK");
                // The dialog must be hidden before the database is read.
                Assert.True(gui.WaitFor(() => !f.Visible));
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ruter WHERE naziv_rutera = 'beta' AND ipAdresa = '127.0.6.3'"));
            }
        }

        [Fact]
        public void EditUnitOpensJustThatUnit_OKRebuildsTheTree()
        {
            using (var gui = new Gui(twoUnits))
            {
                select(gui, "alpha");
                var f = open<AdvancedSearch>(gui, "editUnitToolStripMenuItem_Click");
                var grid = gui.Ui(() => c<DataGridView>(f, "dgvUnits"));
                // Edit, unlike search, loads only the unit selected in the tree, here alpha.
                Assert.Equal(1, gui.Ui(() => grid.Rows.Count));
                gui.Ui(() => grid.Rows[0].Cells["naziv_rutera"].Value = "alpha2");
                click(gui, f, "btnOK");
                // The renamed node is awaited because the tree is rebuilt after the dialog closes;
                // the old name must then be gone.
                Assert.True(gui.WaitFor(() => node(gui, "alpha2") != null));
                Assert.Null(node(gui, "alpha"));
            }
        }

        [Fact]
        public void DeleteUnitTakesItsChecksInfoFilesAndCommandsWithIt()
        {
            using (var gui = new Gui(db =>
            {
                twoUnits(db);
                // Each dependent row points at idRutera 1, alpha, so the delete must remove rows
                // in all these tables.
                db.Exec("INSERT INTO ping (idRutera, periodProvere) VALUES (1, 60)");
                db.Exec("INSERT INTO grupa_monitoring_ruter VALUES (1, 1, 1, 1)");
                db.Exec("INSERT INTO ruter_info (idRutera, model) VALUES (1, 'X1')");
                db.Exec("INSERT INTO fajl (idTipaFajla, nazivFajla) VALUES (1, 'fw.bin'); INSERT INTO ruter_fajl VALUES (1, 1)");
                db.Exec("INSERT INTO komanda (nazivKomande, tekstKomande) VALUES ('reboot', 'reboot'); INSERT INTO ruter_komanda VALUES (1, 1, '')");
            }))
            {
                select(gui, "alpha");
                // Yes answers the confirmation prompt whose opening text is checked below.
                var box = answer(DialogResult.Yes);
                gui.Call("deleteUnitToolStripMenuItem1_Click", null, EventArgs.Empty);
                Assert.StartsWith("You are about to delete alpha unit.", box.Result);
                Assert.Null(node(gui, "alpha"));
                // last_info is checked too though nothing was seeded there, so any row written for
                // alpha must also be gone.
                foreach (var table in new[] { "ruter", "ping", "grupa_monitoring_ruter", "last_info", "ruter_info", "ruter_fajl", "ruter_komanda" })
                    Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM " + table + " WHERE idRutera = 1"));
                // Only beta's row remains in ruter.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ruter"));
            }
        }

        /// <summary>
        /// Starts router.py with user admin, the given password, model R-100 and serial SN1; each
        /// test disposes the result with its using block.
        /// </summary>
        static StandIn.Running router(string address, string password) =>
            StandIn.Start("python3", StandIn.Stubs + "/router.py --bind " + address + " --user admin --password " + password + " --model R-100 --serial SN1", "router stand-in on");

        [Fact]
        public void ShowInfoShowsAndStoresWhatTheRouterReports_AndEnteringTheUnitsCheckShowsItAgain()
        {
            // The password secret matches alpha's stored one. The disabled ping with a 60000
            // period is linked so the grid has one check row to enter.
            using (router("127.0.6.1", "secret"))
            using (var gui = new Gui(db => { twoUnits(db); db.Exec("INSERT INTO ping (idRutera, periodProvere, enabled) VALUES (1, 60000, 0)"); db.Link(1, 1, 1); }))
            {
                select(gui, "alpha");
                gui.Call("button1_Click", null, EventArgs.Empty);
                Assert.True(gui.WaitFor(() => gui.Get<Label>("lblModel").Text == "R-100"));
                Assert.Equal("127.0.6.1", gui.Ui(() => gui.Get<Label>("lblIpAddress").Text));
                Assert.Equal("SN1", gui.Ui(() => gui.Get<Label>("lblModemSerialNumber").Text));
                // The stored row must hold the same model and serial and a non-empty kernel
                // revision; Db.WaitFor allows the write to land after the labels.
                Assert.True(gui.Db.WaitFor("SELECT count(*) FROM ruter_info WHERE idRutera = 1 AND model = 'R-100' AND modemSerialNumber = 'SN1' AND kernelRevision <> ''"));
                // Entering the check's row (as every refresh does) shows the stored status, kernel release included.
                var grid = gui.Get<DataGridView>("ruteriDataGridView");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
                gui.Call("dataGridView1_RowEnter", grid, new DataGridViewCellEventArgs(1, 0));
                string release = gui.Ui(() => gui.Get<Label>("lblKernelRelease").Text);
                // The label may show less than the stored revision, so it is checked as a
                // non-empty prefix of it, with the label text as the assert message.
                Assert.True(release != "" && ((string)gui.Db.Scalar("SELECT kernelRevision FROM ruter_info")).StartsWith(release), release);
                Assert.Equal("SN1", gui.Ui(() => gui.Get<Label>("lblModemSerialNumber").Text));
            }
        }

        [Fact]
        public void ShowInfoWithAWrongPassword_SaysTheCommandIsNotValid()
        {
            // The router expects password other while alpha is stored with secret, so the command
            // fails.
            using (router("127.0.6.1", "other"))
            using (var gui = new Gui(twoUnits))
            {
                select(gui, "alpha");
                var box = answer(DialogResult.OK);
                gui.Call("button1_Click", null, EventArgs.Empty);
                Assert.Equal("Command is not valid.\nCheck username or password.", box.Result);
                // A failed command stores nothing in ruter_info.
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM ruter_info"));
            }
        }

        [Fact]
        public void ScanListsTheRoutersThatAnswer_IgnoringShortOrForeignReplies_AndAddsTheTickedOnes()
        {
            // Points the scan at the router's own address. Reload in finally discards this
            // in-memory change so later tests see the saved value.
            LorlaNo.Properties.Settings.Default["broadcastAddress"] = "127.0.6.2";
            try
            {
                using (router("127.0.6.2", "admin"))
                using (var gui = new Gui())
                using (var junk = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.6.3"), 0)))
                {
                    select(gui, "Default group");
                    var f = open<ScanNetworkForRouters>(gui, "scanNetworkForZALDEDEXToolStripMenuItem_Click");
                    click(gui, f, "btnScan");
                    var to = new IPEndPoint(IPAddress.Loopback, 7477);
                    // They are a two-byte packet, a six-byte packet and a frame whose text names
                    // SN4; the grid assertion expects none of them to add a row.
                    foreach (var d in new[] { new byte[] { 2, 0x84 }, new byte[] { 2, 0x85, 4, 1, 0, 65 }, frame("IPadd=127.0.6.4\rRouter_id=SN4\r") })
                        junk.Send(d, d.Length, to);
                    var grid = gui.Ui(() => c<DataGridView>(f, "dgvRouters"));
                    // btnAdd turning enabled is taken as the end of the scan, with up to 20000 ms
                    // allowed.
                    Assert.True(gui.WaitFor(() => c<Button>(f, "btnAdd").Enabled, 20000));
                    Assert.Equal(new[] { "SN1" }, gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Serial No."].Value.ToString()).ToArray()));
                    Assert.Equal("R-100", gui.Ui(() => grid.Rows[0].Cells["Model"].Value));
                    // The row is ticked for adding, and the name cell supplies naziv_rutera.
                    gui.Ui(() => { grid.Rows[0].Cells["Add router to group"].Value = true; grid.Rows[0].Cells["Router name"].Value = "found"; });
                    gui.Ui(() => c<TextBox>(f, "txtUsername").Text = "admin");
                    click(gui, f, "btnAdd");
                    // The unit is stored with the address it answered from and in Default group,
                    // which was selected before the scan.
                    Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ruter WHERE naziv_rutera = 'found' AND ipAdresa = '127.0.6.2' AND username = 'admin' AND idGrupe = 1"));
                    Assert.Equal("Default group", gui.Ui(() => node(gui, "found").Parent.Text));
                    gui.Ui(() => f.Close());
                }
            }
            finally { LorlaNo.Properties.Settings.Default.Reload(); }
        }

        /// <summary>
        /// Builds a five-byte header, with the text's length as its fourth byte, followed by the
        /// ASCII text. The SN4 text is 30 characters, giving a 35-byte frame; lengths over 255 wrap
        /// in the byte cast.
        /// </summary>
        static byte[] frame(string text) =>
            new byte[] { 2, 0x84, 4, (byte)text.Length, 0 }.Concat(Encoding.ASCII.GetBytes(text)).ToArray();
    }
}
