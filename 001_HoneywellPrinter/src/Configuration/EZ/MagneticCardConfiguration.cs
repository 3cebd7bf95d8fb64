using System;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// This class represents the magnetic card configuration command, and the response retrieved from the printer.
    /// <remarks>
    /// 
    /// This line printer magnetic options query ({MC? looks at the current configuration saved on the printer).
    /// 
    /// Command
    /// 
    /// {MC?   
    /// 
    /// Response
    /// 
    /// A="ON"	Auto Print
    /// D="IN"	IN, OUT, BOTH Direction
    /// E="ON"	ON, OFF Enable
    /// S="ON"	ON, OFF Send
    /// 
    /// T1="ON"	Track 1 Enable
    /// T2="ON"	Track 2 Enable
    /// T3="ON"	Track 3 Enable
    /// </remarks>
    /// </summary>
    public class MagneticCardConfiguration : PrinterState 
    {
        /// <summary>
        /// Enumerates the different directions that the magnetic card could be read in.
        /// </summary>
        public enum Direction : int
        {
            /// <summary>
            /// The settings have not been queried or set.
            /// </summary>
            Unset = 998,

            /// <summary>
            /// The setting's value is not recognized by this class.
            /// </summary>
            Unknown = 999,

            /// <summary>
            /// The settings should be interpreted to card read in.
            /// </summary>
            In = 0,

            /// <summary>
            /// The settings should be interpreted as card read out.
            /// </summary>
            Out = 1,

            /// <summary>
            /// The settings should be interpreted as card read in and out.
            /// </summary>
            Both = 2
        }

        /// <summary>
        /// This Constructor class represents the magnetic card configuration command.
        /// </summary>
        public MagneticCardConfiguration(ConnectionBase connection)
            : base()
        {
            // Queries use the {MC? header, but changes are written under {CMR:. The setter keys
            // therefore follow the configuration command, not the query reply.
            m_QueryDescription = "Magnetic Card Configuration";
            m_Query = "{MC?}";
            m_QueryResponseHeader = "{MC!";
            m_ConfigHeader = "{CMR:";
            m_Connection = connection;

            AddName("A", "Auto Print");
            // The reply key is "DIR", yet SetCardReadDirection writes "D". The read key and the
            // write key differ for the same setting.
            AddName("DIR", "Card Read Direction");
            // The reply key is "EN", yet SetEnable writes "E", so a value set locally is not seen
            // by Enabled or Enabled_IsPresent.
            AddName("EN", "Enabled");
            AddName("S", "Auto Send");
            AddName("T1", "Track 1 Enabled");
            AddName("T2", "Track 2 Enabled");
            AddName("T3", "Track 3 Enabled");
        }

        /// <summary>
        /// Relates to the setting 'A' - automatically print magnetic card data
        /// (ON - print card upon swiping, OFF - do not print the card data.)
        /// <para>- true = ON</para>
        /// <para>- false = OFF</para>
        /// </summary>
        public bool AutoPrint_IsPresent
        {
            get { return ContainsData("A") && IsString("A"); }
        }

        /// <summary>
        /// Relates to the setting 'A' - automatically print magnetic card data
        /// (ON - print card upon swiping, OFF - do not print the card data.)
        /// <para>- true = ON</para>
        /// <para>- false = OFF</para>
        /// </summary>
        public bool AutoPrint
        {
            // Parse_boolean maps "ON" to true and "OFF" to false. What it returns for any other
            // text is decided by Parse_boolean, not here.
            get { return Parse_boolean("A", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'A' setting value, but does not send anything to the printer.
        /// (ON - print card upon swiping, OFF - do not print the card data.)
        /// <para>A true value is ON, a false value is OFF.</para>
        /// </summary>
        public int SetAutoPrint(bool value)
        {
            // The return value comes straight from Set_boolean. Nothing is sent to the printer;
            // the value is only staged locally.
            return Set_boolean("A", value, "ON", "OFF");
        }

        /// <summary>
        /// Relates to the setting 'CMR:D' - card read direction.
        /// (IN - Card insertion in a inward bound direction. OUT - Card insertion in a outward bound direction.
        /// BOTH - Card insertion in either direction.)
        /// </summary>
        public bool CardReadDirection_IsPresent
        {
            get { return ContainsData("DIR") && IsString("DIR"); }
        }

        /// <summary>
        /// Relates to the setting 'CMR:D' - card read direction.
        /// (IN - Card insertion in a inward bound direction. OUT - Card insertion in a outward bound direction.
        /// BOTH - Card insertion in either direction.)
        /// </summary>
        public Direction CardReadDirection
        {
            get
            {
                // Starts as Unknown so that a present value other than IN, OUT or BOTH stays
                // Unknown. Only a missing key becomes Unset.
                Direction direction = Direction.Unknown;

                if (!ContainsData("DIR"))
                    direction = Direction.Unset;
                else if (QueryResult("DIR").Equals("IN"))
                    direction = Direction.In;
                else if (QueryResult("DIR").Equals("OUT"))
                    direction = Direction.Out;
                else if (QueryResult("DIR").Equals("BOTH"))
                    direction = Direction.Both;

                return direction;
            }
        }

        /// <summary>
        /// Updates the local 'CMR:D' setting value, but does not send anything to the printer.
        /// (IN - Card insertion in a inward bound direction. OUT - Card insertion in a outward bound direction.
        /// BOTH - Card insertion in either direction.)
        /// <para>Default value is IN.</para>
        /// </summary>
        public int SetCardReadDirection(Direction value)
        {
            // -1 is returned for Unset or Unknown, because neither maps to a printer value and
            // nothing is staged.
            int retValue = -1;

            if (value == Direction.In)
                retValue = Set_string("D", "IN");
            else if (value == Direction.Out)
                retValue = Set_string("D", "OUT");
            else if (value == Direction.Both)
                retValue = Set_string("D", "BOTH"); 

            return retValue;
        }

        /// <summary>
        /// Relates to the setting 'E' - enable magnetic card reader.
        /// (ON - Enable Magnetic card reader, OFF - Disable Magnetic card reader)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool Enabled_IsPresent
        {
            get { return ContainsData("EN") && IsString("EN"); }
        }

        /// <summary>
        /// Relates to the setting 'E' - enable magnetic card reader.
        /// (ON - Enable Magnetic card reader, OFF - Disable Magnetic card reader)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool Enabled
        {
            get { return Parse_boolean("EN", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'E' setting value, but does not send anything to the printer.
        /// (ON - Enable Magnetic card reader, OFF - Disable Magnetic card reader)
        /// <para>A true value is ON, a false value is OFF.</para>
        /// </summary>
        public int SetEnable(bool value)
        {
            // This writes the "E" key while the getter reads "EN", so reading back right after
            // this call does not reflect it.
            return Set_boolean("E", value, "ON", "OFF");
        }

        /// <summary>
        /// Relates to the setting 'S' - automatically transmit magnetic card data.
        /// (ON - Automatically transmit the card data to the host, OFF - Do not automatically transmit the card data.)
        /// </summary>
        public bool AutoSend_IsPresent
        {
            get { return ContainsData("S") && IsString("S"); }
        }

        /// <summary>
        /// Relates to the setting 'S' - automatically transmit magnetic card data.
        /// (ON - Automatically transmit the card data to the host, OFF - Do not automatically transmit the card data.)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool AutoSend
        {
            get { return Parse_boolean("S", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'S' setting value, but does not send anything to the printer.
        /// (ON - Automatically transmit the card data to the host, OFF - Do not automatically transmit the card data.)
        /// </summary>
        public int SetAutoSend(bool value)
        {
            return Set_boolean("S", value, "ON", "OFF");
        }

        /// <summary>
        /// Relates to the setting 'T1' - card track 1 enable.
        /// (ON - Enable track 1 when a card is detected, OFF - Disable track 1 when a card is detected.)
        /// </summary>
        public bool Track1Enabled_IsPresent
        {
            get { return ContainsData("T1") && IsString("T1"); }
        }

        /// <summary>
        /// Relates to the setting 'T1' - card track 1 enable.
        /// (ON - Enable track 1 when a card is detected, OFF - Disable track 1 when a card is detected.)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool Track1Enabled
        {
            get { return Parse_boolean("T1", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'T1' setting value, but does not send anything to the printer.
        /// (ON - Enable track 1 when a card is detected, OFF - Disable track 1 when a card is detected.)
        /// </summary>
        public int SetTrack1Enable(bool value)
        {
            return Set_boolean("T1", value, "ON", "OFF");
        }

        /// <summary>
        /// Relates to the setting 'T2' - card track 2 enable.
        /// (ON - Enable track 2 when a card is detected, OFF - Disable track 2 when a card is detected.)
        /// </summary>
        public bool Track2Enabled_IsPresent
        {
            get { return ContainsData("T2") && IsString("T2"); }
        }

        /// <summary>
        /// Relates to the setting 'T2' - card track 2 enable.
        /// (ON - Enable track 2 when a card is detected, OFF - Disable track 2 when a card is detected.)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool Track2Enabled
        {
            get { return Parse_boolean("T2", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'T2' setting value, but does not send anything to the printer.
        /// (ON - Enable track 2 when a card is detected, OFF - Disable track 2 when a card is detected.)
        /// </summary>
        public int SetTrack2Enable(bool value)
        {
            return Set_boolean("T2", value, "ON", "OFF");
        }

        /// <summary>
        /// Relates to the setting 'T3' - card track 3 enable.
        /// (ON - Enable track 3 when a card is detected, OFF - Disable track 3 when a card is detected.)
        /// </summary>
        public bool Track3Enabled_IsPresent
        {
            get { return ContainsData("T3") && IsString("T3"); }
        }

        /// <summary>
        /// Relates to the setting 'T3' - card track 3 enable.
        /// (ON - Enable track 3 when a card is detected, OFF - Disable track 3 when a card is detected.)
        /// <para>- true = ON. </para>
        /// <para>- false = OFF.</para>
        /// </summary>
        public bool Track3Enabled
        {
            get { return Parse_boolean("T3", "ON", "OFF"); }
        }

        /// <summary>
        /// Updates the local 'T3' setting value, but does not send anything to the printer.
        /// (ON - Enable track 3 when a card is detected, OFF - Disable track 3 when a card is detected.)
        /// </summary>
        public int SetTrack3Enable(bool value)
        {
            return Set_boolean("T3", value, "ON", "OFF");
        }
    }
}
