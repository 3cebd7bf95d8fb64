using System;
using System.Threading;

namespace Honeywell.Printer.Configuration.ExPCL
{
    /// <summary>
    /// Base of the ExPCL status classes: sends the query and parses the reply, which is a list of
    /// name:value pairs separated by commas and closed by the class's response footer.
    /// </summary>
    [Serializable]
    public abstract class PrinterState_ExPCL : PrinterData_ExPCL
    {
        public void QueryPrinter(int timeout)
        {
            this.Update(timeout);
        }

        public void Update(int timeout)
        {
            if (m_Connection == null) throw new Exception("Connection is null.");
            if (!m_Connection.IsOpen) m_Connection.Open();
            m_Connection.ClearReadBuffer();
            m_Connection.Write(Query);

            // The footer may also occur inside the reply ("P" is both a name and the footer of
            // the memory reply), so the reply is complete only when it ends with the footer.
            string footer = m_QueryResponseFooter ?? "";
            string reply = "";
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeout)
            {
                reply += m_Connection.Read();
                if (footer.Length > 0 && reply.EndsWith(footer)) break;
                Thread.Sleep(50);
            }
            if (footer.Length > 0 && reply.EndsWith(footer))
            {
                reply = reply.Substring(0, reply.Length - footer.Length);
            }
            Update(reply);
        }
    }
}
