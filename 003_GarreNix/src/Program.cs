/*
 * Program entry point. It holds a named mutex so only one instance runs, and points the shared
 * library's log folder at the program directory. It then checks for the device-sync component,
 * locates the desktop folder, loads the settings and runs FormNotify as the message loop. After
 * that form closes, it closes the Firebird connection and logs the shutdown. Both settings
 * branches run the same form; only the database branch enables visual styles first.
 */
using System;
using System.Windows.Forms;
using Utils12;
using Utils12.Classes;
using GarreNix.Classes;
using GarreNix.Forms.Principal;

namespace GarreNix
{   
    static class Program
    {
        [MTAThread]
        static void Main()
        {
           
            bool firstInstance;
            // The mutex is requested as initially owned. firstInstance is true only when this call
            // created it, so a second launch sees false.
            System.Threading.Mutex firstIsUnique = new System.Threading.Mutex(true, "GarreNix", out firstInstance);

            TraceLog.Trace("------*** Início do Programa ***-------");
            // 006's logs (e.g. the service window's ping log) go into the program's folder.
            UtilsBaseCF12.Statics.endereco = AppDomain.CurrentDomain.BaseDirectory;

            // A duplicate launch stops here, after the start trace but before any settings or
            // windows are loaded.
            if (!firstInstance) return; //abortar o programa caso exista outra aplicação aberta.
            
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);

            //verificar se o ActiveSync está instalado
            if (!IsActiveSyncInstalled())
            {
                string syncSoftware = "";
                // Version major below 6 (for example, Windows XP reports 5) names ActiveSync;
                // later versions name Windows Mobile Device Center. Only the logged message
                // differs, and startup continues either way.
                if (Environment.OSVersion.Version.Major < 6)
                {
                    syncSoftware = "ActiveSync";                    
                }
                else
                {
                    syncSoftware = "Windows Mobile Device Center";                   
                }

                TraceLog.Trace("Para o funcionamento completo do programa é necessário que o " + syncSoftware + " esteja instalado!");
            }

            #region Carregamento de Settings
            // Failures while loading the folder or settings are logged, and startup continues with
            // whatever Settings already holds.
            try
            {
                Statics.pegaPastaDesktop();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Falha ao locaizar diretório!\n\r" + ee.Message);
                TraceLog.Trace("(m) Falha em pegaPastaDesktop()!\n\r" + ee.Message);
            }

            try
            {
                TraceLog.Trace("Carrega Configurações");
                Settings.loadConfigs();
            }
            catch (Exception e)
            {
                TraceLog.Trace("Erro ao carregar Configurações!\n\r" + e.StackTrace);
            }
            #endregion

            // The flag is compared in upper case, so "true", "True" and "TRUE" all select the
            // database branch when a database is set.
            if (Settings.Conectabanco.ToUpper() == "TRUE" && Settings.Banco != "")
            {
                    // inicia o serviço do iwstock
                    try
                    {
                        Application.EnableVisualStyles();
                        Application.Run(new FormNotify());
                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show("Erro inesperado: " + e1.Message);
                        TraceLog.Trace("Erro inesperado:" + e1.StackTrace);
                    }   

            }
            else
            {
                try
                {
                    Application.Run(new FormNotify());
                }
                catch (Exception e1)
                { 
                    MessageBox.Show(e1.Message);
                    TraceLog.Trace("falha ao abrir o programa" + e1.StackTrace);
                }
            }
            
            Utils12.Classes.Banco.ControladoraBancoFirebird.FechaConexao();
            TraceLog.Trace("--------***Fecha Programa***--------");
            //acaba o programa
            GC.KeepAlive(firstIsUnique);
            Application.Exit();
            
        }

        /// <summary>
        /// Treats any exception from constructing ControladoraRapi as the component being absent.
        /// The created object is otherwise discarded.
        /// </summary>
        private static bool IsActiveSyncInstalled()
        {
            try
            {
                Utils12.Classes.Coletor.ControladoraRapi rapi = new Utils12.Classes.Coletor.ControladoraRapi();
            }	
	        catch
	        {
                return false;
            }
            return true;
        }
    }
}
