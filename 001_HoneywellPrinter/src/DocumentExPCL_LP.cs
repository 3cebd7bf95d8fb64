using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;


namespace Honeywell.Printer
{
    /// <summary>
    /// Extended document class with extra functionality for the LP series
    /// Portable printers
    /// </summary>
    [CLSCompliant(false)]
    public class DocumentExPCL_LP : Document
    {
        // Printer Variables
        private int           m_DefaultFont;
        private int           m_AutoPowerDownTimer;
        private int           m_LineSpacing             = 3;
        private CharacterSetExPCL  m_CharacterRemap       =
CharacterSetExPCL.International;
        private int           m_PrintContrastLevel      = 2;
        private UInt16        m_PageLength              = 2030;
        private byte          m_VerticalTabHeight       = 203;
        private byte          m_HorizontalTabWidth      = 100;
        private byte          m_SensorSensitivity       = 0xFF;
        private byte          m_PaperPresenter          = 0xBE;

        /// <summary>
        /// Constructor for extended LP40 Series Document object.
        /// </summary>
        ///
        /// <param name="fontIndex">
        /// Default font index for the document.
        /// </param>
        public DocumentExPCL_LP(int fontIndex)
        {
            m_DefaultFont             = fontIndex;
            m_LineSpacing             = 3;
            m_PageLength              = 2030;
            m_CharacterRemap          = CharacterSetExPCL.International;
            m_PrintContrastLevel      = 2;
            m_VerticalTabHeight       = 203;
            m_HorizontalTabWidth      = 100;
            m_SensorSensitivity       = 0xFF;
            m_PaperPresenter          = 0xBE;
            m_AutoPowerDownTimer      = 0;
        }
        /// <summary>
        /// Document's Default Font.
        /// Only affects the embedded printer settings.
        /// </summary>
        public int DefaultFont
        {
            get
            {
                return m_DefaultFont;
            }
            set
            {
                m_DefaultFont = value;
            }
        }
        /// <summary>
        /// Print contrast level.
        /// Relates to ^P
        /// Lower value means lighter print,
        /// Higher value means darker print.
        /// Can be any integer value from 1 to 9.
        /// Default is 2.
        /// </summary>
        public int PrintContrastLevel
        {
            get
            {
                return m_PrintContrastLevel;
            }
            set
            {
                // Rejects values outside 1 to 9 before anything is stored or written. A rejected
                // value leaves both the field and the stream unchanged.
                this.SetPrintContrastLevel(value, 1, 9);
            }
        }
        /// <summary>
        /// Printer line spacing in dots.
        /// A value of one results in no extra spacing.
        /// A value of three is default.
        /// </summary>
        public int LineSpacing
        {
            get
            {
                return m_LineSpacing;
            }

            set
            {
                // The field is stored and the command is also appended to the body right away.
                // DocumentData then emits the stored value again in the header, so the spacing is
                // set at the start of the job and again at the point in the body where the
                // property was assigned.
                m_LineSpacing = value;
                // The value is written as one raw byte, as DocumentData writes it. For example, 3
                // becomes 0x03.
                Byte[] data = new Byte[3] { ESC_byte, 0x61, (byte)value };
                /* Write to stream */
                m_DocumentStream.Write(data, 0, data.Length);
            }
        }
        /// <summary>
        /// Printer page length in dots.
        /// Default is 2030 dots.
        /// </summary>
        public ushort PageLength
        {
            get
            {
                return m_PageLength;
            }
            set
            {
                // Unlike the setters that write commands, this only stores the value. It takes
                // effect solely through the header built in DocumentData.
                m_PageLength = value;
            }
        }
        /// <summary>
        /// Printer Character Remapping.
        /// International, uses the international character set, PCLineDraw,
        /// uses character map with characters which can form lines.
        /// </summary>
        public CharacterSetExPCL CharacterRemap
        {
            get
            {
                return m_CharacterRemap;
            }
            set
            {
                // Only stored. DocumentData sends a remap command just when this differs from
                // International.
                m_CharacterRemap = value;
            }
        }
        /* Printer Specific Settings */
        public byte VerticalTabHeight
        {
            get
            {
                return m_VerticalTabHeight;
            }
            set
            {
                // The body command carries the value as a single byte, as the header in
                // DocumentData does. 150 becomes 0x96.
                m_VerticalTabHeight = value;
                Byte[] data = new Byte[4] { ESC_byte, 0x54, 0x56, value };
                /* Write to stream */
                m_DocumentStream.Write(data, 0, data.Length);
            }
        }
        public byte HorizontalTabWidth
        {
            get
            {
                return m_HorizontalTabWidth;
            }
            set
            {
                // Same raw byte as VerticalTabHeight, written at the current body position, and in
                // the header when the value is not 100.
                m_HorizontalTabWidth = value;
                Byte[] data = new Byte[4] { ESC_byte, 0x54, 0x48, value };
                /* Write to stream */
                m_DocumentStream.Write(data, 0, data.Length);
            }
        }
        /// <summary>
        /// Sets the sensor sensitivity.
        /// </summary>
        public byte SensorSensitivity
        {
            get
            {
                return m_SensorSensitivity;
            }
            set
            {
                // Header output in DocumentData happens only when the value differs from 0xFF.
                m_SensorSensitivity = value;
                Byte[] data = new Byte[4] { ESC_byte, 0x51, 0x51, value };
                /* Write to stream */
                m_DocumentStream.Write(data, 0, data.Length);
            }
        }
        /// <summary>
        /// Sets on the advance with presenter sensor mode.
        /// </summary>
        public byte PaperPresenter
        {
            get
            {
                return m_PaperPresenter;
            }
            set
            {
                // Written with the "+" sign byte and the value as a raw byte, both here and in the
                // header.
                m_PaperPresenter = value;
                Byte[] data = new Byte[5] { ESC_byte, 0x51, 0x44, 0x2b, value };
                /* Write to stream */
                m_DocumentStream.Write(data, 0, data.Length);
            }
        }
        /// <summary>
        /// Document's specified auto power down timer value.
        /// </summary>
        /// <remarks>
        /// The value of the parameter may be either 0 (auto power down is not utilized),
        /// or between 0001 and 64800 (10-second auto power down timer (10 - 64,800
        /// seconds)).
        /// Value 0 (Default) - Auto power down is not utilized
        /// Value 0001 to 64800 - 10-second Auto power-down timer or when the paper present
        ///            sensor is uncovered for 10 seconds (10 - 64,800 seconds)
        /// </remarks>
        public int AutoPowerDownTimer
        {
            get
            {
                return m_AutoPowerDownTimer;
            }
            set
            {
                // Accepts 0 to 64800 inclusive. Range checking, storing and writing all happen in
                // SetAutoPowerDownTimer.
                SetAutoPowerDownTimer(value, 0, 64800);
            }
        }
        /// <summary>
        /// Write text to the document.
        /// </summary>
        ///
        /// <param name="textString">
        /// Text string to be rendered.
        /// </param>
        public void WriteText(String textString)
        {
            // Uses a fresh parameter object, so FontIndex is 0 and the document's DefaultFont is
            // selected.
            this.WriteText(textString, new ParametersExPCL_LP());
        }
        /// <summary>
        /// Write text to the document.
        /// </summary>
        ///
        /// <param name="textString">
        /// Text string to be rendered.
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteText(String textString, ParametersExPCL_LP
parameters)
        {
            // Both null checks run before any bytes are written, so a rejected call leaves the
            // stream untouched.
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Write the text decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.General);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the text string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the text end of decoration parameters to the stream.
            data = this.GetParameterEndString(parameters,
PrintObjectType.General);
            m_DocumentStream.Write(data, 0, data.Length);
            // The line terminator ends the line. WriteTextPartial leaves it out, so text written
            // next continues on the same line.
            m_DocumentStream.Write(Document.EOL_byte, 0,
Document.EOL_byte.Length);
        }
        /// <summary>
        /// Write text to the document.
        /// </summary>
        ///
        /// <param name="textString">
        /// Text string to be rendered.
        /// </param>
        public void WriteTextPartial(String textString)
        {
            this.WriteTextPartial(textString, new ParametersExPCL_LP());
        }
        /// <summary>
        /// Write text to the document.
        /// </summary>
        ///
        /// <param name="textString">
        /// Text string to be rendered.
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteTextPartial(String textString,
ParametersExPCL_LP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Write the text decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.General);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the text string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the text end of decoration parameters to the stream.
            data = this.GetParameterEndString(parameters,
PrintObjectType.General);
            // No EOL is written here; the caller is responsible for ending the line.
            m_DocumentStream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Write barcode to document using a the document's default text
        /// decoration parameters.
        /// </summary>
        ///
        /// <param name="type">
        /// Barcode type for rendering.
        /// </param>
        public void WriteBarCode(ParametersExPCL_LP.BarcodeExPCL_LP type,
String textString,
                                        bool annotate,
                                        byte height)
        {
            this.WriteBarCode(type, textString, annotate, height, new
ParametersExPCL_LP());
        }
        /// <summary>
        /// Write barcode to document.
        /// </summary>
        ///
        /// <param name="type">
        /// Barcode type for ranedering.
        /// </param>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="annotate">
        /// Annotation toggle (human readable aide).
        /// </param>
        /// <param name="height">
        /// Barcodes height.
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteBarCode(ParametersExPCL_LP.BarcodeExPCL_LP type,
String textString,
                                        bool annotate,
                                        byte height,
                                        ParametersExPCL_LP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Selects the command form with the human readable line. The other form, without it,
            // is chosen when annotate is false.
            char printInterpretationLine = '\u005A';

            if (annotate == false)
            {
                printInterpretationLine = '\u007A';
            }

            // Write the barcode decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.Barcode);
            // The barcode path of GetParameterString writes only the font select and power down
            // setting. No end string follows, because no styling was switched on.
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode commands to the stream.
            m_DocumentStream.WriteByte(Document.ESC_byte);
            // Length and height follow as single raw bytes, 0 to 255. For example, a 12 character
            // string gives the byte 0x0C and a height of 200 the byte 0xC8. The length counts
            // characters, not the bytes produced by TextEncoding.
            data = Encoding.ASCII.GetBytes(String.Format("{0}{1:d}",
                                                         printInterpretationLine,
                                                         (int)type));
            m_DocumentStream.Write(data, 0, data.Length);
            m_DocumentStream.WriteByte((byte)textString.Length);
            m_DocumentStream.WriteByte(height);

            // Write the barcode string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode end of decoration parameters to the stream.
            m_DocumentStream.Write(Document.EOL_byte, 0,
Document.EOL_byte.Length);
        }

