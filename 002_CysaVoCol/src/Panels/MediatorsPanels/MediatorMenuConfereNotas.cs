/*
 * Reads the typed menu option and either opens the invoice-picking panel, returns to the main menu
 * or rejects the code, clearing the option box in every case.
 */
using System.Windows.Forms;
using UtilsBaseCF12.Panels.MediatorPanels;
using CysaVoCol.Classes;

namespace CysaVoCol.Panels.MediatorsPanels {
    /// <summary>
    /// Menu mediator for the outgoing invoice check: 1 lists the invoices to check.
    /// </summary>
    public class MediatorMenuConfereNotas : MediatorMenuPai {

        public MediatorMenuConfereNotas(PanelMenuConfereNotas panel)
            : base(panel) {
        }

        public override void ValidaCodigo() {
            switch (this.txtOpcao.Text) {
                case "1":
                    // The shared panel's table is refreshed before the switch, so the panel shows
                    // current data when it appears.
                    Constantes.PanelEscolherNotasSeparacao.AtualizaTabela();
                    this.TrocaPanel((Panel)obj, Constantes.PanelEscolherNotasSeparacao, Constantes.PanelEscolherNotasSeparacao.TxtPedido);
                    break;
                case "0":
                    this.TrocaPanel((Panel)obj, Constantes.PanelMenu, Constantes.PanelMenu.TxtOpcao);
                    break;
                default:
                    // Any code other than 1 or 0 only warns and puts focus back on the option box;
                    // the screen stays the same.
                    MessageBox.Show("Código inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    this.txtOpcao.Focus();
                    break;
            }
            // Runs after every branch, so a rejected code is also wiped before the next try.
            this.txtOpcao.Text = "";
        }
    }
}
