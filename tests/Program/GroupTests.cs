/*
 * Drives MainForm's group tree through its private menu and drag-drop handlers, then checks both
 * the database rows and the tree nodes. Each test builds a Gui, which tree can seed first. It
 * finds nodes by text with the depth-first find and selects one before calling a handler that acts
 * on the selected node. A handler that opens a dialog is started with gui.Start so the test can
 * fill the dialog. The returned t is waited on before any assertion, so the handler has finished
 * writing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorlaNo;
using Xunit;

namespace Tests.Program
{
    public class GroupTests
    {
        /// <summary>Default group (1) holds Core (2), which holds Edge (3); unit u1 with a ping check is in
        /// Core, unit u2 with a signal check in Edge, unit u3 with a ping check in the Default group.</summary>
        static void tree(TestDb db)
        {
            // Core is group 2 with idParnet 1 and Edge is group 3 with idParnet 2, which gives the
            // three-level chain the tests rely on.
            db.Exec("INSERT INTO grupa_monitoring VALUES (2, 1, 'Core', 'core sites'), (3, 2, 'Edge', '')");
            unit(db, 2, "u1", "ping", 1);
            unit(db, 3, "u2", "signal", 4);
            unit(db, 1, "u3", "ping", 1);
        }

        /// <summary>
        /// Adds one unit and one check in three inserts. The second and third inserts find the rows
        /// just written through max(idRutera) and max(idAkcije), so calls must come one after
        /// another, and table must name a check table with an idAkcije column. type is stored
        /// beside the link: tree passes 1 with ping and 4 with signal.
        /// </summary>
        static void unit(TestDb db, int group, string name, string table, int type)
        {
            db.Exec("INSERT INTO ruter (ipAdresa, naziv_rutera, idGrupe) VALUES ('127.0.5.1', @p0, @p1)", name, group);
            db.Exec($"INSERT INTO {table} (idRutera, periodProvere) VALUES ((SELECT max(idRutera) FROM ruter), 1000)");
            db.Exec($"INSERT INTO grupa_monitoring_ruter VALUES (@p0, (SELECT max(idRutera) FROM ruter), {type}, (SELECT max(idAkcije) FROM {table}))", group);
        }

        static TreeView groups(Gui gui) => gui.Get<TreeView>("groupsTree");

        /// <summary>
        /// Runs the search on the UI thread and gives null when no node anywhere in the tree has
        /// that text.
        /// </summary>
        static TreeNode node(Gui gui, string text) => gui.Ui(() => find(groups(gui).Nodes, text));

        /// <summary>
        /// Depth-first and pre-order: each node is compared before its children, and FirstOrDefault
        /// stops at the first match, so with duplicate texts the one met first in that order is
        /// returned.
        /// </summary>
        static TreeNode find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : find(n.Nodes, text)).FirstOrDefault(n => n != null);

        static void select(Gui gui, string text)
        {
            // The lookup and the assignment are two UI calls; the node set as SelectedNode is the
            // one the menu handlers act on.
            var n = node(gui, text);
            gui.Ui(() => groups(gui).SelectedNode = n);
        }

        static void fill(Gui gui, Form f, string name, string description)
        {
            // Both text boxes are set in one UI call, then gui.Click presses the dialog's OK
            // button.
            gui.Ui(() => { f.Named<TextBox>("txtName").Text = name; f.Named<TextBox>("txtDescription").Text = description; });
            gui.Click(f, "OK");
        }

        [Fact]
        public void AddGroupAddsATopLevelGroupAndASubGroupToTheDatabaseAndTree()
        {
            using (var gui = new Gui())
            {
                // Start returns before the handler finishes, so the AddGroup window it opens can
                // be filled; t.Wait afterwards makes the handler's database write complete before
                // the checks.
                var t = gui.Start("addGroupToolStripMenuItem_Click");
                fill(gui, gui.Window<AddGroup>(), "North", "northern sites");
                t.Wait();
                // Count yields the single value of the query, here the new row's idGrupe; idParnet
                // -1 is how a top-level group is stored.
                long id = gui.Db.Count("SELECT idGrupe FROM grupa_monitoring WHERE idParnet = -1 AND nazivGrupe = 'North' AND opisGrupe = 'northern sites'");
                TreeNode north = node(gui, "North");
                Assert.Null(gui.Ui(() => north.Parent));
                // The node's Name carries the group id as text, and the group node gets the shared
                // treeNodeMenuStrip.
                Assert.Equal(id.ToString(), north.Name);
                Assert.Same(gui.Get<ContextMenuStrip>("treeNodeMenuStrip"), north.ContextMenuStrip);

                select(gui, "North");
                // This handler adds under the selected node, which is why North was selected
                // first.
                t = gui.Start("addGroupToolStripMenuItem2_Click_1");
                fill(gui, gui.Window<AddGroup>(), "Pole", "");
                t.Wait();
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM grupa_monitoring WHERE idParnet = @p0 AND nazivGrupe = 'Pole'", id));
                Assert.Same(north, gui.Ui(() => node(gui, "Pole").Parent));
                // The node's Tag is a GroupNode whose idParent matches the stored idParnet.
                Assert.Equal(id, ((GroupNode)node(gui, "Pole").Tag).idParent);
            }
        }

        [Fact]
        public void EditGroupSavesNameAndDescriptionAndRenamesTheNode()
        {
            // tree seeds the database before DatabasePatch and MainForm run, so the tree starts as
            // Default group, Core, Edge.
            using (var gui = new Gui(tree))
            {
                select(gui, "Core");
                var t = gui.Start("editGroupToolStripMenuItem_Click");
                var f = gui.Window<RenameGroup>();
                // The edit dialog opens pre-filled with the stored description of the selected
                // group.
                Assert.Equal("core sites", gui.Ui(() => f.Named<TextBox>("txtDescription").Text));
                fill(gui, f, "Backbone", "main sites");
                t.Wait();
                // idParnet 1 in the query shows that an edit leaves the group under the same
                // parent.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM grupa_monitoring WHERE idGrupe = 2 AND idParnet = 1 AND nazivGrupe = 'Backbone' AND opisGrupe = 'main sites'"));
                TreeNode n = node(gui, "Backbone");
                Assert.Equal("main sites", n.ToolTipText);
                Assert.Equal("Backbone", ((GroupNode)n.Tag).nazivGrupe);
            }
        }

        [Fact]
        public void DeleteGroupTakesItsSubGroupsUnitsAndChecksAlong()
        {
            using (var gui = new Gui(tree))
            {
                select(gui, "Core");
                var t = gui.Start("deleteGroupToolStripMenuItem_Click");
                // Answer presses Yes on the box captioned Delete group and hands back its text,
                // which must name the group.
                Assert.Contains("delete Core group", gui.Answer("Delete group", "Yes"));
                t.Wait();
                // Only group 1 survives: Edge goes with its parent Core, and u1 and u2 go with
                // their ping and signal rows, leaving u3's single ping.
                Assert.Equal("1", gui.Db.Scalar("SELECT group_concat(idGrupe) FROM grupa_monitoring"));
                Assert.Equal("u3", gui.Db.Scalar("SELECT group_concat(naziv_rutera) FROM ruter"));
                Assert.Equal(1, gui.Db.Count("SELECT (SELECT count(*) FROM ping) + (SELECT count(*) FROM signal)"));
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM grupa_monitoring_ruter"));
                // last_info likewise keeps one row, u3's.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM last_info"));
                Assert.Null(node(gui, "Core"));
                Assert.NotNull(node(gui, "u3"));
                // With every group gone, a new group's node is not selected; a dialog's OK still rebuilds the tree.
                select(gui, "Default group");
                t = gui.Start("deleteGroupToolStripMenuItem_Click");
                gui.Answer("Delete group", "Yes");
                t.Wait();
                t = gui.Start("addGroupToolStripMenuItem_Click");
                fill(gui, gui.Window<AddGroup>(), "North", "");
                t.Wait();
                // Called directly with DialogResult.OK after the add, so the rebuild runs on a
                // tree that had no group and no selection before.
                gui.Call("reflectDataChanges", DialogResult.OK);
                Assert.Equal("North", gui.Ui(() => groups(gui).SelectedNode.Text));
            }
        }

        [Fact]
        public void DragAndDropMovesAUnitWithItsChecksAndAGroupUnderAnotherOrToTheTop()
        {
            using (var gui = new Gui(tree))
            {
                TreeView tv = groups(gui);
                // ExpandAll shows every node; a node that is not shown has empty Bounds, and drop
                // aims by Bounds.
                gui.Ui(() => tv.ExpandAll());
                // Moving u3 into Edge must rewrite idGrupe in ruter, grupa_monitoring_ruter and
                // last_info alike; the join finds one row only if all three read 3.
                drop(gui, "u3", "Edge");
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM ruter r JOIN grupa_monitoring_ruter g ON g.idRutera = r.idRutera " +
                    "JOIN last_info li ON li.idAkcije = g.idAkcije AND li.idTipaAkcije = g.idTipaAkcije " +
                    "WHERE r.naziv_rutera = 'u3' AND r.idGrupe = 3 AND g.idGrupe = 3 AND li.idGrupe = 3"));
                Assert.Equal("Edge", gui.Ui(() => node(gui, "u3").Parent.Text));

                drop(gui, "Edge", "Default group");
                // Count reads idParnet here: Edge now hangs under group 1.
                Assert.Equal(1, gui.Db.Count("SELECT idParnet FROM grupa_monitoring WHERE idGrupe = 3"));
                Assert.Equal("Default group", gui.Ui(() => node(gui, "Edge").Parent.Text));

                // A null target drops on empty space, which moves Core to the top, stored as
                // idParnet -1.
                drop(gui, "Core", null);
                Assert.Equal(-1, gui.Db.Count("SELECT idParnet FROM grupa_monitoring WHERE idGrupe = 2"));
                Assert.Null(gui.Ui(() => node(gui, "Core").Parent));
            }
        }

        /// <summary>Drops the node on the target node (null: on empty space below the tree), as the drag does.</summary>
        static void drop(Gui gui, string source, string target)
        {
            TreeView tv = groups(gui);
            TreeNode s = node(gui, source), d = target == null ? null : node(gui, target);
            // DragEventArgs takes screen coordinates, so the point 2 pixels into the target's
            // Bounds, or 5 pixels from the tree's lower left, is converted with PointToScreen.
            Point p = gui.Ui(() => tv.PointToScreen(d == null ? new Point(5, tv.Height - 5) : new Point(d.Bounds.X + 2, d.Bounds.Y + 2)));
            // The DataObject wraps the dragged TreeNode itself; the handler is called directly
            // instead of through a real drag.
            gui.Call("groupsTree_DragDrop", tv, new DragEventArgs(new DataObject(s), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        [Fact]
        public void GroupStatisticsShowsTheUnitTotalsAndTheStoredFiguresOfItsChecks()
        {
            using (var gui = new Gui(db =>
            {
                tree(db);
                // Assumes u1 and u2 got idRutera 1 and 2, the order in which tree inserts them.
                db.Exec("UPDATE stats SET total = 10, success_count = 9 WHERE idRutera = 1");
                db.Exec("UPDATE stats SET total = 30, success_count = 21 WHERE idRutera = 2");
                // Marking u2's check as failed gives Core one unit down.
                db.Exec("UPDATE last_info SET rezultatTesta = 0 WHERE idRutera = 2");
            }))
            {
                select(gui, "Core");
                // Waits until the refresh shows the selection's down count before the statistics
                // window is opened.
                Assert.True(gui.WaitFor(() => gui.Get<Label>("lblDownDevices").Text == "1"));
                gui.Call("statisticsToolStripMenuItem_Click", null, EventArgs.Empty);
                var f = gui.Window<StatisticsGroup>();
                string[] shown = gui.Ui(() => f.Named<ListView>("lvStats").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray());
                // Core holds u1 and, through Edge, u2, so there are two units and two checks.
                // Tests run 10 + 30 = 40, passed 9 + 21 = 30, and 30 / 40 gives 75.00 %.
                Assert.Equal(new[] { "Units=2", "Units down=1", "Checks=2", "Checks failing=1", "Tests run=40", "Tests passed=30", "Availability=75.00 %" }, shown);
                // The statistics window is not a MainForm, so Gui.Dispose would not close it.
                gui.Ui(() => f.Close());
            }
        }
    }
}
