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
        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Set(Form f, string box, string text) => F<TextBox>(F<AlarmDetails>(f, "details"), box).Text = text;

        /// <summary>Shows the dialog without blocking, sets its fields and clicks OK.</summary>
        static DialogResult Ok(Form f, params string[] boxTexts)
        {
            f.Show();
            for (int i = 0; i < boxTexts.Length; i += 2) Set(f, boxTexts[i], boxTexts[i + 1]);
            F<Button>(f, "btnOK").PerformClick();
            f.Close();
            return f.DialogResult;
        }

        /// <summary>A unit with one ping check (not run: only the tests' DBQueue writes its results).</summary>
        static long Ping(TestDb db, out long unit)
        {
            unit = db.AddRouter("127.0.8.1");
            db.Exec("INSERT INTO ping (idRutera, periodProvere, enabled) VALUES (@p0, 60000, 0)", unit);
            long ping = db.Count("SELECT max(idAkcije) FROM ping");
            db.Link(unit, 1, ping);
            return ping;
        }

        [Fact]
        public void AlarmForTheTickedUnitsOfTheTreeIsStoredAndLinkedToTheirChecks()
        {
            long ping = 0, unit;
            using (var gui = new Gui(db => ping = Ping(db, out unit)))
            {
                var tree = gui.Get<TreeView>("groupsTree");
                var dr = gui.Ui(() =>
                {
                    var f = new AlarmFormDialog(tree, (int)Type_checks.erroLogCheck);
                    F<TreeView>(f, "tvUnits").Nodes[0].Checked = true;   // the group, so its unit and the unit's check
                    return Ok(f, "txtSuccess", "Up again", "txtFailure", "Went down");
                });
                Assert.Equal(DialogResult.OK, dr);
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM alarm_akcija aa JOIN event_alarm e ON e.idAlarma = aa.idAlarma " +
                    "WHERE aa.idTipaAkcije = 1 AND aa.idAkcije = @p0 AND aa.idTipaAlarma = 4 AND e.failureMessage = 'Went down'", ping));
            }
        }

        [Fact]
        public void AlarmOfOneCheckIsStoredAndLinkedToIt()
        {
            long ping = 0, unit;
            using (var gui = new Gui(db => ping = Ping(db, out unit)))
            {
                var dr = gui.Ui(() => Ok(new AlarmCheck(1, ping, 2), "txtGatewayIp", "127.0.8.1", "txtNumber", "0641234567"));
                Assert.Equal(DialogResult.OK, dr);
                Assert.Equal(1, gui.Db.Count("SELECT count(*) FROM alarm_akcija aa JOIN sms_alarm s ON s.idAlarma = aa.idAlarma " +
                    "WHERE aa.idTipaAkcije = 1 AND aa.idAkcije = @p0 AND aa.idTipaAlarma = 2 AND s.smsDestination = '0641234567'", ping));
            }
        }

        [Fact]
        public void SearchedAlarmIsEditedThenDeletedAndTheUnitsAlarmsReload()
        {
            long ping = 0, unit = 0;
            using (var gui = new Gui(db =>
            {
                ping = Ping(db, out unit);
                db.Exec("INSERT INTO email_alarm (idAlarma, smtpAddress, smtpPort, senderAddress, destinationAddress) VALUES (7, 'old.example', '25', 'a@b.c', 'd@e.f')");
                db.Exec("INSERT INTO alarm_akcija VALUES (1, @p0, 1, 7)", ping);
            }))
            {
                var tree = gui.Get<TreeView>("groupsTree");
                var reload = (EventHandler<AlarmChangedArgs>)Delegate.CreateDelegate(typeof(EventHandler<AlarmChangedArgs>), gui.Form,
                    typeof(MainForm).GetMethod("editAlarms_AlarmChanged", BindingFlags.NonPublic | BindingFlags.Instance));
                int rows = gui.Ui(() =>
                {
                    // As MainForm opens the search and as its Edit button opens one alarm.
                    var search = new EditAlarms("127.0.8.1", "unit", 1);
                    search.AlarmChanged += reload;
                    search.Show();
                    var grid = F<DataGridView>(search, "dgvAlarms");
                    var edit = new EditSpecificAlarm(1, int.Parse(grid["idAlarma", 0].Value.ToString()), (int)unit);
                    edit.AlarmChanged += reload;   // EditAlarms passes its subscribers on
                    Assert.Equal("old.example", F<TextBox>(F<AlarmDetails>(edit, "details"), "txtSmtpAddress").Text);
                    Ok(edit, "txtSmtpAddress", "new.example");
                    typeof(EditAlarms).GetMethod("dgvAlarms_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(search, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["brisanje"].Index, 0) });
                    search.Close();
                    return grid.Rows.Count;
                });
                var host = (HostNode)tree.Nodes[0].Nodes[0].Tag;
                Assert.Equal("new.example", gui.Db.Scalar("SELECT smtpAddress FROM email_alarm WHERE idAlarma = 7"));
                Assert.Equal("new.example", ((EmailAlarm)host.Alarms.Single()).SmtpAddress);
                Assert.Equal(0, rows);
                Assert.Equal(0, gui.Db.Count("SELECT count(*) FROM alarm_akcija"));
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
                    db.Exec("INSERT INTO alarm_akcija SELECT 1, @p0, idTipaAlarma, 1 FROM tip_alarma", ping);
                }))
                {
                    string eventLog = Path.Combine(gui.Db.Folder, "eventlog");
                    Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
                    var queue = new DBQueue(new System.Data.SQLite.SQLiteConnection(gui.Db.ConnectionString));
                    queue.Enqueue(new LastInfo { IdGrupe = 1, IdRutera = (int)unit, IdTipaAkcije = 1, IdAkcije = (int)ping, RezultatTesta = 0,
                        RanijeStanje = 1, Timestamp = DateTime.Now.ToString(), Poruka = "Request timed out" });
                    const string text = "unit changed state to OFF for PING check.";
                    var tray = gui.Get<NotifyIcon>("notifyIconTray");
                    Assert.True(gui.WaitFor(() => (tray.BalloonTipText ?? "").Contains("Down\r\n" + text)), "balloon");
                    Assert.True(smtp.WaitFor(Convert.ToBase64String(Encoding.UTF8.GetBytes("Down\r\n" + text))), smtp.Output);   // the UTF-8 body
                    Assert.True(sms.WaitFor("SMS to 0641234567: Down " + text), sms.Output);
                    Assert.True(gui.WaitFor(() => Directory.Exists(eventLog) && Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories)
                        .Any(f => File.ReadAllText(f).Contains("Down\r\n" + text))), "event log");
                    Assert.True(gui.WaitFor(() => gui.Db.Count("SELECT count(*) FROM za_alarm") == 0), "za_alarm emptied");
                    queue.Dispose();
                }
            }
        }

        static string Stub(string name)
        {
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
                l.Start(); Port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u " + string.Format(args, Port))
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                DataReceivedEventHandler add = (s, e) => { lock (output) output.Append(e.Data).Append('\n'); };
                process.OutputDataReceived += add; process.ErrorDataReceived += add;
                process.BeginOutputReadLine(); process.BeginErrorReadLine();
                for (int i = 0; i < 100; i++, Thread.Sleep(100))
                    try { new TcpClient("127.0.8.1", Port).Close(); return; } catch (SocketException) { }
            }

            public bool WaitFor(string text)
            {
                for (int i = 0; i < 100; i++, Thread.Sleep(100)) if (Output.Contains(text)) return true;
                return false;
            }

            public void Dispose() { process.Kill(); process.WaitForExit(); }
        }
    }
}
