using System;
using System.Net.NetworkInformation;
using System.Text;
using UtilsBaseCF12;

namespace UtilsBaseCF12.Sockets
{
    /// <summary>
    ///Usage of class Ping to check if a host on the network answers.
    /// </summary>
    public class PingExample
    {
        /// <summary>
        /// args[0] must hold the host name or address. One ping is sent, and details are logged
        /// only when it succeeds.
        /// </summary>
        public static void Main(string[] args)
        {
            Statics.Log.EscreveLog("-----start ping teste----");
                Ping pingSender = new Ping();

                // Set the DontFragment flag in the datagram packet header.
                PingOptions options = new PingOptions();
                // With DontFragment set, the 32-byte packet fails instead of being split when a
                // hop cannot carry it whole.
                options.DontFragment = true;

                // Create string of 32 bytes of data to be transmitted.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);

                // Timeout in milliseconds; a reply slower than 120 ms counts as a failure.
                int timeout = 120;


                PingReply reply = pingSender.Send(args[0], timeout, buffer, options);

                if (reply.Status == IPStatus.Success)
                {
                    Statics.Log.EscreveLog("Address: " + reply.Address.ToString());
                    Statics.Log.EscreveLog("Time to live: " + reply.Options.Ttl);
                    Statics.Log.EscreveLog("Don't fragment: " + reply.Options.DontFragment);
                    Statics.Log.EscreveLog("Buffer size: " + reply.Buffer.Length);
                }
        }
    }
}
