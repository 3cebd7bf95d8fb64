/*
 * Stands in for a network printer in tests. The constructor starts a listener on a free loopback
 * port and a background thread that serves a single client, records all its bytes and replies
 * through the answer callback. Tests connect to Port, then read Received after the client closes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Honeywell
{
    /// <summary>
    /// Plays a printer on a loopback port: takes one client, keeps every byte it receives and,
    /// each time the bytes received since its last answer make a query it knows, writes the answer.
    /// </summary>
    public sealed class FakePrinter : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and Port reads back the one it chose.
        /// </summary>
        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, string> m_Answer;
        private readonly MemoryStream m_Received = new MemoryStream();
        private readonly Thread m_Thread;

        public FakePrinter(Func<string, string> answer)
        {
            m_Answer = answer;
            m_Listener.Start();
            m_Thread = new Thread(Run) { IsBackground = true };
            m_Thread.Start();
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        /// <summary>Everything received, once the client has closed (or after 15 s).</summary>
        public string Received
        {
            get
            {
                // Waits for Run to end, which happens when the client closes or a read times out,
                // so the snapshot holds the whole exchange.
                m_Thread.Join(15000);
                lock (m_Received) return Encoding.GetEncoding(28591).GetString(m_Received.ToArray());
            }
        }

        private void Run()
        {
            try
            {
                using (TcpClient client = m_Listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 15000;
                    byte[] buffer = new byte[4096];
                    // Holds the text received since the last answer. A query split over two reads
                    // first reaches the callback as a prefix, for which the callback should return
                    // null, and then reaches it whole.
                    string pending = "";
                    int n;
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Locked because Received reads this stream from the test thread.
                        lock (m_Received) m_Received.Write(buffer, 0, n);
                        pending += Encoding.GetEncoding(28591).GetString(buffer, 0, n);
                        string answer = m_Answer(pending);
                        if (answer != null)
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(answer);
                            stream.Write(bytes, 0, bytes.Length);
                            pending = "";
                        }
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }
    }
}
