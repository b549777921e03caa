/*
 * Runs the service against an arp check and reads back what it wrote. runArp seeds a unit and one
 * check, starts the service until two runs are counted, then stops it. Each test then checks
 * last_info, stats and state_changed. The first test makes a permanent neighbour entry on a veth
 * pair it creates and deletes; the second uses an address given no entry.
 */
using Xunit;

namespace Tests.Service
{
    /// <summary>SendARP is the stand-in stubs/iphlpapi, which reads Linux's neighbour table.</summary>
    [Collection("service")]
    public class ArpServiceTests
    {
        /// <summary>
        /// The arp row is linked with type 2 and the newest idAkcije, which is the one just
        /// inserted.
        /// </summary>
        private static void runArp(TestDb db, string ip)
        {
            long r = db.AddRouter(ip);
            db.Exec("INSERT INTO arp (idRutera, periodProvere) VALUES (@p0, 200)", r);
            db.Link(r, 2, db.Count("SELECT max(idAkcije) FROM arp"));
            var svc = ServiceRunner.Start();
            Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 2"));
            ServiceRunner.Stop(svc);
        }

        [Fact]
        public void EntryOfTheNeighbourTableGivesTheMac()
        {
            // A veth pair of this test's own, with a permanent entry for a TEST-NET address.
            StandIn.Run("ip", "link add lorvo3a type veth peer name lorvo3b");
            try
            {
                Assert.Equal(0, StandIn.Run("ip", "neigh replace 198.51.100.33 lladdr 02:00:00:00:03:03 dev lorvo3a nud permanent"));
                using (var db = new TestDb())
                {
                    runArp(db, "198.51.100.33");
                    Assert.Equal(1L, db.Scalar("SELECT rezultatTesta FROM last_info"));
                    Assert.Equal("Ip Address: 198.51.100.33, MAC: 02:00:00:00:03:03", db.Scalar("SELECT poruka FROM last_info"));
                    // total equal to success_count means every counted run found the MAC.
                    Assert.Equal(1, db.Count("SELECT count(*) FROM stats WHERE total = success_count"));
                    Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 1"));
                }
            }
            finally { StandIn.Run("ip", "link del lorvo3a"); }
        }

        [Fact]
        public void AddressWithoutEntryFails()
        {
            using (var db = new TestDb())
            {
                // No entry exists for this address, so the lookup fails.
                runArp(db, "198.51.100.34");
                Assert.Equal(0L, db.Scalar("SELECT rezultatTesta FROM last_info"));
                Assert.Equal("Arp failed for: 198.51.100.34", db.Scalar("SELECT poruka FROM last_info"));
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 0"));
            }
        }
    }
}
