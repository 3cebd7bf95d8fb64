/*
 * Lists the items of the invoice held in ConstantesConfereNota.notaAtual, showing code,
 * description, quantity read and total, and sends one chosen item back to the separation panel for
 * editing. AtualizaTabela fills the grid from notaAtual.itens in array order, so grid row i is
 * itens[i]. Buscar finds an item by EAN among the rows, and Avancar hands the current row's item
 * to PanelSepararItensNota.SetaItemEdicao before switching panels. Both Voltar and Avancar return
 * to that separation panel.
 */
using System;
using System.Windows.Forms;
using System.Data;

using CysaVoCol.Classes.ConfereNotas;
using CysaVoCol.Classes;
using CysaVoCol.SvcIs;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12;

namespace CysaVoCol.Panels.ControleConfereNotas.MediatorConfereNotas
{
    /// <summary>
    /// Mediator for PanelListarProdutosSeparacao; it holds no item list of its own and reads
    /// ConstantesConfereNota.notaAtual every time.
    /// </summary>
    public class MediatorListarProdutosSeparacao : Mediator
    {
        private TextBox txtBusca;
        private Button btnBuscar;

        private DataGrid dtProdutos;
        private Button btnEditar;
        private Button btnSubstituir;
        private Button btnCancelar;
        private Button btnVoltar;

        private DataTable dtTable;
        private DataRow dtRow;
        private DataGridTextBoxColumn dtGridTextCod;
        private DataGridTextBoxColumn dtGridTextDescricao;
        private DataGridTextBoxColumn dtGridTextQtdLida;
        private DataGridTextBoxColumn dtGridTextQtdTotal;
        private DataGridTableStyle dtTablStyle;
        
        public MediatorListarProdutosSeparacao(PanelListarProdutosSeparacao painel)
            : base(painel)
        {
            InitComponents();
        }

        /// <summary>
        /// Binds the panel's controls, builds the four-column grid style and hooks the buttons and
        /// the grid double-click.
        /// </summary>
        private void InitComponents()
        {
            txtBusca = ((PanelListarProdutosSeparacao)this.obj).TxtBusca;
            btnBuscar = ((PanelListarProdutosSeparacao)this.obj).BtnBuscar;
            btnEditar = ((PanelListarProdutosSeparacao)this.obj).BtnEditar;
            btnVoltar = ((PanelListarProdutosSeparacao)this.obj).BtnVoltar;
            btnCancelar = ((PanelListarProdutosSeparacao)this.obj).BtnCancelar;
            dtProdutos = ((PanelListarProdutosSeparacao)this.obj).DtProdutos;
            btnSubstituir = ((PanelListarProdutosSeparacao)this.obj).BtnSubstituir;

            dtGridTextCod = new DataGridTextBoxColumn();
            dtGridTextDescricao = new DataGridTextBoxColumn();
            dtGridTextQtdLida = new DataGridTextBoxColumn();
            dtGridTextQtdTotal = new DataGridTextBoxColumn();
            dtTablStyle = new DataGridTableStyle();

            dtGridTextCod.MappingName = "Codigo";
            dtGridTextCod.HeaderText = "Código";
            dtGridTextCod.Width = 130;
            
            dtGridTextDescricao.MappingName = "Descricao";
            dtGridTextDescricao.HeaderText = "Descrição";
            dtGridTextDescricao.Width = 100;
            
            dtGridTextQtdLida.MappingName = "Lida";
            dtGridTextQtdLida.HeaderText = "Qtd. Lida";
            dtGridTextQtdLida.Width = 100;
            
            dtGridTextQtdTotal.MappingName = "Total";
            dtGridTextQtdTotal.HeaderText = "Total";
            dtGridTextQtdTotal.Width = 100;
            
            // The column names match the MappingName values set above, and the table name matches
            // the style, so the grid uses these widths and headers.
            dtTable = new DataTable("Produtos");
            dtTable.Columns.Add("Codigo", typeof(string));
            dtTable.Columns.Add("Descricao", typeof(string));
            dtTable.Columns.Add("Lida", typeof(string));
            dtTable.Columns.Add("Total", typeof(string));

            dtTablStyle.MappingName = dtTable.TableName;

            dtTablStyle.GridColumnStyles.Add(this.dtGridTextCod);
            dtTablStyle.GridColumnStyles.Add(this.dtGridTextDescricao);
            dtTablStyle.GridColumnStyles.Add(this.dtGridTextQtdLida);
            dtTablStyle.GridColumnStyles.Add(this.dtGridTextQtdTotal);

            dtProdutos.TableStyles.Add(dtTablStyle);
            dtProdutos.ColumnHeadersVisible = true;

            btnEditar.Click += new EventHandler(OnClickButton);

            btnVoltar.Click += new EventHandler(OnClickButton);
            btnBuscar.Click += new EventHandler(OnClickButton);
            btnSubstituir.Click += new EventHandler(OnClickButton);
            dtProdutos.DoubleClick += new EventHandler(OnDoubleClickDataGrid);
        }

