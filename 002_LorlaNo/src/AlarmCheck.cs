using System;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    /// <summary>
    /// Adds one alarm of a kind (1 e-mail, 2 SMS, 3 balloon, 4 event log) to one check.
    /// </summary>
    public partial class AlarmCheck : Form
    {
        private long idTipaAkcije;
        private long idAkcije;

        public AlarmCheck(long idTipaAkcije, long idAkcije, int alarmType)
        {
            InitializeComponent();
            this.idTipaAkcije = idTipaAkcije;
            this.idAkcije = idAkcije;
            details.Kind = alarmType;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            new alarm_akcijaTableAdapter().Insert(idTipaAkcije, idAkcije, details.Kind, details.Save(0));
            DialogResult = DialogResult.OK;
        }
    }
}
