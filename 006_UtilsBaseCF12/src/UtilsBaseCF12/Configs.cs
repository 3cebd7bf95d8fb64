/*
 * Keeps the program's settings in public static fields and copies them to and from config.cfg, a
 * text file of key=value lines in the folder named by Statics.endereco. CarregaConfigs reads the
 * file line by line. For each line it picks a field by the text before the first '=' and turns the
 * text after it into a string, an int or a bool. SalvaConfigs rewrites the whole file from the
 * current field values. Because every field is static, the whole process shares one copy of each
 * setting. The send path is saved as "pasta" but loads from "pasta" or "caminho_envio", and
 * Statics.Versao travels under "versaocol".
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace UtilsBaseCF12
{
    /// <summary>
    /// Has only static members, so callers use it without creating instances and read the fields
    /// directly after CarregaConfigs has run.
    /// </summary>
    public class Configs
    {
        public static string ipServidor;
        /// <summary>
        /// Int fields like this stay 0 until a valid line loads them, and they keep their previous
        /// value when the text after '=' is not a valid Int32.
        /// </summary>
        public static int porta;
        /// <summary>
        /// Read and written under the short key "end", not under the field name.
        /// </summary>
        public static string endereco;
        public static string instalacao;
        public static string exibir_validade;
        public static string separadorExportacao;
        /// <summary>
        /// Bool fields become true only when the text after '=' is exactly "True", which is the
        /// form bool.ToString writes in SalvaConfigs; "true", "1" or an empty value all load as
        /// false.
        /// </summary>
        public static bool impressora_portatil;
        public static bool impressora_bluetooth;
        public static bool impressora_wireless;
        public static bool impressora_servidor;
        public static string nome_impressora;
        public static string ip_impressora;
        public static int porta_impressora;
        public static bool modulo_precos;
        public static bool modulo_notas;
        public static bool modulo_inventario;
        public static bool modulo_confere_notas;
        public static bool modulo_rede;
        /// <summary>
        /// Filled from a "pasta" line or a "caminho_envio" line, whichever comes later in the file,
        /// and saved back only under "pasta".
        /// </summary>
        public static string caminho_envio;
        public static string nome_imp_bluetooth;
        public static string endereco_imp_bluetooth;
        public static string pass_imp_bluetooth;
        /// <summary>
        /// Starts as an empty string, while the other string fields start null. A null string field
        /// is saved as "key=" and comes back as an empty string on the next load.
        /// </summary>
        public static string modulo_padrao = "";
        public static int somasubstituiNota;
        public static int somasubstituiInventario;
        public static int somasubstituiPreco;
        public static bool validaean13;
        public static int apenas_cega;
        public static int apenas_or;
        public static int cfgean;
        /// <summary>
        /// Falls back to 1 only when its line exists but cannot be parsed; with no "empresa" line
        /// it stays 0 or keeps whatever it held before.
        /// </summary>
        public static int empresa;

        public static void CarregaConfigs()
        {
            // The file name is appended directly to Statics.endereco, so that value must already
            // end with a path separator for the file to sit inside that folder.
            FileInfo fileLog = new FileInfo(Statics.endereco + "config.cfg");
            // With no file, the user is shown the full path and the method returns without
            // touching any field, so defaults or earlier values stay in place.
            if (!fileLog.Exists)
            {
                MessageBox.Show("Arquivo de configuração não encontrado: " + Statics.endereco + "config.cfg", "Erro!",
                    MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                return;
            }

            StreamReader stream = fileLog.OpenText();

            // Lines are handled in file order, so a key that appears twice ends up with the value
            // from its last line.
            while (stream.EndOfStream != true)
            {
                string linha = stream.ReadLine();

                // Only truly empty lines are skipped; a line of spaces goes on to the switch,
                // matches no key and is ignored.
                if (linha == "")
                    continue;

                // The key is the text before the first '='. A line with no '=' uses the whole line
                // as its key, and any key not listed below is ignored without a log entry.
                switch (linha.Split('=')[0])
                {
                    case "ipServidor":
                        try
                        {
                            // For a bare "ipServidor" line with no '=', Split returns one element,
                            // so [1] throws IndexOutOfRangeException; the catch logs it and
                            // ipServidor keeps its previous value.
                            ipServidor = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            // Each case catches on its own, so one bad line is logged and the loop
                            // goes on to the next line instead of stopping the whole load.
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "porta":
                        try
                        {
                            // "porta=8080" splits into "porta" and "8080", and Int32.Parse gives
                            // 8080. "porta=abc" throws FormatException, which is logged, and porta
                            // is left unchanged.
                            porta = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "end":
                        try
                        {
                            // Only the piece between the first and second '=' is kept, so
                            // "end=a=b" stores "a"; the same holds for every string value here.
                            endereco = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "instalacao":
                        try
                        {
                            instalacao = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "exibir_validade":
                        try
                        {
                            exibir_validade = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "separadorExportacao":
                        try
                        {
                            separadorExportacao = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "impressora_portatil":
                        try
                        {
                            // "impressora_portatil=True" sets true, while
                            // "impressora_portatil=true" sets false because the comparison is
                            // case-sensitive.
                            impressora_portatil = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "impressora_bluetooth":
                        try
                        {
                            impressora_bluetooth = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;


                    case "impressora_wireless":
                        try
                        {
                            impressora_wireless = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "nome_impressora":
                        try
                        {
                            nome_impressora = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "ip_impressora":
                        try
                        {
                            ip_impressora = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "porta_impressora":
                        try
                        {
                            // Parsed the same way as porta, so a non-numeric value leaves the
                            // printer port as it was.
                            porta_impressora = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "modulo_inventario":
                        try
                        {
                            modulo_inventario = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "modulo_notas":
                        try
                        {
                            modulo_notas = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "modulo_precos":
                        try
                        {
                            modulo_precos = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "modulo_rede":
                        try
                        {
                            modulo_rede = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    // Shares its target with the "caminho_envio" case below; this is the key
                    // SalvaConfigs writes.
                    case "pasta":
                        try
                        {
                            caminho_envio = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    // Accepted on load but never written by SalvaConfigs, so after a save the path
                    // lives only under "pasta".
                    case "caminho_envio":
                        try
                        {
                            caminho_envio = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "nome_imp_bluetooth":
                        try
                        {
                            nome_imp_bluetooth = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "endereco_imp_bluetooth":
                        try
                        {
                            endereco_imp_bluetooth = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "pass_imp_bluetooth":
                        try
                        {
                            pass_imp_bluetooth = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "impressora_servidor":
                        try
                        {
                            impressora_servidor = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "somasubstituiNota":
                        try
                        {
                            somasubstituiNota = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "somasubstituiInventario":
                        try
                        {
                            somasubstituiInventario = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "somasubstituiPreco":
                        try
                        {
                            somasubstituiPreco = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "validaean13":
                        try
                        {
                            validaean13 = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                    case "modulo_confere_notas":
                        try
                        {
                            modulo_confere_notas = (linha.Split('=')[1] == "True" ? true : false);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "modulo_padrao":
                        try
                        {
                            modulo_padrao = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "versaocol":
                        try
                        {
                            // Writes into Statics.Versao rather than a field of this class, so
                            // loading the configuration changes a value held by Statics.
                            Statics.Versao = linha.Split('=')[1];
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "apenas_cega":
                        try
                        {
                            apenas_cega = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "apenas_or":
                        try
                        {
                            apenas_or = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;


                    case "cfgean":
                        try
                        {
                            cfgean = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;

                    case "empresa":
                        try
                        {
                            empresa = Int32.Parse(linha.Split('=')[1]);
                        }
                        catch (Exception ex)
                        {
                            // The default is set before logging, so "empresa=x" leaves empresa at
                            // 1, not at its earlier value.
                            empresa = 1;
                            Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        break;
                }

            }
            // Releases the read handle on config.cfg, which SalvaConfigs later opens again for
            // writing.
            stream.Close();
        }

        public static void SalvaConfigs()
        {
            FileInfo fileLog = new FileInfo(Statics.endereco + "config.cfg");
            // CreateText creates the file or truncates it, so the file then holds only the lines
            // written below; keys that only the old file had are lost. A missing folder raises an
            // exception that is not caught here.
            StreamWriter stream = fileLog.CreateText();

            // The order of lines does not matter to CarregaConfigs, which matches each line by its
            // key.
            stream.WriteLine("ipServidor=" + ipServidor);
            // Ints are written in their decimal text form, which Int32.Parse reads back on the
            // next load.
            stream.WriteLine("porta=" + porta);
            stream.WriteLine("end=" + endereco);
            stream.WriteLine("instalacao=" + instalacao);
            stream.WriteLine("exibir_validade=" + exibir_validade);
            stream.WriteLine("separadorExportacao=" + separadorExportacao);
            // Bools are written through bool.ToString as "True" or "False", the exact text
            // CarregaConfigs compares against.
            stream.WriteLine("impressora_portatil=" + impressora_portatil);
            stream.WriteLine("impressora_wireless=" + impressora_wireless);
            stream.WriteLine("impressora_servidor=" + impressora_servidor);
            stream.WriteLine("nome_impressora=" + nome_impressora);
            stream.WriteLine("ip_impressora=" + ip_impressora);
            stream.WriteLine("porta_impressora=" + porta_impressora);
            stream.WriteLine("modulo_precos=" + modulo_precos);
            stream.WriteLine("modulo_notas=" + modulo_notas);
            stream.WriteLine("modulo_inventario=" + modulo_inventario);
            stream.WriteLine("modulo_rede=" + modulo_rede);
            stream.WriteLine("modulo_confere_notas=" + modulo_confere_notas);
            // The send path goes out under "pasta", one of the two keys CarregaConfigs maps to
            // caminho_envio.
            stream.WriteLine("pasta=" + caminho_envio);
            stream.WriteLine("impressora_bluetooth=" + impressora_bluetooth);
            stream.WriteLine("nome_imp_bluetooth=" + nome_imp_bluetooth);
            stream.WriteLine("endereco_imp_bluetooth=" + endereco_imp_bluetooth);
            stream.WriteLine("pass_imp_bluetooth=" + pass_imp_bluetooth);
            stream.WriteLine("empresa=" + empresa);
            stream.WriteLine("somasubstituiNota=" + somasubstituiNota);
            stream.WriteLine("somasubstituiInventario=" + somasubstituiInventario);
            stream.WriteLine("somasubstituiPreco=" + somasubstituiPreco);
            stream.WriteLine("validaean13=" + validaean13);
            stream.WriteLine("modulo_padrao=" + modulo_padrao);
            // Saves Statics.Versao so that the next CarregaConfigs restores it from the
            // "versaocol" line.
            stream.WriteLine("versaocol=" + Statics.Versao);
            stream.WriteLine("apenas_cega=" + apenas_cega);
            stream.WriteLine("apenas_or=" + apenas_or);
            stream.WriteLine("cfgean=" + cfgean);
            // Closing flushes the writer's buffer; until then, lines written above may not have
            // reached the file.
            stream.Close();
        }
    }
}
