using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// This class represents the printer's font list command, and the response retrieved from the printer.
    /// </summary>
    public class FontList : PrinterState
    {
        /// <summary>
        /// This constructor creates an instance of a Font List command for a EZ printer. 
        /// </summary>
        public FontList(ConnectionBase connection)
            : base()
        {
            m_QueryDescription = "Font List";
            m_Query = "{FN?}";
            m_QueryResponseHeader = "{FN!";
            m_Connection = connection;

            // The font list has no key of its own. The whole reply body is stored under the empty
            // name, and every member of this class reads it with "".
            AddName("", "Fonts");
        }

        /// <summary>
        /// -Command
        /// Gets a list of the Fonts located on the printer
        /// {FN? 
        /// 
        /// -Response
        /// W0;H47;V47;A0;S50000;L2;N339;K0;B0;JA;B0;F;C0;I1;dTIMES;c11776;f0;k0;l0;o1;p0;r0;s0;t0;V0;X14pt;Y10pt;3700
        /// </summary>
        public bool Fonts_IsPresent
        {
            get { return ContainsData("") && IsString(""); }
        }

        /// <summary>
        /// -Command 
        /// Gets a list of the Fonts located on the printer
        /// {FN? 
        /// 
        /// -Response 
        /// W0;H47;V47;A0;S50000;L2;N339;K0;B0;JA;B0;F;C0;I1;dTIMES;c11776;f0;k0;l0;o1;p0;r0;s0;t0;V0;X14pt;Y10pt;3700
        /// </summary>
        public List<FontData> Fonts
        {
            get
            {
                // An absent reply is passed as an empty string, so FontData.Parse always receives
                // non-null text.
                return FontData.Parse(ContainsData("") ? QueryResult("") : "");
            }
        }
    }
}
