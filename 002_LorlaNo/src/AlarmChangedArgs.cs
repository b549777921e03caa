/*
 * Carries an alarm type, an alarm id and a rutera id as event data; the constructor fills the
 * three settable properties in that order.
 */
using System;

namespace LorlaNo
{

    public class AlarmChangedArgs : EventArgs
    {
        public int AlarmType { get; set; }
        public int IdAlarma { get; set; }
        public int IdRutera { get; set; }

        public AlarmChangedArgs(int alarmType, int idAlarma, int idRutera)
        {

            this.AlarmType = alarmType;
            this.IdAlarma = idAlarma;
            this.IdRutera = idRutera;

        }
    }

}
