using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Edits the details of one alarm; OK stores them and tells AlarmChanged subscribers which
    /// unit's alarms changed.
    /// </summary>
    public partial class EditSpecificAlarm : Form
    {
        private int idTipaAlarma;
        private int idAlarma;
        private int idRutera;

        public event EventHandler<AlarmChangedArgs> AlarmChanged;

        public EditSpecificAlarm(int idTipaAlarma, int idAlarma, int idRutera)
        {
            InitializeComponent();
            this.idTipaAlarma = idTipaAlarma;
            this.idAlarma = idAlarma;
            this.idRutera = idRutera;
            details.Kind = idTipaAlarma;
            details.LoadAlarm(idAlarma);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            details.Save(idAlarma);
            AlarmChanged?.Invoke(this, new AlarmChangedArgs(idTipaAlarma, idAlarma, idRutera));
            DialogResult = DialogResult.OK;
        }
    }
}
