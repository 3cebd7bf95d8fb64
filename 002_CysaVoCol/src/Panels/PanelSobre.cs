/*
 * Shows the program name, version and registration, with a Voltar button exposed for
 * MediatorSobre.
 */
using System.Drawing;
using System.Windows.Forms;
using UtilsBaseCF12;
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
    /// <summary>
    /// Tela Sobre: nome do programa, versão e registro do coletor; Voltar leva ao menu principal.
    /// </summary>
    public class PanelSobre : PainelPai
    {
        private Label lblTitulo;
        private Label lblVersao;
        private Label lblRegistro;
        private Button btnVoltar;

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public PanelSobre()
        {
            InitializeComponent();
            this.Mediator = new CysaVoCol.Panels.MediatorsPanels.MediatorSobre(this);
        }

        /// <summary>
        /// Version and registration are read from Statics once here, so the labels keep the values
        /// present when the panel is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.lblVersao = new Label();
            this.lblRegistro = new Label();
            this.btnVoltar = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.ForeColor = Color.Navy;
            this.lblTitulo.Location = new Point(3, 20);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(230, 20);
            this.lblTitulo.Text = "CysaVo Coletor";
            // 
            // lblVersao
            // 
            this.lblVersao.ForeColor = Color.Navy;
            this.lblVersao.Location = new Point(3, 50);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new Size(230, 20);
            this.lblVersao.Text = "Versão: " + Statics.Versao;
            // 
            // lblRegistro
            // 
            this.lblRegistro.ForeColor = Color.Navy;
            this.lblRegistro.Location = new Point(3, 75);
            this.lblRegistro.Name = "lblRegistro";
            this.lblRegistro.Size = new Size(230, 40);
            this.lblRegistro.Text = "Registro: " + Statics.REGISTRO;
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnVoltar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltar.ForeColor = Color.White;
            this.btnVoltar.Location = new Point(3, 237);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new Size(101, 28);
            this.btnVoltar.TabIndex = 0;
            this.btnVoltar.Text = "Voltar";
            // 
            // PanelSobre
            // 
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.lblRegistro);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.lblTitulo);
            this.Name = "PanelSobre";
            this.ResumeLayout(false);
        }
    }
}
