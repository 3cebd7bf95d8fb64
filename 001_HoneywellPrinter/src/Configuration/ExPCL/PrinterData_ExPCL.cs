using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Honeywell.Printer.Configuration.ExPCL
{
    /// <summary>
    /// Has the same parsing and formatting as the EZ PrinterData but no setters or commit; Query is
    /// sent without an escape prefix.
    /// </summary>
    [Serializable]
    public abstract class PrinterData_ExPCL
    {
        //
        //Function to update the printer data from the results of the
        //query against the printer.
        //
        public void Update(string responseString)
        {
            // If QuerySettings throws on a duplicate name, both dictionaries keep their earlier
            // contents.
            m_NameValuePairs_Queried = QuerySettings(responseString);
            m_NameValuePairs_Current.Clear();
            foreach (string name in m_NameValuePairs_Queried.Keys)
                m_NameValuePairs_Current.Add(name, m_NameValuePairs_Queried[name]);
        }

        public string Query
        {
            // Unlike the EZ class, no prefix is added, so m_Query must hold the full command.
            get { return m_Query; }
        }

        public string QueryDescription
        {
            get { return m_QueryDescription; }
        }

        public virtual bool Valid
        {
            get { return m_NameValuePairs_Queried.Count > 0; }
        }

        public string QueryResult(string name)
        {
            string value = null;
            if (m_NameValuePairs_Current.ContainsKey(name)) value = m_NameValuePairs_Current[name].Value;
            return value;
        }
        public virtual List<string> QueryResults()
        {
            int unknownParameterCounter = 1;
            List<string> results = new List<string>();
            foreach (string name in m_NamesOrder)
            {
                if (m_NameValuePairs_Current.ContainsKey(name))
                {
                    results.Add(string.Format("{0}\t{1}", name, m_NameValuePairs_Current[name].Value));
                }
            }
            foreach (NameValue nameValue in m_NameValuePairs_Current.Values)
            {
                //Was the name specified in the constructor?
                if (!m_Names.ContainsKey(nameValue.Name))
                {
                    results.Add(string.Format("Unknown{0}\t{1}", unknownParameterCounter, nameValue.Value));
                    unknownParameterCounter++;
                }
            }

            return results;
        }
        //
        //string gives the printer data in a two column list of parameter names and values.
        //This is the most politically correct list since it represents the names that
        //our customers are able to abbreviate in the NameValuePairs sent to the printer.
        //
        public override string ToString()
        {
            // Equals and GetHashCode are built on this form, so they depend on the description and
            // on each value's exact text.
            return this.ToString("L");
        }
        public virtual string ToString(string format)
        {
            string nameValues = "";
            string other = "";
            if (format == "L")
            {
                nameValues += m_QueryDescription + "\n";
                foreach (string name in m_NamesOrder)
                {
                    if (m_NameValuePairs_Current.ContainsKey(name))
                    {
                       nameValues += string.Format("\t{0}({1}): {2}\n", m_Names[name], m_NameValuePairs_Current[name].Name, m_NameValuePairs_Current[name].Value);
                    }
                }
                foreach (NameValue nameValue in m_NameValuePairs_Current.Values)
                {
                    if (!m_Names.ContainsKey(nameValue.Name))
                    {
                        other += string.Format("\t*** Unknown Parameter({0}): {1}\n", nameValue.Name, nameValue.Value);
                    }
                }
            }
            else if (format == "S")
            {
                foreach (string name in m_NamesOrder)
                {
                    if (m_NameValuePairs_Current.ContainsKey(name))
                    {
                        if (name != "")
                        {
                            nameValues += string.Format("{0}: {1}\n", m_NameValuePairs_Current[name].Name, m_NameValuePairs_Current[name].Value);
                        }
                        else
                        {
                            nameValues += string.Format("{0}\n", m_NameValuePairs_Current[name].Value);
                        }
                    }
                }
                foreach (NameValue nameValue in m_NameValuePairs_Current.Values)
                {
                    if (!m_Names.ContainsKey(nameValue.Name))
                    {
                        other += string.Format("{0}: {1}\n", nameValue.Name, nameValue.Value);
                    }
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("ToString parameter must be 'L' or 'S'");
            }

            return nameValues + other;
        }

        public override bool Equals(object that)
        {
            try
            {
                // A null argument throws here and gives false instead of an exception.
                return (this.ToString() == that.ToString());
            }
            catch
            {
                return false;   //don't propogate errors.
            }
        }
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        protected virtual Dictionary<string, NameValue> QuerySettings(string queryResults)
        {
            Dictionary<string, NameValue> updatedNameValuePairs = new Dictionary<string, NameValue>();
            //EZPL queries return results in the form of:
            //      T1:<track 1 data>        ,T2:<track 2 data>  ,<track 3 data>
            //DPL queries return results in the form of:
            //      {ST!T1:true;T2:false;S:idle}{N}
            Regex parameterSearch = new Regex(@"(?<name>[^:]+):(?<value>[^,]*),*", RegexOptions.ExplicitCapture);
            // Each name:value pair ends at a comma; a name runs to its first colon, so "a:b:c"
            // gives name "a" and value "b:c".
            for (Match parameterMatch = parameterSearch.Match(queryResults); parameterMatch.Success; parameterMatch = parameterMatch.NextMatch())
            {
                string name = parameterMatch.Groups["name"].ToString();
                string value = parameterMatch.Groups["value"].ToString();

                // A repeated name throws and aborts the whole update.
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
                        updatedNameValuePairs.Add(name, new NameValue(name, value));
                    }
                }
            }

            return updatedNameValuePairs;
        }

        protected bool ContainsData(string parameter)
        {
            return m_NameValuePairs_Current.ContainsKey(parameter);
        }

        //Makes sure there is an integer stored in the name and that the name
        //exists.  The make sure there is an integer, a nonblank string is converted to its
        //leading signed integer (if any) and then the integer is identified.
        protected bool IsInteger(string name)
        {
            // Throws KeyNotFoundException if the name is absent; check ContainsData first.
            string tempString = m_NameValuePairs_Current[name].Value.Trim();
            int endOfIntegerIndex;
            for (endOfIntegerIndex = 0;
                (endOfIntegerIndex < tempString.Length) &&
                ((tempString[endOfIntegerIndex] >= '0' && tempString[endOfIntegerIndex] <= '9') ||
                (tempString[endOfIntegerIndex] == '-') ||
                (tempString[endOfIntegerIndex] == '+'));
                endOfIntegerIndex++) { }
            if (endOfIntegerIndex == 0) return false;
            // Parsed as Int32 even though Parse_long returns long, so larger values count as not
            // an integer.
            try { Int32.Parse(tempString.Substring(0, endOfIntegerIndex)); }
            catch { return false; }

            return (tempString != null) && (tempString.Length > 0);
        }
        //Makes sure there is a double stored in the name and that the name
        //exists.  To make sure there is a double, a nonblank string is converted to its
        //leading signed double (if any) and then the integer is identified.
        protected bool IsDouble(string name)
        {
            string tempString = m_NameValuePairs_Current[name].Value.Trim();
            int endOfDoubleIndex;
            for (endOfDoubleIndex = 0;
                (endOfDoubleIndex < tempString.Length) &&
                ((tempString[endOfDoubleIndex] >= '0' && tempString[endOfDoubleIndex] <= '9') ||
                (tempString[endOfDoubleIndex] == '-') ||
                (tempString[endOfDoubleIndex] == '+') ||
                (tempString[endOfDoubleIndex] == '.'));
                endOfDoubleIndex++) { }
            if (endOfDoubleIndex == 0) return false;
            try { Double.Parse(tempString.Substring(0, endOfDoubleIndex), CultureInfo.InvariantCulture); }
            catch { return false; }

            return (tempString != null) && (tempString.Length > 0);
        }
        //Makes sure there is a string stored in the name and that the name
        //exists.  To make sure there is a string, a nonnull string is checked to see
        //if it is longer than zero.
        protected bool IsString(string name)
        {
            string temp = m_NameValuePairs_Current[name].Value;
            return (temp != null) && (temp.Length > 0);
        }

        //Extracts a boolean value (if possible) from the Name (if possible).  If the
        //value is present, then it is parsed and compared with trueValue and falseValue
        //to seeif it is equal to one of those and then it is returned.  If the Name
        //does not exist, then false is returned.  If the Name is not equal to trueValue or
        //falseValue, an ArgumentException is thrown.
        protected bool Parse_boolean(string name, string trueValue, string falseValue)
        {
            bool tempBoolean = false;

            if (m_NameValuePairs_Current.ContainsKey(name))
            {
                string tempString = m_NameValuePairs_Current[name].Value;
                if (tempString == trueValue)
                    tempBoolean = true;
                else if (tempString == falseValue)
                    tempBoolean = false;
                else
                    throw new ArgumentException(string.Format("Boolean value should have been \"{0}\" or \"{1}\" but instead was \"{2}\".", trueValue, falseValue, tempString));
            }

            return tempBoolean;
        }

        //Extracts a long value (if possible) from the Name (if possible).  If the
        //StringValue is present, it is convert from its numeric string representation and returned.
        //If the Name does not exist, zero (0) is returned.
        protected long Parse_long(string name)
        {
            if (m_NameValuePairs_Current.ContainsKey(name))
            {
                string tempString = m_NameValuePairs_Current[name].Value.Trim();
                int endOfIntegerIndex;
                for (endOfIntegerIndex = 0;
                    (endOfIntegerIndex < tempString.Length) && ((tempString[endOfIntegerIndex] >= '0' && tempString[endOfIntegerIndex] <= '9') || (tempString[endOfIntegerIndex] == '-') || (tempString[endOfIntegerIndex] == '+'));
                    endOfIntegerIndex++) { }
                // Values outside the Int32 range, empty text, and text with no leading number all
                // return 0.
                try { return Int32.Parse(tempString.Substring(0, endOfIntegerIndex)); }
                catch {/*just return zero*/}
            }
            return 0;
        }
        //Extracts a double value (if possible) from the Name (if possible).  If the
        //StringValue is present, it is convert from its numeric string representation and returned.
        //If the Name does not exist, zero (0) is returned.
        protected double Parse_double(string name)
        {
            if (m_NameValuePairs_Current.ContainsKey(name))
            {
                string tempString = m_NameValuePairs_Current[name].Value.Trim();
                int endOfDoubleIndex;
                for (endOfDoubleIndex = 0;
                    (endOfDoubleIndex < tempString.Length) &&
                    ((tempString[endOfDoubleIndex] >= '0' && tempString[endOfDoubleIndex] <= '9') ||
                        (tempString[endOfDoubleIndex] == '-') ||
                        (tempString[endOfDoubleIndex] == '+') ||
                        (tempString[endOfDoubleIndex] == '.'));
                    endOfDoubleIndex++) { }
                // A failure returns 0.
                try { return double.Parse(tempString.Substring(0, endOfDoubleIndex), CultureInfo.InvariantCulture); }
                catch {/*just return zero*/ }
            }
            return 0;
        }
        //Extracts a string value (if possible) from the Name (if possible).  The string
        //is returned.  If the Name
        //does not exist, null is returned.
        protected string Parse_string(string name)
        {
            string parameterValue = null;
            if (m_NameValuePairs_Current.ContainsKey(name))
                parameterValue = m_NameValuePairs_Current[name].Value;
            return parameterValue;
        }

        //This is a set of helper functions that are used by the classes that encapsulate
        //the various stored query results.  These functions are meant to be used only
        //by the class library and so aren't terribly user-friendly.
        protected long Parse_hex(string name)
        {
            long value = 0;

            if (m_NameValuePairs_Current.ContainsKey(name))
            {
                string tempString = m_NameValuePairs_Current[name].Value;
                // Unlike the other parsers this one does not trim and does not catch: whitespace,
                // a "0x" prefix or an empty value throws FormatException.
                value = long.Parse(tempString, NumberStyles.HexNumber);
            }

            return value;
        }

        protected List<string> Parse_stringlist(string text)
        {
            return new List<string>();
        }

        //Adds a friendly name for the parameter.
        protected void AddName(string parameter, string description)
        {
            // A duplicate parameter throws from Dictionary.Add.
            m_Names.Add(parameter, description);
            m_NamesOrder.Add(parameter);
        }
        //Helper class that stores a name and a value
        [Serializable]
        protected class NameValue
        {
            public string Name
            {
                get { return m_Name; }
            }
            public string Value
            {
                get { return m_Value; }
            }
            public NameValue(string name, string value)
            {
                m_Name = name;
                m_Value = value;
            }
            public string m_Name;
            public string m_Value;
        }
        protected Dictionary<string, string> m_Names = new Dictionary<string, string>();
        private List<string> m_NamesOrder = new List<string>();

        private Dictionary<string, NameValue> m_NameValuePairs_Queried = new Dictionary<string, NameValue>();
        private Dictionary<string, NameValue> m_NameValuePairs_Current = new Dictionary<string, NameValue>();

        [NonSerialized]
        protected Honeywell.Connection.ConnectionBase m_Connection;
        protected string m_QueryDescription;
        protected string m_Query;
        protected string m_QueryResponseHeader;
        protected string m_QueryResponseFooter;
    }
}
