/*
 * Menu screen built on PainelPai. It shows a title, an option list, a prompt, an option text box
 * and an OK button over a full-panel background picture, plus a hidden "?" button near the right
 * edge. The constructor installs a MediatorMenuPai as the panel's mediator. Protected fields with
 * public properties let subclasses and callers change the texts.
 */
using System.Windows.Forms;
using System.Drawing;
using UtilsBaseCF12.Panels.MediatorPanels;


namespace UtilsBaseCF12.Panels
{
    /// <summary>
    /// Painel de comportamentos genericos e pré definidos para os paneis de menu
    /// </summary>
    public class PanelMenuPai : PainelPai
    {
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Button btnOk;
        protected System.Windows.Forms.TextBox txtOpcao;
        protected System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox pictureBox1;
        protected System.Windows.Forms.Label lblOpcoes;
        private Button buttonSobre;

        public System.Windows.Forms.Label Label3
        {
            get { return label3; }
            set { label3 = value; }
        }
        public System.Windows.Forms.Button BtnOk
        {
            get { return btnOk; }
            set { btnOk = value; }
        }
        public System.Windows.Forms.TextBox TxtOpcao
        {
            get { return txtOpcao; }
            set { txtOpcao = value; }
        }
        public System.Windows.Forms.Label LblTitulo
        {
            get { return lblTitulo; }
            set { lblTitulo = value; }
        }
        public System.Windows.Forms.Label LblOpcoes
        {
            get { return lblOpcoes; }
            set { lblOpcoes = value; }
        }

        public PanelMenuPai()
        {
            InitializeComponent();
            // Storing it makes the base Mediator getter return this instance instead of a fresh
            // one on each read.
            this.Mediator = new MediatorMenuPai(this);

            this.Paint += new PaintEventHandler(PanelMenuPai_Paint);

        }

        /// <summary>
        /// Runs on every repaint, keeping keyboard focus in the option box.
        /// </summary>
        void PanelMenuPai_Paint(object sender, PaintEventArgs e)
        {
            txtOpcao.Focus();
        }        

        public System.Windows.Forms.Button btnSobre { get => buttonSobre; set => buttonSobre = value; }

        
            
       /// <summary>
       /// Inicializa os componentes modificando atributos
       /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMenuPai));
            this.label3 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtOpcao = new System.Windows.Forms.TextBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblOpcoes = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(3, 173);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(234, 20);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(9,91,170);
            this.label3.Text = "Digite a opção desejada:";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(86, 103, 123);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);                        
            this.btnOk.Location = new System.Drawing.Point(3, 229);
            this.btnOk.Size = new System.Drawing.Size(230, 36);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            // 
            // txtOpcao
            // 
            this.txtOpcao.Location = new System.Drawing.Point(3, 200);
            this.txtOpcao.Size = new System.Drawing.Size(230, 23);
            this.txtOpcao.Name = "txtOpcao";
            this.txtOpcao.TabIndex = 7;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTitulo.Size = new System.Drawing.Size(190, 30);
            this.lblTitulo.Location = new System.Drawing.Point(25, 20);
            this.lblTitulo.Text = "Menu de Opções:";
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            // 
            // lblOpcoes
            // 
            this.lblOpcoes.BackColor = System.Drawing.Color.White;
            this.lblOpcoes.Size = new System.Drawing.Size(236, 113);
            this.lblOpcoes.Location = new System.Drawing.Point(3, 55);
            this.lblOpcoes.Name = "lblOpcoes";
            this.lblOpcoes.Text = "1 - Notas de Entrada\r\n" +
"2 - Inventário\r\n" +
"3 - Controle de preços\r\n" +
"4 - Sair";
            this.lblOpcoes.ForeColor = System.Drawing.Color.Navy;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("bb.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(240, 320);

            btnSobre = new Button();
            btnSobre.Visible = false;
            btnSobre.Top = 30;
            btnSobre.Left = Screen.PrimaryScreen.Bounds.Width - 25;
            btnSobre.Width = 20;
            btnSobre.Height = 20;
            btnSobre.Text = "?";
            btnSobre.BackColor =Color.FromArgb(86, 103, 133);
            btnSobre.ForeColor = Color.White;
           
            // 
            // PanelMenuPai
            // 
            this.ClientSize = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);            
            this.Controls.Add(this.txtOpcao);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblTitulo);            
            this.Controls.Add(this.lblOpcoes);
            this.Controls.Add(this.btnSobre);
            this.Controls.Add(this.pictureBox1);
            this.Name = "PanelMenuPai";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Scales by Statics.PPW and PPH, e.g. w=10 with PPW=2 gives a width of 20.
        /// </summary>
        private Size GetPPSize(int w, int h)
        {
            return new Size(Statics.PPW * w, Statics.PPH * h);
        }

        private Point GetPPPoint(int x, int y)
        {
            return new Point(Statics.PPW * x, Statics.PPH * y);
        }

        
    }
}
