namespace LorlaNo
{
    /// <summary>
    /// The page AddCheck opens with (0 ping, 1 SNMP, 2 ARP; 3, signal level, is passed as a
    /// literal), and erroLogCheck, AlarmFormDialog's alarm type 4 (system event log).
    /// </summary>
    enum Type_checks { pingCheck = 0, snmpCheck = 1, arpCheck = 2, erroLogCheck = 4 }
}
