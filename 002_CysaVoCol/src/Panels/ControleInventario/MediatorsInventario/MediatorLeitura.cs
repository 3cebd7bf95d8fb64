/*
 * Runs the inventory counting screen: it wires the panel's buttons and text boxes to handlers,
 * looks up the scanned code's product when the code box loses focus, and records a counted
 * quantity into the open inventory list. A lookup tries the remote service first and then falls
 * back to the local product store. Unknown codes, and lot products outside unit mode, open a lot
 * form whose closing resumes the flow. In unit mode each scan counts as one and is saved at once;
 * otherwise Leitura saves the typed quantity and asks for confirmation when the code was already
 * counted. The current product in p and the cached inventario.itens array are shared by every step
 * and reloaded from the controller after saves.
 */
using UtilsBaseCF12.Classes;
using System;
using InventarioCynoro.Paneis;
using System.Windows.Forms;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using CysaVoCol.Models;
using System.Globalization;
using CysaVoCol.Classes;
using System.Collections.Generic;
namespace CysaVoCol.Panels.ControleInventario.MediatorsInventario
{
    /// <summary>
    /// Mediator for a PanelLeitura; the base keeps the panel in obj, which every member casts back
    /// to reach its controls.
    /// </summary>
    public class MediatorLeitura : Mediator
    {
        private Button btnVoltar;
        private Button btnLeitura;
        private Button btnItens;
        private Label lblCodigo;
        private Label lblDescricao;
        private TextBox txtCodigo;
        private Label lblQtd;
        private Label lbl6;
        private TextBox txtQtd;

        /// <summary>
        /// Product of the current scan: set by the lookup or by the lot form, and replaced by an
        /// empty Produto once its result is shown.
        /// </summary>
        private Produto p;
        /// <summary>
        /// Must be assigned before the panel paints; the Paint handler calls Voltar when it is
        /// null.
        /// </summary>
        public ListaInventario inventario;
        /// <summary>
        /// Unit mode hides the quantity box, fixes the quantity at "1" and saves on each scan
        /// instead of waiting for Enter.
        /// </summary>
        public bool unitario=false;
        /// <summary>
        /// Set to true whenever the lot form is opened for a scan.
        /// </summary>
        public bool showlote = false;

        public MediatorLeitura(PanelLeitura panel) : base(panel)
        {
            InitComponents();                        
        }

        private void InitComponents()
        {
            btnVoltar = ((PanelLeitura)obj).BtnVoltar;
            btnItens = ((PanelLeitura)obj).BtnItens;
            btnLeitura = ((PanelLeitura)obj).BtnLeitura;
            lblCodigo = ((PanelLeitura)obj).LblCodigo;
            lblDescricao = ((PanelLeitura)obj).LblDescricao;
            txtCodigo = ((PanelLeitura)obj).TxtCodigo;
            lblQtd = ((PanelLeitura)obj).LblQtd;
            lbl6 = ((PanelLeitura)obj).Label6;
            txtQtd = ((PanelLeitura)obj).TxtQtd;

            // All three buttons share one click handler, which tells them apart by control Name.
            btnVoltar.Click += new EventHandler(OnClickButton);
            btnLeitura.Click += new EventHandler(OnClickButton);
            btnItens.Click += new EventHandler(OnClickButton);

            btnVoltar.KeyDown += new KeyEventHandler(OnKeyDown);
            btnLeitura.KeyDown += new KeyEventHandler(OnKeyDown);
            btnItens.KeyDown += new KeyEventHandler(OnKeyDown);
            
            txtCodigo.KeyDown += new KeyEventHandler(OnKeyDown);
            txtQtd.KeyDown += new KeyEventHandler(OnKeyDown);

            btnVoltar.KeyPress += new KeyPressEventHandler(OnKeyPress);
            btnLeitura.KeyPress += new KeyPressEventHandler(OnKeyPress);
            btnItens.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtCodigo.KeyPress += new KeyPressEventHandler(OnKeyPress);
            // The quantity box gets its own KeyPress handler so it can filter characters as well
            // as save on Enter.
            txtQtd.KeyPress += new KeyPressEventHandler(txtQtd_KeyPress);
            // Losing focus on the code box is what triggers the product lookup.
            txtCodigo.LostFocus += new EventHandler(txtCodigo_LostFocus);

            ((PanelLeitura)obj).Paint += new PaintEventHandler(MediatorLeitura_Paint);
        }

