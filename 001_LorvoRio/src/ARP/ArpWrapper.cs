/*
 * Runs one repeating ARP check against a router. getMACAddress resolves the router's IpAdresa to
 * an IPv4 address and asks the Windows SendARP call for its MAC. arpThread calls it every
 * PeriodProvere milliseconds until Program.AllStop is set. Each round becomes a LastInfo record
 * with success or failure plus the state recorded before it, and that record is pushed onto
 * Program.dbQueue. PrethodnoStanje is the state carried between rounds; it is loaded from the
 * database once and advanced only after an enqueue succeeds.
 */
using System;
using System.Linq;
using System.Net;
using LorvoRio.DO;
using LorvoRio.DBBR;
using System.Net.Sockets;
using System.Runtime.InteropServices;
namespace LorvoRio.ARP
{
    class ArpWrapper
    {
        /// <summary>
        /// SendARP returns 0 on success, writes the MAC into pMacAddr and updates PhyAddrLen to the
        /// number of bytes written.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

        DatabaseBroker dbbr;
        Arp arpObjekat;
        Ruter ruterObjekat;
        int? PrethodnoStanje { get; set; }

        internal DatabaseBroker Dbbr
        {
            get { return dbbr; }
            set { dbbr = value; }
        }

        internal Arp ArpObjekat
        {
            get { return arpObjekat; }
            set { arpObjekat = value; }
        }

        internal Ruter RuterObjekat
        {
            get { return ruterObjekat; }
            set { ruterObjekat = value; }
        }

        public ArpWrapper(Ruter ruterObjekat, Arp arpObjekat)
        {
            this.ruterObjekat = ruterObjekat;
            this.arpObjekat = arpObjekat;
            dbbr = new DatabaseBroker();
        }

        /// <summary>
        /// Returns 0 with a colon-separated lowercase hex MAC, or -2 with an empty string when
        /// SendARP fails. Any other failure returns -1 with an empty string: a failed name lookup,
        /// no IPv4 address, or another exception. Only the first IPv4 address is tried, since both
        /// branches return.
        /// </summary>
        public int getMACAddress(out string macAddrStr)
        {
            int dest;
            byte[] macAddr;
            UInt32 macAddrLen;
            string[] tmp;

            try
            {
                foreach (IPAddress ip in Dns.GetHostAddresses(ruterObjekat.IpAdresa))
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The address bytes are already in network order; reading them as an int
                        // in machine order keeps that byte layout, which is the form SendARP
                        // takes.
                        dest = BitConverter.ToInt32(ip.GetAddressBytes(), 0);
                        macAddr = new byte[6];
                        macAddrLen = (UInt32)macAddr.Length;
                        if (SendARP(dest, 0, macAddr, ref macAddrLen) == 0)
                        {
                            // Sized by the length SendARP reports, not by the 6-byte buffer; bytes
                            // 00 1a 2b 3c 4d 5e become 00:1a:2b:3c:4d:5e.
                            tmp = new string[(int)macAddrLen];
                            for (int i = 0; i < macAddrLen; i++)
                            {
                                tmp[i] = macAddr[i].ToString("x2");
                            }

                            macAddrStr = string.Join(":", tmp);
                            Console.WriteLine(macAddrStr);
                            return 0;
                        }
                        else
                        {
                            macAddrStr = "";
                            return -2;
                        }
                    }
                }

                // Reached only when no IPv4 address was found; the catch below turns it into -1.
                throw new Exception("adresa nije ispravna");
            }
            catch
            {
                macAddrStr = "";
                return -1;
            }
        }

        public void arpThread()
        {
            try
            {

                // Looked up once, so every record this thread enqueues carries the same group id.
                int idGrupe = Dbbr.dajIdGrupeZaAkciju(ArpObjekat.IdAkcije, ArpObjekat.IdTipaAkcije, ArpObjekat.IdRutera);
                // This is read once, before the loop.
                PrethodnoStanje = dbbr.GetPrethodnoStanje(RuterObjekat.IdRutera, arpObjekat.idTipaAkcije, arpObjekat.IdAkcije);
                while (!Program.AllStop)
                {
                    try
                    {
                        string mac;

                        if (this.getMACAddress(out mac) == 0)
                        {

                            LastInfo li = new LastInfo();

                            li.IdGrupe = idGrupe;
                            li.IdRutera = ArpObjekat.IdRutera;
                            li.IdTipaAkcije = ArpObjekat.IdTipaAkcije;
                            li.IdAkcije = ArpObjekat.IdAkcije;
                            li.RezultatTesta = (int)State.Success;
                            li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            li.Poruka = "Ip Address: " + RuterObjekat.IpAdresa + ", MAC: " + mac;
                            // Needs PrethodnoStanje to be non-null; a null makes Value throw
                            // InvalidOperationException, which the per-round catch logs before
                            // sleeping.
                            li.RanijeStanje = PrethodnoStanje.Value;

                            try
                            {
                                Program.dbQueue.Enqueue(li);
                                // Advanced only after a successful enqueue, so a failed enqueue
                                // leaves the next record's RanijeStanje at the older state.
                                PrethodnoStanje = li.RezultatTesta;
                            }
                            catch (Exception ex)
                            {
                                TextFile.debugWrite(String.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}",
                                                                  li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                            }

                        }
                        else
                        {
                            LastInfo li = new LastInfo();

                            li.IdGrupe = idGrupe;
                            li.IdRutera = ArpObjekat.IdRutera;
                            li.IdTipaAkcije = ArpObjekat.IdTipaAkcije;
                            li.IdAkcije = ArpObjekat.IdAkcije;
                            li.RezultatTesta = (int)State.failed;
                            li.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            li.Poruka = "Arp failed for: " + RuterObjekat.IpAdresa;
                            li.RanijeStanje = PrethodnoStanje.Value;

                            try
                            {
                                Program.dbQueue.Enqueue(li);
                                PrethodnoStanje = li.RezultatTesta;
                            }
                            catch (Exception ex)
                            {
                                TextFile.debugWrite(String.Format("Check update failed.\nRouter:{0}, Action:{1}-{2}",
                                                                  li.IdRutera, li.IdTipaAkcije, li.IdAkcije));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TextFile.debugWrite("Arp error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                    finally
                    {
                        // Sits in finally so every round waits, even after an error. Thread.Sleep
                        // takes milliseconds and throws for negatives other than -1; that
                        // exception leaves the loop, the outer catch logs it and the thread ends.
                        System.Threading.Thread.Sleep(arpObjekat.PeriodProvere);
                    }
                }
            }
            catch (Exception ex)
            {
                TextFile.debugWrite("Arp error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
