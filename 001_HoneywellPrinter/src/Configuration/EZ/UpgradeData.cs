using Honeywell.Connection;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Honeywell.Printer.Configuration.EZ
{
	/// <summary>
	/// Class for encapsulating ezButton Upgrade Data
	/// </summary>
	public class UpgradeData : PrinterState
	{
		/// <summary>
		/// Common upgrade data type enumerations
		/// </summary>
		public enum UpgradeDataType
		{
			//These values directly correspond to those listed in the API.
			// The first two values are for coping with missing inputs

			/// <summary>
			/// This data type has not been initialized
			/// </summary>
			Unset = 998,

			/// <summary>
			/// This data type is unknown
			/// </summary>
			Unknown = 999,

			/// <summary>
			/// None
			/// </summary>
			None = 0,

			/// <summary>
			/// TFTP
			/// </summary>
			TFTP = 1,

			/// <summary>
			/// Disable
			/// </summary>
			Disable = 255
		}
		
		/// <summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public UpgradeData(ConnectionBase connection)
		{
			// The query, config header and response header strings are the on-wire framing for
			// this record; the keys added below must match the field names the printer returns
			// inside the braces.
			m_QueryDescription = "Upgrade Data";
			//Setup the command sequence strings
			m_Query = "{CU?}";
			// Setters in this class write through this header, so changing it changes every
			// configure command built here.
			m_ConfigHeader = "{CUP:";
			m_QueryResponseHeader = "{CU!";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("F", "Path and File");
			// Keys are case sensitive lookups into the parsed response; "F" here is unrelated to
			// "F" in other classes because each instance owns its own name table.
			AddName("I", "Server IP Address");
			AddName("P", "Server Port");
			AddName("T", "Data Type");
			AddName("V", "Upgrade Package Version");
		}
		/// <summary>
		/// Returns true if the Path and File name has been read from (or configured on) the printer.
		/// </summary>
		public bool PathAndFile_IsPresent
		{
			// Both checks are needed: a key can be present with a value that fails the type test,
			// and callers should check this before reading PathAndFile.
			get { return (ContainsData("F") && IsString("F")); }
		}
		/// <summary>
		/// Upgrade Path and Filename
		/// </summary>
		public string PathAndFile
		{
			get { return Parse_string("F"); }
		}
		/// <summary>
		/// Sets the value of PathAndFile
		/// </summary>
		/// <param name="value">The value to configure</param>
		public int SetPathAndFile(string value)
		{
			// Unlike the IP and port setters, no validation is done here; any string is passed to
			// Set_string as is.
			return Set_string("F", value);
		}

		/// <summary>
		/// Returns true if the Server IP Address has been read from (or configured on) the printer.
		/// </summary>
		public bool ServerIPAddress_IsPresent
		{
			get { return (ContainsData("I") && IsString("I")); }
		}
		/// <summary>
		/// The IP Address of the Upgrade Server
		/// </summary>
		public string ServerIPAddress
		{
			get { return Parse_string("I");}
		}
		/// <summary>
		/// Sets the value of ServerIPAddress
		/// </summary>
		/// <param name="value">The value to configure</param>
		public int SetServerIPAddress(string value)
		{
			// -1 is returned when the value is rejected before reaching Set_string, so callers
			// cannot tell a bad format from a write failure only by sign if Set_string also
			// returns -1.
			int rtnVal = -1;

			//Basic IP Address (xxx.xxx.xxx.xxx) regex'ed to validate before writing to collection.
			string pattern = @"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])$";
			if (System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
			{
				rtnVal = Set_string("I", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Returns true if the Server Port has been read from (or configured on) the printer.
		/// </summary>
		public bool ServerPort_IsPresent
		{
			get { return (ContainsData("P") && IsInteger("P")); }
		}
		/// <summary>
		/// The IP port that the Upgrade Server will use.
		/// </summary>
		public long ServerPort
		{
			get { return Parse_long("P"); }
		}
		/// <summary>
		/// Sets the value of ServerPort
		/// </summary>
		/// <param name="value">The value to configure</param>
		public int SetServerPort(long value)
		{
			// Port 0 is rejected; 65535 is the largest TCP/UDP port.
			int rtnVal = -1;
			//Reasonable bounds
			if (value >= 1 && value <= 65535)
			{
				rtnVal = Set_long("P", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Returns true if the upgrade data type has been read from (or configured on) the printer
		/// </summary>
		public bool DataType_IsPresent
		{
			get { return (ContainsData("T") && IsInteger("T")); }
		}
		/// <summary>
		/// Upgrade data type.  
		/// </summary>
		public UpgradeDataType DataType
		{
			get
			{
				// Unknown is the result when "T" is present but is not one of the three codes
				// below, for example "2".
				UpgradeDataType rtnVal = UpgradeDataType.Unknown;
				if (!ContainsData("T"))
				{
					// Missing data gives Unset, not Unknown, so callers can tell "never read" from
					// "read but unrecognised".
					rtnVal = UpgradeDataType.Unset;
				}
				else if (QueryResult("T").Equals("0"))
				{
					rtnVal = UpgradeDataType.None;
				}
				else if (QueryResult("T").Equals("1"))
				{
					rtnVal = UpgradeDataType.TFTP;
				}
				else if (QueryResult("T").Equals("255"))
				{
					rtnVal = UpgradeDataType.Disable;
				}
				return rtnVal;
			}
		}
		
		/// <summary>
		/// Sets the value of DataType
		/// </summary>
		/// <param name="value">The value to configure.</param>
		public int SetDataType(UpgradeDataType value)
		{
			int rtnVal = -1;

			// Unset and Unknown exist only for reporting; their values 998 and 999 are not codes
			// the printer accepts, so they are refused here with -1.
			if (value != UpgradeDataType.Unknown && value != UpgradeDataType.Unset)
			{
				// The enum's numeric value is sent, for example TFTP goes out as 1 and Disable as
				// 255.
				rtnVal = Set_long("T", (int)value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Returns true if the Version has been read from (or configured on) the printer.
		/// </summary>
		public bool Version_IsPresent
		{
			// Version has no setter; it is only read from the printer.
			get { return (ContainsData("V") && IsString("V")); }
		}
		/// <summary>
		/// Version in the format:  MajorRevision.MinorRevision.Build
		/// </summary>
		public string Version
		{
			get { return Parse_string("V"); }
		}
		
	}
}
