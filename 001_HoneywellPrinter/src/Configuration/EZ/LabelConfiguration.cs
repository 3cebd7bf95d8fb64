/*
 * Wraps the printer's label configuration record as typed properties. The constructor sets the
 * query strings inherited from PrinterState and registers each short key with a readable name
 * through AddName. Each setting then follows one pattern: an _IsPresent check that the key holds
 * data of the expected kind, a getter that parses the stored text, and a Set method that
 * range-checks before handing the value to Set_long, Set_string or Set_boolean. Only the two enum
 * getters test ContainsData themselves, so callers should test _IsPresent before trusting the
 * other getters.
 */
using System;
using Honeywell.Printer;
using Honeywell.Printer.Configuration.EZ;
using Honeywell.Connection;
namespace Honeywell.Printer.Configuration.EZ
{
    public class LabelConfiguration : PrinterState
    {
        #region -  Data Members and Enumeration  -
        /// <summary>
        /// Each real member's number is the character code of the letter used for that stock type,
        /// so (char)QMarkValue.InterLabelGap is 'G'. Unset and Unknown have no such letter and are
        /// refused by SetPaperStockType.
        /// </summary>
        public enum QMarkValue
        {
            Unset = 998, Unknown = 999,
            BottomQMark = 66,
            InterLabelGap = 71,
            PlainPaper = 80,
            TopQMARK = 84
        }


        /// <summary>
        /// Same scheme as QMarkValue: cast to char, Bottom is 'B' and Top is 'T'. Unset and Unknown
        /// are refused by SetPaperoutSensor.
        /// </summary>
        public enum PaperOutSensorValue
        {
            Unset = 998, Unknown = 999,
            Bottom = 66,
            Top = 84
        }
        #endregion


        #region -  Constructors  -
        public LabelConfiguration(ConnectionBase connection)
        {
            // These strings are what set this record apart from the other PrinterState subclasses,
            // which assign their own in the same way.
            m_QueryDescription = "Label Related Configuration Values";
            m_Query = "{CL?}";
            m_QueryResponseHeader = "{CL!";
            m_ConfigHeader = "{CLP:";
            m_Connection = connection;

            // The keys registered here must match the literal keys used by the properties below,
            // since every property looks its value up by that same string.
            AddName("B", "BackUp Distance");
            AddName("BKO", "Backup Offset");
            AddName("D", "QMark Stop Length");
            AddName("I", "Additional Self Test Prints");
            AddName("M", "Maximum QMark Advance");
            AddName("MO", "Horizontal Offset");
            AddName("P", "Use Presenter");
            AddName("QBO", "QMARKB Offset");
            AddName("QGO", "QMARKG Offset");
            AddName("QTO", "QMARKT Offset");
            AddName("QW", "White QMark");
            AddName("S", "Paperout Sensor");
            AddName("T", "Paper Stock Type");
            AddName("U", "Presenter Timeout");
            AddName("W", "Auto QMark Advance");
            AddName("WB", "Auto QMark Backup");
        }
        #endregion


        #region -  Use Properties  -
        #region - BackUp Distance -
        /// <summary>
        /// A numeric setting counts as present only if the key has data and that data is an
        /// integer, so non-numeric text under "B" reports false.
        /// </summary>
        public bool BackUpDistance_IsPresent
        {
            get { return (ContainsData("B")) && (IsInteger("B")); }
        }

        /// <summary>
        /// Calls Parse_long with no presence check, so test BackUpDistance_IsPresent first.
        /// </summary>
        public long BackUpDistance
        {
            get { return Parse_long("B"); }
        }

        /// <summary>Sets BackUp Distance.</summary>
        /// <param name="value">
        /// Value can Range from 0 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetBackUpDistance(long value)
        {
            // Starts as SD.Error so an out-of-range value returns it without calling Set_long at
            // all.
            int result = SD.Error;
            // Both bounds are inclusive. For example, -1 fails the first test and the method
            // returns SD.Error.
            if (value >= UC.Zero && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("B", value);
            }
            return result;
        }
        #endregion

