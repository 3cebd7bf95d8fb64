using System;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
	/// <summary>
	/// Class for encapsulating IrDA Configuration
	/// </summary>
	public class IrDAConfiguration : PrinterState
	{
		/// <summary>
		/// Common IrDA configuration enumerations
		/// </summary>
		public enum IrDAProtocolValue
		{
			//These values directly correspond to those listed in the API.
			// The first two values are for coping with missing inputs

			/// <summary>
			/// This protocol has not been initialized
			/// </summary>
			Unset = 998,

			/// <summary>
			/// This protocol is unknown
			/// </summary>
			Unknown = 999,

			/// <summary>
			/// IrDA protocol OFF 
			/// </summary>
			OFF = 0,

			/// <summary>
			/// No (0) protocol. 
			/// </summary>
			None,

			/// <summary>
			/// IrDA protocol 
			/// </summary>
			IrDA,

			/// <summary>
			/// LAI protocol, ASK modulation 
			/// </summary>
			ASK,

			/// <summary>
			/// LAI protocol, ASK modulation with CRC 
			/// </summary>
			ASK_CRC,

			/// <summary>
			/// LAI protocol, Direct infrared modulation 
			/// </summary>
			Direct,

			/// <summary>
			/// LAI protocol, Direct infrared modulation with CRC 
			/// </summary>
			Direct_CRC,

			/// <summary>
			/// LAI protocol, Pulse modulation 
			/// </summary>
			Pulse,

			/// <summary>
			/// LAI protocol, Pulse modulation with CRC 
			/// </summary>
			Pulse_CRC
		}
		
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public IrDAConfiguration(ConnectionBase connection)
		{
			// Read only class with no config header.
			m_QueryDescription = "IrDA Configuration";
			//Setup the command sequence strings
			m_Query = "{IR?}";
			//m_ConfigHeader Not used for this class
			m_QueryResponseHeader = "{IR!";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("DV", "Direct Version");
			AddName("ID", "IrDA Nickname");
			AddName("IN", "IrDA Name");
			AddName("IV", "IrDA Version");
			// Protocol is reported as a name string such as "IrDA", not a number.
			AddName("P", "Protocol");
		}
		/// <summary>
		/// Returns true if the Direct version program has been read from (or configured on) the printer.
		/// </summary>
		public bool DirectVersion_IsPresent
		{
			get { return ContainsData("DV") && IsString("DV"); }
		}
		/// <summary>
		/// Version number of the 4166 Direct link program. 
		/// Direct link protocol is not supported on all models. 
		/// </summary>
		public string DirectVersion
		{
			get { return Parse_string("DV"); }
		}

		/// <summary>
		/// Returns true if the IrDA Nickname has been read from (or configured on) the printer.
		/// </summary>
		public bool IrDANickname_IsPresent
		{
			get { return ContainsData("ID") && IsString("ID"); }
		}
		/// <summary>
		/// IrDA Nickname string stored in internal IrDA communications chip. 
		/// </summary>
		public string IrDANickname
		{
			get { return Parse_string("ID"); }
		}

		/// <summary>
		/// Returns true if the IrDA Name has been read from (or configured on) the printer.
		/// </summary>
		public bool IrDAName_IsPresent
		{
			get { return ContainsData("IN") && IsString("IN"); }
		}
		/// <summary>
		/// Infrared communications chip name returned. 
		/// </summary>
		public string IrDAName
		{
			get { return Parse_string("IN"); }
		}

		/// <summary>
		/// Returns true if the IrDA Version has been read from (or configured on) the printer.
		/// </summary>
		public bool IrDAVersion_IsPresent
		{
			get { return ContainsData("IV") && IsString("IV"); }
		}
		/// <summary>
		/// Firmware version of the infrared communications chip interface code used when
		/// controlling and communicating from Avalon printer firmware to the IR chip. 
		/// </summary>
		public string IrDAVersion
		{
			get { return Parse_string("IV"); }
		}

		/// <summary>
		/// Returns true if the Direct version program has been read from (or configured on) the printer.
		/// </summary>
		public bool Protocol_IsPresent
		{
			// This checks "P", the protocol, despite the summary text above.
			get { return ContainsData("P") && IsString("P"); }
		}
		/// <summary>
		/// IrDA and Direct Link protocol settings. Direct link protocol is not supported by all printers.
		/// IrDA mode 4097 is the default IR mode, which sets the printer to IrDA automatically when
		/// it receives a proper IrDA request.
		/// </summary>
		public IrDAProtocolValue Protocol
		{
			get
			{
				// Unset covers both a missing "P" and an unrecognised name; Unknown is never
				// produced here.
				IrDAProtocolValue rtnVal = IrDAProtocolValue.Unset;
				if (ContainsData("P"))
				{
					// Names must match exactly, including case and the underscore in the CRC
					// variants.
					if (QueryResult("P") == "OFF") { rtnVal = IrDAProtocolValue.OFF; }
					else if (QueryResult("P") == "None") { rtnVal = IrDAProtocolValue.None; }
					else if (QueryResult("P") == "IrDA") { rtnVal = IrDAProtocolValue.IrDA; }
					else if (QueryResult("P") == "ASK") { rtnVal = IrDAProtocolValue.ASK; }
					else if (QueryResult("P") == "ASK_CRC") { rtnVal = IrDAProtocolValue.ASK_CRC; }
					else if (QueryResult("P") == "Direct") { rtnVal = IrDAProtocolValue.Direct; }
					else if (QueryResult("P") == "Direct_CRC") { rtnVal = IrDAProtocolValue.Direct_CRC; }
					else if (QueryResult("P") == "Pulse") { rtnVal = IrDAProtocolValue.Pulse; }
					else if (QueryResult("P") == "Pulse_CRC") { rtnVal = IrDAProtocolValue.Pulse_CRC; }
					else { rtnVal = IrDAProtocolValue.Unset; }
				}
				return rtnVal;
			}
		}
	}
}
