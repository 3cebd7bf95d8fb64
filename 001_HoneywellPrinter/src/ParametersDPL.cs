using System;
using System.Text.RegularExpressions;

namespace Honeywell.Printer
{
    /// <summary>
    /// Provides parameters for the tag objects.
    /// </summary>
    public class ParametersDPL : Parameters
    {
        /// <summary>
        /// Denotes the alignment of the label.
        /// </summary>
        public enum Alignment : int
        {
            Left = 0,
            Center = 1,
            Right = 2
        }

        /// <summary>
        /// Denotes the single byte symbol set for the label.
        /// </summary>
        public enum SingleByteSymbolSet : int
        {
            Unknown = 0,
            ISO60_Danish = 1,
            DeskTop = 2,
            ISO8859_1_Latin1 = 3,
            ISO8859_2_Latin2 = 4,
            ISO8859_9_Latin5 = 5,
            ISO8859_10_Latin6 = 6,
            ISO8859_15_Latin9 = 7,
            ISO69_French = 8,
            ISO21_German = 9,
            ISO15_Italian = 10,
            Legal = 11,
            Math_8 = 12,
            Macintosh = 13,
            PS_Math = 14,
            PC858_Multi = 15,
            PC8_Code437 = 16,
            PC8_DN_Code437N = 17,
            PC852_Latin2 = 18,
            PC862_LatinHebrew = 19,
            PI_Font = 20,
            PC850_Multi = 21,
            PC864_LatinArabic = 22,
            PC8TK_Code437T = 23,
            PC1004 = 24,
            PC775_Baltic = 25,
            Roman8 = 26,
            Roman9 = 27,
            ISO17_Spanish = 28,
            ISO11_Swedish = 29,
            PS_Text = 30,
            ISO4_UK = 31,
            ISO6_ASCII = 32,
            UTF8 = 33,
            VentInt = 34,
            VentMath = 35,
            VentUS = 36,
            Windows31_Latin1 = 37,
            Windows_LatinArabic = 38,
            Windows31_Latin2 = 39,
            Windows31_Baltic = 40,
            Windows30_Latin1 = 41,
            Windows_LatinCyrillic = 42,
            Windows31_Latin5 = 43,
        }

        /// <summary>
        /// Denotes the double byte symbol set for the label.
        /// </summary>
        public enum DoubleByteSymbolSet : int
        {
            BIG5 = 0,
            EUC = 1,
            GovernmentBureau = 2,
            JIS = 3,
            ShiftJIS = 4,
            Unicode = 5,
        }

        /// <summary>
        /// Denotes the type of numeral increment that the object will support.
        /// </summary>
        public enum IncrementDecrementTypeValue : int
        {
            /// <summary>
            /// NoIncrement will support no increment or decrement.
            /// </summary>
            NoIncrement = 0,
            /// <summary>
            /// Only integer characters will be incremented or decremented. 
            /// The number will roll over (0,1,2,3,4,5,6,7,8,9,0,1,2...).
            /// </summary>
            NumericIncrement = 43,
            /// <summary>
            /// All alpha characters will be incremented or decremented.
            /// Numeric values will not change. The last character of the alphabet 
            /// will roll over to the first character of the alphabet.
            /// </summary>
            AlphanumericIncrement = 62,
            /// <summary>
            /// The printer increments or decrements in a hex representation of 
            /// the numeric value shown on the printout. This value can be used with 
            /// either the Human Readable Interpretation, Numeric Increment, or Alphabetic Increment option.
            /// </summary>
            HexdecimalIncrement = 40,
            /// <summary>
            /// Only integer characters will be incremented or decremented. 
            /// The number will roll over (0,1,2,3,4,5,6,7,8,9,0,1,2...).
            /// </summary>
            NumericDecrement = 45,
            /// <summary>
            /// All alpha characters will be incremented or decremented.
            /// Numeric values will not change. The last character of the alphabet 
            /// will roll over to the first character of the alphabet.
            /// </summary>
            AlphanumericDecrement = 60,
            /// <summary>
            /// The printer increments or decrements in a hex representation of 
            /// the numeric value shown on the printout. This value can be used with 
            /// either the Human Readable Interpretation, Numeric Increment, or Alphabetic Increment option.
            /// </summary>
            HexdecimalDecrement = 41,
        }

        /// <summary>
        /// Denotes the type of measurement.
        /// </summary>
        public enum MeasurementMode : int
        {
            Metric = 0,
            Inch = 1
        }

