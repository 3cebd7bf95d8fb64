/*
 * Implements ConnectionBase over TCP, either as a client that connects to one IPv4 address or as a
 * server that listens on a port and accepts a client. The static factories choose the mode. The
 * constructor resolves the client endpoint, innerOpen creates the socket or listener, innerListen
 * accepts a pending client in server mode, and innerRead and innerWrite move bytes over the shared
 * network stream. Close takes m_LockGeneral and tears down the stream, client and listener,
 * keeping the listener while m_Reconnecting is set.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using Honeywell.Connection;


namespace Honeywell.Connection
{
    /// <summary>Connection_TCP</summary>
    public class Connection_TCP : ConnectionBase
    {
        #region -  Instance Variables  -
        private TcpListener m_TcpListener = null;
        private TcpClient m_TcpClient = null;
        private NetworkStream m_NetworkStream = null;
        private IPEndPoint m_EndPoint = null;
        /// <summary>
        /// The initial 515 is always replaced by the port passed to the constructor.
        /// </summary>
        private int m_Port = 515;
        #endregion


        #region -  Constructors  -
        protected Connection_TCP(bool isServer, bool isAsync, string targetDevice, int port)
            : base(isServer)
        {
            m_Port = port;
            m_IsAsync = isAsync;

            // Server mode needs no target, so validation and endpoint resolution are skipped and
            // m_EndPoint stays null.
            if (IsServerMode) { return; }

            // Accepts only four dot-separated numbers from 0 to 255. An octet of 256, or a host
            // name, fails here and throws before any lookup.
            if (!Regex.IsMatch(targetDevice,
                               @"^([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                 @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                 @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
                                 @"([01]?\d\d?|2[0-4]\d|25[0-5])$"))
            {
                throw (new Exception("Invalid IP Address format entered."));
            }

            IPHostEntry hostInfo;
            try
            {
                IPAddress ipAddress = IPAddress.Parse(targetDevice);
                m_EndPoint = new IPEndPoint(ipAddress, m_Port);
            }
            catch
            {
                // Used only if IPAddress.Parse throws. The first address in the DNS result is
                // taken, and an empty result throws.
                hostInfo = Dns.GetHostEntry(targetDevice);
                if ((hostInfo == null) || (hostInfo.AddressList == null) || (hostInfo.AddressList.Length == 0))
                    throw new Exception(string.Format("Could not find address associated with '{0}'.", targetDevice));
                m_EndPoint = new IPEndPoint(hostInfo.AddressList[0], m_Port);
            }
        }
        #endregion


        #region -  Destructors  -
        protected override void Dispose(bool disposing)
        {
            // Exceptions from base disposal are swallowed so Dispose never throws from here.
            try { base.Dispose(disposing); } catch { }
        }
        #endregion


        #region -  Factory Methods  -
        public static Connection_TCP CreateClient(string targetDevice, int port)
        {
            // This overload always creates an asynchronous client.
            return new Connection_TCP(false, true, targetDevice, port);
        }

        /// <remarks>Use this method when creating a connection to a 'DebugServer'</remarks>
        public static Connection_TCP CreateClient(string targetDevice, int port, bool isAsync)
        {
            return new Connection_TCP(false, isAsync, targetDevice, port);
        }
        public static Connection_TCP CreateServer(int port)
        {
            // The empty target is never examined because server mode returns early in the
            // constructor.
            return new Connection_TCP(true, true, "", port);
        }
        #endregion


        #region -  Properties  -
        public string RemoteEnd
        {
            // Reports "-none-" until a client exists, whether it came from innerOpen or from an
            // accepted connection.
            get { return (m_TcpClient != null) ? (m_TcpClient.Client.RemoteEndPoint.ToString()) : "-none-"; }
        }

        /// <summary>
        /// Requires a stream from innerOpen or innerListen, since m_NetworkStream is null before
        /// either and after Close.
        /// </summary>
        protected override bool HasData { get { return m_NetworkStream.DataAvailable; } }
        #endregion


        #region -  Public Methods  -
        protected override bool innerOpen()
        {
            if (IsServerMode)
            {
                // During a reconnect the existing listener, which Close leaves running, is reused
                // instead of binding the port again.
                if (!m_Reconnecting)
                {
                    m_TcpListener = new TcpListener(IPAddress.Any, m_Port);
                    m_TcpListener.Start();
                }
                // In server mode the connection counts as open once listening, but m_IsActive is
                // not set until a client is handled elsewhere.
                m_IsOpen = true;
            }
            else
            {
                m_TcpClient = new TcpClient();
                m_TcpClient.Connect(m_EndPoint);
                m_NetworkStream = m_TcpClient.GetStream();
                // Connect blocks until it succeeds or throws, and the connection counts as open
                // only if the stream can be read.
                m_IsOpen = ((m_NetworkStream != null) && (m_NetworkStream.CanRead));
                m_IsActive = m_IsOpen;
            }
            return m_IsOpen;
        }
        #endregion


        #region -  Protected Methods  -
        protected override void Close(bool isInternalCall)
        {
            // An internal call makes a single attempt at the lock. An external call keeps retrying
            // every 100 ms until the lock is taken.
            int iTimeOut = (isInternalCall) ? (0) : (int.MaxValue);
            do
            {
                // If the lock is busy during an internal call, iTimeOut drops from 0 to -100, no
                // sleep happens, the loop ends and nothing is closed.
                if (Monitor.TryEnter(m_LockGeneral))
                {
                    try
                    {
                        // Taking the lock ends the loop after this pass.
                        iTimeOut = 0;

                        if (IsOpen)
                        {
                            CloseBase(isInternalCall);

                            // Each resource is closed in its own try so a failure on one does not
                            // stop the others from closing.
                            try { if (m_NetworkStream != null) m_NetworkStream.Close(); }
                            catch { }

                            try { if (m_TcpClient != null) { m_TcpClient.Close(); } }
                            catch { }

                            // The listener is stopped and released only when not reconnecting,
                            // which lets innerOpen reuse it.
                            try { if ((!m_Reconnecting) && (m_TcpListener != null)) { m_TcpListener.Stop(); } }
                            catch { }

                            m_NetworkStream = null;
                            m_TcpClient = null;
                            if (!m_Reconnecting) { m_TcpListener = null; }
                            m_IsOpen = false;
                            m_IsActive = false;
                        }
                    }
                    catch {; }
                    finally
                    {
                        Monitor.Exit(m_LockGeneral);
                    }
                }
                else
                {
                    iTimeOut -= 100;
                    if (iTimeOut > 0) { Thread.Sleep(100); }
                }
            }
            while (iTimeOut > 0);
        }


        protected override int innerRead(byte[] buffer)
        {
            // Returns the number of bytes actually read, which may be fewer than buffer.Length.
            // NetworkStream returns 0 once the remote side has closed.
            return m_NetworkStream.Read(buffer, 0, buffer.Length);
        }

        protected override void innerWrite(byte[] buffer)
        {
            m_NetworkStream.Write(buffer, 0, buffer.Length);
            // for some slower computers/devices we are sending/shutting-down the connection too quickly...
            // we need to make the code block and wait for all data to be flushed to the network port,
            // and only then close the network connection.
            // we will ensure this by calling the 'Flush()' method, and to be safe
            // we also call write(0) after the 'actual' write.
            m_NetworkStream.Flush(); m_NetworkStream.Write(buffer, 0, 0);
        }

        protected override bool innerPending()
        {
            // Only valid in server mode after innerOpen has created the listener.
            return m_TcpListener.Pending();
        }

        protected override bool innerListen()
        {
            bool result = false;

            // AcceptTcpClient is called only when a connection is already pending, so this method
            // does not block waiting for one.
            if (innerPending())
            {
                // The accepted client replaces m_TcpClient, so only one remote end is held at a
                // time.
                m_TcpClient = m_TcpListener.AcceptTcpClient();
                m_NetworkStream = m_TcpClient.GetStream();
                result = true;
            }

            return result;
        }

        protected override string ConfigSummary()
        {
            return string.Format("TCP {0}", IsServerMode ? "(Server)" : "(Client)");
        }

        protected override string ConfigCompact()
        {
            string s = "";
            // In server mode m_EndPoint is never set, so this always reports "No Connection"
            // there.
            if (m_EndPoint == null)
            {
                s = "No Connection";
            }
            else
            {
                s = string.Format("{0}: {1}", m_EndPoint.Address.ToString(), m_EndPoint.Port);
            }
            return s;
        }

        protected override string ConfigDetail()
        {
            string s = "";
            if (IsServerMode)
            {
                s += string.Format("TCP Server Settings\r\n   Port: {0}", m_Port);
            }
            else if (IsClientMode)
            {
                // Client mode always has m_EndPoint set, because the constructor either assigns it
                // or throws.
                s += string.Format("TCP Client Settings\r\n   Target IP: {0}\r\n   Port: {1}",
                    m_EndPoint.Address.ToString(), m_EndPoint.Port);
            }
            // Returns an empty string if the connection is in neither server nor client mode.
            return s;
        }

        #endregion

    }
}
