/*
 * Lays out a search box, a product grid and four buttons, then hands them to a
 * MediatorListaProdutosNota through public properties. The panel keeps no state of its own: the
 * invoice is held by the mediator and read or written through the Nota property, and
 * AtualizaTabela only passes a refresh on.
 */
using System.Windows.Forms;
using CysaVoCol.Panels.ControleNotas.MediatorsNotas;
using CysaVoCol.SvcIs;
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels.ControleNotas
{
	/// <summary>
	/// The items of the current invoice (or receiving order): search, sum, replace, delete. Its
	/// behaviour lives in MediatorListaProdutosNota, which switches on the buttons' Name.
	/// </summary>
	public class PainelListaProdutosNota : PainelPai
	{
		private TextBox txtBusca;
		private Button btnBuscar;
		private DataGrid dtProdutos;
		private Button btnEditar;
		private Button btnSubstituir;
		private Button btnVoltar;
		private Button btnCancelar;

		public TextBox TxtBusca
		{
			get { return txtBusca; }
			set { txtBusca = value; }
		}

		public Button BtnBuscar
		{
			get { return btnBuscar; }
			set { btnBuscar = value; }
		}

		public DataGrid DtProdutos
		{
			get { return dtProdutos; }
			set { dtProdutos = value; }
		}

		public Button BtnEditar
		{
			get { return btnEditar; }
			set { btnEditar = value; }
		}

		public Button BtnSubstituir
		{
			get { return btnSubstituir; }
			set { btnSubstituir = value; }
		}

		public Button BtnVoltar
		{
			get { return btnVoltar; }
			set { btnVoltar = value; }
		}

		public Button BtnCancelar
		{
			get { return btnCancelar; }
			set { btnCancelar = value; }
		}

		/// <summary>
		/// The invoice whose items are listed; it is held by the mediator.
		/// </summary>
		public Nota Nota
		{
			// Both accessors cast Mediator, so they only work after the constructor has run, and
			// they throw if Mediator was swapped for another type.
			get { return ((MediatorListaProdutosNota)Mediator).Nota; }
			set { ((MediatorListaProdutosNota)Mediator).Nota = value; }
		}

		public PainelListaProdutosNota()
		{
			InitializeComponent();
			// No key or click handlers are attached here; the panel only creates its mediator once
			// the controls exist.
			Mediator = new MediatorListaProdutosNota(this);
		}

		public void AtualizaTabela()
		{
			((MediatorListaProdutosNota)Mediator).AtualizaTabela();
		}

		/// <summary>
		/// The edit button is named btnEditar but labelled Somar, and btnCancelar is labelled
		/// Apagar, so code that switches on Name must use the field names, not the captions.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtBusca = new System.Windows.Forms.TextBox();
			this.btnBuscar = new System.Windows.Forms.Button();
			this.dtProdutos = new System.Windows.Forms.DataGrid();
			this.btnEditar = new System.Windows.Forms.Button();
			this.btnSubstituir = new System.Windows.Forms.Button();
			this.btnVoltar = new System.Windows.Forms.Button();
			this.btnCancelar = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtBusca
			// 
			this.txtBusca.Location = new System.Drawing.Point(5, 8);
			this.txtBusca.Name = "txtBusca";
			this.txtBusca.Size = new System.Drawing.Size(150, 23);
			this.txtBusca.TabIndex = 0;
			// 
			// btnBuscar
			// 
			this.btnBuscar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnBuscar.Location = new System.Drawing.Point(160, 5);
			this.btnBuscar.Name = "btnBuscar";
			this.btnBuscar.Size = new System.Drawing.Size(73, 28);
			this.btnBuscar.TabIndex = 1;
			this.btnBuscar.Text = "Buscar";
			// 
			// dtProdutos
			// 
			this.dtProdutos.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.dtProdutos.Location = new System.Drawing.Point(5, 38);
			this.dtProdutos.Name = "dtProdutos";
			this.dtProdutos.Size = new System.Drawing.Size(229, 186);
			this.dtProdutos.TabIndex = 2;
			// 
			// btnEditar
			// 
			this.btnEditar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnEditar.Location = new System.Drawing.Point(5, 230);
			this.btnEditar.Name = "btnEditar";
			this.btnEditar.Size = new System.Drawing.Size(111, 28);
			this.btnEditar.TabIndex = 3;
			this.btnEditar.Text = "Somar";
			// 
			// btnSubstituir
			// 
			this.btnSubstituir.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnSubstituir.Location = new System.Drawing.Point(122, 230);
			this.btnSubstituir.Name = "btnSubstituir";
			this.btnSubstituir.Size = new System.Drawing.Size(111, 28);
			this.btnSubstituir.TabIndex = 4;
			this.btnSubstituir.Text = "Substituir";
			// 
			// btnVoltar
			// 
			this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnVoltar.Location = new System.Drawing.Point(5, 264);
			this.btnVoltar.Name = "btnVoltar";
			this.btnVoltar.Size = new System.Drawing.Size(111, 28);
			this.btnVoltar.TabIndex = 5;
			this.btnVoltar.Text = "Voltar";
			// 
			// btnCancelar
			// 
			this.btnCancelar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnCancelar.Location = new System.Drawing.Point(122, 264);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(111, 28);
			this.btnCancelar.TabIndex = 6;
			this.btnCancelar.Text = "Apagar";
			// 
			// PainelListaProdutosNota
			// 
			this.ClientSize = new System.Drawing.Size(238, 295);
			this.Controls.Add(this.txtBusca);
			this.Controls.Add(this.btnBuscar);
			this.Controls.Add(this.dtProdutos);
			this.Controls.Add(this.btnEditar);
			this.Controls.Add(this.btnSubstituir);
			this.Controls.Add(this.btnVoltar);
			this.Controls.Add(this.btnCancelar);
			this.Name = "PainelListaProdutosNota";
			this.ResumeLayout(false);
		}
	}
}
