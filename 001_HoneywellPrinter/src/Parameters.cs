using System;
using System.Text;

namespace Honeywell.Printer
{
    /// <summary>
    /// Base of the parameters handed to a document's Write methods: font, size multipliers,
    /// inverse printing and the encoding the text is written in.
    /// </summary>
    public abstract class Parameters
    {
        protected string m_FontName = "";
        protected int m_HorizontalMultiplier = 1;
        protected int m_VerticalMultiplier = 1;
        private bool m_IsInverse;
        private Encoding m_TextEncoding = Encoding.Default;

        protected Parameters()
        {
        }

        public virtual string Font
        {
            get { return m_FontName; }
            set { m_FontName = value; }
        }

        public virtual int HorizontalMultiplier
        {
            get { return m_HorizontalMultiplier; }
            set { m_HorizontalMultiplier = value; }
        }

        public virtual int VerticalMultiplier
        {
            get { return m_VerticalMultiplier; }
            set { m_VerticalMultiplier = value; }
        }

        public bool IsInverse
        {
            get { return m_IsInverse; }
            set { m_IsInverse = value; }
        }

        /// <summary>
        /// Encoding used to turn the text of an element into bytes.
        /// </summary>
        public Encoding TextEncoding
        {
            get { return m_TextEncoding; }
            set { m_TextEncoding = value; }
        }

        /// <summary>
        /// Stores the value when it lies in lowerBound..upperBound; otherwise throws and keeps the
        /// old value.
        /// </summary>
        protected void SetHorizontalMultiplier(int value, int lowerBound, int upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));
            }
            m_HorizontalMultiplier = value;
        }

        protected void SetVerticalMultiplier(int value, int lowerBound, int upperBound)
        {
            if (value < lowerBound || value > upperBound)
            {
                throw new ArgumentException(string.Format("Parameter 'value' must be in the range of {0} to {1}, a value of {2} was given.", lowerBound, upperBound, value));
            }
            m_VerticalMultiplier = value;
        }
    }
}