        /// <summary>
        /// Write barcode to document.
        /// </summary>
        ///
        /// <param name="type">
        /// Barcode type for rendering.
        /// </param>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="annotate">
        /// Annotation toggle (human readable aide).
        /// </param> <param name="thickness">
        /// The width of the narrowest elements in the GS1 data bar symbol.
        /// 0x01 to 0x12
        /// </param>
        /// <param name="xUnderCut">
        /// The amount of pixels to offset the background from the top-left of
        /// the bar to print the bar interpretation line undercraft
        /// 0x00 to 0x03
        /// </param>
        /// <param name="yUnderCut">
        /// The amount of pixels to offset the human readable string from the
        /// base of the bar(The Y undercut cannot be used without using the X undercut).
        /// 0x00 to 0x03
        /// </param>
        /// <param name="rowHeight">
        /// The height of the GS1 bar data.
        /// 0x01 to 0x12
        /// </param>
        public void WriteBarCodeGS1DataBar(ParametersExPCL_LP.GS1DataBar type,
String textString,
                                           bool annotate,
                                           byte thickness,
                                           byte xUnderCut,
                                           byte yUnderCut,
                                           byte rowHeight)
        {
            this.WriteBarCodeGS1DataBar(type, textString, annotate, thickness,
xUnderCut, yUnderCut, rowHeight, new ParametersExPCL_LP());
        }
        /// <summary>
        /// Write barcode to document.
        /// </summary>
        ///
        /// <param name="type">
        /// Barcode type for rendering.
        /// </param>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="annotate">
        /// Annotation toggle (human readable aide).
        /// </param>
        /// <param name="thickness">
        /// The width of the narrowest elements in the GS1 data bar symbol.
        /// 0x01 to 0x12
        /// </param>
        /// <param name="xUnderCut">
        /// The amount of pixels to offset the background from the top-left of
        /// the bar to print the bar interpretation line undercraft
        /// 0x00 to 0x03
        /// </param>
        /// <param name="yUnderCut">
        /// The amount of pixels to offset the human readable string from the
        /// base of the bar(The Y undercut cannot be used without using the X undercut).
        /// 0x00 to 0x03
        /// </param>
        /// <param name="rowHeight">
        /// The height of the GS1 bar data.
        /// 0x01 to 0x12
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteBarCodeGS1DataBar(ParametersExPCL_LP.GS1DataBar type,
String textString,
                                           bool annotate,
                                           byte thickness,
                                           byte xUnderCut,
                                           byte yUnderCut,
                                           byte rowHeight,
                                           ParametersExPCL_LP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // All four range checks run before anything is written, so an out of range argument
            // leaves the stream unchanged.
            if (thickness < 0x01 || thickness > 0x12)
            {
                throw new ArgumentException(String.Format("Parameter 'thickness' must be a character from 0x01 to 0x12. Value given was {0}",
thickness.ToString("X")));
            }

            if (xUnderCut > 0x03)
            {
                throw new ArgumentException(String.Format("Parameter 'xUndercut' must be a character from 0x00 to 0x03, a value given was {0}",
xUnderCut.ToString("X")));
            }

            if (yUnderCut > 0x03)
            {
                throw new ArgumentException(String.Format("Parameter 'yUndercut' must be a character from 0x00 to 0x03,  a value given was {0}",
yUnderCut.ToString("X")));
            }

            if (rowHeight < 0x01 || rowHeight > 0x12)
            {
                throw new ArgumentException(String.Format("Parameter 'rowHeight' must be a character from 0x01 to 0x12, a value given was {0}",
rowHeight.ToString("X")));
            }

            char printInterpretationLine = '\u005A';

            if (annotate == false)
            {
                printInterpretationLine = '\u007A';
            }

            // Write the barcode decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.Barcode);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode commands to the stream.
            m_DocumentStream.WriteByte(Document.ESC_byte);
            // The digit 6 is the fixed symbology selector for this command. The type goes in as a
            // raw character, and the length and thickness as single raw bytes, 0 to 255.
            data = Encoding.ASCII.GetBytes(String.Format("{0}6{1}",
                                    printInterpretationLine,
                                    (char)type));
            m_DocumentStream.Write(data, 0, data.Length);
            m_DocumentStream.WriteByte((byte)textString.Length);
            m_DocumentStream.WriteByte(thickness);

            // After the header, the undercut pair, the row height and a 0x16 byte follow in this
            // fixed order before the data. The printer reads them by position, so the order must
            // not change.
            byte[] undercut = new byte[2];
            undercut[0]= xUnderCut;
            undercut[1]= yUnderCut;
            m_DocumentStream.Write(undercut, 0, undercut.Length);

            m_DocumentStream.WriteByte(rowHeight);

            m_DocumentStream.WriteByte(0x16);

            // Write the barcode string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode end of decoration parameters to the stream.
            m_DocumentStream.Write(Document.EOL_byte, 0,
Document.EOL_byte.Length);
        }

