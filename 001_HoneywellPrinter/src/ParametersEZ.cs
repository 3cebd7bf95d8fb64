namespace Honeywell.Printer
{
    /// <summary>
    /// Parameters of an EZ element (DocumentEZ): rotation, alignment and bold on top of the base
    /// members.
    /// </summary>
    public class ParametersEZ : Parameters
    {
        public enum Rotation : int
        {
            Rotate_0 = 0,
            Rotate_90 = 1,
            Rotate_180 = 2,
            Rotate_270 = 3
        }

        public enum Alignment : int
        {
            Left = 0,
            Center = 1,
            Right = 2
        }

        private Rotation m_Rotation = Rotation.Rotate_0;
        private Alignment m_Alignment = Alignment.Left;
        private bool m_IsBold;

        public Rotation Rotate { get { return m_Rotation; } set { m_Rotation = value; } }

        public Alignment Align { get { return m_Alignment; } set { m_Alignment = value; } }

        /// <summary>
        /// Bold text is printed twice, the second time one dot lower and to the right.
        /// </summary>
        public bool IsBold { get { return m_IsBold; } set { m_IsBold = value; } }

        public ParametersEZ() : base() { }
    }
}
