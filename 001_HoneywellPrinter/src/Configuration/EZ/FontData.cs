/*
 * Holds one font's attributes, keyed by short codes such as "CPI" and "N5". Unlike the
 * connection-bound state classes, it has an empty query and response header, so it is only filled
 * by its static Parse. Parse splits a semicolon-separated listing and feeds each segment to a
 * fresh instance's Update. Each property is read back through the inherited parse helpers.
 */
using System;
using System.Runtime;
using System.Collections.Generic;

namespace Honeywell.Printer.Configuration.EZ
{
    public class FontData : PrinterData
    {
        public bool CharactersPerInch_IsPresent { get { return ContainsData("CPI") && IsString("CPI"); } }
        public string CharactersPerInch { get { return Parse_string("CPI"); } }

        public bool MemoryLocation_IsPresent { get { return ContainsData("L") && IsString("L"); } }
        public string MemoryLocation { get { return Parse_string("L"); } }

        public bool OneCharacterName_IsPresent { get { return ContainsData("N1") && IsString("N1"); } }
        public string OneCharacterName { get { return Parse_string("N1"); } }

        public bool FiveCharacterName_IsPresent { get { return ContainsData("N5") && IsString("N5"); } }
        public string FiveCharacterName { get { return Parse_string("N5"); } }

        public bool UserDate_IsPresent { get { return ContainsData("UD") && IsString("UD"); } }
        public string UserDate { get { return Parse_string("UD"); } }

        public bool UserDescription_IsPresent { get { return ContainsData("US") && IsString("US"); } }
        public string UserDescription { get { return Parse_string("US"); } }

        public bool UserVersion_IsPresent { get { return ContainsData("UV") && IsString("UV"); } }
        public string UserVersion { get { return Parse_string("UV"); } }

        public FontData()
        {
            m_QueryDescription = "FontData";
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

        /// <summary>
        /// Parses a listing into FontData objects. For example, "a;;b;" splits into "a", "", "b"
        /// and "", and yields two fonts. Only zero-length segments are skipped. A segment of spaces
        /// has length above zero, so it is trimmed to "" and still produces an entry.
        /// </summary>
        internal static List<FontData> Parse(string text)
        {
            List<FontData> fonts = new List<FontData>();
            string[] halves = text.Split(new char[] { ';' });
            FontData ld;
            foreach (string s in halves)
            {
                if (s.Length == 0) continue;
                ld = new FontData();
                ld.Update(s.Trim());
                fonts.Add(ld);
            }
            return fonts;
        }
    }
}
