/*
 * Reads and writes the monitoring database through SQLite; each method opens its own connection
 * from MonitoringService.connectionString and closes it on the way out. Generic reads use an
 * OpstiObjekat as a prototype: it names the table and columns, each reader row is copied by column
 * name into a detached DataRow, and popuniObjekat builds a new object from it. osveziLastInfo
 * records one check result in last_info and stats and appends a state_changed row on a change,
 * which GetPrethodnoStanje reads back as the previous state. Failures are logged through
 * TextFile.debugWrite and returned as null or -1, or only logged in void methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using LorvoRio.ARP;
using LorvoRio.DO;
using LorvoRio.PING;
using LorvoRio.SNMP;
using LorvoRio.Signal;

namespace LorvoRio.DBBR
{
    public class DatabaseBroker
    {
        /// <summary>
        /// Returns one new object per enabled row of the prototype's table that has a matching link
        /// in GRUPA_MONITORING_RUTER, carrying that link's idGrupe. An action linked to two groups
        /// comes back twice, once per group. An empty list means no match; null means the query or
        /// the mapping failed.
        /// </summary>
        public List<OpstiObjekat> dajSveAkcijeOdredjenogTipa(OpstiObjekat akcija) {
            
            //citanje podataka iz baze i instanciranje odgovarajućih akcija
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            conn.Open();

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(conn);
                // Matching on both idAkcije and idTipaAkcije keeps an action of another type with
                // the same id out of the join. For a PingObject this reads from ping AS A, and
                // idGrupe is the only column taken from the link table.
                cmd.CommandText = string.Format("SELECT A.*, idGrupe FROM {0} AS A, GRUPA_MONITORING_RUTER WHERE enabled='1' AND GRUPA_MONITORING_RUTER.idAkcije=A.idAkcije  and grupa_monitoring_ruter.idtipaakcije=a.idtipaakcije", akcija.vratiNazivTabele());
                SQLiteDataReader sr = cmd.ExecuteReader();
               
                //formiranje tabele koja će se koristiti za instanciranje i popunjavanje collections objekata odgovarajućeg tipa
                DataTable tabela = new DataTable();
                // The table only supplies a schema: NewRow below creates rows with these column
                // names, but no row is ever added to the table.
                foreach (string kolona in akcija.vratiNaziveKolona())
                {
                    DataColumn k = new DataColumn(kolona);
                    tabela.Columns.Add(k);
                }

                List<OpstiObjekat> lista = new List<OpstiObjekat>();
                //insertovanje svakog selektovanog podatka u tabelu
                while (sr.Read())
                {
                    // Values are placed by position, so this order must match the columns added
                    // above; both come from vratiNaziveKolona. A name missing from the query
                    // result throws, and the catch turns the whole result into null.
                    object[] dataRed = new object[akcija.vratiNaziveKolona().Length];
                    int indeks = 0;
                    foreach (string kolona in akcija.vratiNaziveKolona())
                    {
                        dataRed[indeks] = sr[kolona];
                        indeks++;
                    }
                    //upisivanje reda u tabelu
                    DataRow red = tabela.NewRow();
                    red.ItemArray = dataRed;
                    
                    //dodavanje u listu akcija koje su aktivne
                    lista.Add(akcija.popuniObjekat(red));
                }
                
                return lista;
            }
            catch (Exception ex) {

                TextFile.debugWrite("Database error: " + ex.Message);
                // Callers must tell this null apart from an empty list.
                return null;
            }
            finally {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns every row of the prototype's table for one router, built through popuniObjekat,
        /// with no enabled filter and no group join; null on failure.
        /// </summary>
        public List<OpstiObjekat> dajTabeluAkcija(OpstiObjekat akcija, OpstiObjekat ruter)
        {
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            conn.Open();

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandText = "SELECT * FROM " + akcija.vratiNazivTabele() + " WHERE idRutera= " + ruter.vratiID();
                SQLiteDataReader sr = cmd.ExecuteReader();

                //formiranje tabele koja će se koristiti za instanciranje i popunjavanje collections objekata odgovarajućeg tipa
                DataTable tabela = new DataTable();
                foreach (string kolona in akcija.vratiNaziveKolona())
                {
                    DataColumn k = new DataColumn(kolona);
                    tabela.Columns.Add(k);
                }

                List<OpstiObjekat> lista = new List<OpstiObjekat>();
                //insertovanje svakog selektovanog podatka u tabelu
                while (sr.Read())
                {
                    object[] dataRed = new object[akcija.vratiNaziveKolona().Length];
                    int indeks = 0;
                    foreach (string kolona in akcija.vratiNaziveKolona())
                    {
                        dataRed[indeks] = sr[kolona];
                        indeks++;
                    }
                    //upisivanje reda u tabelu
                    DataRow red = tabela.NewRow();
                    red.ItemArray = dataRed;

                    //dodavanje u listu akcija
                    lista.Add(akcija.popuniObjekat(red));
                }

                return lista;
            }
            catch (Exception ex)
            {

                TextFile.debugWrite("Database error: " + ex.Message);
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row, so with several matching links
        /// the first one returned is used. -1 means either no link or a failure.
        /// </summary>
        public int dajIdGrupeZaAkciju(int idAkcije, int idTipaAkcije, int idRutera) {

            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            conn.Open();

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandText = "SELECT idGrupe FROM grupa_monitoring_ruter WHERE idAkcije =" + idAkcije + " AND idTipaAkcije=" + idTipaAkcije + " AND idRutera=" + idRutera;
                object ob = cmd.ExecuteScalar();

                if (ob != null)
                {
                    return Convert.ToInt32(ob.ToString());
                }
                else {
                    return -1;
                }
                
            }
            catch (Exception ex)
            {

                TextFile.debugWrite("Database error: " + ex.Message);
                return -1;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts one row from the object's column list and matching quoted value list inside a
        /// transaction; returns 0 after commit, or -1 after logging and rolling back.
        /// </summary>
        public int upisiPodatke(OpstiObjekat oo)
        {
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            conn.Open();
            SQLiteTransaction transaction = conn.BeginTransaction();
            
            //transakcija sa rollback opcijom
            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.Transaction = transaction;
            cmd.CommandText = "INSERT INTO " + oo.vratiNazivTabele() + " (" + oo.vratiUslovZaUpis() + ") VALUES ("+ oo.vratiVrednostiZaUpis() + ")";

            try
            {
                cmd.ExecuteNonQuery();
                transaction.Commit();
                return 0;
            }

            catch (Exception ex)
            {
                TextFile.debugWrite("Database error: " + ex.Message);
                transaction.Rollback();
                return -1;
            }
            finally {
                conn.Close();
            }
        }

        /// <summary>
        /// Writes a NoMonitoring row into state_changed for each check, with the current local time
        /// and a fixed message. There is no transaction: rows written before a failure stay, and
        /// the loop stops at the first failing insert. An object that Check does not recognise is
        /// written with all ids 0.
        /// </summary>
        public void insertNoMonitoringState(List<OpstiObjekat> checks)
        {
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            try
            {

                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandType = CommandType.Text;

                DO.Check check = null;

                foreach (OpstiObjekat oo in checks)
                {
                    check = new DO.Check(oo);
                    // The yyyy-MM-dd HH:mm:ss text has the same shape as SQLite's datetime()
                    // output used in insertMonitoringState, so ordering by timestamp text in
                    // GetPrethodnoStanje stays chronological across both writers.
                    cmd.CommandText = string.Format("INSERT INTO state_changed  (idGrupe,idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka) VALUES ({0}, {1}, {2}, {3}, {4}, '{5}', '{6}')", check.GroupId, check.RouterId, check.ActionTypeId, check.ActionId, (int)State.NoMonitoring, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "Monitoring stoped.");
                    cmd.ExecuteNonQuery();
                }
               
            }

            catch (Exception ex)
            {
                TextFile.debugWrite("Database error: " + ex.Message);
            }
            finally {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Records one check result. Inside one transaction it reads the check's stats and
        /// last_info id, then, unless Program.AllStop is set, updates last_info and stats and
        /// inserts a state_changed row if the result differs from RanijeStanje. Returns 0 after
        /// commit, including when AllStop skipped all writes, and -1 when there is no last_info row
        /// or any step fails.
        /// </summary>
        public int osveziLastInfo(LastInfo lastInfo)
        {
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);

            // Paired with the disconnected message in the finally below; both tag the thread as
            // actionType-actionId.
            TextFile.debugWrite(string.Format(@"Thread {2}-{0} connected at {1}", lastInfo.IdAkcije, DateTime.Now.ToString("HH:mm:ss.ffff"), lastInfo.IdTipaAkcije));

            conn.Open();

            SQLiteTransaction transaction = null;

            //transakcija sa rollback opcijom
            SQLiteCommand cmdLastInfoSelect = new SQLiteCommand(conn);
            cmdLastInfoSelect.CommandText = "SELECT idLastInfo FROM last_info WHERE idRutera = " + lastInfo.IdRutera + " AND idAkcije = " + lastInfo.IdAkcije + " AND idTipaAkcije = " + lastInfo.IdTipaAkcije;

            SQLiteCommand cmdStatsSelect = new SQLiteCommand(conn);
            cmdStatsSelect.CommandText = "SELECT total, success_count FROM stats WHERE idRutera = " + lastInfo.IdRutera + " AND idAkcije = " + lastInfo.IdAkcije + " AND idTipaAkcije = " + lastInfo.IdTipaAkcije;
            // Defaults for a check with no stats row yet; total already counts this result. With
            // no stats row the UPDATE below matches nothing, so no stats row is created here.
            int total = 1;
            int successCount = 0;
            object lastInfoExist;
            try
            {
                // The transaction starts before the reads, so these reads and the writes below
                // share one transaction on this connection.
                transaction = conn.BeginTransaction();
                SQLiteDataReader sr = cmdStatsSelect.ExecuteReader();
                if (sr.Read())
                {
                    total = Convert.ToInt32(sr["total"].ToString()) + 1;
                    successCount = Convert.ToInt32(sr["success_count"].ToString());
                }
                // The reader is closed before the next command runs on the same connection.
                sr.Close();
                lastInfoExist = cmdLastInfoSelect.ExecuteScalar();
            }
            catch (Exception ex)
            {
                // Closing the connection also rolls back its open transaction.
                TextFile.debugWrite("Database error: " + ex.Message);
                conn.Close();
                return -1;
            }

            // Without a last_info row nothing is written: execution falls through to the Close and
            // -1 at the end.
            if (lastInfoExist != null)
            {
                SQLiteCommand cmdLastInfoUpdate = new SQLiteCommand(conn);
                // Timestamp and message go in as parameters, while the numeric ids and result are
                // placed into the SQL text.
                cmdLastInfoUpdate.CommandText = "UPDATE last_info SET rezultatTesta = " + lastInfo.RezultatTesta +
                                                ", timestamp = @timestamp, poruka=@poruka" +
                                                " WHERE idLastInfo=" + lastInfoExist;
                cmdLastInfoUpdate.Parameters.AddWithValue("@timestamp", lastInfo.Timestamp);
                cmdLastInfoUpdate.Parameters.AddWithValue("@poruka", lastInfo.Poruka);
                SQLiteCommand cmdStatsUpdate = new SQLiteCommand(conn);
                // Example: stats holding total 10 and success_count 7 with a Success result become
                // total 11, success_count 8; any other result gives 11 and 7.
                cmdStatsUpdate.CommandText = "UPDATE stats SET total = " + total + ", success_count = " + (lastInfo.RezultatTesta == (int)State.Success ? successCount + 1 : successCount) +
                                                " WHERE idRutera = " + lastInfo.IdRutera + " AND idAkcije = " + lastInfo.IdAkcije + " AND idTipaAkcije = " + lastInfo.IdTipaAkcije;

                SQLiteCommand cmdInsert = null;

                try
                {  //samo ako nije stop program
                    // When AllStop is set no write runs, yet the empty transaction is still
                    // committed and 0 returned.
                    if (!Program.AllStop)
                    {

                        //update poslednje provere
                        cmdLastInfoUpdate.ExecuteNonQuery();

                        //update statistike

                        cmdStatsUpdate.ExecuteNonQuery();

                        //provera promene stanja
                        if (lastInfo.RezultatTesta != lastInfo.RanijeStanje)
                        {
                            // A state_changed row is added only on a change from RanijeStanje, so
                            // repeated equal results leave one row.
                            cmdInsert = new SQLiteCommand(conn);
                            cmdInsert.CommandText = "insert into state_changed  (idGrupe,idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka) values ({0}, {1}, {2}, {3}, {4}, @timestamp, @poruka)";
                            // string.Format fills only {0} to {4}; @timestamp and @poruka have no
                            // braces and stay for the parameters added next.
                            cmdInsert.CommandText = string.Format(cmdInsert.CommandText, lastInfo.IdGrupe, lastInfo.IdRutera,
                                                                  lastInfo.IdTipaAkcije, lastInfo.IdAkcije,
                                                                  lastInfo.RezultatTesta);
                            cmdInsert.Parameters.AddWithValue("@timestamp", lastInfo.Timestamp);
                            cmdInsert.Parameters.AddWithValue("@poruka", lastInfo.Poruka);
                            TextFile.debugWrite(cmdInsert.CommandText);
                            cmdInsert.ExecuteNonQuery();
                        }
                        else
                        {
                            TextFile.debugWrite(lastInfo.RezultatTesta + " " + lastInfo.RanijeStanje);
                        }
                    }

                    //commit transakcije
                    transaction.Commit();

                    return 0;
                }

                catch (Exception ex)
                {
                    TextFile.debugWrite("Database error: " + ex.Message);
                    // Undoes every write from this call; the finally then closes the connection.
                    transaction.Rollback();
                    return -1;
                }
                finally
                {
                    conn.Close();
                    TextFile.debugWrite(string.Format(@"Thread {2}-{0} disconnected at {1}", lastInfo.IdAkcije, DateTime.Now.ToString("HH:mm:ss.ffff"), lastInfo.IdTipaAkcije));
                }
            }
            conn.Close();
            return -1;
        }

        /// <summary>
        /// Loads one object by id: the WHERE text is the search condition with vratiID() appended,
        /// e.g. enabled=1 and idAkcije=5 for a PingObject with IdAkcije 5. Only the first row is
        /// used; null when no row matches or on failure.
        /// </summary>
        public OpstiObjekat nadjiPoID(OpstiObjekat oo)
        {
            //citanje podataka iz baze i instanciranje odgovarajućih akcija
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            
            if (conn.State == ConnectionState.Closed) {
                conn.Open();
            }

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandText = "SELECT * FROM " + oo.vratiNazivTabele() + " WHERE " + oo.vratiUslovZaPretragu() + oo.vratiID();

                DataTable tabela = new DataTable();
                foreach (string kolona in oo.vratiNaziveKolona())
                {
                    DataColumn k = new DataColumn(kolona);
                    tabela.Columns.Add(k);
                }

                // The using has no braces and covers the whole if statement below, so the reader
                // is disposed when the first row returns.
                using (SQLiteDataReader sr = cmd.ExecuteReader())

                if (sr.HasRows)
                {
                    while (sr.Read())
                    {
                        object[] dataRed = new object[oo.vratiNaziveKolona().Length];
                        int indeks = 0;
                        foreach (string kolona in oo.vratiNaziveKolona())
                        {
                            dataRed[indeks] = sr[kolona];
                            indeks++;
                        }
                        //upisivanje reda u tabelu
                        DataRow red = tabela.NewRow();
                        red.ItemArray = dataRed;
                        return oo.popuniObjekat(red);
                        
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                // Unlike the other methods, this log also carries the stack trace.
                TextFile.debugWrite("Database error: " + ex.Message + "\n" + ex.StackTrace);
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Copies every last_info row into state_changed with the given state as the result,
        /// marking all checks in one statement. The timestamp comes from SQLite's local clock; an
        /// outer catch also covers the connection's construction.
        /// </summary>
        internal void insertMonitoringState(MonitoringState state)
        {
            try
            {
                SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
                try
                {
                    conn.Open();

                    SQLiteCommand cmd = new SQLiteCommand(conn);
                    cmd.CommandType = CommandType.Text;
                    // {0} is the enum name, used as the message, and {1} its integer value;
                    // MonitoringState.StartMonitoring writes the text StartMonitoring with that
                    // member's number.
                    cmd.CommandText =
                        string.Format(
                            @"INSERT INTO STATE_CHANGED (idGrupe,idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka) SELECT idGrupe,idRutera, idTipaAkcije, idAkcije, {1}, datetime('now','localtime'), '{0}' FROM LAST_INFO",
                            state.ToString(), (int)state);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
                catch (Exception ex)
                {
                    TextFile.debugWrite("Database error: " + ex.Message);
                }
                finally
                {
                    if (conn != null)
                        conn.Close();
                }
            }
            catch (Exception)
            {
                TextFile.debugWrite("puko");
            }
        }

        /// <summary>
        /// Returns the result from the newest state_changed row for the check. With no history, or
        /// when the query fails, the check counts as just started, so its first result is written
        /// as a change.
        /// </summary>
        internal int GetPrethodnoStanje(int ruterID, int tipAkcije, int akcijaID)
        {
            SQLiteConnection conn = new SQLiteConnection(MonitoringService.connectionString);
            try
            {
                conn.Open();

                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                  @"select rezultattesta from state_changed where idrutera = {0} and idTipaAkcije={1} and idAkcije={2} ORDER BY TIMESTAMP DESC limit 1", ruterID, tipAkcije, akcijaID);
                var obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there is no row, which maps to StartMonitoring; a
                // stored value is parsed back from its text.
                return (obj != null) ? int.Parse(obj.ToString()) : (int)MonitoringState.StartMonitoring;

            }
            catch (Exception ex)
            {
                TextFile.debugWrite("Database error: " + ex.Message);
                return (int)MonitoringState.StartMonitoring;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }
    }
}