        /// <summary>
        /// Denotes the rotation angle.
        /// </summary>
        public enum Rotation : int
        {
            /// <summary>
            /// Rotation starts at 1, not 0, so a default(Rotation) of 0 matches no member.
            /// </summary>
            Rotate_0 = 1,
            Rotate_90 = 2,
            Rotate_180 = 3,
            Rotate_270 = 4
        }

        private bool m_isDotMode;
        private int m_FontHeight;
        private int m_FontWidth;
        private bool m_isUnicode = false;
        /// <summary>
        /// Defaults are PC850 single-byte, GB double-byte, TypeID "0", no rotation, left alignment
        /// and inch measurement.
        /// </summary>
        private SingleByteSymbolSet m_SBSymbolSet = SingleByteSymbolSet.PC850_Multi;
        private DoubleByteSymbolSet m_DBSymbolSet = DoubleByteSymbolSet.GovernmentBureau;
        private string m_typeID = "0";
        private Rotation m_Rotation = Rotation.Rotate_0;
        private Alignment m_Alignment = Alignment.Left;
        private bool m_IsMirrored = false;
        private int m_symbolHeight;
        private int m_fillPattern;
        private int m_wideBarWidth;
        private int m_narrowBarWidth;
        private MeasurementMode m_Measurement = MeasurementMode.Inch;
        private string m_fillerCharacter = "";
        private int m_incrementDecrementValue;
        private IncrementDecrementTypeValue m_incrementDecrementType;
        private string m_embeddedIncrementDecrementValue = "";
        private bool m_embeddedEnable;
        private bool m_IsBold;
        private bool m_IsItalic;
        private bool m_IsUnderline;

        /// <summary>
        /// Gets the current bold state of a given block.
        /// </summary>
        public bool IsBold { get { return m_IsBold; } set { m_IsBold = value; } }

        /// <summary>
        /// Gets the current italic state of a given block.
        /// </summary>
        public bool IsItalic { get { return m_IsItalic; } set { m_IsItalic = value; } }

        /// <summary>
        /// Gets the current underline state of a given block.
        /// </summary>
        public bool IsUnderline { get { return m_IsUnderline; } set { m_IsUnderline = value; } }

        /// <summary>
        /// Gets a string that represents the incremented or decremented value in a row/column 
        /// that is to be embedded into the template. Minimum length is 0 characters. Maximum length is 3 characters.
        /// Conditions for a variable length object and a fixed length object are different.
        /// </summary>
        public string EmbeddedIncrementDecrementValue
        {
            get { return m_embeddedIncrementDecrementValue; }
            set
            {
                // An empty string is allowed. Otherwise only digits are accepted, and the
                // three-character maximum in the summary is not checked here.
                if (value.Length != 0 && !(System.Text.RegularExpressions.Regex.IsMatch(value, "^([0-9]*)$")))
                    throw new System.ArgumentException(string.Format("Parameter 'embeddedIncrementDecrementValue' must be from numeric.", value));
                m_embeddedIncrementDecrementValue = value;
            }
        }

        /// <summary>
        /// Gets true if you want to embed the increment/decrement value into the template.
        /// </summary>
        public bool EmbeddedEnable
        {
            get { return m_embeddedEnable; }
            set { m_embeddedEnable = value; }
        }

        /// <summary>
        /// Get an integer value that indicates the incremenet or decrement value to be placed in 
        /// tags that support inc; the number of spaces to advance the base string for each 
        /// successive print image. It must be in the range of 0 to 999.
        /// </summary>
        public int IncrementDecrementValue
        {
            get { return m_incrementDecrementValue; }
            set
            {
                // The value must be from 0 to 999 inclusive; anything else throws.
                if (value < 0 || value > 999)
                    throw new System.ArgumentException(
                        string.Format("Parameter 'incrementDecrementValue' must be from 0 to 999, a value of {0} was given.", value));
                m_incrementDecrementValue = value;
            }
        }

        /// <summary>
        /// Get an IncrementDecrementTypeValue value that indicates the method of incrementing 
        /// or decrementing the characters within a printed object.
        /// </summary>
        public IncrementDecrementTypeValue IncrementDecrementType
        {
            get { return m_incrementDecrementType; }
            set { m_incrementDecrementType = value; }
        }

