namespace LorlaNo
{
    /// <summary>
    /// SMS alarm: sends the header picked by isUp and the alarm text to the destination number
    /// through the SMS gateway.
    /// </summary>
    internal class SmsAlarm : AlarmInterface
    {
        private int idAlarma;
        private SMSGatewayCommunicator gateway;
        private string destination;
        private string successHeader;
        private string failedHeader;

        public SmsAlarm(int idAlarma, string gatewayIp, int gatewayPort, string destination, string success, string failure)
        {
            this.idAlarma = idAlarma;
            this.gateway = new SMSGatewayCommunicator(gatewayIp, gatewayPort);
            this.destination = destination;
            this.successHeader = success;
            this.failedHeader = failure;
        }

        public override int getIdAlarma()
        {
            return idAlarma;
        }

        public override int getIdTipa()
        {
            return 2;
        }

        public override string getType()
        {
            return "Sms";
        }

        /// <summary>
        /// Blocks until the gateway answers; a refused or failed send is only logged.
        /// </summary>
        public override void executeAlarm(string alarmText, bool isUp)
        {
            if (!gateway.sendMessage((isUp ? successHeader : failedHeader) + " " + alarmText, destination))
                TextFile.debugWrite(string.Format("SMS alarm {0} to {1} was not sent", idAlarma, destination));
        }
    }
}
