using Honeywell.Connection;
using System;

namespace Honeywell.Printer.Configuration.DPL
{
	/// <summary>
	/// Class for encapsulating DPL Print Settings
	/// </summary>
	public class PrintSettings_DPL : PrinterState_DPL
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public PrintSettings_DPL(ConnectionBase connection)
		{
			// Setters here go through this configuration header, the same one used by
			// SensorCalibration_DPL.
			m_QueryDescription = "Printing Settings";
			//Setup the command sequence strings
			m_ConfigHeader = "\x02Kc";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("BD", "Backup Delay");
			AddName("RO", "Row Offset");
			AddName("CO", "Column Offset");
			AddName("RF", "Row Adjusted Fine Tune");
			AddName("CF", "Column Adjusted Fine Tune");
			AddName("PJ", "Present Fine Tune");
			AddName("DK", "Darkness");
			AddName("PC", "Contrast Level");
			AddName("HE", "Heat");
			AddName("BS", "Backup Speed");
			AddName("SS", "Feed Speed");
			// "pS" and "PS" are different keys; the lowercase p is required for print speed.
			AddName("pS", "Print Speed");
			// "FS" here is slew speed, unrelated to "FS" in MemoryStatus.
			AddName("FS", "Slew Speed");
		}

		/// <summary>
		/// Set the time in milliseconds that printer will wait before feeding paper backwards.
		/// Default backup delay is 25 milliseconds. 
		/// </summary>
		public long BackupDelay
		{
			get { return Parse_long("BD"); }
		}
		/// <summary>
		/// Set the time in milliseconds that printer will wait before feeding paper backwards.
		/// Default backup delay is 25 milliseconds. 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetBackupDelay(long value)
		{
			int rtnVal = -1;
			// Delay is limited to 0 to 255 milliseconds.
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("BD", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Row Offset (sets up the row with the equation Row Start Position + Row Offset = Row Adjusted) 
		/// </summary>
		public long RowOffset
		{
			get { return Parse_long("RO"); }
		}
		/// <summary>
		/// Row Offset (sets up the row with the equation Row Start Position + Row Offset = Row Adjusted) 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetRowOffset(long value)
		{
			int rtnVal = -1;
			// Offsets accept 0 to 99990; negative offsets are rejected.
			if (value >= 0 && value <= 99990)
			{
				rtnVal = Set_long("RO", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Column Offset (sets up the column with the equation Column Start Position + Column Offset = Column Adjusted) 
		/// </summary>
		public long ColumnOffset
		{
			get { return Parse_long("CO"); }
		}
		/// <summary>
		/// Column Offset (sets up the column with the equation Column Start Position + Column Offset = Column Adjusted) 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetColumnOffset(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 99990)
			{
				rtnVal = Set_long("CO", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Row Adjust value in dots 
		/// </summary>
		public long RowAdjustFineTune
		{
			get { return Parse_long("RF"); }
		}
		/// <summary>
		/// Row Adjust value in dots 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetRowAdjustFineTune(long value)
		{
			int rtnVal = -1;
			// Fine tune values may be negative, from -100 to 100 dots.
			if (value >= -100 && value <= 100)
			{
				rtnVal = Set_long("RF", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Column Adjust value in dots 
		/// </summary>
		public long ColumnAdjustFineTune
		{
			get { return Parse_long("CF"); }
		}
		/// <summary>
		/// Column Adjust value in dots 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetColumnAdjustFineTune(long value)
		{
			int rtnVal = -1;
			if (value >= -100 && value <= 100)
			{
				rtnVal = Set_long("CF", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Paper presenter adjust value in dots 
		/// </summary>
		public long PresentAdjustFineTune
		{
			get { return Parse_long("PJ"); }
		}
		/// <summary>
		/// Paper presenter adjust value in dots 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetPresentAdjustFineTune(long value)
		{
			int rtnVal = -1;
			// Present adjust allows a larger positive range than the other fine tunes, up to 2030
			// dots.
			if (value >= -100 && value <= 2030)
			{
				rtnVal = Set_long("PJ", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Darkness Level
		/// The default darkness level is 15 and is also the best setting for most labels and ribbons. 
		/// </summary>
		public long DarknessLevel
		{
			get { return Parse_long("DK"); }
		}
		/// <summary>
		/// Darkness Level
		/// The default darkness level is 15 and is also the best setting for most labels and ribbons. 
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetDarknessLevel(long value)
		{
			int rtnVal = -1;
			// Darkness starts at 1, while contrast below starts at 0.
			if (value >= 1 && value <= 64)
			{
				rtnVal = Set_long("DK", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Contrast Level 
		/// </summary>
		public long ContrastLevel
		{
			get { return Parse_long("PC"); }
		}
		/// <summary>
		/// Contrast Level
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetContrastLevel(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 64)
			{
				rtnVal = Set_long("PC", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Heat Level
		/// The default heat level (if not found in the configuration query) is 10.
		/// The default heat level is optimized for the majority of applications.
		/// However, the heat level can be adjusted from 0 to 30 with heat level 30 printing the equivalent darkness of a heat level 20.
		/// </summary>
		public long HeatLevel
		{
			get { return Parse_long("HE"); }
		}
		/// <summary>
		/// Heat Level
		/// The default Heat Level (if not found in the configuration query) is 10.
		/// The default Heat Level is optimized for the majority of applications.
		/// However, the Heat Level can be adjusted from 0 to 30 with Heat Level 30 printing the equivalent darkness of a Heat Level 20.
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetHeatLevel(long value)
		{
			int rtnVal = -1;
			// Heat accepts 0 to 30.
			if (value >= 0 && value <= 30)
			{
				rtnVal = Set_long("HE", value);
			}
			return rtnVal;
		}

		/// <summary>
		/// Backup Speed  
		/// <para>This is the motor speed at which the media will be backfed in order to reposition the media</para>
		/// <para>before printing.</para>
		/// <para>
		/// Setting values returns a 3-character response 
		/// Reading the backup speed returns the 3-character speed followed by a D,S,F,H:
		/// D = default
		/// S = printer set
		/// F = Fixed speed
		/// H = High
		/// </para>
		/// </summary>
		public double BackupSpeed
		{
			// Speeds are read as inches per second from the three character value, ignoring the
			// trailing D, S, F or H letter as handled by Parse_SpeedInInchesPerSec.
			get { return Parse_SpeedInInchesPerSec("BS"); }
		}
		/// <summary>
		/// Backup Speed  
		/// <para>This is the motor speed at which the media will be backfed in order to reposition the media</para>
		/// <para>before printing.</para>
		/// <para>
		/// Setting values returns a 3-character response 
		/// Reading the backup speed returns the 3-character speed followed by a D,S,F,H:
		/// D = default
		/// S = printer set
		/// F = Fixed speed
		/// H = High
		/// </para>
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetBackupSpeed(double value)
		{
			int rtnVal = -1;
			// Range is checked before rounding, so 4.2 is refused, while 3.8 passes and is sent as
			// 4.
			if (value >= 1 && value <= 4)
			{
				// Ensure that we move off in half integer steps
				rtnVal = Set_SpeedInInchesPerSec("BS", (Math.Round(value * (double)2) / (double)2));
			}
			return rtnVal;
		}

		/// <summary>
		/// Feed Speed 
		/// <para>This is the feed speed used for moving the paper without printing. Adjust this</para>
		/// <para>setting only as needed for media detecting.</para>
		/// <para>
		/// Setting values returns a 3-character response 
		/// Reading the feed speed returns the 3-character speed followed by a D,S,F,H:
		/// D = default
		/// S = printer set
		/// F = Fixed speed
		/// H = High
		/// </para>
		/// </summary>
		public double FeedSpeed
		{
			get { return Parse_SpeedInInchesPerSec("SS"); }
		}
		/// <summary>
		/// Feed Speed 
		/// <para>This is the feed speed used for moving the paper without printing. Adjust this</para>
		/// <para>setting only as needed for media detecting.</para>
		/// <para>
		/// Setting values returns a 3-character response 
		/// Reading the feed speed returns the 3-character speed followed by a D,S,F,H:
		/// D = default
		/// S = printer set
		/// F = Fixed speed
		/// H = High
		/// </para>
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetFeedSpeed(double value)
		{
			int rtnVal = -1;
			// Same 1 to 4 range and half step rounding as backup speed.
			if (value >= 1 && value <= 4)
			{
				// Ensure that we move off in half integer steps
				rtnVal = Set_SpeedInInchesPerSec("SS", (Math.Round(value * (double)2) / (double)2));
			}
			return rtnVal;
		}

		/// <summary>
		/// Print Speed 
		/// <para>This is the motor speed at which the printer feeds media while printing</para>
		/// <para>Setting values returns a 3-character response</para>
		/// <para>Reading the print speed returns the 3-character speed followed by a D,S,F,H:</para>
		/// <para>D = default</para>
		/// <para>S = printer set</para>
		/// <para>F = Fixed speed</para>
		/// <para>H = High</para>
		/// </summary>
		public double PrintSpeed
		{
			get { return Parse_SpeedInInchesPerSec("pS"); }
		}
		/// <summary>
		/// Print Speed 
		/// <para>This is the motor speed at which the printer feeds media while printing</para>
		/// <para>Setting values returns a 3-character response</para>
		/// <para>Reading the print speed returns the 3-character speed followed by a D,S,F,H:</para>
		/// <para>D = default</para>
		/// <para>S = printer set</para>
		/// <para>F = Fixed speed</para>
		/// <para>H = High</para>
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetPrintSpeed(double value)
		{
			int rtnVal = -1;
			// Same 1 to 4 range and half step rounding as backup speed.
			if (value >= 1 && value <= 4)
			{
				// Ensure that we move off in half integer steps
				rtnVal = Set_SpeedInInchesPerSec("pS", (Math.Round(value * (double)2) / (double)2));
			}
			return rtnVal;
		}

		/// <summary>
		/// Slew Speed 
		/// <para>Setting values returns a 3-character response</para>
		/// <para>Reading the slew speed returns the 3-character speed followed by a D,S,F,H:</para>
		/// <para>D = default</para>
		/// <para>S = printer set</para>
		/// <para>F = Fixed speed</para>
		/// <para>H = High</para>
		/// </summary>
		public double SlewSpeed
		{
			get { return Parse_SpeedInInchesPerSec("FS"); }
		}
		/// <summary>
		/// Slew Speed 
		/// <para>Setting values returns a 3-character response</para>
		/// <para>Reading the slew speed returns the 3-character speed followed by a D,S,F,H:</para>
		/// <para>D = default</para>
		/// <para>S = printer set</para>
		/// <para>F = Fixed speed</para>
		/// <para>H = High</para>
		/// </summary>
		/// <param name="value">Value to write</param>
		public int SetSlewSpeed(double value)
		{
			int rtnVal = -1;
			// Same 1 to 4 range and half step rounding as backup speed.
			if (value >= 1 && value <= 4)
			{
				// Ensure that we move off in half integer steps
				rtnVal = Set_SpeedInInchesPerSec("FS", (Math.Round(value * (double)2) / (double)2));
			}
			return rtnVal;
		}

	}
}
