/*
 * Carries this connection over a Bluetooth serial-port (SPP) link, either as a client that
 * connects to one remote address or as a server that waits for a peer on the local radio. The
 * factory methods choose the mode; the constructor then builds a listener for a server or a remote
 * endpoint for a client. innerOpen creates the BluetoothClient, and a client connects and takes
 * its NetworkStream at once, while a server gets its stream only when innerListen accepts a
 * pending peer. HasData, innerRead and innerWrite all go through m_NetworkStream, so they need a
 * client open or a server listen to have succeeded first. Close releases the stream and client
 * under m_LockGeneral, and PairDevice either asks the stack to pair with a PIN or writes a
 * trusted-device entry to the registry.
 */
using System;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Net.Sockets;
using Microsoft.Win32;



namespace Honeywell.Connection
{
    public class Connection_Bluetooth32Feet : ConnectionBase
    {
        // Bluetooth Specific Objects
        private BluetoothListener m_BluetoothListener;  // used when is Server
        private BluetoothClient m_BluetoothClient;  // used when in Client or Server
        private NetworkStream m_NetworkStream;
        /// <summary>
        /// Set only by the client constructor and null in server mode, which is why RemoteAddress,
        /// ConfigCompact and ClearPassKey check it.
        /// </summary>
        private BluetoothEndPoint m_btEndPoint; // used only when in Client

        /// <summary>
        /// When in server mode this property gets or sets if the LOCAL bluetooth device is discoverable.
        /// </summary>
        public bool IsDiscoverable
        {
            get
            {
                // Reports true only when the radio mode is exactly Discoverable, not merely
                // Connectable.
                return (BluetoothRadio.PrimaryRadio.Mode == RadioMode.Discoverable);
            }
            set
            {
                if (value == true)
                {
                    BluetoothRadio.PrimaryRadio.Mode = RadioMode.Discoverable;
                }
                else if (BluetoothRadio.PrimaryRadio.Mode == RadioMode.Discoverable)
                {
                    BluetoothRadio.PrimaryRadio.Mode = RadioMode.Connectable;
                }
            }
        }

        /// <summary>
        /// When in server mode this property gets or sets if the LOCAL bluetooth device is connectable.
        /// </summary>
        public bool IsConnectable
        {
            get
            {
                return (BluetoothRadio.PrimaryRadio.Mode != RadioMode.PowerOff);
            }
            set
            {
                if (value == true)
                {
                    // Setting true never lowers a discoverable radio, and the getter counts
                    // Discoverable as connectable because only PowerOff reads as false.
                    if (BluetoothRadio.PrimaryRadio.Mode != RadioMode.Discoverable)
                    {
                        BluetoothRadio.PrimaryRadio.Mode = RadioMode.Connectable;
                    }
                }
                else
                {
                    // Powering off also makes IsDiscoverable read false.
                    BluetoothRadio.PrimaryRadio.Mode = RadioMode.PowerOff;
                }
            }
        }

        /// <summary>
        /// When in server mode this property gets the LOCAL bluetooth device's name.
        /// </summary>
        public string LocalDeviceName
        {
            get
            {
                return BluetoothRadio.PrimaryRadio.Name;
            }
        }

        /// <summary>
        /// When in client mode this property gets the LOCAL bluetooth device's MAC address.
        /// </summary>
        public string LocalAddress
        {
            get
            {
                return BluetoothRadio.PrimaryRadio.LocalAddress.ToString("C");
            }
        }

        /// <summary>
        /// When in client mode this property gets the REMOTE bluetooth device's MAC address.
        /// </summary>
        public string RemoteAddress
        {
            get
            {
                // An all-zero placeholder is returned when there is no endpoint, as in server
                // mode.
                string RemoteAddress = "00:00:00:00:00:00";
                if (m_btEndPoint != null)
                {
                    RemoteAddress = m_btEndPoint.Address.ToString("C");
                }
                return RemoteAddress;
            }
        }


        /// <summary>
        /// An empty pass key means no PIN is registered before connecting; the constructor, PassKey
        /// and ClearPassKey set it, and innerOpen reads it.
        /// </summary>
        string m_PassKey = "";

        protected Connection_Bluetooth32Feet(bool isServer, bool isAsync, string targetDevice, string passKey, Guid btService)
            : base(isServer)
        {
            m_IsAsync = isAsync;

            if (IsServerMode)
            {
                // A server only prepares the listener here; the listener starts and the client is
                // created in innerOpen.
                m_BluetoothListener = new BluetoothListener(btService);
            }
            else
            {
                m_PassKey = passKey;
                // Parse throws on a malformed address, so a bad targetDevice fails at construction
                // rather than at open.
                BluetoothAddress targetAddress = BluetoothAddress.Parse(targetDevice);
                m_btEndPoint = new BluetoothEndPoint(targetAddress, btService);

            }
        }
        /// <summary>
        /// Only the client is disposed here, and only when disposing is true; any exception from
        /// the base Dispose is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_BluetoothClient != null)
            {
                m_BluetoothClient.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch
            { }
        }



