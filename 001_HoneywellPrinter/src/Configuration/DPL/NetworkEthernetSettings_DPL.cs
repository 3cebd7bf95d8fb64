/*
 * Reads a DPL printer's network Ethernet settings as typed, read-only properties over numbered
 * fields held by the PrinterState_DPL base. The constructor sets the query description, the
 * NetworkEthernet data type and the connection. It then registers keys "1" to "22" with display
 * names through AddName. Each property reads one of those keys through the base Parse_string,
 * Parse_long or Parse_boolean helpers. No property has a setter, so this class only reports values
 * and never writes them back.
 */
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    public class NetworkEthernetSettings_DPL : PrinterState_DPL
    {
        /// <summary>
        /// The member values here are not used by any property in this class; IPAddressMethod
        /// returns field "1" as a raw string instead.
        /// </summary>
        public enum DHCPEnableValue
        { 
            Unknown = 999, 
            Static = 78,
            BootP = 66,
            DHCP = 89,
        };

        /// <summary>
        /// Member values are the integers PHYMode casts directly from field "5", and Unknown (999)
        /// lies outside that range as the getter's fallback.
        /// </summary>
        public enum PHYModeValue
        { 
            Auto = 0,
            TenBaseTHalfDuplex = 1,
            TenBaseTFullDuplex = 2,
            HundredBaseTHalfDuplex = 3,
            HundredBaseTFullDuplex = 4,
            Unknown = 999,
        };

        public enum PHYAdvertiseModeValue
        {
            Auto = 0,
            AllCapabilities = 1,
            Unknown = 999,
        };

        public enum PHYCapabilitiesToAdvertiseValue
        {
            Always = 0,
            Unknown = 999,
        };


        /// <summary>
        /// The keys registered below are the same strings that the properties pass to the parse
        /// helpers, so changing a key here and not in its getter would make the two disagree.
        /// </summary>
        public NetworkEthernetSettings_DPL(ConnectionBase connection)
        {
            m_QueryDescription = "Network Ethernet Settings";
            m_QueryDataType = QueryDataType.NetworkEthernet;
            m_Connection = connection;

            AddName("1", "IP Address Mode (DHCP Enable)");
            AddName("2", "Static Printer IP Address");
            AddName("3", "Static Printer Subnet Mask");
            AddName("4", "Static Printer Default Gateway or Router");
            AddName("5", "PHY Mode");
            AddName("6", "PHY Advertise Mode");
            AddName("7", "PHY Capabilities to Advertise");
            AddName("8", "MTU");
            AddName("9", "Printer TCP Port");
            AddName("10", "Default MTU");
            AddName("11", "Static Primary WINS Server IP");
            AddName("12", "Static Secondary WINS Server IP ");
            AddName("13", "Static Primary DNS Server IP");
            AddName("14", "Static Secondary DNS Server IP");
            AddName("15", "SNMP TRAP IP Address");
            AddName("16", "SNMP Server Address");
            AddName("17", "NetBIOS Enable");
            AddName("18", "NetBIOS Name");
            AddName("19", "Domain Name");
            AddName("20", "UDP Port");
            AddName("21", "Inactivity Timeout");
            AddName("22", "Ethernet MAC Address");
        }


        /// <summary>
        /// Returns field "1" unchanged; nothing here converts it into a DHCPEnableValue.
        /// </summary>
        public string IPAddressMethod
        {
            get { return Parse_string("1"); }
        }

        public string PrinterIPAddress
        {
            get { return Parse_string("2"); }
        }

        public string PrinterSubnetMask
        {
            get { return Parse_string("3"); }
        }

        public string PrinterDefaultGateway
        {
            get { return Parse_string("4"); }
        }

        /// <summary>
        /// ContainsData is checked first, so an absent field yields Unknown rather than whatever
        /// Parse_long returns for missing data.
        /// </summary>
        public PHYModeValue PHYMode
        {
            get
            {
                PHYModeValue retVal = PHYModeValue.Unknown;
                if (ContainsData("5"))
                    retVal = (PHYModeValue)(int)Parse_long("5");
                return retVal;
            }
        }

        public PHYAdvertiseModeValue PHYAdvertiseMode
        {
            get
            {
                PHYAdvertiseModeValue retVal = PHYAdvertiseModeValue.Unknown;
                if (ContainsData("6"))
                    retVal = (PHYAdvertiseModeValue)(int)Parse_long("6");
                return retVal;
            }
        }

        public PHYCapabilitiesToAdvertiseValue PHYCapabilitiesToAdvertise
        {
            get
            {
                PHYCapabilitiesToAdvertiseValue retVal = PHYCapabilitiesToAdvertiseValue.Unknown;
                if (ContainsData("7"))
                    retVal = (PHYCapabilitiesToAdvertiseValue)(int)Parse_long("7");
                return retVal;
            }
        }

        /// <summary>
        /// Unlike the PHY properties, this and the other long getters make no presence check, so an
        /// absent field returns whatever Parse_long gives.
        /// </summary>
        public long MTU
        {
            get { return Parse_long("8"); }
        }

        public long PrinterTCPPort
        {
            get { return Parse_long("9"); }
        }

        public long DefaultMTUSize
        {
            get { return Parse_long("10"); }
        }

        public string StaticPrimaryWINSServerIPAddress
        {
            get { return Parse_string("11"); }
        }

        public string StaticSecondaryWINSServerIPAddress
        {
            get { return Parse_string("12"); }
        }

        public string StaticPrimaryDNSServerIPAddress
        {
            get { return Parse_string("13"); }
        }

        public string StaticSecondaryDNSServerIPAddress
        {
            get { return Parse_string("14"); }
        }

        public string SnmpTrapIPAddress
        {
            get { return Parse_string("15"); }
        }

        public string SnmpServerAddress
        {
            get { return Parse_string("16"); }
        }

        /// <summary>
        /// Maps the text "1" to true and "0" to false; any other text is handled by Parse_boolean
        /// in the base.
        /// </summary>
        public bool NetBIOSEnable
        {
            get { return Parse_boolean("17", "1", "0"); }
        }

        public string NetBIOSName
        {
            get { return Parse_string("18"); }
        }

        public string DomainName
        {
            get { return Parse_string("19"); }
        }

        public long PrinterUDPPort
        {
            get { return Parse_long("20"); }
        }

        public long InactivityTimeout
        {
            get { return Parse_long("21"); }
        }

        public string EthernetMACAddress
        {
            get { return Parse_string("22"); }
        }
    }
}
