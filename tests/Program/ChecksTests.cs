/*
 * Tests the main window's check features: adding, editing, deleting, enabling and disabling
 * checks, statistics, and the results the monitoring service writes. Each test opens a Gui over a
 * database built by a setup delegate such as alpha and selects a tree node so the checks grid
 * loads that node's checks. It then opens an AddCheck window with Menu, fills its private controls
 * by reflection with set, and confirms with ok, which waits for the window to close so the save
 * has run. Last, it counts the rows in the database with SQL. A node must be selected before any
 * menu item that acts on it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaNo;
using Xunit;

namespace Tests.Program
{
    public class ChecksTests
    {
        /// <summary>Unit alpha (127.0.0.1) in group 1 with a ping check per response-time limit given.</summary>
        static Action<TestDb> alpha(params int[] limits) => db =>
        {
            // AddRouter returns the new unit's id; every ping row and link below is tied to that
            // id.
            long r = db.AddRouter("127.0.0.1");
            // With no WHERE the update renames every row of ruter, which here is only the unit
            // just added.
            db.Exec("UPDATE ruter SET naziv_rutera = 'alpha'");
            foreach (int limit in limits)
            {
                // Packets, size, timeout and period are fixed at 1, 32, 1000 and 300; only the
                // response-time limit varies. For example, alpha(1000, -1) makes two ping rows
                // with limits 1000 and -1.
                db.Exec("INSERT INTO ping (idRutera, brojPaketa, velicinaPaketa, timeout, uslov_responseTime, periodProvere) VALUES (@p0, 1, 32, 1000, @p1, 300)", r, limit);
                // max(idAkcije) picks the ping row just inserted, so the link to group 1 carries
                // its id. This holds only while each insert takes a larger id than the rows before
                // it.
                db.Link(r, 1, db.Count("SELECT max(idAkcije) FROM ping"));
            }
        };

        /// <summary>
        /// Gives the first node with that text at any depth of the groups tree, or null if there is
        /// none.
        /// </summary>
        static TreeNode node(Gui gui, string text) => gui.Ui(() => find(gui.Get<TreeView>("groupsTree").Nodes, text));
        /// <summary>
        /// Each node maps to itself if its text matches, or else to a match among its children.
        /// Because FirstOrDefault stops at the first non-null, the siblings after a match are never
        /// searched.
        /// </summary>
        static TreeNode find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : find(n.Nodes, text)).FirstOrDefault(n => n != null);

        /// <summary>Selects the tree node and waits until the checks grid shows 'rows' rows.</summary>
        static DataGridView select(Gui gui, string text, int rows)
        {
            // Selecting the node is what loads its checks into the grid.
            gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode = node(gui, text));
            var grid = gui.Get<DataGridView>("ruteriDataGridView");
            // The wait is on an exact count, so a grid that still shows an older list fails the
            // assertion instead of passing.
            Assert.True(gui.WaitFor(() => grid.Rows.Count == rows));
            return grid;
        }

        static void click(Gui gui, string item) => gui.Ui(() => gui.Get<ToolStripMenuItem>(item).PerformClick());

        /// <summary>
        /// Reads a private instance field of the form by name. A wrong name makes GetField return
        /// null, and the GetValue call then throws.
        /// </summary>
        static C field<C>(Form f, string name) => (C)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>
        /// fieldValues alternates field name and text. An odd count throws at fieldValues[i + 1].
        /// </summary>
        static void set(Gui gui, Form f, params string[] fieldValues) =>
            gui.Ui(() => { for (int i = 0; i < fieldValues.Length; i += 2) field<Control>(f, fieldValues[i]).Text = fieldValues[i + 1]; });

        /// <summary>
        /// Brings the failed-checks page of tabData to the front, where dataGridfailedChecks lives.
        /// </summary>
        static void failedTab(Gui gui) => gui.Ui(() => { var tabs = gui.Get<TabControl>("tabData"); tabs.SelectedTab = tabs.TabPages["tabPagefailedChecks"]; });

        static void ok(Gui gui, Form f)
        {
            // Clicks whatever button the form has as AcceptButton, the same as pressing Enter.
            gui.Ui(() => f.AcceptButton.PerformClick());
            // Waiting for the form to leave Application.OpenForms means its save has finished
            // before the test queries the database.
            Assert.True(gui.WaitFor(() => !Application.OpenForms.OfType<Form>().Contains(f)));
        }

        [Fact]
        public void AddingAPingCheckToAUnitSavesItAndTheGridShowsIt()
        {
            // alpha with no limits gives a unit with no checks, so the grid starts empty.
            using (var gui = new Gui(alpha()))
            {
                select(gui, "alpha", 0);
                // Menu posts the click with BeginInvoke and returns the AddCheck window once it
                // opens, waiting up to 10 s.
                var f = gui.Menu<AddCheck>("iCMPPingToolStripMenuItem");
                set(gui, f, "txtResponse", "250", "txtPingPeriod", "300");
                ok(gui, f);
                // Only the response time and period were typed, so the packets, size and timeout
                // here (1, 32, 1000) and enabled = 1 must come from what the window saves unasked.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ping WHERE brojPaketa = 1 AND velicinaPaketa = 32 AND timeout = 1000 AND uslov_responseTime = 250 AND periodProvere = 300 AND enabled = 1"));
                // Joining on all three ids means the link counts only if it points at this exact
                // ping row.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM grupa_monitoring_ruter g JOIN ping p USING (idAkcije, idTipaAkcije, idRutera) WHERE g.idGrupe = 1"));
                // A new check must also leave a last_info row, joined to a stats row, with
                // rezultatTesta -2 and a total of 0.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM last_info JOIN stats USING (idTipaAkcije, idAkcije) WHERE rezultatTesta = -2 AND total = 0"));
                var grid = select(gui, "alpha", 1);
                // Reading the first row of the grid only works because the wait above left exactly
                // one row.
                Assert.Equal("ICMP ping", gui.Ui(() => grid.Rows[0].Cells["check_type"].Value));
            }
        }

        [Fact]
        public void ChecksAddedInTheWindowAreMonitoredByTheService_TheFailingOneTurnsItsUnitPink()
        {
            using (var gui = new Gui(alpha()))
            {
                select(gui, "alpha", 0);
                // Two checks are added. Limit 1000 is met by a reply from the local address; the
                // -1 limit is the one the test expects to fail.
                foreach (string limit in new[] { "1000", "-1" })
                {
                    var f = gui.Menu<AddCheck>("iCMPPingToolStripMenuItem");
                    set(gui, f, "txtResponse", limit, "txtPingPeriod", "300");
                    ok(gui, f);
                }
                // The service starts only after both checks are saved. The finally block stops it
                // even when an assertion fails.
                var svc = Service.ServiceRunner.Start();
                try
                {
                    var grid = select(gui, "alpha", 2);
                    // Finds the first row whose status text matches. A row with a null status cell
                    // would throw here.
                    Func<string, DataGridViewRow> row = status => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells["status"].Value.ToString() == status);
                    // The wait lasts until the service has written both results: "1" for the
                    // passing check and "0" for the failing one.
                    Assert.True(gui.WaitFor(() => row("1") != null && row("0") != null));
                    Assert.StartsWith("Reply from: 127.0.0.1", gui.Ui(() => row("1").Cells["last_message"].Value.ToString()));
                    // A failing check colours its unit's tree node with the RGB value 255, 190,
                    // 190.
                    Assert.True(gui.WaitFor(() => node(gui, "alpha").BackColor == Color.FromArgb(255, 190, 190)));
                    failedTab(gui);
                    var failed = gui.Get<DataGridView>("dataGridfailedChecks");
                    Assert.True(gui.WaitFor(() => failed.Rows.Count == 1));
                    // The failed grid holds only the check with the -1 limit, and it shows this
                    // message.
                    Assert.Equal("Reply time longer then specified", gui.Ui(() => failed.Rows[0].Cells["lastmessageDataGridViewTextBoxColumn"].Value));
                }
                finally { Service.ServiceRunner.Stop(svc); }
            }
        }

        [Fact]
        public void EditingACheckSavesItsChanges()
        {
            // One check with a limit of 1000, so the edit window must show "1000" when it opens.
            using (var gui = new Gui(alpha(1000)))
            {
                var grid = select(gui, "alpha", 1);
                // A row must be selected before Edit so the window knows which check to load.
                gui.Ui(() => grid.Rows[0].Selected = true);
                var f = gui.Menu<AddCheck>("editStripMenuItem");
                Assert.Equal("Edit check", gui.Ui(() => f.Text));
                Assert.Equal("1000", gui.Ui(() => field<TextBox>(f, "txtResponse").Text));
                set(gui, f, "txtResponse", "40");
                gui.Ui(() => field<CheckBox>(f, "chkEnabled").Checked = false);
                ok(gui, f);
                // The period of 300 comes from the setup and was not touched, so it shows the edit
                // kept the untouched fields.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ping WHERE uslov_responseTime = 40 AND periodProvere = 300 AND enabled = 0"));
                // There is still one ping row, so the edit updated the check in place and did not
                // add a second one.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ping"));
            }
        }

        [Fact]
        public void DeletingACheckFromTheGridOrTheFailedChecksMenuRemovesItAndWhatTheServiceReads()
        {
            // Makes two checks, then sets check 2's last_info result to 0 so it appears in the
            // failed-checks grid without the service running.
            using (var gui = new Gui(db => { alpha(1000, -1)(db); db.Exec("UPDATE last_info SET rezultatTesta = 0 WHERE idAkcije = 2"); }))
            {
                var grid = select(gui, "alpha", 2);
                gui.Ui(() =>
                {
                    // Selecting and deleting in one call keeps the row chosen by idAkcije = 1
                    // selected when the delete runs.
                    grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["idAkcije"].Value.ToString() == "1").Selected = true;
                    gui.Get<ToolStripMenuItem>("deleteCheckToolStripMenuItem").PerformClick();
                });
                // Both counts are added together, so 0 means the ping row and its group link are
                // both gone.
                Assert.Equal(0, gui.Db.Count("SELECT (SELECT count(*) FROM ping WHERE idAkcije = 1) + (SELECT count(*) FROM grupa_monitoring_ruter WHERE idAkcije = 1)"));
                select(gui, "alpha", 1);
                failedTab(gui);
                var failed = gui.Get<DataGridView>("dataGridfailedChecks");
                Assert.True(gui.WaitFor(() => failed.Rows.Count == 1));
                // mnuDelete acts on the failed grid's row, which is check 2.
                click(gui, "mnuDelete");
                // After both deletes, no ping rows, links or last_info rows remain.
                Assert.Equal(0, gui.Db.Count("SELECT (SELECT count(*) FROM ping) + (SELECT count(*) FROM grupa_monitoring_ruter) + (SELECT count(*) FROM last_info)"));
                Assert.True(gui.WaitFor(() => failed.Rows.Count == 0));
            }
        }

        [Fact]
        public void UnitAndGroupMenusDisableEnableAndDeleteAllTheirChecks()
        {
            // Two checks on one unit. The unit's menu and the Default group's menu must each act
            // on both.
            using (var gui = new Gui(alpha(1000, 1000)))
            {
                select(gui, "alpha", 2);
                click(gui, "disableAllChecksByRouterMenu");
                Assert.Equal(2, gui.Db.Count("SELECT count(*) FROM ping WHERE enabled = 0"));
                // The unit is in group 1, so the group's grid lists the same two checks.
                select(gui, "Default group", 2);
                click(gui, "enableAllChecksMenuItem");
                Assert.Equal(2, gui.Db.Count("SELECT count(*) FROM ping WHERE enabled = 1"));
                click(gui, "deleteAllChecksMenuItem");
                // Delete-all must clear the links, last_info and stats of both checks.
                Assert.Equal(0, gui.Db.Count("SELECT (SELECT count(*) FROM grupa_monitoring_ruter) + (SELECT count(*) FROM last_info) + (SELECT count(*) FROM stats)"));
                Assert.True(gui.WaitFor(() => gui.Get<DataGridView>("ruteriDataGridView").Rows.Count == 0));
            }
        }

        [Fact]
        public void StatisticsShowTotalsSuccessRateAndTheStateHistory()
        {
            using (var gui = new Gui(db =>
            {
                alpha(1000)(db);
                // Total 4 with 3 successes, so the window must work out 4 − 3 = 1 failure and 3 /
                // 4 = 75.0 %.
                db.Exec("UPDATE stats SET total = 4, success_count = 3");
                // Three state changes inserted in the order -2, 1, 0.
                db.Exec("INSERT INTO state_changed (idRutera, idTipaAkcije, idAkcije, rezultatTesta) VALUES (1, 1, 1, -2), (1, 1, 1, 1), (1, 1, 1, 0)");
            }))
            {
                var grid = select(gui, "alpha", 1);
                gui.Ui(() => { grid.Rows[0].Selected = true; gui.Get<ToolStripMenuItem>("statsToolStripMenuItem").PerformClick(); });
                var s = gui.Ui(() => Application.OpenForms.OfType<Statistics>().Single());
                Assert.Equal(new[] { "4", "3", "1", "75.0 %" }, gui.Ui(() => new[] { "lblTotal", "lblSuccess", "lblFailed", "lblRate" }.Select(l => field<Label>(s, l).Text).ToArray()));
                var history = field<DataGridView>(s, "dgvHistory");
                // The history shows the reverse of the insert order: 0, 1, -2.
                Assert.Equal(new[] { "0", "1", "-2" }, gui.Ui(() => history.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).ToArray()));
                // The statistics window is closed here so it is not left open when the Gui is
                // disposed.
                gui.Ui(() => s.Close());
            }
        }

        [Fact]
        public void EachKindOpensOnItsOwnPageAndSavesItsOwnFields()
        {
            using (var gui = new Gui(alpha()))
            {
                select(gui, "alpha", 0);
                // Each menu item opens AddCheck on the page for its own kind of check; the fields
                // set exist only on that page.
                var f = gui.Menu<AddCheck>("sNMPToolStripMenuItem");
                set(gui, f, "txtOid", "1.3.6.1.2.1.1.5.0", "cmbResultType", "String", "cmbCondition", "contain", "txtCompare", "unit");
                ok(gui, f);
                f = gui.Menu<AddCheck>("aRPPingToolStripMenuItem");
                set(gui, f, "txtArpPeriod", "7000");
                ok(gui, f);
                f = gui.Menu<AddCheck>("siganlLevelToolStripMenuItem");
                set(gui, f, "txtMinimum", "-85");
                ok(gui, f);
                // Only the OID, result type, condition and compare text were typed. The community,
                // timeout, attempts, pass value, port and period must come from the window itself.
                Assert.Equal(1, gui.Db.Count(@"SELECT count(*) FROM snmp WHERE commString = 'public' AND ojd = '1.3.6.1.2.1.1.5.0' AND tipRezultata = 'String'
                    AND timeout = 2000 AND brojPokusaja = 3 AND uslovZaProlaz = 'contain' AND vrednostZaProlaz = 0 AND poredjenje = 'unit' AND port = 161 AND periodProvere = 60000"));
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM arp WHERE periodProvere = 7000 AND enabled = 1"));
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM signal WHERE timeout = 5000 AND minimum = -85 AND periodProvere = 60000"));
                // Each new check adds one last_info row; sorted, their type ids read 2, 3, 4.
                Assert.Equal("2,3,4", gui.Db.Scalar("SELECT group_concat(idTipaAkcije) FROM (SELECT idTipaAkcije FROM last_info ORDER BY 1)"));
            }
        }

        [Fact]
        public void AddCheckOnAGroupAddsItToEveryUnitBeneath()
        {
            using (var gui = new Gui(db =>
            {
                // Group 2, named Branch, sits under group 1.
                db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Branch', '')");
                db.AddRouter("127.0.7.1");
                // The second unit is moved into Branch, so the two units end up in different
                // groups.
                db.Exec("UPDATE ruter SET idGrupe = 2 WHERE idRutera = @p0", db.AddRouter("127.0.7.2"));
            }))
            {
                select(gui, "Default group", 0);
                // The window is confirmed with nothing typed, using its own values.
                ok(gui, gui.Menu<AddCheck>("addCheckToolStripMenuItem"));
                // There must be two ping rows, each linked under its own unit's group, so the unit
                // in the sub-group was reached too.
                Assert.Equal(2, gui.Db.Count("SELECT count(*) FROM ping JOIN grupa_monitoring_ruter g USING (idAkcije, idRutera) JOIN ruter r USING (idRutera) WHERE g.idGrupe = r.idGrupe"));
            }
        }

        [Fact]
        public void ANonNumberIsRefusedAndNothingIsSaved()
        {
            using (var gui = new Gui(alpha()))
            {
                select(gui, "alpha", 0);
                var f = gui.Menu<AddCheck>("iCMPPingToolStripMenuItem");
                set(gui, f, "txtPingTimeout", "1s");
                // The click is posted with BeginInvoke so the test thread is free to find and
                // close the box that the click raises.
                gui.Form.BeginInvoke(new Action(() => f.AcceptButton.PerformClick()));
                Form box = null;
                // The box has the same title as the window, so f itself is excluded from the
                // search.
                Assert.True(gui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == "Add check" && x != f)) != null));
                gui.Ui(() => box.Close());
                Assert.True(gui.Ui(() => f.Visible));
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM ping"));
                gui.Ui(() => f.Close());
            }
        }
    }
}
