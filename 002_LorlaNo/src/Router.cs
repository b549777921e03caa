namespace LorlaNo
{
    /// <summary>
    /// A router that answered the scan's enquiry (Broadcast.parseEnquiryResponse): its address,
    /// netmask and serial number (imei), and its mobile dial-up settings.
    /// </summary>
    internal class Router
    {
        public bool enable, start;
        public string auth, dialString, imei, initialString, ipAddress, netmask, password, provider, retry, username;
    }
}
