/*
 * Sends an alarm as one email over SMTP, reporting type id 1 and type name Email. Server,
 * credentials, addresses, subject and headers come from the constructor and can be changed later
 * through the properties. executeAlarm reads them at call time, builds a new client and message,
 * and starts an asynchronous send. One handler logs the result to the console and another disposes
 * both objects afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.ComponentModel;
using System.Net.Sockets;

namespace LorlaNo
{
    class EmailAlarm : AlarmInterface
    {
        /// <summary>
        /// Type id returned by IdTipaAlarma; getIdTipa returns the literal 1 rather than reading
        /// this field, so the two must be changed together.
        /// </summary>
        private int idTipaAlarma = 1;
        private int idAlarma;
        private String smtpAddress;
        private String messageSubject;
        private int smtpPort;
        private String username;
        private String password;
        private String successHeader;
        private String failedHeader;
        private String senderAddress;
        private String destinationAddress;

        public int IdTipaAlarma
        {
            get { return idTipaAlarma; }
        }

        public int IdAlarma
        {
            set { idAlarma = value; }
            get { return idAlarma; }
        }

        public string SmtpAddress
        {
            set { smtpAddress = value; }
            get { return smtpAddress; }
        }

        public string MessageSubject
        {
            set { messageSubject = value; }
            get { return messageSubject; }
        }

        public int SmtpPort
        {
            set { smtpPort = value; }
            get { return smtpPort; }
        }

        public string Username
        {
            set { username = value; }
            get { return username; }
        }

        public string Password
        {
            set { password = value; }
            get { return password; }
        }

        public string SuccessHeader
        {
            set { successHeader = value; }
            get { return successHeader; }
        }

        public string FailedHeader
        {
            set { failedHeader = value; }
            get { return failedHeader; }
        }

        public string SenderAddress
        {
            set { senderAddress = value; }
            get { return senderAddress; }
        }

        public string DestinationAddress
        {
            get { return destinationAddress; }
            set { destinationAddress = value; }
        }

        /// <summary>
        /// Parameter order differs from field order: subject comes after password, and the success
        /// and failure headers come last. Nothing is validated here, so bad addresses only show up
        /// when executeAlarm builds the MailAddress objects.
        /// </summary>
        public EmailAlarm(int idAlarma, string smtpAddress, int smtpPort, string username, 
            string password, string subject,
            string senderAddress, string dest_address, string success, string failure)
        {
            this.idAlarma = idAlarma;
            this.smtpAddress = smtpAddress;
            this.smtpPort = smtpPort;
            this.username = username;
            this.password = password;
            this.senderAddress = senderAddress;
            this.destinationAddress = dest_address;
            this.messageSubject = subject;
            this.successHeader = success;
            this.failedHeader = failure;
        }

        public override int getIdTipa() {
            return 1;
        }

        public override int getIdAlarma() {
            return IdAlarma;
        }

        public override String getType()
        {
            return ("Email");
        }

        /// <summary>
        /// Returns once the send has started, so a delivery failure never reaches the caller. Only
        /// errors raised while building the client or addresses, such as a malformed
        /// DestinationAddress, are thrown from here.
        /// </summary>
        public override void executeAlarm(String alarmText, Boolean isUp)
        {
                SmtpClient client = new SmtpClient(this.SmtpAddress, this.SmtpPort);
                // Credentials are attached only when a user name is set; otherwise the client
                // connects without authenticating.
                if (!string.IsNullOrEmpty(this.Username))
                    client.Credentials = new System.Net.NetworkCredential(this.Username, this.Password);

                // The sender address is also used as its own display name.
                MailAddress from = new MailAddress(this.SenderAddress, this.SenderAddress, System.Text.Encoding.UTF8);
                MailAddress to = new MailAddress(this.DestinationAddress);
                MailMessage message = new MailMessage(from, to);
                // With isUp true, SuccessHeader "Up" and alarmText "disk full", the body is "Up",
                // then a CRLF line break, then "disk full".
                message.Body = (isUp ? this.successHeader : this.failedHeader) + "\r\n" + alarmText;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                message.Subject = this.messageSubject;
                message.SubjectEncoding = System.Text.Encoding.UTF8;
                client.SendCompleted += new
                SendCompletedEventHandler(SendCompletedCallback);
                // Disposal waits for SendCompleted because the message and client must stay alive
                // while the send runs. Creating a new client on each call also keeps a second
                // SendAsync from overlapping a pending one.
                client.SendCompleted += (s, e) => { message.Dispose(); client.Dispose(); };
                String userState = "alarm message";
                client.SendAsync(message, userState);
           
        }

        /// <summary>
        /// Reports only to the console; the caller of executeAlarm is never told whether the send
        /// succeeded.
        /// </summary>
        private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            String token = (string)e.UserState;
            if (e.Error != null)
            {
                Console.WriteLine(e.Error.Message);
                Console.WriteLine("Error sending mail");
            }
            else
            {
                Console.WriteLine("Mail sent...");
            }
        }
    }
}
