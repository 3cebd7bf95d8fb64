/*
 * Sends a query over the shared connection and parses the braced reply into name/value pairs that
 * derived status classes read through the base helpers. Update(int) opens the connection if
 * needed, clears the read buffer, writes the escaped query, waits, then reads and passes the text
 * to the base Update(string), which calls the overridden QuerySettings. QuerySettings strips the
 * response header, cuts at the first "}", then splits pairs on "|" for the magnetic card query or
 * ";" otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace Honeywell.Printer.Configuration.EZ
{
    public abstract class PrinterState : PrinterData
    {
        public void QueryPrinter(int timeout)
        {
            this.Update(timeout);
        }
        public void Update(int timeout)
        {
            if (m_Connection == null) throw new Exception("Connection is null.");
            if (!m_Connection.IsOpen) m_Connection.Open();
            // Clearing first keeps earlier unread input from being parsed as this query's reply.
            m_Connection.ClearReadBuffer();
            m_Connection.Write(Query);
            Thread.Sleep(800);
            // The base Update(string) replaces both the queried and current pair sets with what
            // QuerySettings returns.
            Update(m_Connection.Read("}", timeout));
        }

        protected override Dictionary<string, NameValue> QuerySettings(string queryResults)
        {
            Dictionary<string, NameValue> updatedNameValuePairs = new Dictionary<string, NameValue>();

            if ((m_Query == "{MR?}") && (queryResults.IndexOf(m_QueryResponseHeader) == -1) && (queryResults.IndexOf("{N}") != -1))
            {
                queryResults = "{T1:|T2:|T3:}";
            }

            //DPL queries return results in the form of:
            //    {ST!T1:true;T2:false;S:idle}{N}

            //Advance the scan past the header.
            int startOfResponse = queryResults.IndexOf(m_QueryResponseHeader);
            // With no header an empty set is returned, so Valid then reports false.
            if (startOfResponse == -1) return updatedNameValuePairs;
            queryResults = queryResults.Substring(startOfResponse + m_QueryResponseHeader.Length);

            //Cut the footer off.
            int endOfResponse = queryResults.IndexOf("}");
            // For example "{ST!E:N;S:I}{N}" becomes "E:N;S:I"; with no "}" nothing is parsed.
            if (endOfResponse == -1) return updatedNameValuePairs;
            queryResults = queryResults.Substring(0, endOfResponse);

            // A class that registers the empty name gets the whole body as one value instead of
            // pairs.
            if (m_Names.ContainsKey(""))
            {
                updatedNameValuePairs.Add("", new NameValue("", queryResults));
            }
            else
            {
                Regex parameterSearch;
                if (m_Query == "{MR?}")
                {
                    //MR queries return results in the form of:
                    //    {T1:<track 1 data>       |T2:<track 2 data>  |T3:<track 3 data>}

                    //Search out each name and value pair.
                    parameterSearch = new Regex(@"(?<name>[^:]+):(?<value>[^|]*)\|*", RegexOptions.ExplicitCapture);
                }
                else
                {
                    //Search out each name and value pair.
                    parameterSearch = new Regex(@"(?<name>[^:]+):(?<value>[^;]*);*", RegexOptions.ExplicitCapture);
                }

                // "E:N;S:I" yields E=N and S=I; trailing separators are consumed by the pattern.
                for (Match parameterMatch = parameterSearch.Match(queryResults); parameterMatch.Success; parameterMatch = parameterMatch.NextMatch())
                {
                    string name = parameterMatch.Groups["name"].ToString();
                    string value = parameterMatch.Groups["value"].ToString();

                    // The throw happens before the base Update assigns anything, so the previous
                    // pairs stay in place.
                    if (updatedNameValuePairs.ContainsKey(name))
                    {
                        throw new Exception(string.Format("Duplicate parameter '{0}' found in query '{1}': {2}", name, m_Query, queryResults));
                    }
                    else
                    {
                        if (m_Names.ContainsKey(name))
                        {
                            updatedNameValuePairs.Add(name, new NameValue(name, value));
                        }
                        else
                        {
                            // Unregistered names are kept too; ToString and QueryResults list them
                            // as unknown.
                            updatedNameValuePairs.Add(name, new NameValue(name, value));
                        }
                    }
                }
            }

            return updatedNameValuePairs;
        }

    }
}
