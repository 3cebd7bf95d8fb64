using System;
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.ExPCL
{
	/// <summary>
	/// Class for encapsulating EXPCL Battery Status
	/// </summary>
	public class BatteryCondition_ExPCL : PrinterState_ExPCL
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public BatteryCondition_ExPCL(ConnectionBase connection)
		{
			// This query string is the same one MemoryStatus_ExPCL sends, so both classes read
			// fields from the same reply, each picking its own keys.
			m_QueryDescription = "Battery Condition";
			//Setup the command sequence strings
			m_Query = "\x16\x00";
			// The reply is recognised by this footer rather than by a header.
			m_QueryResponseFooter = "P"; //OK
			//m_ConfigHeader Not used for this class

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("V", "Voltage Battery Single");
		}

		/// <summary>
		/// Returns true if the Voltage - Single has been read from (or configured on) the printer.
		/// </summary>
		public bool VoltageBatterySingle_IsPresent
		{
			// The value must parse as a double, for example "3.1", for this to return true.
			get { return ContainsData("V") && IsDouble("V"); }
		}
		/// <summary>
		/// Battery voltage for batteries with a single cell (AAA, CR123, CR2, etc.)
		/// </summary>
		public double VoltageBatterySingle
		{
			get { return Parse_double("V"); }
		}
		
	}
}
