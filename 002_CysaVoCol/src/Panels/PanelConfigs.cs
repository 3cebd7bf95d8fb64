/*
 * Provides a settings screen whose controls are all created and placed in InitializeComponent and
 * exposed to other code through public properties. The constructor builds the controls first and
 * only then hands the panel to a new MediatorConfigs, so the mediator receives a panel whose
 * controls already exist. SetaValores forwards its call to that mediator. The options are split
 * across an outer tab control with Módulos, Configurações and Coleta pages, with a second tab
 * control nested inside Coleta. The server IP and port boxes and the three buttons sit directly on
 * the panel, outside the tabs.
 */
namespace CysaVoCol.Panels
{
    using System.Drawing;
    using System.Windows.Forms;
    using CysaVoCol.Panels.MediatorsPanels;
    using UtilsBaseCF12.Classes;
    using UtilsBaseCF12.Panels;
	
    public class PanelConfigs : PainelPai
    {
        /// <summary>
        /// The module check boxes all sit on the Módulos tab page, with the Confere Notas box
        /// placed last at the bottom of that page.
        /// </summary>
        private CheckBox chckModuloInventario;

        private CheckBox chckModuloPrecos;

        private Label label1;

        private TextBox txtIpServidor;

        private Button btnVoltar;

        private Button btnSalvar;

        private TextBox txtPortaServidor;

        private Label label2;
        /// <summary>
        /// Caption shown above the nested tab control on the Coleta page that holds the three
        /// Somar/Substituir pairs.
        /// </summary>
        private Label lblProdutoInserido;
        /// <summary>
        /// WinForms makes radio buttons mutually exclusive only within their parent container, so
        /// the notes pair on tabPage4 forms one choice that is independent of the price pair on
        /// tabPage5 and the inventory pair on tabPage6.
        /// </summary>
        private RadioButton radioSomaNotas;
        private RadioButton radioSubstituiNotas;
        private CheckBox chckBuscaRede;
        private CheckBox chckDataValidade;
        private CheckBox chckModuloNotas;
        private CheckBox chckValidaEan13;
        private CheckBox chckModuloConfereNotas;

        private Button btnEditarAtalhos;

        /// <summary>
        /// Outer tabs are tabPage1 Módulos, tabPage2 Configurações and tabPage3 Coleta; tabControl2
        /// is nested inside tabPage3 with Notas, Etiqueta and Inventário pages.
        /// </summary>
        private TabControl tbcConfigs;

        private TabPage tabPage1;

        private TabPage tabPage2;

        private TabPage tabPage3;

        private TabControl tabControl2;

        private TabPage tabPage4;

        private TabPage tabPage5;
        private RadioButton radioSomaPrecos;
        private RadioButton radioSubstituiPrecos;
        private TabPage tabPage6;
        private RadioButton radioSomaInventario;
        private RadioButton radioSubstituiInventario;
        /// <summary>
        /// InitializeComponent gives this combo box a single item, "Nenhum", and sets no selected
        /// item.
        /// </summary>
        private ComboBox cmbModuloPadrao;
        private Label label3;
        /// <summary>
        /// Each setter here and below only swaps the field reference; the control already added to
        /// a Controls collection in InitializeComponent stays the one displayed on the panel.
        /// </summary>
        public CheckBox ChckModuloInventario
        {
            get
            {
                return this.chckModuloInventario;
            }

            set
            {
                this.chckModuloInventario = value;
            }
        }

        public CheckBox ChckModuloPrecos
        {
            get
            {
                return this.chckModuloPrecos;
            }

            set
            {
                this.chckModuloPrecos = value;
            }
        }

        public TextBox TxtIpServidor
        {
            get
            {
                return this.txtIpServidor;
            }

            set
            {
                this.txtIpServidor = value;
            }
        }

        public Button BtnVoltar
        {
            get
            {
                return this.btnVoltar;
            }

            set
            {
                this.btnVoltar = value;
            }
        }

