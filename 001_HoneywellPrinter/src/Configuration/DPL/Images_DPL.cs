using System;
using System.Collections.Generic;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
    /// <summary>
    /// Represents a data structure and methods for dealing with images stored on a DPL printer.
    /// </summary>
    public class Images_DPL : MemoryModules_DPL
    {
        /// <summary>
        /// This constructor instantiates the images command for the given printer connection.
        /// </summary>
        public Images_DPL(ConnectionBase connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Gets an array of File Information for all of the Graphics contained on the requested module.
        /// </summary>
        /// <param name="module">
        /// Uses a string to determine the module to be searched, "G" for module G, "D" for module D, "X" for module X, 
        /// "Y" for module Y and "Internal Fonts" for internal fonts.
        /// </param>
        public FileInformation[] GetImages(string module)
        {
            // Filters on the exact text "Graphic" set by GetFiles, so a change to that label must
            // be made in both places.
            FileInformation[] files = GetFiles(module);
            List<FileInformation> images = new List<FileInformation>();
            foreach (FileInformation info in files)
                if ("Graphic".Equals(info.FileType))
                    images.Add(info);
            return images.ToArray();
        }

    }
}
