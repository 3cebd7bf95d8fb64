/*
 * Reads and writes a printer's Bluetooth settings as short text keys held by the PrinterState
 * base. The constructor sets the query "{BL?}", the response header "{BL!", the configuration
 * header "{CBT:" and fourteen keyed display names. Each setting has an _IsPresent check, a getter
 * that parses the stored value, and for writable settings a Set method that returns the base's int
 * status. The getters parse without checking presence, so callers test the matching _IsPresent
 * property first.
 */
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    public class BluetoothConfiguration : PrinterState
    {
        /// <summary>
        /// True only when the key exists and its value is held as a string; the Y/N flags in this
        /// class are tested with IsString, not as booleans.
        /// </summary>
        public bool Authentication_IsPresent
        {
            get { return (ContainsData("A") && IsString("A")); }
        }

        public bool Authentication
        {
            get { return Parse_boolean("A", "Y", "N"); }
        }

        /// <summary>
        /// Sends "Y" for true and "N" for false, and returns the status from Set_boolean unchanged.
        /// </summary>
        public int SetAuthentication(bool value)
        {
            return Set_boolean("A", value, "Y", "N");
        }


        /// <summary>
        /// Read-only: no setter is offered for the address, device class, profile, power or service
        /// name.
        /// </summary>
        public bool BluetoothAddress_IsPresent
        {
            get { return (ContainsData("AD") && IsString("AD")); }
        }

        public string BluetoothAddress
        {
            get { return Parse_string("AD"); }
        }


        public bool Bondable_IsPresent
        {
            get { return (ContainsData("B") && IsString("B")); }
        }

        public bool Bondable
        {
            get { return Parse_boolean("B", "Y", "N"); }
        }

        public int SetBondable(bool value)
        {
            return Set_boolean("B", value, "Y", "N");
        }


        public bool Connectable_IsPresent
        {
            get { return (ContainsData("C") && IsString("C")); }
        }

        public bool Connectable
        {
            get { return Parse_boolean("C", "Y", "N"); }
        }

        public int SetConnectable(bool value)
        {
            return Set_boolean("C", value, "Y", "N");
        }


        public bool DeviceClass_IsPresent
        {
            get { return (ContainsData("CL") && IsString("CL")); }
        }

        public string DeviceClass
        {
            get { return Parse_string("CL"); }
        }


        public bool Discoverable_IsPresent
        {
            get { return (ContainsData("D") && IsString("D")); }
        }

        public bool Discoverable
        {
            get { return Parse_boolean("D", "Y", "N"); }
        }

        public int SetDiscoverable(bool value)
        {
            return Set_boolean("D", value, "Y", "N");
        }

        public bool Encryption_IsPresent
        {
            get { return (ContainsData("E") && IsString("E")); }
        }

        public bool Encryption
        {
            get { return Parse_boolean("E", "Y", "N"); }
        }

        public int SetEncryption(bool value)
        {
            return Set_boolean("E", value, "Y", "N");
        }


        public bool FriendlyName_IsPresent
        {
            get { return (ContainsData("F") && IsString("F")); }
        }

        public string FriendlyName
        {
            get { return Parse_string("F"); }
        }

        public int SetFriendlyName(string value)
        {
            return Set_string("F", value);
        }


        /// <summary>
        /// Unlike the flag keys, this one is checked with IsInteger because the timeout is parsed
        /// as a number.
        /// </summary>
        public bool InactivityTimeout_IsPresent
        {
            get { return (ContainsData("I") && IsInteger("I")); }
        }

        public long InactivityTimeout
        {
            get { return Parse_long("I"); }
        }

        /// <summary>
        /// Accepts 1 to 9999 inclusive. For example, 0 or 10000 return -1 without calling Set_long,
        /// so nothing is written.
        /// </summary>
        public int SetInactivityTimeout(long value)
        {
            int status = -1;
            if ((value >= 1) && (value <= 9999))
            {
                status = Set_long("I", value);
            }
            return status;
        }

        public bool Passkey_IsPresent
        {
            get { return (ContainsData("P") && IsString("P")); }
        }

        /// <summary>
        /// Reads key "P" as a Y/N flag, while SetPasskey below writes an arbitrary string under the
        /// same key.
        /// </summary>
        public bool Passkey
        {
            get { return Parse_boolean("P", "Y", "N"); }
        }

        public int SetPasskey(string value)
        {
            return Set_string("P", value);
        }


        public bool Profile_IsPresent
        {
            get { return (ContainsData("PR") && IsString("PR")); }
        }

        public string Profile
        {
            get { return Parse_string("PR"); }
        }


        public bool Power_IsPresent
        {
            get { return (ContainsData("PWR") && IsString("PWR")); }
        }

        /// <summary>
        /// Power uses "ON" and "OFF" as its true and false texts rather than Y/N.
        /// </summary>
        public bool Power
        {
            get { return Parse_boolean("PWR", "ON", "OFF"); }
        }


        public bool ServiceName_IsPresent
        {
            get { return (ContainsData("SN") && IsString("SN")); }
        }

        public string ServiceName
        {
            get { return Parse_string("SN"); }
        }


        /// <summary>
        /// Presence is tested with IsInteger, yet the getter reads the value as a flag of "1" or
        /// "0".
        /// </summary>
        public bool WatchdogPeriod_IsPresent
        {
            get { return (ContainsData("W") && IsInteger("W")); }
        }

        public bool WatchdogPeriod
        {
            get { return Parse_boolean("W", "1", "0"); }
        }

        public int SetWatchdogPeriod(bool value)
        {
            return Set_boolean("W", value, "1", "0");
        }


        /// <summary>
        /// These strings are stored on the base, which is expected to use them when issuing the
        /// query and reading the reply.
        /// </summary>
        public BluetoothConfiguration(ConnectionBase connection)
        {
            m_QueryDescription = "Bluetooth Configuration";
            m_Query = "{BL?}";
            m_ConfigHeader = "{CBT:";
            m_QueryResponseHeader = "{BL!";
            m_Connection = connection;

            AddName("A", "Authentication");
            AddName("AD", "Bluetooth Address");
            AddName("B", "Bondable");
            AddName("C", "Connectable");
            AddName("CL", "DeviceClass");
            AddName("D", "Discoverable");
            AddName("E", "Encryption");
            AddName("F", "Friendly Name");
            AddName("I", "Inactivity Timeout");
            AddName("P", "Passkey");
            AddName("PR", "Profile");
            AddName("PWR", "Power");
            AddName("SN", "Service Name");
            AddName("W", "Watchdog Period");
        }
    }
}
