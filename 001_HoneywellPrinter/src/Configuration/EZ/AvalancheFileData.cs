using System;
using System.Collections.Generic;
using Honeywell.Connection;
using System.IO;

namespace Honeywell.Printer.Configuration.EZ 
{
    /// <summary>
    /// This class represents the Avalanche file data result.
    /// </summary>
    public class AvalancheFileData : PrinterData 
    {
        /// <summary>
        /// This constructor creates an instance of a Avalanche File Data query result.
        /// </summary>
        public AvalancheFileData()
            : base()
        {
            m_QueryDescription = "AvalancheFileData";
            // The query and header are empty because this object is never sent to the printer. It
            // is filled by Parse from text that is already split.
            m_Query = "";
            m_QueryResponseHeader = "";
            AddName("F", "Flags");
            AddName("N", "Name");
            AddName("S", "Size");
        }

        /// <summary>
        /// Flags assigned to the file. These flags may specify single carrier, font, or stored format. (Get Only).
        /// </summary>
        public bool Flags_IsPresent
        {
            get { return ContainsData("F") && IsString("F"); }
        }

        /// <summary>
        /// Flags assigned to the file. These flags may specify single carrier, font, or stored format. (Get Only).
        /// </summary>
        public string Flags
        {
            get { return Parse_string("F"); }
        }

        /// <summary>
        /// The name of the file on mass storage. (Get Only).
        /// </summary>
        public bool Name_IsPresent
        {
            get { return ContainsData("N") && IsString("N"); }
        }

        /// <summary>
        /// The name of the file on mass storage. (Get Only).
        /// </summary>
        public string Name
        {
            get { return Parse_string("N"); }
        }

        /// <summary>
        /// The size of the file that is retained on the storage. This does not reflect the size of the file 
        /// on the host system should the file been compressed or otherwise altered while in transmission. (Get Only).
        /// </summary>
        public bool Size_IsPresent
        {
            get { return ContainsData("S") && IsInteger("S"); }
        }

        /// <summary>
        /// The size of the file that is retained on the storage. This does not reflect the size of the file 
        /// on the host system should the file been compressed or otherwise altered while in transmission. (Get Only).
        /// </summary>
        public long Size
        {
            get { return Parse_long("S"); }
        }

        /// <summary>
        /// Splits a semicolon-separated file list into one object per entry. Empty entries, such as
        /// one after a trailing ';', are skipped. Each entry is trimmed before Update parses its
        /// own key/value fields.
        /// </summary>
        internal static List<AvalancheFileData> Parse(string text)
        {
            List<AvalancheFileData> results = new List<AvalancheFileData>();
            string[] files = text.Split(';');
            AvalancheFileData afd; 

            foreach (string str in files)
            {
                // This test runs before the trim, so an entry made only of whitespace still
                // creates an object with no fields.
                if (str.Length != 0)
                {
                    afd = new AvalancheFileData();
                    afd.Update(str.Trim());
                    results.Add(afd);
                }
            }
            return results;
        }
    }
}