        /// <summary>
        /// Write barcode to document.
        /// </summary>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="annotate">
        /// Annotation toggle (human readable aide).
        /// </param> <param name="model">
        /// Model
        /// </param>
        /// <param name="correctionLevel">
        /// The correction level.  L = 7% recovery possible, M = 15% recovery
        /// possible, Q = 25% recovery possible and H = 30% recovery possible.
        /// 0x4C L
        /// 0x4D M
        /// 0x51 Q
        /// 0x48 H
        /// </param>
        /// <param name="pixelMultiplier">
        /// Size of the individual pixels in the symbol.
        /// 0x00 to 0x04
        /// </param>
        public void WriteBarCodeQRCode(String textString,
                                             bool annotate,
                                             int model,
                                             byte correctionLevel,
                                             int pixelMultiplier)

        {
            this.WriteBarCodeQRCode(textString, annotate, model,
correctionLevel, pixelMultiplier, new ParametersExPCL_LP());
        }

        /// <summary>
        /// Write barcode to document.
        /// </summary>
        ///
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="annotate">
        /// Annotation toggle (human readable aide).
        /// </param> <param name="model">
        /// Model
        /// </param>
        /// <param name="correctionLevel">
        /// The correction level.  L = 7% recovery possible, M = 15% recovery
        /// possible, Q = 25% recovery possible and H = 30% recovery possible.
        /// 0x4C L
        /// 0x4D M
        /// 0x51 Q
        /// 0x48 H
        /// </param>
        /// <param name="pixelMultiplier">
        /// Size of the individual pixels in the symbol.
        /// 0x00 to 0x04
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteBarCodeQRCode(String textString,
                                             bool annotate,
                                             int model,
                                             byte correctionLevel,
                                             int pixelMultiplier,
                                             ParametersExPCL_LP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Only models 1 and 2 are accepted.
            if (model < 1 || model > 2)
            {
                throw new ArgumentException(String.Format("Parameter 'model' must be an integer from 1 to 2, a value of {0} was given.", model));
            }

            // The byte is checked as an ASCII letter, so 0x4C, 0x4D, 0x51 and 0x48 pass and every
            // other value throws.
            switch ((char)correctionLevel)
            {
                case 'L':
                case 'M':
                case 'Q':
                case 'H':
                    break;
                default:

                    throw new ArgumentException(String.Format("Parameter 'correctionLevel' must be a 'L', 'M', 'Q' or 'H' char, value given was {0}",
(char)correctionLevel));
            }

            // 0 to 4 inclusive. The value is later written as one decimal digit, which relies on
            // this limit.
            if (pixelMultiplier < 0 || pixelMultiplier > 4)
            {
                throw new ArgumentException(String.Format("Parameter 'pixelMultiplier' must be an integer from 0 to 4, value given was {0}",
pixelMultiplier));
            }

            char printInterpretationLine = '\u005A';

            if (annotate == false)
            {
                printInterpretationLine = '\u007A';
            }

            // Write the barcode decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.Barcode);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode commands to the stream.
            m_DocumentStream.WriteByte(Document.ESC_byte);
            // The model is written as a decimal digit and the correction level as its letter. "A"
            // follows as a fixed byte of the command.
            data = Encoding.ASCII.GetBytes(String.Format("{0}7{1:d}{2}A",
                                    printInterpretationLine,
                                    model,
                                    (char)correctionLevel));
            m_DocumentStream.Write(data, 0, data.Length);

            // The length is sent as two bytes, high byte first. For example, 300 characters give
            // 0x01, 0x2C. Lengths of 65536 or more wrap. The value counts characters, not encoded
            // bytes.
            Byte[] lowTextLength = new Byte[2];
            lowTextLength[0] = (byte)(textString.Length/256);
            lowTextLength[1] = (byte)(textString.Length%256);
            m_DocumentStream.Write(lowTextLength, 0, lowTextLength.Length);
            // The multiplier goes out as one ASCII digit, 0 to 4, after the length.
            data = Encoding.ASCII.GetBytes(pixelMultiplier.ToString());
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode end of decoration parameters to the stream.
            m_DocumentStream.Write(Document.EOL_byte, 0,
Document.EOL_byte.Length);
        }

