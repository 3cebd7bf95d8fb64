// Stand-in for 32feet's InTheHand.Net.BluetoothAddress and BluetoothEndPoint: a six-byte device
// address and the address/service pair a client connects to.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        private readonly byte[] m_Bytes;

        /// <summary>
        /// Bytes in the order they are written, most significant first.
        /// </summary>
        public BluetoothAddress(byte[] address)
        {
            if (address == null || address.Length != 6) throw new ArgumentException("A Bluetooth address has six bytes.");
            m_Bytes = (byte[])address.Clone();
        }

        /// <summary>
        /// Accepts six hex pairs separated by ':' or '-', or twelve hex digits.
        /// </summary>
        public static BluetoothAddress Parse(string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            string digits = text.Trim();
            if (Regex.IsMatch(digits, "^([0-9A-Fa-f]{2}[:-]){5}[0-9A-Fa-f]{2}$"))
                digits = digits.Replace(":", "").Replace("-", "");
            if (!Regex.IsMatch(digits, "^[0-9A-Fa-f]{12}$"))
                throw new FormatException("Invalid Bluetooth address: " + text);
            byte[] bytes = new byte[6];
            for (int i = 0; i < 6; i++)
                bytes[i] = byte.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber);
            return new BluetoothAddress(bytes);
        }

        public override string ToString()
        {
            return ToString("N");
        }

        /// <summary>
        /// "C" separates the pairs with ':', "D" with '-', "N" (or null) writes twelve digits.
        /// </summary>
        public string ToString(string format)
        {
            string separator = "";
            if (format == "C") separator = ":";
            else if (format == "D") separator = "-";
            else if (format != null && format != "N") throw new FormatException("Unknown format: " + format);
            string[] pairs = new string[6];
            for (int i = 0; i < 6; i++) pairs[i] = m_Bytes[i].ToString("X2");
            return string.Join(separator, pairs);
        }

        public override bool Equals(object obj)
        {
            BluetoothAddress other = obj as BluetoothAddress;
            return other != null && other.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }

        public BluetoothAddress Address { get; private set; }

        public Guid Service { get; private set; }
    }
}
