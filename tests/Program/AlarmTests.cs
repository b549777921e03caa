using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LorlaNo;
using LorvoRio.DBBR;
using LorvoRio.DO;
using Xunit;

namespace Tests.Program
{
    public class AlarmTests
    {
        /// <summary>
        /// Reads a non-public instance field by name. A wrong name makes GetField return null and
        /// the call throw, and a wrong T throws on the cast, so a renamed control fails the test at
        /// once.
        /// </summary>
        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// The text boxes sit in the dialog's AlarmDetails control, held in its details field, not
        /// in the dialog itself.
        /// </summary>
        static void Set(Form f, string box, string text) => F<TextBox>(F<AlarmDetails>(f, "details"), box).Text = text;

        /// <summary>Sets the dialog's fields and clicks its OK, on the UI thread, and waits until it closes.</summary>
        static void Ok(Gui gui, Form f, params string[] boxTexts)
        {
            gui.Ui(() =>
            {
                // boxTexts holds pairs of box name and text: ("txtSuccess", "Up again",
                // "txtFailure", "Went down") sets two boxes. All boxes are set and OK is clicked
                // in one UI call, so the OK handler sees every value.
                for (int i = 0; i < boxTexts.Length; i += 2) Set(f, boxTexts[i], boxTexts[i + 1]);
                F<Button>(f, "btnOK").PerformClick();
            });
            // The assertion fails if the dialog is still visible when WaitFor gives up.
            Assert.True(gui.WaitFor(() => !f.Visible));
        }

        /// <summary>A unit with one ping check (not run: only the tests write its state changes).</summary>
        static long Ping(TestDb db, out long unit, string name = "unit", string ip = "127.0.8.1")
        {
            unit = db.AddRouter(ip);
            // AddRouter takes only the address, so the name is written afterwards; the tests match
            // alarm texts and grid cells against this name.
            db.Exec("UPDATE ruter SET naziv_rutera = @p0 WHERE idRutera = @p1", name, unit);
            db.Exec("INSERT INTO ping (idRutera, periodProvere, enabled) VALUES (@p0, 60000, 0)", unit);
            // max(idAkcije) reads back the id of the row just inserted; Count is used here as a
            // general scalar reader.
            long ping = db.Count("SELECT max(idAkcije) FROM ping");
            // The 1 is the ping check type, as idTipaAkcije = 1 selects ping in the stanje_unita
            // query.
            db.Link(unit, 1, ping);
            return ping;
        }

        /// <summary>Selects the unit's check in the main window's checks grid.</summary>
        static void SelectCheck(Gui gui)
        {
            var tree = gui.Get<TreeView>("groupsTree");
            // Nodes[0].Nodes[0] is the first unit under the first group. Selecting it loads that
            // unit's checks into the grid, which is polled until it shows the single ping check.
            gui.Ui(() => tree.SelectedNode = tree.Nodes[0].Nodes[0]);
            var grid = gui.Get<DataGridView>("ruteriDataGridView");
            Assert.True(gui.WaitFor(() => grid.Rows.Count == 1));
            gui.Ui(() => grid.Rows[0].Selected = true);
        }

        /// <summary>
        /// Returns the text of every .log file under the folder, or an empty string while the
        /// folder does not exist yet, so the polling callers can use it from the start.
        /// </summary>
        static string EventLog(string folder) => Directory.Exists(folder) ?
            string.Concat(Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)) : "";