        /// <summary>
        /// Write barcode to document.
        /// </summary>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="redundancyLevel">
        /// Level of the redundancy.
        /// 0x00-0x08
        /// </param>
        ///
        public void WriteBarCodePDF417(String textString,
                                             int redundancyLevel)
        {
            this.WriteBarCodePDF417(textString, redundancyLevel, new
ParametersExPCL_LP());
        }

        /// <summary>
        /// Write barcode to document.
        /// </summary>
        /// <param name="textString">
        /// Text string to be encoded into barcode.
        /// </param>
        /// <param name="redundancyLevel">
        /// Level of the redundancy.
        /// 0x00-0x08
        /// </param>
        /// <param name="parameters">
        /// The text decoration parameters.
        /// </param>
        public void WriteBarCodePDF417(String textString,
                                             int redundancyLevel,
                                             ParametersExPCL_LP parameters)
        {
            // Unlike the other barcode writers, this overload does not check parameters for null.
            // A null value fails later, in GetParameterString.
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            // The level is written as a single decimal digit, so it must stay at 0 to 8.
            if (redundancyLevel < 0 || redundancyLevel > 8)
            {
                throw new ArgumentException(String.Format("Parameter 'redundancyLevel' must be an integer from 0 to 8, value given was {0}",
redundancyLevel));
            }

            // Write the barcode decoration parameters to the stream.
            Byte[] data = this.GetParameterString(parameters,
PrintObjectType.Barcode);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode commands to the stream.
            m_DocumentStream.WriteByte(Document.ESC_byte);
            // Fixed command text. The level digit sits between fixed characters, and the trailing
            // character is 0x06.
            data = Encoding.ASCII.GetBytes(String.Format("z91{0:d}002{1}",
                                    redundancyLevel,
                                    (char)6));
            m_DocumentStream.Write(data, 0, data.Length);

            // The length is sent high byte first, as in the QR code. For example, 1000 characters
            // give 0x03, 0xE8.
            Byte[] lowTextLength = new Byte[2];
            lowTextLength[0] = (byte)(textString.Length/256);
            lowTextLength[1] = (byte)(textString.Length%256);
            m_DocumentStream.Write(lowTextLength, 0, lowTextLength.Length);

            // Write the barcode string.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length);

            // Write the barcode end of decoration parameters to the stream.
            m_DocumentStream.Write(Document.EOL_byte, 0,
Document.EOL_byte.Length);
        }

