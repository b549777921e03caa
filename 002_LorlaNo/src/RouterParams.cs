using System.Text;

namespace LorlaNo
{
    /// <summary>
    /// A unit's status as its router reports it (the info panel), plus the current unit and group
    /// the other grids work on.
    ///
    /// Reply to opcode 4,4 (the payload of its 0x84 blocks, joined): ASCII text, one "Key=Value"
    /// per line, lines ended by "\n" (a "\r" before it is dropped). Keys are the property names
    /// below: Model, FirmwareVersion, KernelVersion, KernelRelease, UpTime, IPAddress, SubnetMask,
    /// Broadcast, MACAddress, ProductInfo (modem model), RouterID (modem serial number),
    /// RevisionInfo, OperatorInfo, CellID, Signal_info, WanAddress, PrimaryDns, SecondaryDns,
    /// ActivityTime. UpTime and ActivityTime are seconds, Signal_info is dBm, both as numbers.
    /// Unknown keys are ignored; a key not sent stays null. Example: "Model=X1\nUpTime=93784\n".
    /// </summary>
    public class RouterParams
    {
        public static int currentRouterId;
        public static int currentGroupId;

        public long IDRutera { get; set; }
        public string Model { get; set; }
        public string FirmwareVersion { get; set; }
        public string KernelVersion { get; set; }
        public string KernelRelease { get; set; }
        public string UpTime { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Broadcast { get; set; }
        public string MACAddress { get; set; }
        public string ProductInfo { get; set; }
        public string RouterID { get; set; }
        public string RevisionInfo { get; set; }
        public string OperatorInfo { get; set; }
        public string CellID { get; set; }
        public string Signal_info { get; set; }
        public string WanAddress { get; set; }
        public string PrimaryDns { get; set; }
        public string SecondaryDns { get; set; }
        public string ActivityTime { get; set; }
        public string LastInfo { get; set; }

        public RouterParams() { }

        public RouterParams(byte[] data)
        {
            foreach (string line in Encoding.ASCII.GetString(data).Split('\n'))
            {
                int i = line.IndexOf('=');
                var p = i > 0 && line.Substring(0, i) != "LastInfo" ? GetType().GetProperty(line.Substring(0, i)) : null;
                if (p != null && p.PropertyType == typeof(string))
                    p.SetValue(this, line.Substring(i + 1).TrimEnd('\r'), null);
            }
        }
    }
}
