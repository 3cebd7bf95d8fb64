/*
 * Queries the printer's format list with "{FM?}" and stores the whole reply under a single
 * empty-string key.
 */
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    public class FormatList : PrinterState
    {
        public bool Formats_IsPresent { get { return ContainsData("") && IsString(""); } }
        /// <summary>
        /// The list is re-parsed on every read. When the key is absent, an empty string is parsed
        /// instead.
        /// </summary>
        public List<FormatData> Formats { get { return FormatData.Parse(ContainsData("") ? QueryResult("") : ""); } }

        public FormatList(ConnectionBase connection)
        {
            m_QueryDescription = "Format List";
            m_Query = "{FM?}";
            m_QueryResponseHeader = "{FM!";
            m_Connection = connection;

            AddName("", "Formats");
        }
    }
}
