/*
 * Drives the settings panel: it takes the panel's controls, copies values from Configs into them
 * and writes them back when the user saves. SetaValores fills the controls and rebuilds the
 * default-module list from the checked module boxes. Salvar validates the port, stores the fields
 * in Configs, persists them, reconnects and returns to the main menu. Keys configured in
 * ConfigKeys and the three buttons route to Voltar, Salvar and Avancar; Avancar opens the
 * key-binding panel and makes buttons be relabeled whenever bindings change.
 */
using System;
using System.Windows.Forms;

using UtilsBaseCF12.Classes;
using CysaVoCol.Classes;
using UtilsBaseCF12;

namespace CysaVoCol.Panels.MediatorsPanels {
    public class MediatorConfigs : Mediator {

        CheckBox chckModuloInventario;
        CheckBox chckModuloPrecos;
        CheckBox chckModuloNotas;
        CheckBox chckModuloConfereNotas;
        CheckBox chckDataValidade;
        CheckBox chckValidaEan13;

        TextBox txtIpServidor;
        TextBox txtPortaServidor;

        Button btnVoltar;
        Button btnSalvar;
        Button btnEditarAtalhos;

        RadioButton radioSomaNotas;
        RadioButton radioSubstituiNotas;
        RadioButton radioSomaPrecos;
        RadioButton radioSubstituiPrecos;
        RadioButton radioSomaInventario;
        RadioButton radioSubstituiInventario;

        CheckBox chckBuscaRede;

        ComboBox cmbModuloPadrao;


        public MediatorConfigs(PanelConfigs panel) :base(panel) {

            InitComponents();

            // InitComponents must run first, because btnEditarAtalhos is null until it is copied
            // from the panel.
            btnEditarAtalhos.Focus();
        }

