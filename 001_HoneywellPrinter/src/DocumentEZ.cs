/*
 * Holds the job-level settings of an EZ print document and checks them as they are set. The
 * constructor fixes the five-character name length that bar code fonts and image names are checked
 * against. It also records the font used for text that names none. Every numeric setter throws
 * ArgumentException before storing a value outside its range, so DocumentData can format the
 * stored values into the job header without checking them again.
 */
using System;

namespace Honeywell.Printer
{
    public partial class DocumentEZ : Document
    {
        /// <summary>
        /// Chooses the QSTOP option DocumentData emits; Default emits none at all, and None emits
        /// an explicit QSTOPN.
        /// </summary>
        public enum QStop_Setting { Default, Front, Back, Gap, None };
        /// <summary>
        /// Starts at 1, the one quantity for which DocumentData writes no QUANTITY option.
        /// </summary>
        private int m_PrintQuantity = 1;
        private int m_InitialPaperBack;
        private int m_PageLength;
        private bool m_PrintOptimize;
        private QStop_Setting m_QMarkMode;
        /// <summary>
        /// Dot-line count appended to QSTOPT, QSTOPB or QSTOPG; it is ignored for Default and None.
        /// </summary>
        private int m_QMarkDotLines;
        private bool m_LandscapeMode;

        /// <summary>
        /// The name-length rule set here is enforced by WriteBarCode and WriteImage. The font
        /// passed in is used by GetParameterString whenever a text call's parameters have an empty
        /// Font.
        /// </summary>
        public DocumentEZ(string fontName)
        {
            m_FontNameLength = 5;
            this.DefaultFont = fontName;
        }

        public int InitialPaperBackup
        {
            get { return m_InitialPaperBack; }
            set 
            {
                if (value < 0 || value > 8192)
                {
                    throw new ArgumentException(String.Format("Parameter 'dot-lines' must be from 0 to 8192, a value of {0} was given.", value)); 
                }
                this.m_InitialPaperBack = value; 
            }
        }

        public bool IsLandscapeMode
        {
            get { return m_LandscapeMode; }
            set { m_LandscapeMode = value; }
        }

        /// <summary>
        /// Zero, the starting value, makes DocumentData omit the STOP option; any value from 1 to
        /// 8192 is emitted as STOPn.
        /// </summary>
        public int PageLength
        {
            get { return m_PageLength; }
            set 
            {
                if (value < 0 || value > 8192)
                {
                    throw new ArgumentException(String.Format("Parameter 'dot-lines' must be from 0 to 8192, a value of {0} was given.", value));
                }
                this.m_PageLength = value; 
            }
        }

        public int PrintQuantity
        {
            get { return this.m_PrintQuantity; }
            set
            {
                if (value < 1 || value > 255)
                {
                    throw new ArgumentException(String.Format("Parameter 'quantity' must be from 1 to 255, a value of {0} was given.", value)); 
                }
                m_PrintQuantity = value;
            }
        }

        /// <summary>
        /// Picks between QUANTITY and QUANTITYNOPT in the header; it has no effect while
        /// PrintQuantity is 1.
        /// </summary>
        public bool PrintQuantityOptimized
        {
            get { return m_PrintOptimize; }
            set { m_PrintOptimize = value; }
        }

        public int QMarkDotLines
        {
            get { return m_QMarkDotLines; }
            set 
            {
                if (value < 0 || value > 8192)
                {
                    throw new ArgumentException(String.Format("Parameter 'dot-lines' must be from 0 to 8192, a value of {0} was given.", value));
                }
                this.m_QMarkDotLines = value;
            }
        }

        public QStop_Setting QMarkStop
        {
            get { return m_QMarkMode; }
            set { m_QMarkMode = value; }
        }
    
    }
}
