/*
 * Builds one page of text drawing commands. Each Write call validates its coordinates against the
 * current page size, then appends a command line such as DrawText(col,row,...) to the inherited
 * document buffer. GetParameterString supplies the middle arguments for each kind of object. The
 * Draw* methods map x/y, color and width onto rows, columns and parameters before delegating.
 * DocumentData wraps the buffered commands in a header (escape prefix, BeginPage, margins,
 * optional page size) and a trailer (EndPage, ESC, EOT). Set the page size before drawing, because
 * positions are checked only at call time.
 */
using System;
using System.IO;

namespace Honeywell.Printer
{
    public class DocumentExPCL_PP : Document
    {
        /// <summary>
        /// Each member's numeric value is used directly as the page width and as the upper bound
        /// for the width and margin setters.
        /// </summary>
        public enum PaperWidthValue
        {
            PaperWidth_384 = 384,
            PaperWidth_576 = 576,
            PaperWidth_834 = 832
        }

        private int m_LeftMargin;
        private int m_TopMargin;
        /// <summary>
        /// Fallback font number written when a parameter's FontIndex is outside 0..99.
        /// </summary>
        private int m_DefaultFont = 3;
        private PaperWidthValue m_PaperWidth = PaperWidthValue.PaperWidth_384;
        /// <summary>
        /// Together with m_PageHeight, this bounds ValidatePosition and is emitted in SetPageSize.
        /// </summary>
        private int m_PageWidth = 384;
        private int m_PageHeight = 4000;

        /// <summary>
        /// The page width is the enum's numeric value. For example, PaperWidth_576 gives PageWidth
        /// 576, PageHeight 4000 and zero margins.
        /// </summary>
        public DocumentExPCL_PP(PaperWidthValue width)
        {
            m_DefaultFont = 3;
            m_PaperWidth = width;
            m_PageWidth = (int)width;
            m_PageHeight = 4000;
            m_LeftMargin = 0;
            m_TopMargin = 0;
        }

        public int DefaultFont
        {
            get { return m_DefaultFont; }
            // The accepted range 0..99 is the same FontIndex range that GetParameterString keeps
            // before falling back to this value.
            set
            {
                if ((value < 0) || (value > 99))
                    throw new ArgumentException(string.Format("Parameter 'value' must be in the range of 0 to 99, a value of {0} was given.", value));

                m_DefaultFont = value;
            }
        }

        public PaperWidthValue PaperWidth
        {
            get { return m_PaperWidth; }
            // This changes only the bound used by later width and margin setters; the current
            // PageWidth and margins keep their values.
            set { m_PaperWidth = value; }
        }

        public int PageWidth
        {
            get { return m_PageWidth; }
            // The width must lie in 0..(int)PaperWidth inclusive, for example 0..384 with the
            // default paper.
            set { SetPageWidth(value, 0, (int)m_PaperWidth); }
        }

        public int PageHeight
        {
            get { return m_PageHeight; }
            // The height must lie in 0..4000 inclusive.
            set { SetPageHeight(value, 0, 4000); }
        }

        public int LeftMargin
        {
            get { return m_LeftMargin; }
            // The margin must lie in 0..(int)PaperWidth inclusive.
            set { SetLeftMargin(value, 0, (int)m_PaperWidth); }
        }

        public int TopMargin
        {
            get { return m_TopMargin; }
            set { SetTopMargin(value, 0, (int)m_PaperWidth); }
        }

        /// <summary>
        /// The width is checked and stored before the height is checked, so an out-of-range height
        /// throws with the new width already applied. SetMargins behaves the same way.
        /// </summary>
        public void SetPageSize(int width, int height)
        {
            SetPageWidth(width, 0, (int)m_PaperWidth);
            SetPageHeight(height, 0, 4000);
        }

        public void SetMargins(int lm, int tm)
        {
            SetLeftMargin(lm, 0, (int)m_PaperWidth);
            SetTopMargin(tm, 0, (int)m_PaperWidth);
        }

        /// <summary>
        /// x becomes the column and y the row, and color true means not inverse.
        /// DrawText(10,20,true,Rotate_0,"Hi") buffers "DrawText(10,20,1,0," followed by a quote,
        /// the font and style tags, then Hi");.
        /// </summary>
        public void DrawText(int x, int y, bool color, ParametersExPCL_PP.RotationAngle angle, string textString)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.IsInverse = !color;
            p.Rotation = angle;
            WriteText(textString, y, x, p);
        }

        public void WriteText(string textString, int row, int col)
        {
            WriteText(textString, row, col, new ParametersExPCL_PP());
        }

