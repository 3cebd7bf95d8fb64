using Honeywell.Connection;
using System;
using System.Collections.Generic;

namespace Honeywell.Printer.Configuration.EZ
{
	/// <summary>
	/// Class for encapsulating ezButton Memory Status
	/// </summary>
	public class MemoryStatus : PrinterState
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public MemoryStatus(ConnectionBase connection)
		{
			// Only a query is set up; with no config header this class is read only and has no
			// setters.
			m_QueryDescription = "Memory Size and Status";
			//Setup the command sequence strings
			m_Query = "{MY?}";
			//m_ConfigHeader Not used for this class
			m_QueryResponseHeader = "{MY!";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("DR", "Download Memory Remaining");
			// Each name is the field key in the {MY!...} response; the descriptions are for
			// display only.
			AddName("DT", "Download Memory Total");
			AddName("EM", "EEPROM Size");
			AddName("FM", "Flash Type");
			// FR and FT describe the format storage area, while DR and DT describe the RAM
			// download buffer, so the two pairs must not be mixed when computing usage.
			AddName("FR", "Download Format Memory Remaining");
			AddName("FS", "Flash Memory Size");
			AddName("FT", "Download Format Memory Total");
			AddName("RS", "RAM Size");
		}
		/// <summary>
		/// Returns true if the Download Memory Remaining has been read from (or configured on) the printer.
		/// </summary>
		public bool DownloadMemoryRemaining_IsPresent
		{
			// The IsPresent checks test that the value parses as an integer; reading the plain
			// property without this check relies on Parse_long's handling of a missing or bad
			// value.
			get { return ContainsData("DR") && IsInteger("DR"); }
		}
		/// <summary>
		/// Remaining memory available for receiving downloads. This is also the maximum overall
		/// size of a download transaction. The related command {MD} reads buffer information,
		/// as well as allowing selection of a temporary or permanent buffer. 
		/// </summary>
		public long DownloadMemoryRemaining
		{
			get { return Parse_long("DR"); }
		}

		/// <summary>
		/// Returns true if the Download Memory Total has been read from (or configured on) the printer.
		/// </summary>
		public bool DownloadMemoryTotal_IsPresent
		{
			get { return ContainsData("DT") && IsInteger("DT"); }
		}
		/// <summary>
		/// Size of on-board RAM download buffer. (value as bytes) 
		/// </summary>
		public long DownloadMemoryTotal
		{
			get { return Parse_long("DT"); }
		}

		/// <summary>
		/// Returns true if the EEPROM Size has been read from (or configured on) the printer.
		/// </summary>
		public bool EEPROMSize_IsPresent
		{
			get { return ContainsData("EM") && IsInteger("EM"); }
		}
		/// <summary>
		/// Size of on-board EEPROM memory (within a single Winbond or Atmel chip),
		/// formatted decimal as part of the Flash Size field (FS above) when the
		/// Flash Memory Size and EEPROM Memory Size share the same chip. An EEPROM
		/// Size of zero indicates that there is no EEPROM present, or that the size
		/// is undefined, at the time of this document release. (value as bytes) 
		/// </summary>
		public long EEPROMSize
		{
			// A value of zero means no EEPROM or an undefined size, so it should not be treated as
			// a read failure.
			get { return Parse_long("EM"); }
		}
		/// <summary>
		/// Returns true if the Flash Memory Type Device has been read from (or configured on) the printer.
		/// </summary>
		public bool FlashType_IsPresent
		{
			get { return ContainsData("FM") && IsString("FM"); }
		}
		/// <summary>
		/// Memory type used on the printer. Memory types vary from printer to printer
		/// depending upon needs of each model involved. Winbond, Atmel or AMD memory devices
		/// might be used. 
		/// </summary>
		public string FlashType
		{
			get { return Parse_string("FM"); }
		}

		/// <summary>
		/// Returns true if the Download Format Remaining has been read from (or configured on) the printer.
		/// </summary>
		public bool DownloadFormatMemoryRemaining_IsPresent
		{
			get { return ContainsData("FR") && IsInteger("FR"); }
		}
		/// <summary>
		/// Free download format storage area on printer.
		/// This value controls how many printer formats, graphic files, print firmware,
		/// and font files can be downloaded. If there is not enough room to accommodate
		/// a Download Format transaction, the entire batch is cancelled and the contents
		/// of this field will not be updated.
		/// </summary>
		public long DownloadFormatMemoryRemaining
		{
			get { return Parse_long("FR"); }
		}

		/// <summary>
		/// Returns true if the Flash Memory Size has been read from (or configured on) the printer.
		/// </summary>
		public bool FlashMemorySize_IsPresent
		{
			get { return ContainsData("FS") && IsInteger("FS"); }
		}
		/// <summary>
		/// Size of on-board flash memory (within Winbond, Atmel, or AMD chip), plus optional
		/// EEPROM size if EEPROM is in same chip. This field represents the size of the
		/// flash memory combined with the EEPROM memory, since the later shares a device
		/// with the former. Windows applications that read this memory field should
		/// interpret the value as decimal, since Excel does not deal well with hexadecimal
		/// values. Hex values on that field have leading zeros dropped, making the first
		/// digit appear to be decimal instead of hexadecimal. Avalon-family printers
		/// report this value as a decimal value, instead of hex as on legacy printers. 
		/// </summary>
		public long FlashMemorySize
		{
			// This is parsed as decimal; per the summary, legacy printers may report hex here, in
			// which case a value like "80000" would be read as eighty thousand rather than the hex
			// amount.
			get { return Parse_long("FS"); }
		}

		/// <summary>
		/// Returns true if the Download Format Memory Total has been read from (or configured on) the printer.
		/// </summary>
		public bool DownloadFormatMemoryTotal_IsPresent
		{
			get { return ContainsData("FT") && IsInteger("FT"); }
		}
		/// <summary>
		/// Size of on-board download format storage area. 
		/// </summary>
		public long DownloadFormatMemoryTotal
		{
			// Remaining over total, for example FR 262144 of FT 524288, gives half the format area
			// free.
			get { return Parse_long("FT"); }
		}

		/// <summary>
		/// Returns true if the RAM Size has been read from (or configured on) the printer.
		/// </summary>
		public bool RAMSize_IsPresent
		{
			get { return ContainsData("RS") && IsInteger("RS"); }
		}
		/// <summary>
		/// Size of on-board SRAM. (value as bytes) 
		/// </summary>
		public long RAMSize
		{
			get { return Parse_long("RS"); }
		}
	}
}
