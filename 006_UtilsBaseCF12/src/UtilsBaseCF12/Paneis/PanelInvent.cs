/*
 * An inventory entry panel built on PainelPai. It shows read-only labels for code, quantity and
 * description, text boxes for entering a code and a quantity, and Voltar and Inserir buttons. The
 * controls are exposed through properties so that outside code can attach handlers and fill in
 * values. The constructor builds the controls first and then creates a Mediator for the panel.
 */
namespace UtilsBaseCf12.Paneis
{
	using UtilsBaseCF12;
	using System.Drawing;
	using System.Windows.Forms;

	public class PanelInvent : UtilsBaseCF12.Panels.PainelPai
	{
		#region ATRIBUTOS
        private Button btnVoltar;
        private Button btnLeitura;
        private Label label1;
        private Label lblCodigo;
        private Label label3;
        private Label lblDescricao;
        private TextBox txtCodigo;
        private Label label5;
        private Label label6;
        private Label lblQtd;
        private Label label4;
        private TextBox txtQtd;

		public Button BtnVoltar { get => btnVoltar; set => btnVoltar = value; }
        public Button BtnLeitura { get => btnLeitura; set => btnLeitura = value; }
        public Label LblCodigo { get => lblCodigo; set => lblCodigo = value; }
        public Label LblDescricao { get => lblDescricao; set => lblDescricao = value; }
        public TextBox TxtCodigo { get => txtCodigo; set => txtCodigo = value; }
        public Label LblQtd { get => lblQtd; set => lblQtd = value; }

        public bool rede = false;
        public TextBox TxtQtd { get => txtQtd; set => txtQtd = value; }        
        #endregion

        #region CONSTRUTOR
        public PanelInvent()
		{
			InitializeComponent();
			// The Mediator is created after InitializeComponent, so the controls already exist
			// when it receives the panel.
			Mediator = new UtilsBaseCF12.Classes.Mediator(this);
        }
        #endregion

        #region WINDOWS
        #region INITIALIZECOMPONENT
        /// <summary>
        /// Controls sit at fixed pixel positions, with both buttons on the row at y=229. Only the
        /// buttons and text boxes have tab indexes (0, 1, 6 and 9).
        /// </summary>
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
            this.SuspendLayout();
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = System.Drawing.Color.White;
            this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.Location = new System.Drawing.Point(3, 229);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(111, 28);
            this.btnVoltar.TabIndex = 0;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnLeitura
            // 
            this.btnLeitura.BackColor = System.Drawing.Color.White;
            this.btnLeitura.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnLeitura.Location = new System.Drawing.Point(128, 229);
            this.btnLeitura.Name = "btnLeitura";
            this.btnLeitura.Size = new System.Drawing.Size(111, 28);
            this.btnLeitura.TabIndex = 1;
            this.btnLeitura.Text = "Inserir";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 20);
            this.label1.Text = "Código:";
            // 
            // lblCodigo
            // 
            this.lblCodigo.Location = new System.Drawing.Point(68, 7);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(171, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Descrição:";
            // 
            // lblDescricao
            // 
            this.lblDescricao.Location = new System.Drawing.Point(3, 90);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new System.Drawing.Size(232, 39);
            // 
            // txtCodigo
            // 
            this.txtCodigo.Location = new System.Drawing.Point(3, 165);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new System.Drawing.Size(234, 23);
            this.txtCodigo.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 142);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 20);
            this.label5.Text = "Código:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 201);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 20);
            this.label6.Text = "Qtde:";
            // 
            // txtQtd
            // 
            this.txtQtd.Location = new System.Drawing.Point(50, 198);
            this.txtQtd.Name = "txtQtd";
            this.txtQtd.Size = new System.Drawing.Size(59, 23);
            this.txtQtd.TabIndex = 9;
            // 
            // lblQtd
            // 
            this.lblQtd.Location = new System.Drawing.Point(68, 36);
            this.lblQtd.Name = "lblQtd";
            this.lblQtd.Size = new System.Drawing.Size(127, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 20);
            this.label4.Text = "Qtde:";
            // 
            // PanelInvent
            // 
            this.ClientSize = new System.Drawing.Size(638, 455);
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
        #endregion
        #endregion

        /// <summary>
        /// Returns false whatever the value of verificaCodigo.
        /// </summary>
        public bool buscaInventarioProdutoAberto(bool verificaCodigo)
        {
            return false;
        }

        /// <summary>
        /// Returns false on every call.
        /// </summary>
        public bool checaInventarioAberto()
        {
            return false;
        }



    }
}
