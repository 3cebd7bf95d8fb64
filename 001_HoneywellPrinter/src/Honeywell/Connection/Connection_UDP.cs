/*
 * Carries this connection over UDP datagrams, either as a client aimed at one IPv4 endpoint or as
 * a server bound to a local port that replies to whichever host sent last. The constructor checks
 * the client address and builds the endpoint; innerOpen then creates the UdpClient, bound for a
 * server or connected for a client. innerRead takes one datagram per call and records its sender,
 * and innerWrite uses that sender for server replies. Close retries for the lock when called from
 * outside but tries only once for internal calls.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace Honeywell.Connection
{
    public class Connection_UDP : ConnectionBase
    {
        UdpClient m_UdpClient;
        IPEndPoint m_EndPoint;
        IPEndPoint m_LastSender;
        /// <summary>
        /// Every constructor overwrites this with the port it is given.
        /// </summary>
        int m_Port = 515;

        protected Connection_UDP(bool isServer, bool isAsync, string targetDevice, int port)
            : base(isServer)
        {
            m_Port = port;
            m_IsAsync = isAsync;

            // A server keeps no endpoint, so m_EndPoint stays null.
            if (IsServerMode == true)
            {
            }
            else
            {

                if (Regex.IsMatch(targetDevice, @"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])$") == false)
                {
                    throw new System.Exception("Invalid IP Address format entered.");
                }
                else
                {
                    try
                    {
                        IPAddress IP = IPAddress.Parse(targetDevice);
                        m_EndPoint = new IPEndPoint(IP, m_Port);

                    }
                    catch
                    {
                        IPHostEntry entry;
                        entry = Dns.GetHostEntry(targetDevice);
                        if (entry == null || entry.AddressList == null || entry.AddressList.Length == 0)
                        {
                            throw new System.Exception(string.Format("Could not find address associated with '{0}'.", targetDevice));
                        }
                        m_EndPoint = new IPEndPoint(entry.AddressList[0], m_Port);
                    }
                }

            }

        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
            }
            catch
            { }
        }


        public static Connection_UDP CreateClient(string targetDevice, int port)
        {
            return new Connection_UDP(false, true, targetDevice, port);
        }

        public static Connection_UDP CreateClient(string targetDevice, int port, bool isAsync)
        {
            return new Connection_UDP(false, isAsync, targetDevice, port);
        }

        public static Connection_UDP CreateServer(int port)
        {
            return new Connection_UDP(true, true, "", port);
        }


        protected override bool HasData
        {
            get
            {
                // Counts bytes already queued on the socket, so it needs the client created by
                // innerOpen.
                return (m_UdpClient.Client.Available > 0);
            }
        }

        protected override bool innerOpen()
        {

            if (IsServerMode == true)
            {
                // A server binds the local port and has no default remote host.
                m_UdpClient = new UdpClient(m_Port);
                m_IsOpen = true;
            }
            else
            {
                m_UdpClient = new UdpClient();
                // Connect sets the default remote host, so the Send overload without an endpoint
                // works.
                m_UdpClient.Connect(m_EndPoint);

                m_IsOpen = true;
                m_IsActive = m_IsOpen;
            }

            return m_IsOpen;
        }

        protected override void Close(bool isInternalCall)
        {
            // An internal call tries the lock once: 0 minus 100 is -100, so there is no sleep and
            // the loop ends. An external call starts at Int32.MaxValue and sleeps 100 ms after
            // each failed try, so in practice it keeps waiting until the lock is free.
            int timeWaitingForLockMS = isInternalCall ? 0 : Int32.MaxValue;
            do
            {
                if (System.Threading.Monitor.TryEnter(m_LockGeneral))
                {
                    try
                    {
                        // Zeroed once the lock is held so the loop ends after this pass, whether
                        // or not the connection was open.
                        timeWaitingForLockMS = 0;
                        if (this.IsOpen)
                        {
                            CloseBase(isInternalCall);
                            try
                            {
                                if (m_UdpClient != null)
                                {
                                    m_UdpClient.Close();
                                }
                            }
                            catch
                            {
                            }
                            // Nulled so that the next innerOpen creates a new socket.
                            m_UdpClient = null;
                            m_IsOpen = false;
                            m_IsActive = false;
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(m_LockGeneral);
                    }
                }
                else
                {
                    timeWaitingForLockMS -= 100;
                    if (timeWaitingForLockMS > 0)
                    {
                        Thread.Sleep(100);
                    }
                }
            } while (timeWaitingForLockMS > 0);
        }

        protected override int innerRead(byte[] buffer)
        {
            byte[] received;

            IPEndPoint RemoteIPEndPoint = null;

            // Blocks until a datagram arrives and returns the whole datagram.
            received = m_UdpClient.Receive(ref RemoteIPEndPoint);

            // Remembers the last sender so that innerWrite replies to it. A server stays open to
            // datagrams from any host.
            if (IsServerMode == true)
            {
                m_LastSender = RemoteIPEndPoint;
            }
            else
            {
                // A client switches its default remote host to the endpoint that answered, so
                // later sends and receives use it.
                m_UdpClient.Connect(RemoteIPEndPoint);
            }

            // Bytes past the buffer are dropped: a 600-byte datagram read into a 512-byte buffer
            // returns 512, and the last 88 bytes are not seen by the next read.
            int count = Math.Min(received.Length, buffer.Length);
            for (int loop = 0; loop < count; loop++)
            {
                buffer[loop] = received[loop];
            }

            return count;
        }

        protected override void innerWrite(byte[] buffer)
        {
            // A server that has not yet received anything has no sender, so it falls back to the
            // Send overload without an endpoint.
            if (IsServerMode == true && m_LastSender != null)
            {
                m_UdpClient.Send(buffer, buffer.Length, m_LastSender);
            }
            else
            {
                m_UdpClient.Send(buffer, buffer.Length);
            }
        }
        protected override bool innerPending()
        {
            return (m_UdpClient.Client.Available > 0);
        }

        protected override bool innerListen()
        {
            bool havePeer = false;

            // Nothing is accepted here; a queued datagram just counts as a peer and stays for
            // innerRead.
            if (this.innerPending())
            {
                havePeer = true;

            }

            return havePeer;
        }

        protected override string ConfigSummary()
        {
            return string.Format("UDP {0}", IsServerMode ? "(Server)" : "(Client)");
        }
        protected override string ConfigCompact()
        {
            string info = "";

            if (m_EndPoint == null)
            {
                info = "No Connection";
            }
            else
            {
                // The compact form is "address: port" for the client target.
                info = string.Format("{0}: {1}", m_EndPoint.Address.ToString(), m_EndPoint.Port);
            }

            return info;
        }
        protected override string ConfigDetail()
        {
            string info = "";

            if (IsServerMode == true)
            {
                info += string.Format("UDP Server Settings\r\n" +
                    "   Port: {0}",
                    m_Port);
            }
            else if (IsClientMode == true)
            {
                info += string.Format("UDP Client Settings\r\n" +
                    "   Target IP: {0}\r\n" +
                    "   Port: {1}",
                    m_EndPoint.Address.ToString(),
                    m_Port);
            }

            return info;
        }
    }
}