        [Fact]
        public void AlarmForTheTickedUnitsIsOnePerUnitLinkedToItsChecks_AndNamesEachUnitsOwnChange()
        {
            long edge = 0, spare = 0, edgeUnit = 0, spareUnit = 0;
            using (var gui = new Gui(db => { edge = Ping(db, out edgeUnit, "edge"); spare = Ping(db, out spareUnit, "spare", "127.0.8.2"); }))
            {
                string eventLog = Path.Combine(gui.Db.Folder, "eventlog");
                // With local:<folder>, Mono's EventLog writes entries as files under that folder.
                // The variable is set before any alarm fires, so the entries land where EventLog
                // reads them.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
                var f = gui.Menu<AlarmFormDialog>("toolStripMenuItem7");   // Alarms > Add alarm > System event log
                gui.Ui(() => F<TreeView>(f, "tvUnits").Nodes[0].Checked = true);   // the group, so its units and their checks
                Ok(gui, f, "txtSuccess", "Up again", "txtFailure", "Went down");
                // Each pair is idAkcije and idAlarma: "1 1,2 2" means check 1 (edge) got alarm 1
                // and check 2 (spare) got alarm 2, so each unit has its own event_alarm rather
                // than sharing one.
                Assert.Equal("1 1,2 2", gui.Db.Scalar("SELECT group_concat(aa.idAkcije || ' ' || aa.idAlarma) FROM alarm_akcija aa " +
                    "JOIN event_alarm e ON e.idAlarma = aa.idAlarma WHERE aa.idTipaAlarma = 4 AND e.failureMessage = 'Went down'"));
                // The service's state changes queue both units' alarms: edge went down, spare came up.
                gui.Db.Exec("INSERT INTO state_changed (idGrupe, idRutera, idTipaAkcije, idAkcije, rezultatTesta) VALUES (1, @p0, 1, @p1, 0), (1, @p2, 1, @p3, 1)",
                    edgeUnit, edge, spareUnit, spare);
                // Each entry is the alarm's success or failure text, a CRLF, and then the unit's
                // own name and new state. spare got result 1, so its entry says ON after "Up
                // again"; edge got 0, so its entry says OFF after "Went down".
                Assert.True(gui.WaitFor(() => EventLog(eventLog).Contains("Up again\r\nspare changed state to ON for PING check.")), EventLog(eventLog));
                Assert.Contains("Went down\r\nedge changed state to OFF for PING check.", EventLog(eventLog));
                // The za_alarm rows are removed once the alarms have run, so the count returns to
                // 0.
                Assert.True(gui.WaitFor(() => gui.Db.Count("SELECT count(*) FROM za_alarm") == 0));
            }
        }

