/*
 * Queries the printer's smart card settings with {SC?} and exposes the tagged fields of the reply,
 * which is expected to start with {SC!. The constructor sets the query, header and connection,
 * then registers six tags with display names. Each property pair reads one tag, and its _IsPresent
 * check confirms the tag holds a string before the getter is used.
 */
namespace Honeywell.Printer.Configuration.EZ
{
    /*
<summary>
MPCL parser for the response from:<para>
{SC?}
</para>
</summary>

<returns>An object to hold the response</returns>

*/
    public class SmartCardConfiguration : PrinterState
    {
        public bool CommandFormat_IsPresent
        {
            get
            { return ContainsData("C") && IsString("C"); }
        }

        public string CommandFormat
        {
            get { return (Parse_string("C")); }
        }

        /// <summary>
        /// The value is checked as a string first because Enabled converts that text to a boolean.
        /// </summary>
        public bool Enabled_IsPresent
        {
            get
            { return ContainsData("EN") && IsString("EN"); }
        }

        /// <summary>
        /// "ON" maps to true and "OFF" to false, so call Enabled_IsPresent before reading this.
        /// </summary>
        public bool Enabled
        {
            get { return Parse_boolean("EN", "ON", "OFF"); }
        }

        public bool MemoryType_IsPresent
        {
            get
            { return ContainsData("MT") && IsString("MT"); }
        }

        public string MemoryType
        {
            get { return (Parse_string("MT")); }
        }

        public bool ResponseFormat_IsPresent
        {
            get
            { return ContainsData("R") && IsString("R"); }
        }

        public string ResponseFormat
        {
            get { return (Parse_string("R")); }
        }

        public bool Protocol_IsPresent
        {
            get
            { return ContainsData("SP") && IsString("SP"); }
        }

        public string Protocol
        {
            get { return (Parse_string("SP")); }
        }

        public bool Type_IsPresent
        {
            get
            { return ContainsData("ST") && IsString("ST"); }
        }

        public string Type
        {
            get { return (Parse_string("ST")); }
        }

        /// <summary>
        /// The connection is kept for the inherited query logic; this constructor only sets up
        /// fields and sends nothing itself.
        /// </summary>
        public SmartCardConfiguration(Honeywell.Connection.ConnectionBase connection)
        {
            m_QueryDescription = "Smart Card Configuration";
            m_Query = "{SC?}";
            m_QueryResponseHeader = "{SC!";
            m_Connection = connection;
            AddName("C", "Command Format");
            AddName("EN", "Enabled");
            AddName("MT", "Memory Type");
            AddName("R", "Response Format");
            AddName("SP", "Protocol");
            AddName("ST", "Type");
        }
    }
}
