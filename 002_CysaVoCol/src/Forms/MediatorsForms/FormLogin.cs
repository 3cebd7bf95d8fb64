/*
 * Builds the login screen: a label for the current user between < and > buttons, a masked password
 * box, and the Entrar and Sair buttons. The title bar has no control box. The form wires no events
 * itself; its controls are exposed through properties to MediatorLogin, which receives the form in
 * the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using GarreNix.Forms;

namespace CysaVoCol.Forms.MediatorsForms
{
    /// <summary>
    /// Tela de entrada: escolha do usuário (anterior/próximo) e senha. O MediatorLogin lê os
    /// usuários do banco e confere a senha.
    /// </summary>
    public class FormLogin : FenvozoForm
    {
        private Label lblTitulo;
        /// <summary>
        /// Starts empty; nothing in this form sets its text.
        /// </summary>
        private Label lblUser;
        private Button btnPrior;
        private Button btnNext;
        private Label lblSenha;
        /// <summary>
        /// PasswordChar '*' masks what is typed. TabIndex 0 puts the box first in tab order, ahead
        /// of Entrar (1), Sair (2) and the arrows (3 and 4).
        /// </summary>
        private TextBox txtSenha;
        private Button btnEntrar;
        private Button btnSair;
        private MediatorLogin mediator;

        public Label LblUser
        {
            get { return lblUser; }
            set { lblUser = value; }
        }
        public Button BtnPrior
        {
            get { return btnPrior; }
            set { btnPrior = value; }
        }
        public Button BtnNext
        {
            get { return btnNext; }
            set { btnNext = value; }
        }
        public TextBox TxtSenha
        {
            get { return txtSenha; }
            set { txtSenha = value; }
        }
        public Button BtnEntrar
        {
            get { return btnEntrar; }
            set { btnEntrar = value; }
        }
        public Button BtnSair
        {
            get { return btnSair; }
            set { btnSair = value; }
        }

        public FormLogin()
        {
            InitializeComponent();
            // Created after InitializeComponent so the mediator finds the controls built.
            mediator = new MediatorLogin(this);
        }

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.lblUser = new Label();
            this.btnPrior = new Button();
            this.btnNext = new Button();
            this.lblSenha = new Label();
            this.txtSenha = new TextBox();
            this.btnEntrar = new Button();
            this.btnSair = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.ForeColor = Color.Navy;
            this.lblTitulo.Location = new Point(3, 50);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(232, 20);
            this.lblTitulo.Text = "Usuário:";
            // 
            // btnPrior
            // 
            this.btnPrior.Location = new Point(3, 75);
            this.btnPrior.Name = "btnPrior";
            this.btnPrior.Size = new Size(30, 28);
            this.btnPrior.TabIndex = 3;
            this.btnPrior.Text = "<";
            // 
            // lblUser
            // 
            this.lblUser.Location = new Point(36, 80);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(166, 20);
            this.lblUser.TextAlign = ContentAlignment.TopCenter;
            this.lblUser.Text = "";
            // 
            // btnNext
            // 
            this.btnNext.Location = new Point(205, 75);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(30, 28);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = ">";
            // 
            // lblSenha
            // 
            this.lblSenha.ForeColor = Color.Navy;
            this.lblSenha.Location = new Point(3, 115);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Size = new Size(232, 20);
            this.lblSenha.Text = "Senha:";
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new Point(3, 138);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new Size(232, 23);
            this.txtSenha.TabIndex = 0;
            // 
            // btnEntrar
            // 
            this.btnEntrar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnEntrar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnEntrar.ForeColor = Color.White;
            this.btnEntrar.Location = new Point(3, 175);
            this.btnEntrar.Name = "btnEntrar";
            this.btnEntrar.Size = new Size(232, 32);
            this.btnEntrar.TabIndex = 1;
            this.btnEntrar.Text = "Entrar";
            // 
            // btnSair
            // 
            this.btnSair.BackColor = Color.FromArgb(86, 103, 133);
            this.btnSair.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnSair.ForeColor = Color.White;
            this.btnSair.Location = new Point(3, 213);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new Size(232, 32);
            this.btnSair.TabIndex = 2;
            this.btnSair.Text = "Sair";
            // 
            // FormLogin
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(238, 295);
            this.ControlBox = false;
            this.Controls.Add(this.btnSair);
            this.Controls.Add(this.btnEntrar);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.lblSenha);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.btnPrior);
            this.Controls.Add(this.lblTitulo);
            this.ForeColor = Color.Navy;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.Text = "CysaVo";
            this.ResumeLayout(false);
        }
    }
}
