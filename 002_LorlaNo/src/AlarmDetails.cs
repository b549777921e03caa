using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// The details of one alarm of a kind (1 e-mail, 2 SMS, 3 balloon, 4 event log), as the alarm
    /// forms show and store them in the kind's table.
    /// </summary>
    public partial class AlarmDetails : UserControl
    {
        private int kind;

        public AlarmDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the e-mail fields for kind 1 and the gateway fields for kind 2; every kind has the
        /// two messages.
        /// </summary>
        public int Kind
        {
            get { return kind; }
            set { kind = value; grpEmail.Visible = value == 1; grpSms.Visible = value == 2; }
        }

        public void LoadAlarm(long idAlarma)
        {
            ruterDataSet ds = new ruterDataSet();
            if (kind == 1)
            {
                new email_alarmTableAdapter().FillById(ds.email_alarm, idAlarma);
                ruterDataSet.email_alarmRow r = ds.email_alarm.Rows[0] as ruterDataSet.email_alarmRow;
                txtSmtpAddress.Text = r.smtpAddress; numSmtpPort.Value = int.Parse(r.smtpPort); txtUsername.Text = r.username;
                txtPassword.Text = r.password; txtSubject.Text = r.messageSubject; txtSender.Text = r.senderAddress;
                txtDestination.Text = r.destinationAddress; txtSuccess.Text = r.successMessage; txtFailure.Text = r.failureMessage;
            }
            else if (kind == 2)
            {
                new sms_alarmTableAdapter().FillById(ds.sms_alarm, idAlarma);
                ruterDataSet.sms_alarmRow r = ds.sms_alarm.Rows[0] as ruterDataSet.sms_alarmRow;
                txtGatewayIp.Text = r.smsGatewayIpAddress; numGatewayPort.Value = r.smsGatewayPort; txtNumber.Text = r.smsDestination;
                txtSuccess.Text = r.successMessage; txtFailure.Text = r.failureMessage;
            }
            else if (kind == 3)
            {
                new notify_alarmTableAdapter().FillById(ds.notify_alarm, idAlarma);
                ruterDataSet.notify_alarmRow r = ds.notify_alarm.Rows[0] as ruterDataSet.notify_alarmRow;
                txtSuccess.Text = r.successMessage; txtFailure.Text = r.failureMessage;
            }
            else
            {
                new event_alarmTableAdapter().FillById(ds.event_alarm, idAlarma);
                ruterDataSet.event_alarmRow r = ds.event_alarm.Rows[0] as ruterDataSet.event_alarmRow;
                txtSuccess.Text = r.successMessage; txtFailure.Text = r.failureMessage;
            }
        }

        /// <summary>
        /// Stores the shown details as alarm idAlarma of this kind, or as a new alarm when
        /// idAlarma is 0, and returns the alarm's id.
        /// </summary>
        public long Save(long idAlarma)
        {
            object id = idAlarma == 0 ? (object)DBNull.Value : idAlarma;
            if (kind == 1)
                return new email_alarmTableAdapter().Save(id, txtSmtpAddress.Text, numSmtpPort.Value.ToString(), txtUsername.Text, txtPassword.Text,
                    txtSubject.Text, txtSender.Text, txtDestination.Text, txtSuccess.Text, txtFailure.Text);
            if (kind == 2)
                return new sms_alarmTableAdapter().Save(id, txtGatewayIp.Text, (long)numGatewayPort.Value, txtNumber.Text, txtSuccess.Text, txtFailure.Text);
            if (kind == 3)
                return new notify_alarmTableAdapter().Save(id, txtSuccess.Text, txtFailure.Text);
            return new event_alarmTableAdapter().Save(id, txtSuccess.Text, txtFailure.Text);
        }
    }
}
