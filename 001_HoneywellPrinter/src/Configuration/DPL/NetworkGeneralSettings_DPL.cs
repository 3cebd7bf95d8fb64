/*
 * Reads a printer's network general settings over a DPL connection and exposes them as typed
 * values. The constructor stores the connection, sets the query's data type to NetworkGeneral
 * instead of a literal query string, and registers a display name for each numeric key. Each
 * property or get method then reads the value stored under its key through the inherited Parse_
 * helpers. The key strings used here must match the ones registered in the constructor.
 */
using System;

namespace Honeywell.Printer.Configuration.DPL
{
    public class NetworkGeneralSettings_DPL : PrinterState_DPL
    {
        /// <summary>
        /// Create a new NetworkGeneralSettings_DPL object
        /// </summary>
        /// <param name="connection">The connection to use for communication.</param>
        public NetworkGeneralSettings_DPL(Connection.ConnectionBase connection)
        {
            m_QueryDescription = "Network General Settings";
            m_QueryDataType = Honeywell.Printer.Configuration.DPL.PrinterData_DPL.QueryDataType.NetworkGeneral;

            m_Connection = connection;

            // Keys are numeric field identifiers held as strings, and the getters below look
            // values up by exactly these strings. Changing a key in only one place breaks the
            // lookup between the constructor and its getter.
            this.AddName("1", "Primary Interface");
            this.AddName("2", "Network Password for WEB and TELNET");
            this.AddName("3", "SNMP Enable");
            this.AddName("4", "Telnet Enable");
            this.AddName("5", "FTP Enable");
            this.AddName("6", "HTTP Enable");
            this.AddName("7", "LPD Enable");
            this.AddName("8", "NetBIOS Enable");
            this.AddName("9", "Netcenter Enable");
            this.AddName("10", "Gratuitous ARP Period");
            this.AddName("24", "WIFI Type");
            this.AddName("25", "Connected State");
            this.AddName("26", "IP Acquired");
            this.AddName("27", "Network Ready");
        }

        public enum PrimaryInterfaceValue
        {
            Unknown				= 999,
            WiredEthernet		= 69,
		    WIFI				= 87,
		    Bluetooth			= 66,
            None				= 78,
        };

        public string PrimaryInterface
        {
            get
            {
                return this.Parse_string("1");
            }
        }

        public string NetworkPassword
        {
            get
            {
                return this.Parse_string("2");
            }
        }

        public bool SNMPEnable
        {
            get
            {
                // Every flag in this class passes "1" and "0" as its two text values. The EZ
                // settings pass "Y" and "N" instead.
                return this.Parse_boolean("3", "1", "0");
            }
        }

        public bool TelnetEnable
        {
            get
            {
                return this.Parse_boolean("4", "1", "0");
            }
        }

        public bool FTPEnable
        {
            get
            {
                return this.Parse_boolean("5", "1", "0");
            }
        }

        public bool HTTPEnable
        {
            get
            {
                return this.Parse_boolean("6", "1", "0");
            }
        }

        public bool LPDEnable
        {
            get
            {
                return this.Parse_boolean("7", "1", "0");
            }
        }

        public bool NetBIOSEnable
        {
            get
            {
                return this.Parse_boolean("8", "1", "0");
            }
        }

        public bool NetcenterEnable
        {
            get
            {
                return this.Parse_boolean("9", "1", "0");
            }
        }

        public long GratuitousARPPeriod
        {
            get
            {
                return this.Parse_long("10");
            }
        }

        public PrinterData_DPL.WiFiModuleValue WiFiType
        {
            get
            {
                // Unknown is returned only when key 24 holds no data. Otherwise the parsed number
                // is cast straight to the enum, so a number the enum doesn't name comes back as an
                // unnamed enum value, not as Unknown.
                PrinterData_DPL.WiFiModuleValue _retValue = PrinterData_DPL.WiFiModuleValue.Unknown;

                if (this.ContainsData("24"))
                {
                    _retValue = (PrinterData_DPL.WiFiModuleValue)(int)this.Parse_long("24");
                }

                return _retValue;
            }
        }

		/// <summary>
		/// The connected state, IP-acquired state and network-ready state are returned as raw
		/// strings, with no mapping to a typed value.
		/// </summary>
		public string getConnectedState()
		{
			return this.Parse_string("25");
		}

		public string getIPAcquired()
		{
			return this.Parse_string("26");
		}

		public string getNetworkReady()
		{
			return this.Parse_string("27");
		}
     }
}
