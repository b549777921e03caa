/*
 * Runs a repeating ping check against one router until Program.AllStop is set. pingThread first
 * looks up the group id and the previous state through DatabaseBroker. Each round then sends
 * BrojPaketa pings, turns every reply into a LastInfo row and puts it on the shared
 * Program.dbQueue instead of writing to the database directly. PrethodnoStanje carries the last
 * queued result into the next row's RanijeStanje, so each row records the state that came before
 * it. Errors inside a round are logged, and the loop then sleeps PeriodProvere milliseconds before
 * starting the next round.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using LorvoRio.DO;
using LorvoRio.DBBR;

namespace LorvoRio.PING
{
    class PingWrapper
    {
        /// <summary>
        /// Supplies the IP address to ping; its IdRutera also feeds the group lookup.
        /// </summary>
        Ruter ruterObject;
        /// <summary>
        /// Supplies the ids written into each row, plus the packet size and count, the timeout, the
        /// response-time limit and the period between rounds.
        /// </summary>
        PingObject pingObject;
        DatabaseBroker dbbr;

        internal Ruter RuterObject
        {
            get { return ruterObject; }
            set { ruterObject = value; }
        }

        internal PingObject PingObject
        {
            get { return pingObject; }
            set { pingObject = value; }
        }

        internal DatabaseBroker Dbbr
        {
            get { return dbbr; }
            set { dbbr = value; }
        }

        public PingWrapper(Ruter ruterObject, PingObject pingObject)
        {
            this.ruterObject = ruterObject;
            this.pingObject = pingObject;
            // Each wrapper gets its own broker, which pingThread uses only for the two lookups it
            // makes before the loop.
            this.dbbr = new DatabaseBroker();
        }

        //function to run thread for pings
        public void pingThread()
        {
            try
            {

                // The group id is read once. A later change in the database is not seen by this
                // loop.
                int idGrupe = dbbr.dajIdGrupeZaAkciju(PingObject.IdAkcije, PingObject.IdTipaAkcije, RuterObject.IdRutera);
                // Each row later reads PrethodnoStanje.Value. If this lookup returns null, every
                // round ends at its first reply with InvalidOperationException, which the round's
                // catch logs.
                PrethodnoStanje = dbbr.GetPrethodnoStanje(PingObject.IdRutera, PingObject.IdTipaAkcije, PingObject.IdAkcije);

                // AllStop is checked only once per round, so stopping can wait up to BrojPaketa
                // * Timeout + PeriodProvere milliseconds.
                while (!Program.AllStop)
                {
                    try
                    {
                        //current date and time
                        DateTime dt = DateTime.Now;
                        Console.WriteLine();
                        Console.WriteLine("Vreme: {0}", dt.ToString());
                        Console.WriteLine();

                        //options for ttl and fragmentation(dont fragment packets)
                        PingOptions options = new PingOptions(128, true);


                        // A new Ping is created for every round and disposed at the end of that
                        // round.
                        Ping ping = new Ping();
                        // Only the length matters: VelicinaPaketa sets the payload size, and the
                        // same buffer is reused for every packet in the round.
                        byte[] buffer = new byte[PingObject.VelicinaPaketa];

                        // Every packet gives its own queued row, so one round gives BrojPaketa
                        // rows. A value of 0 sends nothing but still sleeps.
                        for (int i = 0; i < PingObject.BrojPaketa; i++)
                        {
                            //ping ruters ip adress
                            PingReply reply = ping.Send(ruterObject.IpAdresa, PingObject.Timeout, buffer, options);

                            if (reply != null)
                            {
                                switch (reply.Status)
                                {
                                    case IPStatus.Success:
                                        {
                                            //description if the request to ip adress is succesfull
                                            if (reply.RoundtripTime <= PingObject.Uslov_responseTime)
                                            {
                                                Console.WriteLine("Uspesan ping");
                                                LastInfo li = new LastInfo();
                                                li.IdGrupe = idGrupe;
                                                li.IdRutera = PingObject.IdRutera;
                                                li.IdTipaAkcije = PingObject.IdTipaAkcije;
                                                li.IdAkcije = PingObject.IdAkcije;
                                                li.RezultatTesta = (int)State.Success;
                                                // Uses local time at the moment this reply is
                                                // handled, not dt from the start of the round.
                                                li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                                // Records the address, the echoed buffer length, the
                                                // round-trip time and the TTL of the reply.
                                                li.Poruka = "Reply from: " + reply.Address + ": bytes = " + reply.Buffer.Length + " time=" + reply.RoundtripTime + "ms TTL=" + reply.Options.Ttl;
                                                // Holds the state before this reply. For example,
                                                // after a timed-out packet, RanijeStanje is failed
                                                // while RezultatTesta is Success.
                                                li.RanijeStanje = PrethodnoStanje.Value;
                                                
                                                try
                                                {
                                                    // The row is only queued here; the database write
                                                    // happens wherever dbQueue is drained, not through
                                                    // dbbr.
                                                    Program.dbQueue.Enqueue(li);
                                                    // Moves only after Enqueue succeeds. If Enqueue
                                                    // throws, the next row still reports the older
                                                    // state.
                                                    PrethodnoStanje = (int)State.Success;
                                                  
                                                }
                                                catch (Exception)
                                                {
                                                    // The failure is logged and swallowed, so the
                                                    // remaining packets in the round still go out.
                                                    TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                                                }
                                                
                                            }
                                            else
                                            {
                                                LastInfo li = new LastInfo();
                                                li.IdGrupe = idGrupe;
                                                li.IdRutera = PingObject.IdRutera;
                                                li.IdTipaAkcije = PingObject.IdTipaAkcije;
                                                li.IdAkcije = PingObject.IdAkcije;
                                                // A reply that arrives but is too slow is stored
                                                // with the same failed code as a timeout.
                                                li.RezultatTesta = (int)State.failed;
                                                li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                                li.Poruka = "Reply time longer then specified";
                                                li.RanijeStanje = PrethodnoStanje.Value;
                                                
                                                try
                                                {
                                                    Program.dbQueue.Enqueue(li);
                                                    PrethodnoStanje = (int)State.failed;
                                                  
                                                }
                                                catch (Exception)
                                                {
                                                    TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                                                }
                                                
                                            }
                                            break;
                                        }
                                    case IPStatus.TimedOut:
                                        {
                                            //description if the timeout is expired
                                            LastInfo li = new LastInfo();
                                            li.IdGrupe = idGrupe;
                                            li.IdRutera = PingObject.IdRutera;
                                            li.IdTipaAkcije = PingObject.IdTipaAkcije;
                                            li.IdAkcije = PingObject.IdAkcije;
                                            li.RezultatTesta = (int)State.failed;
                                            li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            // Includes the router address so the stored message
                                            // shows which target did not answer.
                                            li.Poruka = "Timeout expired: " + RuterObject.IpAdresa;
                                            li.RanijeStanje = PrethodnoStanje.Value;
                                           
                                            try
                                            {
                                                Program.dbQueue.Enqueue(li);
                                                PrethodnoStanje = (int)State.failed;
                                              
                                            }
                                            catch (Exception)
                                            {
                                                TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                                            }

                                            break;
                                        }
                                    // Any other status, such as an unreachable destination or a
                                    // packet that is too big, is recorded as failed with the
                                    // router address.
                                    default:
                                        {
                                            LastInfo li = new LastInfo();
                                            li.IdGrupe = idGrupe;
                                            li.IdRutera = PingObject.IdRutera;
                                            li.IdTipaAkcije = PingObject.IdTipaAkcije;
                                            li.IdAkcije = PingObject.IdAkcije;
                                            li.RezultatTesta = (int)State.failed;
                                            li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            li.Poruka = "Ping failed: " + RuterObject.IpAdresa;
                                            li.RanijeStanje = PrethodnoStanje.Value;
                                            
                                            try
                                            {
                                                Program.dbQueue.Enqueue(li);
                                                // Takes the state from the row's own value, which
                                                // here is always State.failed.
                                                PrethodnoStanje = li.RezultatTesta;
                                              
                                            }
                                            catch (Exception)
                                            {
                                                TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                                            }
                                            
                                            break;
                                        }

                                }
                            }
                            else
                            {
                                // A null reply is also stored as failed, with a generic message.
                                LastInfo li = new LastInfo();
                                li.IdGrupe = idGrupe;
                                li.IdRutera = PingObject.IdRutera;
                                li.IdTipaAkcije = PingObject.IdTipaAkcije;
                                li.IdAkcije = PingObject.IdAkcije;
                                li.RezultatTesta = (int)State.failed;
                                li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                li.Poruka = "Ping failed for unknown reason";
                                li.RanijeStanje = PrethodnoStanje.Value;

                                try
                                {
                                    Program.dbQueue.Enqueue(li);
                                    PrethodnoStanje = li.RezultatTesta;
                                }
                                catch (Exception)
                                {
                                    TextFile.debugWrite(string.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}", li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                                }
                            }
                        }
                        // Reached only when every send in the round returns normally.
                        ping.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // A round-level error is logged with its stack trace, and the loop goes on
                        // to the next round after the sleep.
                        TextFile.debugWrite("Ping error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                    finally
                    {
                        // Runs after an error too, so a failing round repeats every PeriodProvere
                        // ms instead of spinning. It reads the same object as PingObject.
                        Thread.Sleep(pingObject.PeriodProvere);
                    }

                }

            }
            catch (Exception ex)
            {
                // Reached only if one of the setup lookups throws; the method then returns and
                // this router's check stops for good.
                TextFile.debugWrite("Ping error: " + ex.Message + "\n" + ex.StackTrace);
            }


        }
        /// <summary>
        /// Nullable to hold whatever GetPrethodnoStanje returns. It lives per wrapper and carries
        /// over from one round to the next.
        /// </summary>
        public int? PrethodnoStanje { get; set; }
    }
}