        public Button BtnSalvar
        {
            get
            {
                return this.btnSalvar;
            }

            set
            {
                this.btnSalvar = value;
            }
        }

        public TextBox TxtPortaServidor
        {
            get
            {
                return this.txtPortaServidor;
            }

            set
            {
                this.txtPortaServidor = value;
            }
        }
        public RadioButton RadioSomaNotas
        {
            get
            {
                return this.radioSomaNotas;
            }

            set
            {
                this.radioSomaNotas = value;
            }
        }
        public CheckBox ChckDataValidade { get => chckDataValidade; set => chckDataValidade = value; }
        public CheckBox ChckBuscaRede { get => chckBuscaRede; set => chckBuscaRede = value; }
        public RadioButton RadioSubstituiNotas { get => radioSubstituiNotas; set => radioSubstituiNotas = value; }
        public RadioButton RadioSomaPrecos { get => radioSomaPrecos; set => radioSomaPrecos = value; }
        public RadioButton RadioSubstituiPrecos { get => radioSubstituiPrecos; set => radioSubstituiPrecos = value; }
        public RadioButton RadioSomaInventario { get => radioSomaInventario; set => radioSomaInventario = value; }
        public ComboBox CmbModuloPadrao { get => cmbModuloPadrao; set => cmbModuloPadrao = value; }
        public RadioButton RadioSubstituiInventario { get => radioSubstituiInventario; set => radioSubstituiInventario = value; }
        public Button BtnEditarAtalhos { get => btnEditarAtalhos; set => btnEditarAtalhos = value; }
        public CheckBox ChckModuloConfereNotas { get => chckModuloConfereNotas; set => chckModuloConfereNotas = value; }
        public CheckBox ChckValidaEan13 { get => chckValidaEan13; set => chckValidaEan13 = value; }
        public CheckBox ChckModuloNotas { get => chckModuloNotas; set => chckModuloNotas = value; }

