/*
 * Handles the option code typed on the inventory menu panel. Options 1, 2 and 4 ask for a list
 * name in a FormGetText dialog prefilled with a timestamp name, 3 opens the saved lists, and 0
 * returns to the main menu. The rede and unitario flags on Constantes.PanelLeitura and the isTroca
 * field are set before the dialog opens, so getName_Closing knows whether to create a swap or an
 * inventory when the dialog closes. On a confirmed name, the list and its items are loaded through
 * InventarioController and handed to the reading panel, which then becomes active.
 */
using System;
using System.Windows.Forms;
using UtilsBaseCF12.Arquivo;
using UtilsBaseCF12.Panels.MediatorPanels;
using UtilsBaseCF12.Panels;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using System.ComponentModel;
using static UtilsBaseCF12.Statics;
using CysaVoCol.Forms;
using CysaVoCol.Models;
using System.Collections.Generic;

namespace CysaVoCol.Panels.MediatorsPanels {
    public class MediatorMenuInventario : MediatorMenuPai {
        /// <summary>
        /// Chooses between CriarAbrirTroca and CriarAbrirInventario when the name dialog closes.
        /// </summary>
        private bool isTroca;
        private String nome;
        private FormGetText getName;
        public MediatorMenuInventario(PanelMenuInventario panel)
            : base(panel) {
            InitComponents();
        }

        private void InitComponents() {
            this.btnOk = ((PanelMenuInventario)this.obj).BtnOk;
            this.txtOpcao = ((PanelMenuInventario)this.obj).TxtOpcao;
        }

        public override void ValidaCodigo() {
            // Reset on every option, so only option 4 leaves it true.
            Constantes.PanelLeitura.unitario = false;
            switch (this.txtOpcao.Text) {
                case "1":
                    // Options 1 and 2 differ only in the prompt text and the isTroca value.
                    Constantes.PanelLeitura.rede = true;
                    this.isTroca = false;
                    getName = new FormGetText(Constantes.FormPrincipal);
                    getName.GetText("Nome do Inventário:", GetNomeArquivo());
                    getName.Closing += new CancelEventHandler(getName_Closing);
                    getName.Owner = Constantes.FormPrincipal;
                    getName.Show();
                    break;
                case "2":
                    Constantes.PanelLeitura.rede = true;
                    this.isTroca = true;
                    getName = new FormGetText(Constantes.FormPrincipal);
                    getName.GetText("Nome da Troca:", GetNomeArquivo());
                    getName.Closing += new CancelEventHandler(getName_Closing);
                    getName.Owner = Constantes.FormPrincipal;
                    getName.Show();
                    break;
                case "3":
                    this.TrocaPanel((Panel)obj, Constantes.PanelListas, Constantes.PanelListas.LbxItens);
                    break;
                case "4":
                    // Option 4 does not set rede, so the value left by an earlier option stays.
                    Constantes.PanelLeitura.unitario = true;
                    this.isTroca = false;
                    // Answering No skips creating a new count and opens the existing lists
                    // instead.
                    if (MessageBox.Show("Abrir nova contagem?", "Unitário", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                        getName = new FormGetText(Constantes.FormPrincipal);
                        getName.GetText("Nome do Inventário:", GetNomeArquivo());
                        getName.Closing += new CancelEventHandler(getName_Closing);
                        getName.Owner = Constantes.FormPrincipal;
                        getName.Show();
                    } else
                        this.TrocaPanel((Panel)obj, Constantes.PanelListas, Constantes.PanelListas.LbxItens);
                    break;

                case "0":
                    this.TrocaPanel((Panel)obj, Constantes.PanelMenu, Constantes.PanelMenu.TxtOpcao);
                    break;
                default:
                    MessageBox.Show("Código inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    this.txtOpcao.Focus();
                    break;
            }
            // The option box is cleared on every path, including invalid codes.
            this.txtOpcao.Text = "";
        }

        private void getName_Closing(object sender, CancelEventArgs e) {
            // An empty name or any result other than OK returns early, leaving idLista and the
            // active panel untouched.
            if (getName.result != "" && getName.DialogResult==DialogResult.OK) {
                // An idLista of 0 means no list, and the controller's result is tested against
                // that value.
                Constantes.idLista = 0;
                if(isTroca)
                    Constantes.idLista = InventarioController.CriarAbrirTroca(getName.result);
                else
                    Constantes.idLista = InventarioController.CriarAbrirInventario(getName.result);
                if (Constantes.idLista != 0) {
                    var inventario = InventarioController.GetLista(Constantes.idLista);
                    // Items are fetched separately and stored as an array on the list object
                    // before it is handed to the reading panel.
                    inventario.itens = InventarioController.GetItensLista(Constantes.idLista, false).ToArray();

                    Constantes.PanelLeitura.setInventario(inventario);
                    this.TrocaPanel((Panel)obj, Constantes.PanelLeitura, Constantes.PanelLeitura.TxtCodigo);
                }
                else
                    MessageBox.Show("Falha ao registrar o inventário.", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            } else {
                this.txtOpcao.Focus();
                return;
            }
            // Hiding the dialog and refocusing the main form returns input to the application
            // after a successful or failed registration.
            getName.Close();
            getName.Visible = false;
            Constantes.FormPrincipal.Focus();
        }

        /// <summary>
        /// Builds the path from the program folder plus the list name and opens it as
        /// Constantes.ArquivoInsercao, logging and showing any exception.
        /// </summary>
        private bool BackupInventario(SvcIs.ListaInventario li) {
            List<string> lines=null;
            bool retorno = false;
            try {
                Constantes.NomeArquivo = Constantes.EnderecoPrograma + li.nome;
                Constantes.ArquivoInsercao = new Arquivo(Constantes.NomeArquivo, 0);
            } catch (Exception e) {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            return retorno;
        }

        private void RealizaEnvioServidor() {
            String nomeArquivo = GetNomeArquivo();
            Exception erroEnvio;
            bool enviado = false;
            MessageBox.Show("Nenhum arquivo de inventário foi gerado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Pega o Nome do Arquivo Padrão do Programa
        /// </summary>
        /// <returns>String do Nome do arquivo no formato "data" + "h" + "min" + "s" + ".txt"</returns>
        private String GetNomeArquivo() {
            // The date part comes from Statics.FormataDiaBancoUdb, and the time of day is appended
            // to it.
            String nomeArquivo = Statics.FormataDiaBancoUdb();

            //Pegando Hora, Min, Segundos
            String hora = DateTime.Now.Hour.ToString();
            String min = DateTime.Now.Minute.ToString();
            String seg = DateTime.Now.Second.ToString();

            // Each time part is zero-padded to two digits. For example, 9:05:07 appends "090507"
            // and then ".txt".
            if (hora.Length < 2) hora = "0" + hora;
            if (min.Length < 2) min = "0" + min;
            if (seg.Length < 2) seg = "0" + seg;

            return nomeArquivo + hora + min + seg + ".txt";
        }

    }
}
