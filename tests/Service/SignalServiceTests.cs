using Xunit;

namespace Tests.Service
{
    /// <summary>The router is the stand-in stubs/router.py on 127.0.3.1:7878, signal level -60 dBm.</summary>
    [Collection("service")]
    public class SignalServiceTests
    {
        /// <summary>
        /// Runs router.py with the credentials the tests store, except in WrongCredentialsFail.
        /// </summary>
        private static StandIn.Running router() =>
            StandIn.Start("python3", "-u " + System.IO.Path.Combine(StandIn.Stubs, "router.py") + " --bind 127.0.3.1 --user admin --password secret --signal -60", "7878");

        private static long addSignal(TestDb db, long r, int minimum)
        {
            // Uses timeout 2000 and period 100; the id returned is the newest signal row, the one
            // just inserted.
            db.Exec("INSERT INTO signal (idRutera, timeout, minimum, periodProvere) VALUES (@p0, 2000, @p1, 100)", r, minimum);
            long id = db.Count("SELECT max(idAkcije) FROM signal");
            db.Link(r, 4, id);
            return id;
        }

        [Fact]
        public void LevelAtOrAboveTheMinimumPasses_BelowFails()
        {
            using (var db = new TestDb())
            using (router())
            {
                long r = db.AddRouter("127.0.3.1", "admin", "secret");
                // With the level at -60, a minimum of -60 passes because equal counts. A minimum
                // of -50 fails because -60 is below it.
                long ok = addSignal(db, r, -60), low = addSignal(db, r, -50);
                var svc = ServiceRunner.Start();
                Assert.True(db.WaitFor("SELECT count(*) = 2 FROM stats WHERE total >= 2"));
                ServiceRunner.Stop(svc);
                Assert.Equal("1 Ip Address: 127.0.3.1, signal strength: -60 dBm", db.LastResult(ok));
                Assert.Equal("0 Ip Address: 127.0.3.1, signal strength is below the threshold : -60 dBm", db.LastResult(low));
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 1 AND idAkcije = @p0", ok));
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 0 AND idAkcije = @p0", low));
            }
        }

        [Fact]
        public void ResultsComeOncePerPeriod()
        {
            using (var db = new TestDb())
            using (router())
            {
                addSignal(db, db.AddRouter("127.0.3.1", "admin", "secret"), -100);
                // The period is raised to 1500 before the service starts.
                db.Exec("UPDATE signal SET periodProvere = 1500");
                var svc = ServiceRunner.Start();
                Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 1"));
                // After the first counted run, 3800 ms covers runs at about 1500 and 3000, so
                // total should be 3; the range also accepts 4.
                System.Threading.Thread.Sleep(3800);
                long total = db.Count("SELECT total FROM stats");
                ServiceRunner.Stop(svc);
                Assert.InRange(total, 3, 4);
            }
        }

        [Fact]
        public void WrongCredentialsFail()
        {
            using (var db = new TestDb())
            using (router())
            {
                // The stored password wrong differs from the router's secret.
                long id = addSignal(db, db.AddRouter("127.0.3.1", "admin", "wrong"), -100);
                var svc = ServiceRunner.Start();
                Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 1"));
                ServiceRunner.Stop(svc);
                Assert.Equal("0 Signal strength check failed for: 127.0.3.1", db.LastResult(id));
            }
        }
    }
}
