/*
 * Holds the attributes of one stored graphic as keyed string fields on the PrinterData base.
 * GraphicData.Parse takes a semicolon-separated listing and builds one instance per non-empty row
 * by passing the trimmed row to Update on the base. The constructor leaves the query and response
 * header empty, because these instances are filled from text through Parse rather than queried on
 * their own. Every attribute has an _IsPresent check requiring a string value and a getter using
 * Parse_string.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.Printer.Configuration.EZ
{
    public class GraphicData : PrinterData
    {
        public bool CharactersPerInch_IsPresent
        {
            get { return (ContainsData("CPI") && IsString("CPI")); }
        }

        public string CharactersPerInch
        {
            get { return Parse_string("CPI"); }
        }


        public bool MemoryLocation_IsPresent
        {
            get { return (ContainsData("L") && IsString("L")); }
        }

        public string MemoryLocation
        {
            get { return Parse_string("L"); }
        }


        public bool OneCharacterName_IsPresent
        {
            get { return (ContainsData("N1") && IsString("N1")); }
        }

        public string OneCharacterName
        {
            get { return Parse_string("N1"); }
        }


        public bool FiveCharacterName_IsPresent
        {
            get { return (ContainsData("N5") && IsString("N5")); }
        }

        public string FiveCharacterName
        {
            get { return Parse_string("N5"); }
        }


        public bool UserDate_IsPresent
        {
            get { return (ContainsData("UD") && IsString("UD")); }
        }

        public string UserDate
        {
            get { return Parse_string("UD"); }
        }


        public bool UserDescription_IsPresent
        {
            get { return (ContainsData("US") && IsString("US")); }
        }

        public string UserDescription
        {
            get { return Parse_string("US"); }
        }


        public bool UserVersion_IsPresent
        {
            get { return (ContainsData("UV") && IsString("UV")); }
        }

        public string UserVersion
        {
            get { return Parse_string("UV"); }
        }


        /// <summary>
        /// Takes no connection, unlike the other configuration classes, so instances have no link
        /// to a printer of their own.
        /// </summary>
        public GraphicData()
        {
            m_QueryDescription = "GraphicData";
            m_Query = "";
            m_QueryResponseHeader = "";

            AddName("CPI", "Characters Per Inch");
            AddName("L", "Memory Location");
			AddName("N1", "One Character Name");
            AddName("N5", "Five Character Name");
            AddName("UD", "User Date");
            AddName("US", "User Description");
            AddName("UV", "User Version");
        }

 
        internal static List<GraphicData> Parse(string text)
        {
            List<GraphicData> list = new List<GraphicData>();

            // A trailing separator yields an empty final element; for example, "a;b;" splits into
            // "a", "b" and "", and only two objects are built. A null text throws from Split.
            string[] graphicList = text.Split(new Char[] { ';' });
            GraphicData graphicData;
            foreach (string row in graphicList)
            {
                // The length is tested before Trim, so a row of only spaces still creates an
                // object and calls Update with an empty string.
                if (row.Length > 0)
                {
                    graphicData = new GraphicData();
                    graphicData.Update(row.Trim());
                    list.Add(graphicData);
                }
            }

            return list;
        }
    }
}