        #region - Backup Offset -
        public bool BackupOffSet_IsPresent
        {
            get { return (ContainsData("BKO")) && (IsInteger("BKO")); }
        }

        public long BackupOffset
        {
            get { return Parse_long("BKO"); }
        }

        /// <summary>Sets Backup Offset.</summary>
        /// <param name="value">
        /// Value can Range from -65535 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetBackUpOffset(long value)
        {
            int result = SD.Error;
            // The offset setters allow a negative lower bound of -65535. A value such as -10
            // reaches Set_long here, while SetBackUpDistance would reject it.
            if (value >= -65535 && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("BKO", value);
            }
            return result;
        }
        #endregion

        #region - QMark Stop Length -
        public bool QMarkStopLength_IsPresent
        {
            get { return (ContainsData("D")) && (IsInteger("D")); }
        }

        public long QMarkStopLength
        {
            get { return Parse_long("D"); }
        }

        /// <summary>Sets QMark Stop Length.</summary>
        /// <param name="value">
        /// Value can Range from 0 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetQMarkStopLength(long value)
        {
            int result = SD.Error;
            // Same inclusive bounds as SetBackUpDistance; out-of-range values leave result at
            // SD.Error.
            if (value >= UC.Zero && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("D", value);
            }
            return result;
        }
        #endregion

        #region - Additional Self Test Prints -
        public bool AdditionalSelfTestPrints_IsPresent
        {
            get { return (ContainsData("I")) && (IsInteger("I")); }
        }

        public long AdditionalSelfTestPrints
        {
            get { return Parse_long("I"); }
        }

        /// <summary>Sets Additional Test Prints.</summary>
        /// <param name="value">
        /// Value can Range from 0 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetAdditionalSelfTestsPrints(long value)
        {
            int result = SD.Error;
            // Same inclusive bounds as SetBackUpDistance.
            if (value >= UC.Zero && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("I", value);
            }
            return result;
        }
        #endregion

        #region - Maximum QMark Advance -
        public bool MaximumQMarkAdvance_IsPresent
        {
            get { return (ContainsData("M")) && (IsInteger("M")); }
        }

        public long MaximumQMarkAdvance
        {
            get { return Parse_long("M"); }
        }

        /// <summary>Sets MaximumQMarkAdvance.</summary>
        /// <param name="value">
        /// Value can Range from 0 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetMaximumQMarkAdvance(long value)
        {
            int result = SD.Error;
            // Same inclusive bounds as SetBackUpDistance.
            if (value >= UC.Zero && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("M", value);
            }
            return result;
        }
        #endregion

        #region - Horizontal Offset -
        public bool HorizontalOffSet_IsPresent
        {
            get { return (ContainsData("MO")) && (IsInteger("MO")); }
        }

        public long HorizontalOffset
        {
            get { return Parse_long("MO"); }
        }

        /// <summary>Sets Horizontal Offset.</summary>
        /// <param name="value">
        /// Value can Range from -65535 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetHorizontalOffset(long value)
        {
            int result = SD.Error;
            // Same signed range as SetBackUpOffset. For example, -65536 is one below the bound and
            // returns SD.Error.
            if (value >= -65535 && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("MO", value);
            }
            return result;
        }
        #endregion

        #region - Use Presenter -
        public bool UsePresenter_IsPresent
        {
            // Yes/no settings are checked with IsString rather than IsInteger because the stored
            // value is a letter.
            get { return (ContainsData("P")) && (IsString("P")); }
        }

        public bool UsePresenter
        {
            // "Y" is the text read as true and "N" as false. SetUsePresenter passes the same pair,
            // so reads and writes agree.
            get { return Parse_boolean("P", "Y", "N"); }
        }

        public int SetUsePresenter(bool value)
        {
            // There is no range check because every bool maps to one of the two letters.
            return Set_boolean("P", value, "Y", "N");
        }
        #endregion

