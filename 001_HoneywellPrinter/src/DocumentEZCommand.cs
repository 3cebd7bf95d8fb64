/*
 * Turns drawing calls into text command records appended to the shared m_DocumentStream, and wraps
 * the collected records in a job block. Each public Write method has a short overload that builds
 * a ParametersEZ, sometimes with preset multipliers, and delegates to the full overload. The full
 * overload validates the position and its arguments first and throws ArgumentException before
 * writing anything, so a call rejected by these checks adds no bytes. It then writes "@row,col:",
 * an object keyword or name, the option suffix from GetParameterString, any data between MBP_byte
 * delimiters, and an EOL. DocumentData later prefixes the job header options to the collected
 * records and closes the block.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Honeywell.Printer
{
    public partial class DocumentEZ : Document
    {

        /// <summary>
        /// Uses a fresh ParametersEZ, so the font, rotation, alignment and multipliers are whatever
        /// ParametersEZ starts with.
        /// </summary>
        public void WriteText(string textString, int row, int col)
        {
            this.WriteText(textString, row, col, new ParametersEZ());
        }

        /// <summary>
        /// The record has no keyword: GetParameterString puts the font name right after the colon.
        /// The text itself is encoded with parameters.TextEncoding, while the position prefix is
        /// always ASCII.
        /// </summary>
        public void WriteText(string textString, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:", row, col));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            commandString = this.GetParameterString(parameters, PrintObjectType.General);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            commandString = parameters.TextEncoding.GetBytes(textString);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            // Bold is done by overprinting. An identical record is written one row down and one
            // column right, so text at 100,50 is also printed at 101,51. No EOL separates the two
            // records; the second "@" follows the first closing MBP_byte directly.
            if (parameters.IsBold)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:", row+1, col+1));
                this.m_DocumentStream.Write(commandString, 0, commandString.Length);
                commandString = this.GetParameterString(parameters, PrintObjectType.General);
                this.m_DocumentStream.Write(commandString, 0, commandString.Length);
                this.m_DocumentStream.WriteByte(Document.MBP_byte);
                commandString = parameters.TextEncoding.GetBytes(textString);
                this.m_DocumentStream.Write(commandString, 0, commandString.Length);
                this.m_DocumentStream.WriteByte(Document.MBP_byte);
            }
            // One EOL ends the object, after the bold copy when there is one.
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
            return;
        }

        public void WriteHorizontalLine(int row, int col, int length, int thickness)
        {
            this.WriteHorizontalLine(row, col, length, thickness, new ParametersEZ());
        }

        /// <summary>
        /// Length and thickness must be 1 to 8192, so zero is rejected, unlike row and col, which
        /// may be 0.
        /// </summary>
        public void WriteHorizontalLine(int row, int col, int length, int thickness, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (length < 1 || length > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'length' must be an integer from 1 to 8192, a value of {0} was given.", length));
            }
            if (thickness < 1 || thickness > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'thickness' must be an integer from 1 to 8192, a value of {0} was given.", thickness));
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            // For example, row 10, col 20, length 300 and thickness 4 give "@10,20:HLINE,L300,T4".
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:HLINE,L{2},T{3}",
                row, col, length, thickness));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            // The Line type emits no font, but it still adds inverse, rotation, alignment and
            // HM/VM values that differ from 1.
            commandString = this.GetParameterString(parameters, PrintObjectType.Line);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            // A single MBP_byte closes the options; lines carry no data field.
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
            return;
        }

        public void WriteVerticalLine(int row, int col, int length, int thickness)
        {
            this.WriteVerticalLine(row, col, length, thickness, new ParametersEZ());
        }

        /// <summary>
        /// Identical to WriteHorizontalLine except for the VLINE keyword.
        /// </summary>
        public void WriteVerticalLine(int row, int col, int length, int thickness, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (length < 1 || length > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'length' must be an integer from 1 to 8192, a value of {0} was given.", length));
            }
            if (thickness < 1 || thickness > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'thickness' must be an integer from 1 to 8192, a value of {0} was given.", thickness));
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            byte[] commandString;
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:VLINE,L{2},T{3}",
                row, col, length, thickness));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            commandString = this.GetParameterString(parameters, PrintObjectType.Line);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }


        /// <summary>
        /// Presets HorizontalMultiplier 2 and VerticalMultiplier 10, which GetParameterString emits
        /// for bar codes as ",W2,H10".
        /// </summary>
        public void WriteBarCode(string bcFont, string textString,
            int row, int col)
        {
            ParametersEZ param = new ParametersEZ();
            param.HorizontalMultiplier = 2;
            param.VerticalMultiplier = 10;
            this.WriteBarCode(bcFont, textString, row, col, param);
        }

        public void WriteBarCode(string bcFont, string textString, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            // The font must be exactly m_FontNameLength characters, which the constructor sets to
            // 5. A null font is rejected by the same test.
            if (bcFont == null || bcFont.Length != m_FontNameLength)
            {
                throw new ArgumentException(String.Format("Parameter 'bcFont' must be {0} characters in length.", m_FontNameLength));
            }
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            // The bar code font name follows the colon directly, with no keyword in front of it.
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:{2}", row, col, bcFont));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            commandString = this.GetParameterString(parameters, PrintObjectType.Barcode);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            commandString = parameters.TextEncoding.GetBytes(textString);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
        }


        /// <summary>
        /// Presets both multipliers to 2, which is emitted as ",W2,H2".
        /// </summary>
        public void WriteBarCodeGS1DataBar(string GS1Font, string primaryData, string compositeData, int pixelMultiplier,
            int sepRowHt, int xcut, int ycut, int segPerRow, int row, int col)
        {
            ParametersEZ param = new ParametersEZ();
            param.HorizontalMultiplier = 2;
            param.VerticalMultiplier = 2;
            this.WriteBarCodeGS1DataBar(GS1Font, primaryData, compositeData, pixelMultiplier,
            sepRowHt, xcut, ycut, segPerRow, row, col, param);
        }

        public void WriteBarCodeGS1DataBar(string GS1Font, string primaryData, string compositeData, int pixelMultiplier,
            int sepRowHt, int xcut, int ycut, int segPerRow, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            // Only these six names are accepted, and the comparison is case-sensitive.
            if (GS1Font != "GS1TR" && GS1Font != "GS1ST" && GS1Font != "GS1SO" &&
                GS1Font != "GS1LM" && GS1Font != "GS1EX" && GS1Font != "GSONE")
            {
                throw new ArgumentException("Parameter 'GS1Font' must be GS1TR,GS1ST, GS1SO, GS1LM, GS1EX, GSONE. Value given was " + GS1Font);
            }
            if (pixelMultiplier < 1 || pixelMultiplier > 5)
            {
                throw new ArgumentException("Parameter 'pixelMultiplier' must be between 1-5. Value given was " + pixelMultiplier.ToString());
            }
            // The separator row height is bounded by pixelMultiplier. With pixelMultiplier 3,
            // sepRowHt may be 3 to 6, and xcut and ycut may be 0 to 2.
            if (sepRowHt < pixelMultiplier || sepRowHt > (2 * pixelMultiplier))
            {
                throw new ArgumentException("Parameter 'sepRowHt' must be between 1x pixelMultiplier value and 2x pixelMultiplier value. Value given was " + sepRowHt.ToString());
            }
            // When pixelMultiplier is 1, the upper bound is 0, so both xcut and ycut must be 0.
            if (xcut < 0 || xcut > (pixelMultiplier - 1))
            {
                throw new ArgumentException("Parameter 'xcut' must be between 0 and pixelMultiplier value. Value given was " + xcut.ToString());
            }
            if (ycut < 0 || ycut > (pixelMultiplier - 1))
            {
                throw new ArgumentException("Parameter 'ycut' must be between 0 and pixelMultiplier value. Value given was " + ycut.ToString());
            }
            // segPerRow must be even and between 0 and 22: 7 and 24 are rejected, while 0 is
            // accepted.
            if ((segPerRow % 2) != 0 || segPerRow < 0 || segPerRow > 22)
            {
                throw new ArgumentException("Parameter 'segPerRow' must be even and no greater than 22. Value given was " + segPerRow.ToString());
            }
            // The minimum of 4 segments applies only to GS1EX with non-empty composite data.
            // Without composite data, 0 or 2 passes.
            if (GS1Font == "GS1EX" && segPerRow < 4 && compositeData != null && compositeData.Length > 0)
            {
                throw new ArgumentException("Parameter 'segPerRow' must be at least 4 for GS1 Expanded Barcode. Value given was " + segPerRow.ToString());
            }
            if (primaryData == null)
            {
                throw new ArgumentException("Parameter 'primaryData' was null.");
            }
            else
            {
                // GS1EX accepts letters, digits and the listed punctuation at any length. Every
                // other symbology accepts only digits, up to 13 of them. Both patterns use "*", so
                // an empty string passes.
                if (GS1Font == "GS1EX")
                {
                    if (!Regex.IsMatch(primaryData, "^[a-zA-Z0-9\\!\"\'%\\&\\*\\+,\\-\\./:;\\<\\=\\>\\?]*$"))
                    {
                        throw new ArgumentException("Parameter 'primaryData' must contain only alphanumeric characters or certain special characters.  Value given was " + primaryData.ToString());
                    }
                }
                else
                {
                   if (!Regex.IsMatch(primaryData, "^[0-9]*$") || (primaryData.Length) > 13)
                    {
                        throw new ArgumentException("Parameter 'primaryData' must be numeric and no longer than 13 digits. Value given was " + primaryData.ToString());
                    }
                }
            }
            // The 120-character combined cap is checked only when compositeData is non-null. With
            // null composite data, a GS1EX primary string has no length limit here.
            if (compositeData != null)
            {
                if (compositeData.Length > 0 && !Regex.IsMatch(compositeData, "^[a-zA-Z0-9\\!\"\'%\\&\\*\\+,\\-\\./:;\\<\\=\\>\\?]*$"))
                {
                    throw new ArgumentException("Parameter 'compositeData' must be alphanumeric. Value given was " + compositeData.ToString());
                }
                if ((primaryData.Length + compositeData.Length) > 120)
                {
                    throw new ArgumentException("Parameters 'compositeData' and 'primaryData' must not exceed 120 characters combined. Combined length was " + (primaryData.Length + compositeData.Length));
                }
            }

            byte[] commandString;
            // The output order differs from the parameter order: SEGR comes before XCUT. For
            // example, GS1ST with pixelMultiplier 2, sepRowHt 3, segPerRow 0, xcut 1 and ycut 1
            // gives "GS1ST,PXLM2,SEPH3,SEGR0,XCUT1,YCUT1".
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:{2},PXLM{3},SEPH{4},SEGR{5},XCUT{6},YCUT{7}",
                row, col, GS1Font, pixelMultiplier, sepRowHt, segPerRow, xcut, ycut));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);

            commandString = this.GetParameterString(parameters, PrintObjectType.Barcode);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);

            // Primary and composite data share one MBP_byte-delimited field.
            commandString = parameters.TextEncoding.GetBytes(primaryData);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);

            // Composite data is written only when it is non-empty, preceded by a single separator
            // byte. Null and "" therefore produce the same output.
            if (compositeData != null && compositeData != "")
            {
                this.m_DocumentStream.WriteByte(42);

                commandString = parameters.TextEncoding.GetBytes(compositeData);
                this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            }
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
        }

        /// <summary>
        /// Sets HorizontalMultiplier 5, emitted as ",XDIM5". VerticalMultiplier is never emitted
        /// for QR.
        /// </summary>
        public void WriteBarCodeQRCode(string textString, int errorCorrectionLevel, int mask, int mode, int row, int col)
        {
            ParametersEZ param = new ParametersEZ();
            param.HorizontalMultiplier = 5;
            this.WriteBarCodeQRCode(textString, errorCorrectionLevel, mask, mode, row, col, param);
            return;
        }

        public void WriteBarCodeQRCode(string textString, int errorCorrectionLevel, int mask, int mode, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            // The level must be 1 to 4 and the mask 0 to 9. mode is not range-checked.
            if (errorCorrectionLevel < 1 || errorCorrectionLevel > 4) 
            {
                throw new ArgumentException("Parameter 'errorCorrectionLevel' must be between 1 and 4. Value given was " + errorCorrectionLevel + ".");
            }
            if (mask < 0 || mask > 9) 
            {
                throw new ArgumentException("Parameter 'mask' must be between 0 and 9. Value given was " + mask + ".");
            }

            byte[] commandString;
            // The level and mask are joined with no separator, so level 2 with mask 7 gives
            // "SECURITY27". Because both are single digits, the pair is always exactly two
            // characters.
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:QR_BC,SECURITY{2}{3}", row, col, errorCorrectionLevel, mask));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
           
            commandString = this.GetParameterString(parameters, PrintObjectType.BarCodeQR);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);

            // Only mode 1 appends ",FLAG", placed after the XDIM option and before the opening
            // MBP_byte. Any other mode adds nothing.
            if (mode == 1)
            {
                commandString = parameters.TextEncoding.GetBytes(",FLAG");
                this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            }

            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            commandString = parameters.TextEncoding.GetBytes(textString);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
        }

        /// <summary>
        /// Sets HorizontalMultiplier 5, emitted as ",XDIM5".
        /// </summary>
        public void WriteBarCodeAztec(string text, int errorCorrectionLevel, int row, int col)
        {
            ParametersEZ param = new ParametersEZ();
            param.HorizontalMultiplier = 5;
            this.WriteBarCodeAztec(text, errorCorrectionLevel, row, col, param);
            return;
        }

        public void WriteBarCodeAztec(string text, int errorCorrectionLevel, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if(text == null)
            {
                throw new ArgumentException("Parameter 'text' was null.");
            }
            if(parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }
            // The value passes if it falls in 0 to 99, 101 to 104, or 201 to 232. For example,
            // 100, 105, 150 and 233 are rejected.
            if (((errorCorrectionLevel < 0) || (errorCorrectionLevel > 99)) && ((errorCorrectionLevel < 101) || (errorCorrectionLevel > 104)) && ((errorCorrectionLevel < 201) || (errorCorrectionLevel > 232)))
            {
                throw new ArgumentException("Parameter 'errorCorrectionLevel' must be between 1-99, 101-104, or 201-232.");  
            }

            byte[] commandString;
            // The level is written unchanged, so 203 gives "AZTEC,SECURITY203".
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:AZTEC,SECURITY{2}", row, col, errorCorrectionLevel));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);

            commandString = this.GetParameterString(parameters, PrintObjectType.BarCodeAztec);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);

            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            commandString = parameters.TextEncoding.GetBytes(text);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
        }

        /// <summary>
        /// Presets multipliers 2 and 10, which become ",XDIM2,YDIM10" for PDF417.
        /// </summary>
        public void WriteBarCodePDF417(string textString, int row, int col, int dataColumns, int redundancyLevel)
        {
            ParametersEZ param = new ParametersEZ();
            param.HorizontalMultiplier = 2;
            param.VerticalMultiplier = 10;
            this.WriteBarCodePDF417(textString, row, col, dataColumns, redundancyLevel, param);
            return;
        }

        public void WriteBarCodePDF417(string textString, int row, int col,
            int dataColumns, int redundancyLevel, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (textString == null)
            {
                throw new ArgumentException("Parameter 'textString' was null.");
            }
            // dataColumns must be 1 to 255, and redundancyLevel 1 to 8.
            if (dataColumns < 1 || dataColumns > 255)
            {
                throw new ArgumentException(String.Format("Parameter 'dataColumns' must be an integer from 1 to 255, a value of {0} was given.", dataColumns));
            }
            if (redundancyLevel < 1 || redundancyLevel > 8)
            {
                throw new ArgumentException(String.Format("Parameter 'redundancyLevel' must be an integer from 1 to 8, a value of {0} was given.", redundancyLevel));
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            // For example, 4 columns at level 3 give "PD417,COLUMNS4,SECURITY3".
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:PD417,COLUMNS{2},SECURITY{3}", row, col, dataColumns, redundancyLevel));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            // The BarCode417 type always emits both XDIM and YDIM, even when they are 1.
            commandString = this.GetParameterString(parameters, PrintObjectType.BarCode417);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            commandString = parameters.TextEncoding.GetBytes(textString);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(Document.EOL_byte, 0, Document.EOL_byte.Length);
            return;
        }

        public void WriteImage(string imageName, int row, int col)
        {
            this.WriteImage(imageName, row, col, new ParametersEZ());
        }

        /// <summary>
        /// The image name must be exactly m_FontNameLength characters and, like a bar code font,
        /// follows the colon directly. Images carry no data field: one MBP_byte closes the options.
        /// </summary>
        public void WriteImage(string imageName, int row, int col, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (imageName == null)
            {
                throw new ArgumentException("Parameter 'imageName' was null.");
            }
            if (imageName.Length != m_FontNameLength)
            {
                throw new ArgumentException(String.Format("Parameter 'imageName' must be {0} characters long.", m_FontNameLength));
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:{2}", 
                row, col, imageName));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            // The Image type adds inverse, rotation, alignment and HM/VM values that differ from
            // 1, but no font.
            commandString = this.GetParameterString(parameters, PrintObjectType.Image);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }

        public void WriteInverseRegion(int row, int col, int width, int height)
        {
            this.WriteInverseRegion(row, col, width, height, new ParametersEZ());
        }

        /// <summary>
        /// Width is emitted as L and height as T after INVRS. The region uses the Line option type,
        /// so it takes the same suffix as lines.
        /// </summary>
        public void WriteInverseRegion(int row, int col, int width, int height, ParametersEZ parameters)
        {
            this.ValidatePosition(row, col);
            if (width < 1 || width > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'width' must be an integer from 1 to 8192, a value of {0} was given.", width));
            }
            if (height < 1 || height > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'height' must be an integer from 1 to 8192, a value of {0} was given.", height));
            }
            if (parameters == null)
            {
                throw new ArgumentException("Parameter 'parameters' was null.");
            }

            byte[] commandString;
            commandString = Encoding.ASCII.GetBytes(String.Format("@{0},{1}:INVRS,L{2},T{3}",
                row, col, width, height));
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            commandString = this.GetParameterString(parameters, PrintObjectType.Line);
            this.m_DocumentStream.Write(commandString, 0, commandString.Length);
            this.m_DocumentStream.WriteByte(Document.MBP_byte);
            this.m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }
    
        /// <summary>
        /// Every full overload calls this first. Both coordinates are accepted from 0 to 8192
        /// inclusive.
        /// </summary>
        private void ValidatePosition(int row, int col)
        {
            if (row < 0 || row > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'row' must be an integer from 0 to 8192, a value of {0} was given.", row));
            }
            if (col < 0 || col > 8192)
            {
                throw new ArgumentException(String.Format("Parameter 'col' must be an integer from 0 to 8192, a value of {0} was given.", col));
            }
        }

        /// <summary>
        /// Builds the option suffix in a fixed order: font (General only), ",I", rotation,
        /// alignment, then size. Every option starts with a comma except the font, which sits right
        /// after the caller's colon.
        /// </summary>
        private byte[] GetParameterString(ParametersEZ parameters, PrintObjectType type)
        {
            byte[] commandString;
            MemoryStream commandStream = new MemoryStream();
            if (type == PrintObjectType.General)
            {
                // An empty Font falls back to DefaultFont. The font name is encoded with
                // Encoding.Default, unlike the ASCII options.
                if (parameters.Font == "")
                {
                    commandString = Encoding.Default.GetBytes(this.DefaultFont);
                }
                else
                {
                    commandString = Encoding.Default.GetBytes(parameters.Font);
                }
                commandStream.Write(commandString, 0, commandString.Length);
       
            }
            // ",I" is emitted only for text, images, lines and inverse regions; bar code types
            // ignore IsInverse.
            if ((type == PrintObjectType.General) || (type == PrintObjectType.Image) || (type == PrintObjectType.Line))
            {
                if (parameters.IsInverse == true)
                {
                    commandString = Encoding.ASCII.GetBytes(",I");
                    commandStream.Write(commandString, 0, commandString.Length);
                }
            }
            // Any Rotation value other than the three listed emits nothing.
            switch (parameters.Rotate)
            {
                case ParametersEZ.Rotation.Rotate_90:
                    commandString = Encoding.ASCII.GetBytes(",ROT90");
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case ParametersEZ.Rotation.Rotate_180:
                    commandString = Encoding.ASCII.GetBytes(",ROT180");
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case ParametersEZ.Rotation.Rotate_270:
                    commandString = Encoding.ASCII.GetBytes(",ROT270");
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
            }
            // Left emits nothing, as does any value not listed here.
            switch (parameters.Align)
            {
                case ParametersEZ.Alignment.Center:
                    commandString = Encoding.ASCII.GetBytes(",CENTER");
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case ParametersEZ.Alignment.Right:
                    commandString = Encoding.ASCII.GetBytes(",RIGHT");
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case ParametersEZ.Alignment.Left:
                    break;
            }
            // Text, images and lines emit the same ",HMn" and ",VMn" options, each only when its
            // value differs from 1. For example, HM 2 with VM 1 gives ",HM2".
            if (type == PrintObjectType.General || type == PrintObjectType.Image)
            {
                if (parameters.HorizontalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",HM{0}", parameters.HorizontalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
                if (parameters.VerticalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",VM{0}", parameters.VerticalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
            }
            else if (type == PrintObjectType.Line)
            {
                if (parameters.HorizontalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",HM{0}", parameters.HorizontalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
                if (parameters.VerticalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",VM{0}", parameters.VerticalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
            }
            else if (type == PrintObjectType.Barcode)
            {
                if (parameters.HorizontalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",W{0}", parameters.HorizontalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
                if (parameters.VerticalMultiplier != 1)
                {
                    commandString = Encoding.ASCII.GetBytes(String.Format(",H{0}", parameters.VerticalMultiplier));
                    commandStream.Write(commandString, 0, commandString.Length);
                }
            }
            else if (type == PrintObjectType.BarCodeQR || type == PrintObjectType.BarCodeAztec)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",XDIM{0}", parameters.HorizontalMultiplier));
                commandStream.Write(commandString, 0, commandString.Length);
            }
            else if (type == PrintObjectType.BarCode417)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",XDIM{0}", parameters.HorizontalMultiplier));
                commandStream.Write(commandString, 0, commandString.Length);
                commandString = Encoding.ASCII.GetBytes(String.Format(",YDIM{0}", parameters.VerticalMultiplier));
                commandStream.Write(commandString, 0, commandString.Length);
            }

            return commandStream.ToArray();
        }

        /// <summary>
        /// Wraps the collected object records as ESC, "EZ{PRINT", the header options, COLON_byte,
        /// EOL, the records, "}" and EOL. Options with default values are omitted, so with every
        /// setting at its starting value the header is just "EZ{PRINT".
        /// </summary>
        protected override byte[] DocumentData()
        {
            byte[] commandString;
            MemoryStream commandStream = new MemoryStream();

            commandStream.WriteByte(ESC_byte);//Write the ESC command
            commandString = Encoding.ASCII.GetBytes("EZ{PRINT");//Write the start of command block
            commandStream.Write(commandString, 0, commandString.Length);

            // The default of 0 omits BACK entirely.
            if (this.InitialPaperBackup > 0)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",BACK{0}", this.InitialPaperBackup));//Write number of initial paper backup
                commandStream.Write(commandString, 0, commandString.Length);
            }
            // Default adds nothing. The other three searches append QMarkDotLines even when it is
            // 0, as in ",QSTOPT0".
            switch (this.QMarkStop)
            {
                case QStop_Setting.Front:
                    commandString = Encoding.ASCII.GetBytes(String.Format(",QSTOPT{0}", this.QMarkDotLines));//Search for Front Q Mark position
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case QStop_Setting.Back:
                    commandString = Encoding.ASCII.GetBytes(String.Format(",QSTOPB{0}", this.QMarkDotLines));//Search for Back Q Mark position
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case QStop_Setting.Gap:
                    commandString = Encoding.ASCII.GetBytes(String.Format(",QSTOPG{0}", this.QMarkDotLines));//Search for Gap between labels
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
                case QStop_Setting.None:
                    commandString = Encoding.ASCII.GetBytes(",QSTOPN");//Do not search for any position
                    commandStream.Write(commandString, 0, commandString.Length);
                    break;
            }
            // A quantity of 1 emits nothing, whatever the optimization flag. A quantity of 3 gives
            // ",QUANTITY3" when optimized and ",QUANTITYNOPT3" otherwise.
            if (this.PrintQuantity != 1 && this.PrintQuantityOptimized == true)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",QUANTITY{0}", this.PrintQuantity));
                commandStream.Write(commandString, 0, commandString.Length);
            }
            else if (this.PrintQuantity != 1 && this.PrintQuantityOptimized == false)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",QUANTITYNOPT{0}", this.PrintQuantity));
                commandStream.Write(commandString, 0, commandString.Length);
            }
            // This rotation applies to the whole job, separate from the per-object rotation that
            // GetParameterString emits.
            if (this.IsLandscapeMode == true)
            {
                commandString = Encoding.ASCII.GetBytes(",ROT270");
                commandStream.Write(commandString, 0, commandString.Length);
            }
            if (this.PageLength != 0)
            {
                commandString = Encoding.ASCII.GetBytes(String.Format(",STOP{0}", this.PageLength));
                commandStream.Write(commandString, 0, commandString.Length);
            }

            // For example, quantity 3 optimized with PageLength 400 gives
            // "EZ{PRINT,QUANTITY3,STOP400" before COLON_byte and the EOL.
            commandStream.WriteByte(COLON_byte);
            commandStream.Write(EOL_byte, 0, EOL_byte.Length);
            // The body is every record the Write methods have appended to m_DocumentStream so far,
            // in call order.
            commandString = this.m_DocumentStream.ToArray();
            commandStream.Write(commandString, 0, commandString.Length);
            // Closes the block that the "{" in the header opened.
            commandStream.WriteByte((byte)'}');
            commandStream.Write(EOL_byte, 0, EOL_byte.Length);
            return commandStream.ToArray();
        }
    }
}
