/*
 * Calls the service's DatabaseBroker and DBQueue directly against a test database, using a result
 * built by the result helper. The class is in the service collection, so xUnit never runs it in
 * parallel with the other service tests. This matters because it sets the static
 * LorvoRio.Program.AllStop and MonitoringService.connectionString.
 */
using System.Data.SQLite;
using System.IO;
using System.Threading;
using LorvoRio;
using LorvoRio.DBBR;
using LorvoRio.DO;
using Xunit;

namespace Tests.Service
{
    /// <summary>The service's writing of results, through its broker and queue.</summary>
    [Collection("service")]
    public class DatabaseTests : System.IDisposable
    {
        // As while the service runs; a service stopped by an earlier test leaves it set.
        public DatabaseTests() { LorvoRio.Program.AllStop = false; }

        /// <summary>
        /// Sets AllStop again after each test, leaving it as a stopped service would.
        /// </summary>
        public void Dispose() { LorvoRio.Program.AllStop = true; }

        /// <summary>A unit with its second ping check linked, and a passing result for it.</summary>
        private static LastInfo result(TestDb db)
        {
            long r = db.AddRouter();
            // Two ping rows are inserted and only the second, idAkcije 2, is linked, matching the
            // IdAkcije 2 in the returned LastInfo.
            db.Exec("INSERT INTO ping (idRutera) VALUES (@p0); INSERT INTO ping (idRutera) VALUES (@p0)", r);
            db.Link(r, 1, 2);
            // The broker reaches the test database through this static field.
            MonitoringService.connectionString = db.ConnectionString;
            return new LastInfo { IdGrupe = 1, IdRutera = (int)r, IdTipaAkcije = 1, IdAkcije = 2, RezultatTesta = 1, Timestamp = "2026-12-14 10:00:00", Poruka = "ok" };
        }

        [Fact]
        public void AStoredResultLoadsWithItsCheck()
        {
            using (var db = new TestDb())
            {
                result(db);
                // Count is used to read the single idLastInfo value.
                var loaded = (LastInfo)new DatabaseBroker().nadjiPoID(new LastInfo { IdLastInfo = (int)db.Count("SELECT idLastInfo FROM last_info") });
                Assert.Equal(2, loaded.IdAkcije);
            }
        }

        [Fact]
        public void AnUpdateMeetingAnotherWritersLockFails_AndTheNextOneIsWritten()
        {
            using (var db = new TestDb())
            {
                var info = result(db);
                using (var c = new SQLiteConnection(db.ConnectionString))
                {
                    c.Open();
                    // An open exclusive transaction on a second connection blocks the update, and
                    // osveziLastInfo reports this as -1 without throwing.
                    new SQLiteCommand("BEGIN EXCLUSIVE", c).ExecuteNonQuery();
                    Assert.Equal(-1, new DatabaseBroker().osveziLastInfo(info));
                    new SQLiteCommand("ROLLBACK", c).ExecuteNonQuery();
                }
                // After the rollback the same info is written, returning 0, and LastResult shows
                // result and message as "1 ok".
                Assert.Equal(0, new DatabaseBroker().osveziLastInfo(info));
                Assert.Equal("1 ok", db.LastResult(2));
            }
        }

        [Fact]
        public void TheQueueWritesOnceTheDatabaseCanBeOpened()
        {
            using (var db = new TestDb())
            {
                var info = result(db);
                string staging = Path.Combine(db.Folder, "staging"), later = Path.Combine(db.Folder, "later");
                Directory.CreateDirectory(staging);
                File.Copy(db.File, Path.Combine(staging, "ruter.db"));
                // The queue's connection names a folder that does not exist yet, so its first
                // writes cannot open the database.
                var queue = new DBQueue(new SQLiteConnection("Data Source=" + Path.Combine(later, "ruter.db")));
                queue.Enqueue(info);
                // Half a second lets the queue try before the file appears at that path.
                Thread.Sleep(500);
                // Moving the folder makes the copied database appear all at once at the queue's
                // path.
                Directory.Move(staging, later);
                // Rereads with a fresh connection for up to 10 seconds until the queued message is
                // there.
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    using (var c = new SQLiteConnection("Data Source=" + Path.Combine(later, "ruter.db")))
                    {
                        c.Open();
                        return "ok".Equals(new SQLiteCommand("SELECT poruka FROM last_info", c).ExecuteScalar());
                    }
                }, 10000));
                queue.Dispose();
            }
        }
    }
}
