/*
 * Appends timestamped lines to a daily file named "LOG_" plus Statics.FormataDiaBancoUdb, in a
 * LOGS folder under Statics.endereco, and creates the folder and file on demand. path and
 * nomeArquivo are static, so all instances share them. Each write recomputes the file name, so
 * output moves to a new file when the day value changes. Creating a new file also deletes files in
 * the folder last written more than 14 days earlier. Writes are serialised by a lock on the type.
 */
namespace UtilsBaseCF12
{
    using System;
    using System.IO;

	/// <summary>
	/// Descrição resumida de Log.
	/// </summary>
	public class LogStatic
	{
		/// <summary>
		/// These private codes match the public ERR, INS, UP and EXC values that callers pass to
		/// EscreveLog(string, int).
		/// </summary>
		private const int ERRO = 0;
		private const int INSERT = 1;
		private const int UPDATE = 2;
		private const int EXCEPTION = 3;

		private void CriaArquivoCasoNaoExista()
		{
			try
			{
                // The folder is resolved only once, on the first write, and is then reused.
                if (path == "")
                    path = Statics.endereco + "LOGS\\";
				if(!Directory.Exists(path))
				{
					DirectoryInfo di = Directory.CreateDirectory(path);
				}
                nomeArquivo = "LOG_" + Statics.FormataDiaBancoUdb();
                if (!File.Exists(path + nomeArquivo))
				{
                    File.Create(path + nomeArquivo).Close();
					// Cleanup runs only when today's file is first created, so at most once per
					// file name.
					VerificaQuantidade();
				}
				if(!File.Exists(path + nomeArquivo))
					throw(new Exception("Falha ao criar arquivo de logs."));
			}
			catch (IOException ex)
			{
				throw(new Exception("Falha ao acessar arquivo de logs." + ex.Message));
			}
		}

		private void VerificaQuantidade()
		{
			if(Directory.Exists(path))
			{
				DirectoryInfo di = new DirectoryInfo(path);
				foreach (FileInfo f in di.GetFiles())
				{
					// At 12:00 on day 20 the cutoff is 12:00 on day 6, so a file last written at
					// 11:59 on day 6 is deleted and one written at 12:01 is kept.
					if(f.LastWriteTime < DateTime.Now.AddDays(-14))
						File.Delete(f.FullName);
				}
			}
		}

		public static string nomeArquivo = "";

		#region ATRIBUTOS
		/// <summary> caminho do arquivo de log de erro </summary>
		private static string path = "";
		
		public static int ERR = 0;
		public static int INS = 1;
		public static int UP = 2;
		public static int EXC = 3;
		#endregion

		/// <summary>
		/// Prefixes the message with ERR, INS, UPD or EXC. Any other code leaves the prefix empty,
		/// giving " = comando".
		/// </summary>
		public void EscreveLog(string comando, int comandoOP)
		{
			string temp = "";
			switch(comandoOP)
			{
                case ERRO:
                    // erro
                    temp = "ERR";
                    break;
                case INSERT:
                    // insert
                    temp = "INS";
                    break;
                case UPDATE:
                    // update
                    temp = "UPD";
                    break;
                case EXCEPTION:
                    // exception
                    temp = "EXC";
                    break;
			}
			EscreveLog(temp + " = " + comando);
		}

        /// <summary>
        /// Appends one line, "hh:mm:ss comando", to today's file in the log folder. A log that
        /// cannot be written is skipped, so logging never stops the caller.
        /// </summary>
        public void EscreveLog(string comando)
        {
            // Locking on the type makes writes from different instances and threads go one at a
            // time into the shared file.
            lock (typeof(LogStatic))
            {
                try
                {
                    CriaArquivoCasoNaoExista();
                    using (StreamWriter w = File.AppendText(path + nomeArquivo))
                        w.WriteLine(getHora(false) + " " + comando);
                }
                catch { }
            }
        }

        /// <summary>
        /// Moves a file named by the current nomeArquivo from Statics.endereco into the log folder.
        /// Returns false if no such file exists; a failed move is rethrown with the error message
        /// appended.
        /// </summary>
        public bool MoveLog()
        {
            if (System.IO.File.Exists(Statics.endereco + nomeArquivo))
            {
                try
                {
                    File.Move(Statics.endereco + nomeArquivo, path + nomeArquivo);
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha na função MoveLog.\n" + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Pads hour, minute and second to two digits each. At 9:05:03, true gives "090503" and
        /// false gives "09:05:03".
        /// </summary>
        public static string getHora(bool formatoArquivo)
        {
            string horaTempo = System.DateTime.Now.Hour.ToString();
            string minTempo = System.DateTime.Now.Minute.ToString();
            string segTempo = System.DateTime.Now.Second.ToString();

            if (horaTempo.Length < 2)
                horaTempo = "0" + horaTempo;

            if (minTempo.Length < 2)
                minTempo = "0" + minTempo;

            if (segTempo.Length < 2)
                segTempo = "0" + segTempo;

            if (formatoArquivo)
                return(horaTempo + minTempo + segTempo);
            else
                return(horaTempo + ":" + minTempo + ":" + segTempo);
        }
	}
}
