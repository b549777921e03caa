/*
 * Checks what MainForm shows while monitoring. It covers migrating an old data.dat at start, the
 * check grid and counters for a selected group or unit, the navigation bar and the failed-checks
 * tab. It also covers a detached second window and, with the service running, the colours of
 * failing nodes. Most tests seed twoUnits, where beta's last_info row is marked failing, so a
 * selection has one passing and one failing unit to show. Results that depend on MainForm's
 * refresh loop are awaited with WaitFor instead of read at once.
 */
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LorlaNo;
using Xunit;

namespace Tests.Program
{
    public class MonitoringViewTests
    {
        /// <summary>
        /// The back colour that a failing unit and the group holding it get; the root group shows
        /// Color.LightPink instead, as the last test asserts.
        /// </summary>
        static readonly Color unitPink = Color.FromArgb(255, 190, 190);

        /// <summary>Group 1 (root) holds unit alpha, passing, with a stored ruter_info row; its
        /// sub-group Branch holds unit beta, failing. Each unit has one ping check.</summary>
        static void twoUnits(TestDb db)
        {
            db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Branch', 'sub-group')");
            unit(db, 1, "alpha", "127.0.4.1", 1, "Reply from: 127.0.4.1", 1000);
            unit(db, 2, "beta", "127.0.4.2", 0, "Reply time longer then specified", -1);
            // Assumes alpha got idRutera 1; model, upTime and signalStrength are what
            // SelectingAUnitShowsItsChecksAndStoredRouterInfo reads back.
            db.Exec("INSERT INTO ruter_info (idRutera, model, upTime, signalStrength) VALUES (1, 'X1', '93784', '-71')");
        }

        /// <summary>
        /// Adds a unit with admin/admin credentials and one ping check linked with type 1. The
        /// UPDATE changes last_info only if the unit already has a row there; with msg null it is
        /// skipped entirely.
        /// </summary>
        static void unit(TestDb db, int group, string name, string ip, int result, string msg, int limit)
        {
            db.Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, 'admin', 'admin', @p1, @p2)", ip, name, group);
            long r = db.Count("SELECT max(idRutera) FROM ruter");
            db.Exec("INSERT INTO ping (idRutera, brojPaketa, velicinaPaketa, timeout, uslov_responseTime, periodProvere) VALUES (@p0, 1, 32, 1000, @p1, 300)", r, limit);
            db.Exec("INSERT INTO grupa_monitoring_ruter VALUES (@p0, @p1, 1, (SELECT max(idAkcije) FROM ping))", group, r);
            if (msg != null) db.Exec("UPDATE last_info SET rezultatTesta = @p0, poruka = @p1 WHERE idRutera = @p2", result, msg, r);
        }

        static TreeNode node(Gui gui, string text) => gui.Ui(() => find(gui.Get<TreeView>("groupsTree").Nodes, text));

