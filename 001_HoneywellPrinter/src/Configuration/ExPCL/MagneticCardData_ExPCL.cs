/*
 * Exposes the three tracks read from a magnetic card as string fields T1, T2 and T3 on the
 * PrinterState_ExPCL base. Each track has a presence check requiring a string value and a getter
 * using Parse_string. The constructor sets the query sequence, the response footer and the
 * connection that the base works with.
 */
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.ExPCL
{
    public class MagneticCardData_ExPCL : PrinterState_ExPCL
    {
        public bool Track1Data_IsPresent
        {
            get { return (ContainsData("T1") && IsString("T1")); }
        }

        public string Track1Data
        {
            get { return Parse_string("T1"); }
        }


        public bool Track2Data_IsPresent
        {
            get { return (ContainsData("T2") && IsString("T2")); }
        }

        public string Track2Data
        {
            get { return Parse_string("T2"); }
        }


        public bool Track3Data_IsPresent
        {
            get { return (ContainsData("T3") && IsString("T3")); }
        }

        public string Track3Data
        {
            get { return Parse_string("T3"); }
        }


        public MagneticCardData_ExPCL(ConnectionBase connection)
        {
            m_QueryDescription = "Magnetic Card Data";
            // The query is an escape-led command ending in a carriage return and a NUL byte.
            m_Query = "\x1bM006\r\0";
            // A footer is set here instead of a response header, unlike the EZ configuration
            // classes.
            m_QueryResponseFooter = "+/3/";
            m_Connection = connection;

            AddName("T1", "Track 1 Data");
            AddName("T2", "Track 2 Data");
            AddName("T3", "Track 3 Data");
        }
    }
}
