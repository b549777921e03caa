using System.IO;
using Xunit;

namespace Tests.Service
{
    /// <summary>The router's agent is Debian's snmpd on 127.0.3.1:161 with a config of the test's own.</summary>
    [Collection("service")]
    public class SnmpServiceTests
    {
        /// <summary>
        /// Services and LastChange get fixed values from the override lines in agent, so equal
        /// checks can compare exact numbers; Uptime and Descr are read as the agent reports them,
        /// Descr from the sysdescr line.
        /// </summary>
        const string Uptime = "1.3.6.1.2.1.1.3.0", Descr = "1.3.6.1.2.1.1.1.0", Services = "1.3.6.1.2.1.1.7.0", LastChange = "1.3.6.1.2.1.1.8.0";

        /// <summary>
        /// Writes snmpd.conf into the test's folder and starts snmpd on it; the community lorvo3
        /// matches the commString that addSnmp stores, and persistentDir keeps the agent's files
        /// inside the folder that TestDb deletes.
        /// </summary>
        private static StandIn.Running agent(TestDb db)
        {
            string conf = Path.Combine(db.Folder, "snmpd.conf");
            File.WriteAllText(conf, "agentaddress udp:127.0.3.1:161\nrocommunity lorvo3\nsysdescr Lorvo test agent\n" +
                "override " + Services + " integer 100000\noverride " + LastChange + " timeticks 3000000000\npersistentDir " + db.Folder + "\n");
            // -f keeps snmpd in the foreground so Kill ends the agent itself, -Lo logs to standard
            // output where StandIn looks for the mark, -C skips other config files and -m "" loads
            // no MIBs.
            return StandIn.Start("snmpd", "-f -Lo -C -m \"\" -c " + conf, "NET-SNMP version");
        }

        /// <summary>
        /// Inserts one SNMP check for router r with a timeout of 300 per attempt, a period of 100
        /// and port 161, links it to the router and returns its id; max(idAkcije) is its id because
        /// tests run one at a time, each with its own database.
        /// </summary>
        private static long addSnmp(TestDb db, long r, string type, string oid, string condition, long value = 0, string text = "", int tries = 3)
        {
            db.Exec("INSERT INTO snmp (idRutera, commString, ojd, tipRezultata, timeout, brojPokusaja, uslovZaProlaz, vrednostZaProlaz, periodProvere, port, poredjenje) " +
                "VALUES (@p0, 'lorvo3', @p1, @p2, 300, @p3, @p4, @p5, 100, 161, @p6)", r, oid, type, tries, condition, value, text);
            long id = db.Count("SELECT max(idAkcije) FROM snmp");
            db.Link(r, 3, id);
            return id;
        }

