using System;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// Defines functionality to configure the Avalanche Enabler on a target printer.
    /// </summary>
    /// <remarks>
    /// The Avalanche Enabler has 2 modes of communication:
    /// Avalanche mode, through which communications is with Avalanche Agent(s); and
    /// Native mode, that behaves like the rest of the printers.
    /// This functionality is accessed via the parent object's ConfigurationQuery() method.  
    /// Acceptable vaules are: "1" (Active),
    /// "2" (Agent IP Address),
    /// "3" (Agent Port Number),
    /// "4" (Agent DNS Name),
    /// "5" (Connectivity Type),
    /// "6" (Printer Name),
    /// "7" (Printer Model),
    /// "8" (Update Mode),
    /// "9" (Update Interval),
    /// "10" (Print Status Result Enable),
    /// "11" (Global Update Package Name),
    /// "12" (Remove Old Updates Before Update),
    /// and "13"(UpgradePackage Version).
    /// </remarks>
    public class AvalancheEnabler_DPL : PrinterState_DPL
    {
        /// <summary>
        /// Enumeration of acceptable values for the Connectivity Type value.
        /// </summary>
        public enum ConnectivityTypeValue
        {
            /// <summary>
            /// Uninitialized Value.
            /// </summary>
            Unknown = 999,
            /// <summary>
            /// No active connectivity methods.
            /// </summary>
            None = 0,
            /// <summary>
            /// TCP/IP via Network Interface Card is set as default communications method.
            /// </summary>
            TCPIP = 1
        }
        /// <summary>
        /// Enumeration of the IP Update Method.
        /// </summary>
        public enum UpdateModeValue
        {
            /// <summary>
            /// Not Initialized Value.
            /// </summary>
            Unknown = 999,
            /// <summary>
            /// Update Method is set to None.
            /// </summary>
            None = 110,
            /// <summary>
            /// Update Method is set to Startup.
            /// </summary>
            StartUp = 115,
            /// <summary>
            /// Update Method is set to Interval.
            /// </summary>
            Interval = 105,
            /// <summary>
            /// Update Method is set to Startup and Interval.
            /// </summary>
            StartUpInterval = 98
        }

        /// <summary>
        /// Constructor that allows setting the connection.
        /// </summary>
        /// <param name="connection">Connection to use to query the Printer.</param>
        public AvalancheEnabler_DPL(ConnectionBase connection)
            : base()
        {
            m_QueryDescription = "Avalanche Enabler";
            m_QueryDataType = PrinterData_DPL.QueryDataType.AvalancheEnabler;
            // Every query and set for this group is wrapped in this header and footer. The numeric
            // keys added below are the item identifiers inside the brackets.
            m_ConfigHeader = "\x02KcAV[";
            m_ConfigFooter = "];";
            m_Connection = connection;
            AddName("1", "Avalanche Enabler Active");
            AddName("2", "Agent IP Address");
            AddName("3", "Agent Port Number");
            AddName("4", "Agent DNS Name");
            AddName("5", "Connectivity Type");
            AddName("6", "Printer Name");
            AddName("7", "Printer Model");
            AddName("8", "Update Mode");
            AddName("9", "Update Interval");
            AddName("10", "Print Status Result Enable");
            AddName("11", "Update Package Name");
            AddName("12", "Remove Old Updates Before Update");
            AddName("13", "Upgrade Package Version");
        }
        /// <summary>
        /// Gets if the "Avalanche Enabler Active" value is true or false.
        /// </summary>
        /// <returns>True if the "Avalanche Enabler Active" is set; false if not.</returns>
        public bool AvalancheEnablerActive
        {
            get
            {
                return Parse_boolean("1", "1", "0");
            }
        }
        /// <summary>
        /// Sets the "Avalanche Enabler Active" value.
        /// </summary>
        /// <param name="value">True to set the "Avalanche Enabler Active" value; false to reset it.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetAvalancheEnablerActive(bool value)
        {
            return Set_boolean("1", value, "1", "0");
        }
        /// <summary>
        /// Gets the "Agent IP Address" value.
        /// </summary>
        /// <returns>The "Agent IP Address".</returns>
        public string AgentIPAddress
        {
            get
            {
                return Parse_string("2");
            }
        }
        /// <summary>
        /// Sets the "Agent IP Address" to a valid IP your target printer should route Avalanche communications.
        /// </summary>
        /// <param name="value">Agent IP Address to set.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetAgentIPAddress(string value)
        {
            // String values are sent wrapped in single quotes. The value is not escaped, so a
            // quote inside it is not handled.
            return Set_string("2", "'" + value + "'");
        }
        /// <summary>
        /// Gets the "Agent Port Number" the target printer will route it's Avalanche communications.
        /// </summary>
        /// <returns>Port number.</returns>
        public long AgentPort
        {
            get
            {
                return Parse_long("3");
            }
        }
        /// <summary>
        /// Sets the "Agent Port Number" the target printer will route Avalanche communications.
        /// </summary>
        /// <param name="value">Port Number to set.  Range is 0 through 65535.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetAgentPort(long value)
        {
            int ret = -1;
            // Out-of-range values return -1 and send nothing to the printer.
            if ((value >= 0) && (value <= 65535))
            {
                ret = Set_long("3", value);
            }
            return ret;
        }
        /// <summary>
        /// Gets the "Agent DNS Name" value.
        /// </summary>
        /// <returns>The "Agent DNS Name".</returns>
        public string AgentDNSName
        {
            get
            {
                return Parse_string("4");
            }
        }
        /// <summary>
        /// Sets the "Agent DNS Name" to a valid DNS name your target printer should route Avalanche communications.
        /// </summary>
        /// <param name="value">Agent DNS Name to set.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetAgentDNSName(string value)
        {
            return Set_string("4", "'" + value + "'");
        }
        /// <summary>
        /// Gets the "Connectivity Type" value.
        /// </summary>
        /// <remarks>0 for NONE as the global connectivity setting <BR>1 for TCP/IP as the global connectivity setting.</remarks>
        /// <returns>The "Connectivity Type".</returns>
        public ConnectivityTypeValue ConnectivityType
        {
            get
            {
                ConnectivityTypeValue ret = ConnectivityTypeValue.Unknown;
                // Without a reply value for item 5, this returns Unknown instead of parsing
                // missing data.
                if (ContainsData("5"))
                {
                    // Any other number the printer returns is cast through without checking, so it
                    // may not match a named member.
                    ret = (ConnectivityTypeValue)((int)(this.Parse_long("5")));
                }
                return ret;
            }
        }
        /// <summary>
        /// Sets the "Connectivity Type".
        /// </summary>
        /// <param name="value">Connectivity Type Value to use.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetConnectivityType(ConnectivityTypeValue value)
        {
            int ret = -1;
            // Unknown is only a marker for an uninitialized value, so trying to set it fails with
            // -1.
            if (value != ConnectivityTypeValue.Unknown)
            {
                ret = Set_long("5", (int)value);
            }
            return ret;
        }
        /// <summary>
        /// Gets the "Printer Name" value.
        /// </summary>
        /// <returns>The "Printer Name".</returns>
        public string PrinterName
        {
            get
            {
                return Parse_string("6");
            }
        }
        /// <summary>
        /// Sets the "Printer Name".
        /// </summary>
        /// <param name="value">Printer Name to set.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetPrinterName(string value)
        {
            return Set_string("6", "'" + value + "'");
        }
        /// <summary>
        /// Gets the "Printer Model" value.
        /// </summary>
        /// <returns>The "Printer Model" value.</returns>
        public string PrinterModel
        {
            get
            {
                return Parse_string("7");
            }
        }
        /// <summary>
        /// Sets the "Printer Model".
        /// </summary>
        /// <param name="value">New Printer Model value to use.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetPrinterModel(string value)
        {
            return Set_string("7", "'" + value + "'");
        }
        /// <summary>
        /// Gets the "Update Mode" value.
        /// </summary>
        /// <returns>The "Update Mode" value.</returns>
        public UpdateModeValue UpdateMode
        {
            get
            {
                UpdateModeValue ret = UpdateModeValue.Unknown;
                if (ContainsData("8"))
                {
                    // The printer replies with a single character, and its char code is the enum
                    // value. For example, 'n' gives 110, which is None.
                    ret = (UpdateModeValue)(Convert.ToChar(Parse_string("8")));
                }
                return ret;
            }
        }
        /// <summary>
        /// Sets the "Update Mode".
        /// </summary>
        /// <param name="value">Update Mode value to use.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetUpdateMode(UpdateModeValue value)
        {
            int ret = -1;
            if (value != UpdateModeValue.Unknown)
            {
                // This is the reverse of the getter: the enum value is sent as one character. For
                // example, Interval, 105, is sent as "i". This value is not quoted, unlike the
                // other strings.
                ret = Set_string("8", Convert.ToString((char)((int)value)));
            }
            return ret;
        }
        /// <summary>
        /// Gets the IP "Update Interval" value.
        /// </summary>
        /// <returns>The "Update Interval" (in seconds).</returns>
        public long UpdateInterval
        {
            get
            {
                return Parse_long("9");
            }
        }
        /// <summary>
        /// Sets the "Update Interval".
        /// </summary>
        /// <param name="value">Update Interval to set (in seconds).  Range is 0 through 65535.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetUpdateInterval(long value)
        {
            int ret = -1;
            if ((value >= 0) && (value <= 65535))
            {
                ret = Set_long("9", value);
            }
            return ret;
        }
        /// <summary>
        /// Gets if the "Print Status Result Enable" value is true or false.
        /// </summary>
        /// <returns>True if the "Print Status Result Enable" is set; false if not.</returns>
        public bool PrintStatusResult
        {
            get
            {
                // Items 10 and 12 use y/n, while item 1 uses 1/0.
                return Parse_boolean("10", "y", "n");
            }
        }
        /// <summary>
        /// Sets the "Print Status Result Enable".
        /// </summary>
        /// <param name="value">True to set the "Print Status Result Enable" value; false to reset it.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetPrintStatusResult(bool value)
        {
            return Set_boolean("10", value, "y", "n");
        }
        /// <summary>
        /// Gets the "Update Package Name" value.
        /// </summary>
        /// <returns>The "Update Package Name" value.</returns>
        public string UpdatePackageName
        {
            get
            {
                return Parse_string("11");
            }
        }
        /// <summary>
        /// Sets the "Update Package Name".
        /// </summary>
        /// <param name="value">New Update Package Name value to use.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetUpdatePackageName(string value)
        {
            return Set_string("11", "'" + value + "'");
        }
        /// <summary>
        /// Gets the "Remove Old Updates Before Update" value.
        /// </summary>
        /// <returns>The "Remove Old Updates Before Update" value.</returns>
        public bool RemoveOldUpdatesBeforeUpdate
        {
            get
            {
                return Parse_boolean("12", "y", "n");
            }
        }
        /// <summary>
        /// Sets the "Remove Old Updates Before Update".
        /// </summary>
        /// <param name="value">New "Remove Old Updates Before Update" value to use.</param>
        /// <returns>A negative return indicates an error.  A 0 return indicates success.</returns>
        public int SetRemoveOldUpdatesBeforeUpdate(bool value)
        {
            return Set_boolean("12", value, "y", "n");
        }
        /// <summary>
        /// Gets the "Upgrade Package Version" value.
        /// </summary>
        /// <returns>The "Upgrade Package Version" value.</returns>
        public string UpdatePackageVersion
        {
            get
            {
                return Parse_string("13");
            }
        }
    }
}
