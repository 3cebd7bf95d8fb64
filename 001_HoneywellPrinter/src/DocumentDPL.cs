/*
 * Builds a DPL print job as bytes in memory, then hands it over through DocumentData. Each text,
 * barcode, image or graphics call checks its arguments and formats a payload. The payload is
 * appended to the inherited m_DocumentStream as one field record: a header from
 * GetParameterString, a four-digit row and a four-digit column, the payload, then EOL. WriteImage
 * also puts each picture into a separate download stream under a generated name, and the field
 * refers to that name. DocumentData joins the download stream, the label start, the label-wide
 * settings, the field records, quantity and end, then one command per downloaded image name. Clear
 * empties the fields and the pending downloads.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using System.Threading;

namespace Honeywell.Printer
{
    /// <summary>
    /// DocumentDPL provides the ability to create a series of DPL (Mirovan) print commands that can be sent to a Mirovan Printer.
    /// </summary>
    public class DocumentDPL : Document
    {
        /// <summary>
        /// Dot width multiplier, default 1. DocumentData writes it with the height multiplier as
        /// one "D" line, so width 2 and height 3 give "D23". The setters keep it to 1–2 (height
        /// 1–3), so each stays a single digit.
        /// </summary>
        private int m_DotWidthMultiplier = 1;
        private int m_DotHeightMultiplier = 1;
        /// <summary>
        /// Heat value, default 10. DocumentData writes an "H" line only when the value is not 10,
        /// padded to two digits: 5 becomes "H05". Keeping the default adds no heat command.
        /// </summary>
        private int m_HeatSettings = 10;
        /// <summary>
        /// Label copies, default 1. A "Q" line with four digits is written only when the value is
        /// above 1: 25 becomes "Q0025". The setter allows 1–9999, which always fits four digits.
        /// </summary>
        private int m_PrintQuantity = 1;
         
        /// <summary>
        /// Row offset, with no setter check. DocumentData writes "R" plus four padded digits only
        /// when the value is above zero, so zero or a negative offset writes no command.
        /// </summary>
        private int m_RowOffset;
        /// <summary>
        /// Column offset, handled like the row offset: DocumentData writes "C" plus four digits
        /// only when the value is positive.
        /// </summary>
        private int m_ColumnOffset;
        /// <summary>
        /// When set, GetParameterString adds a bold/italic/underline "F" line before each field.
        /// DocumentData also puts "FA+" before all fields and a reset line after them.
        /// </summary>
        private bool m_EnableAdvanceFormatAtrribute;

        /// <summary>
        /// Written by DocumentData as "A" plus the enum's integer value. The XOR_Mode default gives
        /// "A1", and Inverse_Mode gives "A5" because the enum skips 4.
        /// </summary>
        private Label_Format m_LabelFormat = Label_Format.XOR_Mode;
        /// <summary>
        /// Scratch stream for the monochrome BMP that ConvertTo1BPP builds. Each conversion
        /// replaces it, so it only holds the most recent converted bitmap.
        /// </summary>
        private MemoryStream m_ImageStream = new MemoryStream();
        /// <summary>
        /// Holds the image download commands and image bytes from WriteImage, kept apart from the
        /// field records. DocumentData emits it ahead of the label start so the images exist before
        /// the fields refer to them.
        /// </summary>
        private MemoryStream m_DownloadImageStream = new MemoryStream();
        /// <summary>
        /// Names of downloaded images, each with a ".DIM" suffix. DocumentData emits one command
        /// per entry after the label end and then empties the list.
        /// </summary>
        private List<string> m_ImageNameList = new List<string>();
        /// <summary>
        /// Name given to the most recent downloaded image. WriteImage compares a new timestamp name
        /// against it so two images made within the same hundredth of a second do not share a name.
        /// </summary>
        private string m_LastImageName;

        /// <summary>
        /// Chooses the type letter in GetInputImageDataCommand. WriteImage(string, ...) reads the
        /// PCX types and DOImage_7Bit as raw file bytes and decodes every other type with Bitmap.
        /// Other adds no type letter.
        /// </summary>
        public enum ImageType : int
        {
            DOImage_7Bit = 0,
            BMPFlipped_8Bit = 1,
            BMP_8Bit = 2,
            IMG_8Bit = 3,
            IMGFlipped_8Bit = 4,
            PCXFlipped_8Bit = 5,
            PCX_8Bit = 6,
            Other = 7,
        }

        /// <summary>
        /// The numeric values are written to the printer as they stand in the "A" label-format
        /// line.
        /// </summary>
        public enum Label_Format : int
        {
            XOR_Mode = 1,
            Transparent_Mode = 2,
            Opaque_Mode = 3,
            Inverse_Mode = 5,
        }

        public bool EnableAdvanceFormatAttribute
        {
            get { return m_EnableAdvanceFormatAtrribute; }
            set { m_EnableAdvanceFormatAtrribute = value; }
        }

        public Label_Format LabelFormat 
        {
            get { return m_LabelFormat; }
            set { m_LabelFormat = value; }
        }

        public int ColumnOffset
        {
            get { return m_ColumnOffset; }
            set { m_ColumnOffset = value; }
        }

        public int RowOffset
        {
            get { return m_RowOffset; }
            set { m_RowOffset = value; }
        }

        /// <summary>
        /// Checked setter: a value outside 1–2 throws ArgumentException and the old value stays.
        /// The height multiplier below uses the same pattern with 1–3.
        /// </summary>
        public int DotWidthMultiplier
        {
            get { return m_DotWidthMultiplier; }
            set 
            { 
                if (value < 1 || value > 2)
                {
                    throw new ArgumentException(string.Format("Parameter 'dot-width-multiplier' must be from 1 to 2, a value of {0} was given.", value));
                }
                m_DotWidthMultiplier = value;
            }
        }

        public int DotHeightMultiplier
        {
            get { return m_DotHeightMultiplier; }
            set
            {
                if (value < 1 || value > 3)
                {
                    throw new ArgumentException(string.Format("Parameter 'dot-height-multiplier' must be from 1 to 3, a value of {0} was given.", value));
                }
                m_DotHeightMultiplier = value; 
            }
        }

        /// <summary>
        /// Allowed range 0–30, so DocumentData's two-digit padding always fits. A value of 10 is
        /// accepted but produces no "H" line.
        /// </summary>
        public int HeatSettings
        {
            get { return m_HeatSettings; }
            set
            {
                if (value < 0 || value > 30)
                {
                    throw new ArgumentException(string.Format("Parameter 'heat settings' must be from 0 to 30, a value of {0} was given.", value));
                }
                m_HeatSettings = value;
            }
        }

        public int PrintQuantity
        {
            get { return m_PrintQuantity; }
            set
            {
                if (value < 1 || value > 9999)
                {
                    throw new ArgumentException(string.Format("Parameter 'quantity' must be from 1 to 9999, a value of {0} was given.", value));
                }
                m_PrintQuantity = value; 
            }
        }

        /// <summary>
        /// Clears the base document, then empties the download stream in place. Seek plus
        /// SetLength(0) keeps the same stream object. DocumentData only emits downloads when Length
        /// is above zero, so after Clear no download or per-image commands appear. m_LastImageName
        /// is not reset, so the next image still avoids the previous name.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // The position goes back to the start before the length is cut to zero, so later
            // writes begin at offset 0 and not past the old end.
            m_DownloadImageStream.Seek(0, System.IO.SeekOrigin.Begin);
            m_DownloadImageStream.SetLength(0);
            m_ImageNameList.Clear();
        }

        /// <summary>
        /// Convenience overload that uses a fresh ParametersDPL with its default settings.
        /// </summary>
        public void WriteTextInternalBitmapped(string textString, int fontID, int row, int col)
        {
            ParametersDPL parameters = new ParametersDPL();
            WriteTextInternalBitmapped(textString, fontID, row, col, parameters);
        }

        /// <summary>
        /// The caller's parameters object is changed: Font becomes "000" and TypeID becomes the
        /// font number. Both stay set if the same object is reused for another field.
        /// </summary>
        public void WriteTextInternalBitmapped(string textString, int fontID, int row, int col, ParametersDPL parameters)
        {
            // 000 is pre-loaded for Internal Bitmapped
            parameters.Font = "000";
            if (fontID < 0 || fontID > 8)
            {
                throw new ArgumentException(string.Format("Parameter 'font-id' must be between 0 - 8. Value given was {0}", fontID));
            }
            // TypeID holds the single digit 0–8 that GetParameterString writes as the field type,
            // so font 3 yields type "3" with the three-character font field "000".
            parameters.TypeID = fontID.ToString();

            WriteText(textString, row, col, parameters.TypeID, parameters);
        }

        /// <summary>
        /// Convenience overload that uses default ParametersDPL settings for a smooth internal
        /// font.
        /// </summary>
        public void WriteTextInternalSmooth(string textString, int fontSize, int row, int col)
        {
            ParametersDPL parameters = new ParametersDPL();
            WriteTextInternalSmooth(textString, fontSize, row, col, parameters);
        }

        /// <summary>
        /// Only the listed point sizes are accepted. The font field becomes "A" plus a two-digit
        /// size, and the type is "9". Size 4 gives "A04" and 72 gives "A72". Being three characters
        /// long, it takes the three-character branch in GetParameterString.
        /// </summary>
        public void WriteTextInternalSmooth(string textString, int fontSize, int row, int col, ParametersDPL parameters)
        {
            if (fontSize != 4 && fontSize != 5 && fontSize != 6 && fontSize != 8 && fontSize != 10 && fontSize != 12 && fontSize != 14 &&
                    fontSize != 18 && fontSize != 24 && fontSize != 30 && fontSize != 36 && fontSize != 48 && fontSize != 72)
            {
                throw new ArgumentException(string.Format("Parameter 'fontSize' must be 4 - 6, 8, 10, 12, 14, 18, 24, 30, 36, 48, or 72. Value given was {0}", fontSize));
            }

            parameters.Font = string.Format("A{0:00}", fontSize);
            WriteText(textString, row, col, "9", parameters);  
        }

        /// <summary>
        /// Convenience overload that uses default ParametersDPL settings for a downloaded bitmapped
        /// font.
        /// </summary>
        public void WriteTextDownloadedBitmapped(string textString, int fontID, int row, int col)
        {
            ParametersDPL parameters = new ParametersDPL();
            WriteTextDownloadedBitmapped(textString, fontID, row, col, parameters);
        }

        /// <summary>
        /// The font number 100–999 is written as exactly three digits ("{0:000}"), so 250 becomes
        /// font "250" with type "9". Like the other three-character fonts it is copied into the
        /// header as it is.
        /// </summary>
        public void WriteTextDownloadedBitmapped(string textString, int fontID, int row, int col, ParametersDPL parameters)
        {
            if (fontID < 100 || fontID > 999)
            {
                throw new ArgumentException(string.Format("Parameter 'font-id' must be between 100 - 999. Value given was {0}", fontID));
            }

            parameters.Font = string.Format("{0:000}", fontID);
            WriteText(textString, row, col, "9", parameters);  
        }

        /// <summary>
        /// Sets point units, single-byte text and an 8-by-8 size before delegating, so the simple
        /// overload always produces a "P008P008" size prefix.
        /// </summary>
        public void WriteTextScalable(string textString, string fontID, int row, int col)
        {
            ParametersDPL parameters = new ParametersDPL();

            //set default to point mode
            parameters.IsDotMode = false;
            //set default to ASCII (SBCS)mode
            parameters.IsUnicode = false;
            //Set default to height 8, width 8
            parameters.FontHeight = 8;
            parameters.FontWidth = 8;

            WriteTextScalable(textString, fontID, row, col, parameters);
        }

        /// <summary>
        /// Scalable fonts use a two-character font ID, so GetParameterString adds the "S" or "u"
        /// prefix. The payload here is the size prefix joined to the text, not the plain text, and
        /// the header type is "9".
        /// </summary>
        public void WriteTextScalable(string textString, string fontID, int row, int col, ParametersDPL parameters)
        {   
            // Verify length-2 string of ScalableFontID
            if (fontID.Length != 2)
            {
                // Any length other than two is rejected before indexing, so fontID[0] and
                // fontID[1] below always exist. A null fontID is not checked and fails on the
                // Length call.
                throw new ArgumentException(string.Format("Parameter 'font-id' must be 2 characters long. Value given was {0}", fontID));
            }
            // Each character is compared against the code ranges 48–57 (digits) and 97–122
            // (lowercase letters). An uppercase letter or punctuation fails one of the checks
            // below with ArgumentException.
            char char1 = fontID[0];
            char char2 = fontID[1];

            //Verify the value of the ScalableFontID
            if (((char1 < 48) || (char1 > 57)) & ((char1 < 97) || (char1 > 122)))
            {
                throw new ArgumentException(string.Format("Parameter 'font-id' must between 00 - zz. Value given was {0}", fontID));
            }
            if (((char2 < 48) || (char2 > 57)) & ((char2 < 97) || (char2 > 122)))
            {
                throw new ArgumentException(string.Format("Parameter 'font-id' must between 00 - zz. Value given was {0}", fontID));
            }

            parameters.Font = fontID;

            // process Text String, in order to support Unicode text to Hex String Value
            string strText = "";

            // With IsUnicode set, the text is sent as hexadecimal of its UTF-16 big-endian bytes
            // rather than as characters. GetParameterString then writes "yU" and a "u" font prefix
            // to match.
            if (parameters.IsUnicode)
            {
                // Extract each char's ASCII (2-byte) in hex format and concatenates it into a string
                byte[] textBytes = Encoding.BigEndianUnicode.GetBytes(textString);
                // BitConverter.ToString gives dash-separated hex pairs, and removing the dashes
                // leaves four hex digits per UTF-16 unit. For example "A" becomes bytes 00 41 and
                // then "0041".
                strText = BitConverter.ToString(textBytes).Replace("-", string.Empty);             
            }
            else
            {
                strText = textString;
            }

            // Verify the Scalable Font height and width values
            if (parameters.FontHeight == 0)
            {
                // Zero height or width is replaced with 8, so the caller's parameters leave here
                // with both values nonzero.
                parameters.FontHeight = 8;
            }
            if (parameters.FontWidth == 0)
            {
                parameters.FontWidth = 8;
            }

            // After the zero replacement above, both values are nonzero, so this branch is always
            // taken.
            if (parameters.FontHeight != 0 && parameters.FontWidth != 0)
            {
                // Point mode: each value must be 4–999 and is written as "P" plus three digits.
                // Height 12 and width 10 give "P012P010" followed by the text.
                if (parameters.IsDotMode == false)
                {
                    // When using default:  Point mode
                    if (parameters.FontHeight < 4 || parameters.FontHeight > 999)
                    {
                        throw new ArgumentException(string.Format("Parameter 'fontHeight' must be between 4 - 999 for points unit. Value given was {0}", parameters.FontHeight));
                    }
                    if (parameters.FontWidth < 4 || parameters.FontWidth > 999)
                    {
                        throw new ArgumentException(string.Format("Parameter 'fontWidth' must be between 4 - 999 for points unit. Value given was {0}", parameters.FontWidth));
                    }

                    textString = "P" + parameters.FontHeight.ToString().PadLeft(3, '0') + "P" + parameters.FontWidth.ToString().PadLeft(3, '0') + strText;
                }
                else
                {
                    // Dot mode
                    if (parameters.FontHeight < 14 || parameters.FontHeight > 4163)
                    {
                        throw new ArgumentException(string.Format("Parameter 'fontHeight' must be between 14 - 4163 for dots unit. Value given was {0}", parameters.FontHeight));
                    }
                    if (parameters.FontWidth < 16 || parameters.FontWidth > 4163)
                    {
                        throw new ArgumentException(string.Format("Parameter 'fontWidth' must be between 16 - 4163 for points unit. Value given was {0}", parameters.FontWidth));
                    }
                    // Dot mode allows a height of 14–4163 and a width of 16–4163, each written as
                    // four digits with no "P" marker. Height 20 and width 24 give "00200024"
                    // followed by the text.
                    int size = parameters.FontHeight;
                    textString = size.ToString().PadLeft(4, '0') + parameters.FontWidth.ToString().PadLeft(4, '0') + strText;
                }
            }

            // The changed textString, with its size prefix, is what goes into the field record.
            // The caller's string is not altered, since only the local copy was reassigned.
            WriteText(textString, row, col, "9", parameters);            
        }

        /// <summary>
        /// Common writer for every text field. Position is checked first, so a bad row throws
        /// before the null checks. The record is header, position, text in parameters.TextEncoding,
        /// then EOL. An optional increment line may follow it.
        /// </summary>
        public void WriteText(string textString, int row, int col, string fontIDType, ParametersDPL parameters)
        {
            ValidatePosition(row, col);

            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // General object type: the header may carry justification, mirror, metric, symbol-set
            // and format lines, then rotation, fontIDType, two multipliers and the font field.
            byte[] data = GetParameterString(fontIDType, parameters, Document.PrintObjectType.General);
            m_DocumentStream.Write(data, 0, data.Length);

            // Chnage row/col data into a byte array
            data = System.Text.Encoding.ASCII.GetBytes(row.ToString().PadLeft(4, '0') + col.ToString().PadLeft(4, '0'));
            // ValidatePosition limits both values to 0–9999, so the padding always gives exactly
            // eight digits. Row 5 and column 120 become "00050120".
            m_DocumentStream.Write(data, 0, data.Length);

            // The payload uses the encoding chosen in parameters, while the header and position
            // are always ASCII.
            data = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(data, 0, data.Length); 
            
            // EOL ends the field record. The increment line, if any, is written as its own
            // EOL-terminated record right after.
            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);

            // Write auto-increment or decrement commands.
            if (parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NoIncrement)
            {
                // An increment line is written only when a type other than NoIncrement is chosen
                // and there is a step value or an embedded value. Step 0 with an empty embedded
                // value writes nothing.
                if (parameters.IncrementDecrementValue != 0 || parameters.EmbeddedIncrementDecrementValue != "")
                {
                    string theString = "";
                    // The enum value is cast to char and written as the command letter, so the
                    // enum's underlying numbers must be character codes.
                    theString = ((Char)parameters.IncrementDecrementType).ToString();
                    if (parameters.FillerCharacter != "")
                    {
                        theString += parameters.FillerCharacter;
                    }
                    // Embedded mode requires a numeric increment or decrement type, or it throws.
                    // By then the field record has already been written to m_DocumentStream and
                    // remains there.
                    if (parameters.EmbeddedEnable)
                    {
                        if (parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NumericIncrement 
                            && parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NumericDecrement)
                            throw new Exception(string.Format("Increment/decrement type must be numeric for embedded incrementing.")); 

                        theString = theString + parameters.EmbeddedIncrementDecrementValue;
                    }
                    else
                    {
                        // The step is padded to three digits: 5 becomes "005". With a letter L and
                        // filler "0", the line is "L0005".
                        theString = theString + parameters.IncrementDecrementValue.ToString().PadLeft(3, '0');
                    }
                    data = Encoding.ASCII.GetBytes(theString);
                    m_DocumentStream.Write(data, 0, data.Length);
                    m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
                }
            }
        } 

        /// <summary>
        /// Zero widths and height go through valueRemap unchanged, so the barcode header carries
        /// "0", "0" and "000" for these three values.
        /// </summary>
        public void WriteBarCode(string barcodeID, string textString, int row, int col)
        {
            ParametersDPL parameters = new ParametersDPL();    
            parameters.WideBarWidth = 0;
            parameters.NarrowBarWidth = 0;
            parameters.SymbolHeight = 0;
            WriteBarCode(barcodeID, textString, row, col, parameters);
        }

        /// <summary>
        /// Builds a MaxiCode message using the GS, RS and EOT separators from Document and writes
        /// it as barcode type "u". Mode 2 and mode 3 differ only in how the postal code and country
        /// are checked and formatted.
        /// </summary>
        public void WriteBarCodeUPSMaxiCode(int mode, UPSMessage message, int row, int col, ParametersDPL parameters)
        {
            if (mode != 2 && mode != 3)
            {
                throw new ArgumentException("Parameter 'mode' must be either 2 or 3. Value given was " + mode);
            }

            // Fixed message opening: "#", the mode digit, then "[)>" RS "01" GS "96", ahead of the
            // postal fields.
            string upsCompositeMessage = 
                "#" + mode + "[)>" + DocumentDPL.RS + "01" + DocumentDPL.GS + "96";

            // Checking country code parameter
            if (mode == 2)
            {
                // Mode 2 takes a 5- or 9-character postal code padded on the right with '0' to
                // nine, so "12345" becomes "123450000". The country must equal 840.
                if (message.ZipCode.Length != 5 && message.ZipCode.Length != 9)
                {
                    throw new Exception("Zip code provided for Mode 2 (US) must be 5 or 9 digits.");
                }
                upsCompositeMessage += message.ZipCode.PadRight(9, '0') + DocumentDPL.GS;

                if (message.CountryCode != 840)
                {
                    throw new Exception("Country Code provided for Mode 2 (US) must be 840");
                }
                upsCompositeMessage += message.CountryCode.ToString().PadLeft(3, '0') + DocumentDPL.GS;
            }
            else if (mode == 3)
            {
                // Mode 3 takes a postal code of exactly six characters, written as it stands. The
                // country code may be anything but 840 and is padded to three digits: 56 becomes
                // "056".
                if (message.ZipCode.Length != 6)
                {
                    throw new Exception("Zip code provided for Mode 3 (International) must be 6 characters in length.");
                }
                upsCompositeMessage += message.ZipCode + DocumentDPL.GS;

                if (message.CountryCode == 840)
                {
                    throw new Exception("Country Code provided for Mode 3 (International) cannot be 840");
                }
                upsCompositeMessage += message.CountryCode.ToString().PadLeft(3, '0') + DocumentDPL.GS;
            }

            // The remaining fields follow in a fixed order with GS between them. Service class and
            // pickup day are padded to three digits, and the package count is written as
            // "current/total", for example "1/3". Address validation becomes "Y" or "N". The
            // message ends with RS then EOT.
            upsCompositeMessage += 
                message.ClassOfService.ToString().PadLeft(3, '0') + DocumentDPL.GS +
                message.TrackingNumber + DocumentDPL.GS +
                message.SCAC + DocumentDPL.GS +
                message.ShipperNumber + DocumentDPL.GS +
                message.JulianPickupDay.ToString().PadLeft(3, '0') + DocumentDPL.GS +
                message.ShipmentID + DocumentDPL.GS +
                message.CurrentPackage.ToString() + "/" + message.TotalPackage.ToString() + DocumentDPL.GS +
                message.PackageWeight.ToString() + DocumentDPL.GS +
                (message.ValidateAddress ? "Y" : "N") + DocumentDPL.GS +
                message.ShipToAddr + DocumentDPL.GS +
                message.ShipToCity + DocumentDPL.GS +
                message.ShipToState + DocumentDPL.RS +
                DocumentDPL.EOT;
            WriteBarCode("u", upsCompositeMessage, row, col, parameters);
        }

        /// <summary>
        /// PDF417 is written as barcode type "z". The payload is a truncation flag, security level,
        /// aspect ratio, row and column counts, then the text.
        /// </summary>
        public void WriteBarCodePDF417(string textString, bool isTruncated, int securityLevel, int 
            aspectRatio, int dataRows, int dataCols, int row, int col, ParametersDPL parameters)
        {
            //write as a z barcode
            if (securityLevel < 0 || securityLevel > 8)
            {
                throw new ArgumentException("Parameter 'securityLevel' must be between 0-8. Value given was " + securityLevel.ToString());
            }
            if (aspectRatio < 0 || aspectRatio > 99)
            {
                throw new ArgumentException("Parameter 'aspectRatio' must be between 0-99. Value given was " + aspectRatio.ToString());
            }
            if (dataRows < 0 || dataRows > 99)
            {
                throw new ArgumentException("Parameter 'dataRows' must be between 0-99. Value given was " + dataRows.ToString());
            }
            if (dataCols < 0 || dataCols > 99)
            {
                throw new ArgumentException("Parameter 'dataCols' must be between 0-99. Value given was " + dataCols.ToString());
            }

            // "T" or "F", one security digit (0–8), then a two-digit aspect ratio: false, 2 and 5
            // give "F205".
            string printtext = (isTruncated ? "T" : "F") + securityLevel.ToString() + aspectRatio.ToString().PadLeft(2, '0');
            // Rows: 0 stays "00", 1–2 are raised to "03", and 91–99 are lowered to "90". So 2
            // becomes "03", 95 becomes "90" and 10 becomes "10".
            printtext += dataRows == 0 ? 0.ToString().PadLeft(2, '0') : dataRows < 3 ? 3.ToString().PadLeft(2, '0') : dataRows > 90 ? 90.ToString().PadLeft(2, '0') : dataRows.ToString().PadLeft(2, '0');
            // Columns: 0 stays "00" and 31–99 are lowered to "30". The full example false, 2, 5,
            // 10 rows and 4 columns gives "F2051004" followed by the text.
            printtext += (dataCols == 0 ? 0.ToString().PadLeft(2, '0') : dataCols > 30 ? 30.ToString().PadLeft(2, '0') : dataCols.ToString().PadLeft(2, '0')) + textString;

            WriteBarCode("z", printtext, row, col, parameters);
        }

        /// <summary>
        /// DataMatrix is written as "W1c". SymbolHeight in the caller's parameters is set to 0, so
        /// the header height is always "000" for this symbol.
        /// </summary>
        public void WriteBarCodeDataMatrix(string textString, int correctionLevel, int digitFormatID, 
            int rowsRequested, int colsRequested, int row, int col, ParametersDPL parameters)
        {
            //write as a W1c
            parameters.SymbolHeight = 0;

            // Correction level 0–200 and format digit 0–6. Row and column requests must be 0 or
            // 9–144.
            if (correctionLevel < 0 || correctionLevel > 200)
            {
                throw new ArgumentException("Parameter 'correctionLevel' must be between 0-200. Value given was " + correctionLevel.ToString());
            }
            if (digitFormatID < 0 || digitFormatID > 6)
            {
                throw new ArgumentException("Parameter 'digitFOrmatID' must be between 0-6. Value given was " + digitFormatID.ToString());
            }
            if (rowsRequested != 0)
            {
                if (rowsRequested < 9 || rowsRequested > 144)
                {
                    throw new ArgumentException("Parameter 'rowsRequested' must be 0 or between 9-144. Value given was " + rowsRequested.ToString());
                }
            }
            if (colsRequested != 0)
            {
                if (colsRequested < 9 || colsRequested > 144)
                {
                    throw new ArgumentException("Parameter 'colRequested' must be 0 or between 9-144. Value given was " + colsRequested.ToString());
                }
            }

            // Three-digit correction level, then one format digit that is forced to "0" when the
            // level is 200, then three-digit rows and three-digit columns. Level 200 with format 3
            // and rows and columns 0 gives "2000000000" plus the text.
            string printtext = correctionLevel.ToString().PadLeft(3, '0') +(correctionLevel == 200 ? "0" : digitFormatID.ToString())+ rowsRequested.ToString().PadLeft(3, '0') +
                colsRequested.ToString().PadLeft(3, '0') + textString;

            WriteBarCode("W1c", printtext, row, col, parameters);
        }        

        /// <summary>
        /// QR code is written as "W1d" with only text and a carriage return when autoFormatting is
        /// true, skipping all checks. Otherwise it is written as "W1D" with model, correction,
        /// mask, input and character modes.
        /// </summary>
        public void WriteBarCodeQRCode(string textString, bool autoFormatting, int QRCodeModel, 
            string correctionLevel, string maskNumber, string inputMode, string charMode, int row, int col, ParametersDPL parameters)
        {
            //write as W1D
            parameters.SymbolHeight = 0;
            string printtext = "";

            if (autoFormatting == true)
            {
                // The early return keeps the manual-format checks and the "W1D" payload from
                // running in auto mode.
                WriteBarCode("W1d", textString + "\r", row, col, parameters);
                return;
            }
            else
            {
                if (QRCodeModel != 1 && QRCodeModel != 2)
                {
                    throw new ArgumentException("Parameter 'QRCodeModel' must be 1 or 2.Value given was " + QRCodeModel.ToString());
                }
               
                if (correctionLevel != "H" && correctionLevel != "Q" && correctionLevel != "M" && correctionLevel != "L")
                {
                    throw new ArgumentException("Parameter 'correctionLevel' must be H,Q,M, or L. Value given was " + correctionLevel);
                }
                // The mask must be one digit 0–8 or the empty string. An empty mask then adds
                // nothing to the payload.
                if (System.Text.RegularExpressions.Regex.IsMatch(maskNumber, "^[0-8]{1}$") == false)
                {
                    if (maskNumber != "")
                    {
                        throw new ArgumentException("Parameter 'Mask Number' must be between 0-8 or blank. Value given was " + maskNumber.ToString());
                    }
                }
                if (inputMode != "A" && inputMode != "a" && inputMode != "M" && inputMode != "m")
                {
                    throw new ArgumentException("Parameter 'inputMode' must be A,a,M, or m. Value given was " + inputMode);
                }
                if (charMode != "N" && charMode != "A" && charMode != "B" && charMode != "K")
                {
                    throw new ArgumentException("Parameter 'charMode' must be N,A,B, or K. Value given was " + charMode);
                }
            }
            // Payload layout: model "," correction mask input "," charMode text. Model 2, "M",
            // empty mask, "A", "N" and "HI" give "2,MA,NHI".
            printtext = QRCodeModel.ToString() + ',' + correctionLevel + maskNumber.ToString() + inputMode +
                ',' + charMode + textString;
            WriteBarCode("W1D", printtext, row, col, parameters);
        }

        /// <summary>
        /// Aztec is written as "W1f": four-digit length, the ECI flag as 0 or 1, a three-digit
        /// error correction value, then the text.
        /// </summary>
        public void WriteBarCodeAztec(string textString, int textLength, bool ECIMode, int errorCorrection,int row, int col, ParametersDPL parameters)
        {
            //write as W1f
            parameters.SymbolHeight = 0;

            if (textLength < 0 || textLength > 9999)
            {
                throw new ArgumentException("Parameter 'textLength' must be between 0-9999. Value given was " + textLength.ToString());
            }
            if (errorCorrection < 0 || errorCorrection > 300)
            {
                throw new ArgumentException("Parameter 'errorCorrection' must be between 0-300. Value given was " + errorCorrection.ToString());
            }

            // Convert.ToInt32 turns the bool into 0 or 1. Length 0, ECI true and correction 23
            // give "00001023".
            string printtext = textLength.ToString().PadLeft(4, '0') + Convert.ToInt32(ECIMode).ToString() +
                errorCorrection.ToString().PadLeft(3, '0') + textString;
            WriteBarCode("W1f", printtext, row, col, parameters);
        }

        /// <summary>
        /// GS1 DataBar is written as "W1k". The type letter decides which checks apply to the
        /// primary and composite data and to segmentsPerRow.
        /// </summary>
        public void WriteBarCodeGS1DataBar(string primaryData, string compositeData, string GS1Type,
            int pixelMultiplier, int xPixelUndercut, int yPixelUndercut,
            int segmentsPerRow, int row, int col, ParametersDPL parameters)
        {
            //write as a W1k
            parameters.SymbolHeight = 0;

            if (GS1Type != "E" && GS1Type != "R" && GS1Type != "T" && GS1Type != "S" && GS1Type != "D" && GS1Type != "L")
            {
                throw new ArgumentException("Parameter 'GS1Type' must be E,R,T,S,D, or L. Value given was " + GS1Type);
            }
            if (pixelMultiplier < 1 || pixelMultiplier > 9)
            {
                throw new ArgumentException("Parameter 'pixelMultiplier' must be between 1-9. Value given was " + pixelMultiplier.ToString());
            }
            // Undercuts must be below the pixel multiplier: a multiplier of 3 allows undercuts
            // 0–2, and a multiplier of 1 allows only 0.
            if (xPixelUndercut < 0 || xPixelUndercut > pixelMultiplier-1)
            {
                throw new ArgumentException("Parameter 'xPixelUndercut' must be between 0 and pixelMultiplier value. Value given was " + xPixelUndercut.ToString());
            }
            if (yPixelUndercut < 0 || yPixelUndercut > pixelMultiplier-1)
            {
                throw new ArgumentException("Parameter 'yPixelUndercut' must be between 0 and pixelMultiplier value. Value given was " + yPixelUndercut.ToString());
            }
            // Type "E" accepts letters, digits, space and the listed punctuation in any length,
            // including empty. Every other type needs exactly 13 digits and may carry composite
            // data.
            if (GS1Type == "E")
            {
                if (!Regex.IsMatch(primaryData, @"^[a-zA-Z0-9!%&\?'""\-\./,:;<=>_ ]*$"))
                {
                    throw new ArgumentException("Parameter 'primaryData' must contain only alphanumeric characters or the following special characters: !%&?'\"-.,;:<=>_ . Value given was " + primaryData);
                }
            }
            else
            {
                if (GS1Type == "L")
                {
                    // For type "L" the first character is tested before the 13-digit pattern, so
                    // an empty primaryData throws IndexOutOfRangeException here rather than
                    // ArgumentException.
                    if (primaryData[0] != '0' && primaryData[0] != '1')
                    {
                        throw new ArgumentException("Parameter 'primaryData' must be begin with 0 or 1. Value given was " + primaryData);
                    }
                }
                if (!Regex.IsMatch(primaryData, @"^[0-9]{13}$"))
                {
                    throw new ArgumentException("Parameter 'primaryData' must be numeric and 13 digits. Value given was " + primaryData);
                }
                if (compositeData != null && compositeData.Length != 0)
                {
                    if (!Regex.IsMatch(compositeData, @"^[a-zA-Z0-9!%&\+\!\?'""\-\./,:;<=>_ ]*$"))
                    {
                        throw new ArgumentException("Parameter 'compositeData' must be alphanumeric. Value given was " + compositeData);
                    }
                }
            }
            // Segments per row must be even and within 0–22. Zero leaves the segment field out of
            // the payload.
            if (segmentsPerRow % 2 != 0 || segmentsPerRow < 0 || segmentsPerRow > 22)
            {
                throw new ArgumentException("Parameter 'segmentsPerRow' must be even and no greater than 22. Value given was " + segmentsPerRow.ToString());
            }
            // An Expanded symbol with composite data needs at least 4 segments per row. Without
            // composite data, 0 and 2 are still allowed.
            if (GS1Type == "E")
            {
                if (segmentsPerRow < 4 && compositeData != null && compositeData.Length != 0)
                {
                    throw new ArgumentException("Parameter 'segmentsPerRow' must be at least 4 for GS1 Expanded Barcode containing 2-D composite data. Value given was " 
                        + segmentsPerRow);
                }
            }

            // Type letter, then multiplier and both undercuts as three digits, then an optional
            // two-digit segment count, the primary data and "|" composite. "R", 2, 0, 1, 0
            // segments and "0123456789012" give "R2010123456789012".
            string barcodetext = GS1Type + string.Format("{0}{1}{2}", pixelMultiplier, xPixelUndercut, yPixelUndercut);
            if (segmentsPerRow != 0)
            {
                barcodetext = barcodetext + segmentsPerRow.ToString().PadLeft(2, '0');
            }

            barcodetext += primaryData;
            if (compositeData != null && compositeData.Length != 0)
            {
                barcodetext = barcodetext + "|" + compositeData;
            }

            WriteBarCode("W1k", barcodetext, row, col, parameters);
        }

        /// <summary>
        /// Four-state postal barcode, written as "W1M" when readableText is true and "W1m"
        /// otherwise. Both bar widths and the symbol height in the caller's parameters are set to
        /// zero.
        /// </summary>
        public void WriteBarCodeAusPost4State(string textString, bool readableText, int formatControlCode,
            int DPID, int row, int col, ParametersDPL parameters)
        {
            //write as W1M or W1m
            parameters.NarrowBarWidth = 0;
            parameters.WideBarWidth = 0;
            parameters.SymbolHeight = 0;

            // Only the seven listed format control codes are accepted, and the code is written as
            // two digits at the start of the payload.
            if (formatControlCode != 11 && formatControlCode != 44 && formatControlCode != 45 &&
                formatControlCode != 59 && formatControlCode != 62 && formatControlCode != 87 &&
                formatControlCode != 92)
                {
                    throw new ArgumentException("Parameter 'formatControlCode' must be 11,44,45,59,62,87,92. Value given was " + formatControlCode.ToString());
                }
            // DPID 0–99999999 is padded to eight digits: 1234 becomes "00001234".
            if (DPID < 0 || DPID > 99999999)
            {
                throw new ArgumentException("Parameter 'DPID' must be between 0-99999999. Value given was " + DPID.ToString());
            }

            // Codes 59 and 62 carry customer text: letters and digits only. All-digit text may be
            // up to 8 or 15 long, and any text with letters up to 5 or 10. Empty text passes, and
            // other codes do not check the text.
            if (formatControlCode == 59)
            {
                if (Regex.IsMatch(textString, @"^[0-9a-zA-Z]*$"))
                {
                    if (Regex.IsMatch(textString, @"^[0-9]*$"))
                    {
                        if (textString.Length > 8)
                        {
                            throw new ArgumentException("Parameter 'textString' contains numeric digit.Must be a maximum 8 digits for BarCode 2.");
                        }
                    }
                    else
                    {
                        if (textString.Length > 5)
                        {
                            throw new ArgumentException("Parameter 'textString' contains alphanumeric characters.Must be a maximum 5 alphanumeric characters for BarCode 2.");
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Parameter 'textString' must contains a maximum of 5 alphanumeric characters or 8 numeric digits for BarCode 2.");
                }
            }
            else if (formatControlCode == 62)
            {
                if (Regex.IsMatch(textString, @"^[0-9a-zA-Z]*$"))
                {
                    if (Regex.IsMatch(textString, @"^[0-9]*$"))
                    {
                        if (textString.Length > 15)
                        {
                            throw new ArgumentException("Parameter 'textString' contains numeric digit.Must be a maximum 15 digits for BarCode 3.");
                        }
                    }
                    else
                    {
                        if (textString.Length > 10)
                        {
                            throw new ArgumentException("Parameter 'textString' contains alphanumeric characters.Must be a maximum 10 alphanumeric characters for BarCode 3.");
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Parameter 'textString' must contains a maximum of 10 alphanumeric characters or 15 numeric digits for BarCode 3.");
                }
            }

            // Code 11, DPID 12345678 and empty text give "1112345678".
            string barcodetext = formatControlCode.ToString() + DPID.ToString().PadLeft(8, '0') + textString;
            WriteBarCode(readableText ? "W1M" : "W1m", barcodetext, row, col, parameters);
        }

        /// <summary>
        /// CODABLOCK is written as "W1q". Unlike most 2D symbols, the caller's rowHeight becomes
        /// the header's three-digit symbol height.
        /// </summary>
        public void WriteBarCodeCODABLOCK(string textString, int rowHeight, string codaBlockMode, 
            bool generateCheckSum, int rowsToEncode, int charPerRow, int row, int col, ParametersDPL parameters)
        {
            //write as W1q
            parameters.SymbolHeight = rowHeight;
            if (codaBlockMode != "A" && codaBlockMode != "E" && codaBlockMode != "F")
            {
                throw new ArgumentException("Parameter 'codaBlockMode' must be A,E, or F. Value given was " + codaBlockMode);
            }
            if (rowsToEncode < 1 || rowsToEncode > 44)
            {
                throw new ArgumentException("Parameter 'rowsToEncode' must be between 1-44. Value given was " + rowsToEncode.ToString());
            }
            if (charPerRow < 2 || charPerRow > 62)
            {
                throw new ArgumentException("Parameter 'charPerRow' must be between 2-62. Value given was " + charPerRow.ToString());
            }

            // Mode letter, checksum flag 0 or 1, two-digit row count and two-digit characters per
            // row: "F", true, 4 and 10 give "F10410" followed by the text.
            string printtext = codaBlockMode + Convert.ToInt32(generateCheckSum).ToString() +
                rowsToEncode.ToString().PadLeft(2, '0') + charPerRow.ToString().PadLeft(2, '0') + textString;
            WriteBarCode("W1q", printtext, row, col, parameters);
        }

        /// <summary>
        /// TLC39 is written as "W1t". barCodeHeight becomes the symbol height and the payload is
        /// the unpadded ECI number, ';', then the serial.
        /// </summary>
        public void WriteBarCodeTLC39(string serialNumber, int barCodeHeight, int ECINumber, int row, int col, ParametersDPL parameters)
        {
            parameters.SymbolHeight = barCodeHeight;

            if (ECINumber < 0 || ECINumber > 999999)
            {
                throw new ArgumentException("Parameter 'ECINumber' must be between 0-999999. Value given was " + ECINumber);
            }
            // The serial may be empty or up to 25 letters and digits. ECI 123 with serial "AB1"
            // gives "123;AB1".
            if (!Regex.IsMatch(serialNumber, @"^[a-zA-Z0-9]*$") || serialNumber.Length > 25)
            {
                throw new ArgumentException("Parameter 'serialNumber' must be 0-25 alphanumeric characters. Value given was " + serialNumber);
            }

            string barcodetext = ECINumber.ToString() + ';' + serialNumber;
            WriteBarCode("W1t", barcodetext, row, col, parameters);
        }

        /// <summary>
        /// MicroPDF417 is written as "W1z": column count, row index, two flags and a literal '0',
        /// then the text.
        /// </summary>
        public void WriteBarCodeMicroPDF417(string textString, int dataCols, int rowIndex,
            bool byteCompactMode, bool macroCharSub, int row, int col, ParametersDPL parameters)
        {
            // write as W1z
            parameters.SymbolHeight = 0;

            if (rowIndex < 0 || rowIndex > 10)
            {
                throw new ArgumentException("Parameter 'rowIndex' must be between 0-10. Value given was " + rowIndex.ToString());
            }
            if (dataCols < 1 || dataCols > 4)
            {
                throw new ArgumentException("Parameter 'dataCols' must be between 1-4. Value given was " + dataCols.ToString());
            }

            // A row index of 10 is written as "A" so the field stays one character wide. Columns
            // 2, index 10, byte compaction on and substitution off give "2A100".
            string barcodetext = dataCols.ToString() + (rowIndex == 10 ? "A" : rowIndex.ToString()) + Convert.ToInt32(byteCompactMode).ToString()
                + Convert.ToInt32(macroCharSub).ToString() + '0' + textString;
            WriteBarCode("W1z", barcodetext, row, col, parameters);
        }

        /// <summary>
        /// Common writer for every barcode, with the same record layout as WriteText. The header
        /// carries the barcode ID, two bar widths and a symbol height in place of multipliers and a
        /// font.
        /// </summary>
        public void WriteBarCode(string barcodeID, string textString, int row, int col, ParametersDPL parameters)
        {
            ValidatePosition(row, col);

            // Only a null ID or one longer than three characters is rejected. An empty ID passes
            // and writes no type characters.
            if (barcodeID == null || (barcodeID.Length > 0 && barcodeID.Length > 3))
            {
                throw new ArgumentException(string.Format("Parameter 'barcodeID' must be at least {0} characters in length.", 3));
            }

            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // The Barcode object type makes GetParameterString add bar widths and height, and a
            // symbol-set line matching IsUnicode.
            byte[] data = GetParameterString(barcodeID, parameters, Document.PrintObjectType.Barcode);
            m_DocumentStream.Write(data, 0, data.Length);

            // Chnage row/col data into a byte array
            data = System.Text.Encoding.ASCII.GetBytes(row.ToString().PadLeft(4, '0') + col.ToString().PadLeft(4, '0'));
            m_DocumentStream.Write(data, 0, data.Length);

            data = parameters.TextEncoding.GetBytes(textString); 
            m_DocumentStream.Write(data, 0, data.Length); 

            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);

            // Write auto-increment or decrement commands.
            if (parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NoIncrement)
            {
                // Same increment rule as in WriteText: a line follows only when a non-NoIncrement
                // type has a nonzero step or an embedded value.
                if (parameters.IncrementDecrementValue != 0 || parameters.EmbeddedIncrementDecrementValue != "")
                {
                    string theString = "";
                    theString = ((Char)parameters.IncrementDecrementType).ToString();
                    if (parameters.FillerCharacter != "")
                    {
                        theString += parameters.FillerCharacter;
                    }
                    if (parameters.EmbeddedEnable)
                    {
                        if (parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NumericIncrement 
                            && parameters.IncrementDecrementType != ParametersDPL.IncrementDecrementTypeValue.NumericDecrement)
                            throw new Exception(string.Format("Increment/decrement type must be numeric for embedded incrementing.")); 

                        theString = theString + parameters.EmbeddedIncrementDecrementValue;
                    }
                    else
                    {
                        theString = theString + parameters.IncrementDecrementValue.ToString().PadLeft(3, '0');
                    }
                    data = Encoding.ASCII.GetBytes(theString);
                    m_DocumentStream.Write(data, 0, data.Length);
                    m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
                }
            }
        } 

        /// <summary>
        /// Places an image that the printer already holds by name. Nothing is added to the download
        /// stream. Rotation and font in the caller's parameters are forced to 0 and "000", and the
        /// name is the payload of a "Y" field.
        /// </summary>
        public void WriteImageStored(string imageName, int row, int col, ParametersDPL parameters)
        {   
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.Font = "000";

            // Image object type: no symbol-set line is written, and the header ends with rotation
            // "1", "Y", two multipliers and "000".
            byte[] data = GetParameterString("Y", parameters, Document.PrintObjectType.Image);
            m_DocumentStream.Write(data, 0, data.Length);

            // Chnage row/col data into a byte array
            data = System.Text.Encoding.ASCII.GetBytes(row.ToString().PadLeft(4, '0') + col.ToString().PadLeft(4, '0'));
            m_DocumentStream.Write(data, 0, data.Length);

            // The name is encoded with the parameters' text encoding, not ASCII like the position.
            data = parameters.TextEncoding.GetBytes(imageName); 
            m_DocumentStream.Write(data, 0, data.Length); 

            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        } 

        /// <summary>
        /// Loads an image from a file path. PCX and DOImage types are read as raw bytes and
        /// downloaded with the given type. Every other type is decoded with Bitmap and converted to
        /// a monochrome BMP, so the supplied type is replaced by BMPFlipped_8Bit.
        /// </summary>
        public void WriteImage(string imagePath, ImageType imageType, int row, int col, ParametersDPL parameters)
        {
            Bitmap bitmap = null;
            // For these three types no Bitmap is created, so bitmap stays null and the raw-read
            // branch below runs.
            if (imageType != DocumentDPL.ImageType.PCX_8Bit && imageType != DocumentDPL.ImageType.PCXFlipped_8Bit && imageType != DocumentDPL.ImageType.DOImage_7Bit)
            {
                bitmap = new Bitmap(imagePath);
            }
            byte[] blankBuffer = new byte[1];
            byte[] buffer = blankBuffer;
            if (bitmap == null)
            {
                // Open the file in read only mode.
                FileStream fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    int offset = 0;
                    int fileLen = (int)fs.Length;
                    buffer = new Byte[fileLen];

                    // Read the file into the byte array.
                    while (fileLen > 0)
                    {
                        // Read may return fewer bytes than asked, so the loop keeps reading at the
                        // new offset until the whole length is filled.
                        int bytesRead = fs.Read(buffer, offset, fileLen);
                        offset += bytesRead;
                        fileLen -= bytesRead;
                    }
                }
                finally
                {
                    // Make sure the file gets closed.
                    if (fs != null)
                        ((IDisposable)fs).Dispose();
                }

                // The raw file bytes are downloaded exactly as stored, with the caller's image
                // type.
                WriteImage(buffer, imageType, row, col, parameters);
            }
            else
            {
                try
                {
                    // The Bitmap created above is owned here and disposed in finally, even if
                    // conversion or writing throws.
                    WriteImage(bitmap, row, col, parameters);
                }
                finally
                {
                    bitmap.Dispose();
                }
            }
        } 

        /// <summary>
        /// Uses a fixed threshold of 128 for the monochrome conversion.
        /// </summary>
        public void WriteImage(Bitmap imageObject, int row, int col, ParametersDPL parameters)
        {
            WriteImage(imageObject, 128, row, col, parameters);
        }

        /// <summary>
        /// Checks its arguments, converts the bitmap to a one-bit BMP file in memory and downloads
        /// it as BMPFlipped_8Bit. The threshold must be 0–255.
        /// </summary>
        public void WriteImage(Bitmap imageObject, int darknessThreshold, int row, int col, ParametersDPL parameters)
        {
            if (imageObject == null)
            {
                throw new ArgumentException("Parameter 'imageObject' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            if (darknessThreshold < 0 || darknessThreshold > 255)
            {
                throw new ArgumentException("Parameter 'darknessThreshold' was invalid.  Value must be between 0 - 255.");
            }

            ImageType imageType = ImageType.BMPFlipped_8Bit;
            // ConvertTo1BPP returns a complete BMP file, headers included, so the download carries
            // a whole file and not just pixel rows.
            byte[] parData = ConvertTo1BPP(imageObject, darknessThreshold);

            WriteImage(parData, imageType, row, col, parameters);
        } 

        /// <summary>
        /// Writes one image in two places. The download stream gets a start command, an input-image
        /// command naming the picture, the bytes and EOL. The field stream gets a "Y" record at the
        /// position that refers to the same name.
        /// </summary>
        public void WriteImage(byte[] imageData, ImageType imageType, int row, int col, ParametersDPL parameters)
        {
            ValidatePosition(row, col);

            if (imageData == null)
            {
                throw new ArgumentException("Parameter 'imageData' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Image fields always use rotation 0 and font "000", overwriting whatever the caller's
            // parameters held.
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.Font = "000";

            // Start downloading image
            byte[] data = Encoding.ASCII.GetBytes(string.Format("\x02XD\r\n"));
            // Each image adds its own start command, so several images each open a separate
            // download block in the stream.
            m_DownloadImageStream.Write(data, 0, data.Length);

            // The name is the local time to hundredths of a second: 4+2+2+2+2+2+2 = 16 characters,
            // which is exactly the limit GetInputImageDataCommand allows.
            string imageName = DateTime.Now.ToString("yyyyMMddHHmmssff");
            // If the timestamp equals the previous image's name, the loop sleeps and reformats
            // until the time moves on. Only the last name is compared.
            while (imageName == m_LastImageName)
            {
                Thread.Sleep(1);
                imageName = DateTime.Now.ToString("yyyyMMddHHmmssff");
            }
            m_LastImageName = imageName;
            // The stored name gets ".DIM" for DocumentData's per-image commands, while the field
            // record and download command use the bare name.
            m_ImageNameList.Add(imageName + ".DIM");
            // Throws for names over 16 characters. The timestamp name always passes.
            data = Encoding.ASCII.GetBytes(GetInputImageDataCommand(imageName, imageType));
            m_DownloadImageStream.Write(data, 0, data.Length);

            // Copy Image data to Download Stream
            data = imageData;
            m_DownloadImageStream.Write(data, 0, data.Length);
            m_DownloadImageStream.Write(EOL_byte, 0, EOL_byte.Length);

            // End downloading image

            //Tell the printer the image is in the next Graphics object
            data = GetParameterString("Y", parameters, Document.PrintObjectType.Image);
            // The position and name follow this header the same way as in WriteImageStored, so a
            // downloaded image and a stored one produce matching field records.
            m_DocumentStream.Write(data, 0, data.Length);

            // Chnage row/col data into a byte array
            data = System.Text.Encoding.ASCII.GetBytes(row.ToString().PadLeft(4, '0') + col.ToString().PadLeft(4, '0'));
            m_DocumentStream.Write(data, 0, data.Length);

            data = parameters.TextEncoding.GetBytes(imageName);
            m_DocumentStream.Write(data, 0, data.Length);

            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }

        /// <param name="row"> The starting row position of the line. </param>
        /// <param name="col"> The starting col position of the line. </param>
        public void WriteLine(int row, int col, int height, int width)
        {
            // Lines are drawn with default parameters, fill 0 and both multipliers 1. The payload
            // is "l" plus four-digit width and height: width 200 and height 3 give "l02000003".
            ParametersDPL parameters = new ParametersDPL();
            parameters.FillPattern = 0;
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.HorizontalMultiplier = 1;
            parameters.VerticalMultiplier = 1;

            if (width < 0 || width > 9999)
            {
                throw new ArgumentException("Parameter 'width' must be between 0 and 9999.");
            }

            if (height < 0 || height > 9999)
            {
                throw new ArgumentException("Parameter 'height' must be between 0 and 9999.");
            }

            // Width comes before height in the payload, though the method takes height first.
            string data = "l" + width.ToString().PadLeft(4, '0') + height.ToString().PadLeft(4, '0');
            WriteGraphics(data, row, col, parameters);
        }

        /// <param name="row"> The starting row position of the box. </param>
        /// <param name="col"> The starting col position of the box. </param>
        public void WriteBox(int row, int col, int height, int width,
                         int topBottomThickness, int sideThickness)

        {
            // Boxes use the same fixed parameters as lines. The payload is "b" plus width, height,
            // top/bottom thickness and side thickness, four digits each.
            ParametersDPL parameters = new ParametersDPL();
            parameters.FillPattern = 0;
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.HorizontalMultiplier = 1;
            parameters.VerticalMultiplier = 1;

            if (width < 0 || width > 9999)
            {
                throw new ArgumentException("Parameter 'width' must be between 0 and 9999.");
            }

            if (height < 0 || height > 9999)
            {
                throw new ArgumentException("Parameter 'height' must be between 0 and 9999.");
            }

            if (topBottomThickness < 0 || topBottomThickness > 9999)
            {
                throw new ArgumentException("Parameter 'topBottomThickness' must be between 0 and 9999.");
            }

            if (sideThickness < 0 || sideThickness > 9999)
            {
                throw new ArgumentException("Parameter 'sideThickness' must be between 0 and 9999.");
            }

            // Width 100, height 50 and both thicknesses 2 give "b0100005000020002".
            string data = "b" + width.ToString().PadLeft(4, '0') + height.ToString().PadLeft(4, '0') +
                            topBottomThickness.ToString().PadLeft(4, '0') + sideThickness.ToString().PadLeft(4, '0');
            
            WriteGraphics(data, row, col, parameters);
        }

        /// <summary>
        /// 
        ///     
        ///      (rowPt1,colPt1)     (rowPt2,colPt2)
        ///              *--------------------*
        ///              |            /        
        ///              |          /         
        ///              |        /           
        ///              |      /           
        ///              |    /             
        ///              |  /              
        ///              |/                  
        ///              * (rowPt3,colPt3)
        /// 
        /// </summary>
        public void WriteTriangle(int fillPattern, int rowPt1, int colPt1,
                         int rowPt2, int colPt2, int rowPt3, int colPt3)

        {
            // The first point becomes the field position and is checked by WriteGraphics. The
            // other two points go into the payload as four-digit row/column pairs after a fixed
            // prefix.
            ParametersDPL parameters = new ParametersDPL();
            parameters.FillPattern = fillPattern;
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.HorizontalMultiplier = 1;
            parameters.VerticalMultiplier = 1;

            if (rowPt2 < 0 || rowPt2 > 9999)
            {
                throw new ArgumentException("Parameter 'rowPt2' must be between 0 and 9999.");
            }

            if (colPt2 < 0 || colPt2 > 9999)
            {
                throw new ArgumentException("Parameter 'colPt2' must be between 0 and 9999.");
            }
             
            if (rowPt3 < 0 || rowPt3 > 9999)
            {
                throw new ArgumentException("Parameter 'rowPt3' must be between 0 and 9999.");
            }

            if (colPt3 < 0 || colPt3 > 9999)
            {
                throw new ArgumentException("Parameter 'colPt3' must be between 0 and 9999.");
            }

            // Point 2 (10, 20) and point 3 (30, 40) follow the prefix as "0010002000300040".
            string data = "P0010001" + rowPt2.ToString().PadLeft(4, '0') + colPt2.ToString().PadLeft(4, '0')
                + rowPt3.ToString().PadLeft(4, '0') + colPt3.ToString().PadLeft(4, '0');

            WriteGraphics(data, rowPt1, colPt1, parameters);
        }

        /// <summary>
        /// 
        ///     
        ///      (rowPt1,colPt1)     (rowPt2,colPt2)
        ///              *--------------------*
        ///              |                    |
        ///              |                    |
        ///              |                    |
        ///              |                    |
        ///              |                    |
        ///              |                    |
        ///              *--------------------*
        ///      (rowPt4,colPt4)      (rowPt3,colPt3)
        /// 
        /// </summary>
        public void WriteRectangle(int fillPattern, int rowPt1, int colPt1,
                         int rowPt2, int colPt2, int rowPt3, int colPt3, int rowPt4, int colPt4)

        {
            // Like the triangle, with the first corner as the field position and corners 2–4 as
            // three row/column pairs of four digits each.
            ParametersDPL parameters = new ParametersDPL();
            parameters.FillPattern = fillPattern;
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.HorizontalMultiplier = 1;
            parameters.VerticalMultiplier = 1;

            if (rowPt2 < 0 || rowPt2 > 9999)
            {
                throw new ArgumentException("Parameter 'rowPt2' must be between 0 and 9999.");
            }

            if (colPt2 < 0 || colPt2 > 9999)
            {
                throw new ArgumentException("Parameter 'colPt2' must be between 0 and 9999.");
            }

            if (rowPt3 < 0 || rowPt3 > 9999)
            {
                throw new ArgumentException("Parameter 'rowPt3' must be between 0 and 9999.");
            }

            if (colPt3 < 0 || colPt3 > 9999)
            {
                throw new ArgumentException("Parameter 'colPt3' must be between 0 and 9999.");
            }

            if (rowPt4 < 0 || rowPt4 > 9999)
            {
                throw new ArgumentException("Parameter 'rowPt4' must be between 0 and 9999.");
            }

            if (colPt4 < 0 || colPt4 > 9999)
            {
                throw new ArgumentException("Parameter 'colPt4' must be between 0 and 9999.");
            }

            string data = "P0010001" + rowPt2.ToString().PadLeft(4, '0') + colPt2.ToString().PadLeft(4, '0')
            + rowPt3.ToString().PadLeft(4, '0') + colPt3.ToString().PadLeft(4, '0')
            + rowPt4.ToString().PadLeft(4, '0') + colPt4.ToString().PadLeft(4, '0');

            WriteGraphics(data, rowPt1, colPt1, parameters);
        }

        /// <summary>
        /// The centre becomes the field position. The payload is a fixed prefix plus the radius
        /// padded to four digits, so radius 50 ends in "0050".
        /// </summary>
        public void WriteCircle(int fillPattern, int centerRow, int centerCol, int radius)

        {
            ParametersDPL parameters = new ParametersDPL();
            parameters.FillPattern = fillPattern;
            parameters.Rotate = ParametersDPL.Rotation.Rotate_0;
            parameters.HorizontalMultiplier = 1;
            parameters.VerticalMultiplier = 1;

            if (radius < 0 || radius > 9999)
            {
                throw new ArgumentException("Parameter 'radius' must be between 0 and 9999.");
            }

            string data = "C0010001" + radius.ToString().PadLeft(4, '0');

            WriteGraphics(data, centerRow, centerCol, parameters);
        }

        /// <summary>
        /// Common writer for line, box, triangle, rectangle and circle shapes. The record is a
        /// header with type "X", the padded position, the shape string and EOL.
        /// </summary>
        public void WriteGraphics(string graphicData, int row, int col, ParametersDPL parameters)
        {
            ValidatePosition(row, col);

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            if (graphicData == null)
            {
                throw new ArgumentException("Parameter 'graphicData' was null");
            }

            // Graphics headers carry rotation, "X", both multipliers and the three-digit fill
            // pattern, with no symbol-set line.
            byte[] data = GetParameterString("X", parameters, Document.PrintObjectType.Graphics);
            m_DocumentStream.Write(data, 0, data.Length);

            // Change row/col data into a byte array
            data = System.Text.Encoding.ASCII.GetBytes(row.ToString().PadLeft(4, '0') + col.ToString().PadLeft(4, '0'));
            m_DocumentStream.Write(data, 0, data.Length);

            data = parameters.TextEncoding.GetBytes(graphicData); 
            m_DocumentStream.Write(data, 0, data.Length); 

            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        } 

        /// <summary>
        /// Keeps both coordinates within 0–9999 so the four-digit padding in every writer is exact.
        /// </summary>
        private void ValidatePosition(int row, int col)
        {
            if (row < 0 || row > 9999)
            {
                throw new ArgumentException(string.Format("Parameter 'row' must be an integer from 0 to 9999, a value of {0} was given.", row));
            }
            if (col < 0 || col > 9999)
            {
                throw new ArgumentException(string.Format("Parameter 'col' must be an integer from 0 to 9999, a value of {0} was given.", col));
            }
        } 

        /// <summary>
        /// Builds the prefix for one field. First come optional CRLF-ended lines for justification,
        /// mirror, metric, symbol set and format attributes. Then an unterminated header follows:
        /// rotation digit, typeID and the object-specific settings. The caller appends position and
        /// payload to it.
        /// </summary>
        private byte[] GetParameterString(string typeID, ParametersDPL parameters, PrintObjectType printObjectType)
        {
            byte[] tempArray;
            MemoryStream initStream = new MemoryStream();

            // Only Center ("JC") and Right ("JR") emit a line. Any other alignment writes nothing.
            switch (parameters.Align)
            {
                case ParametersDPL.Alignment.Center:
                    tempArray = Encoding.ASCII.GetBytes("JC\r\n");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
                case ParametersDPL.Alignment.Right:
                    tempArray = Encoding.ASCII.GetBytes("JR\r\n");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
            }

            // The mirror line is written before the field whenever IsMirrored is true.
            if (parameters.IsMirrored == true)
            {
                tempArray = Encoding.ASCII.GetBytes("M\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // Only Metric emits "m". Other measurement modes leave the printer's current unit
            // alone.
            switch (parameters.Measurement)
            {
                case ParametersDPL.MeasurementMode.Metric:
                    tempArray = Encoding.ASCII.GetBytes("m\r\n");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
            }

            string theString = "";
            // A symbol-set line is written only for text and barcodes: "yU" with the double-byte
            // set when IsUnicode is true, otherwise "yS" with the single-byte set. Image and
            // graphics fields get none.
            if (parameters.IsUnicode)
            {
                if (printObjectType == DocumentDPL.PrintObjectType.General || printObjectType == DocumentDPL.PrintObjectType.Barcode)
                {
                    theString = parameters.SymbolSetToString(parameters.DBSymbolSet);
                    tempArray = Encoding.ASCII.GetBytes("yU" + theString + "\r\n");
                    initStream.Write(tempArray, 0, tempArray.Length);
                }
            }
            else
            {
                if (printObjectType == DocumentDPL.PrintObjectType.General || printObjectType == DocumentDPL.PrintObjectType.Barcode)
                {
                    theString = parameters.SymbolSetToString(parameters.SBSymbolSet);
                    tempArray = Encoding.ASCII.GetBytes("yS" + theString + "\r\n");
                    initStream.Write(tempArray, 0, tempArray.Length);
                }
            }

            // Bold only, with italic and underline off, gives "FB+I-U-".
            if (EnableAdvanceFormatAttribute)
            {
                string bold = parameters.IsBold ? "B+" : "B-";
                string italic = parameters.IsItalic ? "I+" : "I-";
                string underline = parameters.IsUnderline ? "U+" : "U-";

                theString = string.Format("F{0}{1}{2}\r\n", bold, italic, underline);
                tempArray = Encoding.ASCII.GetBytes(theString);
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // The rotation is one digit, 1 to 4 for 0 to 270 degrees. Any other Rotation value
            // writes no digit.
            switch (parameters.Rotate)
            {
                case ParametersDPL.Rotation.Rotate_0:
                    tempArray = Encoding.ASCII.GetBytes("1");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
                case ParametersDPL.Rotation.Rotate_90:
                    tempArray = Encoding.ASCII.GetBytes("2");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
                case ParametersDPL.Rotation.Rotate_180:
                    tempArray = Encoding.ASCII.GetBytes("3");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
                case ParametersDPL.Rotation.Rotate_270:
                    tempArray = Encoding.ASCII.GetBytes("4");
                    initStream.Write(tempArray, 0, tempArray.Length);
                    break;
            }

            // The typeID comes right after the rotation digit with no separator, so "1" and "Y"
            // form "1Y".
            tempArray = Encoding.ASCII.GetBytes(typeID);
            initStream.Write(tempArray, 0, tempArray.Length);

            // For barcodes, wide and narrow widths are each one character from valueRemap, then a
            // three-digit height. Wide 3, narrow 1 and height 100 give "31100".
            if (printObjectType == PrintObjectType.Barcode) 
            {
                tempArray = valueRemap(parameters.WideBarWidth) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", valueRemap(parameters.WideBarWidth))) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.WideBarWidth));
                initStream.Write(tempArray, 0, tempArray.Length);
                tempArray = valueRemap(parameters.NarrowBarWidth) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", valueRemap(parameters.NarrowBarWidth))) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.NarrowBarWidth));
                initStream.Write(tempArray, 0, tempArray.Length);
                // Encoding.Default is used here, but the padded decimal string is made of digits
                // only.
                tempArray = Encoding.Default.GetBytes(parameters.SymbolHeight.ToString().PadLeft(3, '0'));
                initStream.Write(tempArray, 0, tempArray.Length);
            }
            else if (printObjectType == PrintObjectType.Graphics)
            {
                // Graphics write the two multipliers as single characters, then the fill pattern
                // as three digits: fill 0 gives "000".
                tempArray = valueRemap(parameters.HorizontalMultiplier) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", valueRemap(parameters.HorizontalMultiplier))) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.HorizontalMultiplier));
                initStream.Write(tempArray, 0, tempArray.Length);
                tempArray = valueRemap(parameters.VerticalMultiplier) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", parameters.VerticalMultiplier)) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.VerticalMultiplier));
                initStream.Write(tempArray, 0, tempArray.Length);
                tempArray = Encoding.Default.GetBytes(parameters.FillPattern.ToString().PadLeft(3, '0'));
                initStream.Write(tempArray, 0, tempArray.Length);
            }
            else
            {
                // For font
                tempArray = valueRemap(parameters.HorizontalMultiplier) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", valueRemap(parameters.HorizontalMultiplier))) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.HorizontalMultiplier));
                initStream.Write(tempArray, 0, tempArray.Length);
                tempArray = valueRemap(parameters.VerticalMultiplier) < 10 ? Encoding.ASCII.GetBytes(string.Format("{0}", parameters.VerticalMultiplier)) : Encoding.ASCII.GetBytes("" + (char)valueRemap(parameters.VerticalMultiplier));
                initStream.Write(tempArray, 0, tempArray.Length);

                // Text and image fields write the font as given when it has three characters. A
                // two-character scalable ID gets "u" (Unicode) or "S" (single-byte) in front. Any
                // other length writes no font.
                string font = parameters.Font;
                //Defult to internal bitmapped font 'fontid
                if (font.Length == 3)
                {
                    tempArray = Encoding.ASCII.GetBytes(font);
                    initStream.Write(tempArray, 0, tempArray.Length);
                }
                //Use scalable fonts 'Y'
                else if (font.Length == 2)
                {
                    // Use ANSI Unicode (16-bit) fonts 'u' designator
                    if (parameters.IsUnicode)
                    {
                        tempArray = Encoding.ASCII.GetBytes("u" + font);
                        initStream.Write(tempArray, 0, tempArray.Length);
                    }
                    else
                    {
                        // Use ANSI ASCII ( 8 bit ) fonts 'S' designator
                        tempArray = Encoding.ASCII.GetBytes("S" + font);
                        initStream.Write(tempArray, 0, tempArray.Length);
                    }
                }
            }

            return initStream.ToArray();
        } 

        /// <summary>
        /// Maps a number to the value written as one character. 1–9 stay the same. 10–35 get 55
        /// added, so 10 becomes 65, 'A' when cast. 36–61 get 61 added, so 36 becomes 97, 'a'. Zero,
        /// negatives and 62 and up pass through unchanged.
        /// </summary>
        private int valueRemap(int value)
        {
            if (value > 0 && value < 10)
            {
                return value;
            }
            else if (value >= 10 && value < 36)
            {
                return value + 55;
            }
            else if (value >= 36 && value < 62)
            {
                return value + 61;
            }

            // Callers write any result below 10 as decimal text, so 0 gives "0" and a negative
            // value gives a signed number with more than one character.
            return value;
        }

        /// <summary>
        /// Joins the whole job in a fixed order: downloads, label start, label format, offsets, dot
        /// size, heat, "FA+", field records, format reset, quantity, end line, then one command per
        /// downloaded image.
        /// </summary>
        protected override byte[] DocumentData()
        {
            byte[] tempArray;
            MemoryStream initStream = new MemoryStream();
            // Downloads go first so that every image name used by a "Y" field is already loaded
            // when the label is read.
            if (m_DownloadImageStream != null && m_DownloadImageStream.Length > 0)
            {
                tempArray = m_DownloadImageStream.ToArray(); ;
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // Print start
            tempArray = Encoding.ASCII.GetBytes(string.Format("\x02L\r\n"));
            // Everything from here to the "E" line forms the label body.
            initStream.Write(tempArray, 0, tempArray.Length);

            // The label-format line is always written, even when the default XOR mode is kept.
            tempArray = Encoding.ASCII.GetBytes("A" + ((int)m_LabelFormat).ToString() + "\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);

            if (ColumnOffset > 0)
            {
                tempArray = Encoding.ASCII.GetBytes("C" + ColumnOffset.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            if (RowOffset > 0)
            {
                tempArray = Encoding.ASCII.GetBytes("R" + RowOffset.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // The dot-size line is always written, "D11" with the defaults.
            tempArray = Encoding.ASCII.GetBytes("D" + DotWidthMultiplier.ToString() + DotHeightMultiplier.ToString() + "\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);
            if (HeatSettings != 10)
            {
                tempArray = Encoding.ASCII.GetBytes("H" + HeatSettings.ToString().PadLeft(2, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            if (EnableAdvanceFormatAttribute)
            {
                tempArray = Encoding.ASCII.GetBytes("FA+\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // The field records are copied in the order the Write calls made them.
            tempArray = m_DocumentStream.ToArray();
            initStream.Write(tempArray, 0, tempArray.Length);

            // This line resets bold, underline and italic after the fields, matching the "FA+"
            // written before them.
            if (EnableAdvanceFormatAttribute)
            {
                tempArray = Encoding.ASCII.GetBytes("FB-U-I-\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            if (PrintQuantity > 1)
            {
                tempArray = Encoding.ASCII.GetBytes("Q" + PrintQuantity.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // "E" closes the label. The quantity line, if any, must come before it.
            tempArray = Encoding.ASCII.GetBytes("E\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);
            
            // After the label, one command is written per downloaded name, using the ".DIM" names.
            // The list is then emptied, but the download stream is not, so a second call re-emits
            // the downloads without these commands.
            if (m_DownloadImageStream != null && m_DownloadImageStream.Length > 0)
            {
                // end downloading
                string doDataInfo;
                foreach (string imageName in m_ImageNameList)
                {
                    doDataInfo = "\x02~EF:/rdsk/D/" + imageName + ";\r";
                    tempArray = Encoding.ASCII.GetBytes(doDataInfo);
                    initStream.Write(tempArray, 0, tempArray.Length);
                }
                m_ImageNameList.Clear();
            }

            return initStream.ToArray();
        }

        /// <summary>
        /// Older assembly kept for compatibility. It matches DocumentData except that it writes no
        /// format-attribute lines and builds the per-image commands with a "/user/D/" path instead
        /// of "/rdsk/D/".
        /// </summary>
        [System.Obsolete("GetDocumentImageData() is deprecated, please use GetDocumentData().")]
        public byte[] GetDocumentImageData()
        {
            byte[] tempArray;
            MemoryStream initStream = new MemoryStream();
            if (m_DownloadImageStream != null && m_DownloadImageStream.Length > 0)
            {
                tempArray = m_DownloadImageStream.ToArray(); ;
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            // Print start
            tempArray = Encoding.ASCII.GetBytes(string.Format("\x02L\r\n"));
            initStream.Write(tempArray, 0, tempArray.Length);

            tempArray = Encoding.ASCII.GetBytes("A" + ((int)m_LabelFormat).ToString() + "\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);

            if (ColumnOffset > 0)
            {
                tempArray = Encoding.ASCII.GetBytes("C" + ColumnOffset.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            if (RowOffset > 0)
            {
                tempArray = Encoding.ASCII.GetBytes("R" + RowOffset.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            tempArray = Encoding.ASCII.GetBytes("D" + DotWidthMultiplier.ToString() + DotHeightMultiplier.ToString() + "\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);
            if (HeatSettings != 10)
            {
                tempArray = Encoding.ASCII.GetBytes("H" + HeatSettings.ToString().PadLeft(2, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            tempArray = m_DocumentStream.ToArray();
            initStream.Write(tempArray, 0, tempArray.Length);

            // Print qty only if >1
            if (PrintQuantity > 1)
            {
                tempArray = Encoding.ASCII.GetBytes("Q" + PrintQuantity.ToString().PadLeft(4, '0') + "\r\n");
                initStream.Write(tempArray, 0, tempArray.Length);
            }

            tempArray = Encoding.ASCII.GetBytes("E\r\n");
            initStream.Write(tempArray, 0, tempArray.Length);
            
            if (m_DownloadImageStream != null && m_DownloadImageStream.Length > 0)
            {
                // end downloading
                string doDataInfo;
                foreach (string imageName in m_ImageNameList)
                {
                    doDataInfo = "\x02~EF:/user/D/" + imageName + ";\r";
                    tempArray = Encoding.ASCII.GetBytes(doDataInfo);
                    initStream.Write(tempArray, 0, tempArray.Length);
                }
                m_ImageNameList.Clear();
            }

            return initStream.ToArray();
        }

        /// <summary>
        /// Builds the input-image command: a fixed prefix, then "AF" for DOImage_7Bit with no name
        /// or line end. For other types it adds a type letter (none for Other), the name and CRLF.
        /// BMPFlipped_8Bit with name "X" gives the prefix plus "BX\r\n".
        /// </summary>
        public string GetInputImageDataCommand(string imageName, ImageType imageType)
        {
            string doDataInfo = "\x02ID";
            if (imageType == DocumentDPL.ImageType.DOImage_7Bit)
            {
                doDataInfo = doDataInfo + "A";

                // Set download to flash
                doDataInfo = doDataInfo + "F";
            }
            else
            {
                // Uppercase letters mark the flipped variants and lowercase the plain ones, for
                // BMP, IMG and PCX alike.
                switch (imageType)
                {
                    case DocumentDPL.ImageType.BMPFlipped_8Bit:
                        doDataInfo = doDataInfo + "B";
                        break;
                    case DocumentDPL.ImageType.BMP_8Bit:
                        doDataInfo = doDataInfo + "b";
                        break;
                    case DocumentDPL.ImageType.IMGFlipped_8Bit:
                        doDataInfo = doDataInfo + "I";
                        break;
                    case DocumentDPL.ImageType.IMG_8Bit:
                        doDataInfo = doDataInfo + "i";
                        break;
                    case DocumentDPL.ImageType.PCXFlipped_8Bit:
                        doDataInfo = doDataInfo + "P";
                        break;
                    case DocumentDPL.ImageType.PCX_8Bit:
                        doDataInfo = doDataInfo + "p";
                        break;
                    default:
                        break;
                }
                // Names over 16 characters throw. A null name passes and adds nothing when
                // concatenated.
                if (imageName != null && imageName.Length > 16)
                {
                    throw new Exception("Image name specified must be between at most 16 characters");
                }
                doDataInfo = doDataInfo + imageName + "\r\n";
            }

            return doDataInfo;
        }

        /// <summary>
        /// Builds a complete one-bit BMP in m_ImageStream: a 14-byte file header, a 40-byte info
        /// header, an 8-byte two-entry palette, then the pixel rows bottom-up. A pixel's bit is set
        /// when its brightness is above the threshold.
        /// </summary>
        private byte[] ConvertTo1BPP(Bitmap imageObject, int darknessThreshold)
        {
            int width = imageObject.Width;
            int height = imageObject.Height;
            m_ImageStream = new MemoryStream();
            int headerSize = 14;
            int infoSize = 40;
            // Pixel data starts right after both headers and the 8-byte palette: 14 + 40 + 8 = 62.
            int bitsOffset = headerSize + infoSize + 8;
            // Each row is rounded up to a whole number of 32-bit words. Width 100 gives (131 &
            // ~31) = 128 bits, so 16 bytes per row, and imageSize is 16 times the height.
            int lineWidth = ((width * 1 + 31) & ~31) / 8;
            int imageSize = lineWidth * height;
            int fileSize = bitsOffset + imageSize;
            byte[] nullColorPlane = { 0x00, 0x00, 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            byte[] bType = { 66, 77 };
            Int16 bReserved1 = 0;
            Int16 bReserved2 = 0;
            int bOffBits = bitsOffset;
            int biSize = infoSize;
            int biWidth = width;
            int biHeight = height;
            int biPlanes = 1;
            int biBitCount = 1;
            int biCompression = 0;
            int biSizeImage = imageSize;
            int biXPelsPerMeter = 0;
            int biYPelsPerMeter = 0;
            int biClrUsed = 2;
            int biClrImportant = 2;

            // Compute Scanline buffer for caching 1 line width
            // Each line should byte-aligned to DWORD,  2^5 - 1 = 0x1F = 31
            int tempWidth = ((width + 31) & ~31) / 8;
            // Despite its name the buffer holds the whole image, not one line. It starts zeroed,
            // so pixels not set below stay at palette index 0.
            byte[] lineBuffer = new byte[imageSize];

            // generate the BMP file header
            m_ImageStream.Write(bType, 0, bType.Length);
            // intToDWord and intToWord write every header field in little-endian byte order.
            m_ImageStream.Write(intToDWord(fileSize), 0, intToDWord(fileSize).Length);
            m_ImageStream.Write(intToWord(bReserved1), 0, intToWord(bReserved1).Length);
            m_ImageStream.Write(intToWord(bReserved2), 0, intToWord(bReserved2).Length);
            m_ImageStream.Write(intToDWord(bitsOffset), 0, intToDWord(bitsOffset).Length);

            // generate the BM 40-byte info header
            m_ImageStream.Write(intToDWord(biSize), 0, intToDWord(biSize).Length);
            // A positive height makes the row order bottom-up, which matches the row reversal in
            // the pixel loop below.
            m_ImageStream.Write(intToDWord(biWidth), 0, intToDWord(biWidth).Length);
            m_ImageStream.Write(intToDWord(biHeight), 0, intToDWord(biHeight).Length);
            m_ImageStream.Write(intToWord(biPlanes), 0, intToWord(biPlanes).Length);
            m_ImageStream.Write(intToWord(biBitCount), 0, intToWord(biBitCount).Length);
            m_ImageStream.Write(intToDWord(biCompression), 0, intToDWord(biCompression).Length);
            m_ImageStream.Write(intToDWord(biSizeImage), 0, intToDWord(biSizeImage).Length);
            m_ImageStream.Write(intToDWord(biXPelsPerMeter), 0, intToDWord(biXPelsPerMeter).Length);
            m_ImageStream.Write(intToDWord(biYPelsPerMeter), 0, intToDWord(biYPelsPerMeter).Length);
            m_ImageStream.Write(intToDWord(biClrUsed), 0, intToDWord(biClrUsed).Length);
            m_ImageStream.Write(intToDWord(biClrImportant), 0, intToDWord(biClrImportant).Length);

            // write BitColor Table: [0] = Black, [1] = White
            m_ImageStream.Write(nullColorPlane, 0, nullColorPlane.Length);

            // DrawableCopy's result replaces the image for drawing and locking. A null return
            // falls back to the caller's bitmap, and only a non-null copy is disposed here.
            Bitmap converted = DrawableCopy(imageObject);
            imageObject = converted ?? imageObject;
            Graphics gfx = Graphics.FromImage(imageObject);
            gfx.DrawImage(imageObject, 0, 0);

            // Lock source bits
            Rectangle bmpRect = new Rectangle(0, 0, imageObject.Width, imageObject.Height);
            PixelFormat pixelBitFormat = PixelFormat.Format32bppRgb;
            // Locking as Format32bppRgb gives 4 bytes per pixel whatever the source format, so the
            // x * 4 offset below always lands on a pixel.
            BitmapData bmpData = imageObject.LockBits(bmpRect, ImageLockMode.ReadWrite, pixelBitFormat);
            // Create the byte array
            byte[] bmpBytes = new Byte[bmpData.Stride * bmpData.Height];

            // Copy the colored spectrum
            System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, bmpBytes, 0, bmpBytes.Length);
            // The bytes are copied into a managed array before unlocking. bmpData.Stride and
            // Height are fields already read into bmpData and can still be used after UnlockBits.
            imageObject.UnlockBits(bmpData);

            gfx.Dispose();
            if (converted != null)
                converted.Dispose();

            // Scanning through each pixel on source image and perform 1-BPP conversion with threshold
            for (int y = 0; y < height; y++)
            {
                // Loops over the original width and height read at the top, not the possibly
                // replaced bitmap's size.
                for (int x = 0; x < width; x++)
                {
                    // Byte offset of pixel (x, y) in the locked copy: the row start (y times
                    // stride) plus 4 bytes per pixel.
                    int bytePointer = y * bmpData.Stride + x * 4;
                    // The leftmost pixel of each byte goes in the high bit: x = 0 gives 0x80, x =
                    // 7 gives 0x01, and x = 9 gives 0x40 in the next byte.
                    int bitPointer = 128 >> (x & 7);

                    // B-G-R Data Order
                    int blue = bmpBytes[bytePointer];
                    int green = bmpBytes[bytePointer + 1];
                    int red = bmpBytes[bytePointer + 2];

                    // Compares the channel sum with three times the threshold, so no division is
                    // needed. With 128, white (765 > 384) sets the bit and black (0) leaves it
                    // clear.
                    bool isDark = (red + green + blue) > (darknessThreshold * 3);

                    if (isDark)
                    {
                        // Source row y goes to BMP row height - y - 1, so the top row is stored
                        // last. With height 10, y = 0 lands in row 9. x >> 3 picks the byte in
                        // that row.
                        int bufferPointer = (height - y - 1) * tempWidth + (x >> 3);
                        lineBuffer[bufferPointer] |= (byte)bitPointer;
                    }
                }//x
            }//y

            // write image data by filling into lineBuffer
            m_ImageStream.Write(lineBuffer, 0, lineBuffer.Length);

            // The result is the whole BMP file: headers, palette and pixel rows.
            return m_ImageStream.ToArray();
        }

        /// <summary>
        /// Low byte first, and only the low 16 bits are kept: 0x1234 becomes {0x34, 0x12}.
        /// </summary>
        private byte[] intToWord(int parValue)
        {
            return new byte[] { (byte)(parValue & 0xFF), (byte)((parValue >> 8) & 0xFF) };
        }

        /// <summary>
        /// Four bytes, least significant first: 62 becomes {62, 0, 0, 0}.
        /// </summary>
        private byte[] intToDWord(int parValue)
        {
            return new byte[]{(byte)(parValue & 0xFF), 
                                     (byte)((parValue >> 8) & 0xFF), 
                                     (byte)((parValue >> 16) & 0xFF), 
                                     (byte)((parValue >> 24) & 0xFF)};
        }        
    }
}
