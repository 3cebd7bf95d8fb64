using System;
using System.Threading;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// This class represents the printer's Avalanche settings command, and the response retrieved from the printer.
    /// </summary>
    public class AvalancheSettings : PrinterState
    {
        /// <summary>
        /// Enumerates the different connection types for Avalanche Client
        /// </summary>
        public enum Connection : int
        {
            /// <summary>
            /// The settings have not been queried or set.
            /// </summary>
            Unset = 998,

            /// <summary>
            /// The setting's value is not recognized by this class.
            /// </summary>
            Unknown = 999,

            /// <summary>
            /// The not connected?
            /// </summary>
            None = 110,

            /// <summary>
            /// The connected by TCP or UDP
            /// </summary>
            TCP_UDP = 112 //p
        }

        /// <summary>
        /// Enumerates the different Update modes for Avalanche Client
        /// </summary>
        public enum UpdateMode : int
        {
            /// <summary>
            /// The settings have not been queried or set.
            /// </summary>
            Unset = 998,

            /// <summary>
            /// The setting's value is not recognized by this class.
            /// </summary>
            Unknown = 999,

            /// <summary>
            /// The update mode is None
            /// </summary>
            None = 110,

            /// <summary>
            /// The update mode is Interval
            /// </summary>
            Interval = 105,

            /// <summary>
            /// The update mode is StartUp
            /// </summary>
            StartUp = 115,

            /// <summary>
            /// The update mode is[Both -Interval and Startup]
            /// </summary>
            Both = 98,
        }

        /// <summary>
        /// This constructor creates an instance of a Avalanche Settings command for a printer.
        /// </summary>
        public AvalancheSettings(ConnectionBase connection)
            : base()
        {
            m_QueryDescription = "Avalanche Settings";
            // Queries use {AE?; settings are written under the {CAE: configuration header.
            m_Query = "{AE?}";
            m_ConfigHeader = "{CAE:";
            m_QueryResponseHeader = "{AE!";
            m_Connection = connection;
            AddName("AIP", "Agent IP");
            AddName("ALL", "Selftest Data");
            AddName("ANA", "Agent Name");
            AddName("APT", "Agent Port");
            AddName("CON", "Connection Type");
            AddName("MLN", "Printer Model Name");
            AddName("PRE", "Prelicensed");
            AddName("PRN", "Printer Name");
            AddName("PRS", "Printer Result Flag");
            AddName("RUN", "Avalanche Enabled");
            // TTO, UIN and UTO are read as integers, so a reply with units or decimals makes their
            // _IsPresent getters false.
            AddName("TTO", "TCP Connect Timeout");
            AddName("UIN", "Update Interval");
            AddName("UPD", "Update Flags");
            AddName("UTO", "UDP Timeout");
            AddName("WRD", "Wired");
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool AgentIP_IsPresent
        {
            get { return ContainsData("AIP") && IsString("AIP"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public string AgentIP
        {
            get { return Parse_string("AIP"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool ShowAllData_IsPresent
        {
            get { return ContainsData("ALL") && IsString("ALL"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool ShowAllData
        {
            // This field uses "y"/"n" for true/false. PRE, RUN and WRD use "1"/"0" instead, so the
            // token pair must match the field.
            get { return Parse_boolean("ALL", "y", "n"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool AgentName_IsPresent
        {
            get { return ContainsData("ANA") && IsString("ANA"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public string AgentName
        {
            get { return Parse_string("ANA"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool AgentPort_IsPresent
        {
            get { return ContainsData("APT") && IsInteger("APT"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public long AgentPort
        {
            get { return Parse_long("APT"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool ConnectionType_IsPresent
        {
            get { return ContainsData("CON") && IsString("CON"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public Connection ConnectionType
        {
            get 
            {                
                // Unlike the magnetic card direction, an unrecognized CON value is reported as
                // Unset, not Unknown. Unset therefore covers both a missing value and an
                // unrecognized one.
                Connection con = Connection.Unset;

                if (ContainsData("CON"))
                {
                    // The comparison is exact and case-sensitive, so only lowercase "n" and "p"
                    // are recognized.
                    if (QueryResult("CON") == "n")
                        con = Connection.None;
                    else if (QueryResult("CON") == "p")
                        con = Connection.TCP_UDP;
                    else
                        con = Connection.Unset;
                }
                
                return con;
            }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool PrinterModelName_IsPresent
        {
            get { return ContainsData("MLN") && IsString("MLN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public string PrinterModelName
        {
            get { return Parse_string("MLN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsPrelicensed_IsPresent
        {
            // PRE is a "0"/"1" flag but is checked with IsString, so a reply parsed as a number
            // may make this false.
            get { return ContainsData("PRE") && IsString("PRE"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsPrelicensed
        {
            // "1" maps to true and "0" to false.
            get { return Parse_boolean("PRE", "1", "0"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool PrinterName_IsPresent
        {
            get { return ContainsData("PRN") && IsString("PRN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public string PrinterName
        {
            get { return Parse_string("PRN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool PrinterResultFlag_IsPresent
        {
            get { return ContainsData("PRS") && IsString("PRS"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool PrinterResultFlag
        {
            get { return Parse_boolean("PRS", "y", "n"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsAvalancheEnabled_IsPresent
        {
            // RUN, like PRE, is a numeric flag checked with IsString.
            get { return ContainsData("RUN") && IsString("RUN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsAvalancheEnabled
        {
            // "1" means the Avalanche client is active.
            get { return Parse_boolean("RUN", "1", "0"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool TCP_ConnectTimeout_IsPresent
        {
            get { return ContainsData("TTO") && IsInteger("TTO"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public long TCP_ConnectTimeout
        {
            get { return Parse_long("TTO"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool UpdateInterval_IsPresent
        {
            get { return ContainsData("UIN") && IsInteger("UIN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public long UpdateInterval
        {
            get { return Parse_long("UIN"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool UpdateFlags_IsPresent
        {
            get { return ContainsData("UPD") && IsString("UPD"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public UpdateMode UpdateFlags
        {
            get 
            {                
                // An unrecognized UPD letter also yields Unset; the Unknown member is never
                // returned here.
                UpdateMode updMode = UpdateMode.Unset;

                if (ContainsData("UPD"))
                {
                    // The single letters map as follows: n = None, i = Interval, s = StartUp, b =
                    // Both. Matching is case-sensitive.
                    if (QueryResult("UPD") == "n")
                        updMode = UpdateMode.None;
                    else if (QueryResult("UPD") == "i")
                        updMode = UpdateMode.Interval;
                    else if (QueryResult("UPD") == "s")
                        updMode = UpdateMode.StartUp;
                    else if (QueryResult("UPD") == "b")
                        updMode = UpdateMode.Both;
                    else
                        updMode = UpdateMode.Unset;
                }

                return updMode; 
            
            }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool UDP_Timeout_IsPresent
        {
            get { return ContainsData("UTO") && IsInteger("UTO"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public long UDP_Timeout
        {
            get { return Parse_long("UTO"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsWired_IsPresent
        {
            get { return ContainsData("WRD") && IsString("WRD"); }
        }

        /// <summary>
        /// -Command 
        /// Queries the Avalanche client settings of the printer. 
        /// {AE?
        /// 
        /// -Response 
        /// 
        /// AIP="10.20.1.1"	Over the network DNS name/dotted decimal IP for Avalanche server
        /// ALL=n	(n or y)  - Give detailed Avalanche self test
        /// ANA="AMX"		Agent name-on Avalanche server
        /// APT=3777	Agent port No.-for Avalanche server
        /// CON=p	(n or p)	None or TCP/UDP (for later).
        /// MLN="PM4Ti"	Model name
        /// PRE=0	(0 or 1)  - Is prelicensed
        /// PRN="id102"	Printer name - logical name
        /// PRS=n	(y or n)  - Register printer result flag
        /// RUN=1	(0 or 1)  - Active flag
        /// TTO=5	Time out in seconds for TCP connect
        /// UIN=12	Update Interval
        /// UPD=i	(b, i, n, or s)  -None, interval, startup, or both update types
        /// UTO=3	UDP time out for ACK
        /// WRD=0	(0 or 1)  - Is connected to wired network (not yet supported)
        /// </summary>
        public bool IsWired
        {
            // "1" maps to true and "0" to false, as with PRE and RUN.
            get { return Parse_boolean("WRD", "1", "0"); }
        }
    }
}