        /// <summary>
        /// Double-click and the edit button both lead here. An empty item list or no current row
        /// shows a warning and stays on this panel.
        /// </summary>
        public override void Avancar()
        {
            if (ConstantesConfereNota.notaAtual.itens.Length == 0)
            {
                MessageBox.Show("Não existe nenhum item para edição!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                return;
            }
            
            if (dtProdutos.CurrentRowIndex < 0)
            {
                MessageBox.Show("Nenhum item selecionado para edição!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                return;
            }

            // The row index picks the item directly, which holds only while the grid rows are in
            // the same order as notaAtual.itens.
            Constantes.PanelSepararItensNota.SetaItemEdicao(ConstantesConfereNota.notaAtual.itens[dtProdutos.CurrentRowIndex]);
            base.TrocaPanel((System.Windows.Forms.Panel)((PanelListarProdutosSeparacao)obj), Constantes.PanelSepararItensNota, Constantes.PanelSepararItensNota.TxtCodigo);

        }

        /// <summary>
        /// Returns to the separation panel without passing an item for editing.
        /// </summary>
        public override void Voltar()
        {
            base.TrocaPanel((System.Windows.Forms.Panel)((PanelListarProdutosSeparacao)obj), Constantes.PanelSepararItensNota, Constantes.PanelSepararItensNota.TxtCodigo);
        }

        public void OnClickButton(Object obj, EventArgs e)
        {
            // Editar and Buscar do what their keys do (SetButton labels them avancar and acao).
            if (obj.Equals(btnVoltar))
                Voltar();
            else if (obj.Equals(btnEditar))
                Avancar();
            else if (obj.Equals(btnBuscar))
                Buscar();
        }

        public void OnDoubleClickDataGrid(object obj, EventArgs e)
        {
            this.Avancar();
        }

        /// <summary>
        /// At most one action runs per key, checked in the order voltar, avancar, acao. Keys mapped
        /// to Enter are skipped here and left to OnKeyPress.
        /// </summary>
        public void OnKeyDown(Object obj, KeyEventArgs key)
        {
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
                this.Voltar();
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
                Avancar();
            else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao)
                this.Buscar();
        }

        /// <summary>
        /// Enter runs the search only when the action key is configured as Enter, which is the case
        /// OnKeyDown skips.
        /// </summary>
        public void OnKeyPress(Object obj, KeyPressEventArgs key)
        {
            if ((ConfigKeys.acao != Keys.None) && (ConfigKeys.acao == Keys.Enter))
            {
                if (key.KeyChar == (char)Keys.Enter)
                {
                    this.Buscar();
                }
            }
        }

        /// <summary>
        /// Selects the first grid row whose code equals the EAN typed, clears the field and moves
        /// focus to the grid; with no match, no row stays selected.
        /// </summary>
        private void Buscar()
        {
            // Validation failure returns at once, leaving the field's text as typed.
            if (!Statics.ValidaCampo(txtBusca, "Campo busca")) return;
            // The typed code is replaced by Statics.GetEanConfig's result; an empty result sends
            // focus back to the field without searching.
            txtBusca.Text = Statics.GetEanConfig(txtBusca.Text);
            if (this.txtBusca.Text == "")
            {
                this.txtBusca.Focus();
                return;
            }

            // The loop bound is the item count, which matches the grid's row count only after
            // AtualizaTabela has run for this invoice.
            for (int i = 0; i < ConstantesConfereNota.notaAtual.itens.Length; i++)
                this.dtProdutos.UnSelect(i);

            String ean = txtBusca.Text;

            for (int i = 0; i < ConstantesConfereNota.notaAtual.itens.Length; i++)
            {
                if (ean == this.dtProdutos[i, 0].ToString())
                {
                    this.dtProdutos.Select(i);
                    this.dtProdutos.CurrentRowIndex = i;
                    break;
                }
            }

            this.txtBusca.Text = "";
            this.dtProdutos.Focus();
        }

        /// <summary>
        /// Rebuilds the table from notaAtual.itens, one row per item. Example: an item with
        /// qtdeConferida 2 and qtde 5 shows "2" under Qtd. Lida and "5" under Total.
        /// </summary>
        public void AtualizaTabela()
        {
            this.dtTable.Clear();
            this.dtTable.Rows.Clear();

            for (int i=0; i < ConstantesConfereNota.notaAtual.itens.Length; i++)
            {
                dtTable.Rows.Add();
                dtRow = dtTable.NewRow();
                dtRow["Codigo"] = ConstantesConfereNota.notaAtual.itens[i].ean;
                dtRow["Descricao"] = ConstantesConfereNota.notaAtual.itens[i].descricao;
                dtRow["Lida"] = ConstantesConfereNota.notaAtual.itens[i].qtdeConferida;
                dtRow["Total"] = ConstantesConfereNota.notaAtual.itens[i].qtde;

                // `dtRow` is only a scratch row and is never added; its values are copied into the
                // blank row added just before.
                dtTable.Rows[i].ItemArray = dtRow.ItemArray;
            }

            this.dtProdutos.DataSource = dtTable;
            this.txtBusca.Focus();
        }
    }
}
