using System;

namespace Honeywell.Printer
{
    /// <summary>
    /// Defines the extended parameters for PCL line printing instruction sets.
    /// </summary>
    public class ParametersExPCL_LP : Parameters
    {
        /// <summary>
        /// Barcode types for extended PCL line printers.
        /// </summary>
        public enum BarcodeExPCL_LP
        {
            Code39 = 1,
            /// <remarks>
            /// Max Width = 40 
            /// </remarks>
            Code128 = 2,
            /// <remarks>
            /// Max Width = 40 
            /// </remarks>
            Interleaved2of5 = 3,
            /// <remarks>
            /// Max Width = 96 
            /// </remarks>
            UPC = 4,
            Codabar = 5,
            GS1DataBar = 6,
            QRCode = 7,
            PDF417 = 8,
        }
        ///<summary>
        /// GS1 DataBar
        /// </summary>
        /// <remarks>
        /// GS1 Data Bar is used as a paramter with PCL printers.  It is a sub-set of the barcode.
        /// </remarks>
        public enum GS1DataBar
        {
            GS1DataBarOmnidirectional = 1,
            GS1DataBarTruncated = 2,
            GS1DataBarStacked = 3,
            GS1DataBarStackedOmnidirectional = 4,
            GS1DataBarLimited = 5,
            GS1DataBarExpanded = 6,
            UPCA = 7,
            UPCE = 8,
            EAN13 = 9,
            EAN8 = 10,
            UCCEAN128CCAB = 11,
            UCCEAN128CCC = 12,
        }
        /// <summary>
        /// Defaults are given for the fields whose range checks in the setters would reject zero,
        /// such as contrast. Fields with no initializer start at zero or false.
        /// </summary>
        int m_FontIndex;
        bool m_IsUnderline;
        bool m_IsBold;
        bool m_IsRightToLeftTextDirection;
        bool m_IsPCLineDrawCharSet;
        /// <summary>
        /// Documented range is 1 to 8 lines per inch, but the setter does not check it. Any byte
        /// value is stored and sent as is.
        /// </summary>
        byte m_LineSpacing = 3;
        /// <summary>
        /// Default 2 lies inside the 1 to 9 range that the PrintContrastLevel setter enforces.
        /// </summary>
        int m_PrintContrastLevel = 2;
        byte m_VerticalTabHeight = 203;
        byte m_HorizontalTabWidth = 100;
        byte m_SensorSensitivity = 255;
        byte m_PaperPresenter;
        int m_AutoPowerDownTimer;
        bool m_IsAnnotate = true;
        BarcodeExPCL_LP m_BarCodeType = BarcodeExPCL_LP.Code39;
        /// <summary>
        /// The default barcode height has no range check. The setter takes any byte.
        /// </summary>
        byte m_BarCodeHeight = 25;

