/*
 * Builds a fixed-size Windows Forms screen for setting up an installation on a collector: server
 * address and port, a files folder, import and export separator characters, option checkboxes, a
 * default module, the collector folder, three modules each with a Somar/Substituir choice, and
 * label-printer options. The form attaches no event handlers and holds no data of its own. The
 * constructor lays out every control first and then hands the form instance to a
 * MediatorInstalacaoColetor. Every control is reachable through a public get/set property, which
 * is how the mediator reads and changes it.
 */
using System.Windows.Forms;
using GarreNix.Forms.Coletores.MediatorsForms;

namespace GarreNix.Forms.Coletores
{
    /// <summary>
    /// Instalação do programa no coletor conectado: módulos, servidor, etiquetas e separadores gravados no config.cfg.
    /// </summary>
    public class FormInstalacaoColetor : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in the constructor and kept for the form's lifetime so the mediator object is
        /// not lost after construction.
        /// </summary>
        MediatorInstalacaoColetor mediator;

        private GroupBox gpBoxGeral;
        private Label lblIpServidor;
        private TextBox txtIpServidor;
        private Label lblPortaServidor;
        private TextBox txtPortaServidor;
        private Label lblPastaEnviar;
        private TextBox txtPastaEnviar;
        private Button btnProcuraPastaEnviar;
        private Label lblSeparadorExportacao;
        /// <summary>
        /// MaxLength is set to 1 in InitializeComponent, so the user can type at most one
        /// character. Text assigned from code is not limited by MaxLength.
        /// </summary>
        private TextBox txtSeparadorExportacao;
        private Label lblSeparadorImportacao;
        private TextBox txtSeparadorImportacao;
        private CheckBox chckBuscaInformacoesServidor;
        private CheckBox chckDataValidade;
        private CheckBox chckValidaCodigo;
        private Label lblModuloPadrao;
        /// <summary>
        /// DropDownList style lets the user choose only existing items, and InitializeComponent
        /// adds none. The list starts empty, and SelectedItem is null until items are added through
        /// ComboModuloPadrao.
        /// </summary>
        private ComboBox comboModuloPadrao;
        private Label lblCaminhoInstalacao;
        /// <summary>
        /// Starts with Enabled = false, so the user cannot edit the collector folder until
        /// something enables the box again. btnEditarCaminho is placed beside it.
        /// </summary>
        private TextBox txtCaminhoInstalacao;
        private Button btnEditarCaminho;
        private GroupBox gpBoxModulos;
        private CheckBox chckTodos;
        private CheckBox chckModInventario;
        /// <summary>
        /// Each module's two radio buttons sit in their own panel. WinForms makes radio buttons
        /// exclusive only within one container, so picking Somar for Inventário does not clear the
        /// Notas or Preços choice. No radio button is checked at start.
        /// </summary>
        private Panel pnlInventario;
        private RadioButton radioSomaInventario;
        private RadioButton radioSubstituiInventario;
        private CheckBox chckModNotaFiscal;
        private Panel pnlNota;
        private RadioButton radioSomaNota;
        private RadioButton radioSubstituiNota;
        private CheckBox chckModPrecos;
        private Panel pnlPreco;
        private RadioButton radioSomaPreco;
        private RadioButton radioSubstituiPreco;
        private GroupBox gpImpressaoEtiquetas;
        private CheckBox chckImpressoraServidor;
        private CheckBox chckImpressoraPortatil;
        private CheckBox chckImpressoraWireless;
        private Label lblIpImpressora;
        private TextBox txtImpressoraWireless;
        private Label lblPortaImpressora;
        private TextBox txtPortaImpressora;
        private Button btnInstalar;

