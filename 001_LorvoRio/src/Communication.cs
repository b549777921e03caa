/*
 * Talks to a device over TCP port 7878 with 20-second send and receive timeouts. sendCommand
 * builds a frame (0x02, two opcode bytes, a little-endian two-byte length, the data, an XOR
 * checksum, 0x03), writes it, and reads back reply blocks. getResponseData parses the same reply
 * layout from a byte array already in hand. sendBytes and read2StreamEnd move raw bytes outside
 * that framing, and every call shares the one connection opened in the constructor until
 * closeSocket.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace LorvoRio
{
    class Communication
    {
        private const int TCP_PORT = 7878;

        public int Timeout { set { soket.ReceiveTimeout = value; } }
        public event EventHandler<UpdateProgressEventArgs> UpdateProgress;

        private int TIMEOUT = 20000;

        TcpClient soket;
        NetworkStream stream;
        string ipAddress;

	    public Communication(string ipAddress)
        {
            this.ipAddress = ipAddress;
            
            // Connects at once, so an unreachable host throws here and no object is created.
            soket = new TcpClient(ipAddress, TCP_PORT);
            if (soket != null)
            {
                soket.ReceiveTimeout = TIMEOUT;
                soket.SendTimeout = TIMEOUT;
                stream = soket.GetStream();
                if (stream != null)
                {
                    stream.ReadTimeout = TIMEOUT;
                    stream.WriteTimeout = TIMEOUT;
                }
            }
        }

        public byte[] sendCommand(byte[] data, byte msbOPC, byte lsbOPC, bool fileUpload) 
        {
            int dataLength = 0;
            if (data != null)
            {
                dataLength = data.Length;
            }
            byte[] ret = new byte[dataLength + 7];

            ret[0] = 2;
            ret[1] = msbOPC;
            ret[2] = lsbOPC;
            // Low byte then high byte, so 300 data bytes give 0x2C, 0x01; the field holds at most
            // 65535.
            ret[3] = (byte) (dataLength % 256);
            ret[4] = (byte) (dataLength / 256);

            if(data != null) {
                Array.Copy (data, 0, ret, 5, dataLength);
            }

            // Must follow the data copy because the checksum covers the data. Opcodes 01 02 with
            // data 10 20 give the frame 02 01 02 02 00 10 20 31 03.
            byte checkSum = calcCheckSum(ret, dataLength);

            ret[ret.Length-2] = checkSum;
            ret[ret.Length-1] = 3;


            MemoryStream bs = new MemoryStream();
            
            stream.Write (ret, 0, ret.Length);
            stream.Flush ();
            int r = stream.ReadByte ();
            // With fileUpload the reply is just the first byte read; an end-of-stream -1 comes
            // back as 0xFF.
            if (fileUpload)
            {
                return new byte[1] { (byte)r };
            }
            while (r != 2 && r != -1)
            {
                r = stream.ReadByte ();
            }
            if (r == 2) 
            {
                r = stream.ReadByte ();
                // Each reply block must begin with 0x84. The next byte is dropped, two bytes give
                // the payload length and the payload is appended. One trailing byte is then
                // discarded unchecked, and the byte after it either starts another block or is
                // 0x03. Any other byte, including -1 at end of stream, throws.
                while (r != 3) 
                {
                    if (r == 0x84) 
                    {
                        r = stream.ReadByte ();
                        dataLength = stream.ReadByte () + stream.ReadByte () * 256;
                        for (int i = 0; i < dataLength; i++) {
                            bs.WriteByte ((byte)stream.ReadByte ());
                        }
                        stream.ReadByte ();
                        r = stream.ReadByte ();
                    } else {
                        throw new Exception("Error executing command");
                    }
                }
            }else {
                throw new Exception("Wrong start of message");
            }
            return bs.ToArray ();
        }

        /// <summary>
        /// Reads until the peer closes the stream; with the 20-second ReadTimeout, a silent peer
        /// makes the read throw IOException instead.
        /// </summary>
        public byte[] read2StreamEnd()
        {
            MemoryStream bs = new MemoryStream ();
             int r = stream.ReadByte ();
            while (r != -1) 
            {
                bs.WriteByte((byte) r);
                r = stream.ReadByte ();
            }
            return bs.ToArray();
        }

        /// <summary>
        /// Returns only the first 0x84 block's payload; if the array ends early, ReadByte's -1 is
        /// cast to 0xFF and fills the rest.
        /// </summary>
        public byte[] getResponseData(byte[] response)
        {
            MemoryStream ms = new MemoryStream(response);
            int r = ms.ReadByte ();
            while (r != 2 && r != -1)
            {
                r = ms.ReadByte ();
            }
            if (r == 2)
            {
                r = ms.ReadByte();
                if (r == 0x84)
                {
                    r = ms.ReadByte();
                    int dataLength = ms.ReadByte () + ms.ReadByte () * 256;
                    
                    byte[] ret = new byte[dataLength];
                    for (int i = 0; i < dataLength; i++) {
                        ret[i] = (byte) ms.ReadByte ();
                    }

                    return ret;
                }
                else
                {
                    throw new Exception("Error executing command");
                }
            }
            else
            {
                throw new Exception("Wrong start of message");
            }
        }

        /// <summary>
        /// Writes in 1024-byte pieces, so 2500 bytes go as 1024, 1024 and 452. It then prints every
        /// reply byte in hex to the console until 0x03 or end of stream.
        /// </summary>
        public void sendBytes(byte[] data)
        {
            stream = soket.GetStream();
            int segment=1024;

            int i = 0;
            while (i < data.Length)
            {
                if(i+segment>data.Length)
                {
                    segment=data.Length-i;
                }
                stream.Write(data,i,segment);
                stream.Flush();
                i = i + segment;
            }

            int r = stream.ReadByte();
            while (r != 3 && r != -1) {
                Console.WriteLine(r.ToString("X2"));
                r = stream.ReadByte();
            }
        }

        /// <summary>
        /// XOR over indexes 1 through 4+length, which covers the opcodes, length bytes and data but
        /// leaves out the leading 0x02.
        /// </summary>
        private byte calcCheckSum(byte[] ret, int length)
        {
           byte checkSum = 0;
           for (int i = 1; i < 5+length; i++ ) 
           {
               checkSum ^= ret[i];
           }
           return checkSum;
        }

        public void closeSocket()
        {
            if (stream != null)
            {
                stream.Close();
            }

            if (soket != null)
            {
                soket.Close();
            }
        }

        public static void proba()
        {
            Thread.Sleep(10000);
        }
    }
}
