/*
 * Discovers routers on the local network over UDP broadcast and collects their replies into a
 * table for the owning form. The constructor binds one broadcast-enabled UDP socket on port 7477,
 * and sendBroadcast frames a payload through getSendCommand and calcCheckSum and sends it to the
 * broadcast address held in settings. waitQueryResponse then polls that socket and passes each
 * datagram to parseEnquiryResponse. That method checks the header and reads
 * carriage-return-separated fields. It skips serial numbers already listed, stores a Router in
 * glavnaForma.sviRuteri and adds a row carrying a ping result. Listening ends after 10 seconds
 * with no new datagram, the table goes to onEnquiryFinished and the socket is closed, so each
 * instance serves a single send-then-wait enquiry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace LorlaNo
{
    class Broadcast
    {
        /// <summary>
        /// Form that receives the progress bar and label updates, the router Hashtable and the
        /// finished table.
        /// </summary>
        private ScanNetworkForRouters glavnaForma;
        /// <summary>
        /// One socket is shared by sending and receiving; waitQueryResponse closes it, so no call
        /// may follow that one.
        /// </summary>
        private Socket socket;

        public Broadcast(ScanNetworkForRouters glavna)
        {
            glavnaForma = glavna;

            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Binding to port 7477 on every interface lets replies sent to that port reach this
            // same socket, which is why sending and listening share it.
            socket.Bind(new IPEndPoint(IPAddress.Any, 7477));
            // Broadcast permission must be set before SendTo targets a broadcast address,
            // otherwise the send throws.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);

            socket.EnableBroadcast = true;
            // The timeout only affects a blocking Receive; waitQueryResponse calls Receive only
            // after Available reports queued bytes.
            socket.ReceiveTimeout = 10000;
        }

        public void sendBroadcast(byte[] data, byte msbOPC, byte lsbOPC)
        {

            // IPAddress.Parse throws a FormatException if the broadcastAddress setting is not a
            // valid address.
            IPEndPoint ep = new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.broadcastAddress), 7477);
            Console.WriteLine("Saljem");
            // msbOPC and lsbOPC become bytes 1 and 2 of the frame, and data becomes the payload;
            // data may be null for an empty payload.
            byte[] msg = getSendCommand(data, msbOPC, lsbOPC);
            socket.SendTo(msg, ep);
            Console.WriteLine("Poslao");

        }

        public void waitQueryResponse()
        {
            Byte[] primljeni;
            DataTable tabela = new DataTable("ZALDEDEXRouter");

            // The Hashtable is replaced on every call, so routers found in an earlier enquiry are
            // dropped.
            glavnaForma.sviRuteri = new Hashtable();

            DataColumn[] columns = new DataColumn[7];
            columns[0] = new DataColumn("Add router to group", System.Type.GetType("System.Boolean"));
            columns[1] = new DataColumn("Router name");
            columns[2] = new DataColumn("Serial No.");
            columns[3] = new DataColumn("Model");
            columns[4] = new DataColumn("Router Address");
            columns[5] = new DataColumn("Firmware version");
            columns[6] = new DataColumn("Pingable", System.Type.GetType("System.Boolean"));
            tabela.Columns.AddRange(columns);
            
            //sve kolone su readonly izuzev kolone 0 i 1.
            //kolonom 0 se oznacavaju oni koji ulaze u grupu
            for (int i = 0; i < columns.Length; i++)
            {
                // Marks every column read-only, then the two lines below reopen the group checkbox
                // and the router name for editing.
                columns[i].ReadOnly = true;
            }
            columns[0].ReadOnly = false;
            columns[1].ReadOnly = false;


            // startTicks is reset after each datagram, so the 10-second limit measures idle time
            // since the last reply rather than total time.
            long startTicks = DateTime.Now.Ticks;
            TimeSpan wait = TimeSpan.Zero;
            bool prekinuto = false;

            glavnaForma.setProgrressBarMarque();
            while (true)
            {

                // Busy-polls instead of blocking, so the elapsed-time label keeps updating while
                // no datagram is queued.
                if (socket.Available != 0)
                {
                    primljeni = new byte[socket.Available];

                    Console.WriteLine("Cekam");

                    try
                    {
                        socket.Receive(primljeni);
                    }
                    catch(TimeoutException ex)
                    {
                        Console.WriteLine(ex.ToString());
                        prekinuto = true;
                        break;
                    }

                    Console.WriteLine("Primio");

                    try
                    {
                        // Malformed or duplicate replies come back as the same table without an
                        // error, so they end neither the loop nor the wait.
                        tabela = parseEnquiryResponse(primljeni, tabela, glavnaForma.sviRuteri);
                        // The timer restarts after every parsed datagram, including ones that were
                        // ignored, and after the ping inside parsing, so ping time never counts
                        // toward the idle limit.
                        startTicks = DateTime.Now.Ticks;
                        continue;
                    }
                    catch(Exception e)
                    {
                        // Any parsing exception ends listening with prekinuto set, but the rows
                        // gathered so far are still passed to the form below.
                        System.Console.WriteLine(e.Message);
                        System.Console.WriteLine("GRESKA GRESKA: " + e.StackTrace);
                        prekinuto = true;
                        break;
                    }
                }
                wait = new TimeSpan(DateTime.Now.Ticks - startTicks);

                glavnaForma.setLabelText(Convert.ToString(wait.Seconds), true);
                // wait.Seconds is the seconds component of the elapsed span; once it reaches 10
                // the loop ends normally.
                if (wait.Seconds >= 10)
                {
                    break;
                }
            }
            
            // The final label update runs only after the idle timeout, not after a failure.
            if (!prekinuto)
            {
                glavnaForma.setLabelText(Convert.ToString(wait.Seconds), false);
            }

            // SVI ODGOVORI SU PRISPELI, POZIVAM GLAVNU FORMU DA MI POKAZE SVE PRISPELE ODGOVORE
            glavnaForma.onEnquiryFinished(tabela);
            
            //closing socket
            socket.Close();
        }

        /// <summary>
        /// Reads the payload length from bytes 3 and 4, low byte first, clamps it to the bytes
        /// actually present after the 5-byte header, and decodes that slice as ASCII. Example:
        /// data[3]=0x10 and data[4]=0x01 give 16+256=272, reduced to the real remaining length if
        /// shorter.
        /// </summary>
        private string getImeiFromMassage(byte[] data)
        {
            if (data == null || data.Length < 5)
                return String.Empty;
            int messageLength = Math.Min(data[3] + data[4]*256, data.Length - 5);
            byte[] message = new byte[messageLength];
            Array.Copy(data, 5, message, 0, messageLength);
            return ASCIIEncoding.ASCII.GetString(message);
        }

        private DataTable parseEnquiryResponse(byte[] data, DataTable tabela, Hashtable sviRuteri)
        {
            if (data == null || data.Length < 5)
                return tabela;
            // A reply must start with these three exact header bytes; anything else is skipped and
            // the table is returned unchanged.
            if (data[0] != 0x02 || data[1] != 0x84 || data[2] != 0x04)
                return tabela;
            int messageLength = data[3] + data[4]*256;
            // A zero length, or a length larger than the received bytes, causes the whole datagram
            // to be skipped.
            if (messageLength <= 0 || messageLength > data.Length - 5)
                return tabela;
            byte[] message = new byte[messageLength];
            Array.Copy(data, 5, message, 0, messageLength);
            Router incomingRouter = new Router();
            String incoming = ASCIIEncoding.ASCII.GetString(message);
            String[] splittedStrings;

            // RemoveEmptyEntries drops blank lines, so the positional indices used further down
            // count only non-empty lines.
            splittedStrings = incoming.Split(new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // At least 14 lines are needed because fields are read by position up to index 13.
            if (splittedStrings.Length < 14)
                return tabela;
            DataRow row = tabela.NewRow();
            row[0] = false; // Kolona koja mi sluzi da markiram da li cu slati tom ruteru isti Uplink i Downlink

            // Each line containing '=' supplies a value made of everything after its first '='.
            // Keys are matched as substrings anywhere in the line, and the first matching branch
            // wins.
            foreach (String keyValue in splittedStrings)
            {
                if (keyValue.IndexOf("=") > -1)
                {
                    String value = keyValue.Substring(keyValue.IndexOf("=")+1);
                    if (keyValue.IndexOf("IPadd=") > -1)
                    { 
                        // The IP address fills both the address column and the editable name
                        // column, so the name starts out as the address.
                        row[4] = value; row[1] = value;
                        incomingRouter.ipAddress = value;
                    }
                    else if (keyValue.IndexOf("Router_id=") > -1)
                    {
                        row[2] = value;
                        incomingRouter.imei = value;
                        // A serial number already present in the table makes the whole reply be
                        // dropped, so repeated replies from one router add only one row.
                        foreach (DataRow dr in tabela.Rows)
                        {
                            if (dr[2].ToString() == value)
                            {
                                return tabela;
                            }
                        }
                    }
                    else if (keyValue.IndexOf("Model_name=") > -1)
                    {
                        row[3] = value; // TIP RUTERA
                    }
                    else if (keyValue.IndexOf("Firmware_version=") > -1)
                    {
                        row[5] = value; // FIRMWARE INFO
                    }
                    else if (keyValue.IndexOf("NMadd=") > -1)
                    {
                        incomingRouter.netmask = value;
                    }
                }
            }
            // These fields are taken by line position, not by key, so they rely on the sender's
            // line order.
            incomingRouter.provider = splittedStrings[5];
            incomingRouter.username = splittedStrings[6];
            incomingRouter.password = splittedStrings[7];
            incomingRouter.auth = splittedStrings[8];
            incomingRouter.dialString = splittedStrings[10];
            incomingRouter.initialString = splittedStrings[9];
            incomingRouter.retry = splittedStrings[11];
            // enable is true unless the line is exactly "false" (any case), while start is true
            // only for exactly "start" (any case).
            incomingRouter.enable = splittedStrings[12].Equals("false", StringComparison.InvariantCultureIgnoreCase) ? false : true;
            incomingRouter.start = splittedStrings[13].Equals("start", StringComparison.InvariantCultureIgnoreCase) ? true : false;

            IPAddress routerAddress;
            // A row is only added when a Router_id was seen and the address column parses as an
            // IP; without an IPadd line the column is DBNull, whose ToString is empty, so parsing
            // fails.
            if (incomingRouter.imei == null || !IPAddress.TryParse(row[4].ToString(), out routerAddress))
                return tabela;

            // The first Router stored for a serial number is kept in the Hashtable.
            if (!sviRuteri.ContainsKey(incomingRouter.imei))
            {
                sviRuteri.Add(incomingRouter.imei, incomingRouter);
            }
            // The ping runs inside the receive loop, so each new router holds up listening for up
            // to the 1000 ms ping timeout.
            if (Ping(routerAddress))
            {
                row[6] = true;
            }
            else
            {
                row[6] = false;
            }

            tabela.Rows.Add(row);

            return tabela;
        }
        /**
         * Metoda koja mi formira poruku koju cu poslati nekom
         * od ruteri
         */
        private byte[] getSendCommand(byte[] data, byte msbOPC, byte lsbOPC)
        {

            int messageLength = 0;
            if (data != null)
            {
                messageLength = data.Length; 
            }

            // The frame is a 5-byte header, the payload, a checksum byte and an end byte, hence
            // length + 7. Example: a 3-byte payload gives a 10-byte frame, with the checksum at
            // index 8 and the end byte at index 9.
            byte[] ret = new byte[(messageLength+7)];
            ret[0] = 0x02;	// x02 = Start of Text
            ret[1] = msbOPC;
            ret[2] = lsbOPC;
            // The length is stored low byte first; payloads above 65535 bytes lose their high bits
            // in this two-byte field.
            ret[3] = (byte)(messageLength % 256);
            ret[4] = (byte)(messageLength / 256);
            if (data != null)
                Array.Copy(data, 0, ret, 5, messageLength);
            
            // The checksum is computed only after the header and payload are in place, because it
            // covers them.
            byte checkSum = calcCheckSum(ret, messageLength);
            ret[ret.Length-2] = checkSum;
            ret[ret.Length - 1] = 0x03; // x03 = End of Text
            return ret;
        }

        /// <summary>
        /// XORs bytes 1 through 4 + length, meaning the opcode, the two length bytes and the
        /// payload, and leaves out the start byte. Example: header bytes 1..4 of 0x01, 0x02, 0x00,
        /// 0x00 with an empty payload give 0x03.
        /// </summary>
        private byte calcCheckSum(byte[] ret, int length)
        {
            byte temp = 0;

            for (int i = 1; i < (5 + length); i++)
            {
                temp = (byte)(temp^ret[i]);
            }
            return temp;
        }
        /**
        * Metoda koja izvrsava ping operaciju i vraca
        * da li je adresa odgovorila.
        */

        private bool Ping(object argument)
        {
            // Each path through the first echo request returns, so at most one request is sent per
            // call: Success gives true, and a timeout, any other status or a null reply gives
            // false.
            while (true)
            {
                DateTime pocetak = DateTime.Now;
                Console.WriteLine();
                Console.WriteLine("Vreme: {0}", pocetak.ToString());
                Console.WriteLine();

                // argument must be an IPAddress; any other type makes the cast throw an
                // InvalidCastException.
                IPAddress address = (IPAddress)argument;

                // TTL is 128 and the don't-fragment flag is set, and the 32-byte zero buffer is
                // the echo payload.
                PingOptions pingOptions = new PingOptions(128, true);
                Ping ping = new Ping();
                Byte[] buffer = new Byte[32];
                int prihvatljiv = 0;
                List<Int64> dugacki = new List<long>();

                for (int test = 0; test < 4; test++)
                {
                    PingReply pingReply = ping.Send(address, 1000, buffer, pingOptions);
                    if (pingReply != null)
                    {
                        switch (pingReply.Status)
                        {
                            case IPStatus.Success:
                                Console.WriteLine("Odgovor sa {0}: bajtovi={1} vreme={2}ms TTL={3}", pingReply.Address, pingReply.Buffer.Length, pingReply.RoundtripTime, pingReply.Options.Ttl);
                                prihvatljiv += 1;
                                dugacki.Add(pingReply.RoundtripTime);
                                return true;
                            case IPStatus.TimedOut:
                                Console.WriteLine("Vreme za zahtev isteklo !");
                                return false;
                            default:
                                Console.WriteLine("Pingovanje neuspesno {0} !", (pingReply.Status).ToString());
                                return false;
                        }
                    }
                    else
                    {
                        Console.WriteLine("Ping nije uspeo iz nepoznatih razloga !");
                        return false;
                    }
                }
                long prosek = -1;
                long min = 0;
                long max = 0;
                for (int k = 0; k < dugacki.Count; k++)
                {
                    if (k == 0)
                    {
                        min = dugacki[k];
                        max = dugacki[k];
                    }
                    else
                    {
                        if (dugacki[k] > max)
                        {
                            max = dugacki[k];
                        }
                        if (dugacki[k] < min)
                        {
                            min = dugacki[k];
                        }
                    }
                    prosek += dugacki[k];
                }
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Ping statistika sa {0}:", address.ToString());
                sb.AppendLine();
                sb.AppendFormat("Paketi: Poslato = 4, Prihvaceno = {0}, Izgubljeno = {1} <{2}% izgubljeni>,", prihvatljiv, (4 - prihvatljiv), Convert.ToInt32(((4 - prihvatljiv) * 100 / 4)));
                sb.AppendLine();
                sb.Append("Statisticki prikaz vremena u milisekundama: ");
                sb.AppendLine();
                if (prosek != -1)
                {
                    sb.AppendFormat("    Minimum = {0}ms, Maksimum = {1}ms, Prosecno = {2}ms", min, max, (prosek/prihvatljiv));
                }

                Console.WriteLine();
                Console.WriteLine(sb.ToString());
                if (Convert.ToInt32(((4 - prihvatljiv) * 100 / 4)) >= 50)
                {
                    Console.WriteLine();
                    Console.WriteLine("################################################################");
                    Console.WriteLine(" !!!!!!!!!!!!! NEUSPESNOST PINGOVANjA VECA OD 50% !!!!!!!!!!!!! ");
                    Console.WriteLine(" !!!!!!!!!!!!!     Izgubljeni podaci {0}%         !!!!!!!!!!!!! ", Convert.ToInt32(((4 - prihvatljiv) * 100 / 4)));
                    Console.WriteLine("################################################################");
                }
                Console.WriteLine();
                Console.WriteLine("Sledece pingovanje je za 1 minut. Sacekajte jednu minutu. ");
                Console.WriteLine();
                Console.WriteLine();
            }
        }
    }
}
