using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.Connection;

namespace Honeywell.Printer.Configuration.DPL
{
	/// <summary>
	/// Class for encapsulating DPL Fonts
	/// </summary>
	public class Fonts_DPL : MemoryModules_DPL
	{
		/// <summary>
		/// Standard constructor for this class.
		/// </summary>
		/// <param name="connection">Connection object that this command will use to communication with the printer.</param>
		public Fonts_DPL(ConnectionBase connection) : base(connection)
		{ }

		/// <summary>
		/// Gets a list if all the Fonts stored on the printer
		/// </summary>
		/// <param name="module">The memory module to query.</param>
		public FileInformation[] GetFonts(string module)
		{
			//Basically, a filtered Query
			FileInformation[] allFiles = GetFiles(module);
			// Only entries whose FileType is exactly "Font" or "Scalable Font" are kept; matching
			// is case sensitive.
			List<FileInformation> fonts = new List<FileInformation>();

			foreach (FileInformation file in allFiles)
			{
				// Entries with a null FileType are not fonts and are skipped.
				if ("Font".Equals(file.FileType) || ("Scalable Font".Equals(file.FileType)))
				{
					fonts.Add(file);
				}
			}

			return fonts.ToArray();
		}
		/// <summary>
		/// Gets a list if all the fonts directly available on flash.
		/// </summary>
		public string[] GetInternalFonts()
		{
			List<string> rtnVal = new List<string>();

			string internalFonts = Parse_string("Internal Fonts");
			// Parse_string is called before the presence check, so its result is only used when
			// the key exists.
			if (ContainsData("Internal Fonts"))
			{
				// Entries are separated by carriage returns, so each element is one font name.
				rtnVal = internalFonts.Split('\x0d').ToList();

				//The list always terminates with a CR which gives us an extra empty string
				rtnVal.RemoveAt(rtnVal.Count - 1);
			}

			return rtnVal.ToArray();
		}
	}
}
