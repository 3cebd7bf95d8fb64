/*
 * Reads the printer's serial number as a single string value, queried with "{SN?}" through the
 * PrinterState machinery and stored under an empty key.
 */
using Honeywell.Printer;
using Honeywell.Printer.Configuration.EZ;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    public class SerialNumber : PrinterState
    {
        #region - Constructors -
        public SerialNumber(ConnectionBase connection)
        {
            m_QueryDescription = "Serial Number";
            m_Query = "{SN?}";
            m_QueryResponseHeader = "{SN!";
            m_Connection = connection;

            // The empty key registered here is the same literal that SN and SN_IsPresent look up,
            // so all three must stay identical.
            AddName("", "SN");
        }
        #endregion


        #region - Use Properties -
        #region - SN -
        public bool SN_IsPresent
        {
            get { return (ContainsData("")) && (IsString("")); }
        }

        public string SN
        {
            get { return Parse_string(""); }
        }
        #endregion
        #endregion
    }
}
