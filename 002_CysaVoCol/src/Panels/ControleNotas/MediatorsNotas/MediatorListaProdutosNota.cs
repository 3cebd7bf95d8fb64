/*
 * Mediator for the panel that lists the items of a Nota in a DataGrid and lets the user search,
 * edit, replace or remove them. InicializaEventos builds a five-column string table for the grid
 * and routes the clicks, key presses and the double-click to Buscar, Editar, Remover and Voltar.
 * Editar and Voltar both reconfigure the shared PainelInsercaoProduto and switch to it: Editar
 * puts it in edit mode and Voltar resets it to insertion mode. Grid row i stands for
 * _nota.itens[i] only while AtualizaTabela has run since the last change to the array.
 * Statics.SOMA must be set before each Editar call, because it picks sum or replace mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Panels.ControleNotas.Models;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Panels.ControleNotas.MediatorsNotas
{
    public class MediatorListaProdutosNota : Mediator
    {

        #region Atributtes

        private readonly PainelListaProdutosNota painel;

        /// <summary>
        /// Source of every grid row. It must be set through Nota before any handler runs, because
        /// each handler indexes _nota.itens.
        /// </summary>
        private Nota _nota; 

        private Button btnEditar, btnBuscar, btnVoltar, btnCancelar, btnSubstituir;  

        private TextBox txtBusca;  

        private DataGrid dtProdutos;

        /// <summary>
        /// dtTable is reused on every refresh. dtRow is a scratch row that only carries values and
        /// is never added to the table.
        /// </summary>
        private DataTable dtTable;
        private DataRow dtRow;

        private DataGridTextBoxColumn dtGridTextCod, dtGridTextQtde,dtGridTextDescricao, dtGridTextDataVenc,dtGridTextSinc;
        private DataGridTableStyle dtTablStyle;

    #endregion Atributtes

       public Nota Nota
       {
           get { return _nota; }
           set { _nota = value; }
       }
        #region MediatorListaProdutosNota
        public MediatorListaProdutosNota(PainelListaProdutosNota painel) : base(painel)
        {
            this.painel = painel;
            InicializaEventos();
        }

        #endregion MediatorListaProdutosNota

        #region Methods
        private void InicializaEventos()
        {
            this.txtBusca = this.painel.TxtBusca;
            this.btnBuscar = this.painel.BtnBuscar;
            this.btnEditar = this.painel.BtnEditar;
            this.btnVoltar = this.painel.BtnVoltar;
            this.btnCancelar = this.painel.BtnCancelar;
            this.dtProdutos = this.painel.DtProdutos;
            this.btnSubstituir = this.painel.BtnSubstituir;

            #region DataGrid
            dtGridTextCod = new DataGridTextBoxColumn();
            dtGridTextQtde = new DataGridTextBoxColumn();
            dtGridTextDescricao = new DataGridTextBoxColumn();
            dtGridTextDataVenc = new DataGridTextBoxColumn();
            dtGridTextSinc = new DataGridTextBoxColumn();
            dtTablStyle = new DataGridTableStyle();
            dtGridTextCod.MappingName = "ean";
            dtGridTextCod.HeaderText = "Código";
            dtGridTextCod.Width = 130;
            dtGridTextQtde.MappingName = "qtde";
            dtGridTextQtde.HeaderText = "Qtde";
            dtGridTextQtde.Width = 100;
            dtGridTextDataVenc.MappingName = "venc";
            dtGridTextDataVenc.HeaderText = "Venc";
            dtGridTextDataVenc.Width = 80;
            dtGridTextDescricao.MappingName = "descricao";
            dtGridTextDescricao.HeaderText = "Descr.";
            dtGridTextDescricao.Width = 130;
            dtGridTextSinc.MappingName = "sinc";
            dtGridTextSinc.HeaderText = "Sinc";
            dtGridTextSinc.Width = 50;

            dtTable = new DataTable("Produtos");
            // Every column is typed as string, so the numeric qtde and the recebido value are
            // converted when they are assigned in AtualizaTabela.
            dtTable.Columns.Add("ean", Type.GetType("System.String"));
            dtTable.Columns.Add("qtde", Type.GetType("System.String"));
            dtTable.Columns.Add("venc", Type.GetType("System.String"));
            dtTable.Columns.Add("descricao", Type.GetType("System.String"));
            dtTable.Columns.Add("sinc", Type.GetType("System.String"));

            // The style's MappingName must equal the DataTable name "Produtos"; otherwise the grid
            // ignores these column headers and widths.
            dtTablStyle.MappingName = this.dtTable.TableName;
            dtTablStyle.GridColumnStyles.Add(dtGridTextCod);
            dtTablStyle.GridColumnStyles.Add(dtGridTextQtde);
            dtTablStyle.GridColumnStyles.Add(dtGridTextDataVenc);
            dtTablStyle.GridColumnStyles.Add(dtGridTextDescricao);
            dtTablStyle.GridColumnStyles.Add(dtGridTextSinc);
            this.dtProdutos.TableStyles.Add(dtTablStyle);

            this.dtProdutos.ColumnHeadersVisible = true;
            #endregion DataGrid

            // All five buttons share OnClick, which tells them apart by their Name.
            this.btnEditar.Click += OnClick;
            this.btnSubstituir.Click += OnClick;
            this.btnVoltar.Click += OnClick;
            this.btnBuscar.Click += OnClick;
            this.btnCancelar.Click += OnClick;
            this.dtProdutos.DoubleClick += OnDoubleClickDtProdutos;

            #region KeyDown
            this.btnEditar.KeyDown += OnKeyDown;
            this.btnSubstituir.KeyDown += OnKeyDown;
            this.btnVoltar.KeyDown += OnKeyDown;
            this.btnBuscar.KeyDown += OnKeyDown;
            this.btnCancelar.KeyDown += OnKeyDown;
            this.dtProdutos.KeyDown += OnKeyDown;
            this.txtBusca.KeyDown += OnKeyDown;

            this.btnEditar.KeyPress += OnKeyPress;
            this.btnSubstituir.KeyPress += OnKeyPress;
            this.btnVoltar.KeyPress += OnKeyPress;
            this.btnBuscar.KeyPress += OnKeyPress;
            this.btnCancelar.KeyPress += OnKeyPress;
            this.dtProdutos.KeyPress += OnKeyPress;
            this.txtBusca.KeyPress += OnKeyPress;

            #endregion

        }

        /// <summary>
        /// Dispatches on the exact Button type and its Name string, so renaming a button in the
        /// panel makes its click silently do nothing. Edit and replace differ only in the
        /// Statics.SOMA value they set before calling Editar.
        /// </summary>
        public void OnClick(object obj, EventArgs eventArgs)
        {
            if (obj.GetType() == typeof(Button))
            {
                Button auxiliar = (Button)obj;
                switch (auxiliar.Name)
                {
                    case "btnVoltar":
                        Voltar();
                        break;
                    case "btnBuscar":
                        Buscar();
                        break;
                    case "btnEditar":
                        Statics.SOMA = 1;
                        Editar();
                        break;
                    case "btnSubstituir":
                        Statics.SOMA = 0;
                        Editar();
                        break;
                    case "btnCancelar":
                        Remover();
                        break;
                }
            }
        }

        public void OnKeyDown(object obj, KeyEventArgs key)
        {
            // Keys.None means the action has no key assigned. Enter is excluded here so that
            // OnKeyPress alone handles it, based on which control has focus. The checks are
            // else-if, so if two actions share a key only the first one listed runs.
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
                Voltar();
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
            {
                Statics.SOMA = 1;
                Editar();
            }
            else if (ConfigKeys.segundaAcao != Keys.None && ConfigKeys.segundaAcao != Keys.Enter && key.KeyCode == ConfigKeys.segundaAcao)
                Remover();
            else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao)
                Buscar();
        }


        public void OnKeyPress(object obj, KeyPressEventArgs key)
        {
            // '\r' is Enter. The focused control decides the action. Enter on the grid itself
            // matches no branch and does nothing.
            if (key.KeyChar == '\r')
            {
                if (this.txtBusca.Focused || this.btnBuscar.Focused)
                    Buscar();
                else if (this.btnEditar.Focused)
                {
                   
                    Statics.SOMA = 1;
                    Editar();
                }
                else if (this.btnSubstituir.Focused)
                {
                   
                    Statics.SOMA = 0;
                    Editar();
                }
                else if (this.btnCancelar.Focused)
                {
                    
                    Remover();
                }
                else if (this.btnVoltar.Focused)
                    Voltar();
            }
        }

        /// <summary>
        /// double click sobre o datagrid
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="eventArgs"></param>
        public void OnDoubleClickDtProdutos(object obj, EventArgs eventArgs)
        {
            // A double-click always opens the row in replace mode (SOMA = 0). With no items it
            // shows a warning instead, and Editar would also return early if no row is current.
            if (_nota.itens.Length < 1)
            {
                MessageBox.Show("Não existe nenhum produto para a nota atual!\nInsira pelo menos um produto!", "Atenção!",
                            MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            else
            {
                Statics.SOMA = 0;
                Editar();
            }
        }

        private void Buscar()
        {
            // The search text passes through Statics.ValidaCampo and then Statics.GetEanConfig. If
            // GetEanConfig yields an empty string, focus goes back to the search box and nothing
            // else happens.
            if (!Statics.ValidaCampo(this.txtBusca, "Campo busca")) return;
            this.txtBusca.Text = Statics.GetEanConfig(this.txtBusca.Text);
            if (this.txtBusca.Text == "")
            {
                this.txtBusca.Focus();
            }
            else
            {
                int i = 0;
                // Clears the selection on every row first, so that only the matching row ends up
                // highlighted.
                for (; i < _nota.itens.Length; i++)
                    this.dtProdutos.UnSelect(i);
                string aux = this.txtBusca.Text;
                i = 0;
                for (; i < _nota.itens.Length; i++)
                {
                    // Compares against column 0, the ean cell, and stops at the first match. For
                    // items A, B, C, text equal to B's cell selects row 1 and makes it current.
                    // With no match, nothing is selected and the current row stays where it was.
                    if (aux == (this.dtProdutos[i, 0]).ToString())
                    {
                        this.dtProdutos.Select(i);
                        this.dtProdutos.CurrentRowIndex = i;
                        break;
                    }
                }
                this.txtBusca.Text = "";
                this.dtProdutos.Focus();
            }


        }
        /// <summary>
        /// Restores the shared insertion panel to insertion mode (Tipo 0, "Finalizar"/"Inserir",
        /// empty fields, products button shown), undoing what Editar set. It then calls GetLastItem
        /// before switching to that panel with TxtCodigo focused.
        /// </summary>
        public override void Voltar()
        {
            base.Voltar();
            PainelInsercaoProduto panelAux = Constantes.PanelInsercaoProduto;
            panelAux.Tipo = 0;
            panelAux.BtnVoltar.Text = "Finalizar";
            Statics.AlteraNomeTecla(panelAux.BtnVoltar, ConfigKeys.voltar);
            panelAux.TxtCodigo.Text = "";
            panelAux.BtnAvancar.Text = "Inserir";
            panelAux.TxtQuant.Text = "";
            panelAux.TxtCodigo.Enabled = true;
            panelAux.DataValidade.Text = "";
            panelAux.BtnProdutosNota.Visible = true;
            panelAux.BtnProdutosNota.Enabled = true;

            panelAux.GetLastItem();
            base.TrocaPanel(painel, panelAux, panelAux.TxtCodigo);
        }

        /// <summary>
        /// Loads the current row's item into the shared insertion panel in edit mode (Tipo 1).
        /// panelAux.it receives the item object from _nota.itens. This relies on the grid row index
        /// matching the array index.
        /// </summary>
        private void Editar()
        {
            if (dtProdutos.CurrentRowIndex < 0) return;
            PainelInsercaoProduto panelAux = Constantes.PanelInsercaoProduto;
            int aux = dtProdutos.CurrentRowIndex;
            panelAux.Tipo = 1;
            Statics.AlteraNomeTecla(panelAux.BtnVoltar, ConfigKeys.voltar);
            panelAux.TxtCodigo.Text = _nota.itens[aux].ean;
            panelAux.TxtQuant.Text = _nota.itens[aux].qtde.ToString();
            panelAux.TxtQuant.SelectAll();
            panelAux.LblDescricao.Text = _nota.itens[aux].descricao;
            panelAux.DataValidade.Text = Statics.GetDataStr(_nota.itens[aux].validade);
            panelAux.LblCodigo.Text = "";
            panelAux.LblQuant.Text = "";
            panelAux.it = _nota.itens[aux];
            DateTime data = _nota.itens[aux].validade;
            // DataValidade.Value is assigned only when the item has a validade. When validade is
            // DateTime.MinValue, the control keeps only the Text set from GetDataStr above.
            if (_nota.itens[aux].validade != DateTime.MinValue)
                panelAux.DataValidade.Value = data;
            panelAux.BtnVoltar.Text = "Voltar";
            // SOMA 0 means replace: the button reads "Substituir" and Validadelote keeps the
            // item's validade. Any other value means sum: "Somar" with Validadelote reset to
            // MinValue.
            if (Statics.SOMA == 0)
            {
                panelAux.BtnAvancar.Text = "Substituir";
                panelAux.Validadelote = _nota.itens[aux].validade;
            }
            else
            {
                panelAux.BtnAvancar.Text = "Somar";
                panelAux.Validadelote = DateTime.MinValue;
            }
            panelAux.BtnProdutosNota.Visible = false;
            panelAux.BtnProdutosNota.Enabled = false;

            // Focus lands on TxtQuant, whose text was selected above, so typing overwrites the
            // quantity.
            base.TrocaPanel((Panel)painel, (Panel)Constantes.PanelInsercaoProduto, Constantes.PanelInsercaoProduto.TxtQuant);


        }

        /// <summary>
        /// Confirmation defaults to the second button (No). The shortened list is built first.
        /// DeleteProduto still reads the item from the unchanged _nota.itens. If it throws, the
        /// method returns and both the array and the grid stay as they were; the error message has
        /// already been shown by DeleteProduto.
        /// </summary>
        private void Remover()
        {
            if (dtProdutos.CurrentRowIndex >= 0)
            {
                if (MessageBox.Show("Deseja excluir realmente este produto?\nCodigo: " + _nota.itens[dtProdutos.CurrentRowIndex].ean, "Confirma?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    List<Item> listAux = new List<Item>(_nota.itens);
                    listAux.RemoveAt(dtProdutos.CurrentRowIndex);
                    try
                    {
                        DeleteProduto(_nota.itens[dtProdutos.CurrentRowIndex]);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _nota.itens = listAux.ToArray();
                    AtualizaTabela();
                }
            }
        }

        /// <summary>
        /// Rebuilds all rows from _nota.itens, rebinds the grid and focuses the search box. An
        /// empty array yields an empty grid. Each pass adds a blank row and then copies the scratch
        /// row's values into it through ItemArray.
        /// </summary>
        public void AtualizaTabela()
        {
            dtTable.Clear();
            dtTable.Rows.Clear();
            for (int i = 0; i < _nota.itens.Length; i++)
            {

                dtTable.Rows.Add();
                dtRow = dtTable.NewRow();
                string val = Statics.GetDataStr(_nota.itens[i].validade);
                dtRow["ean"] = _nota.itens[i].ean;
                dtRow["qtde"] = _nota.itens[i].qtde;
                dtRow["venc"] = val;
                dtRow["descricao"] = _nota.itens[i].descricao;
                dtRow["sinc"] = _nota.itens[i].recebido;
                dtTable.Rows[i].ItemArray = dtRow.ItemArray;

            }
            this.dtProdutos.DataSource = this.dtTable;
            this.txtBusca.Focus();
        }
        /// <summary>
        /// Reads the lot quantity for the item's id and validade. id_ordem stays 0 unless
        /// Constantes.Nota_cega is set, in which case it is the current order's id. The stored item
        /// found by ean gives the new quantity, stored minus removed: stored 10 minus row 3 writes
        /// 7 to PRODUTOSNOTA.QUANT. This also overwrites qtde on the passed item.
        /// </summary>
        private void DeleteProduto(Item item)
        {
            try
            {
                Decimal qtd_lote = ModelNota.getQtdeItemLote(item.id, item.validade);
                double id_ordem = 0;
                if (Constantes.Nota_cega)
                  id_ordem = Constantes.ordemAtual.id;
                Item item_antigo = ModelNota.getItemEan(_nota, item.ean, id_ordem);
                item.qtde = item_antigo.qtde - item.qtde;
                // Invariant culture keeps '.' as the decimal separator inside the SQL text.
                ControladoraBanco.ExecuteNonQuery("UPDATE PRODUTOSNOTA SET QUANT = " + item.qtde.ToString(System.Globalization.CultureInfo.InvariantCulture) + " WHERE ID = " + item.id);
                // With lots present, only the lot matching validade (stored as an OLE Automation
                // date) is deleted. The item itself is removed only when no lots remain; without
                // lots, it is removed directly.
                if (qtd_lote > 0)
                {
                    Hashtable aux = new Hashtable();
                    ControladoraBanco.ExecuteNonQuery("DELETE FROM LOTES WHERE ID_PROD_NF = " + item.id + " AND VALIDADE = '" + item.validade.ToOADate() + "'");
                    aux = new Hashtable();
                    ControladoraBanco.ExecuteQuery("SELECT COUNT(ID_PROD_NF) FROM LOTES WHERE ID_PROD_NF = " + item.id, aux);
                    // aux[0] holds the first result row as a list, and the count is compared as
                    // the string "0".
                    if (((List<Object>)aux[0])[0].ToString() == "0")
                        ModelNota.DeleteItemNota(item, _nota);
                }
                else
                {
                    ModelNota.DeleteItemNota(item, _nota);
                }
            }
            catch (Exception e)
            {
                // Logs the error, shows the message and rethrows, which makes Remover abort before
                // it changes the array.
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + e.Message, "Atenção!",
                    MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                throw;
            }
        }
        #endregion
    }
}