        /// <summary>
        /// Write image to document.
        /// </summary>
        ///
        /// <param name="imagePath">
        /// Path of image file to render.
        /// </param>
        /// <param name="printHeadWidth">
        /// Width of the Print Head in dots
        /// </param>
        ///
        public void WriteImage(String imagePath, int printHeadWidth)
        {
            // The Bitmap constructor throws on a missing or unreadable file, so a failure surfaces
            // as that exception.
            Bitmap imageObject = new Bitmap(imagePath);

            if (imageObject == null)
            {
                throw new Exception("Unable to load image file.");
            }

            try
            {
                this.WriteImage(imageObject, printHeadWidth);
            }
            finally
            {
                imageObject.Dispose();
            }
        }
        /// <summary>
        /// Write image to document.
        /// </summary>
        /// <param name="imageObject">
        /// Image to render.
        /// </param>
        /// <param name="printHeadWidth">
        /// Width of the Print Head in dots
        /// </param>
        ///
        public void WriteImage(Bitmap imageObject, int printHeadWidth)
        {
            // The default threshold of 128 treats pixels whose average channel value is below the
            // midpoint as black.
            WriteImage(imageObject, printHeadWidth, 128);
        }
        /// <summary>
        /// Write image to document.
        /// </summary>
        /// <param name="imageObject">
        /// Image to render.
        /// </param>
        /// <param name="printHeadWidth">
        /// Width of the Print Head in dots
        /// </param>
        /// <param name="darknessThreshold">
        /// Number between 0 - 255, Overall Image Darkness derived from the
        /// Red, Green, Blue value of the image
        /// </param>
        public void WriteImage(Bitmap imageObject, int printHeadWidth, int
darknessThreshold)
        {
            if (imageObject == null)
            {
                throw new ArgumentException("Parameter 'imageObject' was null.");
            }
            if (printHeadWidth < 1)
            {
                throw new ArgumentException("Parameter 'printHeadWidth' must be greater than 0.");
            }
            if (darknessThreshold < 0 || darknessThreshold > 255)
            {
                throw new ArgumentException("Parameter 'darknessThreshold' was invalid.  Value must be between 0 - 255.");
            }
            // Scan input bitmap.
            Bitmap converted = DrawableCopy(imageObject);
            imageObject = converted ?? imageObject;
            System.Drawing.Graphics graph =
System.Drawing.Graphics.FromImage(imageObject);

            // The image is drawn onto itself before LockBits. LockBits then copies the pixels out
            // in 32 bits per pixel form, whatever the source format.
            graph.DrawImage(imageObject, 0, 0);

            System.Drawing.Imaging.BitmapData bmapData =
imageObject.LockBits(new System.Drawing.Rectangle(0, 0,
imageObject.Width, imageObject.Height),
                                    System.Drawing.Imaging.ImageLockMode.ReadWrite,
System.Drawing.Imaging.PixelFormat.Format32bppRgb);

            // Produce matching printer images.
            byte numBlankLines = 0;
            int imageHeight = imageObject.Height;
            int imageWidth = imageObject.Width;
            // Bytes per print head row, rounded up. For example, 384 dots gives 48 bytes, and 203
            // dots gives (203 + 7) / 8 = 26.
            int rowDataLength = (printHeadWidth + 7) / 8;

            byte[] lineOfData = new byte[rowDataLength];
            // Stride can exceed width * 4 and can be padded, so offsets are computed from Stride
            // rather than from Width.
            byte[] imgData = new Byte[bmapData.Stride * imageHeight];

            // Pixels are copied out before UnlockBits. After this only imgData is read, so the
            // bitmap can be unlocked right away.
            Marshal.Copy(bmapData.Scan0, imgData, 0, imgData.Length);

            imageObject.UnlockBits(bmapData);
            graph.Dispose();
            if (converted != null)
                converted.Dispose();
            for (int j = 0; j < imageHeight; ++j)  // image height
            {
                bool rowIsBlank = true;

                // Create row of data for the print head.
                for (int i = 0; i < imageWidth; i += 8)  // image width
                {
                    // Each pixel takes 4 bytes in the locked buffer. For example, row 2 with a
                    // stride of 400 at pixel 16 gives 800 + 64 = 864.
                    int position = (j * bmapData.Stride) + (i * 4);
                    byte rowData = 0;

                    // Image columns at or beyond the head width are dropped rather than wrapped
                    // onto the next line.
                    if (i >= printHeadWidth)
                    {
                        break;
                    }

                    // n walks the 8 pixels as byte offsets 0, 4, ..., 28. n / 4 is the pixel index
                    // within the group.
                    for (int n = 0; n < 32; n += 4)  // Eight pixels of four bytes each.
                    {
                        bool isBlack = false;

                        // Pixels past the image's right edge count as white, so the last byte of a
                        // narrow image is padded with zero bits.
                        if (i + n / 4 < imageWidth)
                        {
                            // Comparing the channel sum with threshold * 3 is the same as
                            // comparing their average with the threshold, without a division. With
                            // 128, a pixel is black when R+G+B < 384. The order of the three
                            // channels does not affect the sum.
                            isBlack = imgData[position + n] +
imgData[position + n + 1] + imgData[position + n + 2] < darknessThreshold *
3;
                        }

                        // The leftmost pixel of the group sets the high bit. Pixel 2 (n = 8) sets
                        // 128 >> 2 = 0x20.
                        rowData |= isBlack ? (byte)(128 >> (n / 4)) :
(byte)0;
                    }

                    // Save to check for blank line later.  If blank counter
                    // is increased instead.
                    rowIsBlank &= rowData == 0;
                    // i >> 3 is i / 8, the byte index of this group within the head row.
                    lineOfData[i >> 3] = rowData;
                }

                if (!rowIsBlank)
                {
                    // Write blank lines, then buffer.
                    Byte[] blankLines;
                    // Pending blank rows must be flushed before this row, or the row would print
                    // too high.
                    if (numBlankLines > 0)
                    {
                        blankLines = new Byte[3] { ESC_byte, 0x4A,
numBlankLines };
                        m_DocumentStream.Write(blankLines, 0,
blankLines.Length);
                        numBlankLines = 0;
                    }

                    // Every row is sent at the full head width, rowDataLength bytes, whatever the
                    // image width.
                    Byte[] compressedLine =
this.CompressGraphicLine(lineOfData,(byte)rowDataLength);
                    m_DocumentStream.Write(compressedLine, 0,
compressedLine.Length);
                }
                else
                {
                    // Blank line, increment counter.
                    numBlankLines++;
                    // The count is one byte, so it is flushed at 255 and restarts before it could
                    // wrap to 0.
                    if (numBlankLines == 255)
                    {
                        Byte[] blankLines = new Byte[3] { ESC_byte, 0x4A,
numBlankLines };
                        m_DocumentStream.Write(blankLines, 0,
blankLines.Length);
                        numBlankLines = 0;
                    }
                }
            }

            // Write remaining blank lines.
            if (numBlankLines > 0)
            {
                Byte[] blankLines = new Byte[3] { ESC_byte, 0x4A,
numBlankLines };
                m_DocumentStream.Write(blankLines, 0, blankLines.Length);
                numBlankLines = 0;
            }
        }

