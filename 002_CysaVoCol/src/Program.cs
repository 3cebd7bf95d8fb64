/*
 * Startup runs two checks before showing any UI: the device clock's year must be at least 2016,
 * and the prod.s3db database under Statics.endereco must open through ControladoraBanco. Only when
 * both pass does it call Statics.GetRegIS and run FormLogin as the main form, then close and
 * dispose that form and exit.
 */
using System;
using System.Windows.Forms;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using CysaVoCol.Forms.MediatorsForms;
using System.Globalization;

namespace CysaVoCol
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
            CultureInfo culture = new CultureInfo("pt-BR");
            // A year below 2016, such as 2015, stops startup here; Application.Exit is called with
            // no form running, so Main just returns.
            if (DateTime.Now.Year < 2016)
            {
                MessageBox.Show("Ajuste a data do Coletor!", "OPA!",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                Application.Exit();
            }
            else if (!ControladoraBanco.ConectaBancoUltralite((Statics.endereco + "prod.s3db")))
            {
                MessageBox.Show("Erro ao tentar abrir o banco prod.s3db!", "Atenção!",
                                MessageBoxButtons.OK, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button1);
                Application.DoEvents();
                try
                {
                    // Any exception from closing FormPrincipal is written to Statics.Log, so Main
                    // still reaches Application.Exit.
                    Constantes.FormPrincipal.Close();
                }
                catch (Exception ex)
                {                   
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                }
                Application.Exit();
            }
            else
            {
                Statics.GetRegIS();

                Constantes.FormLogin = new FormLogin();
                // Application.Run blocks until FormLogin is closed; only then do the cleanup calls
                // below run.
                Application.Run(Constantes.FormLogin);

                Constantes.FormLogin.Close();
                Constantes.FormLogin.Dispose();

                Application.DoEvents();
                Application.Exit();
            }
        }

        /// <summary>
        /// Matches the EventHandler signature and shows a fixed message box when raised.
        /// </summary>
        private static void HandleThreadDone(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Thread is done!", "Atenção!",
            MessageBoxButtons.OK, MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button1);
        }
    }
}
