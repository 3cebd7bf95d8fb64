namespace Honeywell.Printer.Configuration.EZ
{
    /*
<summary>
MPCL parser for the response from:<para>
{MD?}
</para>
</summary>

<returns>An object to hold the response</returns>

*/
    public class ManufacturingDate : PrinterState
    {
        /// <summary>
        /// The reply carries its value under an empty key rather than a named field, so presence
        /// and value are both looked up with "".
        /// </summary>
        public bool MD_IsPresent
        {
            get
            { return ContainsData("") && IsString(""); }
        }

        public string MD
        {
            get { return (Parse_string("")); }
        }

        public ManufacturingDate(Honeywell.Connection.ConnectionBase connection)
        {
            m_QueryDescription = "Manufacturing Date";
            m_Query = "{MD?}";
            m_QueryResponseHeader = "{MD!";
            m_Connection = connection;
            // Registers the empty key so the single unnamed value in the {MD! reply is kept under
            // the name MD.
            AddName("", "MD");
        }



    }
}