        /// <summary>
        /// Compresses a graphic line of data into unsigned byte array
        /// (CompressedGraphicLine) format.
        /// </summary>
        ///
        /// <param name="dataline">
        /// Image must be fully opaque.
        /// </param>
        private Byte[] CompressGraphicLine(Byte[] dataline, byte dataLength)
        {
            MemoryStream compressedStream = new MemoryStream();
            byte counter = 0;
            byte previousByte = 0;
            byte command = 0;

            /* Setup for printing a line of data */
            compressedStream.WriteByte(ESC_byte);
            compressedStream.WriteByte(0x76);
            compressedStream.WriteByte(0x01);
            compressedStream.WriteByte(dataLength);

            // counter holds the length of the current run of previousByte, from 1 to 255. 0 means
            // no run has started.
            for (int i = 0; i < dataline.Length; ++i)
            {
                if (counter == 0)
                {
                    // First buffer is not yet loaded.
                    previousByte = dataline[i];
                    counter++;

                    continue;
                }

                // Filled an entire RLE run.
                // Check to see if the image data is still
                // the same.
                if ((counter < 255) && (previousByte ==
dataline[i]))
                {
                    // Byte is the same, keep going with
                    // the run.
                    counter++;
                    continue;
                }
                else
                {
                    // Byte is different, buffer contains one
                    // full RLE command + a new byte to fill in.
                    if (counter == 1)
                    {
                        command = (byte)(counter - 1);
                    }
                    else
                    {
                        // For counts from 2 to 255: a count of 2 gives 255, and a count of 255
                        // gives 2. The command byte therefore never collides with 0, which is used
                        // for a single byte.
                        command = (byte)(257 - counter);
                    }

                    // Write command sequence to RLE stream.
                    compressedStream.WriteByte(command);
                    compressedStream.WriteByte(previousByte);

                    /* Start again with a new run of data */
                    counter = 0;
                    previousByte = dataline[i];
                    counter++;
                    continue;
                }
            }

            // Write command sequence to RLE stream for however much data
            // was collected in the internal buffer.
            if (counter > 0)
            {
                // Here a count of 1 gives (byte)256 = 0, which is the same code the loop uses for
                // a single byte. The formula therefore covers every final run.
                command = (byte)(257 - counter);
                compressedStream.WriteByte(command);
                compressedStream.WriteByte(previousByte);
                counter = 0;
            }

            // If there is not at least dataline.Length + 1 bytes of savings,
            // generate an uncompressed line instead.
            if (compressedStream.Length > dataline.Length + 1)
            {
                // Start a new stream.
                compressedStream.Close();
                compressedStream = new MemoryStream();

                // These bytes follow the raw row command in place of the length byte used by the
                // compressed form.
                byte[] uncompressedLine = new byte[]{0x01, 0x00};

                /* Add the header to the uncompressed line */
                compressedStream.WriteByte(ESC_byte);
                compressedStream.WriteByte(0x56);
                compressedStream.Write(uncompressedLine, 0,
uncompressedLine.Length);
                compressedStream.Write(dataline, 0, dataline.Length);
            }

            /* Return the RLE stream */
            return compressedStream.ToArray();
        }
        /// <summary>
        /// Moves the form to the next printable item.
        /// </summary>
        /// In the Continuous mode of printing, moves the line
        /// up to the actual printing position (the first printable line)
        /// immediately following the top-of-form position.
        public void AdvanceToNextPage()
        {
            // A form feed byte.
            Byte command = 0x0C;

            m_DocumentStream.WriteByte(command);
        }

        /// <summary>
        /// Writes the queue mark advance command with the extra row count as a raw byte, from 0 to
        /// 255.
        /// </summary>
        public void AdvanceToQueueMark(byte additionalRows)
        {
            byte[] command = new byte[] { ESC_byte, 0x51, 0x46,
additionalRows };

            m_DocumentStream.Write(command, 0, command.Length);
        }

