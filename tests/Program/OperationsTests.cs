/*
 * Exercises MainForm's operations features: creating and searching komanda rows, assigning them to
 * a unit or a whole group through the add dialogs, and running an assigned command against
 * router.py on 127.0.10.1. Dialogs are opened from MainForm's menu items with gui.Menu. Each is
 * filled and confirmed in one UI call, then awaited until hidden. The unit's operations grid,
 * dataGridView2, fills once a unit node is selected. Its button cells are clicked through a queued
 * call, so any message box they raise can be read and closed from the test thread by messageBox.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaNo;
using Tests.Service;
using Xunit;

namespace Tests.Program
{
    /// <summary>Operations (komanda) and their assignment to units (ruter_komanda). Units live at
    /// 127.0.10.x; the unit that runs commands is the router stand-in on 127.0.10.1.</summary>
    public class OperationsTests
    {
        /// <summary>
        /// Returns the new idRutera through max(idRutera); the default password secret matches the
        /// one router passes to router.py.
        /// </summary>
        static long unit(TestDb db, string name, string ip, long group, string password = "secret")
        {
            db.Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, 'admin', @p1, @p2, @p3)", ip, password, name, group);
            return db.Count("SELECT max(idRutera) FROM ruter");
        }

        /// <summary>
        /// Returns the new idKomande the same way.
        /// </summary>
        static long operation(TestDb db, string name, string text)
        {
            db.Exec("INSERT INTO komanda (nazivKomande, tekstKomande) VALUES (@p0, @p1)", name, text);
            return db.Count("SELECT max(idKomande) FROM komanda");
        }

        /// <summary>The operations MainForm holds for its unit grids.</summary>
        static DataRow[] komanda(Gui gui) => gui.Get<ruterDataSet>("ruterDataSet").Tables["komanda"].Rows.Cast<DataRow>().ToArray();

        /// <summary>
        /// Searches all nested controls; [0] throws if no control has that name.
        /// </summary>
        static T ctl<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        /// <summary>Opens the dialog from MainForm's menu item (first trying Add with nothing chosen, if asked), fills it,
        /// clicks its OK button and waits until it closes.</summary>
        static void dialog<T>(Gui gui, string item, Action<Form> fill, bool nothingFirst = false) where T : Form
        {
            var f = gui.Menu<T>(item);
            if (nothingFirst)
            {
                // Presses OK with nothing picked in cmbOperation; the check below requires that no
                // ruter_komanda row was written.
                gui.NothingChosen(f, "cmbOperation", "btnOk");
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM ruter_komanda"));
            }
            // Fill and click share one UI call; WaitFor then polls until the dialog is hidden.
            gui.Ui(() => { fill(f); ctl<Button>(f, "btnOk").PerformClick(); });
            Assert.True(gui.WaitFor(() => !f.Visible));
        }

        static TreeNode node(Gui gui, string text) => gui.Ui(() => find(gui.Get<TreeView>("groupsTree").Nodes, text));

        static TreeNode find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : find(n.Nodes, text)).FirstOrDefault(n => n != null);

        static DataGridView selectUnit(Gui gui, string name)
        {
            var n = node(gui, name);
            gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode = n);
            // dataGridView2 is the grid of operations assigned to the selected unit.
            return gui.Get<DataGridView>("dataGridView2");
        }

        /// <summary>Clicks a button column of the unit's operations grid; the click returns at once,
        /// while a message box it opens stays up.</summary>
        static void click(Gui gui, DataGridView grid, string column) => gui.Ui(() => gui.Form.BeginInvoke((Action)(() =>
            gui.Call("dataGridView2_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, 0)))));

        /// <summary>Waits for the message box with this caption, closes it and gives its text.</summary>
        static string messageBox(Gui gui, string caption)
        {
            Form box = null;
            // Polls OpenForms for a form titled with the caption; box is assigned inside the
            // predicate so the form found can be used afterwards.
            Assert.True(gui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption)) != null));
            // The box's text is read from its private msgbox_text field by reflection before the
            // box is closed.
            return gui.Ui(() => { var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box); box.Close(); return text; });
        }

        [Fact]
        public void NewOperationIsStoredAndListedInTheMainWindow()
        {
            using (var gui = new Gui())
            {
                dialog<Operations>(gui, "newOperationToolStripMenuItem", f => { ctl<TextBox>(f, "txtName").Text = "Reboot"; ctl<TextBox>(f, "txtCommand").Text = "reboot"; });
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM komanda WHERE nazivKomande = 'Reboot' AND tekstKomande = 'reboot'"));
                // MainForm's own komanda table lists the new name as soon as the dialog closes.
                Assert.Equal(new[] { "Reboot" }, gui.Ui(() => komanda(gui).Select(r => r["nazivKomande"]).ToArray()));
            }
        }

        [Fact]
        public void SearchFindsOperationsByNameOrCommand_AndSaveStoresTheEdits()
        {
            using (var gui = new Gui(db => { operation(db, "Reboot", "reboot"); operation(db, "Routes", "ip route"); operation(db, "Addresses", "ip addr"); }))
            {
                var f = gui.Menu<AdvancedSearchOperations>("searchAndEditOperationsToolStripMenuItem");
                gui.ButtonsInside(f);
                var names = gui.Ui(() =>
                {
                    var grid = ctl<DataGridView>(f, "dgvOperations");
                    Func<string, string> search = s =>
                    {
                        ctl<TextBox>(f, "txtSearch").Text = s;
                        ctl<Button>(f, "btnSearch").PerformClick();
                        return string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nazivKomande"].Value));
                    };
                    // 'ip ' occurs only in the command texts of Routes and Addresses; 'boo' occurs
                    // in Reboot's name and command, so it gives one row.
                    string found = search("ip ") + ";" + search("boo");
                    // Row 0 is Reboot, idKomande 1, left by the last search; btnSave stores these
                    // edits.
                    grid.Rows[0].Cells["nazivKomande"].Value = "Restart";
                    grid.Rows[0].Cells["tekstKomande"].Value = "reboot -f";
                    ctl<Button>(f, "btnSave").PerformClick();
                    f.Close();
                    return found;
                });
                Assert.Equal("Routes,Addresses;Reboot", names);
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM komanda WHERE idKomande = 1 AND nazivKomande = 'Restart' AND tekstKomande = 'reboot -f'"));
                // Saving also updates MainForm's komanda table.
                Assert.Equal("Restart", gui.Ui(() => komanda(gui).Single(r => (long)r["idKomande"] == 1)["nazivKomande"]));
            }
        }

        [Fact]
        public void OperationAddedToAUnitShowsInItsGrid_RemoveTakesItOff()
        {
            long id = 0, reboot = 0;
            // The setup lambda runs inside the Gui constructor, so id and reboot are set before
            // the body starts.
            using (var gui = new Gui(db => { id = unit(db, "edge", "127.0.10.2", 1); reboot = operation(db, "Reboot", "reboot"); }))
            {
                var grid = selectUnit(gui, "edge");
                // true makes dialog first try OK with no operation chosen.
                dialog<AddOperationToUnit>(gui, "addOperationToolStripMenuItem", f => ctl<TextBox>(f, "txtOptions").Text = "-f", true);
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
                // The idKomande cell holds the id but is formatted as the operation's name.
                Assert.Equal(new object[] { reboot, "Reboot", "-f" }, gui.Ui(() => new[] { grid["idKomande", 0].Value, grid["idKomande", 0].FormattedValue, grid["extraOptions", 0].Value }));
                click(gui, grid, "btnRemove");
                // Remove deletes the row from both the grid and ruter_komanda.
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 0));
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM ruter_komanda"));
            }
        }

        [Fact]
        public void OperationAddedToAGroupGoesToEveryUnitOfItAndItsSubGroups()
        {
            using (var gui = new Gui(db =>
            {
                db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Branch', ''), (3, 2, 'Shop', '')");
                unit(db, "head office", "127.0.10.2", 1); unit(db, "branch", "127.0.10.3", 2); unit(db, "shop", "127.0.10.4", 3);
                operation(db, "Reboot", "reboot");
            }))
            {
                // Branch, group 2, is selected: its sub-group Shop is included, while head office
                // in the parent group is not.
                gui.Ui(() => gui.Get<TreeView>("groupsTree").SelectedNode = node(gui, "Branch"));
                dialog<AddOperationToGroup>(gui, "addCommandToolStripMenuItem", f => ctl<TextBox>(f, "txtOptions").Text = "-f", true);
                // Each row reads idRutera, idKomande and options; branch and shop are expected at
                // idRutera 2 and 3, the order they were inserted in.
                Assert.Equal("2 1 -f,3 1 -f", gui.Db.Scalar("SELECT group_concat(idRutera || ' ' || idKomande || ' ' || extraOptions) FROM (SELECT * FROM ruter_komanda ORDER BY idRutera)"));
            }
        }

        static StandIn.Running router(string commands) =>
            StandIn.Start("python3", "-u " + Path.Combine(StandIn.Stubs, "router.py") + " --bind 127.0.10.1 --user admin --password secret --commands " + commands, "7878");

        static void assigned(TestDb db, string password)
        {
            // The unit sits at the address router.py binds; its password decides whether the login
            // succeeds.
            long id = unit(db, "edge", "127.0.10.1", 1, password);
            // Assigns Routes with extra options -n, so the line sent is ip route -n.
            db.Exec("INSERT INTO ruter_komanda VALUES (@p0, @p1, '-n')", id, operation(db, "Routes", "ip route"));
        }

        [Fact]
        public void ExecuteSendsTheCommandToTheUnit_AndShowsItsAnswer()
        {
            // The router process is disposed before the Gui, since the inner using ends first.
            using (var gui = new Gui(db => assigned(db, "secret")))
            using (router(Path.Combine(gui.Db.Folder, "commands.txt")))
            {
                var grid = selectUnit(gui, "edge");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
                click(gui, grid, "btnExecute");
                // The box is captioned with the unit's name and reports the command text and its
                // options joined by a space.
                Assert.Equal("Executed: ip route -n", messageBox(gui, "edge"));
                // The file shows that the unit received exactly that one line.
                Assert.Equal("ip route -n\n", File.ReadAllText(Path.Combine(gui.Db.Folder, "commands.txt")));
            }
        }

        [Fact]
        public void ExecuteWithWrongCredentialsShowsTheUnitsRefusal()
        {
            using (var gui = new Gui(db => assigned(db, "wrong")))
            using (router(Path.Combine(gui.Db.Folder, "commands.txt")))
            {
                var grid = selectUnit(gui, "edge");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
                click(gui, grid, "btnExecute");
                // A refused login shows up as a box captioned Error.
                Assert.Equal("Error executing command", messageBox(gui, "Error"));
                // No command reached the unit, so the file was never created.
                Assert.False(File.Exists(Path.Combine(gui.Db.Folder, "commands.txt")));
            }
        }
    }
}
