/*
 * Talks to a device on TCP port 7878 with frames that start with 0x02 and end with 0x03.
 * sendCommand builds a frame from a two-byte opcode, a low-byte-first length, the payload and an
 * XOR checksum, writes it, and returns the joined payloads of every 0x84 block in the reply.
 * sendBytes streams a raw buffer in chunks while a background thread reports progress through
 * UpdateProgress, then parses the reply the same way. All methods share one TcpClient and
 * NetworkStream, so after closeSocket, openSocket must run before any other call.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;


namespace LorlaNo
{
    class Communication
    {      
        TcpClient soket;
        NetworkStream stream;
        const int TCP_PORT = 7878;
        private string ipAddress;
        /// <summary>
        /// Write-only; it changes just the TcpClient's ReceiveTimeout, in milliseconds.
        /// </summary>
        public int Timeout
        {
            set
            {
            	soket.ReceiveTimeout = value;
            }
        }
        
        private const int TIMEOUT = 60000;	//60 sec timeout
        
        public Communication(string ipAddress)
        {
            this.ipAddress = ipAddress;            
            // Connects at construction, so the constructor throws if the device cannot be reached.
            soket = new TcpClient(ipAddress, TCP_PORT);
            stream = soket.GetStream();
            soket.ReceiveTimeout = TIMEOUT;
            soket.SendTimeout = TIMEOUT;
            stream.ReadTimeout = TIMEOUT;
            stream.WriteTimeout = TIMEOUT;
        }
        public byte[] sendCommand(byte[] data, byte msbOPC, byte lsbOPC, bool fileUpload)
        {
            int len = 0;
            MemoryStream result = new MemoryStream();
            if(data!=null)
            {
                len = data.Length;
                
            }
            // The frame is the payload plus seven bytes: start, two opcode bytes, two length
            // bytes, checksum and end. A null or empty payload gives a seven-byte frame.
            byte[] serv_com = new byte[len + 7]; 
            serv_com[0] = 0x02;
            serv_com[1] = msbOPC;
            serv_com[2] = lsbOPC;
            // Length goes low byte first: 300 bytes puts 44 at index 3 and 1 at index 4. Two bytes
            // cover lengths up to 65535.
            serv_com[3] = (byte)(len % (256));
            serv_com[4] = (byte)(len / 256);
            if (data!=null)
            {
                 System.Array.Copy(data, 0, serv_com, 5, len); 
            }             
            
            // The checksum covers the header and the payload, so it must come after both are in
            // place.
            byte checkSum = calcCheckSum(serv_com, len);
            serv_com[serv_com.Length - 2] = checkSum;
            serv_com[serv_com.Length - 1] = 0x03;

            stream.Write(serv_com, 0, serv_com.Length);
            stream.Flush();
            int c = stream.ReadByte();
          
            // Skips any bytes before the start byte; end of stream leaves c at -1, which leads to
            // the exception below.
            while ((c != 0x02) && (c!=-1))
            {
                c = stream.ReadByte();
            }
            
           
            if (c == 0x02)
            {               
                c = stream.ReadByte();  //or 0x84 or 0x85
               
                // Each pass consumes one block and then reads the next type byte. Any other type,
                // including -1 at end of stream, aborts the whole reply.
                while (c != 0x03)
                {
                    
                    if (c == 0x84)		//expeted response
                    {                       
                        // The byte after the type is read and discarded.
                        c = stream.ReadByte();
                        len = stream.ReadByte() + stream.ReadByte() * 256;
                        for (int i = 0; i < len; i++)
                        {
                            result.WriteByte((byte)stream.ReadByte());
                            
                        }
                        stream.ReadByte();	//reserved byte
                        c = stream.ReadByte();
                    }
                    else
                    {
                         throw new Exception("Error executing command");
                       
                    }
                }
            }
            else
            {
                throw new Exception("Wrong start of message");
            }
            
            
            return result.ToArray();
        }
        /// <summary>
        /// Collects bytes until ReadByte reports -1, which happens only when the peer closes the
        /// connection.
        /// </summary>
        public byte[] read2StreamEnd()
        {
            MemoryStream result = new MemoryStream();
            int c = stream.ReadByte();
            while (c != -1)
            {
                result.WriteByte((byte)c);
                c = stream.ReadByte();
            }   
            return result.ToArray();
        }
        
        /// <summary>
        /// Parses only the first block of a reply that has already been received; it never looks at
        /// later blocks or the end byte.
        /// </summary>
        public byte[] getResponseData(byte[] response)
        {
            MemoryStream res = new MemoryStream(response);
            int c = res.ReadByte();

            while ((c != 0x02) && (c != -1))
            {
                c = res.ReadByte();
            }

            if (c == 0x02)
            {
                c = res.ReadByte();  //or 0x84 or 0x85
                if (c == 0x84)		//expeted response
                {
                    
                    c = res.ReadByte();
                    int len = res.ReadByte() + res.ReadByte()  * 256;
                    byte [] data = new byte[len];
                    for(int i=0; i< len; i++)
                    {
                        data [i]=(byte)res.ReadByte();
                    }

                    return data;
                    
                }
                else
                {throw new Exception("Error executing command");                
                }
            }
            else
            {
                throw new Exception("Wrong start of message");
            }
           
        }
        public event EventHandler<UpdateProgressEventArgs> UpdateProgress;
        /// <summary>
        /// sendBytes writes these two fields and the progress thread reads them, with no locking.
        /// </summary>
        private int bytesSent;
        private int bytesTotal;
        /// <summary>
        /// Raises progress every 250 ms while the socket stays connected; sendBytes ends it by
        /// aborting the thread.
        /// </summary>
        private void updateProgress()
        {
            while (soket.Connected)
            {
                if (UpdateProgress != null)
                {
                    UpdateProgress(this, new UpdateProgressEventArgs(bytesSent, bytesTotal));
                }
                Thread.Sleep(250);
            }
        }
        public byte[] sendBytes(byte[] data)
        {
            stream = soket.GetStream();
            int data_length = data.Length;
            bytesTotal = data_length;
            Thread processThread = new Thread(new ThreadStart(updateProgress));
            processThread.Start();
            
            // Chunk size. The last chunk is trimmed, so 2500 bytes go out as 1024, 1024 and 452.
            int step = 1024;
            bytesSent = 0;
            try
            {
                while (bytesSent < bytesTotal)
                {
                    if (bytesSent + step > bytesTotal)
                    {
                        step = bytesTotal - bytesSent;
                    }

                    stream.Write(data, bytesSent, step);
                    stream.Flush();
                    bytesSent += step;
                }
            }
            catch
            {
                // The progress thread would otherwise run on until the caller closes the socket.
                processThread.Abort();
                throw;
            }
            // With a 250 ms polling period, this pause lets the progress thread report the final
            // byte count before it is aborted.
            Thread.Sleep(1000);
            processThread.Abort();
            if (UpdateProgress != null)
            {
                UpdateProgress(this, new UpdateProgressEventArgs("File verification..."));
            }
            
            // Raises the read timeout to three times the default, 180 seconds, for the
            // verification reply; it is not set back afterwards.
            stream.ReadTimeout = TIMEOUT * 3;
            // First byte read here is expected to be STX and is not checked. The first block type
            // follows; each block ends by reading the next one, or ETX.
            int c = stream.ReadByte();
            c = stream.ReadByte();

            int len = 0;
            MemoryStream result = new MemoryStream();
            while (c != 0x03)
            {
                // Writes each block type to the console in hex.
                Console.WriteLine(c.ToString("X2"));

                if (c == 0x84)		//expeted response
                {
                    c = stream.ReadByte();
                    len = stream.ReadByte() + stream.ReadByte() * 256;
                    for(int i =0; i< len; i++)
                    {
                        result.WriteByte((byte)stream.ReadByte());
                    }
                    stream.ReadByte();	//reserved byte
                    c = stream.ReadByte();
                }
                else
                {
                    throw new Exception("Error executing command");
                }
            }
            return result.ToArray();
            
        }
        private byte calcCheckSum(byte[] ret, int length)
        {
            byte bret = 0x00;
            // XORs indices 1 through 4 plus the length, that is the opcode, length and payload,
            // and leaves out the start byte. For an empty payload, only indices 1 to 4 are
            // combined.
            for (int i = 1; i < (5 + length); i++)
            {
                bret = (byte)(bret ^ ret[i]);
            }
            return bret;

        }
        public void closeSocket()
        {
            stream.Close();
            soket.Close();
        }
        /// <summary>
        /// Reconnects to the same address with the constructor's timeouts; this is needed after
        /// closeSocket.
        /// </summary>
        public void openSocket()
        {
            soket = new TcpClient(ipAddress, TCP_PORT);
            stream = soket.GetStream();
            soket.ReceiveTimeout = TIMEOUT;
            soket.SendTimeout = TIMEOUT;
            stream.ReadTimeout = TIMEOUT;
            stream.WriteTimeout = TIMEOUT;
        }

        /// <summary>
        /// Only blocks the calling thread for ten seconds.
        /// </summary>
        public static void proba()
        {
            Thread.Sleep(10000);
        }
        
    }
}
