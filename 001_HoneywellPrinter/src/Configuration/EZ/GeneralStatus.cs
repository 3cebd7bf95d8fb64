using System;
using Honeywell.Printer.Configuration.EZ;

namespace Honeywell.Printer.Configuration.EZ
{
    /// <summary>
    /// Provides information on various conditions the current state of the printer.
    /// GeneralStatus uses {ST?} to query for status and parses the status reported into the appropriate properties.  
    /// Valid parameters are B, E, J, L, P, R, and S.<br/>
    /// Other Notes:<br/>
    /// Some alarm conditions are not automatically reset in the printer and require the printer to be reset before subsequent print jobs can be completed. Refer to the paragraph on alarm conditions and recovery. A full electrical reset can also be performed by issuing the {ZR} command.<br/>
    /// Printer must be enabled (Online) before the printer will initiate the print procedure. This can be performed with the command {PO}.
    /// </summary>
    public class GeneralStatus : PrinterState
    {
        #region Protected types
        /// <summary>
        /// This enum describes the current state of the printer's battery (NH-60 only).
        /// </summary>
        public enum BatteryStatusValue : int
        {
            /// <summary>
            /// <para>No charge: A battery check is performed at power-up and when the cover is closed.  After the battery is installed and the printer is turned on, it may take up to 5 seconds before the printer acquires the battery status.  An occasional, Temp error (1/month) will clear with another printer status inquiry.</para>
            /// <para>Print: Min 5 V, approx 1650 label minimum</para>
            /// </summary>
            Unset = 0x3E6,
            /// <summary>
            /// Something is wrong with our code!  Should never happen.
            /// </summary>
            Unknown = 0x3E7,
            ///<summary>
            ///<para>Charged: Battery voltage reading is greater than 4.1 V.</para>
            ///<para>Print: Max 8.4 V</para>
            ///</summary>
            AllOK = (int)'O',
            ///<summary>
            ///<para>Battery temperature is out of the following range.</para>
            ///<para>Charge: 10°C to 40°C</para>
            ///<para>Print: -20°C to 50°C</para>
            ///</summary>
            TemperatureError = (int)'T',
            ///<summary>
            ///<para>Battery voltage is out of the following ranges.</para>
            ///<para>Charge: 4.1 V to 5.8 V </para>
            ///</summary>
            VoltageError = (int)'V'
        }
        /// <summary>
        /// This enum describes the most recent error that the printer has detected while processing data.
        /// Results from "{ST?}"
        /// </summary>
        public enum ErrorStatusValue : int
        {
            /// <summary>
            /// Unset, the value above 0x3E6, is used for both a missing parameter and an
            /// unrecognised letter; the other members are the letter's character code.
            /// </summary>
            Unset = 0x3E6,
            /// <summary>
            /// Something is wrong with our code!  Should never happen.
            /// </summary>
            Unknown = 0x3E7,
            /// <summary>
            /// No errors
            /// </summary>
            None = (int)'N',
            /// <summary>
            /// Bad Command
            /// </summary>
            Command = (int)'c', //99
            /// <summary>
            /// Bad Data
            /// </summary>
            Data = (int)'d', //100
            /// <summary>
            /// Bad Global Parameter
            /// </summary>
            GlobalParameter = (int)'g',  //103
            /// <summary>
            /// Bad Name
            /// </summary>
            Name = (int)'n',  //110
            /// <summary>
            /// Bad Protocol
            /// </summary>
            Protocol = (int)'p', //112
            /// <summary>
            /// Bad Syntax
            /// </summary>
            Syntax = (int)'s', //115
            /// <summary>
            /// Bad PCX file
            /// </summary>
            PCX_File = (int)'x',//120
        }
        /// <summary>
        /// <para>This enum describes the current state of the printer's processing engine or the last command that it received.</para>
        /// </summary>
        public enum PrinterStatusValue : int
        {
            /// <summary>
            /// Unset is returned when S is absent or holds a letter not listed here.
            /// </summary>
            Unset = 0x3E6,
            /// <summary>
            /// Something is wrong with our code!  Should never happen.
            /// </summary>
            Unknown = 0x3E7,
            /// <summary>
            /// "PB" and "C" all jobs complete.
            /// </summary>
            Complete = (int)'C',
            /// <summary>
            /// Idle.
            /// </summary>
            Idle = (int)'I',
            /// <summary>
            /// "PB" killed (aborted).
            /// </summary>
            Killed = (int)'K',
            /// <summary>
            /// A print command has been received and is pending.
            /// </summary>
            Printing = (int)'P',
            /// <summary>
            /// Some time-out occurred.
            /// </summary>
            TimeOut = (int)'T'
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates a GeneralStatus object.
        /// </summary>
        public GeneralStatus(Connection.ConnectionBase connection)
        {
            // Every {ST!...} reply is cut at its first "}", so a trailing "{N}" after it is
            // ignored.
            m_QueryDescription = "General Status";
            m_Query = "{ST?}";
            m_QueryResponseHeader = "{ST!";
            m_Connection = connection;

            // These names are the single letters the printer sends; AddName order sets the order
            // in ToString and QueryResults.
            AddName("B", "Battery Temp and Voltage Status");
            AddName("E", "Error Status");
            AddName("J", "Paper Jam");
            AddName("L", "Head Lever Down");
            AddName("P", "Paper Present");
            AddName("R", "Remaining RAM");
            AddName("S", "Printer Status");
        }
        #endregion
        #region Public parameter accessors
        /// <summary>
        /// bool BatteryTempandVoltageStatus_IsPresent
        /// Indicates whether the Battery Temp and Voltage Status parameter is currently present among the results of the previous query. See BatteryTempandVoltageStatus.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        /// <remarks>This parameter only applies to printer's that have a rechargeable battery option.</remarks>
        public bool BatteryTempandVoltageStatus_IsPresent { get { return ContainsData("B") && IsString("B"); } }