        /// <summary>
        /// The fields alias the panel's own controls, so setting a field's Checked or Text changes
        /// what the panel shows.
        /// </summary>
        private void InitComponents() {
            this.chckModuloInventario = ((PanelConfigs)base.obj).ChckModuloInventario;
            this.chckModuloPrecos = ((PanelConfigs)base.obj).ChckModuloPrecos;
            this.chckModuloNotas = ((PanelConfigs)base.obj).ChckModuloNotas;
            this.chckModuloConfereNotas = ((PanelConfigs)base.obj).ChckModuloConfereNotas;

            this.chckDataValidade = ((PanelConfigs)base.obj).ChckDataValidade;
            this.chckValidaEan13 = ((PanelConfigs)base.obj).ChckValidaEan13;

            this.txtIpServidor = ((PanelConfigs)base.obj).TxtIpServidor;
            this.txtPortaServidor = ((PanelConfigs)base.obj).TxtPortaServidor;

            this.btnSalvar = ((PanelConfigs)base.obj).BtnSalvar;
            this.btnVoltar = ((PanelConfigs)base.obj).BtnVoltar;

            this.radioSomaNotas = ((PanelConfigs)base.obj).RadioSomaNotas;
            this.radioSubstituiNotas = ((PanelConfigs)base.obj).RadioSubstituiNotas;

            this.chckBuscaRede = ((PanelConfigs)base.obj).ChckBuscaRede;

            this.btnEditarAtalhos = ((PanelConfigs)base.obj).BtnEditarAtalhos;

            this.radioSomaInventario = ((PanelConfigs)base.obj).RadioSomaInventario;
            this.radioSubstituiInventario = ((PanelConfigs)base.obj).RadioSubstituiInventario;
            this.radioSomaPrecos = ((PanelConfigs)base.obj).RadioSomaPrecos;
            this.radioSubstituiPrecos = ((PanelConfigs)base.obj).RadioSubstituiPrecos;

            this.cmbModuloPadrao = ((PanelConfigs)base.obj).CmbModuloPadrao;
            
            #region KeyDown
            this.btnVoltar.KeyDown += new KeyEventHandler(OnKeyDown);
            this.btnSalvar.KeyDown += new KeyEventHandler(OnKeyDown);

            this.chckModuloNotas.KeyDown += new KeyEventHandler(OnKeyDown);
            this.chckModuloPrecos.KeyDown += new KeyEventHandler(OnKeyDown);
            this.chckModuloInventario.KeyDown += new KeyEventHandler(OnKeyDown);

            this.txtPortaServidor.KeyDown += new KeyEventHandler(OnKeyDown);
            this.txtIpServidor.KeyDown += new KeyEventHandler(OnKeyDown);

            this.radioSomaNotas.KeyDown += new KeyEventHandler(OnKeyDown);
            this.radioSubstituiNotas.KeyDown += new KeyEventHandler(OnKeyDown);

            this.chckBuscaRede.KeyDown += new KeyEventHandler(OnKeyDown);

            this.chckDataValidade.KeyDown += new KeyEventHandler(OnKeyDown);
            this.chckValidaEan13.KeyDown += new KeyEventHandler(OnKeyDown);

            this.btnEditarAtalhos.KeyDown += new KeyEventHandler(OnKeyDown);

            this.radioSomaInventario.KeyDown += new KeyEventHandler(OnKeyDown);
            this.radioSubstituiInventario.KeyDown += new KeyEventHandler(OnKeyDown);
            this.radioSomaPrecos.KeyDown += new KeyEventHandler(OnKeyDown);
            this.radioSubstituiPrecos.KeyDown += new KeyEventHandler(OnKeyDown);
            #endregion

            #region KeyPress
            this.btnVoltar.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.btnSalvar.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.chckModuloNotas.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.chckModuloPrecos.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.chckModuloInventario.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.txtPortaServidor.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.txtIpServidor.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.radioSomaNotas.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.radioSubstituiNotas.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.chckBuscaRede.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.chckDataValidade.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.chckValidaEan13.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.btnEditarAtalhos.KeyPress += new KeyPressEventHandler(OnKeyPress);

            this.radioSomaInventario.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.radioSubstituiInventario.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.radioSomaPrecos.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.radioSubstituiPrecos.KeyPress += new KeyPressEventHandler(OnKeyPress);
            #endregion

            #region Click
            this.btnVoltar.Click += new EventHandler(OnClickButton);
            this.btnSalvar.Click += new EventHandler(OnClickButton);
            this.btnEditarAtalhos.Click += new EventHandler(OnClickButton);
            #endregion
        }

        /// <summary>
        /// Handles bindings other than Enter: back runs Voltar, forward runs Salvar and the action
        /// key opens the key editor through Avancar. Keys.None means unbound, and Enter is left to
        /// OnKeyPress. Because the branches are tested in this order, a key bound to both back and
        /// forward only triggers Voltar.
        /// </summary>
        public void OnKeyDown(Object obj, KeyEventArgs key) {
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
                Voltar();
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
                Salvar();
            else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao)
                Avancar();
        }