        #region - QMARKB Offset -
        public bool QMARKBOffSet_IsPresent
        {
            get { return (ContainsData("QBO")) && (IsInteger("QBO")); }
        }

        public long QMARKBOffset
        {
            get { return Parse_long("QBO"); }
        }

        /// <summary>Sets QMARKBOffSet.</summary>
        /// <param name="value">
        /// Value can Range from -65535 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetQMARKBOffSet(long value)
        {
            int result = SD.Error;
            // Same signed range as SetBackUpOffset.
            if (value >= -65535 && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("QBO", value);
            }
            return result;
        }
        #endregion

        #region - QMARKG Offset -
        public bool QMARKGOffSet_IsPresent
        {
            get { return (ContainsData("QGO")) && (IsInteger("QGO")); }
        }

        public long QMARKGOffset
        {
            get { return Parse_long("QGO"); }
        }

        /// <summary>Sets QMARKGOffSet.</summary>
        /// <param name="value">
        /// Value can Range from -65535 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetQMARKGOffset(long value)
        {
            int result = SD.Error;
            // Same signed range as SetBackUpOffset.
            if (value >= -65535 && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("QGO", value);
            }
            return result;
        }
        #endregion

        #region - QMARKT Offset -
        public bool QMARKTOffSet_IsPresent
        {
            get { return (ContainsData("QTO")) && (IsInteger("QTO")); }
        }

        public long QMARKTOffset
        {
            get { return Parse_long("QTO"); }
        }

        /// <summary>Sets QMARKTOffSet.</summary>
        /// <param name="value">
        /// Value can Range from -65535 to 65535
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetQMARKTOffset(long value)
        {
            int result = SD.Error;
            // Same signed range as SetBackUpOffset.
            if (value >= -65535 && value <= UC.Max2Byte_Unsigned)
            {
                result = Set_long("QTO", value);
            }
            return result;
        }
        #endregion

        #region - White QMark -
        public bool WhiteQMark_IsPresent
        {
            get { return (ContainsData("QW")) && (IsString("QW")); }
        }

        public bool WhiteQMark
        {
            // Uses the same "Y"/"N" pair as SetWhiteQMark.
            get { return Parse_boolean("QW", "Y", "N"); }
        }

        public int SetWhiteQMark(bool value)
        {
            return Set_boolean("QW", value, "Y", "N");
        }
        #endregion

        #region - Paperout Sensor -
        public bool PaperoutSensor_IsPresent
        {
            get { return (ContainsData("S")) && (IsString("S")); }
        }

        public PaperOutSensorValue PaperoutSensor
        {
            get
            {
                // Starts as Unset so a missing "S" key yields Unset rather than a sensor position.
                PaperOutSensorValue result = PaperOutSensorValue.Unset;
                if (ContainsData("S"))
                {
                    // Only the exact strings "B" and "T" are recognised. Any other text falls
                    // through to Unset, and this getter never returns Unknown.
                    if (QueryResult("S") == "B")
                    {
                        result = PaperOutSensorValue.Bottom;
                    }
                    else if (QueryResult("S") == "T")
                    {
                        result = PaperOutSensorValue.Top;
                    }
                    else
                    {
                        result = PaperOutSensorValue.Unset;
                    }
                }
                return result;
            }
        }

        /// <summary>Sets PaperOut Sensor.</summary>
        /// <param name="value">
        /// Valid Values are Bottom(B) or Top(T)
        /// For Guide sensor not present (only top sensor), choose Bottom(B).
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetPaperoutSensor(PaperOutSensorValue value)
        {
            int result = SD.Error;
            // Unknown and Unset have no sensor letter, so they are refused with SD.Error.
            if (!(value == PaperOutSensorValue.Unknown || value == PaperOutSensorValue.Unset))
            {
                // The enum number is cast to char and sent as a one-character string. For example,
                // Top (84) becomes "T", which the getter maps back to Top.
                result = Set_string("S", ((char)value).ToString());
            }
            return result;
        }
        #endregion