        /// <summary>
        /// All checks run before anything is written, so a rejected call leaves the buffer
        /// unchanged. The prefix is ASCII, while the text and the closing characters use the
        /// parameters' TextEncoding.
        /// </summary>
        public void WriteText(string textString, int row, int col, ParametersExPCL_PP parameters)
        {
            ValidatePosition(row, col);

            if (textString == null)
                throw new ArgumentException("Parameter 'textString' was null.");

            if (parameters == null)
                throw new ArgumentException("Parameter 'parameters' was null.");

            // The column is written before the row, so the command reads in x,y order.
            byte[] bs = System.Text.Encoding.ASCII.GetBytes(string.Format("DrawText({0},{1},", col, row));
            m_DocumentStream.Write(bs, 0, bs.Length);

            // This ends with an opening double quote and the inline tags, so the text written next
            // falls inside that quoted string.
            bs = GetParameterString(parameters, PrintObjectType.General);
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(bs, 0, bs.Length);

            // This closes the quoted string and the argument list opened above.
            bs = parameters.TextEncoding.GetBytes("\");");
            m_DocumentStream.Write(bs, 0, bs.Length);
            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }

        /// <summary>
        /// For example, DrawRectangle(10,5,100,50,true,2) sets IsInverse false and thickness 2,
        /// then calls WriteRectangle(5,10,50,100,p). That buffers
        /// "DrawRectangle(10,5,100,50,1,2);".
        /// </summary>
        public void DrawRectangle(int x1, int y1, int x2, int y2, bool color, int width)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.IsInverse = !color;
            p.LineThickness = width;
            WriteRectangle(y1, x1, y2, x2, p);
        }

        public void WriteRectangle(int row1, int col1, int row2, int col2)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            WriteRectangle(row1, col1, row2, col2, p);
        }

        /// <summary>
        /// Both corners are validated. The line parameters end with the thickness and no trailing
        /// comma, so only ");" follows them.
        /// </summary>
        public void WriteRectangle(int row1, int col1, int row2, int col2, ParametersExPCL_PP parameters)
        {
            ValidatePosition(row1, col1);
            ValidatePosition(row2, col2);

            if (parameters == null)
                throw new ArgumentException("Parameter 'parameters' was null.");

            byte[] bs = System.Text.Encoding.ASCII.GetBytes(string.Format("DrawRectangle({0},{1},{2},{3},", col1, row1, col2, row2));
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = GetParameterString(parameters, PrintObjectType.Line);
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = parameters.TextEncoding.GetBytes(string.Format(");"));
            m_DocumentStream.Write(bs, 0, bs.Length);
            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }

        /// <summary>
        /// The line is drawn as a zero-height rectangle, so col+length must not exceed PageWidth.
        /// Row 100, col 20 and length 50 give corners (100,20) and (100,70).
        /// </summary>
        public void WriteHorizontalLine(int row, int col, int length, int thickness)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.LineThickness = thickness;
            WriteRectangle(row, col, row, col + length, p);
        }

        public void WriteHorizontalLine(int row, int col, int length, int thickness, ParametersExPCL_PP parameters)
        {
            // This overwrites LineThickness on the caller's object, and the change persists after
            // the call.
            parameters.LineThickness = thickness;
            WriteRectangle(row, col, row, col + length, parameters);
        }

        /// <summary>
        /// The line is drawn as a zero-width rectangle, so row+length must not exceed PageHeight.
        /// </summary>
        public void WriteVerticalLine(int row, int col, int length, int thickness)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.LineThickness = thickness;
            WriteRectangle(row, col, row + length, col, p);
        }

        public void WriteVerticalLine(int row, int col, int length, int thickness, ParametersExPCL_PP parameters)
        {
            // This overwrites LineThickness on the caller's object.
            parameters.LineThickness = thickness;
            WriteRectangle(row, col, row + length, col, parameters);
        }

        /// <summary>
        /// The font passed on is the default FontIndex of a fresh parameter object. Because height
        /// is a byte, only 0..255 can be requested.
        /// </summary>
        public void DrawBarCode(int x, int y, ParametersExPCL_PP.RotationAngle angle, bool annotate, ParametersExPCL_PP.BarcodeExPCL_PP type, byte height, string textString)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.Rotation = angle;
            p.IsAnnotate = annotate;
            p.BarCodeHeight = height;
            WriteBarCode(type, p.FontIndex, textString, y, x, p);
        }

        public void WriteBarCode(ParametersExPCL_PP.BarcodeExPCL_PP type, int barCodeFont, string textString, int row, int col)
        {
            ParametersExPCL_PP p = new ParametersExPCL_PP();
            p.BarCodeType = type;
            p.FontIndex = barCodeFont;
            WriteBarCode(type, barCodeFont, textString, row, col, p);
        }

        public void WriteBarCode(ParametersExPCL_PP.BarcodeExPCL_PP type, int barCodeFont, string textString, int row, int col, ParametersExPCL_PP parameters)
        {
            ValidatePosition(row, col);

            if (textString == null)
                throw new ArgumentException("Parameter 'textString' was null.");

            if (parameters == null)
                throw new ArgumentException("Parameter 'parameters' was null.");

            // The arguments overwrite the type and font already held by the caller's parameter
            // object, so they take precedence over it.
            parameters.BarCodeType = type;
            parameters.FontIndex = barCodeFont;

            byte[] bs = System.Text.Encoding.ASCII.GetBytes(string.Format("DrawBarcode({0},{1},", col, row));
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = GetParameterString(parameters, PrintObjectType.Barcode);
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = parameters.TextEncoding.GetBytes(textString);
            m_DocumentStream.Write(bs, 0, bs.Length);

            bs = parameters.TextEncoding.GetBytes("\");");
            m_DocumentStream.Write(bs, 0, bs.Length);
            m_DocumentStream.Write(EOL_byte, 0, EOL_byte.Length);
        }

        /// <summary>
        /// Builds the argument run between the coordinates and the text. General writes an inverse
        /// flag and a rotation digit. Line writes an inverse flag and the thickness. Barcode writes
        /// rotation, annotate, type and height. General and Barcode then open a quoted string and
        /// add font and style tags, so the caller must append the text and the closing quote.
        /// </summary>
        private byte[] GetParameterString(ParametersExPCL_PP parameters, PrintObjectType printObjectType)
        {
            byte[] bs;

            MemoryStream ms = new MemoryStream();

            if (printObjectType == PrintObjectType.General)
            {
                // This writes ASCII "0," when inverse and "1," otherwise, so flag 1 means normal
                // drawing.
                if (parameters.IsInverse)
                {
                    bs = new byte[2] { 48, 44 };
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = new byte[2] { 49, 44 };
                    ms.Write(bs, 0, bs.Length);
                }

                // Rotate_0 through Rotate_270 map to "0," through "3,". A rotation outside these
                // four cases writes nothing.
                switch (parameters.Rotation)
                {
                    case ParametersExPCL_PP.RotationAngle.Rotate_0:
                        bs = new byte[2] { 48, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_90:
                        bs = new byte[2] { 49, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_180:
                        bs = new byte[2] { 50, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_270:
                        bs = new byte[2] { 51, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                }
            }

            if (printObjectType == PrintObjectType.Line)
            {
                if (parameters.IsInverse)
                {
                    bs = new byte[2] { 48, 44 };
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = new byte[2] { 49, 44 };
                    ms.Write(bs, 0, bs.Length);
                }

                // There is no trailing comma here because WriteRectangle appends ");" directly
                // after the thickness.
                bs = parameters.TextEncoding.GetBytes(parameters.LineThickness.ToString());
                ms.Write(bs, 0, bs.Length);
            }

            if (printObjectType == PrintObjectType.Barcode)
            {
                switch (parameters.Rotation)
                {
                    case ParametersExPCL_PP.RotationAngle.Rotate_0:
                        bs = new byte[2] { 48, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_90:
                        bs = new byte[2] { 49, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_180:
                        bs = new byte[2] { 50, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.RotationAngle.Rotate_270:
                        bs = new byte[2] { 51, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                }

                // Here "1," means annotation on, the opposite sense from the inverse flag, which
                // writes "1," for normal drawing.
                if (parameters.IsAnnotate)
                {
                    bs = new byte[2] { 49, 44 };
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = new byte[2] { 48, 44 };
                    ms.Write(bs, 0, bs.Length);
                }

                // The five listed types map to "1," through "5,". Any other value writes nothing.
                switch (parameters.BarCodeType)
                {
                    case ParametersExPCL_PP.BarcodeExPCL_PP.Code39:
                        bs = new byte[2] { 49, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.BarcodeExPCL_PP.Code128:
                        bs = new byte[2] { 50, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.BarcodeExPCL_PP.Interleaved2of5:
                        bs = new byte[2] { 51, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.BarcodeExPCL_PP.UPC:
                        bs = new byte[2] { 52, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                    case ParametersExPCL_PP.BarcodeExPCL_PP.Codabar:
                        bs = new byte[2] { 53, 44 };
                        ms.Write(bs, 0, bs.Length);
                        break;
                }

                // The height is written in decimal with a comma, so 80 becomes "80,".
                bs = parameters.TextEncoding.GetBytes(string.Format("{0:d},", (int)parameters.BarCodeHeight));
                ms.Write(bs, 0, bs.Length);
            }

            if ((printObjectType == PrintObjectType.General) || (printObjectType == PrintObjectType.Barcode))
            {
                // ASCII 0x22 is a double quote, which opens the string closed by the "\");" that
                // WriteText and WriteBarCode append.
                ms.WriteByte(0x22);

                // An out-of-range index falls back to DefaultFont. For example, FontIndex -1 with
                // the default of 3 writes "<f=3>".
                if ((parameters.FontIndex < 0) || (parameters.FontIndex > 99))
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("<f={0}>", DefaultFont));
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("<f={0}>", parameters.FontIndex));
                    ms.Write(bs, 0, bs.Length);
                }

                // Bold and underline are always written, as either an opening or a closing tag, so
                // each command states both styles explicitly.
                if (parameters.IsBold)
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("<b>"));
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("</b>"));
                    ms.Write(bs, 0, bs.Length);
                }

                if (parameters.IsUnderline)
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("<u>"));
                    ms.Write(bs, 0, bs.Length);
                }
                else
                {
                    bs = parameters.TextEncoding.GetBytes(string.Format("</u>"));
                    ms.Write(bs, 0, bs.Length);
                }

                // The horizontal and vertical multipliers are written as <w=...><h=...> and close
                // the tag run.
                bs = parameters.TextEncoding.GetBytes(string.Format("<w={0}>", parameters.HorizontalMultiplier));
                ms.Write(bs, 0, bs.Length);

                bs = parameters.TextEncoding.GetBytes(string.Format("<h={0}>", parameters.VerticalMultiplier));
                ms.Write(bs, 0, bs.Length);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Assembles the final output in a fresh stream without changing the buffer, so repeated
        /// calls produce the same framing around the current commands.
        /// </summary>
        protected override byte[] DocumentData()
        {
            byte[] bs;
            MemoryStream documentStream = new MemoryStream();

            // The escape byte is followed by ASCII "PP" (80, 80) and an end of line.
            documentStream.WriteByte(ESC_byte);
            bs = new byte[2] { 80, 80 };
            documentStream.Write(bs, 0, bs.Length);

            documentStream.Write(EOL_byte, 0, EOL_byte.Length);
            bs = System.Text.Encoding.ASCII.GetBytes(string.Format("BeginPage;"));
            documentStream.Write(bs, 0, bs.Length);

            documentStream.Write(EOL_byte, 0, EOL_byte.Length);
            bs = System.Text.Encoding.ASCII.GetBytes(string.Format("SetMargin({0},{1});", m_LeftMargin, m_TopMargin));
            documentStream.Write(bs, 0, bs.Length);

            documentStream.Write(EOL_byte, 0, EOL_byte.Length);
            // The page size line is left out only when both width and height are zero; for
            // example, 384 by 0 is still emitted.
            if ((m_PageWidth != 0) || (m_PageHeight != 0))
            {
                bs = System.Text.Encoding.ASCII.GetBytes(string.Format("SetPageSize({0},{1});", m_PageWidth, m_PageHeight));
                documentStream.Write(bs, 0, bs.Length);
                documentStream.Write(EOL_byte, 0, EOL_byte.Length);
            }

            // Each buffered command already ends with an end of line, so EndPage follows directly.
            bs = m_DocumentStream.ToArray();
            documentStream.Write(bs, 0, bs.Length);

            bs = System.Text.Encoding.ASCII.GetBytes(string.Format("EndPage;"));
            documentStream.Write(bs, 0, bs.Length);

            documentStream.Write(EOL_byte, 0, EOL_byte.Length);
            // The document ends with an escape byte followed by EOT.
            documentStream.WriteByte(ESC_byte);
            documentStream.WriteByte((byte)EOT);

            return documentStream.ToArray();
        }

        /// <summary>
        /// Both bounds are inclusive: with PageWidth 384, column 384 is accepted and 385 throws.
        /// </summary>
        private void ValidatePosition(int row, int col)
        {
            if ((row < 0) || (row > m_PageHeight))
                throw new ArgumentException(string.Format("Parameter 'row' must be an integer from 0 to {0}, a value of {1} was given.", m_PageHeight, row));

            if ((col < 0) || (col > m_PageWidth))
                throw new ArgumentException(string.Format("Parameter 'col' must be an integer from 0 to {0}, a value of {1} was given.", m_PageWidth, col));
        }

        /// <summary>
        /// The four setters below share this inclusive range check and take their bounds from the
        /// caller.
        /// </summary>
        private void SetPageWidth(int value, int lowerBound, int upperBound)
        {
            if ((value < lowerBound) || (value > upperBound))
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));

            m_PageWidth = value;
        }

        private void SetPageHeight(int value, int lowerBound, int upperBound)
        {
            if ((value < lowerBound) || (value > upperBound))
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));

            m_PageHeight = value;
        }

        private void SetLeftMargin(int value, int lowerBound, int upperBound)
        {
            if ((value < lowerBound) || (value > upperBound))
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));

            m_LeftMargin = value;
        }

        private void SetTopMargin(int value, int lowerBound, int upperBound)
        {
            if ((value < lowerBound) || (value > upperBound))
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));

            m_TopMargin = value;
        }
    }
}
