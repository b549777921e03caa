using System.Diagnostics;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Event log alarm: writes the header picked by isUp and the alarm text to the system event
    /// log, under the product's name as the source.
    /// </summary>
    internal class EventLogAlarm : AlarmInterface
    {
        private int idAlarma;
        private EventLogEntryType type;
        private string successHeader;
        private string failedHeader;

        public EventLogAlarm(int idAlarma, EventLogEntryType type, string success, string failure)
        {
            this.idAlarma = idAlarma;
            this.type = type;
            this.successHeader = success;
            this.failedHeader = failure;
        }

        public override int getIdAlarma()
        {
            return idAlarma;
        }

        public override int getIdTipa()
        {
            return 4;
        }

        public override string getType()
        {
            return "EventLog";
        }

        public override void executeAlarm(string alarmText, bool isUp)
        {
            EventLog.WriteEntry(Application.ProductName, (isUp ? successHeader : failedHeader) + "\r\n" + alarmText, type);
        }
    }
}
