using Honeywell.Connection;
using System;
using System.Collections.Generic;

namespace Honeywell.Printer.Configuration.EZ
{
	/// <summary>
	/// Class for encapsulating ezButton Version Information
	/// </summary>
	public class VersionInformation : PrinterState
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public VersionInformation(ConnectionBase connection)
		{
			// Read only class: version fields are reported by the printer and have no setters.
			m_QueryDescription = "Version Information";
			//Setup the command sequence strings
			m_Query = "{VR?}";
			//m_ConfigHeader Not used for this class
			m_QueryResponseHeader = "{VR!";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("B", "Boot Version");
			AddName("C", "Comm Controller Version");
			AddName("D", "Download Version");
			AddName("F", "Firmware Version");
			AddName("H", "Hardware Controller Version");
			// Keys need not be one letter; "S1-SCR" is matched as a whole string in the response.
			AddName("S1-SCR", "SCR Version");
			// The timestamp is kept as the raw string, not converted to a DateTime, so its format
			// depends on the printer.
			AddName("T", "Build Timestamp");
		}
		/// <summary>
		/// Returns true if the Firmware Boot Version has been read from (or configured on) the printer.
		/// </summary>
		public bool BootVersion_IsPresent
		{
			get { return ContainsData("B") && IsString("B"); }
		}
		/// <summary>
		/// Firmware Boot Version number 
		/// </summary>
		public string BootVersion
		{
			get { return Parse_string("B"); }
		}

		/// <summary>
		/// Returns true if the Communications Controller Version has been read from (or configured on) the printer.
		/// </summary>
		public bool CommControllerVersion_IsPresent
		{
			// All version fields are kept as strings because they can contain dots and letters,
			// not just digits.
			get { return ContainsData("C") && IsString("C"); }
		}
		/// <summary>
		/// Version number of the printer&apos;s communications controller (GE486, SLC or other
		/// controllers) used in internal communications on the card-side electronics of
		/// Avalon-family printers. 
		/// </summary>
		public string CommControllerVersion
		{
			get { return Parse_string("C"); }
		}

		/// <summary>
		/// Returns true if the Firmware Download Version has been read from (or configured on) the printer.
		/// </summary>
		public bool DownloadVersion_IsPresent
		{
			get { return ContainsData("D") && IsString("D"); }
		}
		/// <summary>
		/// Firmware Download Version number
		/// </summary>
		public string DownloadVersion
		{
			get { return Parse_string("D"); }
		}

		/// <summary>
		/// Returns true if the Firmware Version has been read from (or configured on) the printer.
		/// </summary>
		public bool FirmwareVersion_IsPresent
		{
			get { return ContainsData("F") && IsString("F"); }
		}
		/// <summary>
		/// Firmware Version number
		/// </summary>
		public string FirmwareVersion
		{
			get { return Parse_string("F"); }
		}

		/// <summary>
		/// Returns true if the Hardware Controller Version has been read from (or configured on) the printer.
		/// </summary>
		public bool HardwareControllerVersion_IsPresent
		{
			get { return ContainsData("H") && IsString("H"); }
		}
		/// <summary>
		/// Hardware controller revision of the Avalon-family control card. 
		/// </summary>
		public string HardwareControllerVersion
		{
			get { return Parse_string("H"); }
		}

		/// <summary>
		/// Returns true if the Scanner Control Revision (SCR) Version has been read from (or configured on) the printer.
		/// </summary>
		public bool SCRVersion_IsPresent
		{
			get { return ContainsData("S1-SCR") && IsString("S1-SCR"); }
		}
		/// <summary>
		/// Scanner Control Revision (SCR) version used by NetSure printers. Printers, which do
		/// not support NetSure, will have this set to zero. 
		/// </summary>
		public string SCRVersion
		{
			// Printers without NetSure report zero here, so presence alone does not mean SCR
			// support.
			get { return Parse_string("S1-SCR"); }
		}

		/// <summary>
		/// Returns true if the Build Timestamp has been read from (or configured on) the printer.
		/// </summary>
		public bool BuildTimestamp_IsPresent
		{
			get { return ContainsData("T") && IsString("T"); }
		}
		/// <summary>
		/// Firmware Build Timestamp (mm/dd/yyyy hh:mm:ss) 
		/// </summary>
		public string BuildTimestamp
		{
			get { return Parse_string("T"); }
		}
	}
}