        #region Properties
        /// <summary>
        /// This property gets and sets the target printer's currently selected resident font.  Use the SetAllFonts() method to retrieve the available fonts on the target printer.
        /// </summary>
        public int FontIndex
        {
            get
            {
                return m_FontIndex;
            }
            set
            {
                // Font index must be 0 to 99. Values outside that range throw ArgumentException,
                // and the stored index is left unchanged.
                this.SetFontIndex(value, 0, 99);
            }
        }
        /// <summary>
        /// This property gets and sets the current print underline state.  If you set this value you must call the PushCurrentParameters() method for the target printer for the setting to take affect.
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return m_IsUnderline;
            }
            set
            {
                m_IsUnderline = value;
            }
        }

        /// <summary>
        /// This property gets and sets the current print font bold state.  If you set this value you must call the PushCurrentParameters() method for the target printer for the setting to take affect.
        /// </summary>
        public bool IsBold
        {
            get
            {
                return m_IsBold;
            }
            set
            {
                m_IsBold = value;
            }
        }

        /// <summary>
        /// This property gets and sets the current text print direction.  Set to true for right-to-left; false for left-to-right.  If you set this value you must call the PushCurrentParameters() method for the target printer for the setting to take affect.
        /// </summary>
        public bool IsRightToLeftTextDirection
        {
            get
            {
                return m_IsRightToLeftTextDirection;
            }
            set
            {
                m_IsRightToLeftTextDirection = value;
            }
        }

        /// <summary>
        /// This property gets and sets how certain characters are printed. If set to true, character sets 32-126 use alternate line drawing character forms such as E (B106), D (B119), F (B115), & E (B117). If you set this value you must call the PushCurrentParameters() method for the target printer for the setting to take affect.
        /// </summary>
        public bool IsPCLineDrawCharSet
        {
            get
            {
                return m_IsPCLineDrawCharSet;
            }
            set
            {
                m_IsPCLineDrawCharSet = value;
            }
        }

        /// <summary>
        /// Gets and sets the print contrast level.
        /// </summary>
        /// <value>1 - 9</value>
        public int PrintContrastLevel
        {
            get
            {
                return m_PrintContrastLevel;
            }
            set
            {
                this.SetPrintContrastLevel(value, 1, 9);
            }
        }

        /// <summary>
        /// Gets and sets vertical spacing between lines.  Range depends up the printer installed on the target printer.  Use GetOptionSummary() to validate the supported values.
        /// </summary>
        /// <value>1 - 8 Lines Per Inch</value>
        public byte LineSpacing
        {
            get
            {
                return m_LineSpacing;
            }
            set
            {
                m_LineSpacing = value;
            }
        }


        /// <summary>
        /// Gets and sets the amount to feed when using vertical tabs.  Returns the distance, in decimal inches, of vertical tabs.
        /// </summary>
        /// <value>Amount to feed during a vertical tab.</value>
        public byte VerticalTabHeight
        {
            get
            {
                return m_VerticalTabHeight;
            }
            set
            {
                m_VerticalTabHeight = value;
            }
        }

        /// <summary>
        /// Gets abd sets the amount to feed when using horizontal tabs.  Returns the distance, in decimal inches, of horizontal tabs.
        /// </summary>
        /// <value>Amount to feed during horizontal tabs.</value>
        public byte HorizontalTabWidth
        {
            get
            {
                return m_HorizontalTabWidth;
            }
            set
            {
                m_HorizontalTabWidth = value;
            }
        }

        /// <summary>
        /// Gets and sets the sensor sensitivity.
        /// </summary>
        /// <value>Sensor sensitivity.</value>
        public byte SensorSensitivity
        {
            get
            {
                return m_SensorSensitivity;
            }
            set
            {
                m_SensorSensitivity = value;
            }
        }

        /// <summary>
        /// Gets and sets the type of presenter device used with the target printer.
        /// </summary>
        /// <remarks>This property requires that the target printer is a printer that supports SmartPresenter, a proprietary protocol
        /// </remarks>
        /// <value> 0 disables the presenter (a value of 0 also is used for all other printers, if available); 1 enables Smart Presenter function with a single head printer; and 2 enables Smart Presenter function with a dual head printer.</value>
        public byte PaperPresenter
        {
            get
            {
                return m_PaperPresenter;
            }
            set
            {
                m_PaperPresenter = value;
            }
        }

        /// <summary>
        /// Gets and sets the auto power down timer, in seconds.
        /// </summary>
        /// <value>Auto power down timer, in seconds.</value>
        public int AutoPowerDownTimer
        {
            get
            {
                return m_AutoPowerDownTimer;
            }
            set
            {
                // Range 0 to 64800 seconds, which is 18 hours. Out-of-range values throw, and the
                // old value is kept.
                this.SetAutoPowerDownTimer(value, 0, 64800);
            }
        }

        public bool IsAnnotate
        {
            get
            {
                return m_IsAnnotate;
            }
            set
            {
                m_IsAnnotate = value;
            }
        }

        /// <summary>
        /// Gets and sets the barcode type.
        /// </summary>
        public BarcodeExPCL_LP BarCodeType
        {
            get
            {
                return m_BarCodeType;
            }
            set
            {
                m_BarCodeType = value;
            }
        }


        /// <summary>
        /// Gets and sets the default barcode height.
        /// </summary>
        public byte BarCodeHeight
        {
            get
            {
                return m_BarCodeHeight;
            }
            set
            {
                m_BarCodeHeight = value;
            }
        }
        #endregion Properties
        #region Helper Methods
        /// <summary>
        /// Each of these setters checks the range, inclusive at both ends, before storing, so a
        /// failed set never leaves a partial value behind.
        /// </summary>
        void SetFontIndex(int value, int lowerBound, int upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));
            }

            m_FontIndex = value;
        }

        void SetPrintContrastLevel(int value, int lowerBound, int upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));
            }

            m_PrintContrastLevel = value;
        }

        void SetAutoPowerDownTimer(int value, int lowerBound, int upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));
            }

            m_AutoPowerDownTimer = value;
        }
        #endregion Helper Methods
        #region Overridable Methods
        /// <summary>
        /// Gets and sets the horizontal multiplier.
        /// </summary>
        public override int HorizontalMultiplier
        {
            get
            {
                return m_HorizontalMultiplier;
            }
            set
            {
                // These printers accept only 1x or 2x scaling. The base helper is handed these
                // bounds.
                this.SetHorizontalMultiplier(value, 1, 2);
            }
        }
        /// <summary>
        /// Gets and sets the vertical multiplier.
        /// </summary>
        public override int VerticalMultiplier
        {
            get
            {
                return m_VerticalMultiplier;
            }
            set
            {
                this.SetVerticalMultiplier(value, 1, 2);
            }
        }
        /// <summary>
        /// Gets and sets the font name.
        /// </summary>
        /// <value>Current font name.</value>
        public override string Font
        {
            get
            {
                return m_FontName;
            }
            set
            {
                // The font name is stored without checks. It is separate from FontIndex, and
                // setting one does not change the other.
                m_FontName = value;
            }
        }
        #endregion Overridable Methods
        #region Constructor
        /// <summary>
        /// Parameter Object Constructor
        /// </summary>
        public ParametersExPCL_LP()
            : base()
        {
        }
        #endregion Constructor
    }
}
