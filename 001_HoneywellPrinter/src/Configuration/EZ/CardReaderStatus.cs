/*
 * Queries the card reader's status by sending "{RS?}" and expecting a reply that begins "{RS!".
 * The constructor registers four single-letter keys, each with a display name. Each property reads
 * its key through the inherited parse helpers. Each _IsPresent check is true only when the key was
 * returned and holds a string.
 */
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    public class CardReaderStatus : PrinterState
    {
        public bool GreenLEDStatus_IsPresent { get { return ContainsData("G") && IsString("G"); } }
        public string GreenLEDStatus { get { return Parse_string("G"); } }

        public bool SmartCardPowerEnabled_IsPresent { get { return ContainsData("P") && IsString("P"); } }
        /// <summary>
        /// Parse_boolean is given the literals "1" and "0" to compare against the raw value of "P";
        /// "S" is read the same way.
        /// </summary>
        public bool SmartCardPowerEnabled { get { return Parse_boolean("P", "1", "0"); } }

        public bool RedLEDStatus_IsPresent { get { return ContainsData("R") && IsString("R"); } }
        public string RedLEDStatus { get { return Parse_string("R"); } }

        public bool SmartCardPresent_IsPresent { get { return ContainsData("S") && IsString("S"); } }
        public bool SmartCardPresent { get { return Parse_boolean("S", "1", "0"); } }

        public CardReaderStatus(ConnectionBase connection)
        {
            m_QueryDescription = "Card Reader Status";
            m_Query = "{RS?}";
            m_QueryResponseHeader = "{RS!";
            m_Connection = connection;

            AddName("G", "Green LED Status");
            AddName("P", "Smart Card Power Enabled");
            AddName("R", "Red LED Status");
            AddName("S", "Smart Card Present");
        }
    }
}
