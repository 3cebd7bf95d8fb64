/*
 * Carries the settings a DocumentExPCL_PP element is written with: rotation, line thickness, bar
 * code type, bar code height and annotation, bold, underline and font index, besides the base
 * font, multipliers, inverse flag and encoding. Each property here stores what it is given without
 * any range check.
 */
namespace Honeywell.Printer
{
    /// <summary>
    /// Parameters of an ExPCL page-print element (DocumentExPCL_PP).
    /// </summary>
    public class ParametersExPCL_PP : Parameters
    {
        /// <summary>
        /// Each value is the number of quarter turns, so Rotate_270 is 3.
        /// </summary>
        public enum RotationAngle
        {
            Rotate_0 = 0,
            Rotate_90 = 1,
            Rotate_180 = 2,
            Rotate_270 = 3
        }

        /// <summary>
        /// Numbering starts at 1, so a zero value is no named type.
        /// </summary>
        public enum BarcodeExPCL_PP
        {
            Code39 = 1,
            Code128 = 2,
            Interleaved2of5 = 3,
            UPC = 4,
            Codabar = 5
        }

        private RotationAngle m_Rotation = RotationAngle.Rotate_0;
        private int m_LineThickness = 1;
        private bool m_IsAnnotate = true;
        /// <summary>
        /// A byte, so the height lies in 0-255; it starts at 25.
        /// </summary>
        private byte m_BarCodeHeight = 25;
        private BarcodeExPCL_PP m_BarCodeType = BarcodeExPCL_PP.Code39;
        private bool m_IsBold;
        private bool m_IsUnderline;
        /// <summary>
        /// Starts at 0, which is inside 0-99, so font 0 is used until this is set.
        /// </summary>
        private int m_FontIndex;

        public RotationAngle Rotation { get { return m_Rotation; } set { m_Rotation = value; } }

        public int LineThickness { get { return m_LineThickness; } set { m_LineThickness = value; } }

        public bool IsAnnotate { get { return m_IsAnnotate; } set { m_IsAnnotate = value; } }

        public byte BarCodeHeight { get { return m_BarCodeHeight; } set { m_BarCodeHeight = value; } }

        public BarcodeExPCL_PP BarCodeType { get { return m_BarCodeType; } set { m_BarCodeType = value; } }

        public bool IsBold { get { return m_IsBold; } set { m_IsBold = value; } }

        public bool IsUnderline { get { return m_IsUnderline; } set { m_IsUnderline = value; } }

        /// <summary>
        /// Font of the element; an index outside 0-99 makes the document use its DefaultFont.
        /// </summary>
        public int FontIndex { get { return m_FontIndex; } set { m_FontIndex = value; } }

        public ParametersExPCL_PP() : base() { }
    }
}
