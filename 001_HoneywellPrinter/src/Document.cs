using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Honeywell.Printer
{
    /// <summary>
    /// Base of every printer document (DPL, EZ, LP, ExPCL line print and page print). The Write
    /// methods of each document append commands to m_DocumentStream; GetDocumentData returns the
    /// whole job, framed by the document's own DocumentData.
    /// </summary>
    public abstract class Document
    {
        /// <summary>
        /// The kind of object a command describes; the documents pick the parameter fields by it.
        /// </summary>
        public enum PrintObjectType
        {
            General,
            Barcode,
            Image,
            Graphics,
            Line,
            BarCodeQR,
            BarCodeAztec,
            BarCode417
        }

        // Control characters used inside command strings.
        public const char ESC = '\x1B';
        public const char RS = '\x1E';
        public const char GS = '\x1D';
        public const char EOT = '\x04';

        // The same and other control values as bytes, for the byte streams.
        public const byte ESC_byte = 0x1B;
        // Delimiter around the text of an EZ element, as in "@10,20:MF204|TEXT|".
        public const byte MBP_byte = (byte)'|';
        public const byte COLON_byte = (byte)':';
        public static readonly byte[] EOL_byte = { 0x0D, 0x0A };

        /// <summary>
        /// Graphics cannot draw on an indexed image (a monochrome or 256-colour BMP): such an image
        /// gets a full-colour copy, which the caller disposes. Any other image gives null.
        /// </summary>
        protected static Bitmap DrawableCopy(Bitmap image)
        {
            return (image.PixelFormat & PixelFormat.Indexed) != 0 ? new Bitmap(image) : null;
        }

        /// <summary>
        /// Holds the commands written so far; the setters and Write methods append to it.
        /// </summary>
        protected MemoryStream m_DocumentStream = new MemoryStream();

        /// <summary>
        /// Length a font name must have for this document (5 for EZ, 1 for LP); set by the
        /// constructors before DefaultFont.
        /// </summary>
        protected int m_FontNameLength;

        private string m_DefaultFont = "";

        protected Document()
        {
        }

        /// <summary>
        /// Font used where the parameters give none. Its length must be the document's font name
        /// length.
        /// </summary>
        public string DefaultFont
        {
            get { return m_DefaultFont; }
            set
            {
                if (value == null || value.Length != m_FontNameLength)
                {
                    throw new ArgumentException(string.Format("Parameter 'fontName' must be {0} characters in length.", m_FontNameLength));
                }
                m_DefaultFont = value;
            }
        }

        /// <summary>
        /// Drops every command written so far.
        /// </summary>
        public virtual void Clear()
        {
            m_DocumentStream.Seek(0, SeekOrigin.Begin);
            m_DocumentStream.SetLength(0);
        }

        /// <summary>
        /// The complete job as it is sent to the printer.
        /// </summary>
        protected abstract byte[] DocumentData();

        public byte[] GetDocumentData()
        {
            return DocumentData();
        }
    }
}