        public FormInstalacaoColetor()
        {
            // Must run before the mediator is built. The mediator receives this form, and until
            // InitializeComponent runs every control property returns null.
            InitializeComponent();

            mediator = new MediatorInstalacaoColetor(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base Form always releases its own
            // handle and child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each container is suspended before children are added and resumed with
        /// ResumeLayout(false) plus PerformLayout at the end, so layout is computed once and not
        /// after every Add. Sizes are in pixels designed for an 8x18 font cell. With
        /// AutoScaleMode.Font they scale by the ratio of the actual font to that cell, so a 10x20
        /// cell would widen a 440-pixel group box to about 550.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpBoxGeral = new System.Windows.Forms.GroupBox();
            this.lblIpServidor = new System.Windows.Forms.Label();
            this.txtIpServidor = new System.Windows.Forms.TextBox();
            this.lblPortaServidor = new System.Windows.Forms.Label();
            this.txtPortaServidor = new System.Windows.Forms.TextBox();
            this.lblPastaEnviar = new System.Windows.Forms.Label();
            this.txtPastaEnviar = new System.Windows.Forms.TextBox();
            this.btnProcuraPastaEnviar = new System.Windows.Forms.Button();
            this.lblSeparadorExportacao = new System.Windows.Forms.Label();
            this.txtSeparadorExportacao = new System.Windows.Forms.TextBox();
            this.lblSeparadorImportacao = new System.Windows.Forms.Label();
            this.txtSeparadorImportacao = new System.Windows.Forms.TextBox();
            this.chckBuscaInformacoesServidor = new System.Windows.Forms.CheckBox();
            this.chckDataValidade = new System.Windows.Forms.CheckBox();
            this.chckValidaCodigo = new System.Windows.Forms.CheckBox();
            this.lblModuloPadrao = new System.Windows.Forms.Label();
            this.comboModuloPadrao = new System.Windows.Forms.ComboBox();
            this.lblCaminhoInstalacao = new System.Windows.Forms.Label();
            this.txtCaminhoInstalacao = new System.Windows.Forms.TextBox();
            this.btnEditarCaminho = new System.Windows.Forms.Button();
            this.gpBoxModulos = new System.Windows.Forms.GroupBox();
            this.chckTodos = new System.Windows.Forms.CheckBox();
            this.chckModInventario = new System.Windows.Forms.CheckBox();
            this.pnlInventario = new System.Windows.Forms.Panel();
            this.radioSomaInventario = new System.Windows.Forms.RadioButton();
            this.radioSubstituiInventario = new System.Windows.Forms.RadioButton();
            this.chckModNotaFiscal = new System.Windows.Forms.CheckBox();
            this.pnlNota = new System.Windows.Forms.Panel();
            this.radioSomaNota = new System.Windows.Forms.RadioButton();
            this.radioSubstituiNota = new System.Windows.Forms.RadioButton();
            this.chckModPrecos = new System.Windows.Forms.CheckBox();
            this.pnlPreco = new System.Windows.Forms.Panel();
            this.radioSomaPreco = new System.Windows.Forms.RadioButton();
            this.radioSubstituiPreco = new System.Windows.Forms.RadioButton();
            this.gpImpressaoEtiquetas = new System.Windows.Forms.GroupBox();
            this.chckImpressoraServidor = new System.Windows.Forms.CheckBox();
            this.chckImpressoraPortatil = new System.Windows.Forms.CheckBox();
            this.chckImpressoraWireless = new System.Windows.Forms.CheckBox();
            this.lblIpImpressora = new System.Windows.Forms.Label();
            this.txtImpressoraWireless = new System.Windows.Forms.TextBox();
            this.lblPortaImpressora = new System.Windows.Forms.Label();
            this.txtPortaImpressora = new System.Windows.Forms.TextBox();
            this.btnInstalar = new System.Windows.Forms.Button();
            this.gpBoxGeral.SuspendLayout();
            this.gpBoxModulos.SuspendLayout();
            this.pnlInventario.SuspendLayout();
            this.pnlNota.SuspendLayout();
            this.pnlPreco.SuspendLayout();
            this.gpImpressaoEtiquetas.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpBoxGeral
            // 
            this.gpBoxGeral.Controls.Add(this.lblIpServidor);
            this.gpBoxGeral.Controls.Add(this.txtIpServidor);
            this.gpBoxGeral.Controls.Add(this.lblPortaServidor);
            this.gpBoxGeral.Controls.Add(this.txtPortaServidor);
            this.gpBoxGeral.Controls.Add(this.lblPastaEnviar);
            this.gpBoxGeral.Controls.Add(this.txtPastaEnviar);
            this.gpBoxGeral.Controls.Add(this.btnProcuraPastaEnviar);
            this.gpBoxGeral.Controls.Add(this.lblSeparadorExportacao);
            this.gpBoxGeral.Controls.Add(this.txtSeparadorExportacao);
            this.gpBoxGeral.Controls.Add(this.lblSeparadorImportacao);
            this.gpBoxGeral.Controls.Add(this.txtSeparadorImportacao);
            this.gpBoxGeral.Controls.Add(this.chckBuscaInformacoesServidor);
            this.gpBoxGeral.Controls.Add(this.chckDataValidade);
            this.gpBoxGeral.Controls.Add(this.chckValidaCodigo);
            this.gpBoxGeral.Controls.Add(this.lblModuloPadrao);
            this.gpBoxGeral.Controls.Add(this.comboModuloPadrao);
            this.gpBoxGeral.Controls.Add(this.lblCaminhoInstalacao);
            this.gpBoxGeral.Controls.Add(this.txtCaminhoInstalacao);
            this.gpBoxGeral.Controls.Add(this.btnEditarCaminho);
            this.gpBoxGeral.Location = new System.Drawing.Point(16, 44);
            this.gpBoxGeral.Name = "gpBoxGeral";
            this.gpBoxGeral.Size = new System.Drawing.Size(440, 290);
            this.gpBoxGeral.TabIndex = 0;
            this.gpBoxGeral.TabStop = false;
            this.gpBoxGeral.Text = "Geral";
            // 
            // lblIpServidor
            // 
            this.lblIpServidor.AutoSize = true;
            this.lblIpServidor.Location = new System.Drawing.Point(10, 30);
            this.lblIpServidor.Name = "lblIpServidor";
            this.lblIpServidor.Size = new System.Drawing.Size(130, 18);
            this.lblIpServidor.TabIndex = 0;
            this.lblIpServidor.Text = "IP do servidor:";
            // 
            // txtIpServidor
            // 
            this.txtIpServidor.Location = new System.Drawing.Point(150, 27);
            this.txtIpServidor.Name = "txtIpServidor";
            this.txtIpServidor.Size = new System.Drawing.Size(140, 26);
            this.txtIpServidor.TabIndex = 1;
            // 
            // lblPortaServidor
            // 
            this.lblPortaServidor.AutoSize = true;
            this.lblPortaServidor.Location = new System.Drawing.Point(300, 30);
            this.lblPortaServidor.Name = "lblPortaServidor";
            this.lblPortaServidor.Size = new System.Drawing.Size(50, 18);
            this.lblPortaServidor.TabIndex = 2;
            this.lblPortaServidor.Text = "Porta:";
            // 
            // txtPortaServidor
            // 
            this.txtPortaServidor.Location = new System.Drawing.Point(360, 27);
            this.txtPortaServidor.Name = "txtPortaServidor";
            this.txtPortaServidor.Size = new System.Drawing.Size(70, 26);
            this.txtPortaServidor.TabIndex = 3;
            // 
            // lblPastaEnviar
            // 
            this.lblPastaEnviar.AutoSize = true;
            this.lblPastaEnviar.Location = new System.Drawing.Point(10, 62);
            this.lblPastaEnviar.Name = "lblPastaEnviar";
            this.lblPastaEnviar.Size = new System.Drawing.Size(130, 18);
            this.lblPastaEnviar.TabIndex = 4;
            this.lblPastaEnviar.Text = "Pasta arquivos:";
            // 
            // txtPastaEnviar
            // 
            this.txtPastaEnviar.Location = new System.Drawing.Point(150, 59);
            this.txtPastaEnviar.Name = "txtPastaEnviar";
            this.txtPastaEnviar.Size = new System.Drawing.Size(230, 26);
            this.txtPastaEnviar.TabIndex = 5;
            // 
            // btnProcuraPastaEnviar
            // 
            this.btnProcuraPastaEnviar.Location = new System.Drawing.Point(386, 56);
            this.btnProcuraPastaEnviar.Name = "btnProcuraPastaEnviar";
            this.btnProcuraPastaEnviar.Size = new System.Drawing.Size(44, 32);
            this.btnProcuraPastaEnviar.TabIndex = 6;
            this.btnProcuraPastaEnviar.Text = "...";
            this.btnProcuraPastaEnviar.UseVisualStyleBackColor = true;
            // 
            // lblSeparadorExportacao
            // 
            this.lblSeparadorExportacao.AutoSize = true;
            this.lblSeparadorExportacao.Location = new System.Drawing.Point(10, 94);
            this.lblSeparadorExportacao.Name = "lblSeparadorExportacao";
            this.lblSeparadorExportacao.Size = new System.Drawing.Size(130, 18);
            this.lblSeparadorExportacao.TabIndex = 7;
            this.lblSeparadorExportacao.Text = "Sep. exportação:";
            // 
            // txtSeparadorExportacao
            // 
            this.txtSeparadorExportacao.MaxLength = 1;
            this.txtSeparadorExportacao.Location = new System.Drawing.Point(160, 91);
            this.txtSeparadorExportacao.Name = "txtSeparadorExportacao";
            this.txtSeparadorExportacao.Size = new System.Drawing.Size(30, 26);
            this.txtSeparadorExportacao.TabIndex = 8;
            // 
            // lblSeparadorImportacao
            // 
            this.lblSeparadorImportacao.AutoSize = true;
            this.lblSeparadorImportacao.Location = new System.Drawing.Point(210, 94);
            this.lblSeparadorImportacao.Name = "lblSeparadorImportacao";
            this.lblSeparadorImportacao.Size = new System.Drawing.Size(130, 18);
            this.lblSeparadorImportacao.TabIndex = 9;
            this.lblSeparadorImportacao.Text = "Sep. importação:";
            // 
            // txtSeparadorImportacao
            // 
            this.txtSeparadorImportacao.MaxLength = 1;
            this.txtSeparadorImportacao.Location = new System.Drawing.Point(370, 91);
            this.txtSeparadorImportacao.Name = "txtSeparadorImportacao";
            this.txtSeparadorImportacao.Size = new System.Drawing.Size(30, 26);
            this.txtSeparadorImportacao.TabIndex = 10;
            // 
            // chckBuscaInformacoesServidor
            // 
            this.chckBuscaInformacoesServidor.AutoSize = true;
            this.chckBuscaInformacoesServidor.Location = new System.Drawing.Point(10, 124);
            this.chckBuscaInformacoesServidor.Name = "chckBuscaInformacoesServidor";
            this.chckBuscaInformacoesServidor.Size = new System.Drawing.Size(300, 22);
            this.chckBuscaInformacoesServidor.TabIndex = 11;
            this.chckBuscaInformacoesServidor.Text = "Buscar informações no servidor";
            this.chckBuscaInformacoesServidor.UseVisualStyleBackColor = true;
            // 
            // chckDataValidade
            // 
            this.chckDataValidade.AutoSize = true;
            this.chckDataValidade.Location = new System.Drawing.Point(10, 150);
            this.chckDataValidade.Name = "chckDataValidade";
            this.chckDataValidade.Size = new System.Drawing.Size(300, 22);
            this.chckDataValidade.TabIndex = 12;
            this.chckDataValidade.Text = "Exibir data de validade";
            this.chckDataValidade.UseVisualStyleBackColor = true;
            // 
            // chckValidaCodigo
            // 
            this.chckValidaCodigo.AutoSize = true;
            this.chckValidaCodigo.Location = new System.Drawing.Point(10, 176);
            this.chckValidaCodigo.Name = "chckValidaCodigo";
            this.chckValidaCodigo.Size = new System.Drawing.Size(300, 22);
            this.chckValidaCodigo.TabIndex = 13;
            this.chckValidaCodigo.Text = "Validar código EAN-13";
            this.chckValidaCodigo.UseVisualStyleBackColor = true;
            // 
            // lblModuloPadrao
            // 
            this.lblModuloPadrao.AutoSize = true;
            this.lblModuloPadrao.Location = new System.Drawing.Point(10, 210);
            this.lblModuloPadrao.Name = "lblModuloPadrao";
            this.lblModuloPadrao.Size = new System.Drawing.Size(130, 18);
            this.lblModuloPadrao.TabIndex = 14;
            this.lblModuloPadrao.Text = "Módulo padrão:";
            // 
            // comboModuloPadrao
            // 
            this.comboModuloPadrao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboModuloPadrao.Location = new System.Drawing.Point(150, 207);
            this.comboModuloPadrao.Name = "comboModuloPadrao";
            this.comboModuloPadrao.Size = new System.Drawing.Size(220, 26);
            this.comboModuloPadrao.TabIndex = 15;
            // 
            // lblCaminhoInstalacao
            // 
            this.lblCaminhoInstalacao.AutoSize = true;
            this.lblCaminhoInstalacao.Location = new System.Drawing.Point(10, 246);
            this.lblCaminhoInstalacao.Name = "lblCaminhoInstalacao";
            this.lblCaminhoInstalacao.Size = new System.Drawing.Size(130, 18);
            this.lblCaminhoInstalacao.TabIndex = 16;
            this.lblCaminhoInstalacao.Text = "Pasta coletor:";
            // 
            // txtCaminhoInstalacao
            // 
            this.txtCaminhoInstalacao.Enabled = false;
            this.txtCaminhoInstalacao.Location = new System.Drawing.Point(150, 243);
            this.txtCaminhoInstalacao.Name = "txtCaminhoInstalacao";
            this.txtCaminhoInstalacao.Size = new System.Drawing.Size(200, 26);
            this.txtCaminhoInstalacao.TabIndex = 17;
            // 
            // btnEditarCaminho
            // 
            this.btnEditarCaminho.Location = new System.Drawing.Point(356, 240);
            this.btnEditarCaminho.Name = "btnEditarCaminho";
            this.btnEditarCaminho.Size = new System.Drawing.Size(74, 32);
            this.btnEditarCaminho.TabIndex = 18;
            this.btnEditarCaminho.Text = "Editar";
            this.btnEditarCaminho.UseVisualStyleBackColor = true;
            // 
            // gpBoxModulos
            // 
            this.gpBoxModulos.Controls.Add(this.chckTodos);
            this.gpBoxModulos.Controls.Add(this.chckModInventario);
            this.gpBoxModulos.Controls.Add(this.pnlInventario);
            this.gpBoxModulos.Controls.Add(this.chckModNotaFiscal);
            this.gpBoxModulos.Controls.Add(this.pnlNota);
            this.gpBoxModulos.Controls.Add(this.chckModPrecos);
            this.gpBoxModulos.Controls.Add(this.pnlPreco);
            this.gpBoxModulos.Location = new System.Drawing.Point(470, 44);
            this.gpBoxModulos.Name = "gpBoxModulos";
            this.gpBoxModulos.Size = new System.Drawing.Size(310, 150);
            this.gpBoxModulos.TabIndex = 1;
            this.gpBoxModulos.TabStop = false;
            this.gpBoxModulos.Text = "Módulos";
            // 
            // chckTodos
            // 
            this.chckTodos.AutoSize = true;
            this.chckTodos.Location = new System.Drawing.Point(10, 26);
            this.chckTodos.Name = "chckTodos";
            this.chckTodos.Size = new System.Drawing.Size(120, 22);
            this.chckTodos.TabIndex = 0;
            this.chckTodos.Text = "Todos";
            this.chckTodos.UseVisualStyleBackColor = true;
            // 
            // chckModInventario
            // 
            this.chckModInventario.AutoSize = true;
            this.chckModInventario.Location = new System.Drawing.Point(10, 54);
            this.chckModInventario.Name = "chckModInventario";
            this.chckModInventario.Size = new System.Drawing.Size(120, 22);
            this.chckModInventario.TabIndex = 1;
            this.chckModInventario.Text = "Inventário";
            this.chckModInventario.UseVisualStyleBackColor = true;
            // 
            // pnlInventario
            // 
            this.pnlInventario.Controls.Add(this.radioSomaInventario);
            this.pnlInventario.Controls.Add(this.radioSubstituiInventario);
            this.pnlInventario.Location = new System.Drawing.Point(130, 50);
            this.pnlInventario.Name = "pnlInventario";
            this.pnlInventario.Size = new System.Drawing.Size(175, 28);
            this.pnlInventario.TabIndex = 2;
            // 
            // radioSomaInventario
            // 
            this.radioSomaInventario.AutoSize = true;
            this.radioSomaInventario.Location = new System.Drawing.Point(0, 2);
            this.radioSomaInventario.Name = "radioSomaInventario";
            this.radioSomaInventario.Size = new System.Drawing.Size(70, 22);
            this.radioSomaInventario.TabIndex = 0;
            this.radioSomaInventario.Text = "Somar";
            this.radioSomaInventario.UseVisualStyleBackColor = true;
            // 
            // radioSubstituiInventario
            // 
            this.radioSubstituiInventario.AutoSize = true;
            this.radioSubstituiInventario.Location = new System.Drawing.Point(84, 2);
            this.radioSubstituiInventario.Name = "radioSubstituiInventario";
            this.radioSubstituiInventario.Size = new System.Drawing.Size(90, 22);
            this.radioSubstituiInventario.TabIndex = 1;
            this.radioSubstituiInventario.Text = "Substituir";
            this.radioSubstituiInventario.UseVisualStyleBackColor = true;
            // 
            // chckModNotaFiscal
            // 
            this.chckModNotaFiscal.AutoSize = true;
            this.chckModNotaFiscal.Location = new System.Drawing.Point(10, 84);
            this.chckModNotaFiscal.Name = "chckModNotaFiscal";
            this.chckModNotaFiscal.Size = new System.Drawing.Size(120, 22);
            this.chckModNotaFiscal.TabIndex = 3;
            this.chckModNotaFiscal.Text = "Notas";
            this.chckModNotaFiscal.UseVisualStyleBackColor = true;
            // 
            // pnlNota
            // 
            this.pnlNota.Controls.Add(this.radioSomaNota);
            this.pnlNota.Controls.Add(this.radioSubstituiNota);
            this.pnlNota.Location = new System.Drawing.Point(130, 80);
            this.pnlNota.Name = "pnlNota";
            this.pnlNota.Size = new System.Drawing.Size(175, 28);
            this.pnlNota.TabIndex = 4;
            // 
            // radioSomaNota
            // 
            this.radioSomaNota.AutoSize = true;
            this.radioSomaNota.Location = new System.Drawing.Point(0, 2);
            this.radioSomaNota.Name = "radioSomaNota";
            this.radioSomaNota.Size = new System.Drawing.Size(70, 22);
            this.radioSomaNota.TabIndex = 0;
            this.radioSomaNota.Text = "Somar";
            this.radioSomaNota.UseVisualStyleBackColor = true;
            // 
            // radioSubstituiNota
            // 
            this.radioSubstituiNota.AutoSize = true;
            this.radioSubstituiNota.Location = new System.Drawing.Point(84, 2);
            this.radioSubstituiNota.Name = "radioSubstituiNota";
            this.radioSubstituiNota.Size = new System.Drawing.Size(90, 22);
            this.radioSubstituiNota.TabIndex = 1;
            this.radioSubstituiNota.Text = "Substituir";
            this.radioSubstituiNota.UseVisualStyleBackColor = true;
            // 
            // chckModPrecos
            // 
            this.chckModPrecos.AutoSize = true;
            this.chckModPrecos.Location = new System.Drawing.Point(10, 114);
            this.chckModPrecos.Name = "chckModPrecos";
            this.chckModPrecos.Size = new System.Drawing.Size(120, 22);
            this.chckModPrecos.TabIndex = 5;
            this.chckModPrecos.Text = "Preços";
            this.chckModPrecos.UseVisualStyleBackColor = true;
            // 
            // pnlPreco
            // 
            this.pnlPreco.Controls.Add(this.radioSomaPreco);
            this.pnlPreco.Controls.Add(this.radioSubstituiPreco);
            this.pnlPreco.Location = new System.Drawing.Point(130, 110);
            this.pnlPreco.Name = "pnlPreco";
            this.pnlPreco.Size = new System.Drawing.Size(175, 28);
            this.pnlPreco.TabIndex = 6;
            // 
            // radioSomaPreco
            // 
            this.radioSomaPreco.AutoSize = true;
            this.radioSomaPreco.Location = new System.Drawing.Point(0, 2);
            this.radioSomaPreco.Name = "radioSomaPreco";
            this.radioSomaPreco.Size = new System.Drawing.Size(70, 22);
            this.radioSomaPreco.TabIndex = 0;
            this.radioSomaPreco.Text = "Somar";
            this.radioSomaPreco.UseVisualStyleBackColor = true;
            // 
            // radioSubstituiPreco
            // 
            this.radioSubstituiPreco.AutoSize = true;
            this.radioSubstituiPreco.Location = new System.Drawing.Point(84, 2);
            this.radioSubstituiPreco.Name = "radioSubstituiPreco";
            this.radioSubstituiPreco.Size = new System.Drawing.Size(90, 22);
            this.radioSubstituiPreco.TabIndex = 1;
            this.radioSubstituiPreco.Text = "Substituir";
            this.radioSubstituiPreco.UseVisualStyleBackColor = true;
            // 
            // gpImpressaoEtiquetas
            // 
            this.gpImpressaoEtiquetas.Controls.Add(this.chckImpressoraServidor);
            this.gpImpressaoEtiquetas.Controls.Add(this.chckImpressoraPortatil);
            this.gpImpressaoEtiquetas.Controls.Add(this.chckImpressoraWireless);
            this.gpImpressaoEtiquetas.Controls.Add(this.lblIpImpressora);
            this.gpImpressaoEtiquetas.Controls.Add(this.txtImpressoraWireless);
            this.gpImpressaoEtiquetas.Controls.Add(this.lblPortaImpressora);
            this.gpImpressaoEtiquetas.Controls.Add(this.txtPortaImpressora);
            this.gpImpressaoEtiquetas.Location = new System.Drawing.Point(470, 200);
            this.gpImpressaoEtiquetas.Name = "gpImpressaoEtiquetas";
            this.gpImpressaoEtiquetas.Size = new System.Drawing.Size(310, 134);
            this.gpImpressaoEtiquetas.TabIndex = 2;
            this.gpImpressaoEtiquetas.TabStop = false;
            this.gpImpressaoEtiquetas.Text = "Impressão de etiquetas";
            // 
            // chckImpressoraServidor
            // 
            this.chckImpressoraServidor.AutoSize = true;
            this.chckImpressoraServidor.Location = new System.Drawing.Point(10, 26);
            this.chckImpressoraServidor.Name = "chckImpressoraServidor";
            this.chckImpressoraServidor.Size = new System.Drawing.Size(250, 22);
            this.chckImpressoraServidor.TabIndex = 0;
            this.chckImpressoraServidor.Text = "Impressora do servidor";
            this.chckImpressoraServidor.UseVisualStyleBackColor = true;
            // 
            // chckImpressoraPortatil
            // 
            this.chckImpressoraPortatil.AutoSize = true;
            this.chckImpressoraPortatil.Location = new System.Drawing.Point(10, 52);
            this.chckImpressoraPortatil.Name = "chckImpressoraPortatil";
            this.chckImpressoraPortatil.Size = new System.Drawing.Size(160, 22);
            this.chckImpressoraPortatil.TabIndex = 1;
            this.chckImpressoraPortatil.Text = "Impressora portátil";
            this.chckImpressoraPortatil.UseVisualStyleBackColor = true;
            // 
            // chckImpressoraWireless
            // 
            this.chckImpressoraWireless.AutoSize = true;
            this.chckImpressoraWireless.Location = new System.Drawing.Point(200, 52);
            this.chckImpressoraWireless.Name = "chckImpressoraWireless";
            this.chckImpressoraWireless.Size = new System.Drawing.Size(100, 22);
            this.chckImpressoraWireless.TabIndex = 2;
            this.chckImpressoraWireless.Text = "Wireless";
            this.chckImpressoraWireless.UseVisualStyleBackColor = true;
            // 
            // lblIpImpressora
            // 
            this.lblIpImpressora.AutoSize = true;
            this.lblIpImpressora.Location = new System.Drawing.Point(10, 92);
            this.lblIpImpressora.Name = "lblIpImpressora";
            this.lblIpImpressora.Size = new System.Drawing.Size(70, 18);
            this.lblIpImpressora.TabIndex = 3;
            this.lblIpImpressora.Text = "Endereço:";
            // 
            // txtImpressoraWireless
            // 
            this.txtImpressoraWireless.Location = new System.Drawing.Point(96, 89);
            this.txtImpressoraWireless.Name = "txtImpressoraWireless";
            this.txtImpressoraWireless.Size = new System.Drawing.Size(104, 26);
            this.txtImpressoraWireless.TabIndex = 4;
            // 
            // lblPortaImpressora
            // 
            this.lblPortaImpressora.AutoSize = true;
            this.lblPortaImpressora.Location = new System.Drawing.Point(206, 92);
            this.lblPortaImpressora.Name = "lblPortaImpressora";
            this.lblPortaImpressora.Size = new System.Drawing.Size(50, 18);
            this.lblPortaImpressora.TabIndex = 5;
            this.lblPortaImpressora.Text = "Porta:";
            // 
            // txtPortaImpressora
            // 
            this.txtPortaImpressora.Location = new System.Drawing.Point(260, 89);
            this.txtPortaImpressora.Name = "txtPortaImpressora";
            this.txtPortaImpressora.Size = new System.Drawing.Size(42, 26);
            this.txtPortaImpressora.TabIndex = 6;
            // 
            // btnInstalar
            // 
            this.btnInstalar.Location = new System.Drawing.Point(660, 342);
            this.btnInstalar.Name = "btnInstalar";
            this.btnInstalar.Size = new System.Drawing.Size(120, 34);
            this.btnInstalar.TabIndex = 3;
            this.btnInstalar.Text = "Instalar";
            this.btnInstalar.UseVisualStyleBackColor = true;
            // 
            // FormInstalacaoColetor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 390);
            this.Controls.Add(this.btnInstalar);
            this.Controls.Add(this.gpImpressaoEtiquetas);
            this.Controls.Add(this.gpBoxModulos);
            this.Controls.Add(this.gpBoxGeral);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormInstalacaoColetor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instalação do Coletor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.gpBoxGeral.ResumeLayout(false);
            this.gpBoxGeral.PerformLayout();
            this.gpBoxModulos.ResumeLayout(false);
            this.gpBoxModulos.PerformLayout();
            this.pnlInventario.ResumeLayout(false);
            this.pnlInventario.PerformLayout();
            this.pnlNota.ResumeLayout(false);
            this.pnlNota.PerformLayout();
            this.pnlPreco.ResumeLayout(false);
            this.pnlPreco.PerformLayout();
            this.gpImpressaoEtiquetas.ResumeLayout(false);
            this.gpImpressaoEtiquetas.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public GroupBox GpBoxGeral
        {
            // The setter only repoints the field. A control already added to a container's
            // Controls collection stays on screen, so an assigned replacement is not shown unless
            // it is also added to a container.
            get { return gpBoxGeral; }
            set { gpBoxGeral = value; }
        }

        public TextBox TxtIpServidor
        {
            get { return txtIpServidor; }
            set { txtIpServidor = value; }
        }

        public TextBox TxtPortaServidor
        {
            get { return txtPortaServidor; }
            set { txtPortaServidor = value; }
        }

        public TextBox TxtPastaEnviar
        {
            get { return txtPastaEnviar; }
            set { txtPastaEnviar = value; }
        }

        public Button BtnProcuraPastaEnviar
        {
            get { return btnProcuraPastaEnviar; }
            set { btnProcuraPastaEnviar = value; }
        }

        public TextBox TxtSeparadorExportacao
        {
            get { return txtSeparadorExportacao; }
            set { txtSeparadorExportacao = value; }
        }

        public TextBox TxtSeparadorImportacao
        {
            get { return txtSeparadorImportacao; }
            set { txtSeparadorImportacao = value; }
        }

        public CheckBox ChckBuscaInformacoesServidor
        {
            get { return chckBuscaInformacoesServidor; }
            set { chckBuscaInformacoesServidor = value; }
        }

        public CheckBox ChckDataValidade
        {
            get { return chckDataValidade; }
            set { chckDataValidade = value; }
        }

        public CheckBox ChckValidaCodigo
        {
            get { return chckValidaCodigo; }
            set { chckValidaCodigo = value; }
        }

        public ComboBox ComboModuloPadrao
        {
            get { return comboModuloPadrao; }
            set { comboModuloPadrao = value; }
        }

        public TextBox TxtCaminhoInstalacao
        {
            get { return txtCaminhoInstalacao; }
            set { txtCaminhoInstalacao = value; }
        }

        public Button BtnEditarCaminho
        {
            get { return btnEditarCaminho; }
            set { btnEditarCaminho = value; }
        }

        public GroupBox GpBoxModulos
        {
            get { return gpBoxModulos; }
            set { gpBoxModulos = value; }
        }

        public CheckBox ChckTodos
        {
            get { return chckTodos; }
            set { chckTodos = value; }
        }

        public CheckBox ChckModInventario
        {
            get { return chckModInventario; }
            set { chckModInventario = value; }
        }

        /// <summary>
        /// The Soma and Substitui buttons for a module are mutually exclusive only because they
        /// share a panel. Moving one to another container through these setters would break that
        /// pairing.
        /// </summary>
        public RadioButton RadioSomaInventario
        {
            get { return radioSomaInventario; }
            set { radioSomaInventario = value; }
        }

        public RadioButton RadioSubstituiInventario
        {
            get { return radioSubstituiInventario; }
            set { radioSubstituiInventario = value; }
        }

        public CheckBox ChckModNotaFiscal
        {
            get { return chckModNotaFiscal; }
            set { chckModNotaFiscal = value; }
        }

        public RadioButton RadioSomaNota
        {
            get { return radioSomaNota; }
            set { radioSomaNota = value; }
        }

        public RadioButton RadioSubstituiNota
        {
            get { return radioSubstituiNota; }
            set { radioSubstituiNota = value; }
        }

        public CheckBox ChckModPrecos
        {
            get { return chckModPrecos; }
            set { chckModPrecos = value; }
        }

        public RadioButton RadioSomaPreco
        {
            get { return radioSomaPreco; }
            set { radioSomaPreco = value; }
        }

        public RadioButton RadioSubstituiPreco
        {
            get { return radioSubstituiPreco; }
            set { radioSubstituiPreco = value; }
        }

        public GroupBox GpImpressaoEtiquetas
        {
            get { return gpImpressaoEtiquetas; }
            set { gpImpressaoEtiquetas = value; }
        }

        public CheckBox ChckImpressoraServidor
        {
            get { return chckImpressoraServidor; }
            set { chckImpressoraServidor = value; }
        }

        public CheckBox ChckImpressoraPortatil
        {
            get { return chckImpressoraPortatil; }
            set { chckImpressoraPortatil = value; }
        }

        public CheckBox ChckImpressoraWireless
        {
            get { return chckImpressoraWireless; }
            set { chckImpressoraWireless = value; }
        }

        public Label LblIpImpressora
        {
            get { return lblIpImpressora; }
            set { lblIpImpressora = value; }
        }

        /// <summary>
        /// This box sits beside the "Endereço:" label and holds the printer address. The Wireless
        /// checkbox does not enable or disable it in this form.
        /// </summary>
        public TextBox TxtImpressoraWireless
        {
            get { return txtImpressoraWireless; }
            set { txtImpressoraWireless = value; }
        }

        public Label LblPortaImpressora
        {
            get { return lblPortaImpressora; }
            set { lblPortaImpressora = value; }
        }

        public TextBox TxtPortaImpressora
        {
            get { return txtPortaImpressora; }
            set { txtPortaImpressora = value; }
        }

        /// <summary>
        /// Instalar has no Click handler in the form itself, so pressing it does nothing unless a
        /// handler is attached through this property.
        /// </summary>
        public Button BtnInstalar
        {
            get { return btnInstalar; }
            set { btnInstalar = value; }
        }
    }
}
