/*
 * Periodically reads a router's signal strength and queues a pass or fail LastInfo on
 * Program.dbQueue. GetSignalStrength opens a Communication to the router and sends the username
 * and password. It parses the reply as a decimal and reports 0 on success or -1 on any failure,
 * closing the socket either way. signalThread reads the group id and previous state once, then
 * loops until Program.AllStop, comparing each reading with MinimumStrength. PrethodnoStanje
 * carries the last queued result into the next record's RanijeStanje.
 */
using LorvoRio.DBBR;
using LorvoRio.DO;
using System;
using System.Text;

namespace LorvoRio.Signal
{
    class SignalWrapper
    {
        private DatabaseBroker dbbr;

        internal DatabaseBroker Dbbr
        {
            get { return dbbr; }
            set { dbbr = value; }
        }

        internal SignalObjekat SignalObjekat { get; set; }
        internal Ruter RuterObjekat { get; set; }
        /// <summary>
        /// The result last queued by signalThread; DBQueue compares it with the new result to
        /// detect state changes.
        /// </summary>
        public Nullable<int> PrethodnoStanje { get; set; }

        public SignalWrapper(Ruter ruter,SignalObjekat signal)
        {
            RuterObjekat = ruter;
            this.SignalObjekat = signal;
            this.dbbr = new DatabaseBroker();
        }
        
        /// <summary>
        /// Returns 0 with the parsed reading, or -1 on a parse or communication failure; on failure
        /// signalStrength is 0.
        /// </summary>
        public int GetSignalStrength(out decimal signalStrength)
        {
            Communication comm = null;
            try
            {
                comm = new Communication(RuterObjekat.IpAdresa);
                comm.Timeout = this.SignalObjekat.Timeout;
                // Username then password, each ended by a carriage return; the reply itself must
                // be the number.
                String cmd = String.Format("{0}\r{1}\r", RuterObjekat.Username, RuterObjekat.Password);
                var result = comm.sendCommand(Encoding.ASCII.GetBytes(cmd), 4, 8, false);

                string output = Encoding.ASCII.GetString(result);
                // TryParse uses the current culture, e.g. "-72" gives -72 and returns 0, while
                // "signal -72" returns -1.
                if (decimal.TryParse(output, out signalStrength))
                {
                    return 0;
                }
                return -1;
            }
            catch (Exception ex)
            {
                TextFile.debugWrite("Signal error: " + ex.Message);
                signalStrength = 0;
                return -1;
            }
            finally
            {
                // The socket is closed on every path, including after exceptions.
                if (comm != null)
                    comm.closeSocket();
            }
        }

        public void signalThread()
        {
            try
            {

                // Both lookups run once, before the loop.
                int idGrupe = dbbr.dajIdGrupeZaAkciju(this.SignalObjekat.IdAkcije, SignalObjekat.IdTipaAkcije, this.SignalObjekat.IdRutera);
                this.PrethodnoStanje = dbbr.GetPrethodnoStanje(SignalObjekat.IdRutera, this.SignalObjekat.IdTipaAkcije, this.SignalObjekat.IdAkcije);

                while (!Program.AllStop)
                {

                    try
                    {

                        decimal signalStrength;

                        if (GetSignalStrength(out signalStrength) == 0)
                        {
                            LastInfo info = new LastInfo();
                            info.IdGrupe = idGrupe;
                            info.IdRutera = SignalObjekat.IdRutera;
                            info.IdTipaAkcije = SignalObjekat.IdTipaAkcije;
                            info.IdAkcije = SignalObjekat.IdAkcije;
                            info.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            info.RanijeStanje = this.PrethodnoStanje.Value;
                            // Only readings strictly below the minimum fail: with MinimumStrength
                            // -85, -85 passes and -86 fails.
                            if (signalStrength < this.SignalObjekat.MinimumStrength)
                            {
                                info.RezultatTesta = (int)State.failed;
                                info.Poruka = String.Format("Ip Address: {0}, signal strength is below the threshold : {1} dBm", RuterObjekat.IpAdresa, signalStrength);
                            }
                            else
                            {
                                info.RezultatTesta = (int)State.Success;
                                info.Poruka = String.Format("Ip Address: {0}, signal strength: {1} dBm", RuterObjekat.IpAdresa, signalStrength);
                            }

                            try
                            {
                                Program.dbQueue.Enqueue(info);
                                // PrethodnoStanje advances only after the record is queued.
                                this.PrethodnoStanje = info.RezultatTesta;
                            }
                            catch (Exception ex)
                            {
                                TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", info.IdRutera, info.IdTipaAkcije, info.IdAkcije));
                            }
                        }
                        else
                        {
                            // Each unsuccessful read is recorded as failed right away; there is no
                            // retry count here.
                            LastInfo info = new LastInfo();
                            info.IdGrupe = idGrupe;
                            info.IdRutera = SignalObjekat.IdRutera;
                            info.IdTipaAkcije = SignalObjekat.IdTipaAkcije;
                            info.IdAkcije = SignalObjekat.IdAkcije;
                            info.RezultatTesta = (int)State.failed;
                            info.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            info.Poruka = "Signal strength check failed for: " + RuterObjekat.IpAdresa;
                            info.RanijeStanje = this.PrethodnoStanje.Value;
                            try
                            {
                                Program.dbQueue.Enqueue(info);
                                this.PrethodnoStanje = info.RezultatTesta;
                            }
                            catch (Exception ex)
                            {
                                TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", info.IdRutera, info.IdTipaAkcije, info.IdAkcije));
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        TextFile.debugWrite("Signal error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                    finally
                    {
                        // Sleeping in finally keeps the polling period even after an error.
                        System.Threading.Thread.Sleep(this.SignalObjekat.PeriodProvere);
                    }
                }

            }
            catch (Exception ex)
            {
                TextFile.debugWrite("Signal error: " + ex.Message + "\n" + ex.StackTrace);

            }
        }
       
    }
}
