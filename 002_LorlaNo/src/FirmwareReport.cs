/*
 * Holds one row of a firmware report: a router's id, name, group, IP address and firmware string,
 * filled either by the five-argument constructor or property by property after the empty
 * constructor.
 */
namespace LorlaNo
{
    public class FirmwareReport
    {
        public FirmwareReport(int id, string router, string group, string ipaddress, string firmware)
        {
            this.RouterId = id;
            this.Router = router;
            this.Group = group;
            this.IPAddress = ipaddress;
            this.Firmware = firmware;
        }

        public FirmwareReport()
        {
        }

        public int RouterId { get; set; }

        public string Router { get; set; }

        public string Group { get; set; }

        public string IPAddress { get; set; }

        public string Firmware { get; set; }
    }
}
