using System;
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// Defines functionality to obtain LANGUAGE files for the target DPL printer.
    /// </summary>
    public class LanguageFiles_DPL : MemoryModules_DPL
    {
        /// <summary>
        /// Gets all LANGUAGE files for the target DPL printer on the given module.
        /// </summary>
        /// <param name="module">Module to query.</param>
        /// <returns>List of simple LANGUAGE file objects.</returns>
        public FileInformation[] GetLanguageFiles(string module)
        {
            // Returns an empty array when the module has no files of type "Language". The match is
            // an exact, case-sensitive comparison.
            FileInformation[] fInfo = base.GetFiles(module);
            List<FileInformation> fList = new List<FileInformation>();
            foreach (FileInformation info in fInfo)
            {
                // Equals is called on the literal, so a file with a null FileType is skipped.
                if ("Language".Equals(info.FileType))
                {
                    fList.Add(info);
                }
            }
            return fList.ToArray();
        }
        /// <summary>
        /// Constructor that allows setting the connection.
        /// </summary>
        /// <param name="connection">Connection to use to query the Printer.</param>        
        public LanguageFiles_DPL(ConnectionBase connection)
            : base(connection)
        {
        }

    }
}
