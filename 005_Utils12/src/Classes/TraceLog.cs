/*
 * Appends time-stamped lines to a log file in a LOG folder and echoes each line to the console.
 * The path is built from the Statics base folder and the yyyyMMdd date, then cached in a static
 * field on first use, so later lines keep going to that first file. The folder and file are
 * created on demand before writing.
 */
using System;
using System.IO;
using Utils12;

namespace Utils12.Classes
{
    public class TraceLog
    {
        static String dia = "";
        static String mes = "";
        static String ano = "";
        static string nomearquivo = "";
        static string hoje = "";

        #region Construtor
        /// <summary>
        /// Monta o novo arquivo
        /// </summary>
        public TraceLog()
        {
            //desenha o nome do arquivo
            if (nomearquivo == "")
            {
                // Constructing an instance only prepares the same static file that Trace writes
                // to.
                VerificaNomeArquivo();
            }
            //cria o arquivo
            if (!File.Exists(nomearquivo))
            {
                VerificaArquivo();
            }
        }
        #endregion

        public static void Trace(string log)
        {
            if (nomearquivo == "")
            {
                VerificaNomeArquivo();
            }
            //cria o arquivo
            if (!File.Exists(nomearquivo))
            {
                VerificaArquivo();
            }
            try
            {
                if (File.Exists(nomearquivo))
                {
                    StreamWriter w = File.AppendText(nomearquivo);
                    
                    System.Console.WriteLine(log);
                    // Each entry is the short time, " : ", then the text, and the writer is closed
                    // after every line so the file is not held open between calls.
                    w.WriteLine(DateTime.Now.ToShortTimeString() + " : " + log);
                    w.Close();
                    w.Dispose();
                }
                else
                {
                    // Reached when the file is still missing; Trace recurses only after a new file
                    // exists, so a folder that cannot be created ends here instead of looping.
                    VerificaArquivo();
                    if (File.Exists(nomearquivo))
                        Trace(log);
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// When pastaDesktop is still empty it is set to the application directory, which changes
        /// the base folder that other code reads afterwards.
        /// </summary>
        private static void VerificaArquivo()
        {
            try
            {
                if (Statics.pastaDesktop == "")
                    Statics.pastaDesktop = AppDomain.CurrentDomain.BaseDirectory;

                if (!Directory.Exists(Statics.pastaDesktop + @"\LOG\"))
                    Directory.CreateDirectory(Statics.pastaDesktop + @"\LOG\");

                System.IO.File.Create(nomearquivo).Close();
            }
            catch
            {
                System.Console.WriteLine("Falha ao criar arquivo de log");
            }
            
        }

        private static void VerificaNomeArquivo()
        {
            if (Statics.pastaDesktop != "")
                nomearquivo = Statics.pastaDesktop + "/LOG/log_" + Statics.getData(true) + ".txt";
            else
                nomearquivo = AppDomain.CurrentDomain.BaseDirectory + "/LOG/log_" + Statics.getData(true) + ".txt";

        }
    }
}