        [Fact]
        public void AlarmOfTheGridsCheckIsStoredAndLinkedToIt()
        {
            long ping = 0, unit;
            using (var gui = new Gui(db => ping = Ping(db, out unit)))
            {
                SelectCheck(gui);
                Ok(gui, gui.Menu<AlarmCheck>("toolStripMenuItem3"), "txtGatewayIp", "127.0.8.1", "txtNumber", "0641234567");   // Add alarm > SMS notification
                // The dialog takes the check selected in the grid, so the stored row must carry
                // idTipaAkcije 1, this test's ping id, alarm type 2 and the number typed in.
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM alarm_akcija aa JOIN sms_alarm s ON s.idAlarma = aa.idAlarma " +
                    "WHERE aa.idTipaAkcije = 1 AND aa.idAkcije = @p0 AND aa.idTipaAlarma = 2 AND s.smsDestination = '0641234567'", ping));
            }
        }

        [Fact]
        public void EditAlarmsOfTheGridsUnitShowsNames_ItsEditButtonEdits_AndDeleteDeletes()
        {
            long ping = 0, unit = 0;
            using (var gui = new Gui(db =>
            {
                ping = Ping(db, out unit);
                // Each of the two units gets one e-mail alarm (7 and 8). The alarm_akcija values
                // are check type 1, the check id, alarm type 1 and the alarm id, so the search
                // must tell the two units apart.
                db.Exec("INSERT INTO email_alarm (idAlarma, smtpAddress, smtpPort, senderAddress, destinationAddress) VALUES (7, 'old.example', '25', 'a@b.c', 'd@e.f')");
                db.Exec("INSERT INTO alarm_akcija VALUES (1, @p0, 1, 7)", ping);
                db.Exec("INSERT INTO email_alarm (idAlarma, smtpAddress, smtpPort, senderAddress, destinationAddress) VALUES (8, 'other.example', '25', 'a@b.c', 'd@e.f')");
                db.Exec("INSERT INTO alarm_akcija VALUES (1, @p0, 1, 8)", Ping(db, out _, "other", "127.0.8.2"));
            }))
            {
                SelectCheck(gui);
                var search = gui.Menu<EditAlarms>("editAlarmsToolStripMenuItem");
                var grid = F<DataGridView>(search, "dgvAlarms");
                // A search by address alone lists that unit's alarm only; then back to this unit's.
                Func<string, string, string> find = (ip, name) => gui.Ui(() =>
                {
                    F<TextBox>(search, "txtIpAddress").Text = ip; F<TextBox>(search, "txtUnitName").Text = name;
                    F<Button>(search, "button1").PerformClick();
                    // The second combo-box cell of each row holds the unit name, so the result is
                    // the names of the listed units joined by ';'.
                    return string.Join(";", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.OfType<DataGridViewComboBoxCell>().ElementAt(1).FormattedValue));
                });
                Assert.Equal("other", find("127.0.8.2", ""));
                find("127.0.8.1", "unit");
                Assert.Equal("Default group,unit,127.0.8.1,ICMP ping,E-mail", gui.Ui(() => string.Join(",",
                    grid.Rows[0].Cells.Cast<DataGridViewCell>().Where(c => c is DataGridViewComboBoxCell).Select(c => c.FormattedValue))));
                // The private cell-click handler is queued with BeginInvoke, so gui.Ui returns at
                // once. The window the handler opens is then fetched with gui.Window while it is
                // showing.
                Action<string> click = column => gui.Ui(() => search.BeginInvoke((Action)(() =>
                    typeof(EditAlarms).GetMethod("dgvAlarms_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(search, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, 0) }))));
                click("edit");
                var edit = gui.Window<EditSpecificAlarm>();
                // The edit dialog starts from alarm 7's stored SMTP address.
                Assert.Equal("old.example", gui.Ui(() => F<TextBox>(F<AlarmDetails>(edit, "details"), "txtSmtpAddress").Text));
                Ok(gui, edit, "txtSmtpAddress", "new.example");
                Assert.Equal("new.example", gui.Db.Scalar("SELECT smtpAddress FROM email_alarm WHERE idAlarma = 7"));
                var tree = gui.Get<TreeView>("groupsTree");
                // The edit also reaches the alarm objects held in the tree node's Tag, not only
                // the database row.
                Assert.Equal("new.example", gui.Ui(() => ((EmailAlarm)((HostNode)tree.Nodes[0].Nodes[0].Tag).Alarms.Single()).SmtpAddress));
                // brisanje is the delete column. The alarm's row leaves the grid, and its
                // alarm_akcija link leaves the database.
                click("brisanje");
                Assert.True(gui.WaitFor(() => grid.Rows.Count == 0));
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM alarm_akcija WHERE idAlarma = 7"));
                gui.Click(search, "Close");
            }
        }

        [Fact]
        public void StateChangeFromTheServiceQueueFiresEveryKindOfAlarm()
        {
            using (var smtp = new Server("-m aiosmtpd -n -l 127.0.8.1:{0}"))
            using (var sms = new Server(Stub("smsgateway.py") + " -l 127.0.8.1:{0}"))
            {
                long ping = 0, unit = 0;
                using (var gui = new Gui(db =>
                {
                    ping = Ping(db, out unit);
                    db.Exec("INSERT INTO email_alarm VALUES (1, '127.0.8.1', @p0, '', '', 'Alarm', 'monitor@example.com', 'admin@example.com', 'Up', 'Down')", smtp.Port.ToString());
                    db.Exec("INSERT INTO sms_alarm VALUES (1, '127.0.8.1', @p0, '0641234567', 'Up', 'Down')", sms.Port);
                    db.Exec("INSERT INTO notify_alarm VALUES (1, 'Up', 'Down')");
                    db.Exec("INSERT INTO event_alarm VALUES (1, 'Up', 'Down')");
                    // Inserts one alarm_akcija row per row of tip_alarma, linking the ping check
                    // to alarm 1 of every alarm type.
                    db.Exec("INSERT INTO alarm_akcija SELECT 1, @p0, idTipaAlarma, 1 FROM tip_alarma", ping);
                }))
                {
                    string eventLog = Path.Combine(gui.Db.Folder, "eventlog");
                    Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
                    // The queue gets a connection of its own to the same database.
                    var queue = new DBQueue(new System.Data.SQLite.SQLiteConnection(gui.Db.ConnectionString));
                    // RezultatTesta 0 makes the message say OFF and makes every alarm use its
                    // failure text, Down.
                    queue.Enqueue(new LastInfo { IdGrupe = 1, IdRutera = (int)unit, IdTipaAkcije = 1, IdAkcije = (int)ping, RezultatTesta = 0,
                        RanijeStanje = 1, Timestamp = DateTime.Now.ToString(), Poruka = "Request timed out" });
                    const string text = "unit changed state to OFF for PING check.";
                    var tray = gui.Get<NotifyIcon>("notifyIconTray");
                    Assert.True(gui.WaitFor(() => (tray.BalloonTipText ?? "").Contains("Down\r\n" + text)), "balloon");
                    // The mail body arrives base64-encoded, so the expected text is encoded the
                    // same way before it is searched for.
                    Assert.True(smtp.WaitFor(Convert.ToBase64String(Encoding.UTF8.GetBytes("Down\r\n" + text))), smtp.Output);   // the UTF-8 body
                    // The SMS joins the failure text and the message with a space, where the other
                    // alarms use CRLF.
                    Assert.True(sms.WaitFor("SMS to 0641234567: Down " + text), sms.Output);
                    Assert.True(gui.WaitFor(() => Directory.Exists(eventLog) && Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories)
                        .Any(f => File.ReadAllText(f).Contains("Down\r\n" + text))), "event log");
                    // za_alarm is emptied once all four alarms have run.
                    Assert.True(gui.WaitFor(() => gui.Db.Count("SELECT count(*) FROM za_alarm") == 0), "za_alarm emptied");
                    queue.Dispose();
                }
            }
        }

        [Fact]
        public void EmailAlarmLogsInWithTheStoredUserAndPassword()
        {
            // The server script gets a fresh file name in the temp folder. It accepts only the
            // login alarm with the password secret, and it prints the recipient of each mail it
            // accepts.
            string script = Path.Combine(Path.GetTempPath(), "smtp-auth-" + Guid.NewGuid().ToString("N") + ".py");
            File.WriteAllText(script, string.Join("\n",
                "import sys, time",
                "from aiosmtpd.controller import Controller",
                "from aiosmtpd.smtp import AuthResult",
                "class Mail:",
                "    async def handle_DATA(self, server, session, envelope):",
                "        print('mail to %s' % envelope.rcpt_tos[0], flush=True)",
                "        return '250 OK'",
                "check = lambda server, session, envelope, mechanism, data: AuthResult(success=(data.login, data.password) == (b'alarm', b'secret'))",
                "Controller(Mail(), hostname='127.0.8.1', port=int(sys.argv[1]), authenticator=check, auth_required=True, auth_require_tls=False).start()",
                "time.sleep(600)"));
            using (var smtp = new Server(script + " {0}"))
            {
                // executeAlarm is called directly, without the GUI. Because the server requires a
                // login, the mail reaches the recipient only if the alarm logs in with the user
                // and password it was given.
                new EmailAlarm(1, "127.0.8.1", smtp.Port, "alarm", "secret", "Alarm", "monitor@example.com", "admin@example.com", "Up", "Down").executeAlarm("unit changed state", false);
                Assert.True(smtp.WaitFor("mail to admin@example.com"), smtp.Output);
            }
            File.Delete(script);
        }

        static string Stub(string name)
        {
            // Walks up from the test binaries until a folder holding stubs/<name> is found. If
            // there is none, Parent eventually gives null and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", name))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", name);
        }

        /// <summary>A Debian-python server on a free port of 127.0.8.1, its output collected.</summary>
        class Server : IDisposable
        {
            public readonly int Port;
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();
            public string Output { get { lock (output) return output.ToString(); } }

            public Server(string args)
            {
                var l = new TcpListener(IPAddress.Parse("127.0.8.1"), 0);
                // Port 0 lets the system pick a free port. The listener is stopped right away so
                // the python server can bind that port.
                l.Start(); Port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
                // -u turns off python's output buffering, so each printed line reaches Output
                // while the server runs; {0} in args becomes the port.
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u " + string.Format(args, Port))
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                // Output and error lines arrive on other threads, so both appends to the buffer
                // and reads of it lock it.
                DataReceivedEventHandler add = (s, e) => { lock (output) output.Append(e.Data).Append('\n'); };
                process.OutputDataReceived += add; process.ErrorDataReceived += add;
                process.BeginOutputReadLine(); process.BeginErrorReadLine();
                // Tries to connect up to 100 times, 100 ms apart, which is about ten seconds. The
                // constructor returns on the first success, and it also returns without error if
                // the port never opens.
                for (int i = 0; i < 100; i++, Thread.Sleep(100))
                    try { new TcpClient("127.0.8.1", Port).Close(); return; } catch (SocketException) { }
            }

            public bool WaitFor(string text)
            {
                // Polls Output for up to about ten seconds (100 tries, 100 ms apart) and returns
                // false instead of throwing, so callers pass Output as the assertion message.
                for (int i = 0; i < 100; i++, Thread.Sleep(100)) if (Output.Contains(text)) return true;
                return false;
            }

            /// <summary>
            /// Kills the python process and waits for it to end.
            /// </summary>
            public void Dispose() { process.Kill(); process.WaitForExit(); }
        }
    }
}
