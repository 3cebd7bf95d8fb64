using System;
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.ExPCL
{
	/// <summary>
	/// Class for encapsulating ExPCL Memory Status
	/// </summary>
	public class MemoryStatus_ExPCL : PrinterState_ExPCL
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public MemoryStatus_ExPCL(ConnectionBase connection)
		{
			// Sends the same query as BatteryCondition_ExPCL; the reply carries both the voltage
			// and these buffer fields.
			m_QueryDescription = "Memory Status";
			//Setup the command sequence strings
			m_Query = "\x16\x00";
			m_QueryResponseFooter = "P"; //OK
			//m_ConfigHeader Not used for this class

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("B", "Print Buffer Bytes Used");
			// The B value is in bytes and the P value in kilobytes, so they cannot be added or
			// compared without scaling.
			AddName("P", "Print Buffer KB Remaining");
		}

		/// <summary>
		/// Returns true if the Used RAM Post Format has been read from (or configured on) the printer.
		/// </summary>
		public bool UsedRAM_IsPresent
		{
			// Tested as a string because the value is hex and may contain letters, which an
			// integer test would reject.
			get { return ContainsData("B") && IsString("B"); }
		}
		/// <summary>
		/// Used RAM in bytes
		/// </summary>
		public long UsedRAM
		{
			// Parsed as hex, for example "1A0" gives 416 bytes.
			get { return Parse_hex("B"); }
		}

		/// <summary>
		/// Returns true if the Remaining RAM has been read from (or configured on) the printer.
		/// </summary>
		public bool RemainingRAM_IsPresent
		{
			get { return ContainsData("P") && IsString("P"); }
		}
		/// <summary>
		/// Remaining RAM in kilobytes
		/// </summary>
		public long RemainingRAM
		{
			// Also parsed as hex, for example "40" gives 64 kilobytes.
			get { return Parse_hex("P"); }
		}
	}
}
