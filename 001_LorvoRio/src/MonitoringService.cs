using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.ServiceProcess;
using System.Threading;
using LorvoRio.ARP;
using LorvoRio.DBBR;
using LorvoRio.DO;
using LorvoRio.Konfiguracija;
using LorvoRio.PING;
using LorvoRio.SNMP;
using LorvoRio.Signal;

namespace LorvoRio
{
    /// <summary>
    /// The service: on start it marks every check as started and runs one background thread per
    /// enabled check; on stop it ends the loops and marks every check as stopped.
    /// </summary>
    public class MonitoringService : ServiceBase
    {
        public static string connectionString;

        public MonitoringService()
        {
            ServiceName = "MonitoringService";
        }

        protected override void OnStart(string[] args)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(MonitoringService).Assembly.Location);
            connectionString = ((DatabaseSection)config.GetSection("DatabaseSection")).connectionString;
            string path = ((LogFolderSection)config.GetSection("LogFolderSection")).path;
            if (!string.IsNullOrEmpty(path))
            {
                TextFile.createDir(path);
                TextFile.logFolder = path;
            }
            TextFile.debugWrite("Monitoring started");
            Program.AllStop = false;
            DatabaseBroker dbbr = new DatabaseBroker();
            // Every wrapper reads its previous state, so the start rows go in before any thread runs.
            dbbr.insertMonitoringState(MonitoringState.StartMonitoring);
            Program.dbQueue = new DBQueue(new SQLiteConnection(connectionString));

            foreach (PingObject p in checks(dbbr, new PingObject()))
                start(new PingWrapper(ruter(dbbr, p.IdRutera), p).pingThread);
            foreach (Arp a in checks(dbbr, new Arp()))
                start(new ArpWrapper(ruter(dbbr, a.IdRutera), a).arpThread);
            foreach (Snmp s in checks(dbbr, new Snmp()))
                start(new SnmpWrapper("get", ruter(dbbr, s.IdRutera), s).snmpThread);
            foreach (SignalObjekat s in checks(dbbr, new SignalObjekat()))
                start(new SignalWrapper(ruter(dbbr, s.IdRutera), s).signalThread);
        }

        protected override void OnStop()
        {
            Program.AllStop = true;
            new DatabaseBroker().insertMonitoringState(MonitoringState.StopMonitoring);
            TextFile.debugWrite("Monitoring stopped");
        }

        /// <summary>
        /// The broker answers null on a database error; then that kind runs no check.
        /// </summary>
        private static List<OpstiObjekat> checks(DatabaseBroker dbbr, OpstiObjekat kind)
        {
            return dbbr.dajSveAkcijeOdredjenogTipa(kind) ?? new List<OpstiObjekat>();
        }

        private static Ruter ruter(DatabaseBroker dbbr, int idRutera)
        {
            return (Ruter)dbbr.nadjiPoID(new Ruter { IdRutera = idRutera });
        }

        private static void start(ThreadStart loop)
        {
            new Thread(loop) { IsBackground = true }.Start();
        }
    }
}
