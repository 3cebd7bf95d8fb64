// Stand-in for 32feet's InTheHand.Net.Sockets: BluetoothClient and BluetoothListener over the
// loopback TCP endpoint of SppEndpoint, so GetStream() is a real NetworkStream.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient : IDisposable
    {
        private TcpClient m_Client;
        private readonly Dictionary<string, string> m_Pins = new Dictionary<string, string>();

        public BluetoothClient()
        {
            m_Client = new TcpClient();
        }

        internal BluetoothClient(TcpClient accepted)
        {
            m_Client = accepted;
        }

        /// <summary>
        /// Keeps the PIN for the address; the TCP link asks for none.
        /// </summary>
        public void SetPin(BluetoothAddress device, string pin)
        {
            m_Pins[device.ToString()] = pin;
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            if (remoteEP == null) throw new ArgumentNullException("remoteEP");
            // Only null is checked here; the address and service in remoteEP are ignored, unlike
            // 32feet, which connects to that device.
            m_Client.Connect(SppEndpoint.Get());
        }

        public bool Connected
        {
            get { return m_Client != null && m_Client.Connected; }
        }

        public NetworkStream GetStream()
        {
            return m_Client.GetStream();
        }

        public void Close()
        {
            if (m_Client != null) m_Client.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class BluetoothListener
    {
        private readonly Guid m_Service;
        private TcpListener m_Listener;

        public BluetoothListener(Guid service)
        {
            m_Service = service;
        }

        public void Start()
        {
            // The service Guid is ignored in this stub; 32feet listens for that service and
            // advertises it.
            m_Listener = new TcpListener(SppEndpoint.Get());
            m_Listener.Start();
        }

        public bool Pending()
        {
            return m_Listener.Pending();
        }

        public BluetoothClient AcceptBluetoothClient()
        {
            return new BluetoothClient(m_Listener.AcceptTcpClient());
        }
    }
}
