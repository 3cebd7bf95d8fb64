/*
 * Builds an entry screen with code and quantity boxes, labels for the code, quantity and
 * description, and Voltar, Inserir and Itens buttons, and pairs it with a MediatorLeitura made in
 * the constructor. The panel wires no events itself. It exposes its controls through properties
 * and forwards the inventory list, the unitario flag and the two inventory checks to that mediator
 * by casting Mediator.
 */
using System.Windows.Forms;
using System.Drawing;
using CysaVoCol.Panels.ControleInventario.MediatorsInventario;
using CysaVoCol.SvcIs;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.Panels;

namespace InventarioCynoro.Paneis
{
	public class PanelLeitura : PainelPai
	{
		private Button btnVoltar;
		private Button btnLeitura;
		private Label lblCodigo;
		private Label lblDescricao;
		private TextBox txtCodigo;
		private Label lblQtd;
		private TextBox txtQtd;
		private Button btnItens;
		private Label label6;
		private Label label3;
		private Label label1;
		private Label label4;
		private Label label5;
		public bool rede = false;

		public Button BtnVoltar
		{
			get { return this.btnVoltar; }
			set { this.btnVoltar = value; }
		}

		public Button BtnLeitura
		{
			get { return this.btnLeitura; }
			set { this.btnLeitura = value; }
		}

		public Label LblCodigo
		{
			get { return this.lblCodigo; }
			set { this.lblCodigo = value; }
		}

		public Label LblDescricao
		{
			get { return this.lblDescricao; }
			set { this.lblDescricao = value; }
		}

		public TextBox TxtCodigo
		{
			get { return this.txtCodigo; }
			set { this.txtCodigo = value; }
		}

		public Label LblQtd
		{
			get { return this.lblQtd; }
			set { this.lblQtd = value; }
		}

		public TextBox TxtQtd
		{
			get { return this.txtQtd; }
			set { this.txtQtd = value; }
		}

		public Button BtnItens
		{
			get { return this.btnItens; }
			set { this.btnItens = value; }
		}

		/// <summary>
		/// Stores the list on the mediator, not on the panel, so getInventario reads back whatever
		/// the mediator holds at that moment.
		/// </summary>
		public void setInventario (ListaInventario li)
		{
			((MediatorLeitura)this.Mediator).inventario = li;
		}

		public ListaInventario getInventario()
		{
			return ((MediatorLeitura)this.Mediator).inventario;
		}

		/// <summary>
		/// Casting Mediator throws InvalidCastException if Mediator has been replaced by an object
		/// that is not a MediatorLeitura.
		/// </summary>
		public bool unitario
		{
			get { return ((MediatorLeitura)this.Mediator).unitario; }
			set { ((MediatorLeitura)this.Mediator).unitario = value; }
		}

		public Label Label6
		{
			get { return this.label6; }
			set { this.label6 = value; }
		}

		public PanelLeitura()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the mediator receives a panel whose controls
			// already exist.
			this.Mediator = new MediatorLeitura(this);

		}

		private void InitializeComponent()
		{
			this.btnVoltar = new System.Windows.Forms.Button();
			this.btnLeitura = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblCodigo = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblDescricao = new System.Windows.Forms.Label();
			this.txtCodigo = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtQtd = new System.Windows.Forms.TextBox();
			this.lblQtd = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnItens = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnVoltar
			// 
			this.btnVoltar.BackColor = System.Drawing.Color.White;
			this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnVoltar.Location = new System.Drawing.Point(3, 222);
			this.btnVoltar.Name = "btnVoltar";
			this.btnVoltar.Size = new System.Drawing.Size(111, 28);
			this.btnVoltar.TabIndex = 0;
			this.btnVoltar.Text = "Voltar";
			// 
			// btnLeitura
			// 
			this.btnLeitura.BackColor = System.Drawing.Color.White;
			this.btnLeitura.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnLeitura.Location = new System.Drawing.Point(124, 222);
			this.btnLeitura.Name = "btnLeitura";
			this.btnLeitura.Size = new System.Drawing.Size(111, 28);
			this.btnLeitura.TabIndex = 1;
			this.btnLeitura.Text = "Inserir";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 20);
			this.label1.Text = "Código:";
			// 
			// lblCodigo
			// 
			this.lblCodigo.Location = new System.Drawing.Point(68, 9);
			this.lblCodigo.Name = "lblCodigo";
			this.lblCodigo.Size = new System.Drawing.Size(171, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Descrição:";
			// 
			// lblDescricao
			// 
			this.lblDescricao.Location = new System.Drawing.Point(3, 83);
			this.lblDescricao.Name = "lblDescricao";
			this.lblDescricao.Size = new System.Drawing.Size(232, 39);
			// 
			// txtCodigo
			// 
			this.txtCodigo.Location = new System.Drawing.Point(3, 158);
			this.txtCodigo.Name = "txtCodigo";
			this.txtCodigo.Size = new System.Drawing.Size(233, 23);
			this.txtCodigo.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(3, 135);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.Text = "Código:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(3, 194);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(47, 20);
			this.label6.Text = "Qtde:";
			// 
			// txtQtd
			// 
			this.txtQtd.Location = new System.Drawing.Point(51, 191);
			this.txtQtd.Name = "txtQtd";
			this.txtQtd.Size = new System.Drawing.Size(63, 23);
			this.txtQtd.TabIndex = 9;
			// 
			// lblQtd
			// 
			this.lblQtd.Location = new System.Drawing.Point(68, 29);
			this.lblQtd.Name = "lblQtd";
			this.lblQtd.Size = new System.Drawing.Size(127, 20);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 29);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(59, 20);
			this.label4.Text = "Qtde:";
			// 
			// btnItens
			// 
			this.btnItens.BackColor = System.Drawing.Color.White;
			this.btnItens.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnItens.Location = new System.Drawing.Point(124, 188);
			this.btnItens.Name = "btnItens";
			this.btnItens.Size = new System.Drawing.Size(111, 28);
			this.btnItens.TabIndex = 15;
			this.btnItens.Text = "Itens";
			// 
			// PanelLeitura
			// 
			this.ClientSize = new System.Drawing.Size(238, 295);
			this.Controls.Add(this.btnItens);
			this.Controls.Add(this.lblQtd);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtQtd);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtCodigo);
			this.Controls.Add(this.lblDescricao);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblCodigo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnLeitura);
			this.Controls.Add(this.btnVoltar);
			this.Name = "PanelLeitura";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Reduces the mediator's lookup to a yes or no: true when it returns any non-null object.
		/// </summary>
		public bool buscaInventarioProdutoAberto(bool verificaCodigo)
		{
			return (((MediatorLeitura)this.Mediator).BuscaInventarioProdutoAberto(verificaCodigo) != null);
		}

		public bool checaInventarioAberto()
		{
			return ((MediatorLeitura)this.Mediator).ChecaInventarioAberto();
		}
	}
}
