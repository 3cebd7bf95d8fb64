/*
 * Narrows a printer memory module's file listing, fetched through the inherited GetFiles, to
 * entries whose type is exactly "EZ Stored Format".
 */
using System;
using System.Collections.Generic;

using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    public class StoredFormat_DPL : MemoryModules_DPL
    {
        public StoredFormat_DPL(ConnectionBase connection)
            : base(connection)
        {

        }

        public FileInformation[] GetStoredFormats(string module)
        {
            FileInformation[] files = GetFiles(module);

            List<FileInformation> list = new List<FileInformation>();

            foreach (FileInformation file in files)
            {
                // Calling Equals on the literal makes the comparison exact and case-sensitive, and
                // a null FileType simply fails the match instead of throwing.
                if ("EZ Stored Format".Equals(file.FileType))
                {
                    list.Add(file);
                }
            }

            // Returns an empty array, not null, when nothing matches.
            return list.ToArray();
        }
    }
}
