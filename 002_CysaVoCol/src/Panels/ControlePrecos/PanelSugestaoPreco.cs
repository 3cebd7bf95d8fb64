/*
 * Builds the price suggestion form in the same layout as the competitor price screen, without the
 * total line. Two empty labels show the code and current suggestion, two text boxes take the new
 * code and suggested price, and Voltar and Sugerir buttons sit below. The controls are exposed as
 * properties for MediatorSugestaoPreco. It is created after InitializeComponent so it sees them
 * built.
 */
using System.Drawing;
using System.Windows.Forms;
using UtilsBaseCF12.Panels;
using CysaVoCol.Panels.ControlePrecos.MediatorsPrecos;

namespace CysaVoCol.Panels.ControlePrecos
{
    /// <summary>
    /// Painel de sugestão de preço: código e preço sugerido vão para SUGESTAOPRECO (ou para o
    /// servidor no modo rede) pelo MediatorSugestaoPreco.
    /// </summary>
    public class PanelSugestaoPreco : PainelPai
    {
        /// <summary>
        /// The numbered labels are fixed captions; lblCodigo and lblPreco stay empty here and are
        /// written through their properties.
        /// </summary>
        private Label label1;
        private Label lblCodigo;
        private Label label2;
        private Label lblPreco;
        private Label label3;
        private TextBox txtCodigo;
        private Label label4;
        private TextBox txtPreco;
        private Button btnVoltar;
        private Button btnSugerir;

        #region PROPRIEDADES

        public Label LblCodigo
        {
            get { return lblCodigo; }
            set { lblCodigo = value; }
        }

        public Label LblPreco
        {
            get { return lblPreco; }
            set { lblPreco = value; }
        }

        public TextBox TxtCodigo
        {
            get { return txtCodigo; }
            set { txtCodigo = value; }
        }

        public TextBox TxtPreco
        {
            get { return txtPreco; }
            set { txtPreco = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Button BtnSugerir
        {
            get { return btnSugerir; }
            set { btnSugerir = value; }
        }
        #endregion

        public PanelSugestaoPreco()
        {
            InitializeComponent();
            this.Mediator = new MediatorSugestaoPreco(this);
        }

        /// <summary>
        /// Tab order runs code (0), price (1), Sugerir (2), Voltar (3), so Sugerir comes right
        /// after the price entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lblCodigo = new Label();
            this.label2 = new Label();
            this.lblPreco = new Label();
            this.label3 = new Label();
            this.txtCodigo = new TextBox();
            this.label4 = new Label();
            this.txtPreco = new TextBox();
            this.btnVoltar = new Button();
            this.btnSugerir = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 20);
            this.label1.Text = "Código:";
            // 
            // lblCodigo
            // 
            this.lblCodigo.Location = new Point(68, 9);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(167, 20);
            // 
            // label2
            // 
            this.label2.Location = new Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(64, 20);
            this.label2.Text = "Sugestão:";
            // 
            // lblPreco
            // 
            this.lblPreco.Location = new Point(68, 29);
            this.lblPreco.Name = "lblPreco";
            this.lblPreco.Size = new Size(167, 30);
            // 
            // label3
            // 
            this.label3.Location = new Point(3, 100);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 20);
            this.label3.Text = "Código:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.Location = new Point(3, 122);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(232, 23);
            this.txtCodigo.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 156);
            this.label4.Name = "label4";
            this.label4.Size = new Size(120, 20);
            this.label4.Text = "Preço sugerido:";
            // 
            // txtPreco
            // 
            this.txtPreco.Location = new Point(3, 178);
            this.txtPreco.Name = "txtPreco";
            this.txtPreco.Size = new Size(111, 23);
            this.txtPreco.TabIndex = 1;
            // 
            // btnVoltar
            // 
            this.btnVoltar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltar.Location = new Point(3, 222);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new Size(111, 28);
            this.btnVoltar.TabIndex = 3;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnSugerir
            // 
            this.btnSugerir.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnSugerir.Location = new Point(124, 222);
            this.btnSugerir.Name = "btnSugerir";
            this.btnSugerir.Size = new Size(111, 28);
            this.btnSugerir.TabIndex = 2;
            this.btnSugerir.Text = "Sugerir";
            // 
            // PanelSugestaoPreco
            // 
            this.ClientSize = new Size(238, 295);
            this.Controls.Add(this.btnSugerir);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtPreco);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblPreco);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Name = "PanelSugestaoPreco";
            this.ResumeLayout(false);
        }
    }
}