        /// <summary>
        /// Gets the lead character to be substituted for a "p" when preceded with 
        /// a leading number. This is typically used to create fields that print 0s. 
        /// For example, you would use this property to print the string "0007"as 
        /// well as:---7. Value has to be 1 character.
        /// </summary>
        public string FillerCharacter
        {
            get { return m_fillerCharacter; }
            set
            {
                // Either the empty string or exactly one character is allowed. A null value throws
                // NullReferenceException rather than ArgumentException.
                if (!value.Equals("") && value.Length != 1)
                    throw new System.ArgumentException(string.Format("Parameter 'fillerCharacter' must be from 1 character long, a value of {0} was given.", value));
                m_fillerCharacter = value;
            }
        }

        /// <summary>
        /// Gets an Integer value that indicates the Wide bar width for a given tag. Value must be in the range of 0 to 61.
        /// </summary>
        public int WideBarWidth
        {
            get { return m_wideBarWidth; }
            set
            {
                if (value < 0 || value > 61)
                    throw new System.ArgumentException(
                        string.Format("Parameter 'wideBarWidth' must be in the range of {0} to {1}, a value of {2} was given.", 0, 61, value));
                m_wideBarWidth = value;
            }
        }

        /// <summary>
        /// Gets an Integer value that indicates the narrow bar width for a given tag. Value must be in the range of 0 to 61.
        /// </summary>
        public int NarrowBarWidth
        {
            get { return m_narrowBarWidth; }
            set
            {
                if (value < 0 || value > 61)
                    throw new System.ArgumentException(
                        string.Format("Parameter 'narrowBarWidth' must be in the range of {0} to {1}, a value of {2} was given.", 0, 61, value));
                m_narrowBarWidth = value;
            }
        }

        /// <summary>
        /// Indicates whether the block is to be included in the Unicode version of the Fixed Block FN command and
        /// the host uses the Unicode version of the O (ASCII Fixed Block FN) command. 
        /// Unicode is the name of the 65,535 character set used on some languages. 
        /// Honeywell printers support Unicode for Chinese, Japanese, and Korean languages.
        /// </summary>
        public bool IsUnicode
        {
            get { return m_isUnicode; }
            set { m_isUnicode = value; }
        }


        /// <summary>
        /// Gets a string value representing the TypeID for the erm file.Type ID (file format ID)
        /// indicates how to interpret the data, such as: 0 – Normal ASCII data, 1 – QR Code, 2 – PDF417
        /// </summary>
        public string TypeID
        {
            get { return m_typeID; }
            set
            {
                // Exactly one character is required, so the empty string throws, and null throws
                // NullReferenceException.
                if (value.Length != 1)
                    throw new System.ArgumentException(string.Format("Parameter 'typeID' must be between 1 character in length. Value given was {0} characters long.", value.Length));
                m_typeID = value;
            }
        }

        /// <summary>
        /// Gets the symbol sets used in the printer. Different single byte symbol sets 
        /// are used to accommodate different languages. For example, U.S. English 
        /// would use ISO6_ASCII, while Hebrew would use PC_862. Further 
        /// information on particular symbol sets can be found in the Symbol Sets System Guide.
        /// </summary>
        public SingleByteSymbolSet SBSymbolSet { get { return m_SBSymbolSet; } set { m_SBSymbolSet = value; } }

        /// <summary>
        /// Gets the symbol sets used in the printer. Different double byte symbol sets 
        /// are used to accommodate different languages. For example, Unicode is used
        /// to accommodate Chinese, Japanese and Korean. Further 
        /// information on particular symbol sets can be found in the Symbol Sets System Guide.
        /// </summary>
        public DoubleByteSymbolSet DBSymbolSet { get { return m_DBSymbolSet; } set { m_DBSymbolSet = value; } }

