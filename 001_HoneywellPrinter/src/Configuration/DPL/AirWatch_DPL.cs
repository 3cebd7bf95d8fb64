/*
 * Reads and writes two printer configuration values over DPL. The constructor sets the query type,
 * the header and footer strings that frame configuration writes, and the connection, then
 * registers keys "2" and "3". The getters parse those keys and the setters send new values for
 * them.
 */
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    public class AirWatch_DPL : PrinterState_DPL
    {
        public AirWatch_DPL( ConnectionBase connection )
        {
            m_QueryDescription = "AirWatch";
            m_QueryDataType = PrinterData_DPL.QueryDataType.AirWatch;
            m_ConfigHeader = "\x02KcAW[";
            m_ConfigFooter = "];";
            m_Connection = connection;

            AddName("2", "Printer Name");
            AddName("3", "AirWatch Message");
        }

        public string PrinterName
        {
            get { return Parse_string("2"); }
        }
        public int setPrinterName(string value)
        {
            // The value is wrapped in single quotes before Set_string sends it, so
            // setPrinterName("P1") stores key "2" with 'P1'.
            return Set_string("2", "'" + value + "'");
        }
        public string Message
        {
            get { return Parse_string("3"); }
        }
        public int setMessage(string value)
        {
            return Set_string("3", "'" + value + "'");
        }
    }
}
