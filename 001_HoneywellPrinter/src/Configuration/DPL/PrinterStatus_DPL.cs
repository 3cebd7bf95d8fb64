using System;
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// The printer's status as answered to the DPL status request (SOH A): eight Y/N characters
    /// and a carriage return, one character per condition in the order of the names below.
    /// </summary>
    public class PrinterStatus_DPL : PrinterState_DPL
    {
        public enum PrinterStatus
        {
            Unknown,
            Ready,
            InterpreterBusy,
            PaperOut,
            RibbonOut,
            PrintingBatch,
            BusyPrinting,
            Paused,
            LabelPresented
        }

        // The conditions in the order of the characters of the reply.
        private static readonly string[] m_Conditions =
        {
            "InterpreterBusy", "PaperOut", "RibbonOut", "PrintingBatch",
            "BusyPrinting", "Paused", "LabelPresented", "Reserved"
        };

        public PrinterStatus_DPL(ConnectionBase connection)
        {
            m_QueryDescription = "Printer Status";
            m_Query = "\u0001A";
            m_QueryResponseFooter = "\r";
            m_Connection = connection;

            AddName("InterpreterBusy", "Interpreter Busy");
            AddName("PaperOut", "Paper Out or Fault");
            AddName("RibbonOut", "Ribbon Out or Fault");
            AddName("PrintingBatch", "Printing Batch");
            AddName("BusyPrinting", "Busy Printing");
            AddName("Paused", "Printer Paused");
            AddName("LabelPresented", "Label Presented");
            AddName("Reserved", "Reserved");
        }

        /// <summary>
        /// Ready when no condition is set; otherwise the first condition that stops printing,
        /// faults before pauses before work in progress. Unknown when the last reply was not valid.
        /// </summary>
        public PrinterStatus CurrentStatus
        {
            get
            {
                if (!Valid) return PrinterStatus.Unknown;
                PrinterStatus[] order =
                {
                    PrinterStatus.PaperOut, PrinterStatus.RibbonOut, PrinterStatus.Paused,
                    PrinterStatus.LabelPresented, PrinterStatus.BusyPrinting,
                    PrinterStatus.PrintingBatch, PrinterStatus.InterpreterBusy
                };
                foreach (PrinterStatus status in order)
                {
                    if (Parse_boolean(status.ToString(), "Y", "N")) return status;
                }
                return PrinterStatus.Ready;
            }
        }

        /// <summary>
        /// Reads the eight status characters; a reply with fewer, or with another character than
        /// Y or N, gives no values, so Valid is false.
        /// </summary>
        protected override Dictionary<string, NameValue> QuerySettings(string queryResults)
        {
            Dictionary<string, NameValue> updatedNameValuePairs = new Dictionary<string, NameValue>();
            string flags = queryResults.Trim('\r', '\n', ' ');
            if (flags.Length < m_Conditions.Length) return updatedNameValuePairs;
            flags = flags.Substring(flags.Length - m_Conditions.Length);
            foreach (char flag in flags)
            {
                if (flag != 'Y' && flag != 'N') return updatedNameValuePairs;
            }
            for (int i = 0; i < m_Conditions.Length; i++)
            {
                updatedNameValuePairs.Add(m_Conditions[i], new NameValue(m_Conditions[i], flags[i].ToString()));
            }
            return updatedNameValuePairs;
        }
    }
}
