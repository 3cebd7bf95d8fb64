/*
 * Declares the price-lookup screen's labels, code box and buttons and exposes each through a
 * property. The MediatorControlePrecos created in the constructor uses these to fill the value
 * labels and react to input. The panel holds no logic itself, and its constructor builds the
 * controls before the mediator, so the mediator receives a panel whose controls already exist.
 */
using System.Drawing;
using System.Windows.Forms;
using UtilsBaseCF12.Panels;
using CysaVoCol.Panels.ControlePrecos.MediatorsPrecos;

namespace CysaVoCol.Panels.ControlePrecos
{
    /// <summary>
    /// Painel de consulta de preços: o código lido em txtCodigo mostra preço, descrição, endereço,
    /// validade e etiquetas já pedidas. O MediatorControlePrecos faz a consulta.
    /// </summary>
    public class PainelControlePrecos : PainelPai
    {
        /// <summary>
        /// label1 to label5 hold fixed captions set in InitializeComponent and have no properties,
        /// so other code cannot reach them.
        /// </summary>
        private Label label1;
        private Label lblCodigo;
        private Label label2;
        private Label lblDescricao;
        private Label label3;
        private Label lblPrc;
        private Label label4;
        private Label lblValidade;
        private Label label5;
        /// <summary>
        /// lblQtdEtiquetas and lblDataUltimaAtualizacao sit side by side on the Etiquetas row.
        /// </summary>
        private Label lblQtdEtiquetas;
        private Label lblDataUltimaAtualizacao;
        private Label lblNomeEnd;
        private TextBox txtCodigo;
        private Button btnEnderecos;
        private Button btnVoltar;
        private Button btnValorDiferente;

        #region PROPRIEDADES

        public Label LblCodigo
        {
            get { return lblCodigo; }
            set { lblCodigo = value; }
        }

        public Label LblDescricao
        {
            get { return lblDescricao; }
            set { lblDescricao = value; }
        }

        public Label LblPrc
        {
            get { return lblPrc; }
            set { lblPrc = value; }
        }

        public Label LblValidade
        {
            get { return lblValidade; }
            set { lblValidade = value; }
        }

        public Label LblQtdEtiquetas
        {
            get { return lblQtdEtiquetas; }
            set { lblQtdEtiquetas = value; }
        }

        public Label LblDataUltimaAtualizacao
        {
            get { return lblDataUltimaAtualizacao; }
            set { lblDataUltimaAtualizacao = value; }
        }

        public Label LblNomeEnd
        {
            get { return lblNomeEnd; }
            set { lblNomeEnd = value; }
        }

        public TextBox TxtCodigo
        {
            get { return txtCodigo; }
            set { txtCodigo = value; }
        }

        public Button BtnEnderecos
        {
            get { return btnEnderecos; }
            set { btnEnderecos = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Button BtnValorDiferente
        {
            get { return btnValorDiferente; }
            set { btnValorDiferente = value; }
        }
        #endregion

        public PainelControlePrecos()
        {
            InitializeComponent();
            // Mediator is set after InitializeComponent, so its properties already return the
            // created controls.
            this.Mediator = new MediatorControlePrecos(this);
        }

        /// <summary>
        /// Tab order starts at txtCodigo (0), then btnValorDiferente (1), btnVoltar (2) and
        /// btnEnderecos (3), and the labels carry no TabIndex. btnEnderecos starts hidden, so the
        /// lblNomeEnd row shows only text until something sets Visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lblCodigo = new Label();
            this.label2 = new Label();
            this.lblDescricao = new Label();
            this.label3 = new Label();
            this.lblPrc = new Label();
            this.label4 = new Label();
            this.lblValidade = new Label();
            this.label5 = new Label();
            this.lblQtdEtiquetas = new Label();
            this.lblDataUltimaAtualizacao = new Label();
            this.lblNomeEnd = new Label();
            this.txtCodigo = new TextBox();
            this.btnEnderecos = new Button();
            this.btnVoltar = new Button();
            this.btnValorDiferente = new Button();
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
            this.label2.Size = new Size(100, 20);
            this.label2.Text = "Descrição:";
            // 
            // lblDescricao
            // 
            this.lblDescricao.Location = new Point(3, 51);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new Size(232, 36);
            // 
            // label3
            // 
            this.label3.Location = new Point(3, 95);
            this.label3.Name = "label3";
            this.label3.Size = new Size(59, 20);
            this.label3.Text = "Preço:";
            // 
            // lblPrc
            // 
            this.lblPrc.Location = new Point(68, 89);
            this.lblPrc.Name = "lblPrc";
            this.lblPrc.Size = new Size(167, 30);
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 121);
            this.label4.Name = "label4";
            this.label4.Size = new Size(67, 20);
            this.label4.Text = "Validade:";
            // 
            // lblValidade
            // 
            this.lblValidade.Location = new Point(72, 121);
            this.lblValidade.Name = "lblValidade";
            this.lblValidade.Size = new Size(163, 20);
            // 
            // label5
            // 
            this.label5.Location = new Point(3, 143);
            this.label5.Name = "label5";
            this.label5.Size = new Size(67, 20);
            this.label5.Text = "Etiquetas:";
            // 
            // lblQtdEtiquetas
            // 
            this.lblQtdEtiquetas.Location = new Point(72, 143);
            this.lblQtdEtiquetas.Name = "lblQtdEtiquetas";
            this.lblQtdEtiquetas.Size = new Size(50, 20);
            // 
            // lblDataUltimaAtualizacao
            // 
            this.lblDataUltimaAtualizacao.Location = new Point(124, 143);
            this.lblDataUltimaAtualizacao.Name = "lblDataUltimaAtualizacao";
            this.lblDataUltimaAtualizacao.Size = new Size(111, 20);
            // 
            // lblNomeEnd
            // 
            this.lblNomeEnd.Location = new Point(3, 165);
            this.lblNomeEnd.Name = "lblNomeEnd";
            this.lblNomeEnd.Size = new Size(150, 20);
            // 
            // btnEnderecos
            // 
            this.btnEnderecos.Location = new Point(159, 163);
            this.btnEnderecos.Name = "btnEnderecos";
            this.btnEnderecos.Size = new Size(76, 24);
            this.btnEnderecos.TabIndex = 3;
            this.btnEnderecos.Text = "Endereços";
            this.btnEnderecos.Visible = false;
            // 
            // txtCodigo
            // 
            this.txtCodigo.Location = new Point(3, 191);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(232, 23);
            this.txtCodigo.TabIndex = 0;
            // 
            // btnVoltar
            // 
            this.btnVoltar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltar.Location = new Point(3, 222);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new Size(111, 28);
            this.btnVoltar.TabIndex = 2;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnValorDiferente
            // 
            this.btnValorDiferente.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnValorDiferente.Location = new Point(124, 222);
            this.btnValorDiferente.Name = "btnValorDiferente";
            this.btnValorDiferente.Size = new Size(111, 28);
            this.btnValorDiferente.TabIndex = 1;
            this.btnValorDiferente.Text = "Valor diferente";
            // 
            // PainelControlePrecos
            // 
            this.ClientSize = new Size(238, 295);
            this.Controls.Add(this.btnValorDiferente);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.btnEnderecos);
            this.Controls.Add(this.lblNomeEnd);
            this.Controls.Add(this.lblDataUltimaAtualizacao);
            this.Controls.Add(this.lblQtdEtiquetas);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblValidade);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblPrc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblDescricao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Name = "PainelControlePrecos";
            this.ResumeLayout(false);
        }
    }
}
