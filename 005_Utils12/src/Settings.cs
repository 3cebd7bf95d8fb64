/*
 * Holds application settings as static state, split between a settings.ini file of key=value lines
 * and configuration rows in the Firebird database. Setters update their field, mirror connection
 * values into Statics and persist, either through setConfigs or directly with SetConfigEspecifica,
 * swallowing database errors. loadConfigs reads the file first, creating a default one if it is
 * missing, then fills the other values from the database or from defaults. The loading flag makes
 * setConfigs do nothing during that load. createOpenFile writes the default file and retries.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Utils12
{
    public class Settings
    {
        /// <summary>
        /// Counts createOpenFile attempts for the whole process. This class never resets it, so
        /// every creation, successful or not, uses one of three tries.
        /// </summary>
        private static int numtries = 0;
        /// <summary>
        /// Plain concatenation: Statics.pastaDesktop must end with a separator for the file to land
        /// inside that folder.
        /// </summary>
        private static string arquivo = Statics.pastaDesktop != "" ? Statics.pastaDesktop + "settings.ini" : AppDomain.CurrentDomain.BaseDirectory + "settings.ini";
        /// <summary>
        /// True only while loadConfigs runs. setConfigs skips all file and database writes while it
        /// is set.
        /// </summary>
        private static bool loading = false;
        /// <summary>
        /// Set to true only when loadConfigs has to create the settings file.
        /// </summary>
        public static bool configLoaded = false;

        #region properties
        /// <summary>
        /// Changing the path affects later reads and writes but does not reload values already
        /// held.
        /// </summary>
        public static string Arquivo
        {
            get { return Settings.arquivo; }
            set { Settings.arquivo = value; }
        }

        private static string versao;
        /// <summary>
        /// Writes straight to the database, so it is not held back by the loading flag.
        /// </summary>
        public static string Versao
        {
            get { return Settings.versao; }
            set
            {
                Settings.versao = value;
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("versao", value);
                }
                catch { }
            }
        }

        private static string banco;
        public static string Banco
        {
            get { return Settings.banco; }
            // Persisted through setConfigs, which rewrites the matching ini line and then sends
            // the value to the database.
            set { Settings.banco = value; Statics.banco = value;
                setConfigs("banco", value); }
        }

        private static string passBanco;
        public static string PassBanco
        {
            get { return Settings.passBanco; }
            // setConfigs masks this value as "***" in its trace line.
            set { Settings.passBanco = value;
            Statics.pass = value;
            setConfigs("passBanco", value); }
        }

        private static string portaBanco;
        public static string PortaBanco
        {
            get { return Settings.portaBanco; }
            set { Settings.portaBanco = value;
            Statics.porta = value;
            setConfigs("portaBanco", value); }
        }

        private static string userBanco;
        public static string UserBanco
        {
            get { return Settings.userBanco; }
            set { Settings.userBanco = value;
            Statics.user = value;
            setConfigs("userBanco", value); }
        }

        private static string conectaBanco;
        public static string ConectaBanco
        {
            get { return Settings.conectaBanco; }
            // Also runs the Conectabanco setter, so the database receives the value under both
            // "conectabanco" and "conectaBanco".
            set { Settings.conectaBanco = value; Conectabanco = value; Statics.conectaBanco = value; setConfigs("conectaBanco", value); }
        }

        private static string chave;
        /// <summary>
        /// loadConfigs never reads this key, nor the validator address or license-server keys,
        /// back.
        /// </summary>
        public static string Chave
        {
            get { return Settings.chave; }
            set { Settings.chave = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("chave", value);
                }
                catch { }
            }
        }
       
        private static string conectabanco;
        public static string Conectabanco
        {
            get { return Settings.conectabanco; }
            set { Settings.conectabanco = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("conectabanco", value);
                }
                catch { }
            }
        }

        private static string enderecoValidador;
        public static string EnderecoValidador
        {
            get { return Settings.enderecoValidador; }
            set { Settings.enderecoValidador = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("enderecoValidador", value);
                }
                catch { }
            }
        }

        private static string impressora;
        public static string Impressora
        {
            get { return Settings.impressora; }
            set {
                Settings.impressora = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("impressora", value);
                }
                catch { }
            }
        }

        private static string imprime;
        public static string Imprime
        {
            get { return Settings.imprime; }
            set { Settings.imprime = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("imprime", value);
                }
                catch { }
            }
        }

        private static string ipServidorLicencas;
        public static string IpServidorLicencas
        {
            get { return Settings.ipServidorLicencas; }
            set { Settings.ipServidorLicencas = value;
            try
            {
                Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("ipServidorLicencas", value);
            }
            catch { }
            }
        }

        private static string pastaArquivo;
        /// <summary>
        /// The only setter that persists nothing, although setConfigs would rewrite a pastaArquivo
        /// line.
        /// </summary>
        public static string PastaArquivo
        {
            get { return pastaArquivo; }
            set { pastaArquivo = value; }
        }

        private static string porta;
        public static string Porta
        {
            get { return Settings.porta; }
            set
            {
                Settings.porta = value; 
                try
                {
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("porta", value);
                }
                catch { }
            }
        }

        private static double empresa;
        public static double Empresa
        {
            get { return Settings.empresa; }
            // ToString and the double.Parse in loadConfigs both use the current culture. A value
            // of 1 round-trips as "1".
            set { Settings.empresa = value; setConfigs("empresa", value.ToString()); }
        }

        private static string portaServidorLicencas;
        public static string PortaServidorLicencas
        {
            get { return Settings.portaServidorLicencas; }
            set { Settings.portaServidorLicencas = value;
            try
            {
                Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("portaServidorLicencas", value);
            }
            catch { }
            }
        }

        private static string qtdColetores;
        public static string QtdColetores
        {
            get { return Settings.qtdColetores; }
            set { Settings.qtdColetores = value;
            try
            {
                Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("qtdColetores", value);
            }
            catch { }
            }
        }

        private static string qtdColetoresUtilizado;
        public static string QtdColetoresUtilizado
        {
            get { return Settings.qtdColetoresUtilizado; }
            set { Settings.qtdColetoresUtilizado = value;
            try
            {
                Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("qtdColetoresUtilizado", value);
            }
            catch { }
            }
        }

        private static bool validadeProd;
        public static bool ValidadeProd
        {
            get { return Settings.validadeProd; }
            set
            {
                Settings.validadeProd = value;
                try
                {
                    // Stored as "1" or "0". loadConfigs treats only "1" as true.
                    Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica("validadeProd", value ? "1" : "0");
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when the file exists. Otherwise it writes the defaults and calls itself
        /// while numtries stays below 3. The recursive call rechecks existence, so after a
        /// successful write it returns at once.
        /// </summary>
        private static void createOpenFile()
        {
            FileInfo f = new FileInfo(Settings.arquivo);

            if (!f.Exists)
            {
                try
                {
                    Utils12.Classes.TraceLog.Trace("Arquivo não existe:" + Settings.arquivo);
                    StreamWriter aux = File.CreateText(Settings.arquivo);
                    // These defaults are the keys loadConfigs reads from the file.
                    aux.WriteLine("banco=192.168.0.100:INTELLISTORE3");
                    aux.WriteLine("portaBanco=3050");
                    aux.WriteLine("userBanco=SYSDBA");
                    aux.WriteLine("passBanco=MASTERKEY");
                    aux.WriteLine("empresa=1");
                    aux.WriteLine("pastaArquivo=c:/FENVOZO/coletas/");
                    aux.Close();
                    aux.Dispose();
                    aux = null;
                    f = null;
                }
                catch (Exception ex)
                {
                    f = null;
                    MessageBox.Show("Não foi possível abrir o arquivo de configuração!"+ex.StackTrace);
                    Utils12.Classes.TraceLog.Trace("Não foi possível abrir o arquivo de configuração!" + ex.StackTrace);
                }
                // Trace with three failed writes: numtries goes 1, 2, 3, and the third pass shows
                // the final error.
                numtries++;
                if (numtries < 3)
                {
                    createOpenFile();
                }
                else
                {
                    f = null;
                    MessageBox.Show("Não foi possível abrir o arquivo de configuração!");
                    Utils12.Classes.TraceLog.Trace("Não foi possível abrir o arquivo de configuração!");
                }
            }
        }

        /// <summary>
        /// The file is created if missing. For the seven file-backed keys, every line whose key
        /// matches is replaced. A key absent from the file is not appended. Every key is then sent
        /// to the database, ignoring errors.
        /// </summary>
        public static void setConfigs(String opt, String val)
        {
            try
            {
                if (!File.Exists(Settings.arquivo))
                {
                    try
                    {
                        createOpenFile();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Erro ao criar arquivo de configuração!");
                        Utils12.Classes.TraceLog.Trace("Erro ao criar arquivo de configuração!" + ex.StackTrace);
                    }
                }

                if (!loading)
                {
                    String[] auxt = File.ReadAllLines(Settings.arquivo);
                    int i = 0;

                    if (opt == "banco" || opt == "portaBanco" || opt == "userBanco" || opt == "passBanco" || opt == "conectaBanco" || opt == "empresa" || opt == "pastaArquivo")
                    {
                        while (auxt.Length > i)
                        {
                            // Compares the text before the first '='. For example, with opt
                            // "portaBanco" and val "x", the line "portaBanco=old" becomes
                            // "portaBanco=x".
                            if (auxt[i].Split('=')[0] == opt)
                            {
                                auxt[i] = opt + '=' + val;
                                Classes.TraceLog.Trace("setconfig " + (opt == "passBanco" ? opt + "=***" : auxt[i]));
                            }
                            i++;
                        }
                        // The whole file is rewritten even when no line matched.
                        File.WriteAllLines(Settings.arquivo, auxt);
                    }

                    try
                    {
                        Classes.Banco.ControladoraBancoFirebird.SetConfigEspecifica(opt, val); 
                    }
                    catch { }
                }
            }
            catch (System.IO.IOException e)
            {
               
                // Only IOException is caught, so other exceptions from the file calls reach the
                // caller.
                Utils12.Classes.TraceLog.Trace("Erro ao inserir configuração no banco!" + e.StackTrace);
            }
        }

        /// <summary>
        /// Must run before the properties are read. The file keys come first, then the database
        /// keys with defaults. Neither part is reloaded if the file changes later.
        /// </summary>
        public static void loadConfigs()
        {
            try
            {
                if (!File.Exists(Settings.arquivo))
                {
                    try
                    {
                        createOpenFile();
                        configLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Erro ao criar arquivo de configuração!");
                        Utils12.Classes.TraceLog.Trace("Erro ao criar arquivo de configuração!" + ex.StackTrace);
                    }
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Erro ao Carregar as configurações! Arquivo settings.ini");
                Utils12.Classes.TraceLog.Trace("Erro ao Carregar as configurações!" + ex.StackTrace);
            }

            // From here until loading is reset, setConfigs ignores every call, including those
            // made by setters below.
            Settings.loading = true;
            // Never changed, so any version other than the empty string is written back at the
            // end.
            string aa = "";

            string line;
            String[] aux;

            // If the file still does not exist, this constructor throws out of loadConfigs, since
            // only creation above is guarded.
            using (StreamReader sr = new StreamReader(Settings.arquivo))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    // Only the text between the first and second '=' is used, so a value
                    // containing '=' is cut short.
                    aux = line.Split('=');
                    switch (aux[0])
                    {
                        case "banco":
                            // Fields are set directly, so nothing is written back.
                            Settings.banco = aux[1];
                            Statics.banco = Settings.banco;
                            break;
                        case "passBanco":
                            Settings.passBanco = aux[1];
                            Statics.pass = Settings.passBanco;
                            break;
                        case "portaBanco":
                            Settings.portaBanco = aux[1];
                            Statics.porta = Settings.portaBanco;
                            break;
                        case "userBanco":
                            // Goes through the setter, but its setConfigs call is ignored because
                            // loading is set.
                            Settings.UserBanco = aux[1];
                            Statics.user = Settings.UserBanco;
                            break;
                        case "conectaBanco":
                            // This setter chain still writes "conectabanco" to the database
                            // through Conectabanco's direct call.
                            Settings.ConectaBanco = aux[1];
                            Statics.conectaBanco = Settings.ConectaBanco;
                            break;
                        case "empresa":
                            // A malformed number throws FormatException out of loadConfigs,
                            // because this loop is not inside a try.
                            Settings.empresa = double.Parse(aux[1]);
                            break;
                        case "pastaArquivo":
                            Settings.pastaArquivo = aux[1];
                            break;
                    }
                }
                sr.Close();
                sr.Dispose();
            }


            try
            {
                Classes.TraceLog.Trace("Busca configurações no banco");
                // If opening throws, the catch below applies the fallback values.
                if (Classes.Banco.ControladoraBancoFirebird.Conn == null)
                    Classes.Banco.ControladoraBancoFirebird.AbreConexao();

                // A connection that exists but is not open takes the else branch with defaults.
                if (Classes.Banco.ControladoraBancoFirebird.Conn.State == System.Data.ConnectionState.Open)
                {
                    Settings.qtdColetoresUtilizado = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("qtdColetoresUtilizado");
                    Settings.qtdColetores = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("qtdColetores");
                    Settings.versao = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("versao");
                
                    Settings.conectabanco = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("conectaBanco");
                    Settings.impressora = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("impressora");
                    Settings.imprime = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("imprime");
                    Settings.porta = Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("porta");
                    // Anything other than "1", including null, means false.
                    Settings.validadeProd = (Utils12.Classes.Banco.ControladoraBancoFirebird.GetConfigEspecifica("validadeProd") == "1");
                }
                else
                {
                    Settings.qtdColetoresUtilizado = "0";
                    Settings.qtdColetores = "10";
                    // Because "False" is not empty, it survives the fallback pass below. An empty
                    // database value instead becomes "True" there.
                    Settings.conectabanco = "False";
                    Settings.imprime = "False";
                    Settings.impressora = "";
                    Settings.versao = Statics.Vers;
                    // Replaces the pastaArquivo value read from the ini file.
                    Settings.pastaArquivo = "";
                    Settings.porta = "11001";
                    Settings.validadeProd = false;
                    
                }

              

                try
                {
                    // These setters call SetConfigEspecifica directly, so the resolved values are
                    // stored in the database even while loading. For example, an empty
                    // qtdColetores becomes "10" and is saved.
                    string qtdUtilizados = (Settings.qtdColetoresUtilizado != null && Settings.qtdColetoresUtilizado != "") ? Settings.qtdColetoresUtilizado : "0";
                    Settings.QtdColetoresUtilizado = qtdUtilizados;
                    Settings.QtdColetores = (Settings.qtdColetores != null && Settings.qtdColetores != "") ? Settings.qtdColetores : "10";
                    Settings.Conectabanco = (Settings.conectabanco != null && Settings.conectabanco != "") ? Settings.conectabanco : "True";
                    Settings.Imprime = (Settings.imprime != null && Settings.imprime != "") ? Settings.imprime : "True";
                    Settings.Porta = (Settings.porta != null && Settings.porta != "") ? Settings.porta : "11001";
                }
                catch { }

            }
            catch (Exception ex)
            {
                // On this path the fallback pass is skipped and validadeProd keeps its previous
                // value.
                Classes.TraceLog.Trace("falha ao buscar configurações no banco. Utiliza valores default.\n" + ex.StackTrace);
                Settings.qtdColetoresUtilizado = "0";
                Settings.qtdColetores = "10";
                Settings.conectabanco = "False";
                Settings.imprime = "False";
                Settings.impressora = "";
                Settings.versao = Statics.Vers;
                Settings.pastaArquivo = "";
                Settings.porta = "11001";

               
            }
            // Reset before the version write, because setConfigs would otherwise ignore it.
            // "versao" is not a file key, so it only reaches the database.
            Settings.loading = false;
            if (aa != Settings.versao)
                Utils12.Settings.setConfigs("versao", Settings.versao);
        }
    }
}