        static TreeNode find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : find(n.Nodes, text)).FirstOrDefault(n => n != null);

        /// <summary>
        /// Here the lookup and the assignment share one UI call; the nested Ui call inside node
        /// runs at once, because Control.Invoke on the thread that owns the control does not queue.
        /// </summary>
        static void select(Gui gui, string text) => gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode = node(gui, text));

        [Fact]
        public void StartMigratesTheOldDatabaseAndOpensTheTitledWindow()
        {
            using (var gui = new Gui(db =>
            {
                // Writes a data.dat in the older layout into the database folder before the Gui
                // constructor runs DatabasePatch.
                using (var c = new SQLiteConnection("Data Source=" + Path.Combine(db.Folder, "data.dat")))
                {
                    c.Open();
                    // Old ids 7 and 12 and the ruter_grupa link table are what the migration has
                    // to carry over.
                    new SQLiteCommand(@"CREATE TABLE grupa_monitoring (idGrupe INTEGER PRIMARY KEY, idParnet INTEGER, nazivGrupe TEXT, opisGrupe TEXT);
                        INSERT INTO grupa_monitoring VALUES (7, -1, 'Old root', ''), (12, 7, 'Old branch', '');
                        CREATE TABLE ruter (idRutera INTEGER PRIMARY KEY, ipAdresa TEXT, username TEXT, password TEXT, naziv_rutera TEXT);
                        CREATE TABLE ruter_grupa (idRutera INTEGER, idGrupe INTEGER);
                        INSERT INTO ruter VALUES (5, '127.0.4.5', 'admin', 'admin', 'old unit'); INSERT INTO ruter_grupa VALUES (5, 12);", c).ExecuteNonQuery();
                }
            }))
            {
                // The old file is gone once it has been migrated.
                Assert.False(File.Exists(Path.Combine(gui.Db.Folder, "data.dat")));
                // Old branch, 12 under 7 before, is stored as group 2 with idParnet 1.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM grupa_monitoring WHERE idGrupe = 2 AND idParnet = 1 AND nazivGrupe = 'Old branch'"));
                Assert.Equal(LorlaNo.Program.ProductData.Title, gui.Ui(() => gui.Form.Text));
                // Old root is the only top-level node, and the old unit stays inside Old branch.
                Assert.Equal(new[] { "Old root" }, gui.Ui(() => gui.Get<TreeView>("groupsTree").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                Assert.Equal("Old branch", gui.Ui(() => node(gui, "old unit").Parent.Text));
            }
        }

        [Fact]
        public void SelectingAGroupShowsAllItsChecksGreyWhileMonitoringIsStopped_AndItsCounts()
        {
            using (var gui = new Gui(twoUnits))
            {
                var grid = gui.Get<DataGridView>("ruteriDataGridView");
                // A group whose one unit sits right in it shows that unit on selection, before any refresh
                // (both in one UI call, so a refresh begun for the group selected before can't come between).
                Assert.Equal(1, gui.Ui(() => { select(gui, "Branch"); return grid.Rows.Count; }));
                // Default group includes its sub-group's unit, so both rows appear, but only after
                // a refresh.
                select(gui, "Default group");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 2));
                // Sorted, because the grid's row order is not what is checked.
                Assert.Equal(new[] { "alpha", "beta" }, gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["hostnameDataGridViewTextBoxColumn"].Value.ToString()).OrderBy(s => s).ToArray()));
                // A clicked unit row is the unit that uploads and commands go to.
                foreach (var unit in new[] { "alpha", "beta" })
                {
                    int row = gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["hostnameDataGridViewTextBoxColumn"].Value.ToString() == unit).Index);
                    // Clicks column 0 of the row found by hostname; currentRouterId is the static
                    // that the handler sets.
                    gui.Call("ruteriDataGridView_CellClick", grid, new DataGridViewCellEventArgs(0, row));
                    Assert.Equal(gui.Db.Count("SELECT idRutera FROM ruter WHERE naziv_rutera = @p0", unit), RouterParams.currentRouterId);
                }
                var stop = gui.Get<Bitmap>("stopIcon");
                // With no service running, every row must turn LightGray with the stopIcon bitmap;
                // Value == stop compares references.
                Assert.True(gui.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().All(r => r.DefaultCellStyle.BackColor == Color.LightGray && r.Cells["status_icon"].Value == stop)));
                // Drawing a row must not change it again, or the grid repaints forever and the window hangs.
                int paints = 0;
                gui.Ui(() => grid.RowPrePaint += (s, e) => paints++);
                gui.Ui(() => grid.Invalidate());
                System.Threading.Thread.Sleep(1000);
                // At least one paint shows that Invalidate took effect; more than 20 in a second
                // would mean painting keeps triggering itself.
                Assert.InRange(paints, 1, 20);
                // Two units in total and one down: beta, whose last_info row was set failing.
                Assert.Equal("2", gui.Ui(() => gui.Get<Label>("lblTotalDevices").Text));
                Assert.Equal("1", gui.Ui(() => gui.Get<Label>("lblDownDevices").Text));
                // The navigation bar has one band per grid row.
                Assert.Equal(2, gui.Ui(() => gui.Get<NavigationBarPanel>("navigationBarPanel1").getRowCount()));
            }
        }

        [Fact]
        public void SelectingAUnitShowsItsChecksAndStoredRouterInfo()
        {
            using (var gui = new Gui(twoUnits))
            {
                select(gui, "alpha");
                var grid = gui.Get<DataGridView>("ruteriDataGridView");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
                // last_message comes from alpha's stored last_info poruka.
                Assert.Equal("Reply from: 127.0.4.1", gui.Ui(() => grid.Rows[0].Cells["last_message"].Value));
                Assert.Equal("X1", gui.Ui(() => gui.Get<Label>("lblModel").Text));
                // upTime 93784 is 86400 + 2 × 3600 + 3 × 60 + 4, shown as days and then hh:mm:ss.
                Assert.Equal("1 02:03:04", gui.Ui(() => gui.Get<Label>("lblUpTime").Text));
                // signalStrength is shown with dBm appended.
                Assert.Equal("-71 dBm", gui.Ui(() => gui.Get<Label>("lblSignalStrength").Text));
            }
        }

        [Fact]
        public void NavigationBarClickSelectsTheRowOfItsBand()
        {
            using (var gui = new Gui(twoUnits))
            {
                select(gui, "Default group");
                var bar = gui.Get<NavigationBarPanel>("navigationBarPanel1");
                Assert.True(gui.WaitFor(() => bar.getRowCount() == 2));
                // 1.5 band heights down lands in the middle of the second band, so row index 1 is
                // expected.
                int y = gui.Ui(() => (int)(bar.rectangleSize().Y * 1.5));
                gui.Call("navigationBarPanel1_MouseClick", bar, new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
                Assert.Equal(1, gui.Ui(() => gui.Get<DataGridView>("ruteriDataGridView").CurrentCell.RowIndex));
            }
        }

        [Fact]
        public void FailedChecksTabListsTheFailingCheck_AndFindRouterSelectsItsUnit()
        {
            using (var gui = new Gui(twoUnits))
            {
                gui.Ui(() => { var tabs = gui.Get<TabControl>("tabData"); tabs.SelectedTab = tabs.TabPages["tabPagefailedChecks"]; });
                var failed = gui.Get<DataGridView>("dataGridfailedChecks");
                // Only beta's check has a failing last_info row, so the grid must hold exactly
                // that one.
                Assert.True(gui.WaitFor(() => failed.Rows.Count == 1));
                Assert.Equal("beta", gui.Ui(() => failed.Rows[0].Cells["hostname"].Value));
                // With the failed row current, Find Router moves the tree selection to that row's
                // unit.
                gui.Call("mnuFindRouter_Click", null, System.EventArgs.Empty);
                Assert.Equal("beta", gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode.Text));
            }
        }

        [Fact]
        public void DetachOpensASecondStrippedWindowOnTheSameData()
        {
            using (var gui = new Gui(twoUnits))
            {
                gui.Call("detachMonitoringWindowToolStripMenuItem_Click", null, System.EventArgs.Empty);
                // Single fails if the detach opened no window or more than one; Gui.Dispose closes
                // every open MainForm, this one included.
                var other = gui.Ui(() => Application.OpenForms.OfType<MainForm>().Single(f => f != gui.Form));
                Assert.True(other.Deatached);
                Assert.False(gui.Ui(() => gui.Get<MenuStrip>("menuStrip1", other).Visible));
                Assert.True(gui.Ui(() => gui.Get<MenuStrip>("menuStrip1").Visible));
                // The detached window builds its own tree from the same database, with Branch
                // under the root.
                Assert.Equal("Branch", gui.Ui(() => gui.Get<TreeView>("groupsTree", other).Nodes[0].Nodes[0].Text));
            }
        }

        [Fact]
        public void WithTheServicePingingTheGridShowsResultsAndTheRefreshTurnsTheFailingUnitPink()
        {
            using (var gui = new Gui(db =>
            {
                db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Branch', 'sub-group')");
                // With msg null, last_info keeps whatever values the unit's row started with, so
                // the status shown later comes from what the service writes.
                unit(db, 1, "alpha", "127.0.4.1", 0, null, 1000);
                unit(db, 2, "beta", "127.0.4.2", 0, null, -1);
            }))
            {
                // beta is White before the service starts, so the later pink comes from the
                // service's results.
                Assert.True(gui.WaitFor(() => node(gui, "beta").BackColor == Color.White));
                // The finally block stops the service even when an assertion fails, so it does not
                // outlive the test.
                var svc = Service.ServiceRunner.Start();
                try
                {
                    // beta turns pink, Branch holding it gets the same pink, the root group gets
                    // LightPink, and the passing alpha stays White.
                    Assert.True(gui.WaitFor(() => node(gui, "beta").BackColor == unitPink));
                    Assert.Equal(unitPink, gui.Ui(() => node(gui, "Branch").BackColor));
                    Assert.Equal(Color.LightPink, gui.Ui(() => node(gui, "Default group").BackColor));
                    Assert.Equal(Color.White, gui.Ui(() => node(gui, "alpha").BackColor));
                    select(gui, "alpha");
                    var grid = gui.Get<DataGridView>("ruteriDataGridView");
                    // The reply text and status 1 come from the ping the service ran, not from
                    // seeded data.
                    Assert.True(gui.WaitFor(() => grid.Rows.Count == 1 && grid.Rows[0].Cells["last_message"].Value.ToString().StartsWith("Reply from: 127.0.4.1")));
                    Assert.Equal("1", gui.Ui(() => grid.Rows[0].Cells["status"].Value.ToString()));
                }
                finally { Service.ServiceRunner.Stop(svc); }
            }
        }
    }
}
