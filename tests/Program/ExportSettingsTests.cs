/*
 * Tests exporting and importing a group, plus the About window, the settings window and the test
 * menu. The export test builds Core in one database, saves it through the Save As dialog and
 * imports the file into a second database whose ids are already taken. Comparing the Links query
 * before and after shows the ids were renumbered and the links still agree. Handlers run on a task
 * through gui.Start, are driven through their dialogs with ChooseFile, Answer and Click, and are
 * then awaited. The settings tests put Settings.Default back in a finally block.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LorlaNo;
using Tests.Service;
using Xunit;

namespace Tests.Program
{
    public class ExportSettingsTests
    {
        /// <summary>Core (2, under the Default group) holds unit u1 with ping and signal checks and the
        /// sub-group Edge (3) with unit u2 and its snmp and arp checks.</summary>
        static void core(TestDb db)
        {
            // Core takes id 2 with parent 1; Edge takes id 3 with parent 2.
            db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Core', 'core sites'), (3, 2, 'Edge', '')");
            db.Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES ('127.0.11.1', 'admin', 'pw', 'u1', 2), ('127.0.11.2', 'admin', 'pw', 'u2', 3)");
            db.Exec("INSERT INTO ping (idRutera, brojPaketa, timeout, periodProvere) VALUES (1, 3, 900, 1000)");
            db.Exec("INSERT INTO signal (idRutera, minimum, periodProvere) VALUES (1, -90, 2000)");
            db.Exec("INSERT INTO snmp (idRutera, commString, ojd, periodProvere) VALUES (2, 'public', '1.3.6.1.2.1.1.3.0', 3000)");
            db.Exec("INSERT INTO arp (idRutera, periodProvere) VALUES (2, 4000)");
            // Ties each of the four checks to its unit's group, giving the four entries of
            // CoreLinks.
            db.Exec("INSERT INTO grupa_monitoring_ruter VALUES (2, 1, 1, 1), (2, 1, 4, 1), (3, 2, 3, 1), (3, 2, 2, 1)");
        }

        /// <summary>Each link of Core and Edge as group:unit:check type:a value of the check, found only
        /// when group, unit, check and last_info agree on the ids.</summary>
        const string Links = "SELECT group_concat(x, ';') FROM (SELECT gm.nazivGrupe || ':' || r.naziv_rutera || ':' || g.idTipaAkcije || ':' || " +
            "coalesce(pi.timeout, ar.periodProvere, sn.ojd, si.minimum) AS x FROM grupa_monitoring_ruter g " +
            "JOIN grupa_monitoring gm ON gm.idGrupe = g.idGrupe JOIN ruter r ON r.idRutera = g.idRutera AND r.idGrupe = g.idGrupe " +
            "JOIN last_info li ON li.idTipaAkcije = g.idTipaAkcije AND li.idAkcije = g.idAkcije AND li.idGrupe = g.idGrupe " +
            "LEFT JOIN ping pi ON g.idTipaAkcije = 1 AND pi.idAkcije = g.idAkcije AND pi.idRutera = r.idRutera " +
            "LEFT JOIN arp ar ON g.idTipaAkcije = 2 AND ar.idAkcije = g.idAkcije AND ar.idRutera = r.idRutera " +
            "LEFT JOIN snmp sn ON g.idTipaAkcije = 3 AND sn.idAkcije = g.idAkcije AND sn.idRutera = r.idRutera " +
            "LEFT JOIN signal si ON g.idTipaAkcije = 4 AND si.idAkcije = g.idAkcije AND si.idRutera = r.idRutera " +
            "WHERE gm.nazivGrupe IN ('Core', 'Edge') ORDER BY x)";
        /// <summary>
        /// Only the LEFT JOIN whose type matches can find a row, so coalesce yields that check's
        /// value. For type 1 that is the ping timeout, 900. The inner join on last_info drops any
        /// link without a matching last_info row, and sorting by the text keeps ids out of the
        /// order.
        /// </summary>
        const string CoreLinks = "Core:u1:1:900;Core:u1:4:-90;Edge:u2:2:4000;Edge:u2:3:1.3.6.1.2.1.1.3.0";

        /// <summary>Groups 2 and 3, units 1 and 2 and ping check 1 are taken, so imported rows need new ids.</summary>
        static void other(TestDb db)
        {
            // Other and Other 2 take group ids 2 and 3, x1 and x2 take units 1 and 2, and x1's
            // ping takes check 1, so every id Core uses is taken.
            db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Other', ''), (3, 1, 'Other 2', '')");
            db.Exec("INSERT INTO ruter (naziv_rutera, idGrupe) VALUES ('x1', 2), ('x2', 3)");
            db.Exec("INSERT INTO ping (idRutera, timeout) VALUES (1, 100)");
            db.Exec("INSERT INTO grupa_monitoring_ruter VALUES (2, 1, 1, 1)");
        }

        static string import(Gui gui, string file)
        {
            // The handler waits on the Open dialog, so it runs on a task while the test fills in
            // the dialog.
            var t = gui.Start("importGroupToolStripMenuItem_Click");
            gui.ChooseFile("Open", file, "Open");
            t.Wait();
            // Returns each top-level node with its children's texts in brackets, for example
            // "Default group(Other Other 2),Core(Edge u1)".
            return string.Join(",", gui.Ui(() => gui.Get<TreeView>("groupsTree").Nodes.Cast<TreeNode>().Select(n => n.Text + "(" + string.Join(" ", n.Nodes.Cast<TreeNode>().Select(c => c.Text)) + ")")));
        }

        /// <summary>
        /// A new name on each call keeps runs from reading each other's files.
        /// </summary>
        static string tempFile() => Path.Combine(Path.GetTempPath(), "i511-" + Guid.NewGuid().ToString("N") + ".xml");

        [Fact]
        public void AnExportedGroupImportsIntoAnotherDatabaseWithNewIdsAndItsLinks()
        {
            string file = tempFile();
            try
            {
                using (var gui = new Gui(core))
                {
                    Assert.Equal(CoreLinks, gui.Db.Scalar(Links));
                    // Nodes.Find searches by node key at every level; key "2" is Core.
                    gui.Ui(() => { var tv = gui.Get<TreeView>("groupsTree"); tv.SelectedNode = tv.Nodes.Find("2", true)[0]; });
                    var t = gui.Start("exportThisNodeToolStripMenuItem_Click");
                    gui.ChooseFile("Save As", file, "Save");
                    // A box titled with the product name must mention the saved path.
                    Assert.Contains(file, gui.Answer(LorlaNo.Program.ProductData.ProductName, "OK"));
                    t.Wait();
                }
                using (var gui = new Gui(other))
                {
                    Assert.Equal("Default group(Other Other 2),Core(Edge u1)", import(gui, file));
                    Assert.Equal(CoreLinks, gui.Db.Scalar(Links));
                    // Core gets the next free id, 4, and parent -1. Edge gets 5, and its parent
                    // follows Core's new id.
                    Assert.Equal("Core:4<-1,Edge:5<4", gui.Db.Scalar("SELECT group_concat(nazivGrupe || ':' || idGrupe || '<' || idParnet) FROM grupa_monitoring WHERE idGrupe > 3"));
                    // The existing link from x1 to its own ping 1 is left as it was.
                    Assert.Equal("x1:1:100", gui.Db.Scalar("SELECT naziv_rutera || ':' || g.idAkcije || ':' || timeout FROM grupa_monitoring_ruter g JOIN ruter USING (idRutera) JOIN ping USING (idAkcije) WHERE g.idGrupe = 2"));
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void AFailedImportLeavesNothingBehind()
        {
            string file = tempFile();
            // The ping check has no unit (idRutera is NOT NULL): its insert fails after the group's and unit's.
            File.WriteAllText(file, "<ExportDataSet><grupa_monitoring><idGrupe>2</idGrupe><nazivGrupe>Bad</nazivGrupe></grupa_monitoring>" +
                "<ruter><idRutera>1</idRutera><naziv_rutera>b1</naziv_rutera><idGrupe>2</idGrupe></ruter><ping><idAkcije>1</idAkcije><idTipaAkcije>1</idTipaAkcije></ping></ExportDataSet>");
            try
            {
                using (var gui = new Gui())
                {
                    var t = gui.Start("importGroupToolStripMenuItem_Click");
                    gui.ChooseFile("Open", file, "Open");
                    // The error box has an empty title.
                    Assert.Contains("Import failed.", gui.Answer("", "OK"));
                    t.Wait();
                    // The group and unit inserted before the failing ping are gone as well, so
                    // nothing of the import is kept.
                    Assert.Equal(0, gui.Db.Count("SELECT (SELECT count(*) FROM grupa_monitoring WHERE idGrupe > 1) + (SELECT count(*) FROM ruter) + (SELECT count(*) FROM ping)"));
                    // The tree is not reloaded with the failed group.
                    Assert.Equal(new[] { "Default group" }, gui.Ui(() => gui.Get<TreeView>("groupsTree").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void AboutShowsProductVersionAndMaker()
        {
            using (var gui = new Gui())
            {
                var t = gui.Start("aboutToolStripMenuItem_Click");
                var f = gui.Window<AboutBox>();
                Assert.Equal(new[] { "Management and Monitoring", "Version 1.0.0.0", "Lorla" },
                    gui.Ui(() => new[] { "labelProductName", "labelVersion", "labelCompanyName" }.Select(n => f.Named<Label>(n).Text).ToArray()));
                gui.Click(f, "OK");
                t.Wait();
            }
        }

        [Fact]
        public void SettingsWindowShowsTheSettingsAndSavesAnEdit()
        {
            var settings = LorlaNo.Properties.Settings.Default;
            using (var gui = new Gui())
            {
                try
                {
                    // This is called directly and awaited, so the handler must return while the
                    // settings window is still open.
                    gui.Call("settingsToolStripMenuItem_Click", null, EventArgs.Empty);
                    var f = gui.Window<SettingsForm>();
                    var grid = f.Named<PropertyGrid>("propertyGrid1");
                    // The grid edits Settings.Default itself, and the window is owned by the main
                    // form.
                    Assert.Same(settings, gui.Ui(() => grid.SelectedObject));
                    Assert.Same(gui.Form, gui.Ui(() => f.Owner));
                    // What the grid does when the address is typed in.
                    gui.Ui(() => TypeDescriptor.GetProperties(grid.SelectedObject)["testAddress"].SetValue(grid.SelectedObject, "127.0.11.9"));
                    gui.Click(f, "Save");
                    // A fresh Settings instance reads stored values, so this shows Save wrote the
                    // address and did not only change it in memory.
                    Assert.Equal("127.0.11.9", new LorlaNo.Properties.Settings().testAddress);
                }
                finally { settings.Reset(); }
            }
        }

        [Fact]
        public void TestMenuReadsTheSignalLevelOnItsOwnThreadFromTheSetAddressUntilTheDeviceGoes()
        {
            var settings = LorlaNo.Properties.Settings.Default;
            var console = Console.Out;
            var text = new StringWriter();
            var output = TextWriter.Synchronized(text);
            // Counts the output lines that are exactly -67. It locks the synchronized writer,
            // which TextWriter.Synchronized also locks for each write, so reading never overlaps a
            // write.
            Func<int> levels = () => { lock (output) return Regex.Matches(text.ToString(), "^-67$", RegexOptions.Multiline).Count; };
            try
            {
                using (var gui = new Gui())
                using (var router = StandIn.Start("python3", $"\"{StandIn.Stubs}/router.py\" --bind 127.0.11.1 --signal -67", "router stand-in on"))
                {
                    // The address is set before the handler reads it.
                    settings.testAddress = "127.0.11.1";
                    Console.SetOut(output);
                    // The handler returns at once and the window keeps answering while the levels come.
                    Assert.True(gui.Start("testToolStripMenuItem_Click").Wait(5000));
                    // At least three readings within 10 s show the reading repeats.
                    Assert.True(SpinWait.SpinUntil(() => levels() >= 3, 10000));
                    Assert.Equal(LorlaNo.Program.ProductData.Title, gui.Ui(() => gui.Form.Text));
                    // Stopping the router process ends the device.
                    router.Dispose();
                    // After a 2.5 s pause, the count must not grow over the next 2 s, so reading
                    // stopped along with the device.
                    Thread.Sleep(2500);
                    int read = levels();
                    Thread.Sleep(2000);
                    Assert.Equal(read, levels());
                    // The window must not be disposed by the stop.
                    Assert.False(gui.Ui(() => gui.Form.IsDisposed));
                }
            }
            finally
            {
                Console.SetOut(console);
                settings.Reload();
            }
        }
    }
}