        public PanelConfigs()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // Must run after InitializeComponent, so the panel passed to the mediator already
            // holds every control the properties return.
            this.Mediator = new MediatorConfigs(this);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chckModuloNotas = new System.Windows.Forms.CheckBox();
            this.chckModuloInventario = new System.Windows.Forms.CheckBox();
            this.chckModuloPrecos = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtIpServidor = new System.Windows.Forms.TextBox();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.btnSalvar = new System.Windows.Forms.Button();
            this.txtPortaServidor = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblProdutoInserido = new System.Windows.Forms.Label();
            this.radioSomaNotas = new System.Windows.Forms.RadioButton();
            this.radioSubstituiNotas = new System.Windows.Forms.RadioButton();
            this.chckBuscaRede = new System.Windows.Forms.CheckBox();
            this.chckDataValidade = new System.Windows.Forms.CheckBox();
            this.chckValidaEan13 = new System.Windows.Forms.CheckBox();
            this.chckModuloConfereNotas = new System.Windows.Forms.CheckBox();
            this.btnEditarAtalhos = new System.Windows.Forms.Button();
            this.tbcConfigs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cmbModuloPadrao = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.radioSomaPrecos = new System.Windows.Forms.RadioButton();
            this.radioSubstituiPrecos = new System.Windows.Forms.RadioButton();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.radioSomaInventario = new System.Windows.Forms.RadioButton();
            this.radioSubstituiInventario = new System.Windows.Forms.RadioButton();
            this.tbcConfigs.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.SuspendLayout();
            // 
            // chckModuloNotas
            // 
            this.chckModuloNotas.ForeColor = System.Drawing.Color.Navy;
            this.chckModuloNotas.Location = new System.Drawing.Point(1, 21);
            this.chckModuloNotas.Name = "chckModuloNotas";
            this.chckModuloNotas.Size = new System.Drawing.Size(194, 20);
            this.chckModuloNotas.TabIndex = 0;
            this.chckModuloNotas.Text = "Módulo de Notas";
            // 
            // chckModuloInventario
            // 
            this.chckModuloInventario.ForeColor = System.Drawing.Color.Navy;
            this.chckModuloInventario.Location = new System.Drawing.Point(1, 45);
            this.chckModuloInventario.Name = "chckModuloInventario";
            this.chckModuloInventario.Size = new System.Drawing.Size(194, 20);
            this.chckModuloInventario.TabIndex = 1;
            this.chckModuloInventario.Text = "Módulo Inventário";
            // 
            // chckModuloPrecos
            // 
            this.chckModuloPrecos.ForeColor = System.Drawing.Color.Navy;
            this.chckModuloPrecos.Location = new System.Drawing.Point(1, 68);
            this.chckModuloPrecos.Name = "chckModuloPrecos";
            this.chckModuloPrecos.Size = new System.Drawing.Size(194, 20);
            this.chckModuloPrecos.TabIndex = 2;
            this.chckModuloPrecos.Text = "Módulo Preços";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(13, 149);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 21);
            this.label1.Text = "IP Serv.:";
            // 
            // txtIpServidor
            // 
            this.txtIpServidor.Location = new System.Drawing.Point(91, 149);
            this.txtIpServidor.Name = "txtIpServidor";
            this.txtIpServidor.Size = new System.Drawing.Size(126, 23);
            this.txtIpServidor.TabIndex = 5;
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.ForeColor = System.Drawing.Color.White;
            this.btnVoltar.Location = new System.Drawing.Point(3, 237);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(101, 28);
            this.btnVoltar.TabIndex = 6;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnSalvar
            // 
            this.btnSalvar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnSalvar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSalvar.ForeColor = System.Drawing.Color.White;
            this.btnSalvar.Location = new System.Drawing.Point(116, 237);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(101, 28);
            this.btnSalvar.TabIndex = 1;
            this.btnSalvar.Text = "Salvar";
            // 
            // txtPortaServidor
            // 
            this.txtPortaServidor.Location = new System.Drawing.Point(91, 175);
            this.txtPortaServidor.Name = "txtPortaServidor";
            this.txtPortaServidor.Size = new System.Drawing.Size(71, 23);
            this.txtPortaServidor.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(13, 175);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 21);
            this.label2.Text = "Porta:";
            // 
            // lblProdutoInserido
            // 
            this.lblProdutoInserido.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblProdutoInserido.ForeColor = System.Drawing.Color.Navy;
            this.lblProdutoInserido.Location = new System.Drawing.Point(8, 6);
            this.lblProdutoInserido.Name = "lblProdutoInserido";
            this.lblProdutoInserido.Size = new System.Drawing.Size(182, 20);
            this.lblProdutoInserido.Text = "Produto já inserido:";
            // 
            // radioSomaNotas
            // 
            this.radioSomaNotas.ForeColor = System.Drawing.Color.Navy;
            this.radioSomaNotas.Location = new System.Drawing.Point(3, 3);
            this.radioSomaNotas.Name = "radioSomaNotas";
            this.radioSomaNotas.Size = new System.Drawing.Size(75, 20);
            this.radioSomaNotas.TabIndex = 3;
            this.radioSomaNotas.Text = "Somar";
            // 
            // radioSubstituiNotas
            // 
            this.radioSubstituiNotas.ForeColor = System.Drawing.Color.Navy;
            this.radioSubstituiNotas.Location = new System.Drawing.Point(3, 27);
            this.radioSubstituiNotas.Name = "radioSubstituiNotas";
            this.radioSubstituiNotas.Size = new System.Drawing.Size(100, 20);
            this.radioSubstituiNotas.TabIndex = 4;
            this.radioSubstituiNotas.Text = "Substituir";
            // 
            // chckBuscaRede
            // 
            this.chckBuscaRede.ForeColor = System.Drawing.Color.Navy;
            this.chckBuscaRede.Location = new System.Drawing.Point(1, 8);
            this.chckBuscaRede.Name = "chckBuscaRede";
            this.chckBuscaRede.Size = new System.Drawing.Size(201, 20);
            this.chckBuscaRede.TabIndex = 12;
            this.chckBuscaRede.Text = "Buscar Info. Serv.";
            // 
            // chckDataValidade
            // 
            this.chckDataValidade.ForeColor = System.Drawing.Color.Navy;
            this.chckDataValidade.Location = new System.Drawing.Point(1, 30);
            this.chckDataValidade.Name = "chckDataValidade";
            this.chckDataValidade.Size = new System.Drawing.Size(206, 20);
            this.chckDataValidade.TabIndex = 20;
            this.chckDataValidade.Text = "Exibir data de validade";
            // 
            // chckValidaEan13
            // 
            this.chckValidaEan13.ForeColor = System.Drawing.Color.Navy;
            this.chckValidaEan13.Location = new System.Drawing.Point(1, 52);
            this.chckValidaEan13.Name = "chckValidaEan13";
            this.chckValidaEan13.Size = new System.Drawing.Size(202, 20);
            this.chckValidaEan13.TabIndex = 25;
            this.chckValidaEan13.Text = "Validar Código EAN13";
            // 
            // chckModuloConfereNotas
            // 
            this.chckModuloConfereNotas.Location = new System.Drawing.Point(0, 94);
            this.chckModuloConfereNotas.Name = "chckModuloConfereNotas";
            this.chckModuloConfereNotas.Size = new System.Drawing.Size(166, 20);
            this.chckModuloConfereNotas.TabIndex = 30;
            this.chckModuloConfereNotas.Text = "Módulo Confere Notas";
            // 
            // btnEditarAtalhos
            // 
            this.btnEditarAtalhos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnEditarAtalhos.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnEditarAtalhos.ForeColor = System.Drawing.Color.White;
            this.btnEditarAtalhos.Location = new System.Drawing.Point(3, 200);
            this.btnEditarAtalhos.Name = "btnEditarAtalhos";
            this.btnEditarAtalhos.Size = new System.Drawing.Size(214, 31);
            this.btnEditarAtalhos.TabIndex = 0;
            this.btnEditarAtalhos.Text = "Configurar Atalhos";
            // 
            // tbcConfigs
            // 
            this.tbcConfigs.Controls.Add(this.tabPage1);
            this.tbcConfigs.Controls.Add(this.tabPage2);
            this.tbcConfigs.Controls.Add(this.tabPage3);
            this.tbcConfigs.Location = new System.Drawing.Point(6, 3);
            this.tbcConfigs.Name = "tbcConfigs";
            this.tbcConfigs.SelectedIndex = 0;
            this.tbcConfigs.Size = new System.Drawing.Size(211, 143);
            this.tbcConfigs.TabIndex = 40;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.chckModuloNotas);
            this.tabPage1.Controls.Add(this.chckModuloInventario);
            this.tabPage1.Controls.Add(this.chckModuloPrecos);
            this.tabPage1.Controls.Add(this.chckModuloConfereNotas);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(203, 121);
            this.tabPage1.Text = "Módulos";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.cmbModuloPadrao);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.chckBuscaRede);
            this.tabPage2.Controls.Add(this.chckDataValidade);
            this.tabPage2.Controls.Add(this.chckValidaEan13);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(203, 114);
            this.tabPage2.Text = "Configurações";
            // 
            // cmbModuloPadrao
            // 
            this.cmbModuloPadrao.Items.Add("Nenhum");
            this.cmbModuloPadrao.Location = new System.Drawing.Point(0, 91);
            this.cmbModuloPadrao.Name = "cmbModuloPadrao";
            this.cmbModuloPadrao.Size = new System.Drawing.Size(198, 23);
            this.cmbModuloPadrao.TabIndex = 27;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(0, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(195, 20);
            this.label3.Text = "Módulo Padrão:";
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.tabControl2);
            this.tabPage3.Controls.Add(this.lblProdutoInserido);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(203, 121);
            this.tabPage3.Text = "Coleta";
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Controls.Add(this.tabPage6);
            this.tabControl2.Location = new System.Drawing.Point(8, 26);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(184, 82);
            this.tabControl2.TabIndex = 42;
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.White;
            this.tabPage4.Controls.Add(this.radioSomaNotas);
            this.tabPage4.Controls.Add(this.radioSubstituiNotas);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(176, 53);
            this.tabPage4.Text = "Notas";
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.White;
            this.tabPage5.Controls.Add(this.radioSomaPrecos);
            this.tabPage5.Controls.Add(this.radioSubstituiPrecos);
            this.tabPage5.Location = new System.Drawing.Point(4, 25);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(176, 53);
            this.tabPage5.Text = "Etiqueta";
            // 
            // radioSomaPrecos
            // 
            this.radioSomaPrecos.ForeColor = System.Drawing.Color.Navy;
            this.radioSomaPrecos.Location = new System.Drawing.Point(3, 3);
            this.radioSomaPrecos.Name = "radioSomaPrecos";
            this.radioSomaPrecos.Size = new System.Drawing.Size(75, 20);
            this.radioSomaPrecos.TabIndex = 5;
            this.radioSomaPrecos.Text = "Somar";
            // 
            // radioSubstituiPrecos
            // 
            this.radioSubstituiPrecos.ForeColor = System.Drawing.Color.Navy;
            this.radioSubstituiPrecos.Location = new System.Drawing.Point(3, 27);
            this.radioSubstituiPrecos.Name = "radioSubstituiPrecos";
            this.radioSubstituiPrecos.Size = new System.Drawing.Size(100, 20);
            this.radioSubstituiPrecos.TabIndex = 6;
            this.radioSubstituiPrecos.Text = "Substituir";
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.Color.White;
            this.tabPage6.Controls.Add(this.radioSomaInventario);
            this.tabPage6.Controls.Add(this.radioSubstituiInventario);
            this.tabPage6.Location = new System.Drawing.Point(4, 25);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(176, 53);
            this.tabPage6.Text = "Inventário";
            // 
            // radioSomaInventario
            // 
            this.radioSomaInventario.ForeColor = System.Drawing.Color.Navy;
            this.radioSomaInventario.Location = new System.Drawing.Point(3, 3);
            this.radioSomaInventario.Name = "radioSomaInventario";
            this.radioSomaInventario.Size = new System.Drawing.Size(75, 20);
            this.radioSomaInventario.TabIndex = 5;
            this.radioSomaInventario.Text = "Somar";
            // 
            // radioSubstituiInventario
            // 
            this.radioSubstituiInventario.ForeColor = System.Drawing.Color.Navy;
            this.radioSubstituiInventario.Location = new System.Drawing.Point(3, 27);
            this.radioSubstituiInventario.Name = "radioSubstituiInventario";
            this.radioSubstituiInventario.Size = new System.Drawing.Size(100, 20);
            this.radioSubstituiInventario.TabIndex = 6;
            this.radioSubstituiInventario.Text = "Substituir";
            // 
            // PanelConfigs
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(221, 267);
            this.Controls.Add(this.tbcConfigs);
            this.Controls.Add(this.btnEditarAtalhos);
            this.Controls.Add(this.txtPortaServidor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtIpServidor);
            this.Controls.Add(this.label1);
            this.Name = "PanelConfigs";
            this.tbcConfigs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The cast relies on Mediator holding the MediatorConfigs assigned in the constructor, and
        /// the call is simply handed on to that mediator's own SetaValores.
        /// </summary>
        public void SetaValores()
        {
            ((MediatorConfigs)this.Mediator).SetaValores();
        }
    }
}
