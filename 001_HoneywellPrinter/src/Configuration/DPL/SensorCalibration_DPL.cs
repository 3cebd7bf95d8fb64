using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
	/// <summary>
	/// Class for encapsulating DPL Sensor Calibration
	/// </summary>
	public class SensorCalibration_DPL : PrinterState_DPL
	{
		///<summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public SensorCalibration_DPL(ConnectionBase connection)
		{
			// Shares the same configuration header as PrintSettings_DPL; neither sets a query
			// string.
			m_QueryDescription = "Sensor Calibration";
			//Setup the command sequence strings
			m_ConfigHeader = "\x02Kc";

			m_Connection = connection;

			//This uses an internal Dictionary to lock lookup descriptions to names
			AddName("RV", "Black Mark Paper Value");
			// Gain fields are limited to 0 to 31, while level and value fields are limited to 0 to
			// 255.
			AddName("GR", "Black Mark Sensor Gain");
			AddName("MV", "Black Mark Value");
			AddName("SG", "Gap Sensor Gain");
			AddName("SGT", "Gap Sensor Gain with Thermal Transfer Media");
			AddName("GM", "Gap Mark Level");
			AddName("GMT", "Gap Mark Level should be used with Thermal Transfer Media");
			AddName("PV", "Paper Level");
			AddName("PVT", "Paper Level should be used with Thermal Transfer Media");
			AddName("PG", "Presenter Sensor Gain");
			AddName("EV", "Sensor Clear Value");
			AddName("EVT", "Sensor Clear Value should be used with Thermal Transfer Media");
			// AC is a flag carried as E for enabled and D for disabled, not a number.
			AddName("AC", "Auto Calibration Mode Enable");
		}

		/// <summary>
		/// Black Mark Paper Value
		/// </summary>
		public long BlackMarkPaperValue
		{
			get { return Parse_long("RV"); }
		}
		/// <param name="value">Value to write</param>
		public int setBlackMarkPaperValue(long value)
		{
			// -1 means the value was outside range and nothing was written.
			int rtnVal = -1;
			// Value and level fields accept a full byte, 0 to 255.
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("RV", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Black Mark sensor calibration (gain) value. 
		/// </summary>
		public long BlackMarkSensorGain
		{
			get { return Parse_long("GR"); }
		}
		/// <param name="value">Value to write</param>
		public int setBlackMarkSensorGain(long value)
		{
			int rtnVal = -1;
			// Gain fields accept 0 to 31 only; 32 is rejected with -1.
			if (value >= 0 && value <= 31)
			{
				rtnVal = Set_long("GR", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Black Mark Value
		/// </summary>
		public long BlackMarkValue
		{
			get { return Parse_long("MV"); }
		}
		/// <param name="value">Value to write</param>
		public int setBlackMarkValue(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("MV", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Gap sensor calibration (gain) value. 
		/// </summary>
		public long GapSensorGain
		{
			get { return Parse_long("SG"); }
		}
		/// <param name="value">Value to write</param>
		public int setGapSensorGain(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 31)
			{
				rtnVal = Set_long("SG", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Gap sensor calibration (gain) value when using Thermal Transfer Media.
		/// </summary>
		public long GapSensorGainWithThermalTransferMedia
		{
			get { return Parse_long("SGT"); }
		}
		/// <param name="value">Value to write</param>
		public int setGapSensorGainWithThermalTransferMedia(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 31)
			{
				rtnVal = Set_long("SGT", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Gap Mark Level 
		/// </summary>
		public long GapMarkLevel
		{
			get { return Parse_long("GM"); }
		}
		/// <param name="value">Value to write</param>
		public int setGapMarkLevel(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("GM", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Gap Mark Level when using Thermal Transfer Media
		/// </summary>
		public long GapMarkLevelWithThermalTransferMedia
		{
			get { return Parse_long("GMT"); }
		}
		/// <param name="value">Value to write</param>
		public int setGapMarkLevelWithThermalTransferMedia(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("GMT", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Paper level (threshold) calibration value. 
		/// </summary>
		public long PaperLevel
		{
			get { return Parse_long("PV"); }
		}
		/// <param name="value">Value to write</param>
		public int setPaperLevel(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("PV", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Paper level (threshold) calibration value to use when using Thermal Transfer media
		/// </summary>
		public long PaperLevelWithThermalTransferMedia
		{
			get { return Parse_long("PVT"); }
		}
		/// <param name="value">Value to write</param>
		public int setPaperLevelWithThermalTransferMedia(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("PVT", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Presenter sensor calibration (gain) value. 
		/// This setting is ignored for models that do not support a paper presenter. 
		/// </summary>
		public long PresenterSensorGain
		{
			get { return Parse_long("PG"); }
		}
		/// <param name="value">Value to write</param>
		public int setPresenterSensorGain(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 31)
			{
				// The value is written even on models without a presenter, which ignore it.
				rtnVal = Set_long("PG", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Black mark sensor clear value. 
		/// </summary>
		public long SensorClearValue
		{
			get { return Parse_long("EV"); }
		}
		/// <param name="value">Value to write</param>
		public int setSensorClearValue(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("EV", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Black mark sensor clear value to use when using Thermal Transfer media
		/// </summary>
		public long SensorClearValueWithThermalTransferMedia
		{
			get { return Parse_long("EVT"); }
		}
		/// <param name="value">Value to write</param>
		public int setSensorClearValueWithThermalTransferMedia(long value)
		{
			int rtnVal = -1;
			if (value >= 0 && value <= 255)
			{
				rtnVal = Set_long("EVT", value);
			}

			return rtnVal;
		}

		/// <summary>
		/// Select whether printer should automatically adjust the Gap and Black 
		/// Mark sensors when media type is changed, or a new roll of media is loaded.
		/// <para>Default is false</para>
		/// </summary>
		public bool AutoCalibrationMode
		{
			// Enabled "E" reads as true and disabled "D" as false.
			get { return Parse_boolean("AC", "E", "D"); }
		}
		/// <param name="value">Set the printer into Auto Configuration Mode if true.</param>
		public int setAutoCalibrationMode(bool value)
		{
			// true is written as "E" and false as "D".
			return Set_boolean("AC", value, "E", "D");
		}


	}
}
