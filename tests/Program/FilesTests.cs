/*
 * Tests file handling: adding a new file from disk, search and edit, adding files to and removing
 * them from a unit, viewing a file, and uploading to one unit or a whole group. Uploads go to a
 * python router script that writes what it receives into a temp folder. Forms that block are
 * opened through Opened, which posts the opening action and compares Application.OpenForms with
 * the list from before. An upload passes through a confirmation box answered Yes, then a report
 * form read by uploadReport. Grid button clicks call dgvFiles_CellContentClick_1 with event
 * arguments for row 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LorlaNo;
using Tests.Service;
using Xunit;

namespace Tests.Program
{
    public class FilesTests
    {
        /// <summary>
        /// 3000 bytes. The byte cast keeps the low 8 bits, so, for example, i = 37 gives 259 and
        /// stores 3.
        /// </summary>
        static readonly byte[] firmware = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
        /// <summary>
        /// 25 bytes in UTF-8: 15 for the first line and 10 for the second, as the group upload
        /// report expects.
        /// </summary>
        const string config = "hostname unit\r\nwan dhcp\r\n";

        /// <summary>Units (name, address) in group 1; a firmware file (id 1) and a configuration
        /// file (id 2), both given to the first unit.</summary>
        static Action<TestDb> setup(params string[] units) => db =>
        {
            // units alternates name and address. The address goes in as @p0 and the name as @p1;
            // an odd count throws.
            for (int i = 0; i < units.Length; i += 2)
                db.Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, 'admin', 'admin', @p1, 1)", units[i + 1], units[i]);
            db.Exec("INSERT INTO fajl (idTipaFajla, nazivFajla, verzija, sadrzaj_fajla) VALUES (1, 'fw.bin', '1.0', @p0), (2, 'unit.cfg', '7', @p1)", firmware, Encoding.UTF8.GetBytes(config));
            // Links the first unit to both files.
            db.Exec("INSERT INTO ruter_fajl VALUES (1, 1), (1, 2)");
        };

        static T F<T>(Form f, string field) => (T)f.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>Runs open on the UI thread without waiting (it shows a modal form) and gives the
        /// form it opened whose type has the name (Mono's MessageBoxForm is internal).</summary>
        static Form Opened(Gui gui, string type, Action open)
        {
            // This snapshot is taken before posting, so a form of the same type that is already
            // open is never returned.
            var before = gui.Ui(() => Application.OpenForms.Cast<Form>().ToList());
            gui.Ui(() => gui.Form.BeginInvoke(open));
            Form f = null;
            // Matching by type name finds forms whose type cannot be named here.
            Assert.True(gui.WaitFor(() => (f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == type && !before.Contains(o))) != null));
            return f;
        }

        /// <summary>Selects the tree node and the file type of the unit's file grid.</summary>
        static void select(Gui gui, string text, long fileType)
        {
            gui.Ui(() =>
            {
                var tree = gui.Get<TreeView>("groupsTree");
                // First throws if no node at any depth has that text.
                tree.SelectedNode = all(tree.Nodes).First(n => n.Text == text);
                // The values are long ids, so a long is assigned; the grid then shows only files
                // of that type.
                gui.Get<ComboBox>("cmbFileType").SelectedValue = fileType;
            });
        }

        static System.Collections.Generic.IEnumerable<TreeNode> all(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));

        /// <summary>Clicks the button column of the file grid's first row.</summary>
        static void click(Gui gui, string column)
        {
            var grid = gui.Get<DataGridView>("dgvFiles");
            // The column index is looked up by name, and the click goes to row 0 with the grid as
            // sender.
            gui.Call("dgvFiles_CellContentClick_1", grid, new DataGridViewCellEventArgs(gui.Ui(() => grid.Columns[column].Index), 0));
        }

        /// <summary>Waits for the report's Close, gives its cells and closes it.</summary>
        static string[][] uploadReport(Gui gui, Form report)
        {
            // Close becomes enabled only when the upload is done; the wait allows up to 20 s.
            Assert.True(gui.WaitFor(() => F<Button>(report, "btnClose").Enabled, 20000));
            gui.ButtonsInside(report);
            // Each report row becomes an array of cell texts. A null cell would throw.
            var cells = gui.Ui(() => F<DataGridView>(report, "dgvReport").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).ToArray());
            gui.Ui(() => F<Button>(report, "btnClose").PerformClick());
            return cells;
        }

        /// <summary>Answers Yes to the confirmation open shows and gives the upload report.</summary>
        static Form confirmAndReport(Gui gui, Action open)
        {
            var box = Opened(gui, "MessageBoxForm", open);
            // Setting DialogResult on the modal box closes it with Yes, after which the report
            // window opens.
            return Opened(gui, "UploadFrm", () => box.DialogResult = DialogResult.Yes);
        }

        /// <summary>
        /// Creates a uniquely named folder under the temp path and returns its full path.
        /// </summary>
        static string tempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "i9-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Starts the router script bound to that address, storing received files in the folder.
        /// more passes extra arguments such as --block 8.
        /// </summary>
        static StandIn.Running router(string ip, string folder, string more = "") =>
            StandIn.Start("python3", $"{StandIn.Stubs}/router.py --bind {ip} --files {folder} {more}", "router stand-in on");

        [Fact]
        public void NewFileIsReadFromDiskWithItsTypeNameAndVersion()
        {
            using (var gui = new Gui())
            {
                string path = Path.Combine(gui.Db.Folder, "new.cfg");
                File.WriteAllText(path, config);
                var f = Opened(gui, "Files", () => gui.Call("newFileToolStripMenuItem_Click", null, EventArgs.Empty));
                gui.Ui(() =>
                {
                    F<TextBox>(f, "txtPath").Text = path;
                    F<TextBox>(f, "txtName").Text = "new.cfg";
                    F<TextBox>(f, "txtVersion").Text = "2.1";
                    // Type 2, the configuration type.
                    F<ComboBox>(f, "cmbType").SelectedValue = 2L;
                    F<Button>(f, "btnOK").PerformClick();
                });
                // The stored bytes must equal the file's bytes, along with the typed name, version
                // and type.
                Assert.Equal(Encoding.UTF8.GetBytes(config), gui.Db.Scalar("SELECT sadrzaj_fajla FROM fajl WHERE idTipaFajla = 2 AND nazivFajla = 'new.cfg' AND verzija = '2.1'"));
                Assert.True(gui.WaitFor(() => !f.Visible));
            }
        }

        [Fact]
        public void SearchFindsFilesByName_AndSaveWritesTheEditedVersion()
        {
            using (var gui = new Gui(setup("alpha", "127.0.9.1")))
            {
                var f = Opened(gui, "frmEditFile", () => gui.Call("searchAndEditFilesToolStripMenuItem_Click", null, EventArgs.Empty));
                gui.ButtonsInside(f);
                var grid = F<DataGridView>(f, "dgvFiles");
                gui.Ui(() => { F<TextBox>(f, "txtSearch").Text = "cfg"; F<Button>(f, "btnSearch").PerformClick(); });
                // Only unit.cfg matches "cfg", shown with its type name.
                Assert.Equal(new[] { "unit.cfg Configuration" }, gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nazivFajla"].Value + " " + r.Cells["NazivTipa"].Value).ToArray()));
                gui.Ui(() => { grid.Rows[0].Cells["verzija"].Value = "8"; F<Button>(f, "btnSave").PerformClick(); f.Close(); });
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM fajl WHERE nazivFajla = 'unit.cfg' AND verzija = '8'"));
            }
        }

        [Fact]
        public void AddedConfigurationFileShowsInTheUnitsGridOfItsType_AndRemoveTakesItOff()
        {
            using (var gui = new Gui(setup("alpha", "127.0.9.1")))
            {
                // Removing the links leaves the unit with no files before one is added.
                gui.Db.Exec("DELETE FROM ruter_fajl");
                select(gui, "alpha", 2);
                var grid = gui.Get<DataGridView>("dgvFiles");
                var f = Opened(gui, "AddFileToUnitForm", () => gui.Call("configurationFileToolStripMenuItem_Click", null, EventArgs.Empty));
                // Confirmed with the window's first choice, which adds file 2, the only
                // configuration file.
                gui.Ui(() => F<Button>(f, "btnOK").PerformClick());
                Assert.Equal(new object[] { 2L }, gui.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["idFajla"].Value).ToArray()));
                select(gui, "alpha", 1);
                // The file does not appear under type 1.
                Assert.Equal(0, gui.Ui(() => grid.Rows.Count));
                select(gui, "alpha", 2);
                click(gui, "remove");
                Assert.Equal(0, gui.Ui(() => grid.Rows.Count));
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM ruter_fajl"));
            }
        }

        [Fact]
        public void ViewShowsTheConfigurationFilesText()
        {
            using (var gui = new Gui(setup("alpha", "127.0.9.1")))
            {
                select(gui, "alpha", 2);
                // The View column opens ViewFileContent for the configuration file.
                click(gui, "View");
                var f = gui.Ui(() => Application.OpenForms.OfType<ViewFileContent>().Single());
                Assert.Equal(config, gui.Ui(() => F<TextBox>(f, "txtContent").Text));
                gui.Ui(() => f.Close());
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("--block 8")]   // the reply in four blocks
        public void UploadSendsTheFirmwareToTheUnit_AndTheReportShowsTheResult(string blocks)
        {
            string folder = tempFolder();
            using (var gui = new Gui(setup("alpha", "127.0.9.1")))
            using (router("127.0.9.1", folder, blocks))
            {
                select(gui, "alpha", 1);
                var report = confirmAndReport(gui, () => click(gui, "upload"));
                // The single report row gives name, group, address, version, progress and the
                // router's message.
                Assert.Equal(new[] { "alpha", "Default group", "127.0.9.1", "1.0", "100 %", "Stored 3000 bytes of firmware" }, uploadReport(gui, report).Single());
                // The router wrote the exact firmware bytes.
                Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(folder, "firmware")));
            }
            // The folder is deleted after the using block, once the router has stopped.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void UploadToAUnitNotAnsweringReportsTheFailure()
        {
            // No router listens on 127.0.9.9.
            using (var gui = new Gui(setup("alpha", "127.0.9.9")))
            {
                select(gui, "alpha", 2);
                var report = confirmAndReport(gui, () => click(gui, "upload"));
                // Column 5 holds the message, which must report the failure.
                Assert.StartsWith("Failed: ", uploadReport(gui, report).Single()[5]);
            }
        }

        [Fact]
        public void GroupUploadSendsTheFileToEveryUnit_OneReportRowEach()
        {
            var folders = new[] { tempFolder(), tempFolder() };
            using (var gui = new Gui(setup("beta", "127.0.9.2", "gamma", "127.0.9.3")))
            using (router("127.0.9.2", folders[0]))
            using (router("127.0.9.3", folders[1]))
            {
                select(gui, "Default group", 1);
                var f = Opened(gui, "UploadGroupFile", () => gui.Call("uploadFileToolStripMenuItem_Click", null, EventArgs.Empty));
                // Choosing the configuration type fills cmbFile.
                gui.Ui(() => F<ComboBox>(f, "cmbType").SelectedValue = 2L);
                // Upload with no file chosen: an error box, and the dialog stays for a choice.
                gui.NothingChosen(f, "cmbFile", "btnUpload");
                // The refused click must not have opened a report.
                Assert.False(gui.Ui(() => Application.OpenForms.OfType<UploadFrm>().Any()));
                var report = Opened(gui, "UploadFrm", () => F<Button>(f, "btnUpload").PerformClick());
                var rows = uploadReport(gui, report);
                Assert.Equal(new[] { "beta", "gamma" }, rows.Select(r => r[0]).OrderBy(s => s));
                // Each unit stores 25 bytes, the length of config.
                Assert.All(rows, r => Assert.Equal("Stored 25 bytes of config", r[5]));
                Assert.All(folders, d => Assert.Equal(config, File.ReadAllText(Path.Combine(d, "config"))));
            }
            Array.ForEach(folders, d => Directory.Delete(d, true));
        }
    }
}