        [Fact]
        public void NumberAndStringChecksPass()
        {
            using (var db = new TestDb())
            using (var snmpd = agent(db))
            {
                long r = db.AddRouter("127.0.3.1");
                // Uptime is more than the default value 0, and "Lorvo" is in the agent's
                // description, so both checks should pass.
                long n = addSnmp(db, r, "Number", Uptime, "more"), s = addSnmp(db, r, "String", Descr, "contain", text: "Lorvo");
                var svc = ServiceRunner.Start();
                // total >= 2 means each check has been counted at least twice before the results
                // are read.
                Assert.True(db.WaitFor("SELECT count(*) FROM stats WHERE total >= 2 AND idAkcije = " + s) && db.WaitFor("SELECT count(*) FROM stats WHERE total >= 2 AND idAkcije = " + n));
                ServiceRunner.Stop(svc);
                Assert.StartsWith("1 Datatype: 67, Length: ", db.LastResult(n));
                // Length 16 is the character count of "Lorvo test agent".
                Assert.Equal("1 Datatype: 4, Length: 16, Value: Lorvo test agent", db.LastResult(s));
                // Every stats row has total equal to success_count, so no run of either check
                // failed.
                Assert.Equal(2, db.Count("SELECT count(*) FROM stats WHERE total = success_count"));
                // One pass row per check in state_changed, two in all.
                Assert.Equal(2, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 1"));
            }
        }

        [Fact]
        public void ConditionsDecideAndOtherTypeIsWrong()
        {
            using (var db = new TestDb())
            using (var snmpd = agent(db))
            {
                long r = db.AddRouter("127.0.3.1");
                // Each entry pairs a check with the result it must get, 1 for pass and 0 for fail;
                // for example Services is 100000, so equal 100000 gives 1 and not equal gives 0.
                var checks = new[] {
                    new { id = addSnmp(db, r, "Number", Uptime, "less", 0), ok = 0 },
                    new { id = addSnmp(db, r, "Number", Services, "equal", 100000), ok = 1 },
                    new { id = addSnmp(db, r, "Number", Services, "not equal", 100000), ok = 0 },
                    new { id = addSnmp(db, r, "Number", LastChange, "equal", 3000000000), ok = 1 },   // five bytes, over Int32
                    new { id = addSnmp(db, r, "String", Descr, "does not contain", 0, "Lorvo"), ok = 0 },
                    new { id = addSnmp(db, r, "String", Descr, "equal", 0, "Lorvo test agent"), ok = 1 },
                    new { id = addSnmp(db, r, "String", Descr, "not equal", 0, "Lorvo test agent"), ok = 0 } };
                // Each asks for the type its OID does not return: a Number check on the
                // description string and a String check on the uptime.
                long wrongNumber = addSnmp(db, r, "Number", Descr, "more"), wrongString = addSnmp(db, r, "String", Uptime, "contain");
                var svc = ServiceRunner.Start();
                // The query yields 1 only once all nine checks, the seven above and these two,
                // have at least one stats row.
                Assert.True(db.WaitFor("SELECT count(*) = 9 FROM stats WHERE total >= 1"));
                ServiceRunner.Stop(svc);
                foreach (var c in checks) Assert.StartsWith(c.ok + " Datatype: ", db.LastResult(c.id));
                Assert.Equal("0 Datatype: 4, Length: 16, Value: Lorvo test agent. Wrong result type.", db.LastResult(wrongNumber));
                // Uptime keeps changing, so its length and value are matched by pattern and not
                // compared exactly.
                Assert.Matches(@"^0 Datatype: 67, Length: \d, Value: \d+\. Wrong result type\.$", db.LastResult(wrongString));
            }
        }

        [Fact]
        public void CheckWithNoStoredStateRecordsItsFirstResultAsAChange()
        {
            using (var db = new TestDb())
            using (var snmpd = agent(db))
            {
                long id = addSnmp(db, db.AddRouter("127.0.3.1"), "Number", Uptime, "more");
                // The start rows are kept out, so the check finds no earlier state.
                db.Exec("CREATE TRIGGER nostart BEFORE INSERT ON state_changed WHEN NEW.rezultatTesta = -2 BEGIN SELECT RAISE(IGNORE); END");
                var svc = ServiceRunner.Start();
                // Even with no start row, the first pass has to be written to state_changed.
                Assert.True(db.WaitFor("SELECT count(*) FROM state_changed WHERE rezultatTesta = 1"));
                ServiceRunner.Stop(svc);
                Assert.StartsWith("1 Datatype: 67, Length: ", db.LastResult(id));
            }
        }

        [Fact]
        public void StoppedAgentFailsAfterTheGivenAttempts()
        {
            using (var db = new TestDb())
            using (var snmpd = agent(db))
            {
                long r = db.AddRouter("127.0.3.1");
                long id = addSnmp(db, r, "Number", Uptime, "more", tries: 3);
                var svc = ServiceRunner.Start();
                // Waits for a first pass so that the later failure is a change from a known state.
                Assert.True(db.WaitFor("SELECT count(*) FROM last_info WHERE rezultatTesta = 1"));
                // Kills the agent; from here on the service's requests go unanswered.
                snmpd.Dispose();
                var stopped = System.DateTime.Now;
                Assert.True(db.WaitFor("SELECT count(*) FROM last_info WHERE rezultatTesta = 0"));
                // Three unanswered attempts of 300 ms each come before the failure row.
                Assert.True((System.DateTime.Now - stopped).TotalMilliseconds >= 900);
                ServiceRunner.Stop(svc);
                Assert.Equal("0 No response from 127.0.3.1", db.LastResult(id));
                // The switch to fail is stored once in state_changed.
                Assert.Equal(1, db.Count("SELECT count(*) FROM state_changed WHERE rezultatTesta = 0"));
            }
        }
    }
}
