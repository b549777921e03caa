/*
 * Saves the settings of each alarm kind (email, SMS, notification, event) into that kind's own
 * table, and links an alarm to a check in alarm_akcija. Each Save sends one parameterized
 * statement followed by SELECT last_insert_rowid() through Scalar, with values bound by position
 * to @p0, @p1 and so on. The id a Save returns is the kind of value alarm_akcija's Insert takes as
 * idAlarma.
 */
namespace LorlaNo.ruterDataSetTableAdapters
{
    // Save stores an alarm's details: a NULL idAlarma inserts a new row, an existing one replaces
    // that row; either way it returns the row's idAlarma.
    public partial class email_alarmTableAdapter
    {
        public long Save(object idAlarma, string smtpAddress, string smtpPort, string username, string password, string messageSubject,
            string senderAddress, string destinationAddress, string successMessage, string failureMessage)
        {
            // Both statements run in one command on the adapter's connection, so last_insert_rowid
            // reads the row this statement wrote. That value is a 64-bit integer, which is why the
            // cast is to long.
            return (long)Scalar("INSERT OR REPLACE INTO email_alarm (idAlarma, smtpAddress, smtpPort, username, password, messageSubject, " +
                "senderAddress, destinationAddress, successMessage, failureMessage) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9); " +
                "SELECT last_insert_rowid()", idAlarma, smtpAddress, smtpPort, username, password, messageSubject,
                senderAddress, destinationAddress, successMessage, failureMessage);
        }
    }

    public partial class sms_alarmTableAdapter
    {
        /// <summary>
        /// Unlike the email adapter's smtpPort, which is a string, the gateway port is bound as a
        /// number.
        /// </summary>
        public long Save(object idAlarma, string smsGatewayIpAddress, long smsGatewayPort, string smsDestination, string successMessage, string failureMessage)
        {
            return (long)Scalar("INSERT OR REPLACE INTO sms_alarm (idAlarma, smsGatewayIpAddress, smsGatewayPort, smsDestination, successMessage, " +
                "failureMessage) VALUES (@p0, @p1, @p2, @p3, @p4, @p5); SELECT last_insert_rowid()",
                idAlarma, smsGatewayIpAddress, smsGatewayPort, smsDestination, successMessage, failureMessage);
        }
    }

    public partial class notify_alarmTableAdapter
    {
        /// <summary>
        /// Notification alarms keep only their two messages; the event adapter below has the same
        /// shape.
        /// </summary>
        public long Save(object idAlarma, string successMessage, string failureMessage)
        {
            return (long)Scalar("INSERT OR REPLACE INTO notify_alarm (idAlarma, successMessage, failureMessage) VALUES (@p0, @p1, @p2); " +
                "SELECT last_insert_rowid()", idAlarma, successMessage, failureMessage);
        }
    }

    public partial class event_alarmTableAdapter
    {
        public long Save(object idAlarma, string successMessage, string failureMessage)
        {
            return (long)Scalar("INSERT OR REPLACE INTO event_alarm (idAlarma, successMessage, failureMessage) VALUES (@p0, @p1, @p2); " +
                "SELECT last_insert_rowid()", idAlarma, successMessage, failureMessage);
        }
    }

    public partial class alarm_akcijaTableAdapter
    {
        /// <summary>
        /// No rowid is read back here, so the caller gets Exec's int result rather than an id.
        /// </summary>
        public int Insert(long idTipaAkcije, long idAkcije, long idTipaAlarma, long idAlarma)
        {
            return Exec("INSERT INTO alarm_akcija (idTipaAkcije, idAkcije, idTipaAlarma, idAlarma) VALUES (@p0, @p1, @p2, @p3)",
                idTipaAkcije, idAkcije, idTipaAlarma, idAlarma);
        }
    }
}
