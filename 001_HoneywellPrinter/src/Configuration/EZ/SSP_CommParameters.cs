using Honeywell.Connection;
using System.Collections.Generic;
using System.IO.Ports;

namespace Honeywell.Printer.Configuration.EZ
{
	/// <summary>
	/// Class for encapsulating ezButton SSP Communication Paramters
	/// </summary>
	public class SSP_CommParameters : PrinterState
	{
		/// <summary>
		/// Common SSP Baud Value enumerations
		/// </summary>
		public enum BaudValue
		{
			//Note:  These directly correspond to the values used in the API
			/// <summary>
			/// This value has not been initialized.
			/// </summary>
			Unset = 998,
			
			/// <summary>
			/// This value is unknown.
			/// </summary>
			Unknown = 999,

			/// <summary>
			/// Baud rate at 1,200 bits per second. 
			/// </summary>
			Baud_1200 = 1200,

			/// <summary>
			/// Baud rate at 2,400 bits per second. 
			/// </summary>
			Baud_2400 = 2400,

			/// <summary>
			/// Baud rate at 4,800 bits per second 
			/// </summary>
			Baud_4800 = 4800,

			/// <summary>
			/// Baud rate at 9,600 bits per second. 
			/// </summary>
			Baud_9600 = 9600,

			/// <summary>
			/// Baud rate at 19,200 bits per second. 
			/// </summary>
			Baud_19200 = 19200,

			/// <summary>
			/// Baud rate at 38,400 bits per second. 
			/// </summary>
			Baud_38400 = 38400,

			/// <summary>
			/// Baud rate at 57,600 bits per second. 
			/// BT models only 
			/// </summary>
			Baud_57600 = 57600,

			/// <summary>
			/// Baud rate at 115,200 bits per second. 
			/// BT models only 
			/// </summary>
			Baud_115200 = 115200,

			/// <summary>
			/// Baud rate at 230,400 bits per second 
			/// BT models only 
			/// </summary>
			Baud_230400 = 230400,

			/// <summary>
			///  Baud rate at 460,800 bits per second 
			/// BT models only 
			/// </summary>
			Baud_460800 = 460800,

			/// <summary>
			///  Baud rate at 921,600 bits per second 
			///  BT models only 
			/// </summary>
			Baud_921600 = 921600,
		}
		
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public SSP_CommParameters(ConnectionBase connection)
		{
			// Read only: no config header is set, so this class has no setters.
			m_QueryDescription = "SSP Comm Parameters";
			//Setup the command sequence strings
			m_Query = "{S2?}";
			//m_ConfigHeader Not used for this class
			m_QueryResponseHeader = "{S2!";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("B", "Baud Rate");
			AddName("H", "RS232 Handshake");
			AddName("N", "RS232 Data Bits");
			AddName("P", "RS232 Parity");
		}

		/// <summary>
		/// Returns true if the Baud rate has been read from (or configured on) the printer
		/// </summary>
		public bool BaudRate_IsPresent
		{
			// Baud rate is tested as a string, not an integer, because the printer reports short
			// codes such as "096" that keep leading zeros.
			get { return ContainsData("B") && IsString("B"); }
		}
		/// <summary>
		/// Communications baud rate used for communicating with SII and BT model printers
		/// when they are in SSP mode. SSP mode is controlled by the communications SSP Enable
		/// setting (e.g. {S7}). 
		/// </summary>
		public BaudValue BaudRate
		{
			get
			{
				// Unset is returned both when "B" is missing and when the code is not recognised;
				// Unknown is never produced by this getter.
				BaudValue rtnVal = BaudValue.Unset;
				if (ContainsData("B"))
				{
					// The printer gives the first three digits of the rate, for example "096" for
					// 9600 and "115" for 115200; the leading zero must be kept for the match to
					// succeed.
					if (QueryResult("B") == "012") { rtnVal = BaudValue.Baud_1200; }
					else if (QueryResult("B") == "024") { rtnVal = BaudValue.Baud_2400; }
					else if (QueryResult("B") == "048") { rtnVal = BaudValue.Baud_4800; }
					else if (QueryResult("B") == "096") { rtnVal = BaudValue.Baud_9600; }
					else if (QueryResult("B") == "192") { rtnVal = BaudValue.Baud_19200; }
					else if (QueryResult("B") == "384") { rtnVal = BaudValue.Baud_38400; }
					else if (QueryResult("B") == "576") { rtnVal = BaudValue.Baud_57600; }
					else if (QueryResult("B") == "115") { rtnVal = BaudValue.Baud_115200; }
					else if (QueryResult("B") == "230") { rtnVal = BaudValue.Baud_230400; }
					else if (QueryResult("B") == "460") { rtnVal = BaudValue.Baud_460800; }
					else if (QueryResult("B") == "921") { rtnVal = BaudValue.Baud_921600; }
					else { rtnVal = BaudValue.Unset; }
				}
				return rtnVal;
			}
		}

		/// <summary>
		/// Returns true if the RS232 Handshake has been read from (or configured on) the printer.
		/// </summary>
		public bool RS232Handshake_IsPresent
		{
			get { return ContainsData("H") && IsString("H"); }
		}
		/// <summary>
		/// Returns .NET comparible RS232 Handshake types
		/// </summary>
		public Handshake RS232Handshake
		{
			get
			{
				// None is returned both for a reported "N" and for a missing or unrecognised
				// value, so use RS232Handshake_IsPresent to tell them apart.
				Handshake rtnVal = Handshake.None;
				if (ContainsData("H"))
				{
					// "H" is hardware handshake, mapped to RTS; "B" is both hardware and software,
					// mapped to RTS with XOn/XOff.
					if (QueryResult("H") == "N") { rtnVal = Handshake.None; }
					else if (QueryResult("H") == "H") { rtnVal = Handshake.RequestToSend; }
					else if (QueryResult("H") == "S") { rtnVal = Handshake.XOnXOff; }
					else if (QueryResult("H") == "B") { rtnVal = Handshake.RequestToSendXOnXOff; }
					else { rtnVal = Handshake.None; }
				}
				return rtnVal;
			}
		}

		/// <summary>
		/// Returns true if the RS232 Data Bits setting has been read from (or configured on) the printer.
		/// </summary>
		public bool RS232DataBits_IsPresent
		{
			get { return ContainsData("N") && IsInteger("N"); }
		}
		/// <summary>
		/// Number of communications data bits used when configured for RS232. Most print jobs use data in
		/// binary format where all eight bits of a character are used to specify printer data or commands.
		/// A character with an even parity bit set or cleared, can be sent as Seven 7 data bits, with Even or
		/// Odd Parity, for transmitting text data where the eighth bit is not used. 
		/// </summary>
		public long RS232DataBits
		{
			get { return Parse_long("N"); }
		}

		/// <summary>
		/// Returns true if the RS232 Parity setting has been read from (or configured on) the printer.
		/// </summary>
		public bool RS232Parity_IsPresent
		{
			get { return ContainsData("P") && IsString("P"); }
		}
		/// <summary>
		/// Returns .NET comparible RS232 Parity types
		/// </summary>
		public Parity RS232Parity
		{
			get
			{
				// As with handshake, None is the fallback for missing or unknown values as well as
				// a reported "N".
				Parity rtnVal = Parity.None;
				if (ContainsData("P"))
				{
					if (QueryResult("P") == "N") { rtnVal = Parity.None; }
					else if (QueryResult("P") == "E") { rtnVal = Parity.Even; }
					else if (QueryResult("P") == "O") { rtnVal = Parity.Odd; }
					else { rtnVal = Parity.None; }
				}
				return rtnVal;
			}
		}
	}
}
