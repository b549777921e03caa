/*
 * Implements an alarm action that reports a status change as a Windows tray balloon. The
 * constructor takes the alarm id, the NotifyIcon to drive and two header strings. executeAlarm
 * picks the success or failure header from isUp, puts it in front of the alarm text and shows the
 * balloon. The NotifyIcon comes from the caller, so every call overwrites that icon's balloon
 * title and text.
 */
namespace LorlaNo
{
    using System.Windows.Forms;

    internal class NotifyAlarm : AlarmInterface
    {
        private int idAlarma;
        private int idTipaAlarma = 3;
        private MainForm _form;
        private NotifyIcon nf;
        private string successHeader;
        private string failedHeader;

        public NotifyAlarm(int idAlarma, NotifyIcon nf, string success, string failed)
        {
            this.idAlarma = idAlarma;
            this.nf = nf;
            this.successHeader = success;
            this.failedHeader = failed;
        }

        public override int getIdAlarma()
        {
            return this.IdAlarma;
        }

        /// <summary>
        /// Returns the literal 3, the same value idTipaAlarma starts with; that field has no setter
        /// and is only set by its initializer, so both report 3.
        /// </summary>
        public override int getIdTipa()
        {
            return 3;
        }

        public override string getType()
        {
            return "Notify";
        }

        public int IdTipaAlarma
        {
            get
            {
                return this.idTipaAlarma;
            }
        }

        public int IdAlarma
        {
            get
            {
                return this.idAlarma;
            }
            set
            {
                this.idAlarma = value;
            }
        }

        public string SuccessHeader
        {
            get
            {
                return this.successHeader;
            }
            set
            {
                this.successHeader = value;
            }
        }

        public string FailedHeader
        {
            get
            {
                return this.failedHeader;
            }
            set
            {
                this.failedHeader = value;
            }
        }

        public MainForm Form
        {
            get
            {
                return this._form;
            }
            set
            {
                this._form = value;
            }
        }

        /// <summary>
        /// Example: with success header "Up" and alarmText "router1", isUp true gives the balloon
        /// text "Up", a line break, then "router1"; isUp false uses the failure header instead.
        /// </summary>
        public override void executeAlarm(string alarmText, bool isUp)
        {
            if (isUp)
            {
                this.nf.BalloonTipText = this.successHeader + "\r\n" + alarmText;
            }
            else
            {
                this.nf.BalloonTipText = this.failedHeader + "\r\n" + alarmText;
            }
            // The title is the manufacturer name from Program.ProductData followed by " Monitor".
            this.nf.BalloonTipTitle = string.Format("{0} Monitor", Program.ProductData.Manufactor);
            // The argument is the balloon timeout in milliseconds.
            this.nf.ShowBalloonTip(3000);
        }
    }
}
