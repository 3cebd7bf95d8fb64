/*
 * Represents one stored format as a set of tagged string fields, and turns a semicolon-separated
 * listing into a list of such objects. The constructor registers each tag with its display name.
 * Parse splits the text and passes each piece through Update. Each property pair reads one tag,
 * and its _IsPresent check guards the matching string getter.
 */
using System.Collections.Generic;
namespace Honeywell.Printer.Configuration.EZ
{
  
    public class FormatData : PrinterData
    {
        /// <summary>
        /// This is true only when the tag is stored and its value is a string, so check it before
        /// reading MemoryLocation.
        /// </summary>
        public bool MemoryLocation_IsPresent
        {
            get
            { return ContainsData("L") && IsString("L"); }
        }

        public string MemoryLocation
        {
            get { return (Parse_string("L")); }
        }

        public bool OneCharacterName_IsPresent
        {
            get
            { return ContainsData("N1") && IsString("N1"); }
        }

        public string OneCharacterName
        {
            get { return (Parse_string("N1")); }
        }

        public bool FiveCharacterName_IsPresent
        {
            get
            { return ContainsData("N5") && IsString("N5"); }
        }

        public string FiveCharacterName
        {
            get { return (Parse_string("N5")); }
        }

        public bool UserDate_IsPresent
        {
            get
            { return ContainsData("UD") && IsString("UD"); }
        }

        public string UserDate
        {
            get { return (Parse_string("UD")); }
        }

        public bool UserDescription_IsPresent
        {
            get
            { return ContainsData("US") && IsString("US"); }
        }

        public string UserDescription
        {
            get { return (Parse_string("US")); }
        }

        public bool UserVersion_IsPresent
        {
            get
            { return ContainsData("UV") && IsString("UV"); }
        }

        public string UserVersion
        {
            get { return (Parse_string("UV")); }
        }

        /// <summary>
        /// The query and response header stay empty, so this type has no query of its own; its
        /// values arrive through Update, as in Parse.
        /// </summary>
        public FormatData()
        {
            m_QueryDescription = "FormatData";
            m_Query = "";
            m_QueryResponseHeader = "";
            AddName("L", "Memory Location");
            AddName("N1", "One Character Name");
            AddName("N5", "Five Character Name");
            AddName("UD", "User Date");
            AddName("US", "User Description");
            AddName("UV", "User Version");
        }

        /// <summary>
        /// Example: "A;;B" splits into "A", "" and "B"; the empty piece is skipped, which gives two
        /// FormatData objects in input order.
        /// </summary>
        internal static List<FormatData> Parse(string text)
        {
            List<FormatData> response = new List<FormatData>();

            string[] values = text.Split(';');

            foreach (var entry in values)
            {
                // ignore blanks
                if (entry.Length == 0) continue;
                FormatData newFormat = new FormatData();
                newFormat.Update(entry.Trim());
                response.Add(newFormat);
            }

            return response;
        }
    }
}