        /// <summary>
        /// Gets the byte sequence for the given ParametersIPCL parameters.
        /// </summary>
        ///
        /// <param name="parameters">
        /// ParametersIPCL parameters to get byte sequence of.
        /// </param>
        ///
        /// <param name="printObjectType">
        /// Print object type.
        /// </param>
        ///
        /// <returns>
        /// A byte array containing the byte sequence of the
        /// ParametersIPCL parameters.
        /// </returns>
        private Byte[]
GetParameterString(ParametersExPCL_LP parameters, PrintObjectType
printObjectType)
        {
            Byte[] data;
            MemoryStream documentData = new MemoryStream();

            // General text gets the full set of style commands. Barcodes only get the font select,
            // since their own commands carry the rest.
            if (printObjectType == PrintObjectType.General)
            {
                // A FontIndex of 0 means "use the document's DefaultFont". Any other value selects
                // that font. The number is sent as decimal text ended by a carriage return.
                if (parameters.FontIndex == 0)
                {
                    documentData.WriteByte((byte)Document.ESC);
                    documentData.WriteByte(0x4B);
                    data =
Encoding.ASCII.GetBytes(DefaultFont.ToString());
                    documentData.Write(data, 0, data.Length);
                    documentData.WriteByte(0x0D);
                }
                else
                {
                    documentData.WriteByte((byte)Document.ESC);
                    documentData.WriteByte(0x4B);
                    data =
Encoding.ASCII.GetBytes(parameters.FontIndex.ToString());
                    documentData.Write(data, 0, data.Length);
                    documentData.WriteByte(0x0D);
                }
                if (parameters.IsInverse == true)
                {
                    data = new Byte[3] { ESC_byte, 0x55, 0x52 };
                    documentData.Write(data, 0, data.Length);
                }

                if (parameters.HorizontalMultiplier == 2 ||
parameters.VerticalMultiplier == 2)
                {
                    data = new Byte[2] { 0x0F, 0x1D };

                    data[0] = parameters.HorizontalMultiplier == 2 ? (byte)0x0E :
(byte)0x0F;
                    data[1] = parameters.VerticalMultiplier == 2 ? (byte)0x1C :
(byte)0x1D;

                    documentData.Write(data, 0, data.Length);
                }

                if (parameters.IsUnderline == true)
                {
                    data = new Byte[3] { ESC_byte, 0x55, 0x55 };
                    documentData.Write(data, 0, data.Length);
                }

                if (parameters.IsBold == true)
                {
                    data = new Byte[3] { ESC_byte, 0x55, 0x31 };
                    documentData.Write(data, 0, data.Length);
                }

                if (parameters.IsUnderline == true)
                {
                    data = new Byte[3] { ESC_byte, 0x50, 0x2D };
                    documentData.Write(data, 0, data.Length);
                }

                //Mirrored text, right to left direction
                if (parameters.IsRightToLeftTextDirection == true)
                {
                    data = new Byte[3] { ESC_byte, 0x46, 0x52 };
                    documentData.Write(data, 0, data.Length);
                }

                //PCLineDraw
                if (parameters.IsPCLineDrawCharSet == true)
                {
                    data = new Byte[3] { ESC_byte, 0x46, 0x32 };
                    documentData.Write(data, 0, data.Length);
                }
            }
            if (printObjectType == PrintObjectType.Barcode)
            {
                if (parameters.FontIndex == 0)
                {
                    documentData.WriteByte((byte)Document.ESC);
                    documentData.WriteByte(0x4B);
                    data =
Encoding.ASCII.GetBytes(DefaultFont.ToString());
                    documentData.Write(data, 0, data.Length);
                    documentData.WriteByte(0x0D);
                }
                else
                {
                    documentData.WriteByte((byte)Document.ESC);
                    documentData.WriteByte(0x4B);
                    data =
Encoding.ASCII.GetBytes(parameters.FontIndex.ToString());
                    documentData.Write(data, 0, data.Length);
                    documentData.WriteByte(0x0D);
                }
            }
            // The timer is written with two digit zero padding followed by "0\r". For example, 5
            // gives ESC "M050\r" and 42 gives ESC "M420\r". Values of 100 or more write nothing
            // here.
            if (parameters.AutoPowerDownTimer < 100)
            {
                data = Encoding.ASCII.GetBytes(
                            String.Format("{0}{1}{2:d2}{3}",
                            ESC,"M",parameters.AutoPowerDownTimer,"0\r"));

                documentData.Write(data, 0, data.Length);
            }

            return documentData.ToArray();
        }
        /// <summary>
        /// Gets the byte sequence for the given ParametersIPCL parameters.
        /// </summary>
        ///
        /// <param name="parameters">
        /// Parameters beign set in document.
        /// </param>
        ///
        /// <param name="type">
        /// Print object type.
        /// </param>
        ///
        /// <returns>
        /// A byte array containing the byte sequence of the
        /// ParametersIPCL parameters.
        /// </returns>
        private Byte[]
GetParameterEndString(ParametersExPCL_LP parameters, PrintObjectType type)
        {
            Byte[] data;
            MemoryStream documentData = new MemoryStream();

            if (parameters.IsInverse == true)
            {
                data = new Byte[3] { ESC_byte, 0x55, 0x6E };
                documentData.Write(data, 0, data.Length);
            }

            if (parameters.HorizontalMultiplier == 2 ||
parameters.VerticalMultiplier == 2)
            {
                data = new Byte[2] { 0x0F, 0x1D };
                documentData.Write(data, 0, data.Length);
            }

            if (parameters.IsUnderline == true)
            {
                data = new Byte[3] { ESC_byte, 0x55, 0x75 };
                documentData.Write(data, 0, data.Length);
            }

            if (parameters.IsBold == true)
            {
                data = new Byte[3] { ESC_byte, 0x55, 0x30 };
                documentData.Write(data, 0, data.Length);
            }

            if (parameters.IsUnderline == true)
            {
                data = new Byte[3] { ESC_byte, 0x50, 0x2b };
                documentData.Write(data, 0, data.Length);
            }
            //Mirrored text, right to left direction
            if (parameters.IsRightToLeftTextDirection == true)
            {
                data = new Byte[3] { ESC_byte, 0x46, 0x4C };
                documentData.Write(data, 0, data.Length);
            }
            //PCLineDraw
            if (parameters.IsPCLineDrawCharSet == true)
            {
                data = new Byte[3] { ESC_byte, 0x46, 0x31 };
                documentData.Write(data, 0, data.Length);
            }
            return documentData.ToArray();
        }
        /// <summary>
        /// Gets the byte sequence for the given ParametersIPCL parameters.
        /// </summary>
        ///
        /// <returns>
        /// A byte array containing the byte sequence of the
        /// ParametersIPCL parameters.
        /// </returns>
        protected override byte[] DocumentData()
        {
            Byte[] data;
            MemoryStream documentData = new MemoryStream();

            // RESET printer to INIT state
            data = new Byte[3] { ESC_byte, 0x45, 0x4e };
            documentData.Write(data, 0, data.Length);

            // The font is selected before the page length command. A page length of 0 skips both,
            // so the printer keeps its own page length and font.
            if (PageLength != 0)
            {
                documentData.WriteByte((byte)Document.ESC);
                documentData.WriteByte(0x4B);
                data =
Encoding.ASCII.GetBytes(DefaultFont.ToString());
                documentData.Write(data, 0, data.Length);
                documentData.WriteByte(0x0D);

                data = new Byte[3] { ESC_byte, 0x54, 0x46 };
                documentData.Write(data, 0, data.Length);

                // The page length is sent low byte first, unlike the barcode lengths. 2030 gives
                // 238, 7.
                Byte[] pageLength = new Byte[2];
                pageLength[0] = (byte)(PageLength % 256);
                pageLength[1] = (byte)(PageLength / 256);

                documentData.Write(pageLength, 0, pageLength.Length);
            }

            // Written as one raw byte, so values above 255 wrap.
            if (LineSpacing != 0)
            {
                data = new Byte[3] { ESC_byte, 0x61,
(byte)LineSpacing };
                documentData.Write(data, 0, data.Length);
            }

            // The enum value is the character set's digit, as the text's line-draw switch sends
            // it: International = '1' and PCLineDraw = '2'.
            if (CharacterRemap != CharacterSetExPCL.International)
            {
                data = new Byte[3] { ESC_byte, 0x46,
(byte)(0x30 + (int)CharacterRemap) };
                documentData.Write(data, 0, data.Length);
            }
            // Unlike the tab and sensor values, contrast is written as decimal text.
            if (PrintContrastLevel != 2)
            {
                documentData.WriteByte((byte)Document.ESC);
                documentData.WriteByte(0x50);
                data =
Encoding.ASCII.GetBytes(PrintContrastLevel.ToString());
                documentData.Write(data, 0, data.Length);
            }
            if (VerticalTabHeight != 203)
            {
                data = new Byte[4] { ESC_byte, 0x54, 0x56,
(Byte)VerticalTabHeight };
                documentData.Write(data, 0, data.Length);
            }
            if (HorizontalTabWidth != 100)
            {
                data = new Byte[4] { ESC_byte, 0x54, 0x48,
(Byte)HorizontalTabWidth };
                documentData.Write(data, 0, data.Length);
            }
            if (SensorSensitivity != 0xFF)
            {
                data = new Byte[4] { ESC_byte, 0x51, 0x51,
(Byte)SensorSensitivity };
                documentData.Write(data, 0, data.Length);
            }
            if (PaperPresenter != 0x00)
            {
                data = new Byte[5] { ESC_byte, 0x51, 0x44, 0x2b,
(Byte)PaperPresenter };
                documentData.Write(data, 0, data.Length);
            }

            // Uses the same two digit "M..0\r" form as SetAutoPowerDownTimer. The default of 0
            // gives ESC "M000\r".
            if (AutoPowerDownTimer < 100)
            {
                data = Encoding.ASCII.GetBytes(
                            String.Format("{0}{1}{2:d2}{3}",
                            ESC,"M",AutoPowerDownTimer,"0\r"));
                documentData.Write(data, 0, data.Length);
            }

            // Copy the rest of the document's data into the original stream.
            data = m_DocumentStream.ToArray();
            documentData.Write(data, 0, data.Length);

            return documentData.ToArray();
        }
        /// <summary>
        /// Sets the document's print contrast level based on the
        /// specified value and a range.
        /// </summary>
        /// <param name="value">
        /// The value to set the level to.
        /// </param>
        /// <param name="lowerBound">
        /// The level's lowerbound.
        /// </param>
        /// <param name="upperBound">
        /// The level's upperbound.
        /// </param>
        private void SetPrintContrastLevel(int value, int lowerBound, int
upperBound)
        {
            // The bounds are inclusive. Nothing is stored or written when the value is out of
            // range.
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(String.Format("Parameter 'value' must be " +
                                                          "in the range of {0} to {1}, " +
                                                          "a value of {2} was given.",
                                                          lowerBound,
                                                          upperBound,
                                                          value));
            }
            m_PrintContrastLevel = value;