        /// <summary>
        /// Handles bindings set to Enter by comparing the typed character with the Keys value:
        /// Keys.Enter is 13, the same code as the carriage return KeyChar. Action is tested before
        /// forward, so if both are Enter the key editor opens instead of saving.
        /// </summary>
        public void OnKeyPress(Object obj, KeyPressEventArgs key) {

            if (ConfigKeys.acao != Keys.None && ConfigKeys.acao == Keys.Enter && key.KeyChar == (UInt16)ConfigKeys.acao)
                Avancar();
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar == Keys.Enter && key.KeyChar == (UInt16)ConfigKeys.avancar)
               Salvar();
        }

        /// <summary>
        /// Routes by the sender's exact runtime type and its Name, so a Button subclass or a
        /// renamed control matches no case.
        /// </summary>
        public void OnClickButton(Object obj, EventArgs e) {
            if (obj.GetType() == typeof(Button)) {
                Button button = (Button)obj;
                switch (button.Name) {
                    case "btnVoltar":
                        Voltar();
                        break;
                    case "btnSalvar":
                        Salvar();
                        break;
                    case "btnEditarAtalhos": 
                        Avancar();
                        break;
                }
            }
            else if (obj.GetType() == typeof(CheckBox)) {
                // A sender named after one of the four module boxes rebuilds the default-module
                // list to match the current checks.
                CheckBox button = (CheckBox)obj;
                switch (button.Name) {
                    case "chckModuloNotas":
                        this.AdicionaElementosCombo();
                        break;
                    case "chckModuloPrecos":
                        this.AdicionaElementosCombo();
                        break;
                    case "chckModuloInventario":
                        this.AdicionaElementosCombo();
                        break;
                    case "chckModuloConfereNotas":
                        this.AdicionaElementosCombo();
                        break;
                }
            }

        }

        /// <summary>
        /// Edits that were not saved stay only in the controls; Configs is unchanged.
        /// </summary>
        public override void Voltar() {

            TrocaPanel((Panel)obj, Constantes.PanelMenu, Constantes.PanelMenu.TxtOpcao);
        }

        /// <summary>
        /// An empty or non-numeric port is refused with a message before anything is assigned.
        /// Quantity modes store 1 for sum and 2 for replace. After saving, settings are
        /// reloaded and the service client is rebuilt, so a new address is used immediately.
        /// </summary>
        public override void Salvar() {

            // Int32.Parse accepts any whole number in Int32 range with an optional sign and
            // surrounding spaces, so "-1" or "70000" pass, while letters or an empty box raise
            // FormatException.
            int porta;
            try {
                porta = Int32.Parse(this.txtPortaServidor.Text);
            }
            catch (FormatException) {
                MessageBox.Show("Porta inválida.");
                this.txtPortaServidor.Focus();
                return;
            }
            catch (OverflowException) {
                MessageBox.Show("Porta inválida.");
                this.txtPortaServidor.Focus();
                return;
            }

            // The IP text is stored exactly as typed, empty included, and SetConnectionInfo later
            // substitutes it into the service Url.
            Configs.ipServidor = this.txtIpServidor.Text;
            Configs.porta = porta;

            // Only the sum radio is tested, so if neither radio of a pair is checked, replace (2)
            // is stored.
            if (this.radioSomaNotas.Checked)
                Configs.somasubstituiNota = 1;
            else
                Configs.somasubstituiNota = 2;

            if (this.radioSomaInventario.Checked)
                Configs.somasubstituiInventario = 1;
            else
                Configs.somasubstituiInventario = 2;

            if (this.radioSomaPrecos.Checked)
                Configs.somasubstituiPreco = 1;
            else
                Configs.somasubstituiPreco = 2;

            // These flags decide which panels Constantes.SetButton relabels.
            Configs.modulo_notas = this.chckModuloNotas.Checked;
            Configs.modulo_precos = this.chckModuloPrecos.Checked;
            Configs.modulo_inventario = this.chckModuloInventario.Checked;
            Configs.modulo_rede = this.chckBuscaRede.Checked;
            Configs.modulo_confere_notas = this.chckModuloConfereNotas.Checked;

            Configs.validaean13 = this.chckValidaEan13.Checked;
            // Stored as "S" or "N"; SetaValores checks only for "S", so any other value reads as
            // unchecked.
            Configs.exibir_validade = this.chckDataValidade.Checked ? "S" : "N";

            // "Nenhum" is also the first entry AdicionaElementosCombo puts in the list.
            if (this.cmbModuloPadrao.SelectedItem != null)
                Configs.modulo_padrao = this.cmbModuloPadrao.SelectedItem.ToString();
            else
                Configs.modulo_padrao = "Nenhum";

            Configs.SalvaConfigs();
            Configs.CarregaConfigs();

            Constantes.SetConnectionInfo();

            // The menu is reached only after a valid port; an invalid one returns earlier and
            // keeps this panel open.
            Voltar();
        }

        /// <summary>
        /// Tells the key panel which panel to return to and fills its fields before switching. The
        /// Changed handler is added on each call, so after several visits one change runs SetButton
        /// once per subscription.
        /// </summary>
        public override void Avancar() {
            Constantes.PanelConfigKeys.Janelaorigem = (Panel)obj;
            Constantes.PanelConfigKeys.SetaTeclasCampos();

            Constantes.PanelConfigKeys.Changed += new EventHandler(PanelConfigKeys_Changed);
            TrocaPanel((Panel)obj, Constantes.PanelConfigKeys, Constantes.PanelConfigKeys.BtnEditarSalvar);
        }

        void PanelConfigKeys_Changed(object sender, EventArgs e) {
            Constantes.SetButton();
        }

        /// <summary>
        /// The combo is rebuilt from the module boxes set just above before the saved default is
        /// selected, so a default whose module is off falls back; e.g. modulo_padrao "Módulo de
        /// Preços" with modulo_precos false selects "Nenhum".
        /// </summary>
        public void SetaValores() {
            this.chckModuloNotas.Checked = Configs.modulo_notas;
            this.chckModuloPrecos.Checked = Configs.modulo_precos;
            this.chckModuloInventario.Checked = Configs.modulo_inventario;
            this.chckModuloConfereNotas.Checked = Configs.modulo_confere_notas;
            this.chckBuscaRede.Checked = Configs.modulo_rede;
            this.chckValidaEan13.Checked = Configs.validaean13;

            this.AdicionaElementosCombo();
            if (Configs.modulo_padrao != "" && this.cmbModuloPadrao.Items.Contains(Configs.modulo_padrao))
                this.cmbModuloPadrao.SelectedItem = Configs.modulo_padrao;
            else
                this.cmbModuloPadrao.SelectedItem = "Nenhum";

            // Notes mode is compared with Statics.SOMA, inventory and prices with 1, the value
            // Salvar writes for sum; any other value selects replace.
            if (Configs.somasubstituiNota == Statics.SOMA)
                radioSomaNotas.Checked = true;
            else
                radioSubstituiNotas.Checked = true;

            if (Configs.somasubstituiInventario == 1)
                radioSomaInventario.Checked = true;
            else
                radioSubstituiInventario.Checked = true;

            if (Configs.somasubstituiPreco == 1)
                radioSomaPrecos.Checked = true;
            else
                radioSubstituiPrecos.Checked = true;

            this.chckDataValidade.Checked = Configs.exibir_validade == "S";

            this.txtIpServidor.Text = Configs.ipServidor;
            this.txtPortaServidor.Text = Configs.porta.ToString();
        }

        /// <summary>
        /// Refills the list with "Nenhum" followed by one entry per checked module, in inventory,
        /// notes, prices and conference order. Clearing drops the selection, so callers must
        /// reselect. The texts must equal the strings kept in Configs.modulo_padrao, since
        /// SetaValores matches them with Items.Contains.
        /// </summary>
        private void AdicionaElementosCombo() {
            this.cmbModuloPadrao.Items.Clear();
            this.cmbModuloPadrao.Items.Add("Nenhum");
            

            if (this.chckModuloInventario.Checked) {
                this.cmbModuloPadrao.Items.Add("Módulo de Inventário");
            }
            if (this.chckModuloNotas.Checked) {
                this.cmbModuloPadrao.Items.Add("Módulo de Notas");
            }
            if (this.chckModuloPrecos.Checked) {
                this.cmbModuloPadrao.Items.Add("Módulo de Preços");
            }

            if (this.chckModuloConfereNotas.Checked) {
                this.cmbModuloPadrao.Items.Add("Módulo Conferência de Notas");
            }
        }




    }
}
