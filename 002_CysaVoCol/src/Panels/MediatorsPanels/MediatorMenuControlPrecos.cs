/*
 * Turns the typed option into a screen change or a modal dialog, using the shared panel instances
 * in Constantes. For 1 and 2 it first sets a flag on the owning menu panel and then opens the
 * price check panel. For 5 and 6 it shows a dialog and returns focus to the option box. Every
 * branch ends by clearing the option text.
 */
using System.Windows.Forms;
using UtilsBaseCF12.Panels.MediatorPanels;
using CysaVoCol.Classes;
using CysaVoCol.Forms.ControlePrecos;

namespace CysaVoCol.Panels.MediatorsPanels {
    /// <summary>
    /// Menu mediator for the pricing screen: options 1 and 2 open the price check in local or
    /// network mode (PanelMenuControlPrecos.modoRede), 3 the competitor list, 4 the price
    /// suggestion, 5 and 6 the price-file dialog (sending to the server or only writing the file).
    /// </summary>
    public class MediatorMenuControlPrecos : MediatorMenuPai {

        public MediatorMenuControlPrecos(PanelMenuControlPrecos panel)
            : base(panel) {
        }

        public override void ValidaCodigo() {
            // The base class keeps the panel as a plain object; the cast is needed to reach
            // modoRede.
            PanelMenuControlPrecos menu = (PanelMenuControlPrecos)this.obj;
            switch (this.txtOpcao.Text) {
                case "1":
                    // Options 1 and 2 open the same PanelControlePrecos instance; only this flag,
                    // set before the switch, tells them apart.
                    menu.modoRede = false;
                    this.TrocaPanel((Panel)obj, Constantes.PanelControlePrecos, Constantes.PanelControlePrecos.TxtCodigo);
                    break;
                case "2":
                    menu.modoRede = true;
                    this.TrocaPanel((Panel)obj, Constantes.PanelControlePrecos, Constantes.PanelControlePrecos.TxtCodigo);
                    break;
                case "3":
                    this.TrocaPanel((Panel)obj, Constantes.PanelConcorrencia, Constantes.PanelConcorrencia.LbxConcorrentes);
                    break;
                case "4":
                    this.TrocaPanel((Panel)obj, Constantes.PanelSugestao, Constantes.PanelSugestao.TxtCodigo);
                    break;
                case "5":
                case "6":
                    // The dialog gets true for option 5 and false for 6; it runs modally and is
                    // disposed by the using block before focus returns.
                    using (FormEscolhaArquivo form = new FormEscolhaArquivo(this.txtOpcao.Text == "5")) {
                        form.ShowDialog();
                    }
                    this.txtOpcao.Focus();
                    break;
                case "0":
                    this.TrocaPanel((Panel)obj, Constantes.PanelMenu, Constantes.PanelMenu.TxtOpcao);
                    break;
                default:
                    MessageBox.Show("Código inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    this.txtOpcao.Focus();
                    break;
            }
            // Clears the option even after an invalid code, so the user always types into an empty
            // box.
            this.txtOpcao.Text = "";
        }
    }
}
