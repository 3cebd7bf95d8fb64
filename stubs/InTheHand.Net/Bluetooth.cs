// Stand-in for 32feet's InTheHand.Net.Bluetooth: the local radio, the serial port service id,
// pairing and device information, for a device reached over the loopback TCP endpoint of
// SppEndpoint.
using System;
using System.Net.Sockets;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        PowerOff,
        Connectable,
        Discoverable
    }

    public class BluetoothRadio
    {
        private static readonly BluetoothRadio m_Primary = new BluetoothRadio();

        private BluetoothRadio()
        {
            Mode = RadioMode.Connectable;
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return m_Primary; }
        }

        public RadioMode Mode { get; set; }

        public string Name
        {
            get { return Environment.MachineName; }
        }

        public BluetoothAddress LocalAddress
        {
            get { return new BluetoothAddress(new byte[6]); }
        }
    }

    public static class BluetoothService
    {
        /// <summary>
        /// The Serial Port Profile service class id.
        /// </summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>
        /// True when the device answers a connection; the PIN is not asked for over TCP.
        /// </summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            try
            {
                using (BluetoothClient client = new BluetoothClient())
                {
                    client.SetPin(device, pin);
                    client.Connect(new BluetoothEndPoint(device, BluetoothService.SerialPort));
                    return client.Connected;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    public class ClassOfDevice
    {
        public ClassOfDevice(uint value)
        {
            Value = value;
        }

        public uint Value { get; private set; }
    }

    public class ServiceRecord
    {
        public ServiceRecord(byte[] sourceBytes)
        {
            SourceBytes = sourceBytes;
        }

        public byte[] SourceBytes { get; private set; }
    }

    public static class ServiceRecordHelper
    {
        /// <summary>
        /// The TCP link has no RFCOMM channel: -1.
        /// </summary>
        public static int GetRfcommChannelNumber(ServiceRecord record)
        {
            return -1;
        }
    }

    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
            ClassOfDevice = new ClassOfDevice(0);
        }

        public BluetoothAddress DeviceAddress { get; private set; }

        public string DeviceName
        {
            get { return DeviceAddress.ToString("C"); }
        }

        public ClassOfDevice ClassOfDevice { get; private set; }

        /// <summary>
        /// A device reached over TCP publishes no service discovery records.
        /// </summary>
        public ServiceRecord[] GetServiceRecords(Guid service)
        {
            return new ServiceRecord[0];
        }
    }
}
