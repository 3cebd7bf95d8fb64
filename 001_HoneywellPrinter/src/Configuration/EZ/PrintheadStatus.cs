using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// This class represents the printhead status command, and the response retrieved from the printer.
    /// 
    /// This queries the printhead status on an EZ label printer.
    /// 
    /// -Command
    /// This query printhead status command is 
    /// 
    /// {PH?}
    /// </summary>
    public class PrintheadStatus : PrinterState
    {
        /// <summary>
        /// This Constructor class represents the printhead status command.
        /// </summary>
        public PrintheadStatus(ConnectionBase connection)
            : base()
        {
            // The query string is sent as is, and a reply is only accepted when it starts with the
            // response header below, so both must keep the same two-letter code.
            m_QueryDescription = "Printhead Status";
            m_Query = "{PH?}";
            m_QueryResponseHeader = "{PH!";

            m_Connection = connection;

            // Each AddName pairs the short key used in the printer's reply with a readable label.
            // The getters below look the value up by that same key, so renaming a key here breaks
            // its getter.
            AddName("DD", "DPI");
            AddName("M", "Printhead Model");
            AddName("PINS", "Printhead Pins");
            AddName("PT", "Print Time");
            AddName("T", "Printhead Temperature");
            AddName("TD", "Printhead Width");
            AddName("W", "Page Width");
        }

        /// <summary>
        /// The DPI of the printhead as reported by the printer. (Get Only).
        /// </summary>
        public bool DPI_IsPresent
        {
            // A present but non-numeric value makes this false, so callers should check it before
            // reading DPI. Parse_long is not guarded here.
            get { return ContainsData("DD") && IsInteger("DD"); }
        }

        /// <summary>
        /// The DPI of the printhead as reported by the printer. (Get Only).
        /// </summary>
        public long DPI
        {
            get { return Parse_long("DD"); }
        }

        /// <summary>
        /// The model of printhead as reported by the printer (Get Only).
        /// </summary>
        public bool PrintheadModel_IsPresent
        {
            get { return ContainsData("M") && IsString("M"); }
        }

        /// <summary>
        /// The model of printhead as reported by the printer (Get Only).
        /// </summary>
        public string PrintheadModel
        {
            get { return Parse_string("M"); }
        }

        /// <summary>
        /// The pins on printhead as reported by the printer (Get Only).
        /// </summary>
        public bool PrintheadPins_IsPresent
        {
            get { return ContainsData("PINS") && IsInteger("PINS"); }
        }

        /// <summary>
        /// The pins on printhead as reported by the printer (Get Only). 
        /// </summary>
        public long PrintheadPins
        {
            get { return Parse_long("PINS"); }
        }

        /// <summary>
        /// The transfer time on printhead as reported by the printer (Get Only).
        /// </summary>
        public bool PrintTime_IsPresent
        {
            get { return ContainsData("PT") && IsInteger("PT"); }
        }

        /// <summary>
        /// The transfer time on printhead as reported by the printer (Get Only).
        /// </summary>
        public long PrintTime
        {
            get { return Parse_long("PT"); }
        }

        /// <summary>
        /// The temperature on printhead as reported by the printer (Get Only).
        /// </summary>
        public bool PrintheadTemperature_IsPresent
        {
            // Temperature is the only field in this class checked as a double, because the printer
            // may report it with a fractional part.
            get { return ContainsData("T") && IsDouble("T"); }
        }

        /// <summary>
        /// The temperature on printhead as reported by the printer (Get Only).
        /// </summary>
        public double PrintheadTemperature
        {
            get { return Parse_double("T"); }
        }

        /// <summary>
        /// The width of printhead as reported by the printer (Get Only).
        /// </summary>
        public bool PrintheadWidth_IsPresent
        {
            get { return ContainsData("TD") && IsInteger("TD"); }
        }

        /// <summary>
        /// The width of printhead as reported by the printer (Get Only).
        /// </summary>
        public long PrintheadWidth
        {
            get { return Parse_long("TD"); }
        }

        /// <summary>
        /// The width of the page as reported by the printer (Get Only).
        /// </summary>
        public bool PageWidth_IsPresent
        {
            get { return ContainsData("W") && IsInteger("W"); }
        }

        /// <summary>
        /// The width of the page as reported by the printer (Get Only).
        /// </summary>
        public long PageWidth
        {
            get { return Parse_long("W"); }
        }
    }
}
