/*
 * A screen panel that shows a code, a quantity, a checked count and a total, with input boxes for
 * code and quantity and Back, Items and Insert buttons. Its controls are exposed through
 * properties, and the constructor attaches a MediatorSepararItensNota that holds the current note
 * and item. SetaNotaAtual and SetaItemEdicao pass state to that mediator. Because of the casts,
 * both expect Mediator to still be a MediatorSepararItensNota.
 */
using System.Windows.Forms;
using CysaVoCol.Panels.ControleConfereNotas.MediatorConfereNotas;
using CysaVoCol.SvcIs;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels.ControleConfereNotas
{
    public class PanelSepararItensNota : PainelPai
    {
        private Label lblCodigo;
        private Label lblQtd;
        private Label label4;
        private Label lblItensConferidos;
        private Label label6;
        private Label lblTotal;
        private Label label8;
        private Label label9;
        private TextBox txtCodigo;
        private TextBox txtQtd;
        private Label label10;
        private Button btnVoltar;
        private Button btnItensNota;
        private Button btnInserir;
        private Label label1;
        /// <summary>
        /// These setters replace only the field reference; the control already added to Controls
        /// stays on screen.
        /// </summary>
        public Label LblCodigo
        {
            get { return lblCodigo; }
            set { lblCodigo = value; }
        }
        public Label LblQtd
        {
            get { return lblQtd; }
            set { lblQtd = value; }
        }
        public Label LblItensConferidos
        {
            get { return lblItensConferidos; }
            set { lblItensConferidos = value; }
        }
        public Label LblTotal
        {
            get { return lblTotal; }
            set { lblTotal = value; }
        }
        public TextBox TxtCodigo
        {
            get { return txtCodigo; }
            set { txtCodigo = value; }
        }
        public TextBox TxtQtd
        {
            get { return txtQtd; }
            set { txtQtd = value; }
        }
        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }
        public Button BtnItensNota
        {
            get { return btnItensNota; }
            set { btnItensNota = value; }
        }
        public Button BtnInserir
        {
            get { return btnInserir; }
            set { btnInserir = value; }
        }

        public PanelSepararItensNota()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so every control field is already assigned when
            // the panel is handed to the mediator.
            this.Mediator = new MediatorSepararItensNota(this);
        }
        /// <summary>
        /// Field labels sit in a 69-pixel left column with value labels at x=85. Only the inputs
        /// and buttons get tab indices (15, 17, 19, 20, 21).
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblCodigo = new System.Windows.Forms.Label();
            this.lblQtd = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblItensConferidos = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtCodigo = new System.Windows.Forms.TextBox();
            this.txtQtd = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.btnItensNota = new System.Windows.Forms.Button();
            this.btnInserir = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 20);
            this.label1.Text = "Código:";
            // 
            // lblCodigo
            // 
            this.lblCodigo.Location = new System.Drawing.Point(85, 13);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(147, 20);
            // 
            // lblQtd
            // 
            this.lblQtd.Location = new System.Drawing.Point(85, 33);
            this.lblQtd.Name = "lblQtd";
            this.lblQtd.Size = new System.Drawing.Size(147, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 20);
            this.label4.Text = "Quant.:";
            // 
            // lblItensConferidos
            // 
            this.lblItensConferidos.Location = new System.Drawing.Point(85, 72);
            this.lblItensConferidos.Name = "lblItensConferidos";
            this.lblItensConferidos.Size = new System.Drawing.Size(147, 20);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 20);
            this.label6.Text = "Total:";
            // 
            // lblTotal
            // 
            this.lblTotal.Location = new System.Drawing.Point(85, 92);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(147, 20);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 20);
            this.label8.Text = "Conferido:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 131);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 20);
            this.label9.Text = "Código:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.Location = new System.Drawing.Point(3, 154);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new System.Drawing.Size(229, 23);
            this.txtCodigo.TabIndex = 15;
            // 
            // txtQtd
            // 
            this.txtQtd.Location = new System.Drawing.Point(60, 186);
            this.txtQtd.Name = "txtQtd";
            this.txtQtd.Size = new System.Drawing.Size(46, 23);
            this.txtQtd.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 189);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 20);
            this.label10.Text = "Quant.:";
            // 
            // btnVoltar
            // 
            this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.Location = new System.Drawing.Point(3, 247);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(111, 28);
            this.btnVoltar.TabIndex = 19;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnItensNota
            // 
            this.btnItensNota.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnItensNota.Location = new System.Drawing.Point(3, 216);
            this.btnItensNota.Name = "btnItensNota";
            this.btnItensNota.Size = new System.Drawing.Size(229, 28);
            this.btnItensNota.TabIndex = 20;
            this.btnItensNota.Text = "Itens";
            // 
            // btnInserir
            // 
            this.btnInserir.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnInserir.Location = new System.Drawing.Point(121, 247);
            this.btnInserir.Name = "btnInserir";
            this.btnInserir.Size = new System.Drawing.Size(111, 28);
            this.btnInserir.TabIndex = 21;
            this.btnInserir.Text = "Inserir";
            // 
            // PanelSepararItensNota
            // 
            this.Controls.Add(this.btnInserir);
            this.Controls.Add(this.btnItensNota);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtQtd);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblItensConferidos);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblQtd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Name = "PanelSepararItensNota";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The cast throws InvalidCastException if Mediator has been replaced by another type.
        /// </summary>
        public void SetaNotaAtual(SvcIs.Nota nota)
        {
            ((MediatorSepararItensNota)Mediator).NotaAtual = nota;
        }
        /// <summary>
        /// The item is set first so that SetaCamposParaEdicao works on the new item rather than the
        /// previous one.
        /// </summary>
        public void SetaItemEdicao(Item it)
        {
            ((MediatorSepararItensNota)Mediator).ItemAtual = it;
            ((MediatorSepararItensNota)Mediator).SetaCamposParaEdicao();
        }
    }
}