        /// <summary>
        /// Every client factory uses the SerialPort service; overloads without isAsync default to
        /// asynchronous, and overloads without passKey use an empty key, so no PIN is set.
        /// </summary>
        public static Connection_Bluetooth32Feet CreateClient(string targetDevice)
        {
            return new Connection_Bluetooth32Feet(false, true, targetDevice, "", BluetoothService.SerialPort);
        }
        public static Connection_Bluetooth32Feet CreateClient(string targetDevice, bool isAsync)
        {
            return new Connection_Bluetooth32Feet(false, isAsync, targetDevice, "", BluetoothService.SerialPort);
        }
        public static Connection_Bluetooth32Feet CreateClient(string targetDevice, string passKey)
        {
            return new Connection_Bluetooth32Feet(false, true, targetDevice, passKey, BluetoothService.SerialPort);
        }
        public static Connection_Bluetooth32Feet CreateClient(string targetDevice, string passKey, bool isAsync)
        {
            return new Connection_Bluetooth32Feet(false, isAsync, targetDevice, passKey, BluetoothService.SerialPort);
        }


        /// <summary>
        /// A server has no target device or pass key and always runs asynchronously on the
        /// SerialPort service.
        /// </summary>
        public static Connection_Bluetooth32Feet CreateServer()
        {
            return new Connection_Bluetooth32Feet(true, true, "", "", BluetoothService.SerialPort);
        }


        protected override bool innerOpen()
        {
            if (IsServerMode == true)
            {
                // On a reconnect the existing client and the started listener are kept, and only
                // the open flag is set again; a server does not set m_IsActive here, because the
                // peer arrives through innerListen.
                if (m_Reconnecting == false)
                {
                    m_BluetoothClient = new BluetoothClient();
                    m_BluetoothListener.Start();
                }
                m_IsOpen = true;
            }
            else
            {
                m_BluetoothClient = new BluetoothClient();
                // The PIN is registered for the endpoint before Connect, so it is in place when
                // the link is set up.
                if (m_PassKey != "")
                {
                    m_BluetoothClient.SetPin(m_btEndPoint.Address, m_PassKey);
                }

                m_BluetoothClient.Connect(m_btEndPoint);

                m_NetworkStream = m_BluetoothClient.GetStream();
                // Open and active both follow the client's Connected state after Connect returns.
                m_IsOpen = m_BluetoothClient.Connected;
                m_IsActive = m_IsOpen;
            }

            return m_IsOpen;
        }

        protected override bool HasData
        {
            get
            {
                // Needs a stream, which exists only after a client open or a successful server
                // listen.
                return m_NetworkStream.DataAvailable;
            }
        }


