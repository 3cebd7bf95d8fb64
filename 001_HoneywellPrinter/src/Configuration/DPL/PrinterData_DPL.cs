using System;
using System.Globalization;
using Honeywell.Printer.Configuration.EZ;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// Printer data of the DPL family. The name/value store, the parsers and the setters are those
    /// of the EZ PrinterData; this adds what only DPL classes use: the settings group a class
    /// reads, the configuration footer and the speed values.
    /// </summary>
    [Serializable]
    public abstract class PrinterData_DPL : PrinterData
    {
        /// <summary>
        /// The settings group a class reads; General is the plain Kc list of two-letter settings.
        /// </summary>
        public enum QueryDataType
        {
            General,
            AirWatch,
            AvalancheEnabler,
            NetworkGeneral,
            NetworkEthernet
        }

        /// <summary>
        /// Wi-Fi module reported by the network settings; the printer's number is cast to it.
        /// </summary>
        public enum WiFiModuleValue
        {
            Unknown = 999
        }

        protected QueryDataType m_QueryDataType = QueryDataType.General;
        protected string m_ConfigFooter;
        protected string m_QueryResponseFooter;

        /// <summary>
        /// Mnemonic of the group in the Kc command ("AW" in "\x02KcAW[...];"); empty for General.
        /// </summary>
        protected string GroupCode
        {
            get
            {
                switch (m_QueryDataType)
                {
                    case QueryDataType.AirWatch: return "AW";
                    case QueryDataType.AvalancheEnabler: return "AV";
                    case QueryDataType.NetworkGeneral: return "NG";
                    case QueryDataType.NetworkEthernet: return "NE";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// The command sent to the printer: the class's own query when it has one, otherwise the
        /// Kc query of its group ("\x02KcQQQ" for General, "\x02KcAW[?];" for AirWatch). DPL
        /// commands carry no escape prefix.
        /// </summary>
        public new string Query
        {
            get
            {
                if (!string.IsNullOrEmpty(m_Query)) return m_Query;
                if (GroupCode == "") return "\x02KcQQQ\r\n";
                return "\x02Kc" + GroupCode + "[?];\r\n";
            }
        }

        /// <summary>
        /// A speed is read as the three characters of inches per second ("4.0"), the letter that
        /// follows (D, S, F or H) is left out. An absent or unreadable value gives 0.
        /// </summary>
        protected double Parse_SpeedInInchesPerSec(string name)
        {
            string value = Parse_string(name);
            if (value == null) return 0;
            value = value.Trim();
            if (value.Length > 3) value = value.Substring(0, 3);
            double speed;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out speed)) return 0;
            return speed;
        }

        protected int Set_SpeedInInchesPerSec(string name, double value)
        {
            return Set_string(name, value.ToString("0.0", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sends the values changed since the last query in the class's configuration command:
        /// header, "name:value;" for each change, footer. Returns 1 when the class has no
        /// configuration header, 0 when sent (or built, without a connection), -1 on an error.
        /// </summary>
        public new int commit()
        {
            if (m_ConfigHeader == null)
            {
                return 1;
            }
            int result = 0;
            try
            {
                string message = m_ConfigHeader;
                foreach (var currentPair in m_NameValuePairs_Current)
                {
                    NameValue queried;
                    m_NameValuePairs_Queried.TryGetValue(currentPair.Key, out queried);
                    if (queried == null || currentPair.Value.Value != queried.Value)
                    {
                        message += currentPair.Value.Name + ":" + currentPair.Value.Value + ";";
                    }
                }
                message += (m_ConfigFooter ?? "") + "\r\n";

                if (m_Connection != null)
                {
                    if (!m_Connection.IsOpen) m_Connection.Open();
                    m_Connection.Write(message);
                }
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }
    }
}
