/*
 * Lays out a settings window with several groups of controls. A Firebird connection group holds
 * the database path, a browse button, port, user, a masked password, a reconnect button and a
 * status label. Below it are a company drop-down, a product-expiry checkbox, a label-printing
 * group with a printer list, and buttons to save and to open the release-key dialog. Like the
 * release-key form, it builds its controls first and then passes itself to a MediatorConfig, which
 * reaches them through the properties at the end. No click handlers are attached in this class, so
 * it holds layout and accessors only.
 */
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Configurações gerais: conexão com o banco Firebird, empresa, validade do produto e
    /// impressora de etiquetas. Também é a janela de conexão aberta quando a liberação falha.
    /// </summary>
    public class FormConfig : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        MediatorConfig mediator;

        private GroupBox gpFirebird;
        private CheckBox chckBancoFirebird;
        private Label lblBancoFirebird;
        private TextBox txtBancoFirebird;
        private Button btnBancoFirebird;
        private Label lblPortaFirebird;
        private TextBox txtPortaFirebird;
        private Label lblUserFirebird;
        private TextBox txtUserFirebird;
        private Label lblSenhaFirebird;
        private TextBox txtSenhaFirebird;
        private Button btnReconectar;
        private Label lblStatus;
        private Label lblEmpresa;
        /// <summary>
        /// cbxEmpresas is the only control declared public, so outside code uses the field
        /// directly; it has no wrapper property below.
        /// </summary>
        public ComboBox cbxEmpresas;
        private CheckBox ckbValidadeProd;
        private GroupBox gpBoxEtiquetas;
        private CheckBox checkImprimeEtiquetas;
        private ComboBox comboImpressoras;
        private Button btnSalvarConfiguracoes;
        private Button btnChaveLiberacao;

        public FormConfig()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the properties would return null for
            // controls not yet created.
            mediator = new MediatorConfig(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormConfig));
            this.gpFirebird = new System.Windows.Forms.GroupBox();
            this.chckBancoFirebird = new System.Windows.Forms.CheckBox();
            this.lblBancoFirebird = new System.Windows.Forms.Label();
            this.txtBancoFirebird = new System.Windows.Forms.TextBox();
            this.btnBancoFirebird = new System.Windows.Forms.Button();
            this.lblPortaFirebird = new System.Windows.Forms.Label();
            this.txtPortaFirebird = new System.Windows.Forms.TextBox();
            this.lblUserFirebird = new System.Windows.Forms.Label();
            this.txtUserFirebird = new System.Windows.Forms.TextBox();
            this.lblSenhaFirebird = new System.Windows.Forms.Label();
            this.txtSenhaFirebird = new System.Windows.Forms.TextBox();
            this.btnReconectar = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblEmpresa = new System.Windows.Forms.Label();
            this.cbxEmpresas = new System.Windows.Forms.ComboBox();
            this.ckbValidadeProd = new System.Windows.Forms.CheckBox();
            this.gpBoxEtiquetas = new System.Windows.Forms.GroupBox();
            this.checkImprimeEtiquetas = new System.Windows.Forms.CheckBox();
            this.comboImpressoras = new System.Windows.Forms.ComboBox();
            this.btnSalvarConfiguracoes = new System.Windows.Forms.Button();
            this.btnChaveLiberacao = new System.Windows.Forms.Button();
            this.gpFirebird.SuspendLayout();
            this.gpBoxEtiquetas.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpFirebird
            // 
            this.gpFirebird.Controls.Add(this.chckBancoFirebird);
            this.gpFirebird.Controls.Add(this.lblBancoFirebird);
            this.gpFirebird.Controls.Add(this.txtBancoFirebird);
            this.gpFirebird.Controls.Add(this.btnBancoFirebird);
            this.gpFirebird.Controls.Add(this.lblPortaFirebird);
            this.gpFirebird.Controls.Add(this.txtPortaFirebird);
            this.gpFirebird.Controls.Add(this.lblUserFirebird);
            this.gpFirebird.Controls.Add(this.txtUserFirebird);
            this.gpFirebird.Controls.Add(this.lblSenhaFirebird);
            this.gpFirebird.Controls.Add(this.txtSenhaFirebird);
            this.gpFirebird.Controls.Add(this.btnReconectar);
            this.gpFirebird.Controls.Add(this.lblStatus);
            this.gpFirebird.Location = new System.Drawing.Point(16, 36);
            this.gpFirebird.Name = "gpFirebird";
            this.gpFirebird.Size = new System.Drawing.Size(592, 190);
            this.gpFirebird.TabIndex = 0;
            this.gpFirebird.Text = "Banco de dados Firebird";
            // 
            // chckBancoFirebird
            // 
            this.chckBancoFirebird.AutoSize = true;
            this.chckBancoFirebird.Location = new System.Drawing.Point(12, 24);
            this.chckBancoFirebird.Name = "chckBancoFirebird";
            this.chckBancoFirebird.Size = new System.Drawing.Size(200, 24);
            this.chckBancoFirebird.TabIndex = 1;
            this.chckBancoFirebird.Text = "Conectar ao banco";
            // 
            // lblBancoFirebird
            // 
            this.lblBancoFirebird.AutoSize = true;
            this.lblBancoFirebird.Location = new System.Drawing.Point(12, 60);
            this.lblBancoFirebird.Name = "lblBancoFirebird";
            this.lblBancoFirebird.Size = new System.Drawing.Size(80, 20);
            this.lblBancoFirebird.TabIndex = 2;
            this.lblBancoFirebird.Text = "Banco:";
            // 
            // txtBancoFirebird
            // 
            this.txtBancoFirebird.Location = new System.Drawing.Point(100, 57);
            this.txtBancoFirebird.Name = "txtBancoFirebird";
            this.txtBancoFirebird.Size = new System.Drawing.Size(420, 26);
            this.txtBancoFirebird.TabIndex = 3;
            // 
            // btnBancoFirebird
            // 
            this.btnBancoFirebird.UseVisualStyleBackColor = true;
            this.btnBancoFirebird.Location = new System.Drawing.Point(526, 55);
            this.btnBancoFirebird.Name = "btnBancoFirebird";
            this.btnBancoFirebird.Size = new System.Drawing.Size(50, 30);
            this.btnBancoFirebird.TabIndex = 4;
            this.btnBancoFirebird.Text = "...";
            // 
            // lblPortaFirebird
            // 
            this.lblPortaFirebird.AutoSize = true;
            this.lblPortaFirebird.Location = new System.Drawing.Point(12, 96);
            this.lblPortaFirebird.Name = "lblPortaFirebird";
            this.lblPortaFirebird.Size = new System.Drawing.Size(80, 20);
            this.lblPortaFirebird.TabIndex = 5;
            this.lblPortaFirebird.Text = "Porta:";
            // 
            // txtPortaFirebird
            // 
            this.txtPortaFirebird.Location = new System.Drawing.Point(100, 93);
            this.txtPortaFirebird.Name = "txtPortaFirebird";
            this.txtPortaFirebird.Size = new System.Drawing.Size(80, 26);
            this.txtPortaFirebird.TabIndex = 6;
            // 
            // lblUserFirebird
            // 
            this.lblUserFirebird.AutoSize = true;
            this.lblUserFirebird.Location = new System.Drawing.Point(196, 96);
            this.lblUserFirebird.Name = "lblUserFirebird";
            this.lblUserFirebird.Size = new System.Drawing.Size(80, 20);
            this.lblUserFirebird.TabIndex = 7;
            this.lblUserFirebird.Text = "Usuário:";
            // 
            // txtUserFirebird
            // 
            this.txtUserFirebird.Location = new System.Drawing.Point(288, 93);
            this.txtUserFirebird.Name = "txtUserFirebird";
            this.txtUserFirebird.Size = new System.Drawing.Size(110, 26);
            this.txtUserFirebird.TabIndex = 8;
            // 
            // lblSenhaFirebird
            // 
            this.lblSenhaFirebird.AutoSize = true;
            this.lblSenhaFirebird.Location = new System.Drawing.Point(408, 96);
            this.lblSenhaFirebird.Name = "lblSenhaFirebird";
            this.lblSenhaFirebird.Size = new System.Drawing.Size(60, 20);
            this.lblSenhaFirebird.TabIndex = 9;
            this.lblSenhaFirebird.Text = "Senha:";
            // 
            // txtSenhaFirebird
            // 
            this.txtSenhaFirebird.PasswordChar = '*';
            this.txtSenhaFirebird.Location = new System.Drawing.Point(480, 93);
            this.txtSenhaFirebird.Name = "txtSenhaFirebird";
            this.txtSenhaFirebird.Size = new System.Drawing.Size(96, 26);
            this.txtSenhaFirebird.TabIndex = 10;
            // 
            // btnReconectar
            // 
            this.btnReconectar.UseVisualStyleBackColor = true;
            this.btnReconectar.Location = new System.Drawing.Point(12, 132);
            this.btnReconectar.Name = "btnReconectar";
            this.btnReconectar.Size = new System.Drawing.Size(120, 34);
            this.btnReconectar.TabIndex = 11;
            this.btnReconectar.Text = "Reconectar";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(145, 140);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(300, 20);
            this.lblStatus.TabIndex = 12;
            this.lblStatus.Text = "Status da conexão: DESCONECTADO";
            // 
            // lblEmpresa
            // 
            this.lblEmpresa.AutoSize = true;
            this.lblEmpresa.Location = new System.Drawing.Point(16, 240);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new System.Drawing.Size(80, 20);
            this.lblEmpresa.TabIndex = 13;
            this.lblEmpresa.Text = "Empresa:";
            // 
            // cbxEmpresas
            // 
            this.cbxEmpresas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxEmpresas.Location = new System.Drawing.Point(110, 237);
            this.cbxEmpresas.Name = "cbxEmpresas";
            this.cbxEmpresas.Size = new System.Drawing.Size(290, 26);
            this.cbxEmpresas.TabIndex = 14;
            // 
            // ckbValidadeProd
            // 
            this.ckbValidadeProd.AutoSize = true;
            this.ckbValidadeProd.Location = new System.Drawing.Point(420, 239);
            this.ckbValidadeProd.Name = "ckbValidadeProd";
            this.ckbValidadeProd.Size = new System.Drawing.Size(200, 24);
            this.ckbValidadeProd.TabIndex = 15;
            this.ckbValidadeProd.Text = "Validade do produto";
            // 
            // gpBoxEtiquetas
            // 
            this.gpBoxEtiquetas.Controls.Add(this.checkImprimeEtiquetas);
            this.gpBoxEtiquetas.Controls.Add(this.comboImpressoras);
            this.gpBoxEtiquetas.Location = new System.Drawing.Point(16, 276);
            this.gpBoxEtiquetas.Name = "gpBoxEtiquetas";
            this.gpBoxEtiquetas.Size = new System.Drawing.Size(592, 100);
            this.gpBoxEtiquetas.TabIndex = 16;
            this.gpBoxEtiquetas.Text = "Etiquetas";
            // 
            // checkImprimeEtiquetas
            // 
            this.checkImprimeEtiquetas.AutoSize = true;
            this.checkImprimeEtiquetas.Location = new System.Drawing.Point(12, 26);
            this.checkImprimeEtiquetas.Name = "checkImprimeEtiquetas";
            this.checkImprimeEtiquetas.Size = new System.Drawing.Size(200, 24);
            this.checkImprimeEtiquetas.TabIndex = 17;
            this.checkImprimeEtiquetas.Text = "Imprimir etiquetas";
            // 
            // comboImpressoras
            // 
            this.comboImpressoras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboImpressoras.Location = new System.Drawing.Point(12, 58);
            this.comboImpressoras.Name = "comboImpressoras";
            this.comboImpressoras.Size = new System.Drawing.Size(400, 26);
            this.comboImpressoras.TabIndex = 18;
            // 
            // btnSalvarConfiguracoes
            // 
            this.btnSalvarConfiguracoes.UseVisualStyleBackColor = true;
            this.btnSalvarConfiguracoes.Location = new System.Drawing.Point(16, 390);
            this.btnSalvarConfiguracoes.Name = "btnSalvarConfiguracoes";
            this.btnSalvarConfiguracoes.Size = new System.Drawing.Size(96, 34);
            this.btnSalvarConfiguracoes.TabIndex = 19;
            this.btnSalvarConfiguracoes.Text = "Salvar";
            // 
            // btnChaveLiberacao
            // 
            this.btnChaveLiberacao.UseVisualStyleBackColor = true;
            this.btnChaveLiberacao.Location = new System.Drawing.Point(122, 390);
            this.btnChaveLiberacao.Name = "btnChaveLiberacao";
            this.btnChaveLiberacao.Size = new System.Drawing.Size(240, 34);
            this.btnChaveLiberacao.TabIndex = 20;
            this.btnChaveLiberacao.Text = "Chave de liberação";
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 440);
            this.Controls.Add(this.btnSalvarConfiguracoes);
            this.Controls.Add(this.btnChaveLiberacao);
            this.Controls.Add(this.gpBoxEtiquetas);
            this.Controls.Add(this.ckbValidadeProd);
            this.Controls.Add(this.cbxEmpresas);
            this.Controls.Add(this.lblEmpresa);
            this.Controls.Add(this.gpFirebird);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configurações";
            this.gpFirebird.ResumeLayout(false);
            this.gpFirebird.PerformLayout();
            this.gpBoxEtiquetas.ResumeLayout(false);
            this.gpBoxEtiquetas.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public Button BtnSalvarConfiguracoes
        {
            get { return btnSalvarConfiguracoes; }
            set { btnSalvarConfiguracoes = value; }
        }

        /// <summary>
        /// BtnChaveLiberacao has only a getter, unlike the other properties, so outside code can
        /// read the button but not replace it.
        /// </summary>
        public Button BtnChaveLiberacao
        {
            get { return btnChaveLiberacao; }
        }

        public ComboBox ComboImpressoras
        {
            get { return comboImpressoras; }
            set { comboImpressoras = value; }
        }

        public CheckBox CheckImprimeEtiquetas
        {
            get { return checkImprimeEtiquetas; }
            set { checkImprimeEtiquetas = value; }
        }

        public Button BtnBancoFirebird
        {
            get { return btnBancoFirebird; }
            set { btnBancoFirebird = value; }
        }

        public TextBox TxtBancoFirebird
        {
            get { return txtBancoFirebird; }
            set { txtBancoFirebird = value; }
        }

        public TextBox TxtPortaFirebird
        {
            get { return txtPortaFirebird; }
            set { txtPortaFirebird = value; }
        }

        public TextBox TxtSenhaFirebird
        {
            get { return txtSenhaFirebird; }
            set { txtSenhaFirebird = value; }
        }

        public TextBox TxtUserFirebird
        {
            get { return txtUserFirebird; }
            set { txtUserFirebird = value; }
        }

        public CheckBox ChckBancoFirebird
        {
            get { return chckBancoFirebird; }
            set { chckBancoFirebird = value; }
        }

        public Button BtnReconectar
        {
            get { return btnReconectar; }
            set { btnReconectar = value; }
        }

        /// <summary>
        /// LblStatus starts with the designer text showing a disconnected state; anything that
        /// reports a successful connection has to overwrite its Text.
        /// </summary>
        public Label LblStatus
        {
            get { return lblStatus; }
            set { lblStatus = value; }
        }

        public CheckBox CkbValidadeProd
        {
            get { return ckbValidadeProd; }
            set { ckbValidadeProd = value; }
        }

        /// <summary>
        /// GpBoxEtiquetas exposes the whole label-printing group, so CheckImprimeEtiquetas and
        /// ComboImpressoras can also be reached through its Controls collection.
        /// </summary>
        public GroupBox GpBoxEtiquetas
        {
            get { return gpBoxEtiquetas; }
            set { gpBoxEtiquetas = value; }
        }
    }
}
