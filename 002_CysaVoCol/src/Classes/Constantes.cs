/*
 * Holds the program's shared static state: item-mode and screen-size constants, short module code
 * strings, references to the panels and to the main and login forms, and the client for the remote
 * service. The panels and FormPrincipal must already be assigned before SetButton or
 * SetConnectionInfo run, because both read them without null checks. SetConnectionInfo builds a
 * fresh service client aimed at Configs.ipServidor and probes it through IsOnline, which records
 * the result in the online flag and shows it on the main form through SetOnline. SetButton
 * relabels panel buttons with the keys held in ConfigKeys, limited to the modules switched on in
 * Configs.
 */
using System;
using System.Collections.Generic;

using UtilsBaseCF12;
using UtilsBaseCF12.Arquivo;
using UtilsBaseCF12.Forms;
using CysaVoCol.SvcIs;
namespace CysaVoCol.Classes {
    public class Constantes {

        public const int INSERT_ITEM = 0;
        public const int EDIT_ITEM = 1;
        public const int CHECK_ITEM = 2;

        public const int SCREEN_W = 240;
        public const int SCREEN_H = 320;

        public static String EnderecoPrograma = Statics.endereco;
        public static String NomeArquivo = "";

        /// <summary>
        /// Set in this class only by IsOnline and SetConnectionInfo: true after the test call
        /// answers "200", false after any other answer or a WebException.
        /// </summary>
        public static Boolean online = false;

        public static Boolean TemMenuPrincipal = false;

        public static int LimiteLeituras = 10;
        public static int LeiturasRealizadas = 0;

        public const long EMPRESA = 1;

        public static String idConcorrencia = "";
        public static long idLista = 0;

        public static string Nota = "N";
        public static string Etiquetas = "E";
        public static string Inventario = "I";
        public static string Troca = "T";
        public static string Concorrencia = "PC";
        public static string Atualiza = "A";

        public static bool Nota_cega { get; set; }
        public static Arquivo ArquivoInsercao;

        public static SvcIs.RcbOR ordemAtual = null;

        public static SplashScreen splashScreen = null;
       

#region Paineis

        /// <summary>
        /// These fields start null; SetButton dereferences those of each enabled module plus
        /// PanelMenu and PanelConfigs, so they must be assigned before it runs.
        /// </summary>
        public static Panels.PanelMenu PanelMenu;
        public static Panels.PanelConfigs PanelConfigs;
        public static Panels.PanelConfigKeys PanelConfigKeys;

        //Notas
        public static Panels.PanelMenuNotasEntrada PanelMenuNotasEntrada;
        public static Panels.ControleNotas.PainelListaProdutosNota PanelListaProdutosNota;
        public static Panels.ControleNotas.PainelInsercaoProduto PanelInsercaoProduto;
        public static Panels.ControleNotas.PainelInsercaoNF PanelInsercaoNF;
        public static Panels.ControleNotas.PainelListaORs PanelORsNFs;

        //Inventario
        public static Panels.PanelMenuInventario PanelMenuInventario;
        public static InventarioCynoro.Paneis.PanelLeitura PanelLeitura;
        public static Panels.ControleInventario.PanelListas PanelListas;

        //PrecosConcorrencia
        public static Panels.PanelMenuControlPrecos PanelMenuControlPrecos;
        public static Panels.ControlePrecos.PainelControlePrecos PanelControlePrecos;
        public static Panels.ControlePrecos.PanelConfigPrecos PanelConfigPrecos;
        public static Panels.ControlePrecos.PanelConferenciaConcorrencia PanelConferenciaConcorrencia;
        public static Panels.ControlePrecos.PanelConcorrencia PanelConcorrencia;
        public static Panels.ControlePrecos.PanelSugestaoPreco PanelSugestao;

        //Conferencia de Notas
        public static Panels.PanelMenuConfereNotas PanelMenuConfereNotas;
        public static Panels.ControleConfereNotas.PanelEscolherNotaSeparacao PanelEscolherNotasSeparacao;
        public static Panels.ControleConfereNotas.PanelSepararItensNota PanelSepararItensNota;
        public static Panels.ControleConfereNotas.PanelListarProdutosSeparacao PanelListarProdutosSeparacao;

        public static Panels.PanelSobre PanelSobre;

#endregion

        public static GarreNix.Forms.FenvozoForm FormPrincipal;
        public static Forms.MediatorsForms.FormLogin FormLogin = null;

        /// <summary>
        /// Null until the first SetConnectionInfo call and replaced by a new instance on each call,
        /// so IsOnline must not run before it.
        /// </summary>
        public static SvcIs.ISService sv;

        /// <summary>
        /// Hides the label when status is empty, so passing string.Empty clears the indicator;
        /// FormPrincipal must already be set.
        /// </summary>
        public static void SetOnline(string status) {
            FormPrincipal.LblOnline.Text = status;
            FormPrincipal.LblOnline.Visible = status != string.Empty;
        }