        /// <summary>
        /// BatteryStatusValue BatteryTempandVoltageStatus
        /// Represents the condition of the rechargeable battery.
        /// </summary>
        /// <value>exists if BatteryTempandVoltageStatus_IsPresent is true, O means all OK, T means temperature error, and V means voltage error; otherwise, 'Unset'.</value>
        public BatteryStatusValue BatteryTempandVoltageStatus
        {
            get
            {
                BatteryStatusValue batteryStatus = BatteryStatusValue.Unset;

                if (ContainsData("B"))
                {
                    // An unknown letter maps to Unset rather than Unknown, so Unset does not prove
                    // B was missing; check BatteryTempandVoltageStatus_IsPresent for that.
                    if (QueryResult("B") == "O") batteryStatus = BatteryStatusValue.AllOK;
                    else if (QueryResult("B") == "T") batteryStatus = BatteryStatusValue.TemperatureError;
                    else if (QueryResult("B") == "V") batteryStatus = BatteryStatusValue.VoltageError;
                    else batteryStatus = BatteryStatusValue.Unset;
                }

                return batteryStatus;
            }
        }

        /// <summary>
        /// bool ErrorStatus_IsPresent
        /// Indicates whether the Error Status parameter is currently present among the results of the previous query. See ErrorStatus.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool ErrorStatus_IsPresent { get { return ContainsData("E") && IsString("E"); } }

        /// <summary>
        /// ErrorStatusValue ErrorStatus
        /// Char.IsLetter '[N]',<br/>
        /// where:  N = no errors<br/>
        ///         c = bad command  <br/>
        ///         d = bad data  <br/>
        ///         g = bad global parameter  <br/>
        ///         n = bad name  <br/>
        ///         p = bad protocol<br/>
        ///         s = bad syntax<br/>
        ///     x = problem with PCX file that has been downloaded (incomplete file, etc.) is being printed<br/>
        ///Report the most recent error that the printer has detected while processing data.
        /// </summary>
        /// <value>exists if ErrorStatus_IsPresent is true, N means no errors (\x01b{EN}), c means bad command (\x01b{EC}), d means bad data (\x01b{ED}), g means bad global parameter (\x01b{EG}), n means bad name (\x01b{EN}), p means bad protocol (\x01b{EP}), s means bad syntax (\x01b{ES}) , and x means problem with PCX file that has been downloaded, i.e. not completed, is being printed (\x01b{SD<xlate param>}); otherwise, null</value>
        public ErrorStatusValue ErrorStatus
        {
            get
            {
                ErrorStatusValue errorStatus = ErrorStatusValue.Unset;

                if (ContainsData("E"))
                {
                    // Letters are matched case sensitively, so "N" means no error while "n" means
                    // a bad name.
                    if (QueryResult("E") == "N") errorStatus = ErrorStatusValue.None;
                    else if (QueryResult("E") == "c") errorStatus = ErrorStatusValue.Command;
                    else if (QueryResult("E") == "d") errorStatus = ErrorStatusValue.Data;
                    else if (QueryResult("E") == "g") errorStatus = ErrorStatusValue.GlobalParameter;
                    else if (QueryResult("E") == "n") errorStatus = ErrorStatusValue.Name;
                    else if (QueryResult("E") == "p") errorStatus = ErrorStatusValue.Protocol;
                    else if (QueryResult("E") == "s") errorStatus = ErrorStatusValue.Syntax;
                    else if (QueryResult("E") == "x") errorStatus = ErrorStatusValue.PCX_File;
                       else errorStatus = ErrorStatusValue.Unset;
                }

                return errorStatus;
            }
        }

