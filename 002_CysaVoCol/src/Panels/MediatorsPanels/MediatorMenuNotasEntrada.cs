using System.Windows.Forms;
using UtilsBaseCF12.Panels.MediatorPanels;
using CysaVoCol.Classes;
using CysaVoCol.Forms;

namespace CysaVoCol.Panels.MediatorsPanels {
    /// <summary>
    /// Menu mediator for the incoming invoices: 1 opens the invoice entry, 2 the receiving orders
    /// (blind check), 3 and 4 the date form that sends or only writes one day's invoices.
    /// </summary>
    public class MediatorMenuNotasEntrada : MediatorMenuPai {

        public MediatorMenuNotasEntrada(PanelMenuNotasEntrada panel)
            : base(panel) {
        }

        public override void ValidaCodigo() {
            switch (this.txtOpcao.Text) {
                case "1":
                    Constantes.Nota_cega = false;
                    this.TrocaPanel((Panel)obj, Constantes.PanelInsercaoNF, Constantes.PanelInsercaoNF.TxtCodBarras);
                    break;
                case "2":
                    // Enabling the list loads the orders from the service.
                    this.TrocaPanel((Panel)obj, Constantes.PanelORsNFs, Constantes.PanelORsNFs.LbxItens);
                    break;
                case "3":
                case "4":
                    using (FormDataSelecao form = new FormDataSelecao(this.txtOpcao.Text == "3")) {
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
            this.txtOpcao.Text = "";
        }
    }
}
