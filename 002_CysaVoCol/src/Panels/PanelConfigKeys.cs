/*
 * Builds the shortcut-key settings screen. It has four rows, each with a caption, a label for the
 * saved key and an entry box that starts disabled, plus Voltar and Editar buttons. All of these
 * are exposed as properties for MediatorConfigKeys. SetaTeclasCampos passes to the mediator, cast
 * back from the inherited Mediator field. onChanged raises the Changed event. Janelaorigem only
 * stores a panel reference for others to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CysaVoCol.Panels.MediatorsPanels;
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
    /// <summary>
    /// Tela das teclas de atalho (voltar, avançar/inserir, ação e segunda ação). Os rótulos mostram
    /// as teclas salvas; as caixas recebem as novas teclas enquanto se edita. Janelaorigem é o
    /// painel para onde Voltar retorna; Changed avisa quem abriu a tela que as teclas mudaram.
    /// </summary>
    public class PanelConfigKeys : PainelPai
    {
        private Label lblTitulo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblVoltar;
        private Label lblAvancarInserir;
        private Label lblTeclaAcao;
        private Label lblSegundaTeclaAcao;
        private TextBox txtVoltar;
        private TextBox txtAvancarInserir;
        private TextBox txtAcao;
        private TextBox txtSegundaAcao;
        private Button btnVoltarCancelar;
        private Button btnEditarSalvar;
        /// <summary>
        /// Holds whatever panel was assigned through Janelaorigem; nothing here sets it, so it is
        /// null until a caller does.
        /// </summary>
        private Panel janelaorigem;

        /// <summary>
        /// Raised only through onChanged, never by this class on its own.
        /// </summary>
        public event EventHandler Changed;

        public Panel Janelaorigem
        {
            get { return janelaorigem; }
            set { janelaorigem = value; }
        }
        public TextBox TxtVoltar
        {
            get { return txtVoltar; }
            set { txtVoltar = value; }
        }
        public TextBox TxtAvancarInserir
        {
            get { return txtAvancarInserir; }
            set { txtAvancarInserir = value; }
        }
        public TextBox TxtAcao
        {
            get { return txtAcao; }
            set { txtAcao = value; }
        }
        public TextBox TxtSegundaAcao
        {
            get { return txtSegundaAcao; }
            set { txtSegundaAcao = value; }
        }
        public Button BtnVoltarCancelar
        {
            get { return btnVoltarCancelar; }
            set { btnVoltarCancelar = value; }
        }
        public Button BtnEditarSalvar
        {
            get { return btnEditarSalvar; }
            set { btnEditarSalvar = value; }
        }
        public Label LblVoltar
        {
            get { return lblVoltar; }
            set { lblVoltar = value; }
        }
        public Label LblAvancarInserir
        {
            get { return lblAvancarInserir; }
            set { lblAvancarInserir = value; }
        }
        public Label LblTeclaAcao
        {
            get { return lblTeclaAcao; }
            set { lblTeclaAcao = value; }
        }
        public Label LblSegundaTeclaAcao
        {
            get { return lblSegundaTeclaAcao; }
            set { lblSegundaTeclaAcao = value; }
        }

        public PanelConfigKeys()
        {
            InitializeComponent();
            // Created after InitializeComponent so the mediator finds the controls built.
            this.Mediator = new MediatorConfigKeys(this);
        }

        /// <summary>
        /// Avisa os interessados (SetButton) que as teclas podem ter mudado.
        /// </summary>
        public void onChanged()
        {
            // With no subscribers the event field is null, so the check keeps the raise from
            // throwing.
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Põe nas caixas as teclas salvas, antes de abrir a tela.
        /// </summary>
        public void SetaTeclasCampos()
        {
            ((MediatorConfigKeys)this.Mediator).setaTeclasCampos();
        }

        /// <summary>
        /// The four entry boxes start disabled, so no key can be typed until something enables
        /// them. Tab order puts the boxes at 0 to 3, then Editar (4) and Voltar (5).
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblVoltar = new Label();
            this.lblAvancarInserir = new Label();
            this.lblTeclaAcao = new Label();
            this.lblSegundaTeclaAcao = new Label();
            this.txtVoltar = new TextBox();
            this.txtAvancarInserir = new TextBox();
            this.txtAcao = new TextBox();
            this.txtSegundaAcao = new TextBox();
            this.btnVoltarCancelar = new Button();
            this.btnEditarSalvar = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.ForeColor = Color.Navy;
            this.lblTitulo.Location = new Point(3, 10);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(230, 20);
            this.lblTitulo.Text = "Teclas de atalho:";
            // 
            // label1
            // 
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(3, 45);
            this.label1.Name = "label1";
            this.label1.Size = new Size(95, 20);
            this.label1.Text = "Voltar:";
            // 
            // lblVoltar
            // 
            this.lblVoltar.Location = new Point(100, 45);
            this.lblVoltar.Name = "lblVoltar";
            this.lblVoltar.Size = new Size(65, 20);
            // 
            // txtVoltar
            // 
            this.txtVoltar.Enabled = false;
            this.txtVoltar.Location = new Point(168, 43);
            this.txtVoltar.Name = "txtVoltar";
            this.txtVoltar.Size = new Size(65, 23);
            this.txtVoltar.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.ForeColor = Color.Navy;
            this.label2.Location = new Point(3, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 20);
            this.label2.Text = "Avançar:";
            // 
            // lblAvancarInserir
            // 
            this.lblAvancarInserir.Location = new Point(100, 80);
            this.lblAvancarInserir.Name = "lblAvancarInserir";
            this.lblAvancarInserir.Size = new Size(65, 20);
            // 
            // txtAvancarInserir
            // 
            this.txtAvancarInserir.Enabled = false;
            this.txtAvancarInserir.Location = new Point(168, 78);
            this.txtAvancarInserir.Name = "txtAvancarInserir";
            this.txtAvancarInserir.Size = new Size(65, 23);
            this.txtAvancarInserir.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.ForeColor = Color.Navy;
            this.label3.Location = new Point(3, 115);
            this.label3.Name = "label3";
            this.label3.Size = new Size(95, 20);
            this.label3.Text = "Ação:";
            // 
            // lblTeclaAcao
            // 
            this.lblTeclaAcao.Location = new Point(100, 115);
            this.lblTeclaAcao.Name = "lblTeclaAcao";
            this.lblTeclaAcao.Size = new Size(65, 20);
            // 
            // txtAcao
            // 
            this.txtAcao.Enabled = false;
            this.txtAcao.Location = new Point(168, 113);
            this.txtAcao.Name = "txtAcao";
            this.txtAcao.Size = new Size(65, 23);
            this.txtAcao.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.ForeColor = Color.Navy;
            this.label4.Location = new Point(3, 150);
            this.label4.Name = "label4";
            this.label4.Size = new Size(95, 20);
            this.label4.Text = "2ª Ação:";
            // 
            // lblSegundaTeclaAcao
            // 
            this.lblSegundaTeclaAcao.Location = new Point(100, 150);
            this.lblSegundaTeclaAcao.Name = "lblSegundaTeclaAcao";
            this.lblSegundaTeclaAcao.Size = new Size(65, 20);
            // 
            // txtSegundaAcao
            // 
            this.txtSegundaAcao.Enabled = false;
            this.txtSegundaAcao.Location = new Point(168, 148);
            this.txtSegundaAcao.Name = "txtSegundaAcao";
            this.txtSegundaAcao.Size = new Size(65, 23);
            this.txtSegundaAcao.TabIndex = 3;
            // 
            // btnVoltarCancelar
            // 
            this.btnVoltarCancelar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnVoltarCancelar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltarCancelar.ForeColor = Color.White;
            this.btnVoltarCancelar.Location = new Point(3, 237);
            this.btnVoltarCancelar.Name = "btnVoltarCancelar";
            this.btnVoltarCancelar.Size = new Size(110, 28);
            this.btnVoltarCancelar.TabIndex = 5;
            this.btnVoltarCancelar.Text = "Voltar";
            // 
            // btnEditarSalvar
            // 
            this.btnEditarSalvar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnEditarSalvar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnEditarSalvar.ForeColor = Color.White;
            this.btnEditarSalvar.Location = new Point(123, 237);
            this.btnEditarSalvar.Name = "btnEditarSalvar";
            this.btnEditarSalvar.Size = new Size(110, 28);
            this.btnEditarSalvar.TabIndex = 4;
            this.btnEditarSalvar.Text = "Editar";
            // 
            // PanelConfigKeys
            // 
            this.Controls.Add(this.btnEditarSalvar);
            this.Controls.Add(this.btnVoltarCancelar);
            this.Controls.Add(this.txtSegundaAcao);
            this.Controls.Add(this.lblSegundaTeclaAcao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtAcao);
            this.Controls.Add(this.lblTeclaAcao);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAvancarInserir);
            this.Controls.Add(this.lblAvancarInserir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtVoltar);
            this.Controls.Add(this.lblVoltar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTitulo);
            this.Name = "PanelConfigKeys";
            this.ResumeLayout(false);
        }
    }
}