        /// <summary>
        /// bool PaperJam_IsPresent
        /// Indicates whether the Paper Jam parameter is currently present among the results of the previous query. See PaperJam.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool PaperJam_IsPresent { get { return ContainsData("J") && IsString("J"); } }

        /// <summary>
        /// bool PaperJam
        /// The platen did not turn the distance requested (example: when paper is not present) or the platen was turned backwards.
        /// </summary>
        /// <value>exists if PaperJam_IsPresent is true; otherwise; false</value>
        public bool PaperJam { get { return Parse_boolean("J", "Y", "N"); } }

        /// <summary>
        /// bool HeadLeverPosition_IsPresent
        /// Indicates whether the Head Lever Position parameter is currently present among the results of the previous query. See HeadLeverPosition.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool HeadLeverPosition_IsPresent { get { return ContainsData("L") && IsString("L"); } }

        /// <summary>
        /// String HeadLeverPosition
        /// 0 means up. 1 means down.
        /// </summary>
        /// <value>exists if HeadLeverPosition_IsPresent is true; otherwise; null</value>
        public string HeadLeverPosition { get { return Parse_string("L"); } }

        /// <summary>
        /// bool PaperPresent_IsPresent
        /// Indicates whether the Paper Present parameter is currently present among the results of the previous query. See PaperPresent.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool PaperPresent_IsPresent { get { return ContainsData("P") && IsString("P"); } }

        /// <summary>
        /// String PaperPresent
        /// Returns 0 if no paper present or 1 if paper is present.
        /// </summary>
        /// <value>exists if PaperPresent_IsPresent is true; otherwise, null</value>
        public string PaperPresent { get { return Parse_string("P"); } }

        /// <summary>
        /// bool RemainingRAM_IsPresent
        /// Indicates whether the Remaining RAM parameter is currently present among the results of the previous query. See RemainingRAM.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool RemainingRAM_IsPresent { get { return ContainsData("R") && IsInteger("R"); } }

        /// <summary>
        /// long RemainingRAM
        /// The amount of memory currently available by the system. The value is reported in number-of-bytes. Note that the RAM may be reported to be lesser than the install amount as some RAM is reserved for general general printer operations.<br/>
        /// Valid integer is between 0 and 512000 (bytes).<br/>
        /// Default value: n/a.
        /// </summary>
        /// <value>exists if RemainingRAM_IsPresent is true; otherwise, 0</value>
        public long RemainingRAM { get { return Parse_long("R"); } }

        /// <summary>
        /// bool PrinterStatus_IsPresent
        /// Indicates whether the Printer Status parameter is currently present among the results of the previous query. See PrinterStatus.
        /// </summary>
        /// <value>true if the parameter is currently present; otherwise, false</value>
        public bool PrinterStatus_IsPresent { get { return ContainsData("S") && IsString("S"); } }

        /// <summary>
        /// PrinterStatusValue PrinterStatus
        /// C means all print jobs complete (\x01bPB and \x01b{C}), I means idle, K means killed (aborted) PB (\x01b{K}), P means print command is pending (\x01bPB), and T means time-out occurred (\x01bU).
        /// </summary>
        /// <value>exists if PrinterStatus_IsPresent is true, C means all jobs complete, I means the printer is idle, K means the current job was killed, P means the printer is printing, and T means there was printing timeout; otherwise, null</value>
        public PrinterStatusValue PrinterStatus
        {
            get
            {
                PrinterStatusValue printerStatus = PrinterStatusValue.Unset;

                if (ContainsData("S"))
                {
                    // Only single capital letters are recognised; anything else, including an
                    // empty value, gives Unset.
                    if (QueryResult("S") == "C") printerStatus = PrinterStatusValue.Complete;
                    else if (QueryResult("S") == "I") printerStatus = PrinterStatusValue.Idle;
                    else if (QueryResult("S") == "K") printerStatus = PrinterStatusValue.Killed;
                    else if (QueryResult("S") == "P") printerStatus = PrinterStatusValue.Printing;
                    else if (QueryResult("S") == "T") printerStatus = PrinterStatusValue.TimeOut;
                    else printerStatus = PrinterStatusValue.Unset;
                }

                return printerStatus;
            }
        }
        #endregion
    }
}
