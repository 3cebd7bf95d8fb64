/*
 * Builds a settings panel with two tabs. One tab holds the database connection (IP, port and
 * database name). The other holds the printer settings: a portable flag, a Bluetooth choice with a
 * device list and a search button, or a wireless IP and port. Voltar and Salvar buttons sit below
 * the tabs. No event handlers, loading or saving are attached here; every control is reachable
 * through a public get/set property, so other code fills and reads the fields.
 */
using System.Drawing;
using System.Windows.Forms;
using UtilsBaseCF12.Panels;
namespace CysaVoCol.Panels.ControlePrecos
{
    /// <summary>
    /// Classe que representa o painel de configuração do banco e da impressora
    /// </summary>
    public class PanelConfigPrecos : PainelPai
    {
        private TabControl tabs;
        private TabPage tabBanco;
        /// <summary>
        /// txtPortaBanco and txtIpBanco are created disabled, so on the Banco tab only txtBanco
        /// accepts typing until other code enables them.
        /// </summary>
        private TextBox txtPortaBanco;
        private Label label2;
        private TextBox txtIpBanco;
        private Label label1;
        private TabPage tabImpressora;
        private TextBox txtPortaImpressora;
        private Label label3;
        private TextBox txtIpImpressora;
        private Label label4;
        private ComboBox comboDispositivosBluetooth;
        /// <summary>
        /// Both radio buttons are added to tabImpressora, the same container, so checking one
        /// unchecks the other; neither starts checked.
        /// </summary>
        private RadioButton radioImpressoraWireless;
        private RadioButton radioImpressoraBluetooth;
        private TextBox txtBanco;
        private Label label5;
        private Button btnVoltar;
        private Button btnSalvar;
        private Button btnBuscarImpressoraBluetooth;
        private CheckBox checkImpressoraPortatil;

    #region PROPRIEDADES
        
        /// <summary>
        /// These setters only replace the field reference, so a control assigned here is not added
        /// to the panel's Controls and the old one stays on screen.
        /// </summary>
        public TabControl Tabs
        {
            get { return tabs; }
            set { tabs = value; }
        }

        public TabPage TabBanco
        {
            get { return tabBanco; }
            set { tabBanco = value; }
        }

        public TextBox TxtPortaBanco
        {
            get { return txtPortaBanco; }
            set { txtPortaBanco = value; }
        }

        public TextBox TxtIpBanco
        {
            get { return txtIpBanco; }
            set { txtIpBanco = value; }
        }

        public TabPage TabImpressora
        {
            get { return tabImpressora; }
            set { tabImpressora = value; }
        }

        public TextBox TxtPortaImpressora
        {
            get { return txtPortaImpressora; }
            set { txtPortaImpressora = value; }
        }

        public TextBox TxtIpImpressora
        {
            get { return txtIpImpressora; }
            set { txtIpImpressora = value; }
        }

        public ComboBox ComboDispositivosBluetooth
        {
            get { return comboDispositivosBluetooth; }
            set { comboDispositivosBluetooth = value; }
        }

        public RadioButton RadioImpressoraWireless
        {
            get { return radioImpressoraWireless; }
            set { radioImpressoraWireless = value; }
        }

        public RadioButton RadioImpressoraBluetooth
        {
            get { return radioImpressoraBluetooth; }
            set { radioImpressoraBluetooth = value; }
        }

