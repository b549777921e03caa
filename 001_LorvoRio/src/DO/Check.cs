/*
 * Copies the action, action type, router and group ids out of an Arp, PingObject, Snmp or
 * SignalObjekat into one uniform shape, so insertNoMonitoringState can write state_changed rows
 * for any of these check types. The setters are private, so the ids stay as the constructor set
 * them.
 */
using LorvoRio.ARP;
using LorvoRio.DBBR;
using LorvoRio.PING;
using LorvoRio.SNMP;
using LorvoRio.Signal;

namespace LorvoRio.DO
{
    public class Check
    {
        public int ActionTypeId { get; private set; }

        public int ActionId { get; private set; }

        public int RouterId { get; private set; }

        public int GroupId { get; private set; }

        /// <summary>
        /// Type tests run in this order and the first match wins; null or any other OpstiObjekat
        /// leaves all four ids at 0.
        /// </summary>
        public Check(OpstiObjekat objekat)
        {
            if (objekat is Arp)
            {
                ActionId = ((Arp)objekat).IdAkcije;
                ActionTypeId = ((Arp)objekat).idTipaAkcije;
                RouterId = ((Arp)objekat).IdRutera;
                GroupId = ((Arp)objekat).IdGrupe;
            }
            else if (objekat is PingObject)
            {
                ActionId = ((PingObject)objekat).IdAkcije;
                ActionTypeId = ((PingObject)objekat).IdTipaAkcije;
                RouterId = ((PingObject)objekat).IdRutera;
                GroupId = ((PingObject)objekat).IdGrupe;
            }
            else if (objekat is Snmp)
            {
                ActionId = ((Snmp)objekat).IdAkcije;
                ActionTypeId = ((Snmp)objekat).IdTipaAkcije;
                RouterId = ((Snmp)objekat).IdRutera;
                GroupId = ((Snmp)objekat).IdGrupe;
            }
            else if (objekat is SignalObjekat)
            {
                ActionId = ((SignalObjekat)objekat).IdAkcije;
                ActionTypeId = ((SignalObjekat)objekat).IdTipaAkcije;
                RouterId = ((SignalObjekat)objekat).IdRutera;
                GroupId = ((SignalObjekat)objekat).IdGrupe;
            }
        }
    }
}
