/*
 * Shows a list of items in a DataGrid backed by a five-column string DataTable and lets the user
 * jump to the next zero-quantity item or delete the selected one. AtualizaTabela must run first:
 * it stores the array in itens, rebuilds the rows and resets the cursor selected to -1, and both
 * button handlers read itens.Length. btnBuscar_Click moves selected forward through itens.
 * btnCancelar_Click deletes through InventarioController and then calls AtualizaTabela again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CysaVoCol.SvcIs;
using GarreNix.Forms;
using UtilsBaseCF12;

namespace CysaVoCol.Panels.ControleInventario
{
	public class PainelListaProdutos : FenvozoForm
	{
		private Button btnVoltar;
		private Button btnBuscar;
		private DataGrid dtProdutos;
		private BindingSource itemBindingSource;
		private System.ComponentModel.IContainer components;
		private DataRow dtRow;
		private DataTable dtTable;
		private DataGridTextBoxColumn dtGridTextCod;
		private DataGridTextBoxColumn dtGridTextDescricao;
		private DataGridTextBoxColumn dtGridTextQtde;
		private DataGridTextBoxColumn dtGridTextValidade;
		private DataGridTextBoxColumn dtGridTextLote;
		private DataGridTableStyle dtTablStyle;
		private DataRow[] foundRows;
		private Item[] itens;
		private int selected;
		private Button btnCancelar;

		public Button BtnVoltar
		{
			get { return this.btnVoltar; }
			set { this.btnVoltar = value; }
		}

		public Button BtnBuscar
		{
			get { return this.btnBuscar; }
			set { this.btnBuscar = value; }
		}
		
		public DataGrid DtProdutos
		{
			get { return this.dtProdutos; }
			set { this.dtProdutos = value; }
		}

		public Button BtnCancelar
		{
			get { return this.btnCancelar; }
			set { this.btnCancelar = value; }
		}
		
		/// <summary>
		/// Replaces the column and style objects built by InitializeComponent with new ones. Grid
		/// column order (code, quantity, validity, lot, description) follows the order the styles
		/// are added, not the DataTable's column order, because styles bind by MappingName.
		/// </summary>
		public PainelListaProdutos()
		{
			InitializeComponent();
			dtGridTextCod = new DataGridTextBoxColumn();
			dtGridTextDescricao = new DataGridTextBoxColumn();
			dtGridTextQtde = new DataGridTextBoxColumn();
			dtGridTextValidade = new DataGridTextBoxColumn();
			dtGridTextLote = new DataGridTextBoxColumn();
			
			dtTablStyle = new DataGridTableStyle();
			this.dtGridTextCod.MappingName = "Codigo";
			this.dtGridTextCod.HeaderText = "Código";
			this.dtGridTextCod.Width = 120;

			this.dtGridTextDescricao.MappingName = "Descricao";
			this.dtGridTextDescricao.HeaderText = "Dercrição";
			this.dtGridTextDescricao.Width = 150;
			
			this.dtGridTextQtde.MappingName = "Qtde";
			this.dtGridTextQtde.HeaderText = "Qtde";
			this.dtGridTextQtde.Width = 60;
			
			this.dtGridTextValidade.MappingName = "Validade";
			this.dtGridTextValidade.HeaderText = "Validade";
			this.dtGridTextValidade.Width = 60;
			

			this.dtGridTextLote.MappingName = "Lote";
			this.dtGridTextLote.HeaderText = "Lote";
			this.dtGridTextLote.Width = 60;
			
			
			
			//tabela
			this.dtTable = new DataTable("Produtos");
			this.dtTable.Columns.Add("Codigo", typeof(string));
			this.dtTable.Columns.Add("Qtde", typeof(string));
			this.dtTable.Columns.Add("Descricao", typeof(string));
			this.dtTable.Columns.Add("Validade", typeof(string));
			this.dtTable.Columns.Add("Lote", typeof(string));

			
			this.dtTablStyle.MappingName = dtTable.TableName;
			this.dtTablStyle.GridColumnStyles.Add(dtGridTextCod);
			this.dtTablStyle.GridColumnStyles.Add(dtGridTextQtde);
			this.dtTablStyle.GridColumnStyles.Add(dtGridTextValidade);
			this.dtTablStyle.GridColumnStyles.Add(dtGridTextLote);
			this.dtTablStyle.GridColumnStyles.Add(dtGridTextDescricao);
			
			this.dtProdutos.TableStyles.Add(this.dtTablStyle);
			this.dtProdutos.ColumnHeadersVisible = true;
			selected = 0;
			
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnVoltar = new System.Windows.Forms.Button();
			this.btnBuscar = new System.Windows.Forms.Button();
			this.dtProdutos = new System.Windows.Forms.DataGrid();
			this.dtTablStyle = new System.Windows.Forms.DataGridTableStyle();
			this.dtGridTextCod = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dtGridTextQtde = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dtGridTextValidade = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dtGridTextLote = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dtGridTextDescricao = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dtTable = new System.Data.DataTable();
			this.btnCancelar = new System.Windows.Forms.Button();
			this.itemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dtTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// btnVoltar
			// 
			this.btnVoltar.BackColor = System.Drawing.Color.White;
			this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnVoltar.Location = new System.Drawing.Point(5, 264);
			this.btnVoltar.Name = "btnVoltar";
			this.btnVoltar.Size = new System.Drawing.Size(111, 28);
			this.btnVoltar.TabIndex = 4;
			this.btnVoltar.Text = "Voltar";
			this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
			// 
			// btnBuscar
			// 
			this.btnBuscar.BackColor = System.Drawing.Color.White;
			this.btnBuscar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnBuscar.Location = new System.Drawing.Point(5, 38);
			this.btnBuscar.Name = "btnBuscar";
			this.btnBuscar.Size = new System.Drawing.Size(228, 28);
			this.btnBuscar.TabIndex = 2;
			this.btnBuscar.Text = "Próximo Item";
			this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
			// 
			// dtProdutos
			// 
			this.dtProdutos.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dtProdutos.Location = new System.Drawing.Point(5, 72);
			this.dtProdutos.Name = "dtProdutos";
			this.dtProdutos.Size = new System.Drawing.Size(229, 186);
			this.dtProdutos.TabIndex = 3;
			this.dtProdutos.TableStyles.Add(this.dtTablStyle);
			this.dtProdutos.CurrentCellChanged += new System.EventHandler(this.dtProdutos_CurrentCellChanged);
			
			//
			//dtTablStyle
			//
			this.dtTablStyle.GridColumnStyles.Add(this.dtGridTextCod);
			this.dtTablStyle.GridColumnStyles.Add(this.dtGridTextQtde);
			this.dtTablStyle.GridColumnStyles.Add(this.dtGridTextValidade);
			this.dtTablStyle.GridColumnStyles.Add(this.dtGridTextLote);
			this.dtTablStyle.GridColumnStyles.Add(this.dtGridTextDescricao);
			this.dtTablStyle.MappingName = dtTable.TableName;
	
			//
			//dtGridText
			//
			this.dtGridTextCod.Format = "";
			this.dtGridTextCod.HeaderText = "Código";
			this.dtGridTextCod.MappingName = "Codigo";
			this.dtGridTextCod.Width = 130;
			this.dtGridTextQtde.Format = "";
			this.dtGridTextQtde.HeaderText = "Qtde";
			this.dtGridTextQtde.MappingName = "Qtde";
			this.dtGridTextQtde.Width = 75;
			this.dtGridTextDescricao.Format = "";
			this.dtGridTextDescricao.HeaderText = "Descrição";
			this.dtGridTextDescricao.MappingName = "Descricao";
			this.dtGridTextDescricao.Width = 150;
			this.dtGridTextQtde.Format = "";
			this.dtGridTextQtde.HeaderText = "Validade";
			this.dtGridTextQtde.MappingName = "Validade";
			this.dtGridTextQtde.Width = 120;
			
			this.dtGridTextQtde.Format = "";
			this.dtGridTextQtde.HeaderText = "Lote";
			this.dtGridTextQtde.MappingName = "Lote";
			this.dtGridTextQtde.Width = 100;
			
			this.dtTable.DisplayExpression = "";
			this.dtTable.Prefix = "";
			this.dtTable.TableName = "Produtos";
			// 
			// btnCancelar
			// 
			this.btnCancelar.BackColor = System.Drawing.Color.White;
			this.btnCancelar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnCancelar.Location = new System.Drawing.Point(122, 264);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(111, 28);
			this.btnCancelar.TabIndex = 5;
			this.btnCancelar.Text = "Apagar";
			this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
			// 
			// itemBindingSource
			// 
			this.itemBindingSource.DataSource = typeof(CysaVoCol.SvcIs.Item);
			// 
			// PainelListaProdutos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(238, 295);
			this.Controls.Add(this.btnBuscar);
			this.Controls.Add(this.dtProdutos);
			this.Controls.Add(this.btnCancelar);
			this.Controls.Add(this.btnVoltar);
			this.Name = "PainelListaProdutos";
			((System.ComponentModel.ISupportInitialize)(this.dtTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Scans for the first item after selected whose qtde is 0. With quantities [5,0,3,0] and
		/// selected -1, the first click picks row 1, the next picks row 3, and the third finds
		/// none, so selected becomes -1 and the scan starts from the top again. Exceptions are
		/// logged, not shown.
		/// </summary>
		private void btnBuscar_Click(object sender, System.EventArgs e)
		{
			try
			{
				string validade = "";
				for (int i = 0; i < itens.Length; i++)
				{
					dtProdutos.UnSelect(i);
					// validade only records the ean of the hit and serves as a found flag, so the
					// break makes this test match at most once.
					if ((itens[i].qtde == 0) && validade == "" && (i>selected))
					{
						validade = itens[i].ean;
						selected = i;
						break;
					}
					// Reached only when no match was found before the last row. An empty itens
					// skips the loop and leaves selected unchanged.
					if (validade == "" && i == itens.Length - 1)
						selected = -1;
				}
				dtProdutos.Select(selected);
				dtProdutos.CurrentRowIndex = selected;
			}
			catch (Exception erro)
			{
				Statics.Log.EscreveLog(erro.Message + "\n" + erro.StackTrace);
			}
		}

		private void btnVoltar_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		
		/// <summary>
		/// The table rows are rebuilt from scratch, and selected is reset so Próximo Item starts at
		/// the first row.
		/// </summary>
		public void AtualizaTabela(Item[] it)
		{
			this.itens = it;
			dtTable.Clear();
			dtTable.Rows.Clear();
			int cont = 0;
			foreach (Item ean in it)
			{
				// Adds an empty row first, then fills it by copying the ItemArray of a detached
				// NewRow. Row cont therefore matches item cont.
				this.dtTable.Rows.Add(new object[] {  });
				dtRow = dtTable.NewRow();
				dtRow["Codigo"] = (object)ean.ean;
				dtRow["Qtde"] = (object)ean.qtde;
				// An empty description is displayed as NÃO ENCONTRADO.
				dtRow["Descricao"] = (object)(ean.descricao==""?"NÃO ENCONTRADO":ean.descricao);
				dtRow["Validade"] = (object)Statics.GetDataStr(ean.validade);
				dtRow["Lote"] = (object)ean.lote;
				
				dtTable.Rows[cont].ItemArray = dtRow.ItemArray;
				cont++;
			}
			
			this.dtProdutos.DataSource = this.dtTable;
			selected = -1;
		}

		private void dtProdutos_CurrentCellChanged(object sender, System.EventArgs e)
		{
		}

		private void btnCancelar_Click(object sender, EventArgs e)
		{
			DialogResult res = MessageBox.Show("Tem certeza que deseja APAGAR este item?","Atenção!",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			
			// The confirm dialog defaults to No (Button2). The index check keeps itens[selected]
			// in range.
			if (res == DialogResult.Yes && dtProdutos.CurrentRowIndex >= 0 && dtProdutos.CurrentRowIndex < itens.Length)
			{
				selected = dtProdutos.CurrentRowIndex;
				
				var lista = new List<Item>(itens);
				// The local array loses the item only when the controller reports success. The
				// table is rebuilt either way, which resets selected to -1.
				if (Models.InventarioController.DeleteProduto(itens[selected].id))
				{
					lista.RemoveAt(selected);
					itens = lista.ToArray();
				}
				AtualizaTabela(itens);
			}	
		}
	}
}
