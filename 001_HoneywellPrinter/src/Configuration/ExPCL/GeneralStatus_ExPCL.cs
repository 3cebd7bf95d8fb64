using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.ExPCL
{
	/// <summary>
	/// Class for encapsulating ExPCL General Status
	/// </summary>
	public class GeneralStatus_ExPCL : PrinterState_ExPCL
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public GeneralStatus_ExPCL(ConnectionBase connection)
		{
			// This query uses an escape sequence and its reply ends with CR LF instead of the "P"
			// footer used by the other ExPCL queries.
			m_QueryDescription = "General Status";
			//Setup the command sequence strings
			m_Query = "\x1B\x53\x00";
			m_QueryResponseFooter = "\x0D\x0A"; //CR LF
			//m_ConfigHeader Not used for this class

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("E", "Printer Error");
			AddName("L", "Head Lever Latched");
			AddName("P", "Paper Present");
			AddName("B", "Battery Status");
			AddName("H", "Printhead Temperature Acceptable");
			AddName("S", "Text Queue Empty");

		}

		/// <summary>
		/// Returns true if the Printer Error has been read from (or configured on) the printer.
		/// </summary>
		public bool PrinterError_IsPresent
		{
			get { return ContainsData("E") && IsString("E"); }
		}
		/// <summary>
		/// Is there a printer error?
		/// <para>		
		/// Y = Printer Error
		/// </para>
		/// <para>
		/// N = No Error
		/// </para>
		/// </summary>
		public bool PrinterError
		{
			// Y maps to true and N to false; the outcome for any other letter depends on
			// Parse_boolean.
			get { return Parse_boolean("E", "Y", "N"); }
		}

		/// <summary>
		/// Returns true if the Head Lever Latched has been read from (or configured on) the printer.
		/// </summary>
		public bool HeadLeverLatched_IsPresent
		{
			get { return ContainsData("L") && IsString("L"); }
		}
		/// <summary>
		/// Is the head lever latched?
		/// <para>		
		/// Y = Latched
		/// </para>
		/// <para>
		/// N = Not Latched
		/// </para>
		/// </summary>
		public bool HeadLeverLatched
		{
			get { return Parse_boolean("L", "Y", "N"); }
		}

		/// <summary>
		/// Returns true if the Paper Present has been read from (or configured on) the printer.
		/// </summary>
		public bool PaperPresent_IsPresent
		{
			get { return ContainsData("P") && IsString("P"); }
		}
		/// <summary>
		/// Is paper present?
		/// <para>		
		/// Y = Paper Present
		/// </para>
		/// <para>
		/// N = No Paper Present
		/// </para>
		/// </summary>
		public bool PaperPresent
		{
			get { return Parse_boolean("P", "Y", "N"); }
		}

		/// <summary>
		/// Returns true if the Battery Voltage Status has been read from (or configured on) the printer.
		/// </summary>
		public bool BatteryVoltageStatus_IsPresent
		{
			// Battery status is kept as a raw string because it has five codes (1, 0, M, E, U)
			// that do not fit a boolean.
			get { return ContainsData("B") && IsString("B"); }
		}
		/// <summary>
		/// Battery voltage status
		/// <para> 
		/// 1 = Voltage Low
		/// </para>
		/// <para>
		/// 0 = Voltage Normal
		/// </para>
		/// <para>
		/// M = Very Low
		/// </para>
		/// <para>
		/// E = No Connection
		/// </para>
		/// <para>
		/// U = Voltage Too High
		/// </para>
		/// </summary>
		public string BatteryVoltageStatus
		{
			get { return Parse_string("B"); }
		}

		/// <summary>
		/// Returns true if the Printhead Temperature has been read from (or configured on) the printer.
		/// </summary>
		public bool PrintheadTemperatureAcceptable_IsPresent
		{
			get { return ContainsData("H") && IsString("H"); }
		}
		/// <summary>
		/// Whether in acceptable temperature range or not.
		/// <para>		
		/// Y = Acceptable
		/// </para>
		/// <para>
		/// N = Not Acceptable
		/// </para>
		/// </summary>
		public bool PrintheadTemperatureAcceptable
		{
			get { return Parse_boolean("H", "Y", "N"); }
		}

		/// <summary>
		/// Returns true if the Text Queue Empty has been read from (or configured on) the printer.
		/// </summary>
		public bool TextQueueEmpty_IsPresent
		{
			get { return ContainsData("S") && IsString("S"); }
		}
		/// <summary>
		/// Whether or not the Text Queue is empty of any job data
		/// <para>		
		/// Y = Text Queue Empty
		/// </para>
		/// <para>
		/// N = Text Queue Not Empty
		/// </para>
		/// </summary>
		public bool TextQueueEmpty
		{
			get { return Parse_boolean("S", "Y", "N"); }
		}


	}
}
