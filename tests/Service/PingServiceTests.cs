/*
 * Starts the monitoring service through ServiceRunner against ping checks and reads back
 * last_info, stats and state_changed. Each test seeds its checks with addPing before Start, waits
 * on the stats table for enough runs, and stops the service before asserting. The last test adds a
 * second connection that keeps taking exclusive transactions, and expects every check to still
 * start and record its result.
 */
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests.Service
{
    [Collection("service")]
    public class PingServiceTests
    {
        /// <summary>
        /// Sends one 32-byte packet with a 1000 timeout and a period of 300. responseLimit goes to
        /// uslov_responseTime, and the new check's id is returned after it is linked with type 1.
        /// </summary>
        private static long addPing(TestDb db, int responseLimit)
        {
            long r = db.AddRouter();
            db.Exec("INSERT INTO ping (idRutera, brojPaketa, velicinaPaketa, timeout, uslov_responseTime, periodProvere) VALUES (@p0, 1, 32, 1000, @p1, 300)", r, responseLimit);
            long id = db.Count("SELECT max(idAkcije) FROM ping");
            db.Link(r, 1, id);
            return id;
        }

        [Fact]
        public void StartWritesStartRowsAndLogs_StopWritesStopRows()
        {
            using (var db = new TestDb())
            {
                addPing(db, 1000);
                // With the check disabled, only the start and stop rows are expected in
                // state_changed.
                db.Exec("UPDATE ping SET enabled = 0");
                var svc = ServiceRunner.Start();
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = -2 AND poruka = 'StartMonitoring'"));
                // Log files are looked for in the test database's folder.
                Assert.NotEmpty(Directory.GetFiles(db.Folder, "Log*.txt"));
                ServiceRunner.Stop(svc);
                // Stop leaves the static AllStop set; DatabaseTests resets it.
                Assert.True(LorvoRio.Program.AllStop);
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = -1 AND poruka = 'StopMonitoring'"));
            }
        }

        [Fact]
        public void PingOnLoopbackSucceedsAndCounts()
        {
            using (var db = new TestDb())
            {
                addPing(db, 1000);
                var svc = ServiceRunner.Start();
                // Two counted runs with a period of 300 show that the check repeats.
                Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 2"));
                ServiceRunner.Stop(svc);
                Assert.Equal(1L, db.Scalar("SELECT rezultatTesta FROM last_info"));
                // AddRouter with no address is expected to give 127.0.0.1.
                Assert.StartsWith("Reply from: 127.0.0.1", (string)db.Scalar("SELECT poruka FROM last_info"));
                Assert.Equal(1, db.Count("SELECT count(*) FROM stats WHERE total = success_count AND total >= 2"));
                // -2 at start, then one change to 1; equal results log no further change.
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 1"));
            }
        }

        [Fact]
        public void ReplySlowerThanTheLimitFails()
        {
            using (var db = new TestDb())
            {
                // A limit of -1 is one the test expects every reply time to exceed.
                addPing(db, -1);
                var svc = ServiceRunner.Start();
                Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 1"));
                ServiceRunner.Stop(svc);
                Assert.Equal(0L, db.Scalar("SELECT rezultatTesta FROM last_info"));
                Assert.Equal("Reply time longer then specified", db.Scalar("SELECT poruka FROM last_info"));
                Assert.Equal(0L, db.Scalar("SELECT success_count FROM stats"));
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 0"));
            }
        }

        [Fact]
        public void EveryCheckStartsAndRecords_WhileAnotherConnectionHoldsWriteTransactions()
        {
            using (var db = new TestDb())
            {
                // Adds eight checks, each linked and expected to reach two runs.
                long[] pings = Enumerable.Range(0, 8).Select(i => addPing(db, 1000)).ToArray();
                bool stop = false;
                // Another writer's one-second transactions holding the lock that a commit takes, which
                // readers and writers without a busy timeout meet as "database is locked" within 0.2 s.
                var writer = new Thread(() =>
                {
                    // The writer's own 30-second busy timeout lets it wait out the service's
                    // writes instead of failing.
                    using (var c = new SQLiteConnection(db.ConnectionString + ";BusyTimeout=30000"))
                    {
                        c.Open();
                        for (; !stop; Thread.Sleep(300))
                        {
                            // Each pass holds the exclusive lock for 1 s and releases it for 300
                            // ms, so the service mostly meets a locked database.
                            new SQLiteCommand("BEGIN EXCLUSIVE; DELETE FROM za_alarm", c).ExecuteNonQuery();
                            Thread.Sleep(1000);
                            new SQLiteCommand("COMMIT", c).ExecuteNonQuery();
                        }
                    }
                });
                writer.Start();
                // Gives the writer time to take its first lock before the service starts.
                Thread.Sleep(200);
                var svc = ServiceRunner.Start();
                // The service runs 4 s alongside the writer, which is then stopped and joined; the
                // wait below runs without it.
                Thread.Sleep(4000);
                stop = true;
                writer.Join();
                // On failure the message lists every stats total.
                Assert.True(db.WaitFor("SELECT count(*) = 8 FROM stats WHERE total >= 2"), "" + db.Scalar("SELECT group_concat(total) FROM stats"));
                ServiceRunner.Stop(svc);
                // Each of the eight checks must have logged its start despite the lock.
                Assert.Equal(8, db.Count("SELECT count(*) FROM state_changed WHERE poruka = 'StartMonitoring'"));
                // LastResult joins result and message, so each check must show 1 followed by a
                // loopback reply.
                Assert.All(pings, id => Assert.StartsWith("1 Reply from: 127.0.0.1", db.LastResult(id)));
            }
        }
    }
}
