/*
 * Repeatedly polls one SNMP value from a router, judges it against a configured condition, and
 * queues the outcome for the database writer. snmpThread reads the group id and previous state
 * once. It then loops until Program.AllStop, calling get to send an SNMPv1 request over UDP and
 * parsing the reply at fixed offsets. The value type decides whether a number or string comparison
 * runs. Each result goes onto Program.dbQueue as a LastInfo. PrethodnoStanje carries the last
 * queued result into the next record, so DBQueue can detect state changes.
 */
using LorvoRio.DBBR;
using LorvoRio.DO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LorvoRio.SNMP
{
    class SnmpWrapper
    {
        private String requestType;
        private DatabaseBroker dbbr;
        private Ruter ruterObjekat;
        private Snmp snmpObjekat;
        /// <summary>
        /// The result last queued by snmpThread; it is copied into each record's RanijeStanje.
        /// </summary>
        public Nullable<int> PrethodnoStanje { get; set; }


        internal DatabaseBroker Dbbr
        {
            get { return dbbr; }
            set { dbbr = value; }
        }

        internal Ruter RuterObjekat
        {
            get { return ruterObjekat; }
            set { ruterObjekat = value; }
        }

        internal Snmp SnmpObjekat
        {
            get { return snmpObjekat; }
            set { snmpObjekat = value; }
        }

        public SnmpWrapper(string requestType, Ruter ruterObjekat, Snmp snmpObjekat)
        {
            this.requestType = requestType; 
            this.ruterObjekat = ruterObjekat;
            this.snmpObjekat = snmpObjekat;
            // Each wrapper gets its own DatabaseBroker, which snmpThread uses for its two lookups
            // before polling.
            this.dbbr = new DatabaseBroker();
        }

        /// <summary>
        /// Builds a request for one OID and sends it to UDP port 161 on the first address resolved
        /// for host. Returns the receive buffer holding the reply; 0xff in byte 0 marks a timeout,
        /// since a valid reply starts with the 0x30 sequence tag.
        /// </summary>
        private byte[] get(String request, String host, String community, String mibstring)
	    {
            byte[] SnmpReceive = new byte[1024];
		    byte[] SnmpInput = new byte[1024];
		    int SnmpPacketLength;

		    int com_len = community.Length;

		    String[] mibtab;
		    mibtab = mibstring.Split('.');
		    int mib_len = mibtab.Length;
		    int mibCount = mib_len;
		    int i, j, mnt;		
		    byte[] mibyte;	

		    int k = 0;

		    // Encodes each OID part: values up to 127 take one byte and larger ones take two, e.g.
		    // 300 becomes 130 then 44; mib_len grows by one for each two-byte part.
		    for (i = 0; i < mibCount; i++)
		    {
				    mnt = System.Convert.ToInt16 (mibtab[i]);
				    if (mnt > 127) {
					    SnmpInput[k] = System.Convert.ToByte (128 + (mnt / 128));
					    SnmpInput[k + 1] = System.Convert.ToByte (mnt - (mnt / 128) * 128);
					    k = k + 2;
					    mib_len = mib_len + 1;
				    }
				    else {
					    SnmpInput[k] = System.Convert.ToByte (mnt);
					    k = k + 1;
				    }				
			    }

		    // Worked example: OID 1.3.6.1.2.1.1.5.0 with community "public" gives mib_len 9 and 29
		    // + 6 + 9 - 1 = 43 bytes. The OID body is mib_len - 1 bytes because 1.3 folds into one
		    // byte.
		    SnmpPacketLength = 29 + com_len + mib_len - 1;
		    i=0;

            // Layout: sequence header, version 0, community, PDU tag, request id 1 in four bytes,
            // error status and index 0, then a one-entry varbind list.
            SnmpReceive[i++] = 0x30;
            SnmpReceive[i++] = (System.Convert.ToByte (SnmpPacketLength-2));
            SnmpReceive[i++] = 0x02;
            SnmpReceive[i++] = 0x01;
            SnmpReceive[i++] = 0x00;
            SnmpReceive[i++] = 0x04;
            SnmpReceive[i++] = System.Convert.ToByte(com_len);
            mibyte=System.Text.Encoding.ASCII.GetBytes(community);
            for (j = 0; j < mibyte.Length; j++) {
                SnmpReceive[i++] = mibyte[j];
            }
            // "get" sends a GetRequest; any other request string sends a GetNextRequest.
            if (request == "get") {
                SnmpReceive[i++] = 0xa0;
            } else {
                SnmpReceive[i++] = 0xa1;
            }
            SnmpReceive[i++] = (System.Convert.ToByte (20 + mib_len - 1));
            SnmpReceive[i++] = 0x02;
            SnmpReceive[i++] = 0x04;
            SnmpReceive[i++]= 0x00;
            SnmpReceive[i++] =0x00;
            SnmpReceive[i++] =0x00;
            SnmpReceive[i++] =0x01;
            SnmpReceive[i++] =0x02;
            SnmpReceive[i++] =0x01;
            SnmpReceive[i++] =0x00;
            SnmpReceive[i++] =0x02;
            SnmpReceive[i++] =0x01;
            SnmpReceive[i++] =0x00;
            SnmpReceive[i++] =0x30;
            SnmpReceive[i++] =(System.Convert.ToByte (6 + (mib_len - 1)));
            SnmpReceive[i++] =0x30;
            SnmpReceive[i++] =(System.Convert.ToByte(6+mib_len-1-2));
            SnmpReceive[i++] =0x06;
            SnmpReceive[i++] =(System.Convert.ToByte ((mib_len - 1)));
            // The first two OID parts are taken as 1 and 3 and written as 0x2b; the loop copies
            // the remaining encoded bytes from index 2 of SnmpInput.
            SnmpReceive[i++] =0x2b;

            for(j=2; j<mib_len; j++) {
                SnmpReceive[i++] = SnmpInput[j];
            }
            // A Null value closes the varbind, as a request carries no value.
            SnmpReceive[i++] =0x05;
            SnmpReceive[i++] =0x00;

            Socket sock =  new Socket(AddressFamily.InterNetwork, SocketType.Dgram,ProtocolType.Udp);
	        // The receive timeout makes ReceiveFrom throw a SocketException when no reply arrives
	        // in time.
	        sock.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.ReceiveTimeout,this.snmpObjekat.Timeout);
            IPEndPoint ep = new IPEndPoint(Dns.GetHostAddresses(host)[0], 161);
            EndPoint remoteEndPoint = ep;	        	
            sock.SendTo(SnmpReceive, SnmpPacketLength, System.Net.Sockets.SocketFlags.None, ep);      

	        try
            {
               // The reply overwrites the request in the same 1024-byte buffer.
               sock.ReceiveFrom(SnmpReceive, ref remoteEndPoint);                         
            }
            catch (SocketException ex)
            {
                // Timeout sentinel, checked by snmpThread.
                SnmpReceive[0] = 0xff;
            }         
            sock.Close();
            return SnmpReceive;
        }
	    private String getnextMIB(byte[] mibin)
        {
			String stna="1.3";			

            int communityLength = mibin[6];//community length is (dynamic)
            int desno2 = 6 + communityLength + 17;
            int lngt2 = mibin[desno2] - 1;
            desno2 += 2;
            int mit;
            for (int k = desno2; k < (desno2 + lngt2); k++)
            {
                mit = mibin[k];
                if (mit > 128)
                {
                    mit = mit / 128 * 128 + mibin[k + 1];
                    k++;
                }
                stna += "." + mit;
            }
            return (stna);
        }

        public void snmpThread()
        {
            try
            {
                // Group id and previous state are read once before polling starts, not on each
                // cycle.
                int idGrupe = dbbr.dajIdGrupeZaAkciju(snmpObjekat.IdAkcije, snmpObjekat.IdTipaAkcije, ruterObjekat.IdRutera);
                this.PrethodnoStanje = dbbr.GetPrethodnoStanje(snmpObjekat.IdRutera, snmpObjekat.IdTipaAkcije, snmpObjekat.IdAkcije);
                int count = 0;

                while (!Program.AllStop)
                {
                    try
                    {
                        // count tracks consecutive unanswered polls; any reply resets it, and so
                        // does recording a failure.
                        count++;

                        byte[] reply = this.get(this.requestType, this.ruterObjekat.IpAdresa, this.snmpObjekat.CommunityString, this.snmpObjekat.Oid);


                        if (reply[0] == 0xff)
                        {
                            // Only the BrojPokusaja-th consecutive timeout is recorded, e.g. with
                            // 3 the first two pass silently. A value below 1 is never reached, so
                            // timeouts then go unrecorded.
                            if (count == this.snmpObjekat.BrojPokusaja)
                            {
                                LastInfo info = new LastInfo();

                                info.IdGrupe = idGrupe;
                                info.IdRutera = snmpObjekat.IdRutera;
                                info.IdTipaAkcije = snmpObjekat.IdTipaAkcije;
                                info.IdAkcije = snmpObjekat.IdAkcije;
                                info.RezultatTesta = (int)State.failed;
                                info.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                info.Poruka = "No response from " + this.ruterObjekat.IpAdresa;
                                info.RanijeStanje = this.PrethodnoStanje.Value;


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
                                count = 0;

                            }
                        }
                        else
                        {
                            count = 0;
                            // Fixed offsets, with every length taken as one byte: the OID length
                            // is at 23 + community length, followed by the OID, the type, the
                            // value length and the value. E.g. with community length 6 and OID
                            // length 8, the type is at 38, the length at 39 and the value starts
                            // at 40.
                            int communityLength = reply[6];
                            int oidLength = reply[23 + communityLength];
                            int valueType = reply[24 + communityLength + oidLength];
                            int valueLength = reply[25 + communityLength + oidLength];
                            int valuePosition = 26 + communityLength + oidLength;
                            var response = "";

                            byte[] valueBytes = new byte[valueLength];

                            Array.Copy(reply, valuePosition, valueBytes, 0, valueLength);

                            // Integer values arrive big-endian; reversing them lets BitConverter
                            // read them on little-endian hosts. E.g. 0x01 0x2C becomes 0x2C 0x01,
                            // and ToInt16 gives 300.
                            if (BitConverter.IsLittleEndian)
                            {
                                List<byte> list = new List<byte>(valueBytes);
                                list.Reverse();
                                valueBytes = list.ToArray();
                            }

                            LastInfo info = new LastInfo();
                        
                            try
                            {
                                switch (valueType)
                                {
                                    // A Null value counts as success without any comparison;
                                    // response stays empty.
                                    case 0x05:
                                        info.RezultatTesta = (int)State.Success;
                                        break;
                                    case 0x02: //Number
                                    case 0x06: //ObjID
                                    case 0x41: //Counter
                                    case 0x42: //Gauge
                                    case 0x43: //Timeticks
                                    case 0x46: //Counter64
                                        Object numericMibData = 0;
                                        
                                        // Lengths outside 1 to 8 leave the value 0. A leading zero
                                        // byte keeps the value positive, e.g. 00 C8 gives 200.
                                        switch (valueLength)
                                        {
                                            //Format the Data in DataType
                                            case 1: numericMibData = valueBytes[0]; break;
                                            case 2: numericMibData = System.BitConverter.ToInt16(valueBytes, 0);
                                                TextFile.debugWrite(((short)numericMibData).ToString());
                                                break;
                                            case 4: numericMibData = System.BitConverter.ToInt32(valueBytes, 0); break;
                                            case 8: numericMibData = System.BitConverter.ToInt64(valueBytes, 0); break;
                                            // Rebuilds the value from the reversed bytes, least
                                            // significant first.
                                            case 3: numericMibData = valueBytes[0] | valueBytes[1] << 8 | valueBytes[2] << 16; break;
                                            case 5: case 6: case 7:
                                                long wide = 0;
                                                // Shifts in from the last reversed byte, which is
                                                // the most significant.
                                                for (int b = valueLength - 1; b >= 0; b--) wide = wide << 8 | valueBytes[b];
                                                numericMibData = wide; break;
                                        }

                                        //Check the Response String
                               
                                            response = numericMibData.ToString();
                                            // A numeric type passes only when the check expects
                                            // "Number"; otherwise the throw is caught below and
                                            // recorded as a wrong result type.
                                            if (this.snmpObjekat.TipRezultata != "Number")
                                            {
                                                throw new WrongResponseTypeException();
                                            }

                                            info.RezultatTesta = CheckNumberResponse(this.snmpObjekat, long.Parse(response)) ? (int)State.Success : (int)State.failed;
                                        
                                        break;
                                    case 0x40: //IpAddress
                                    default: //String
                                        // Reads from reply directly, so the byte reversal above
                                        // does not affect strings.
                                        response = Encoding.ASCII.GetString(reply, valuePosition, valueLength);
                                        if (this.snmpObjekat.TipRezultata != "String")
                                        {
                                            throw new WrongResponseTypeException();
                                        }

                                        info.RezultatTesta = CheckStringResponse(this.snmpObjekat, response) ? (int)State.Success : (int)State.failed;

                                        break;
                                }
                                // The placeholders are reordered so the length prints before the
                                // value.
                                info.Poruka = string.Format("Datatype: {0}, Length: {2}, Value: {1}", valueType, response, valueLength);
                                
                            }
                            catch (WrongResponseTypeException)
                            {
                                info.RezultatTesta = (int)State.failed;
                                info.Poruka = string.Format("Datatype: {0}, Length: {2}, Value: {1}. Wrong result type.", valueType, response, valueLength);
                             
                            }
                            catch (Exception ex)
                            {
                                // Any other exception, such as offsets running past the buffer,
                                // records a failure.
                                info.RezultatTesta = (int)State.failed;
                                info.Poruka = string.Format("Unknown OIB");
                            }


                            info.IdGrupe = idGrupe;
                            info.IdRutera = snmpObjekat.IdRutera;
                            info.IdTipaAkcije = snmpObjekat.IdTipaAkcije;
                            info.IdAkcije = snmpObjekat.IdAkcije;                          
                                                    
                            info.Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            // DBQueue compares this previous state with RezultatTesta to decide on
                            // a state_changed row.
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
                        TextFile.debugWrite("SNMP error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                    finally
                    {
                        // Sleeping in finally keeps the polling period even after an error.
                        Thread.Sleep(this.snmpObjekat.PeriodProvere);
                    }
                }

            }
            catch (Exception ex)
            {
                TextFile.debugWrite("SNMP error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Compares against VrednostZaProlaz according to UslovZaProlaz; any other condition fails.
        /// E.g. "more" with 100 passes 150 and fails 100.
        /// </summary>
        private bool CheckNumberResponse(Snmp snmpObjekat, long value)
        {
            switch (snmpObjekat.UslovZaProlaz)
            {
                case "more":
                    return value > snmpObjekat.VrednostZaProlaz;
                case "less":
                    return value < snmpObjekat.VrednostZaProlaz;
                case "equal":
                    return snmpObjekat.VrednostZaProlaz == value;
                case "not equal":
                    return snmpObjekat.VrednostZaProlaz != value;
            }
            return false;
        }

        /// <summary>
        /// Compares text against Poredjenje using ordinal, case-sensitive Contains and Equals; an
        /// unknown condition fails.
        /// </summary>
        private bool CheckStringResponse(Snmp snmpObjekat, string output)
        {
            switch (snmpObjekat.UslovZaProlaz)
            {
                case "contain":
                    return output.Contains(snmpObjekat.Poredjenje);
                case "does not contain":
                    return !output.Contains(snmpObjekat.Poredjenje);
                case "equal":
                    return output.Equals(snmpObjekat.Poredjenje);
                case "not equal":
                    return !output.Equals(snmpObjekat.Poredjenje);
            }
            return false;
        }
        
    }
}