        /// <summary>
        /// Converts the SingleByteSymbolSet enumerator into a string.
        /// </summary>
        public string SymbolSetToString(SingleByteSymbolSet symbolSet)
        {
            switch (symbolSet)
            {
                case SingleByteSymbolSet.ISO60_Danish:
                    return "DN";
                case SingleByteSymbolSet.DeskTop:
                    return "DT";
                case SingleByteSymbolSet.ISO8859_1_Latin1:
                    return "E1";
                case SingleByteSymbolSet.ISO8859_2_Latin2:
                    return "E2";
                case SingleByteSymbolSet.ISO8859_9_Latin5:
                    return "E5";
                case SingleByteSymbolSet.ISO8859_10_Latin6:
                    return "E6";
                case SingleByteSymbolSet.ISO8859_15_Latin9:
                    return "E9";
                case SingleByteSymbolSet.ISO69_French:
                    return "FR";
                case SingleByteSymbolSet.ISO21_German:
                    return "GR";
                case SingleByteSymbolSet.ISO15_Italian:
                    return "IT";
                case SingleByteSymbolSet.Legal:
                    return "LG";
                case SingleByteSymbolSet.Math_8:
                    return "M8";
                case SingleByteSymbolSet.Macintosh:
                    return "MC";
                case SingleByteSymbolSet.PC858_Multi:
                    return "P9";
                case SingleByteSymbolSet.PC8_Code437:
                    return "PC";
                case SingleByteSymbolSet.PC8_DN_Code437N:
                    return "PD";
                case SingleByteSymbolSet.PC852_Latin2:
                    return "PE";
                case SingleByteSymbolSet.PC862_LatinHebrew:
                    return "PH";
                case SingleByteSymbolSet.PI_Font:
                    return "PI";
                case SingleByteSymbolSet.PC850_Multi:
                    return "PM";
                case SingleByteSymbolSet.PC864_LatinArabic:
                    return "PR";
                case SingleByteSymbolSet.PC8TK_Code437T:
                    return "PT";
                case SingleByteSymbolSet.PC1004:
                    return "PU";
                case SingleByteSymbolSet.PC775_Baltic:
                    return "PV";
                case SingleByteSymbolSet.Roman8:
                    return "R8";
                case SingleByteSymbolSet.Roman9:
                    return "R9";
                case SingleByteSymbolSet.ISO17_Spanish:
                    return "SP";
                case SingleByteSymbolSet.ISO11_Swedish:
                    return "SW";
                case SingleByteSymbolSet.PS_Text:
                    return "TS";
                case SingleByteSymbolSet.ISO4_UK:
                    return "UK";
                case SingleByteSymbolSet.ISO6_ASCII:
                    return "US";
                case SingleByteSymbolSet.UTF8:
                    return "U8";
                case SingleByteSymbolSet.VentInt:
                    return "VI";
                case SingleByteSymbolSet.VentMath:
                    return "VM";
                case SingleByteSymbolSet.VentUS:
                    return "VU";
                case SingleByteSymbolSet.Windows31_Latin1:
                    return "W1";
                case SingleByteSymbolSet.Windows_LatinArabic:
                    return "WA";
                case SingleByteSymbolSet.Windows31_Latin2:
                    return "WE";
                case SingleByteSymbolSet.Windows31_Baltic:
                    return "WL";
                case SingleByteSymbolSet.Windows30_Latin1:
                    return "WO";
                case SingleByteSymbolSet.Windows_LatinCyrillic:
                    return "WR";
                case SingleByteSymbolSet.Windows31_Latin5:
                    return "WT";
                // Unknown, and any value not listed, falls back to "US", the same code as
                // ISO6_ASCII.
                default:
                    return "US";
            }
        }

        /// <summary>
        /// Converts the DoubleByteSymbolSet enumerator into a string.
        /// </summary>
        public string SymbolSetToString(DoubleByteSymbolSet symbolSet)
        {
            switch (symbolSet)
            {
                case DoubleByteSymbolSet.BIG5:
                    return "B5";
                case DoubleByteSymbolSet.EUC:
                    return "EU";
                case DoubleByteSymbolSet.GovernmentBureau:
                    return "GB";
                case DoubleByteSymbolSet.JIS:
                    return "JS";
                case DoubleByteSymbolSet.ShiftJIS:
                    return "SJ";
                case DoubleByteSymbolSet.Unicode:
                    return "UC";
                // Any value not listed falls back to "GB", which matches the default DBSymbolSet.
                default:
                    return "GB";
            }
        }

        /// <summary>
        /// Returns an integer representing the height of the fixed font.
        /// 5 font heights = 25
        /// 6 font height = 30
        /// </summary>
        public int FontHeight
        {
            get { return m_FontHeight; }
            set
            {
                // The condition value < 0 && value > 999 can never be true, so this setter accepts
                // every int. The message's 4–4163 range is not enforced.
                if (value != 0 && (value < 0 && value > 999))
                    throw new System.ArgumentException(string.Format("Parameter 'fontHeight' must be equal to 0 or between 4 - 4163. Value given was {0}", value));
                m_FontHeight = value;
            }
        }

