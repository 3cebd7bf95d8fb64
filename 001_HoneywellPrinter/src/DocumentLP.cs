/*
 * Builds a line-print job as bytes. The write methods append escape commands, encoded text and
 * raster images to m_DocumentStream, which is inherited from Document. Each text write is wrapped
 * in formatting commands from GetParameterString and undo commands from GetParameterEndString.
 * WriteImage thresholds a bitmap into 1-bit rows, sends them run-length coded through
 * CompressGraphicLine, and turns blank rows into skip counts. DocumentData then puts a fixed
 * header, optional setup from PageLength, LineSpacing and CharacterRemap, the written body and a
 * closing ESC '@' together.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Honeywell.Printer
{
    public class DocumentLP : Document
    {
        /// <summary>
        /// DocumentData casts the member straight to the byte after ESC 'R', so member order fixes
        /// the codes; USA, being 0, sends no command at all.
        /// </summary>
        public enum CharacterSet
        {
            USA,            //  00H    U.S.A.
            France,         //  01H    France
            Germany,        //  02H    Germany
            UK,             //  03H    U.K.
            Denmark,        //  04H    Denmark
            Sweden,         //  05H    Sweden
            Italy,          //  06H    Italy
            Spain,          //  07H    Spain
        }


        // properties
        private byte m_LineSpacing;

        /// <summary>
        /// Zero means DocumentData emits no page length or font command at the start.
        /// </summary>
        private byte m_FormLength;

        private CharacterSet m_CharacterRemap;

        /// <summary>
        /// DefaultFont is used whenever a ParametersLP has an empty Font, and again in the page
        /// length setup.
        /// </summary>
        public DocumentLP(string fontName)
        {
            m_FontNameLength = 1;
            DefaultFont = fontName;
        }

        /// <summary>
        /// Set the Page Length, number of lines for each page of the print job.
        /// This is only valid for Raster Printers.
        /// </summary>
        public byte PageLength
        {
            get { return m_FormLength; }
            // Only stores the value; it takes effect when DocumentData builds the start block.
            set
            {
                m_FormLength = value;
            }
        }

        /// <summary>
        /// Sets the line spacing for the print job.  1/8 to 12/8
        /// </summary>
        public byte LineSpacing
        {
            get { return m_LineSpacing; }
            // Writes ESC 'A' into the body right away, so a change mid-document applies from that
            // point. DocumentData also prepends the last value set, if it is nonzero.
            set
            {
                m_LineSpacing = value;

                byte[] cmd = { ESC_byte, (byte)'A', value };
                m_DocumentStream.Write(cmd, 0, cmd.Length);
            }
        }

        /// <summary>
        /// Sets the character set of the printer job.
        /// </summary>
        public CharacterSet CharacterRemap
        {
            get { return m_CharacterRemap; }
            // Stored only; DocumentData emits it once at the start.
            set { m_CharacterRemap = value; }
        }

        #region Write Methods
        /// <summary>
        /// Writes text to a Printing Object.
        /// Assumes Carriage Return Position 1.
        /// </summary>
        /// <param name="textString">Text</param>
        public void WriteText(string textString)
        {
            WriteText(textString, new ParametersLP());
        }

        /// <summary>
        /// Writes user defined text to a Printing Object.
        /// </summary>
        /// <param name="textString">Text</param>
        /// <param name="parameters">User Parameters</param>
        public void WriteText(string textString, ParametersLP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Order matters: formatting is set, the text is encoded with parameters.TextEncoding,
            // and the formatting is reset so the next write starts plain.
            byte[] writeArray = GetParameterString(parameters, Document.PrintObjectType.General);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);

            writeArray = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);

            writeArray = GetParameterEndString(parameters, Document.PrintObjectType.General);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);

            // add a \r\n.  IP printers seem to need this
            m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
        }
        /// <summary>
        /// Writes text to a Printing Object.
        /// Assumes Carriage Return Position 1.
        /// </summary>
        /// <param name="textString">Text</param>
        public void WriteTextPartial(string textString)
        {
            WriteTextPartial(textString, new ParametersLP());
        }

        /// <summary>
        /// Writes user defined text to a Printing Object without a carriage return.
        /// </summary>
        /// <param name="textString">Text</param>
        /// <param name="parameters">User Parameters</param>
        public void WriteTextPartial(string textString, ParametersLP parameters)
        {
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }

            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            // Identical to WriteText except that no EOL bytes follow, so the next write continues
            // directly after this text.
            byte[] writeArray = GetParameterString(parameters, Document.PrintObjectType.General);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);

            writeArray = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);

            writeArray = GetParameterEndString(parameters, Document.PrintObjectType.General);
            m_DocumentStream.Write(writeArray, 0, writeArray.Length);
        }

        /// <summary>
        /// Write Image to a Printing Object.
        /// </summary>
        /// <param name="imageObject">Image.</param>
        /// <param name="printHeadWidth">Print head width in dots</param>
        public void WriteImage(Bitmap imageObject, int printHeadWidth)
        {
            WriteImage(imageObject, printHeadWidth, 128);
        }

        /// <summary>
        /// Write Image to a Printing Object.
        /// </summary>
        /// <param name="imageObject">Image.</param>
        /// <param name="printHeadWidth">Print head width in dots</param>
        /// <param name="darknessThreshold">The darkness setting of the image.  Avalue between 0 - 255</param>
        public void WriteImage(Bitmap imageObject, int printHeadWidth, int darknessThreshold)
        {
            // Checks run before anything is written, so a rejected call leaves the document stream
            // unchanged.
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

            byte[] cmd;
            // DrawableCopy may return null, in which case the caller's bitmap itself is drawn and
            // read. Only the converted copy is disposed afterwards.
            Bitmap converted = DrawableCopy(imageObject);
            imageObject = converted ?? imageObject;
            Graphics graphics = Graphics.FromImage(imageObject);
            graphics.DrawImage(imageObject, 0, 0);            //  Overcome a .Net Image bug

            //  Copy the bitmap's raw image data to an array
            BitmapData dataStream = imageObject.LockBits(new Rectangle(0, 0, imageObject.Width, imageObject.Height),
                                       ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
            // Counts blank rows not yet sent; it is a byte, so it is flushed at 255.
            byte stackLineCount = 0;
            int linesPerImage = imageObject.Height;
            int printLineWidth = imageObject.Width;
            // One bit per head dot, rounded up; a 203-dot head gives (203 + 7) / 8 = 26 bytes. The
            // array is reused for every row.
            byte[] rawData = new byte[(printHeadWidth + 7) / 8];
            // Holds the whole locked image: Stride bytes per row, with 4 bytes per pixel in
            // Format32bppRgb.
            byte[] myBytes = new byte[dataStream.Stride * linesPerImage];
            Marshal.Copy(dataStream.Scan0, myBytes, 0, myBytes.Length);
            // The pixels were already copied into myBytes, so the bits can be unlocked before the
            // loop; the loop still reads Stride from dataStream.
            imageObject.UnlockBits(dataStream);
            graphics.Dispose();
            if (converted != null)
                converted.Dispose();

            // ESC 'B' opens the graphics block that ESC 'E' closes after the last row.
            cmd = new byte[] { ESC_byte, (byte)'B', };
            m_DocumentStream.Write(cmd, 0, cmd.Length);

            for (int currentLine = 0; currentLine < linesPerImage; currentLine++)
            {
                bool isBlankLine = true;
                // Steps eight pixels at a time, one output byte per step. Pixels at or past
                // printHeadWidth are dropped, so a wider image is cropped.
                for (int currentDot = 0; currentDot < printLineWidth; currentDot += 8)
                {
                    // Byte offset of the first of these eight pixels: the row start plus 4 bytes
                    // per pixel.
                    int index = currentLine * dataStream.Stride + ((currentDot) * 4);
                    byte nineDotsWide = 0;
                    if (currentDot >= printHeadWidth)
                    {
                        break;
                    }
                    //  Process a 9 bit (8 bit plus space) wide block
                    for (int nextDot = 0; nextDot < 32; nextDot += 4)
                    {
                        bool isDotPrintable = false;
                        // A dot prints when it lies inside the image and the sum of its three
                        // colour bytes is below three times the threshold. With 128, a pixel of
                        // (100,100,100) sums to 300 < 384 and prints, while (200,200,200) does
                        // not.
                        isDotPrintable = ((currentDot + nextDot / 4) < printLineWidth) &&
                            ((myBytes[index + nextDot] + myBytes[index + nextDot + 1] + myBytes[index + nextDot + 2]) < darknessThreshold * 3);
                        // The leftmost pixel goes to bit 7 (128), and the eighth goes to bit 0.
                        nineDotsWide |= (byte)(isDotPrintable ? (128 >> (nextDot / 4)) : 0);
                    }

                    isBlankLine &= nineDotsWide == 0;
                    // Each row writes the same byte positions, so when the image is narrower than
                    // the head, the bytes past it are never written and stay 0.
                    rawData[currentDot >> 3] = nineDotsWide;
                }
                // Blank rows are not sent as data; they are counted, and the count is sent as 'A'
                // n before the next printed row.
                if (!isBlankLine)
                {
                    if (stackLineCount > 0)
                    {
                        cmd = new byte[] { (byte)'A', stackLineCount, };
                        m_DocumentStream.Write(cmd, 0, cmd.Length);
                        stackLineCount = 0;
                    }

                    // write image
                    cmd = CompressGraphicLine(rawData);
                    m_DocumentStream.Write(cmd, 0, cmd.Length);
                }
                else
                {
                    stackLineCount++;
                    // Keeps the byte count from overflowing; 300 blank rows are sent as 'A' 255
                    // followed later by 'A' 45.
                    if (stackLineCount == 255)
                    {
                        cmd = new byte[] { (byte)'A', stackLineCount, };
                        m_DocumentStream.Write(cmd, 0, cmd.Length);
                        stackLineCount = 0;
                    }
                }
            }

            // Blank rows at the bottom of the image are still sent before the block is closed.
            if (stackLineCount > 0)
            {
                cmd = new byte[] { (byte)'A', stackLineCount, };
                m_DocumentStream.Write(cmd, 0, cmd.Length);
                stackLineCount = 0;
            }

            cmd = new byte[] { ESC_byte, (byte)'E', };
            m_DocumentStream.Write(cmd, 0, cmd.Length);
        }

        /// <summary>
        /// Encodes a row as 'G' followed by value-and-count pairs, with counts up to 255. For
        /// example, [0,0,0,5] becomes G 0 3 5 1.
        /// </summary>
        private byte[] CompressGraphicLine(byte[] dataline)
        {
            MemoryStream output = new MemoryStream();

            byte repeatCount = 0;
            byte lastByte = 0;

            output.WriteByte((byte)'G');

            for (int i = 0; i < dataline.Length; i++)
            {
                if (repeatCount == 0)
                {
                    lastByte = dataline[i];
                    output.WriteByte(lastByte);
                    repeatCount++;
                }
                else if ((repeatCount < 255) && (lastByte == dataline[i]))
                {
                    repeatCount++;
                }
                else
                {
                    output.WriteByte(repeatCount);
                    repeatCount = 0;
                    lastByte = dataline[i];
                    output.WriteByte(lastByte);
                    repeatCount++;
                }
            }

            if (repeatCount > 0)
            {
                output.WriteByte(repeatCount);
            }

            // If coding made the row longer, the row is sent raw as 'U' plus the bytes. [1,2,3]
            // would code to 7 bytes against a limit of 4, so it becomes U 1 2 3, and output never
            // exceeds the row length plus one.
            if (output.Length > (dataline.Length + 1))
            {
                output.Close();
                output = new MemoryStream();
                output.WriteByte((byte)'U');
                output.Write(dataline, 0, dataline.Length);
            }

            return output.ToArray();
        }

 
        /// <summary>
        /// Advance to the next page for raster printers.
        /// </summary>
        public void AdvanceToNextPage()
        {
            // Byte 12 is the ASCII form feed control.
            byte ffcol = 12;
            m_DocumentStream.WriteByte(ffcol);
        }

        /// <summary>
        /// Advance to the queue mark for raster printers.
        /// </summary>
        public void AdvanceToQueueMark(int additionalRows)
        {
            // The limit keeps the count within two bytes. It is sent high byte first, so 300 is
            // sent as 1 then 44.
            if (additionalRows < 0 || additionalRows > 65535)
            {
                throw new ArgumentException(string.Format(
                    "Parameter 'additionalRows' must be an integer from 0 to 65535, a value of {0} was given.",
                    additionalRows));
            }

            byte[] cmd;
            byte upper = (byte)((additionalRows >> 8) & 0xFF);
            byte lower = (byte)(additionalRows & 0xFF);

            cmd = new byte[] { ESC_byte, (byte)'Q', upper, lower };
            m_DocumentStream.Write(cmd, 0, cmd.Length);
        }
        #endregion


        #region Helper Methods
        // Call this function to get a string that specifies how text should be formatted.
        private byte[] GetParameterString(ParametersLP parameters, PrintObjectType type)
        {
            // The font command is emitted only for General objects; an empty Font falls back to
            // DefaultFont, and both use Encoding.Default.
            byte[] cmd;
            MemoryStream outputStream = new MemoryStream();

            if (type == PrintObjectType.General)
            {
                if (parameters.Font == "")
                {
                    cmd = new byte[] { ESC_byte, (byte)'w' };
                    outputStream.Write(cmd, 0, cmd.Length);
                    cmd = System.Text.Encoding.Default.GetBytes(DefaultFont);
                    outputStream.Write(cmd, 0, cmd.Length);
                }
                else
                {
                    cmd = new byte[] { ESC_byte, (byte)'w' };
                    outputStream.Write(cmd, 0, cmd.Length);
                    cmd = System.Text.Encoding.Default.GetBytes(parameters.Font);
                    outputStream.Write(cmd, 0, cmd.Length);
                }
            }

            if (parameters.IsInverse)
            {
                cmd = new byte[] { ESC_byte, (byte)'I', (byte)'1' };
                outputStream.Write(cmd, 0, cmd.Length);
            }

            // Only a multiplier of exactly 2 has an effect. Horizontal sets 0x20 and vertical sets
            // 0x10, so both together send 0x30, and other values send no command.
            if (parameters.HorizontalMultiplier == 2 || parameters.VerticalMultiplier == 2)
            {
                byte code = 0x00;
                code |= (byte)(parameters.HorizontalMultiplier == 2 ? 0x20 : 0x00);
                code |= (byte)(parameters.VerticalMultiplier == 2 ? 0x10 : 0x00);


                cmd = new byte[] { ESC_byte, (byte)'!', code };
                outputStream.Write(cmd, 0, cmd.Length);
            }

            return outputStream.ToArray();
        }

        // Call this function to return to the default formatting from a formatted text block
        // This function is useful only for specific tags and not the font tag.
        private byte[] GetParameterEndString(ParametersLP parameters, PrintObjectType type)
        {
            // Resets inverse with ESC 'I' '0' and size with ESC '!' 0, mirroring the commands
            // GetParameterString added for the same parameters.
            byte[] cmd;
            MemoryStream outputStream = new MemoryStream();


            if (parameters.IsInverse)
            {
                cmd = new byte[] { ESC_byte, (byte)'I', (byte)'0' };
                outputStream.Write(cmd, 0, cmd.Length);
            }

            if (parameters.HorizontalMultiplier == 2 || parameters.VerticalMultiplier == 2)
            {
                cmd = new byte[] { ESC_byte, (byte)'!', (byte)'\x00' };
                outputStream.Write(cmd, 0, cmd.Length);
            }

            return outputStream.ToArray();
        }

       
        /// <summary>Create the line print data byte array and return the data array.</summary>
        protected override byte[] DocumentData()
        {
            // Output order is the fixed ESC "EZ{}{LP}" header, the start commands, the written
            // body and then ESC '@'. ToArray copies the body, so the document stream is left
            // unchanged.
            byte[] cmd;
            MemoryStream outputStream = new MemoryStream();
            MemoryStream start = new MemoryStream();
            MemoryStream end = new MemoryStream();

            byte pageLength;
            if (PageLength != 0x00)
            {
                //  Perform the user defined page length.
                //  Note: This may conflict with FORMLENGTHON, which is automatically set with Auto-Gap
                pageLength = PageLength;
                // The default font is selected again before ESC 'C', so the page length command
                // follows a known font.
                cmd = new byte[] { ESC_byte, (byte)'w' };
                start.Write(cmd, 0, cmd.Length);
                cmd = System.Text.Encoding.Default.GetBytes(DefaultFont);
                start.Write(cmd, 0, cmd.Length);
                cmd = new byte[] { ESC_byte, (byte)'C', pageLength };
                start.Write(cmd, 0, cmd.Length);
            }

            byte lineSpacing;
            // This repeats the value even though the LineSpacing setter already wrote it into the
            // body.
            if (LineSpacing != 0x00)
            {
                //  Perform the user defined line spacing.
                lineSpacing = LineSpacing;
                cmd = new byte[] { ESC_byte, (byte)'A', lineSpacing };
                start.Write(cmd, 0, cmd.Length);
            }

            byte characterRemap;
            if (CharacterRemap != CharacterSet.USA)
            {
                //  Perform the user defined character remap.
                characterRemap = (byte)CharacterRemap;
                cmd = new byte[] { ESC_byte, (byte)'R', characterRemap };
                start.Write(cmd, 0, cmd.Length);
            }

            cmd = new byte[] { ESC_byte, (byte)'@' };
            end.Write(cmd, 0, cmd.Length);

            cmd = new byte[] { ESC_byte, (byte)'E', (byte)'Z', (byte)'{', (byte)'}', (byte)'{', (byte)'L', (byte)'P', (byte)'}' };
            outputStream.Write(cmd, 0, cmd.Length);
            cmd = start.ToArray();
            outputStream.Write(cmd, 0, cmd.Length);
            cmd = m_DocumentStream.ToArray();
            outputStream.Write(cmd, 0, cmd.Length);
            cmd = end.ToArray();
            outputStream.Write(cmd, 0, cmd.Length);

            return outputStream.ToArray();
        }
        #endregion
    }
}