        public TextBox TxtBanco
        {
            get { return txtBanco; }
            set { txtBanco = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Button BtnSalvar
        {
            get { return btnSalvar; }
            set { btnSalvar = value; }
        }

        public Button BtnBuscarImpressoraBluetooth
        {
            get { return btnBuscarImpressoraBluetooth; }
            set { btnBuscarImpressoraBluetooth = value; }
        }

        public CheckBox CheckImpressoraPortatil
        {
            get { return checkImpressoraPortatil; }
            set { checkImpressoraPortatil = value; }
        }
    #endregion

        public PanelConfigPrecos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Layout is suspended on the tab control, both pages and the panel before children are
        /// added, and resumed at the end, so adding each child does not trigger its own layout
        /// pass. The tabs span y 0 to 261 and the buttons start at y 267, leaving a 6-pixel gap.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabs = new TabControl();
            this.tabBanco = new TabPage();
            this.txtBanco = new TextBox();
            this.label5 = new Label();
            this.txtPortaBanco = new TextBox();
            this.label2 = new Label();
            this.txtIpBanco = new TextBox();
            this.label1 = new Label();
            this.tabImpressora = new TabPage();
            this.btnBuscarImpressoraBluetooth = new Button();
            this.txtPortaImpressora = new TextBox();
            this.label3 = new Label();
            this.txtIpImpressora = new TextBox();
            this.label4 = new Label();
            this.comboDispositivosBluetooth = new ComboBox();
            this.radioImpressoraWireless = new RadioButton();
            this.radioImpressoraBluetooth = new RadioButton();
            this.checkImpressoraPortatil = new CheckBox();
            this.btnVoltar = new Button();
            this.btnSalvar = new Button();
            this.tabs.SuspendLayout();
            this.tabBanco.SuspendLayout();
            this.tabImpressora.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabBanco);
            this.tabs.Controls.Add(this.tabImpressora);
            this.tabs.Location = new Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new Size(233, 261);
            this.tabs.TabIndex = 0;
            // 
            // tabBanco
            // 
            this.tabBanco.Controls.Add(this.txtBanco);
            this.tabBanco.Controls.Add(this.label5);
            this.tabBanco.Controls.Add(this.txtPortaBanco);
            this.tabBanco.Controls.Add(this.label2);
            this.tabBanco.Controls.Add(this.txtIpBanco);
            this.tabBanco.Controls.Add(this.label1);
            this.tabBanco.Location = new Point(4, 25);
            this.tabBanco.Name = "tabBanco";
            this.tabBanco.Size = new Size(225, 232);
            this.tabBanco.Text = "Banco";
            // 
            // txtBanco
            // 
            this.txtBanco.Location = new Point(57, 97);
            this.txtBanco.Name = "txtBanco";
            this.txtBanco.Size = new Size(165, 23);
            this.txtBanco.TabIndex = 36;
            // 
            // label5
            // 
            this.label5.Location = new Point(3, 100);
            this.label5.Name = "label5";
            this.label5.Size = new Size(48, 20);
            this.label5.Text = "Banco:";
            // 
            // txtPortaBanco
            // 
            this.txtPortaBanco.Enabled = false;
            this.txtPortaBanco.Location = new Point(57, 66);
            this.txtPortaBanco.Name = "txtPortaBanco";
            this.txtPortaBanco.Size = new Size(78, 23);
            this.txtPortaBanco.TabIndex = 24;
            // 
            // label2
            // 
            this.label2.Location = new Point(3, 70);
            this.label2.Name = "label2";
            this.label2.Size = new Size(48, 20);
            this.label2.Text = "Porta:";
            // 
            // txtIpBanco
            // 
            this.txtIpBanco.Enabled = false;
            this.txtIpBanco.Location = new Point(57, 35);
            this.txtIpBanco.Name = "txtIpBanco";
            this.txtIpBanco.Size = new Size(165, 23);
            this.txtIpBanco.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 20);
            this.label1.Text = "IP:";
            // 
            // tabImpressora
            // 
            this.tabImpressora.Controls.Add(this.btnBuscarImpressoraBluetooth);
            this.tabImpressora.Controls.Add(this.txtPortaImpressora);
            this.tabImpressora.Controls.Add(this.label3);
            this.tabImpressora.Controls.Add(this.txtIpImpressora);
            this.tabImpressora.Controls.Add(this.label4);
            this.tabImpressora.Controls.Add(this.comboDispositivosBluetooth);
            this.tabImpressora.Controls.Add(this.radioImpressoraWireless);
            this.tabImpressora.Controls.Add(this.radioImpressoraBluetooth);
            this.tabImpressora.Controls.Add(this.checkImpressoraPortatil);
            this.tabImpressora.Location = new Point(4, 25);
            this.tabImpressora.Name = "tabImpressora";
            this.tabImpressora.Size = new Size(225, 232);
            this.tabImpressora.Text = "Impressora";
            // 
            // btnBuscarImpressoraBluetooth
            // 
            this.btnBuscarImpressoraBluetooth.Location = new Point(113, 29);
            this.btnBuscarImpressoraBluetooth.Name = "btnBuscarImpressoraBluetooth";
            this.btnBuscarImpressoraBluetooth.Size = new Size(72, 20);
            this.btnBuscarImpressoraBluetooth.TabIndex = 42;
            this.btnBuscarImpressoraBluetooth.Text = "buscar";
            // 
            // txtPortaImpressora
            // 
            this.txtPortaImpressora.Location = new Point(85, 148);
            this.txtPortaImpressora.Name = "txtPortaImpressora";
            this.txtPortaImpressora.Size = new Size(100, 23);
            this.txtPortaImpressora.TabIndex = 38;
            // 
            // label3
            // 
            this.label3.Location = new Point(18, 152);
            this.label3.Name = "label3";
            this.label3.Size = new Size(48, 20);
            this.label3.Text = "Porta:";
            // 
            // txtIpImpressora
            // 
            this.txtIpImpressora.Location = new Point(85, 117);
            this.txtIpImpressora.Name = "txtIpImpressora";
            this.txtIpImpressora.Size = new Size(100, 23);
            this.txtIpImpressora.TabIndex = 37;
            // 
            // label4
            // 
            this.label4.Location = new Point(18, 121);
            this.label4.Name = "label4";
            this.label4.Size = new Size(48, 20);
            this.label4.Text = "IP:";
            // 
            // comboDispositivosBluetooth
            // 
            this.comboDispositivosBluetooth.Location = new Point(18, 55);
            this.comboDispositivosBluetooth.Name = "comboDispositivosBluetooth";
            this.comboDispositivosBluetooth.Size = new Size(204, 23);
            this.comboDispositivosBluetooth.TabIndex = 36;
            // 
            // radioImpressoraWireless
            // 
            this.radioImpressoraWireless.Location = new Point(18, 88);
            this.radioImpressoraWireless.Name = "radioImpressoraWireless";
            this.radioImpressoraWireless.Size = new Size(100, 20);
            this.radioImpressoraWireless.TabIndex = 35;
            this.radioImpressoraWireless.Text = "Sem fio";
            // 
            // radioImpressoraBluetooth
            // 
            this.radioImpressoraBluetooth.Location = new Point(18, 29);
            this.radioImpressoraBluetooth.Name = "radioImpressoraBluetooth";
            this.radioImpressoraBluetooth.Size = new Size(100, 20);
            this.radioImpressoraBluetooth.TabIndex = 34;
            this.radioImpressoraBluetooth.Text = "Bluetooth";
            // 
            // checkImpressoraPortatil
            // 
            this.checkImpressoraPortatil.Location = new Point(6, 3);
            this.checkImpressoraPortatil.Name = "checkImpressoraPortatil";
            this.checkImpressoraPortatil.Size = new Size(162, 20);
            this.checkImpressoraPortatil.TabIndex = 33;
            this.checkImpressoraPortatil.Text = "Impressora portátil";
            // 
            // btnVoltar
            // 
            this.btnVoltar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltar.Location = new Point(0, 267);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new Size(111, 28);
            this.btnVoltar.TabIndex = 1;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnSalvar
            // 
            this.btnSalvar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnSalvar.Location = new Point(122, 267);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(111, 28);
            this.btnSalvar.TabIndex = 2;
            this.btnSalvar.Text = "Salvar";
            // 
            // PanelConfigPrecos
            // 
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.tabs);
            this.Name = "PanelConfigPrecos";
            this.tabs.ResumeLayout(false);
            this.tabBanco.ResumeLayout(false);
            this.tabImpressora.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