        private void txtQtd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (char 13) saves directly from the quantity box.
            if (e.KeyChar == 13) Leitura();
            else
            {
                // Only control keys, digits, '.', ',' and '-' pass; typing 'a', for example, is
                // swallowed.
                if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.') && (e.KeyChar != ',')
                   && (e.KeyChar != '-'))
                {
                    e.Handled = true;
                }

                // A second '.' is rejected, but repeated commas or minus signs are not limited
                // here.
                if ((e.KeyChar == '.') && ((sender as TextBox).Text.IndexOf('.') > -1))
                {
                    e.Handled = true;
                }
            }
        }

        private void txtCodigo_LostFocus(object sender, EventArgs e) {
            // Moving to Voltar or Itens skips the lookup, so navigating away does not query a
            // product.
            if (btnVoltar.Focused || btnItens.Focused) return;
            if (txtCodigo.Text != "")
            {
                // Codes longer than 15 characters keep the focus and are not looked up.
                if (txtCodigo.Text.Length > 15)
                {
                    txtCodigo.Focus();
                } else if (txtCodigo.Text == ""){
                    txtQtd.Text = unitario ? "1" : "";
                    txtCodigo.Focus();
                }
                else
                {
                    try
                    {
                        // The first lookup uses the raw text; the text is then converted by
                        // GetEanConfig and, if no description came back, the lookup is repeated
                        // with the converted code.
                        p = BuscaDescricaoProduto();
                        txtCodigo.Text = Statics.GetEanConfig(txtCodigo.Text);
                        if (p.descricao == "")
                        {
                            p = BuscaDescricaoProduto();
                        }
                        p.ean = txtCodigo.Text;
                    }
                    catch (Exception ex)
                    {
                      Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    }

                    // Unknown codes get a placeholder description and 3 decimals, so a quantity
                    // such as 1.250 can still be entered.
                    lblDescricao.Text = p.descricao;
                    if (lblDescricao.Text == "")
                    {
                        lblDescricao.Text = "NÃO ENCONTRADO";
                        p.descricao = lblDescricao.Text;
                        p.decimais = 3;
                    }

                    // && binds tighter than ||, so an unknown code always opens the lot form,
                    // while a lot product opens it only outside unit mode.
                    if (lblDescricao.Text == "NÃO ENCONTRADO" || p.isLote == 1 && !unitario)
                    {
                        CysaVoCol.Forms.FormLote f = new CysaVoCol.Forms.FormLote(p);
                        f.Owner = Constantes.FormPrincipal;
                        // The main form stays disabled while the lot form is open; fl_Closing
                        // re-enables it.
                        Constantes.FormPrincipal.Enabled = false;
                        f.Closing += new System.ComponentModel.CancelEventHandler(fl_Closing);
                        f.Show();
                        showlote = true;
                    }
                    else
                    {
                        // The handler is detached while focus moves to txtQtd, because that focus
                        // change would otherwise fire this LostFocus again; it is reattached
                        // afterwards.
                        txtCodigo.LostFocus -= new EventHandler(txtCodigo_LostFocus);
                        txtQtd.Focus();
                        TesteTipoInvent();
                        txtCodigo.LostFocus += new EventHandler(txtCodigo_LostFocus);
                    }
                }
            } else
            {
                txtCodigo.Focus();
            }
        }

        void fl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The lot form hands back the product with its quantity; a positive quantity is copied
            // into the box and the normal save path continues.
            p = ((CysaVoCol.Forms.FormLote)sender).getProd();
            Constantes.FormPrincipal.Enabled = true;
            if (p.qtde > 0)
            {
                txtQtd.Text = p.qtde.ToString();
                txtQtd.Focus();
                TesteTipoInvent();
            } else
            {
                // With no quantity, an unknown code returns to the code box, selected for
                // retyping, and a known one waits for a typed quantity.
                if (lblDescricao.Text == "NÃO ENCONTRADO")
                {
                    txtCodigo.Focus();
                    txtCodigo.SelectAll();
                }
                else
                {
                    txtQtd.Focus();
                }
            }
        }

        private void TesteTipoInvent()
        {
            // A custom inventory accepts only codes already present in its cached item list; any
            // other code is cleared with a warning.
            if (inventario.isCustom)
            {
                List<Item> list = new List<Item>(inventario.itens);
                if (list.Find(x => x.ean == txtCodigo.Text) == null)
                {
                    MessageBox.Show("Este item não consta no Inventário Personalizado. Consulte os itens para prosseguir.",
                        "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    txtCodigo.Text = "";
                    txtQtd.Text = unitario ? "1" : "";
                    txtCodigo.Focus();
                    return;
                }
            }
            // In normal mode Leitura saves only when the quantity box holds a value; otherwise it
            // moves focus there and waits for Enter.
            if (!unitario) Leitura();
            else LeituraUnitaria();
        }

        private void LeituraUnitaria()
        {
            // In unit mode a new code is inserted with the "1" held in the quantity box, and an
            // existing entry is updated through the controller.
            List<Item> list = new List<Item>(inventario.itens);
            Item exists = list.Find(x => x.ean == txtCodigo.Text);
            p.qtde = 1;
            bool gravado = true;
            if (exists == null) {
                gravado = InsertProduto();
            } else
            {
                InventarioController.UpdateProdutoInventario(exists, p);
                txtQtd.Text = exists.qtde.ToString();
            }
            if (gravado) ExibeInformacoesTela(p.descricao);
            txtCodigo.Text = "";
            txtCodigo.Focus();
            txtQtd.Text = "1";
            // The cache is reloaded so the next scan finds this code as existing.
            inventario.itens = InventarioController.GetItensLista(inventario.id, true).ToArray();
        }

        private void MediatorLeitura_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every repaint, so the quantity visibility, validation focus and item reload
            // repeat each time the panel is drawn.
            if (inventario == null) Voltar();
            ValidaCampos();
            lbl6.Visible = !unitario;
            txtQtd.Visible = !unitario;
            if (unitario)
            {
                txtQtd.Text = "1";
            }
            // Items are reloaded from the controller only while the panel is enabled.
            if (((Panel)obj).Enabled)
            {
                inventario.itens = InventarioController.GetItensLista(inventario.id, true).ToArray();
            }
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            // Only Button senders are handled; any button other than Voltar or Itens, such as
            // btnLeitura, saves.
            if (obj.GetType() == typeof(Button))
            {
                Button b = (Button)obj;
                if (b.Name == "btnVoltar") Voltar();
                else if (b.Name == "btnItens") Itens();
                else Leitura();
            }
        }

        void Itens() {
            PainelListaProdutos f = new PainelListaProdutos();
            inventario.itens = InventarioController.GetItensLista(inventario.id, inventario.isCustom).ToArray();
            f.AtualizaTabela(inventario.itens);
            f.ShowDialog();
        }

        public void OnKeyDown(object obj, KeyEventArgs ke)
        {
            // Keys come from configuration, and Keys.None disables a key; an avancar key set to
            // Enter is ignored here because Enter is handled in KeyPress.
            if (ConfigKeys.voltar != Keys.None) if (ke.KeyCode == ConfigKeys.voltar) Voltar();
            if (ConfigKeys.avancar != Keys.None && ke.KeyCode == ConfigKeys.avancar && ConfigKeys.avancar != Keys.Enter) Leitura();
            if (ConfigKeys.acao != Keys.None && ke.KeyCode == ConfigKeys.acao) Itens();
        }

        public void OnKeyPress(object obj, KeyPressEventArgs key)
        {
            if (key.KeyChar == 13)
            {
                // Enter on a focused button acts for that button; anywhere else it saves.
                if (btnItens.Focused) Itens();
                else if (btnVoltar.Focused) Voltar();
                else Leitura();
            }
        }

        private void Leitura()
        {
            // In unit mode the save already happened at scan time, so Enter only moves focus.
            if (unitario) {
                btnLeitura.Focus();
            }
            else { 
                if (!ValidaCampos()) {
                    return;
                }
                if (txtQtd.Text != "" && p!= null)
                {
                    // The typed text is parsed using the product's decimal count.
                    p.qtde = Statics.ParseQtde(txtQtd.Text,p.decimais);
                }
                else
                {
                    if (txtQtd.Text == "")
                    {
                        txtQtd.Focus();
                        return;
                    }
                    else if (!unitario)
                    {
                        txtCodigo.Focus();
                        return;
                    }
                }
                // Looks for the code in the cached item list, not in the store.
                Item exists = BuscaInventarioProdutoAberto(true);
                if (exists == null){
                    if (InsertProduto()) ExibeInformacoesTela(p.descricao);
                }
                else
                {
                    // Custom inventories list their items with quantity 0, so the first count of
                    // such an item is saved without a prompt.
                    if (inventario.isCustom && exists.qtde == 0)
                    {
                        InventarioController.UpdateProdutoInventario(exists, p);
                        ExibeInformacoesTela(p.descricao);
                    } else
                    {
                        txtQtd.Text = exists.qtde.ToString();
                        lblCodigo.Text = txtCodigo.Text;
                        lblQtd.Text = exists.qtdeStr;
                        // The configured sum or replace setting only changes the prompt wording;
                        // the update itself is left to the controller.
                        bool soma = Configs.somasubstituiInventario == Statics.SOMA;
                        string msg = "O código :" + txtCodigo.Text + " já foi inserido!\nQtde: " + exists.qtde.ToString() + " / " +
                            p.qtde + "\nDeseja " + (soma ? "Somar as quantidades?" : "Substituir a quantidade?");
                        // Answering No and then declining the cancel confirmation shows the first
                        // question again; only an update or a confirmed cancel leaves the loop.
                        while (true)
                        {
                            if (MessageBox.Show(msg, "Cuidado!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                // The logged new quantity is always p.qtde plus the stored
                                // quantity, e.g. 3 + 2 logs QTDN=5.
                                string log = ";EAN=" + txtCodigo.Text + ";QTDA=" + exists.qtde + ";QTDN=" + (p.qtde + exists.qtde);
                                if (InventarioController.UpdateProdutoInventario(exists, p)) {
                                    Statics.Log.EscreveLog("AtualizacaoProduto=" + this.ToString() + log, LogStatic.UP);
                                    ExibeInformacoesTela(p.descricao);
                                } else
                                {
                                    Statics.Log.EscreveLog("AtualizacaoErro=" + this.ToString() + log, LogStatic.ERR);
                                    LimparLabels(lblCodigo, lblDescricao, lblQtd);
                                }
                                break;
                            }
                            else
                            {
                                if (MessageBox.Show("Tem certeza que deseja cancelar?", "ATENÇÃO", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    Statics.Log.EscreveLog("Cancelar=" + this.ToString() + ";EAN=" + txtCodigo.Text + ";QTDA=" + exists.qtde + 
                                        ";QTDN=" + txtQtd.Text, LogStatic.UP);
                                    LimparLabels(lblCodigo, lblDescricao, lblQtd);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Every path past validation and the quantity check ends here with the code box
                // cleared and focused.
                LimparCamposTextSetaFoco(txtCodigo);
            }
        }

        private Produto BuscaDescricaoProduto()
        {
            // Starting from an empty Produto means a failed service call leaves a blank
            // description, which triggers the local fallback below.
            p = new Produto();
            try
            {
                // The service call waits at most 2000 ms; online status is set on success and
                // switched to local when the fallback is used.
                Constantes.sv.Timeout = 2000;
                p = Constantes.sv.GetProduto(txtCodigo.Text, 1, true);
                Constantes.SetOnline(Statics.ONLINE);
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
            }
            if (p.descricao == null || p.descricao == "") {
                p = ProdutoModel.BuscaDescricaoProd(txtCodigo.Text);
                Constantes.SetOnline(Statics.LOCAL);
            }
            // Only a product with both an EAN and a description updates the cached item's
            // description and is saved to the local product store.
            if (p.ean != null && p.descricao != null && p.descricao != "" && p.ean != "")
            {
                List<Item> list = new List<Item>(inventario.itens);
                Item p1 = list.Find(x => x.ean == txtCodigo.Text);
                if (p1 != null) p1.descricao = p.descricao;

                ProdutoModel.AddUpdtProduto(p);
            }
            return p;
        }
        
        public Item BuscaInventarioProdutoAberto(bool verificaCodigo)
        {
            try
            {
                // Copies the cached array into a list to search it by EAN; a blank description or
                // zero decimals on the found item are filled in from p.
                List<Item> list = new List<Item>(inventario.itens);
                Item exists = list.Find(i => i.ean == txtCodigo.Text);
                if (exists != null) {
                    if (exists.descricao == "") exists.descricao = p.descricao;
                    if (exists.decimais == 0) exists.decimais = p.decimais;
                    return exists;
                }
                return null;
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em BUSCA: " + ex.Message + "\n" + ex.StackTrace, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return null;
            }
        }

        private bool InsertProduto()
        {
            try
            {
                p.ean = txtCodigo.Text;
                // Commas become dots and the text is parsed with the invariant culture, so "2,5"
                // gives 2.5; parse or insert errors are logged, shown, and return false.
                p.qtde = decimal.Parse(txtQtd.Text.Replace(",", "."), CultureInfo.InvariantCulture);
                if (InventarioController.InsereProduto(p))
                {
                    inventario.itens = InventarioController.GetItensLista(inventario.id, true).ToArray();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            return false;
        }

        private void ExibeInformacoesTela(string descricao)
        {
            lblCodigo.Text = txtCodigo.Text;
            lblDescricao.Text = descricao;
            string formato = "";
            // For 3 decimals the pad gives "000" and the format "{0:0.000}", so 2.5 shows as
            // "2.500"; 0 decimals gives "{0:0}".
            formato = formato.PadRight(p.decimais, '0');
            formato = "{0:" + (p.decimais > 0 ? "0."+formato : "0") + "}";
            // The stored item's quantity is shown when found, so the label reflects the saved
            // value rather than only the amount just typed.
            Item item = InventarioController.GetItemInvent(Constantes.idLista.ToString(), true, p.ean, DateTime.MinValue);
            decimal qtde = p.qtde;
            if (item != null) qtde = item.qtde;
            lblQtd.Text = string.Format(formato, qtde);
            LimparCamposTextSetaFoco(txtCodigo);
            txtQtd.Text = unitario ? "1" : "";
            // p is reset so the next scan starts from an empty product.
            p = new Produto();
        }

        private bool ValidaCampos()
        {
            // An empty code, or one over 20 characters, fails; a quantity above 10,000,000, parsed
            // with 3 decimals, is rejected and cleared.
            if (txtCodigo.Text == "" || txtCodigo.Text.Length > 20)
            {
                txtCodigo.Focus();
                return false;
            } else if (Statics.ParseQtde(txtQtd.Text, 3) > 10000000) {
                MessageBox.Show("Quantidade não permitida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                txtQtd.Text = "";
                txtQtd.Focus();
                return false;
            }
            return true;
        }

        public override void Voltar()
        {            
            // Returns to the inventory menu with focus on its option box, then clears the online
            // status, labels and text fields.
            TrocaPanel(Constantes.PanelLeitura, Constantes.PanelMenuInventario, Constantes.PanelMenuInventario.TxtOpcao);
            Constantes.SetOnline("");
            LimparLabels(lblCodigo,lblDescricao,lblQtd);
            LimparCamposText();            
        }

        public bool ChecaInventarioAberto()
        {
            // True when the code currently typed is already in the cached item list.
            return BuscaInventarioProdutoAberto(false) != null;            
        }
    }
}
