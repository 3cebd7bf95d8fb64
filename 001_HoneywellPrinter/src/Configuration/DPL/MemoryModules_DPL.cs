using System;
using System.Collections.Generic;
using Honeywell.Connection;
using Honeywell.Printer;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// This class represents the printer's memory modules command, and the response retrieved from the printer.
    /// </summary>
    public class MemoryModules_DPL : PrinterState_DPL
    {
        /// <summary>
        /// Holds the file name and file size of a given amount of memory.
        /// </summary>
        public class FileInformation
        {
            private string m_fileName;
            private string m_fileType;
            private long m_fileSize;

            /// <summary>
            /// Indicates the name of the file stored in the memory module.
            /// </summary>
            public string FileName { get { return m_fileName; } set { m_fileName = value; } }

            /// <summary>
            /// Indicates the type of file stored in the memory module.
            /// </summary>
            public string FileType { get { return m_fileType; } set { m_fileType = value; } }

            /// <summary>
            /// Indicates the size of the file stored in the memory module.
            /// </summary>
            public long FileSize { get { return m_fileSize; } set { m_fileSize = value; } }
        }


        /// <summary>
        /// This constructor instantiates the memory modules command for the given printer connection.
        /// </summary>
        public MemoryModules_DPL(ConnectionBase connection)
        {
            m_QueryDescription = "Memory Module";
            m_Query = "\u0002Wet*\r\n\u0002Wf\r\n";
            m_QueryResponseHeader = "";
            m_QueryResponseFooter = "";
            m_Connection = connection;
            AddName("G", "Module G");
            AddName("D", "Module D");
            AddName("X", "Module X");
            AddName("Y", "Module Y");
            // The key "Internal Fonts" must match the text the printer uses to label that section
            // of its reply.
            AddName("Internal Fonts", "Internal Fonts");
        }

        /// <summary>
        /// Gets as a long int the amount of space available on the requested module.
        /// </summary>
        public long GetAvailableBytes(string module)
        {
            // Expects a line such as "Available Bytes: 12345\r". For example, "…Available Bytes:
            // 524288\r" gives 524288.
            string responseString = Parse_string(module);
            string searchString = "Available Bytes: ";
            // If the marker or the CR is missing, IndexOf returns -1 and the Substring or
            // long.Parse below throws. Callers must pass a module that is present in the reply.
            int cursor = responseString.IndexOf(searchString);
            responseString = responseString.Substring(cursor + searchString.Length);
            cursor = responseString.IndexOf("\r");
            responseString = responseString.Substring(0, cursor);
            return long.Parse(responseString);
        }

        /// <summary>
        /// Gets an array of File Information for all of the files contained on the requested module.
        /// </summary>
        public FileInformation[] GetFiles(string module)
        {
            List<FileInformation> fi = new List<FileInformation>();
            string responseString = Parse_string(module);
            // An absent module returns an empty array, so callers never get null.
            if (!ContainsData(module))
                return fi.ToArray();
            // Without a comma there are no file lines, only the available-bytes text, so the
            // result is empty.
            if (responseString.IndexOf(",") == -1)
                return fi.ToArray();
            string searchString = "Available";
            long cursor = responseString.IndexOf(searchString);
            // Keeps only the part before "Available". If that word is missing, cursor is -1 and
            // Substring throws.
            responseString = responseString.Substring(0, (int)cursor);
            string[] responseArray = responseString.Split(new char[] { '\r' });
            FileInformation tempFi;
            string[] fileData;
            foreach (string str in responseArray)
            {
                if (!str.Equals(""))
                {
                    tempFi = new FileInformation();
                    // Each line is expected as "NAME, 1234 BYTES, G". Fields 1 and 2 keep their
                    // leading space, which is why the type codes below are compared with a space
                    // in front.
                    fileData = str.Split(new char[] { ',' });
                    tempFi.FileName = fileData[0];
                    cursor = fileData[1].IndexOf(" BYTES");
                    // From " 1234 BYTES" this takes " 1234", and long.Parse accepts the leading
                    // space, giving 1234.
                    tempFi.FileSize = long.Parse(fileData[1].Substring(0, (int)cursor));
                    // Type codes are case-sensitive: lowercase " p" is Plugin. An unlisted code
                    // leaves FileType null, and the file is still added.
                    if (fileData[2].Equals(" L"))
                        tempFi.FileType = "Label";
                    else if (fileData[2].Equals(" Z"))
                        tempFi.FileType = "EZ Stored Format";
                    else if (fileData[2].Equals(" G"))
                        tempFi.FileType = "Graphic";
                    else if (fileData[2].Equals(" F"))
                        tempFi.FileType = "Font";
                    else if (fileData[2].Equals(" S"))
                        tempFi.FileType = "Scalable Font";
                    else if (fileData[2].Equals(" X"))
                        tempFi.FileType = "Language";
                    else if (fileData[2].Equals(" C"))
                        tempFi.FileType = "Configuration";
                    else if (fileData[2].Equals(" M"))
                        tempFi.FileType = "Miscellaneous";
                    else if (fileData[2].Equals(" p"))
                        tempFi.FileType = "Plugin";
                    else if (fileData[2].Equals(" O"))
                        tempFi.FileType = "OPTimedia";
                    fi.Add(tempFi);
                }
            }
            return fi.ToArray();
        }
    }
}
