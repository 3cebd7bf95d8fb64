using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// Base of every DPL configuration class: sends the query over the connection and parses the
    /// reply. Two reply shapes are read:
    /// <para>keyed list (the Kc groups): "name:value;name:value;...", ended by a carriage return;</para>
    /// <para>memory modules (a class with its own query): sections, each opened by a line
    /// "name:" (for example "G:" or "Internal Fonts:"), whose lines up to the next section become
    /// the section's value. Lines end with a carriage return.</para>
    /// </summary>
    [Serializable]
    public abstract class PrinterState_DPL : PrinterData_DPL
    {
        public void QueryPrinter(int timeout)
        {
            this.Update(timeout);
        }

        /// <summary>
        /// Sends the query and reads the reply up to the response footer (a carriage return when
        /// the class sets none; an empty footer reads for the whole timeout).
        /// </summary>
        public void Update(int timeout)
        {
            if (m_Connection == null) throw new Exception("Connection is null.");
            if (!m_Connection.IsOpen) m_Connection.Open();
            m_Connection.ClearReadBuffer();
            m_Connection.Write(Query);
            Update(m_Connection.Read(m_QueryResponseFooter ?? "\r", timeout));
        }

        protected override Dictionary<string, NameValue> QuerySettings(string queryResults)
        {
            Dictionary<string, NameValue> updatedNameValuePairs = new Dictionary<string, NameValue>();

            if (!string.IsNullOrEmpty(m_QueryResponseHeader))
            {
                int startOfResponse = queryResults.IndexOf(m_QueryResponseHeader);
                if (startOfResponse == -1) return updatedNameValuePairs;
                queryResults = queryResults.Substring(startOfResponse + m_QueryResponseHeader.Length);
            }
            if (!string.IsNullOrEmpty(m_QueryResponseFooter))
            {
                int endOfResponse = queryResults.IndexOf(m_QueryResponseFooter);
                if (endOfResponse != -1) queryResults = queryResults.Substring(0, endOfResponse);
            }

            if (string.IsNullOrEmpty(m_Query))
            {
                Regex parameterSearch = new Regex(@"(?<name>[^:;]+):(?<value>[^;]*);*", RegexOptions.ExplicitCapture);
                for (Match parameterMatch = parameterSearch.Match(queryResults.Trim('\r', '\n')); parameterMatch.Success; parameterMatch = parameterMatch.NextMatch())
                {
                    string name = parameterMatch.Groups["name"].ToString().Trim();
                    string value = parameterMatch.Groups["value"].ToString().TrimEnd('\r', '\n');
                    if (updatedNameValuePairs.ContainsKey(name))
                    {
                        throw new Exception(string.Format("Duplicate parameter '{0}' found in query '{1}': {2}", name, m_Query, queryResults));
                    }
                    updatedNameValuePairs.Add(name, new NameValue(name, value));
                }
            }
            else
            {
                string section = null;
                string body = "";
                foreach (string line in queryResults.Replace("\n", "").Split('\r'))
                {
                    if (line.EndsWith(":") && line.IndexOf(',') == -1)
                    {
                        if (section != null) updatedNameValuePairs[section] = new NameValue(section, body);
                        section = line.Substring(0, line.Length - 1).Trim();
                        body = "";
                    }
                    else if (section != null && line.Length > 0)
                    {
                        body += line + "\r";
                    }
                }
                if (section != null) updatedNameValuePairs[section] = new NameValue(section, body);
            }

            return updatedNameValuePairs;
        }
    }
}
