using Honeywell.Printer.Configuration.EZ;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// Magnetic data that can be read from the printer if the magnetic strip reader option is installed.
    /// MagneticCardData uses \x01bMR? to query for the data and parses it into the appropriate properties.
    /// There is one parameter reported with the \x01bMR? response.  
    /// Valid parameters are T1, T2, and T3.  Note that "Data is reported in raw uppercase ASCII form. For example, a blank will be reported as a space (hex 20)."
    /// </summary>
    public class MagneticCardData : PrinterState
    {
        #region Constructors
        /// <summary>
        /// Creates a MagneticCardData object.
        /// </summary>
        public MagneticCardData(Connection.ConnectionBase connection)
        {
            // The reply header is a single "{", so the body runs from the first "{" to the next
            // "}".
            m_QueryDescription = "Magnetic Card Data";
            m_Query = "{MR?}";
            m_QueryResponseHeader = "{";
            m_Connection = connection;

            // Tracks are read as plain strings; a track the reader returns empty is kept as an
            // empty value, and then its _IsPresent property is false.
            AddName("T1", "Track 1 Data");
            AddName("T2", "Track 2 Data");
            AddName("T3", "Track 3 Data");
        }
        #endregion
        #region Public parameter accessors
        /// <summary>
        /// bool Track1Data_IsPresent
        /// Indicates whether the Track 1 Data parameter is currently present among the results of the previous query. See Track1Data.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool Track1Data_IsPresent { get { return ContainsData("T1") && IsString("T1"); } }

        /// <summary>
        /// string Track1Data
        /// Track 1 Data is the Track 1 magnetic strip character stream encrypted using AES-128bit encryption. 
        /// </summary>
        /// <value>exists if Track1Data_IsPresent is true; otherwise, null</value>
        public string Track1Data { get { return Parse_string("T1"); } }

        /// <summary>
        /// bool Track2Data_IsPresent
        /// Indicates whether the Track 2 Data parameter is currently present among the results of the previous query. See Track2Data.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool Track2Data_IsPresent { get { return ContainsData("T2") && IsString("T2"); } }

        /// <summary>
        /// string Track2Data
        /// Track 2 Data is the Track 2 magnetic strip character stream encrypted using AES-128bit encryption. 
        /// </summary>
        /// <value>exists if Track2Data_IsPresent is true; otherwise, null</value>
        public string Track2Data { get { return Parse_string("T2"); } }

        /// <summary>
        /// bool Track3Data_IsPresent
        /// Indicates whether the Track 3 Data parameter is currently present among the results of the previous query. See Track3Data.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool Track3Data_IsPresent { get { return ContainsData("T3") && IsString("T3"); } }

        /// <summary>
        /// string Track3Data
        /// Track 3 Data is the Track 3 magnetic strip character stream encrypted using AES-128bit encryption. 
        /// </summary>
        /// <value>exists if Track3Data_IsPresent is true; otherwise, null</value>
        public string Track3Data { get { return Parse_string("T3"); } }
        #endregion

    }
}