            // The value is written as plain decimal text, with no terminator.
            Byte[] data = Encoding.ASCII.GetBytes(
                            String.Format("{0}{1}{2}",
                            ESC,"P",value));

            m_DocumentStream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// Sets the document's auto power down timer level based on the
        /// specified value and a range.
        /// </summary>
        ///
        /// <param name="value">
        /// The value to set the level to.
        /// </param>
        ///
        /// <param name="lowerBound">
        /// The level's lowerbound.
        /// </param>
        ///
        /// <param name="upperBound">
        /// The level's upperbound.
        /// </param>
        private void SetAutoPowerDownTimer(int value, int lowerBound, int
upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(String.Format("Parameter 'value' must be " +
                                                          "in the range of {0} to {1}, " +
                                                          "a value of {2} was given.",
                                                          lowerBound,
                                                          upperBound,
                                                          value));
            }
            // The value is stored before it is written, so the getter and the header in
            // DocumentData reflect it even though the command is also in the body.
            m_AutoPowerDownTimer = value;

            Byte[] data = Encoding.ASCII.GetBytes(
                            String.Format("{0}{1}{2:d2}{3}",
                            ESC,"M",value,"0\r"));
            m_DocumentStream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// The enumeration for the character remap char parameter.
        /// </summary>
        public enum CharacterSetExPCL
        {
            /// <summary>
            /// Starts at 1 because DocumentData sends the value as the character set's digit.
            /// </summary>
            International = 1,
            PCLineDraw,
        }
    }
}
