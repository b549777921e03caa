using System;
using System.Data.SQLite;
using System.IO;

// Tests share process-wide state (|DataDirectory|, the log folder, the service), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh database made from the shipped schema.sql in a folder of its own, which is made the
    /// |DataDirectory| that both programs' connection strings name.
    /// </summary>
    public class TestDb : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lorvo-" + Guid.NewGuid().ToString("N"));
        public string File => Path.Combine(Folder, "ruter.db");
        public string ConnectionString => "Data Source=" + File;

        public TestDb()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            LorvoRio.TextFile.logFolder = Folder;
            Exec(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
        }

        public int Exec(string sql, params object[] values)
        {
            using (var c = new SQLiteConnection(ConnectionString))
            {
                c.Open();
                var cmd = new SQLiteCommand(sql, c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql, params object[] values)
        {
            using (var c = new SQLiteConnection(ConnectionString))
            {
                c.Open();
                var cmd = new SQLiteCommand(sql, c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public long Count(string sql, params object[] values) => Convert.ToInt64(Scalar(sql, values));

        /// <summary>Adds a unit in group 1 and returns its id.</summary>
        public long AddRouter(string ip = "127.0.0.1", string user = "admin", string password = "admin")
        {
            Exec("INSERT INTO ruter (ipAdresa, username, password, naziv_rutera, idGrupe) VALUES (@p0, @p1, @p2, 'unit', 1)", ip, user, password);
            return (long)Scalar("SELECT max(idRutera) FROM ruter");
        }

        /// <summary>Links a check to group 1 and its unit, as the program does.</summary>
        public void Link(long idRutera, int idTipaAkcije, long idAkcije)
        {
            Exec("INSERT INTO grupa_monitoring_ruter VALUES (1, @p0, @p1, @p2)", idRutera, idTipaAkcije, idAkcije);
        }

        /// <summary>The check's last_info result and message, as "1 Reply from ...".</summary>
        public string LastResult(long idAkcije) => Scalar("SELECT rezultatTesta FROM last_info WHERE idAkcije = @p0", idAkcije) + " " + Scalar("SELECT poruka FROM last_info WHERE idAkcije = @p0", idAkcije);

        /// <summary>Polls until the query gives a non-zero count or the time runs out.</summary>
        public bool WaitFor(string sql, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (Count(sql) > 0) return true;
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