        /// <summary>
        /// Pushes the current ConfigKeys bindings onto button captions through
        /// Statics.AlteraNomeTecla: per panel, voltar goes to the back button, avancar to the main
        /// forward button, and acao or segundaAcao to secondary ones. It must run again whenever
        /// the bindings change, as MediatorConfigs does on PanelConfigKeys.Changed.
        /// </summary>
        public static void SetButton() {

            // Only panels of enabled modules are touched, so panels of disabled modules can stay
            // unassigned without causing a null reference here.
            if (Configs.modulo_inventario) {

                Statics.AlteraNomeTecla(Constantes.PanelMenuInventario.BtnOk, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelLeitura.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelLeitura.BtnLeitura, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelLeitura.BtnItens, ConfigKeys.acao);
                Statics.AlteraNomeTecla(Constantes.PanelListas.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelListas.BtnEscolher, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelListas.BtnUpdt, ConfigKeys.segundaAcao);
                Statics.AlteraNomeTecla(Constantes.PanelListas.BtnItens, ConfigKeys.acao);
            }

            if (Configs.modulo_notas) {

                Statics.AlteraNomeTecla(Constantes.PanelMenuNotasEntrada.BtnOk, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelListaProdutosNota.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelListaProdutosNota.BtnEditar, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelListaProdutosNota.BtnBuscar, ConfigKeys.acao);
                Statics.AlteraNomeTecla(Constantes.PanelListaProdutosNota.BtnCancelar, ConfigKeys.segundaAcao);
                Statics.AlteraNomeTecla(Constantes.PanelInsercaoProduto.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelInsercaoProduto.BtnAvancar, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelInsercaoProduto.BtnProdutosNota, ConfigKeys.acao);
                Statics.AlteraNomeTecla(Constantes.PanelInsercaoNF.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelInsercaoNF.BtnAvancar, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(PanelORsNFs.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(PanelORsNFs.BtnEscolher, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(PanelORsNFs.BtnUpdt, ConfigKeys.segundaAcao);
                Statics.AlteraNomeTecla(PanelORsNFs.BtnItens, ConfigKeys.acao);
            }

            if (Configs.modulo_precos) {

                Statics.AlteraNomeTecla(Constantes.PanelMenuControlPrecos.BtnOk, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelControlePrecos.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelControlePrecos.BtnValorDiferente, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelSugestao.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelSugestao.BtnSugerir, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelConcorrencia.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelConcorrencia.BtnEscolher, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelConferenciaConcorrencia.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelConferenciaConcorrencia.BtnInserir, ConfigKeys.avancar);
            }

            if (Configs.modulo_confere_notas) {

                Statics.AlteraNomeTecla(Constantes.PanelMenuConfereNotas.BtnOk, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelEscolherNotasSeparacao.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelEscolherNotasSeparacao.BtnSelecionar, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelEscolherNotasSeparacao.BtnBuscar, ConfigKeys.acao);

                Statics.AlteraNomeTecla(Constantes.PanelListarProdutosSeparacao.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelListarProdutosSeparacao.BtnEditar, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelListarProdutosSeparacao.BtnBuscar, ConfigKeys.acao);
                Statics.AlteraNomeTecla(Constantes.PanelListarProdutosSeparacao.BtnCancelar, ConfigKeys.segundaAcao);

                Statics.AlteraNomeTecla(Constantes.PanelSepararItensNota.BtnVoltar, ConfigKeys.voltar);
                Statics.AlteraNomeTecla(Constantes.PanelSepararItensNota.BtnInserir, ConfigKeys.avancar);
                Statics.AlteraNomeTecla(Constantes.PanelSepararItensNota.BtnItensNota, ConfigKeys.acao);
            }

            // The main menu and settings panels are relabeled whatever modules are enabled.
            Statics.AlteraNomeTecla(Constantes.PanelMenu.BtnOk, ConfigKeys.avancar);
            Statics.AlteraNomeTecla(Constantes.PanelConfigs.BtnVoltar, ConfigKeys.voltar);
            Statics.AlteraNomeTecla(Constantes.PanelConfigs.BtnSalvar, ConfigKeys.avancar);
            Statics.AlteraNomeTecla(Constantes.PanelConfigs.BtnEditarAtalhos, ConfigKeys.acao);
        }

        /// <summary>
        /// Rebuilds the client so it targets Configs.ipServidor, then probes it.
        /// </summary>
        public static void SetConnectionInfo() {
            
            // A fresh instance means the Replace below works on the client's initial Url, so a
            // changed address takes effect even though an earlier call already replaced the host
            // name.
            sv = new SvcIs.ISService();
            sv.Url = sv.Url.Replace("localhost", Configs.ipServidor);

            try {
                IsOnline();
            } catch (System.Net.WebException wex) {
                Statics.Log.EscreveLog("in SetConnectionInfo\n" + wex.Message + "\n" + wex.StackTrace);
                online = false;
            }
        }

        public static void svOpen() {
        }

        public static void svClose() {
            }

        /// <summary>
        /// Returns true only when Test answers exactly the string "200" and then shows
        /// Statics.ONLINE; any other answer shows Statics.LOCAL, while a WebException is logged and
        /// yields false without touching the label.
        /// </summary>
        public static bool IsOnline() {
            try {
                List<string> hosts = new List<string>();
                hosts.Add(Configs.ipServidor);

                // The probe gets a timeout of 3000 and later calls on sv get 6000; if Test throws,
                // the restore is skipped and 3000 stays in effect.
                sv.Timeout = 3000;
                online = sv.Test() == "200";

                sv.Timeout = 6000;

                if (online) {
                    SetOnline(Statics.ONLINE);
                    return true;
                }
                else {
                    SetOnline(Statics.LOCAL);
                    return false;
                }
            } catch (System.Net.WebException wex) {
                Statics.Log.EscreveLog("in IsOnline\n" + wex.Message + "\n" + wex.StackTrace);
                online = false;
                return false;
            }
        }
    }
}
