namespace LorlaNo
{
    /// <summary>
    /// An alarm attached to a unit's checks. getIdTipa is the alarm type (1 e-mail, 2 SMS, 3 tray
    /// notice, 4 event log), getIdAlarma its row in that type's table; executeAlarm sends the text,
    /// with isUp telling recovery from failure.
    /// </summary>
    internal abstract class AlarmInterface
    {
        public abstract int getIdAlarma();
        public abstract int getIdTipa();
        public abstract string getType();
        public abstract void executeAlarm(string alarmText, bool isUp);
    }
}
