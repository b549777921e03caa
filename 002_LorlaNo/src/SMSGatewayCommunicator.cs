/*
 * Sends SMS messages and places calls by talking to an SMS gateway over a plain TCP connection.
 * The gateway address and port are set at construction, or the overloads can take them per call.
 * Each operation opens a new connection, writes a short ASCII command ending in '(', then reads
 * the whole reply until the gateway closes the stream and searches it for status words. Nothing is
 * kept between calls except the default address and port, so calls do not depend on each other.
 */
namespace LorlaNo
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;

    internal class SMSGatewayCommunicator
    {
        private string ipAddressSMSGateway;
        private int portSMSGateway;

        public SMSGatewayCommunicator(string ipAddressSMSGateway, int portSMSGateway)
        {
            this.ipAddressSMSGateway = ipAddressSMSGateway;
            this.portSMSGateway = portSMSGateway;
        }

        public string IpAddressSMSGateway
        {
            get
            {
                return this.ipAddressSMSGateway;
            }
            set
            {
                this.ipAddressSMSGateway = value;
            }
        }

        public int PortSMSGateway
        {
            get
            {
                return this.portSMSGateway;
            }
            set
            {
                this.portSMSGateway = value;
            }
        }

        /// <summary>
        /// Returns true only when the gateway's reply contains "OK" and no "NOK". Any exception is
        /// caught and reported as false, so a refused connection looks the same as a rejected
        /// message.
        /// </summary>
        public bool sendMessage(string text, string brTel)
        {
            TcpClient smssender = null;
            try
            {
                smssender = new TcpClient(IpAddressSMSGateway, PortSMSGateway);
                NetworkStream ns = smssender.GetStream();
                // The command is the number, a ';', the text and a closing '('. For example,
                // number "0911" and text "Up" give "0911;Up(". Encoding.ASCII turns non-ASCII
                // characters into '?'.
                string message = brTel + ";" + text + "(";
                Console.WriteLine(message);
                // Translate the passed message into ASCII and store it as a Byte array.
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
                // Send the message to the connected TcpServer.
                ns.Write(data, 0, data.Length);

                MemoryStream msMessage = new MemoryStream();
                // ReadByte returns -1 only at end of stream, so this loop collects the whole reply
                // and blocks until the gateway closes its side of the connection.
                int response = ns.ReadByte();
                while (response != -1)
                {
                    msMessage.WriteByte((byte)response);
                    response = ns.ReadByte();
                }
                //SmsGatewayProtocol
                if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("NOK") == -1)
                {
                    // This branch is reached only when "NOK" is absent. "NOK" itself contains
                    // "OK", which is why "NOK" is tested first: a reply "NOK" gives false, "OK"
                    // gives true, and a reply with neither, such as "ERR", gives false.
                    if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("OK") != -1)
                    {
                        ns.Close();
                        smssender.Close();
                        return true;
                    }
                    else
                    {
                        ns.Close();
                        smssender.Close();
                        return false;
                    }
                }
                else
                {
                    ns.Close();
                    smssender.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                // The client is null when the TcpClient constructor itself threw, for example on a
                // failed name lookup or a refused connection, so there is nothing to close then.
                if (smssender != null) smssender.Close();
                return false;
            }
        }

        /// <summary>
        /// Works the same way as the two-argument sendMessage, but can target another gateway. When
        /// userIPAddressSmsGateway is null, the configured address and port are used and
        /// userPortSMSGateway is ignored.
        /// </summary>
        public bool sendMessage(string text, string brTel, string userIPAddressSmsGateway, int userPortSMSGateway)
        {
            TcpClient smssender = null;
            try
            {
                if (userIPAddressSmsGateway == null)
                {
                    smssender = new TcpClient(IpAddressSMSGateway, PortSMSGateway);
                }
                else
                {
                    smssender = new TcpClient(userIPAddressSmsGateway, userPortSMSGateway);
                }
                NetworkStream ns = smssender.GetStream();
                string message = brTel + ";" + text + "(";
                Console.WriteLine(message);
                // Translate the passed message into ASCII and store it as a Byte array.
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
                // Send the message to the connected TcpServer.
                ns.Write(data, 0, data.Length);

                MemoryStream msMessage = new MemoryStream();
                int response = ns.ReadByte();
                while (response != -1)
                {
                    msMessage.WriteByte((byte)response);
                    response = ns.ReadByte();
                }
                //SmsGatewayProtocol
                if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("NOK") == -1)
                {
                    if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("OK") != -1)
                    {
                        ns.Close();
                        smssender.Close();
                        return true;
                    }
                    else
                    {
                        ns.Close();
                        smssender.Close();
                        return false;
                    }
                }
                else
                {
                    ns.Close();
                    smssender.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                if (smssender != null) smssender.Close();
                return false;
            }
        }

        /// <summary>
        /// Asks the gateway to dial brTel and returns true only when the reply contains "BUSY" and
        /// no "NOK". There is no try/catch here, so connection and stream exceptions reach the
        /// caller instead of becoming false.
        /// </summary>
        public bool callNumber(string brTel)
        {
            TcpClient smssender = new TcpClient(IpAddressSMSGateway, PortSMSGateway);
            NetworkStream ns = smssender.GetStream();
            // Example: number "0911" is sent as "p0911(", with the 'p' prefix in place of the
            // number;text form that sendMessage uses.
            string message = "p" + brTel + "(";
            Console.WriteLine(message);
            // Translate the passed message into ASCII and store it as a Byte array.
            Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);

            MemoryStream msMessage = new MemoryStream();
            ns.Write(data, 0, data.Length);
            // As in sendMessage, this reads until the gateway closes the connection, so the call
            // blocks until then.
            int response = ns.ReadByte();
            while (response != -1)
            {
                msMessage.WriteByte((byte)response);
                response = ns.ReadByte();
            }
            if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("NOK") == -1)
            {
                // Here "BUSY" counts as success, and any other reply without "NOK" gives false.
                if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("BUSY") != -1)
                {
                    ns.Close();
                    smssender.Close();
                    return true;
                }
                else
                {
                    ns.Close();
                    smssender.Close();
                    return false;
                }
            }
            else
            {
                ns.Close();
                smssender.Close();
                return false;
            }
        }

        /// <summary>
        /// Works the same way as callNumber(brTel), but with an optional gateway. A null
        /// userIPAddressSmsGateway falls back to the configured address and port, and
        /// userPortSMSGateway is then ignored. Exceptions still reach the caller.
        /// </summary>
        public bool callNumber(string brTel, string userIPAddressSmsGateway, int userPortSMSGateway)
        {
            TcpClient smssender;
            if (userIPAddressSmsGateway == null)
            {
                smssender = new TcpClient(IpAddressSMSGateway, PortSMSGateway);
            }
            else
            {
                smssender = new TcpClient(userIPAddressSmsGateway, userPortSMSGateway);
            }
            NetworkStream ns = smssender.GetStream();
            string message = "p" + brTel + "(";
            Console.WriteLine(message);
            // Translate the passed message into ASCII and store it as a Byte array.
            Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);

            MemoryStream msMessage = new MemoryStream();
            ns.Write(data, 0, data.Length);
            int response = ns.ReadByte();
            while (response != -1)
            {
                msMessage.WriteByte((byte)response);
                response = ns.ReadByte();
            }
            // "NOK" is checked before "BUSY", so a reply that holds both gives false.
            if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("NOK") == -1)
            {
                if (System.Text.Encoding.ASCII.GetString(msMessage.ToArray()).IndexOf("BUSY") != -1)
                {
                    ns.Close();
                    smssender.Close();
                    return true;
                }
                else
                {
                    ns.Close();
                    smssender.Close();
                    return false;
                }
            }
            else
            {
                ns.Close();
                smssender.Close();
                return false;
            }
        }
    }
}