        /// <summary>
        /// Returns an Integer value that represents the width of the fixed font.
        /// 4 font widths = 20
        /// 8 font widths = 40
        /// </summary>
        public int FontWidth
        {
            get { return m_FontWidth; }
            set
            {
                // This condition also can never be true, so every width is stored.
                if (value < 0 && value > 999)
                    throw new System.ArgumentException(string.Format("Parameter 'fontWidth' must be  0 or between 4 - 4163. Value given was {0}", value));
                m_FontWidth = value;
            }
        }

        /// <summary>
        /// Returns an Integer that holds the fill pattern attribure for this tag, in a range of 0 - 11.
        /// </summary>
        public int FillPattern
        {
            get { return m_fillPattern; }
            set
            {
                // The value must be from 0 to 11 inclusive.
                if (value < 0 || value > 11)
                    throw new System.ArgumentException(string.Format("Parameter 'fillPattern' must be between 0 - 11. Value given was {0}", value));
                m_fillPattern = value;
            }
        }

        /// <summary>
        /// Returns a Boolean value stating whether the printer fonts will be sized 
        /// according to the typeface (if true) or whether the printer will select 
        /// the font whose height and width best approximates the size specified using 
        /// the previous two properties (if false).
        /// </summary>
        public bool IsDotMode
        {
            get { return m_isDotMode; }
            set { m_isDotMode = value; }
        }

        /// <summary>
        /// Returns an Integer that represents the Symbol height for each tag, in a range of 0 - 999.
        /// </summary>
        public int SymbolHeight
        {
            get { return m_symbolHeight; }
            set
            {
                if (value < 0 || value > 999)
                    throw new System.ArgumentException(string.Format("Parameter 'symbolHeight' must be between 0 - 999. Value given was {0}", value));
                m_symbolHeight = value;
            }
        }

        /// <summary>
        /// Returns a string that denotes the name of the printer font to use,
        /// at most three letters or the empty string.
        /// </summary>
        public override string Font
        {
            get { return m_FontName; }
            set
            {
                // null throws. Because && binds tighter than ||, the check reduces to "length over
                // 3", so strings of 0 to 3 characters pass.
                if (value == null || value.Length > 3 && value.Length != 0)
                    throw new System.ArgumentException(string.Format("Parameter 'fontName' must be at least {0} characters in length or the empty string.", 3));
                m_FontName = value;
            }
        }

        /// <summary>
        /// Returns an Integer value that represents the dot width into which each "X" (horizontal) bit is
        /// expanded from the bitmaps of the font type. The range is 0 -  61.
        /// </summary>
        public override int HorizontalMultiplier
        {
            get { return m_HorizontalMultiplier; }
            // The range 0 to 61 is enforced by the base SetHorizontalMultiplier, and the same
            // limit is used for bar widths above.
            set { SetHorizontalMultiplier(value, 0, 61); }
        }

        /// <summary>
        /// Returns an Integer value that represents the dot heigth into which each "Y" (vertical) bit is
        /// expanded from the bitmaps of the fonts. The range is 0 - 61.
        /// </summary>
        public override int VerticalMultiplier
        {
            get { return m_VerticalMultiplier; }
            set { SetVerticalMultiplier(value, 0, 61); }
        }

        /// <summary>
        /// Returns a Rotation value that denotes the rotation angle for a 
        /// object printed on the DPL printer.
        /// </summary>
        public Rotation Rotate { get { return m_Rotation; } set { m_Rotation = value; } }

        /// <summary>
        /// Returns a Alignment value denoting how the text will be aligned inside the
        /// block's parameter.
        /// </summary>
        public Alignment Align { get { return m_Alignment; } set { m_Alignment = value; } }

        /// <summary>
        /// Returns true or fale to denote whether the block will be printed as mirrored.
        /// </summary>
        public bool IsMirrored { get { return m_IsMirrored; } set { m_IsMirrored = value; } }

        /// <summary>
        /// Returns the MeasurementMode value determining whether to use Metric or Inch 
        /// measurements. (Inch is default).
        /// </summary>
        public MeasurementMode Measurement { get { return m_Measurement; } set { m_Measurement = value; } }

        /// <summary>
        /// Default Class Constructor with no parameters.
        /// </summary>
        public ParametersDPL() : base() { }

    }
}
