// Stand-in support: where the Bluetooth serial port of the stand-in is found. The remote device
// is a TCP endpoint on this machine named by the environment variable BT_SPP_ENDPOINT
// ("host:port", default 127.0.0.1:9101); a client connects to it and a listener listens on it.
using System;
using System.Net;

namespace InTheHand.Net
{
    internal static class SppEndpoint
    {
        public const string Variable = "BT_SPP_ENDPOINT";
        public const string Default = "127.0.0.1:9101";

        public static IPEndPoint Get()
        {
            string text = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(text)) text = Default;
            int colon = text.LastIndexOf(':');
            if (colon <= 0) throw new FormatException(Variable + " must be host:port, not " + text);
            string host = text.Substring(0, colon);
            int port = int.Parse(text.Substring(colon + 1));
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
                address = Dns.GetHostAddresses(host)[0];
            return new IPEndPoint(address, port);
        }
    }
}
