using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace Honeywell.Printer.Configuration.EZ
{
    //This class is the base class for both type of Printer Data. Queries Returning
    //
    [Serializable]
    public abstract class PrinterData
    {
        //
        //Function to update the printer data from the results of the
        //query against the printer.
        //
        public void Update(string responseString)
        {
            // The queried dictionary is replaced rather than cleared, and the current dictionary
            // is rebuilt from it; both share the same NameValue objects, which is safe only
            // because NameValue is never changed in place, and setters always store a new
            // NameValue.
            m_NameValuePairs_Queried = QuerySettings(responseString);
            m_NameValuePairs_Current.Clear();
            foreach (string name in m_NameValuePairs_Queried.Keys)
                m_NameValuePairs_Current.Add(name, m_NameValuePairs_Queried[name]);
        }

        //We want to prepend the \x01b(escape) sequence to the query, but don't want to be able to do it
        //from the outside because in some instances we are not prepending the SOH sequence but rather the \x016(lead character
        //for M-Class printers).
        public string Query
        {
            // The escape prefix is added on every read, so m_Query must hold the bare command; a
            // subclass storing the prefix itself would send it twice.
            get { return "\x01b" + m_Query; }
        }

        public string QueryDescription
        {
            get { return m_QueryDescription; }
        }

        public virtual bool Valid
        {
            // Valid reflects only the last parse: a reply with no name/value pairs, or one whose
            // header or closing brace was not found, makes this false.
            get { return m_NameValuePairs_Queried.Count > 0; }
        }

        public string QueryResult(string name)
        {
            string value = null;
            if (m_NameValuePairs_Current.ContainsKey(name)) value = m_NameValuePairs_Current[name].Value;
            return value;
        }

        /// <summary>
        /// Known names come first in the order given to AddName; unknown ones follow in dictionary
        /// order and are labelled Unknown1, Unknown2 and so on, so their labels can change between
        /// queries.
        /// </summary>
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
            // Equals and GetHashCode both go through this long form, so two objects compare equal
            // exactly when their description and every listed name/value line match.
            return this.ToString("L");
        }
        public virtual string ToString(string format)
        {
            // Known parameters are listed first in AddName order, then every name not given to
            // AddName; a parameter the printer did not report is left out rather than shown empty.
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
                        // A parameter registered under the empty name holds a whole unparsed
                        // reply, so only its value is written.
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
                // Only "L" and "S" are accepted; any other format, including null, throws.
                throw new ArgumentOutOfRangeException("ToString parameter must be 'L' or 'S'");
            }

            return nameValues + other;
        }

        public override bool Equals(object that)
        {
            try
            {
                // A null argument throws inside the try and is reported as not equal instead of
                // raising NullReferenceException.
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

        /// <summary>
        /// Splits on commas into name:value pairs; a name runs up to the first colon, so a value
        /// may hold colons but not commas. For "T1:ab,T2:cd" the result is T1=ab and T2=cd.
        /// </summary>
        protected virtual Dictionary<string, NameValue> QuerySettings(string queryResults)
        {
            Dictionary<string, NameValue> updatedNameValuePairs = new Dictionary<string, NameValue>();
            //EZPL queries return results in the form of:
            //      T1:<track 1 data>        ,T2:<track 2 data>  ,<track 3 data>
            //DPL queries return results in the form of:
            //      {ST!T1:true;T2:false;S:idle}{N}
            Regex parameterSearch = new Regex(@"(?<name>[^:]+):(?<value>[^,]*),*", RegexOptions.ExplicitCapture);
            for (Match parameterMatch = parameterSearch.Match(queryResults); parameterMatch.Success; parameterMatch = parameterMatch.NextMatch())
            {
                string name = parameterMatch.Groups["name"].ToString();
                string value = parameterMatch.Groups["value"].ToString();

                // A name seen twice in one reply aborts the whole parse, and the earlier state is
                // kept because Update assigns only after this returns.
                if (updatedNameValuePairs.ContainsKey(name))
                {
                    throw new Exception(string.Format("Duplicate parameter '{0}' found in query '{1}': {2}", name, m_Query, queryResults));
                }
                else
                {
                    // Both branches store the pair, so names never given to AddName are kept too
                    // and later shown as unknown parameters.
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
            // Throws KeyNotFoundException if the name is absent, which is why callers check
            // ContainsData first.
            string tempString = m_NameValuePairs_Current[name].Value.Trim();
            int endOfIntegerIndex;
            // Takes the leading run of digits and signs only: "512000 bytes" is checked as
            // "512000", while "+-5" or "1-2" are taken whole and fail to parse.
            for (endOfIntegerIndex = 0;
                (endOfIntegerIndex < tempString.Length) &&
                ((tempString[endOfIntegerIndex] >= '0' && tempString[endOfIntegerIndex] <= '9') ||
                (tempString[endOfIntegerIndex] == '-') ||
                (tempString[endOfIntegerIndex] == '+'));
                endOfIntegerIndex++) { }
            if (endOfIntegerIndex == 0) return false;
            // Int32 limits apply, so a value above 2147483647 counts as not an integer even though
            // Parse_long returns a long.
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
            // Only digits, signs and '.' are taken, so an exponent is cut off: "1.5e3" is checked
            // as "1.5".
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
            // Throws KeyNotFoundException if the name is absent; callers guard with ContainsData.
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
            // An absent name gives false, the same as the false value, so use ContainsData to tell
            // the two apart.
            bool tempBoolean = false;

            if (m_NameValuePairs_Current.ContainsKey(name))
            {
                string tempString = m_NameValuePairs_Current[name].Value;
                // Matching is exact and case sensitive, with no trimming; any other text,
                // including an empty value, throws ArgumentException.
                if (tempString == trueValue)
                    tempBoolean = true;
                else if (tempString == falseValue)
                    tempBoolean = false;
                else
                    throw new ArgumentException(string.Format("Boolean value should have been \"{0}\" or \"{1}\" but instead was \"{2}\".", trueValue, falseValue, tempString));
            }

            return tempBoolean;
        }
        protected int Set_boolean(string name, bool value, string trueValue, string falseValue)
        {
            if (value)
            {
                // Changes only the current set; commit sends a pair only when it differs from the
                // last queried value.
                m_NameValuePairs_Current[name] = new NameValue(name, trueValue);
                return 0;
            }
            else
            {
                m_NameValuePairs_Current[name] = new NameValue(name, falseValue);
                return 0;
            }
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
                // Parses as Int32, so a value beyond the Int32 range falls to the catch and gives
                // 0, as do empty text and text without a leading number.
                try { return Int32.Parse(tempString.Substring(0, endOfIntegerIndex)); }
                catch {/*just return zero*/}
            }
            return 0;
        }
        protected int Set_long(string name, long value)
        {
            m_NameValuePairs_Current[name] = new NameValue(name, value.ToString());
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
                // An unparsable prefix such as "-" or "1.2.3" falls to the catch and yields 0,
                // which cannot be told apart from a real zero.
                try { return double.Parse(tempString.Substring(0, endOfDoubleIndex), CultureInfo.InvariantCulture); }
                catch {/*just return zero*/ }
            }
            return 0;
        }
        protected int Set_double(string name, double value)
        {
            // Uses the current culture, so the text sent by commit may carry a comma as the
            // decimal separator.
            m_NameValuePairs_Current[name] = new NameValue(name, value.ToString());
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
        protected int Set_string(string name, string value)
        {
            m_NameValuePairs_Current[name] = new NameValue(name, value);
            return 0;
        }
        //Adds a friendly name for the parameter.
        protected void AddName(string parameter, string description)
        {
            // Adding the same parameter twice throws from Dictionary.Add, so each name may be
            // registered only once per instance.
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

        protected Dictionary<string, NameValue> m_NameValuePairs_Queried = new Dictionary<string, NameValue>();
        protected Dictionary<string, NameValue> m_NameValuePairs_Current = new Dictionary<string, NameValue>();

        protected string m_QueryDescription;
        protected string m_Query;
        protected string m_ConfigHeader;
        protected string m_QueryResponseHeader;
        [NonSerialized]
        protected Honeywell.Connection.ConnectionBase m_Connection;

        public int commit()
        {
            // Returns 1 when no config header is set, with nothing sent; 0 means the message was
            // built and any write done; -1 means an exception occurred.
            if (m_ConfigHeader == null)
            {
                return 1;
            }
            int result = 0;
            try
            {

                //begin setting printer flags
                string message = "\u001BEZ";

                // For the "{" header each pair carries its own braces, so only the escape prefix
                // starts the message; any other header opens one block that ends with "}".
                message += (m_ConfigHeader.Equals("{") ? "" : m_ConfigHeader);

                NameValue current, queried;

                string name, currentVal, queriedVal = null;
                // Pairs go out in the order of the current dictionary, not in AddName order.
                foreach (var currentPair in m_NameValuePairs_Current)
                {
                    current = currentPair.Value;
                    if (current != null)
                    { //keeps the nulls from getting in there!
                        name = current.Name;
                        currentVal = current.Value;
                        queriedVal = null;
                        m_NameValuePairs_Queried.TryGetValue(name, out queried);
                        if (queried != null)
                        {
                            queriedVal = queried.Value;
                        }

                        // Only values that differ from the last query are sent; a name absent from
                        // the query has a null queried value and is always sent. A null current
                        // value would throw here and give -1.
                        if (!currentVal.Equals(queriedVal))
                        {
                            if (m_ConfigHeader.Equals("{"))
                            {
                                // With the "{" header a one-letter name is sent with a C prefix;
                                // for example name "X" with value 5 becomes "{CX:5}", while "XY"
                                // with value 5 becomes "{XY:5}".
                                if (name.Length > 1)
                                {
                                    message += m_ConfigHeader + name + ":" + currentVal + "}";
                                }
                                else
                                {
                                    message += m_ConfigHeader + "C" + name + ":" + currentVal + "}";
                                }
                            }
                            else
                            {
                                message += name + ":" + currentVal + ";";
                            }
                        }
                    }
                }
                message += (m_ConfigHeader.Equals("{") ? "{COMMIT}" : "}");

                // With no connection the message is built and dropped, and 0 is still returned.
                if (m_Connection != null)
                {
                    if (!m_Connection.IsOpen) m_Connection.Open();
                    m_Connection.Write(message);
                    // The pauses let the printer take the data before the link is closed, and let
                    // the link settle before it is used again; shortening them may lose settings.
                    Thread.Sleep(1000);
                    m_Connection.Close();
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
                result = -1;
            }

            return result;

        }


    }
}