        protected override void Close(bool isInternalCall)
        {
            // TryEnter does not wait, so if another thread holds m_LockGeneral this Close does
            // nothing and the connection stays open.
            if (System.Threading.Monitor.TryEnter(m_LockGeneral))
            {
                try
                {
                    if (this.IsOpen)
                    {
                        // The stream and the client are each closed in their own try so that a
                        // failure in one still lets the other close; both fields are then nulled,
                        // so the next innerOpen builds a fresh client.
                        CloseBase(isInternalCall);
                        try
                        {
                            if (m_NetworkStream != null)
                            {
                                m_NetworkStream.Close();
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (m_BluetoothClient != null)
                            {
                                m_BluetoothClient.Close();
                            }
                        }
                        catch
                        {
                        }
                        m_NetworkStream = null;
                        m_BluetoothClient = null;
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
        }
        protected override int innerRead(byte[] buffer)
        {
            // Returns how many bytes were read, which can be fewer than the buffer length.
            return m_NetworkStream.Read(buffer, 0, buffer.Length);
        }

        protected override void innerWrite(byte[] buffer)
        {
            m_NetworkStream.Write(buffer, 0, buffer.Length);
            m_NetworkStream.Flush();

            m_NetworkStream.Write(buffer, 0, 0);
        }


        protected override bool innerPending()
        {
            // m_BluetoothListener is created only in server mode.
            return m_BluetoothListener.Pending();
        }

        protected override bool innerListen()
        {
            bool havePeer = false;

            // A peer is accepted only when one is pending, so this call does not block; the
            // accepted client replaces the one made in innerOpen.
            if (this.innerPending())
            {
                m_BluetoothClient = m_BluetoothListener.AcceptBluetoothClient();
                m_NetworkStream = m_BluetoothClient.GetStream();
                havePeer = true;
            }

            return havePeer;
        }


        /// <summary>
        /// Keeps the text before the first space, splits it on ':' and returns null unless there
        /// are exactly six hex pieces; "00:11:22:33:44:55 name" gives
        /// {0x55,0x44,0x33,0x22,0x11,0x00}.
        /// </summary>
        private byte[] GetBTAddress(string textVersion)
        {
            byte[] address = null;
            if (textVersion.IndexOf(' ') != -1)
            {
                textVersion = textVersion.Substring(0, textVersion.IndexOf(' '));
            }

            string[] pieces = textVersion.Split(new char[] { ':' });
            if (pieces.Length == 6)
            {
                address = new byte[6];
                for (int loop = 0; loop < 6; loop++)
                {
                    // Bytes must be in reverse order
                    address[5 - loop] = (byte)short.Parse(pieces[loop], System.Globalization.NumberStyles.HexNumber);
                }
            }
            return address;
        }



        /// <summary>
        /// With a pass key this passes the request to BluetoothSecurity.PairRequest; without one it
        /// connects over SPP and writes name, trusted flag, class and the first SPP service record
        /// under HKLM Software\Microsoft\Bluetooth\Device\&lt;address&gt;. It returns true only
        /// when every step completes, and any exception leaves it false.
        /// </summary>
        public bool PairDevice(BluetoothAddress deviceAddress, string passKey)
        {
            bool pair = false;

            if (passKey != "" && passKey != null)
            {
                pair = BluetoothSecurity.PairRequest(deviceAddress, passKey);
            }
            else
            {
                try
                {


                    Guid guid = BluetoothService.SerialPort;
                    BluetoothEndPoint ep = new BluetoothEndPoint(deviceAddress, guid);
                    BluetoothClient bc = new BluetoothClient();
                    BluetoothDeviceInfo device = new BluetoothDeviceInfo(deviceAddress);

                    bc.Connect(ep);
                    RegistryKey r1 = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Bluetooth\Device");
                    RegistryKey device1 = r1.CreateSubKey(deviceAddress.ToString());
                    device1.SetValue("name", device.DeviceName);
                    device1.SetValue("trusted", 0x01);
                    device1.SetValue("class", device.ClassOfDevice.GetHashCode());
                    RegistryKey services = device1.CreateSubKey(@"Services");

                    ServiceRecord[] records = device.GetServiceRecords(BluetoothService.SerialPort);

                    // A device with no SPP record gets no service entry but still reports success.
                    if (records.Length > 0)
                    {
                        byte[] srData = records[0].SourceBytes;

                        RegistryKey newKey = services.CreateSubKey(BluetoothService.SerialPort.ToString());
                        newKey.SetValue("sdprecord", srData);
                        newKey.SetValue("Name", "Serial Port");
                        newKey.SetValue("enabled", 0x1);


                        int channel = ServiceRecordHelper.GetRfcommChannelNumber(records[0]);
                        // If the record has no RFCOMM channel, the method tries to remove the
                        // device key tree and returns false.
                        if (channel != -1)
                        {
                            newKey.SetValue("channel", 0x014B0000 + channel);
                        }
                        else
                        {
                            Registry.LocalMachine.DeleteSubKeyTree(device1.Name);
                            return pair;
                        }

                        newKey.Close();

                    }
                    services.Close();
                    device1.Close();
                    r1.Close();
                    bc.Close();
                    pair = true;

                }
                catch (Exception ex)
                {

                }


            }
            return pair;
        }
        protected override string ConfigSummary()
        {
            return string.Format("Bluetooth {0}", IsServerMode ? "(Server)" : "(Client)");
        }
        protected override string ConfigCompact()
        {
            string info = "";

            // A server has no endpoint, so its compact text is "No Connection".
            if (m_btEndPoint == null)
            {
                info = "No Connection";
            }
            else
            {
                info = string.Format("{0}: {1}", m_btEndPoint.Address.ToString("C"), "SPP");
            }

            return info;
        }
        protected override string ConfigDetail()
        {
            string info = "";

            if (IsServerMode == true)
            {
                // Each radio field is checked for null so the text can still be built when no
                // Bluetooth device is present.
                info += string.Format("Bluetooth Server Settings\r\n" +
                    "   Local Name: {0}\r\n" +
                    "   Local MAC: {1}\r\n" +
                    "   Service: {2}",
                    BluetoothRadio.PrimaryRadio == null ? "No BT Device" : BluetoothRadio.PrimaryRadio.Name,
                    BluetoothRadio.PrimaryRadio == null ? "No BT Device" : BluetoothRadio.PrimaryRadio.LocalAddress.ToString("C"),
                    "Serial Port");
            }
            else if (IsClientMode == true)
            {
                info += string.Format("Bluetooth Client Settings\r\n" +
                    "   Local Name: {0}\r\n" +
                    "   Local MAC: {1}\r\n" +
                    "   Target MAC: {2}\r\n" +
                    "   Service: {3}",
                    BluetoothRadio.PrimaryRadio == null ? "No BT Device" : BluetoothRadio.PrimaryRadio.Name,
                    BluetoothRadio.PrimaryRadio == null ? "No BT Device" : BluetoothRadio.PrimaryRadio.LocalAddress.ToString("C"),
                    m_btEndPoint.Address.ToString("C"),
                    "Serial Port");
            }

            return info;
        }

        /// <summary>
        /// The key is only stored here; it takes effect at the next client innerOpen.
        /// </summary>
        public void PassKey(string passKey)
        {
            m_PassKey = passKey;
        }

        /// <summary>
        /// Besides forgetting the key, this clears the PIN already registered on a live client for
        /// the target endpoint.
        /// </summary>
        public void ClearPassKey()
        {
            m_PassKey = "";
            if (m_BluetoothClient != null && m_btEndPoint != null)
            {
                m_BluetoothClient.SetPin(m_btEndPoint.Address, "");
            }
        }
    }
}