        #region - Paper Stock Type -
        public bool PaperStockType_IsPresent
        {
            get { return (ContainsData("T")) && (IsString("T")); }
        }
        public QMarkValue PaperStockType
        {
            get
            {
                // As in PaperoutSensor, no data under "T" gives Unset.
                QMarkValue result = QMarkValue.Unset;
                if (ContainsData("T"))
                {
                    // Each letter here matches the char value of the enum member it yields, so a
                    // value written by SetPaperStockType reads back as the same member.
                    if (QueryResult("T") == "B")
                    {
                        result = QMarkValue.BottomQMark;
                    }
                    else if (QueryResult("T") == "G")
                    {
                        result = QMarkValue.InterLabelGap;
                    }
                    else if (QueryResult("T") == "P")
                    {
                        result = QMarkValue.PlainPaper;
                    }
                    else if (QueryResult("T") == "T")
                    {
                        result = QMarkValue.TopQMARK;
                    }
                    else
                    {
                        // Unrecognised text maps to Unset. Unknown is never produced by this
                        // getter.
                        result = QMarkValue.Unset;
                    }
                }
                return result;
            }
        }

        /// <summary>Sets Stock Type.</summary>
        /// <param name="value">
        /// Valid Values are Bottom(B), Gap(G), Plain Paper(P) or Top(T).
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetPaperStockType(QMarkValue value)
        {
            int result = SD.Error;
            // Unknown and Unset would cast to characters that are not stock letters, so they are
            // refused before any write.
            if (!(value == QMarkValue.Unknown || value == QMarkValue.Unset))
            {
                // For example, InterLabelGap (71) becomes "G".
                result = Set_string("T", ((char)value).ToString());
            }
            return result;
        }
        #endregion

        #region - Presenter Timeout -
        public bool PresenterTimeout_IsPresent
        {
            get { return (ContainsData("U")) && (IsInteger("U")); }
        }

        public long PresenterTimeout
        {
            get { return Parse_long("U"); }
        }

        /// <summary>Sets Presenter Timeout.</summary>
        /// <param name="value">
        /// Value can Range from 0 to 120
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetPresenterTimeout(long value)
        {
            int result = SD.Error;
            // The upper bound here is the literal 120, not the two-byte maximum used by the other
            // numeric setters, so 121 returns SD.Error.
            if (value >= UC.Zero && value <= 120)
            {
                result = Set_long("U", value);
            }
            return result;
        }
        #endregion

        #region - Auto QMark Advance -
        public bool AutoQMarkAdvance_IsPresent
        {
            // Checked with IsString because the stored value is a "Y" or "N" letter.
            get { return (ContainsData("W")) && (IsString("W")); }
        }

        public bool AutoQMarkAdvance
        {
            get { return Parse_boolean("W", "Y", "N"); }
        }

        /// <summary>Sets AutoQMarkAdvanceValue.</summary>
        /// <param name="value">
        /// <para>Success: 0 - SD.Ok</para>
        /// <para>Failure: -1 - SD.Error</para>
        /// </param>
        /// <returns></returns>
        public int SetAutoQMarkAdvance(bool value)
        {
            // Writes "Y" for true and "N" for false, matching the pair the AutoQMarkAdvance getter
            // reads.
            return Set_boolean("W", value, "Y", "N");
        }
        #endregion

        #region - Auto QMark Backup -
        public bool AutoQMarkBackup_IsPresent
        {
            // Checked with IsString because the stored value is a "Y" or "N" letter.
            get { return (ContainsData("WB")) && (IsString("WB")); }
        }

        public bool AutoQMarkBackup
        {
            get { return Parse_boolean("WB", "Y", "N"); }
        }

        public int SetAutoQMarkBackup(bool value)
        {
            // Writes "Y" for true and "N" for false, matching the pair the AutoQMarkBackup getter
            // reads.
            return Set_boolean("WB", value, "Y", "N");
        }
        #endregion
        #endregion
    }
}
