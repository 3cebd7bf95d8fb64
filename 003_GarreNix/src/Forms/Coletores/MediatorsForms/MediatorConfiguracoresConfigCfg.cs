/*
 * Binds a configuration window's controls to the static Configs settings for a collector. The
 * constructor copies control references from the form, wires their Click and CheckedChanged
 * handlers, then loads values into the controls through SetaValores. OnClickButton dispatches on
 * control type and Name. Checkbox clicks enable or disable dependent printer and module controls
 * and rebuild the default-module combo. The save button writes the controls back into Configs and
 * Settings, then writes a config.cfg under Statics.pastaDesktop. The folder button opens a
 * FolderBrowserDialog on a separate STA thread, which hands the chosen path back to the text box
 * through Invoke.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Utils12;

namespace GarreNix.Forms.Coletores.MediatorsForms
{
    public class MediatorConfiguracoresConfigCfg
    {
        /// <summary>
        /// Control fields are references copied from the form in InitComponents, so reading or
        /// setting them acts directly on the form's controls.
        /// </summary>
        private CheckBox chckBuscaInformacoesServidor;
        private RadioButton radioSubstituiInventario;
        private RadioButton radioSomaInventario;
        private TextBox txtPortaServidor;
        private TextBox txtIpServidor;
        private Button btnProcuraPastaEnviar;
        private TextBox txtPastaEnviar;
        private CheckBox chckModPrecos;
        private CheckBox chckTodos;
        private CheckBox chckModInventario;
        private CheckBox chckModNotaFiscal;
        private CheckBox chckImpressoraServidor;
        private Label lblPortaImpressora;
        private TextBox txtPortaImpressora;
        private TextBox txtImpressoraWireless;
        private Label lblIpImpressora;
        private CheckBox chckImpressoraWireless;
        private CheckBox chckImpressoraPortatil;
        private CheckBox chckDataValidade;
        private TextBox txtSeparadorImportacao;
        private Button btnSalvar;
        private GroupBox gpImpressaoEtiquetas;
        private CheckBox chckValidaCodigo;
        private GroupBox gpBoxModulos;
        private GroupBox gpBoxGeral;
        private ComboBox comboModuloPadrao;
        private RadioButton radioSubstituiPreco;
        private RadioButton radioSomaPreco;
        private RadioButton radioSubstituiNota;
        private RadioButton radioSomaNota;
        /// <summary>
        /// Source of every control reference. It must be set before InitComponents runs.
        /// </summary>
        private FormConfiguracoesConfigCfg form;
        /// <summary>
        /// Created anew for each folder browse and disposed and nulled by the dialog thread when it
        /// finishes.
        /// </summary>
        private FolderBrowserDialog opn;
        private TextBox txtSeparadorExportacao;
        /// <summary>
        /// Last folder-dialog thread. OnClickButton checks it so a second dialog cannot start while
        /// one is alive.
        /// </summary>
        Thread runningThread;

        /// <summary>
        /// Mediator do Form de Configurações, este form é responsável por configurar opções essenciais do sistema.
        /// </summary>
        /// <param name="form"></param>
        public MediatorConfiguracoresConfigCfg(FormConfiguracoesConfigCfg form)
        {
            this.form = form;
            // Handlers are wired here, before SetaValores loads values, so the Checked assignments
            // made there raise CheckedChanged into CheckModificado.
            InitComponents();

            SetaValores();
        }

        private void InitComponents()
        {
            chckModPrecos = form.ChckModPrecos;
            chckTodos = form.ChckTodos;
            chckModInventario = form.ChckModInventario;
            chckModNotaFiscal = form.ChckModNotaFiscal;
            txtImpressoraWireless = form.TxtImpressoraWireless;

            chckImpressoraServidor = form.ChckImpressoraServidor;
            chckImpressoraWireless = form.ChckImpressoraWireless;
            txtPortaServidor = form.TxtPortaServidor;
            txtIpServidor = form.TxtIpServidor;

            btnProcuraPastaEnviar = form.BtnProcuraPastaEnviar;
            txtPastaEnviar = form.TxtPastaEnviar;
            txtSeparadorImportacao = form.TxtSeparadorImportacao;
            chckBuscaInformacoesServidor = form.ChckBuscaInformacoesServidor;
            chckDataValidade = form.ChckDataValidade;
            lblPortaImpressora = form.LblPortaImpressora;
            radioSubstituiInventario = form.RadioSubstituiInventario;
            radioSomaInventario = form.RadioSomaInventario;

            btnSalvar = form.BtnSalvar;
            gpImpressaoEtiquetas = form.GpImpressaoEtiquetas;
            chckValidaCodigo = form.ChckValidaCodigo;
            chckImpressoraPortatil = form.ChckImpressoraPortatil;
            lblIpImpressora = form.LblIpImpressora;
            txtPortaImpressora = form.TxtPortaImpressora;

            gpBoxGeral = form.GpBoxGeral;
            gpBoxModulos = form.GpBoxModulos;
            comboModuloPadrao = form.ComboModuloPadrao;
            radioSubstituiPreco = form.RadioSubstituiPreco;
            radioSomaPreco = form.RadioSomaPreco;
            radioSubstituiNota = form.RadioSubstituiNota;
            radioSomaNota = form.RadioSomaNota;
            txtSeparadorExportacao = form.TxtSeparadorExportacao;

            // Every Click handler routes to OnClickButton, which tells the sender apart by its
            // Name. Only the three module boxes also get CheckedChanged, which fires on
            // programmatic changes as well, whereas Click fires only on user clicks.
            chckTodos.Click += new EventHandler(OnClickButton);
            chckModPrecos.Click += new EventHandler(OnClickButton);
            chckModNotaFiscal.Click += new EventHandler(OnClickButton);
            chckModInventario.Click += new EventHandler(OnClickButton);
            chckModNotaFiscal.CheckedChanged += new EventHandler(CheckModificado);
            chckModInventario.CheckedChanged += new EventHandler(CheckModificado);
            chckModPrecos.CheckedChanged += new EventHandler(CheckModificado);
            chckBuscaInformacoesServidor.Click += new EventHandler(OnClickButton);
            chckImpressoraPortatil.Click += new EventHandler(OnClickButton);
            chckImpressoraWireless.Click += new EventHandler(OnClickButton);
            chckImpressoraServidor.Click += new EventHandler(OnClickButton);

            chckValidaCodigo.Click += new EventHandler(OnClickButton);

            btnSalvar.Click += new EventHandler(OnClickButton);
            btnProcuraPastaEnviar.Click += new EventHandler(OnClickButton);

            // Runs before SetaValores, so it sees the designer's initial Checked state and not the
            // values loaded from Configs.
            if (chckModPrecos.Checked)
            {
                chckBuscaInformacoesServidor.Enabled = true;
                chckImpressoraPortatil.Enabled = true;
                chckImpressoraWireless.Enabled = true;
                chckImpressoraServidor.Enabled = true;
            }
        }

        private void btnProcuraPastaEnviar_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Verifica se todas as checkbox estão marcadas para marcar o check geral 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CheckModificado(object sender, EventArgs e)
        {
            // Only ever turns the general box on; turning it off is left to OnClickButton.
            // Example: with prices and notes already checked, checking inventory marks chckTodos.
            // Setting chckTodos.Checked here raises no Click, so the combo is not rebuilt from
            // this path.
            if (chckModInventario.Checked == true && chckModPrecos.Checked == true && chckModNotaFiscal.Checked == true)
                chckTodos.Checked = true;
        }
        /// <summary>
        /// The server port typed for the collector, shared with the install window: an empty field
        /// keeps Configs.porta, a number replaces it, and other text is refused with a message
        /// (false).
        /// </summary>
        internal static bool LePortaServidor(TextBox txtPorta)
        {
            // Starting from the current Configs.porta lets an empty field keep it. TryParse
            // overwrites the local even on failure, but the failure branch returns before the
            // assignment. Example: "8080" stores 8080, while "abc" shows the message and leaves
            // Configs.porta as it was.
            int porta = Configs.porta;
            if (txtPorta.Text != "" && !Int32.TryParse(txtPorta.Text, out porta))
            {
                MessageBox.Show("Porta inválida.");
                txtPorta.Focus();
                return false;
            }
            Configs.porta = porta;
            return true;
        }

        /// <summary>
        /// Método que define qual evento de click de botão chamado quando clica em algum botão do Form
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        public void OnClickButton(object obj, EventArgs e)
        {
            // Compares exact runtime types, so only controls whose type is exactly Button or
            // CheckBox are handled. Dispatch is then by Name, so renaming a control in the
            // designer makes its case stop matching.
            if (obj.GetType() == typeof(System.Windows.Forms.Button))
            {
                Button bt = (Button)obj;
                switch (bt.Name)
                {
                    case "btnSalvar":
                        // The module flags and server IP are written to Configs before the port
                        // check, so a refused port leaves these in-memory values already changed
                        // even though no file is written.
                        Configs.modulo_notas = chckModNotaFiscal.Checked;
                        Configs.modulo_precos = chckModPrecos.Checked;
                        Configs.modulo_inventario = chckModInventario.Checked;

                        Configs.ipServidor = txtIpServidor.Text;
                        // A refused port stops the save before any file is written.
                        if (!LePortaServidor(txtPortaServidor))
                            return;

                        // The chosen folder is passed to Settings.setConfigs under the key
                        // pastaArquivo and mirrored in Settings.PastaArquivo and
                        // Configs.caminho_envio, the same source SetaValores reads back into
                        // txtPastaEnviar.
                        Settings.setConfigs("pastaArquivo", txtPastaEnviar.Text);
                        Settings.PastaArquivo = txtPastaEnviar.Text;
                        Configs.caminho_envio = Settings.PastaArquivo;
                        Configs.separadorImportacao = txtSeparadorImportacao.Text;
                        Configs.separadorExportacao = txtSeparadorExportacao.Text;
                        // Stored as "S" or "N"; SetaValores checks the box only when the value
                        // equals "S".
                        Configs.exibir_validade = chckDataValidade.Checked ? "S" : "N";

                        Configs.modulo_rede = chckBuscaInformacoesServidor.Checked;
                        Configs.impressora_portatil = chckImpressoraPortatil.Checked;
                        Configs.impressora_wireless = chckImpressoraWireless.Checked;
                        Configs.ip_impressora = txtImpressoraWireless.Text;
                        // An empty printer-port field keeps the previous porta_impressora instead
                        // of clearing it.
                        if (txtPortaImpressora.Text != "")
                            Configs.porta_impressora = txtPortaImpressora.Text;
                        Configs.impressora_servidor = chckImpressoraServidor.Checked;
                        // 1 means the sum radio was chosen and 2 the substitute one. SetaValores
                        // maps 1 back to the sum radio and any other value to the substitute
                        // radio.
                        Configs.somasubstituiPreco = radioSomaPreco.Checked ? 1 : 2;
                        Configs.somasubstituiInventario = radioSomaInventario.Checked ? 1 : 2;
                        Configs.somasubstituiNota = radioSomaNota.Checked ? 1 : 2;
                        Configs.validaean13 = chckValidaCodigo.Checked;

                        // The bluetooth values are read from the same controls as the portable and
                        // wireless printer values, so the two sets are saved identically. Unlike
                        // porta_impressora, pass_imp_bluetooth also takes the text when it is
                        // empty.
                        Configs.impressora_bluetooth = chckImpressoraPortatil.Checked;
                        Configs.endereco_imp_bluetooth = txtImpressoraWireless.Text;
                        Configs.pass_imp_bluetooth = txtPortaImpressora.Text;


                        // With no selection, for example right after AdicionaElementosCombo
                        // cleared the items, "Nenhum" is saved, the first item the combo always
                        // holds.
                        if (comboModuloPadrao.SelectedItem != null)
                            Configs.modulo_padrao = comboModuloPadrao.SelectedItem.ToString();
                        else
                            Configs.modulo_padrao = "Nenhum";

                        Configs.empresa = Settings.Empresa;


                        // A non-empty ControladoraRapi.Dispositivo selects the tempcol path and
                        // then offers to call EnviaArquivoConfiguracaoColetor. An empty one writes
                        // to the coletor path and only confirms the save.
                        if (GarreNix.Classes.Constantes.ControladoraRapi.Dispositivo != "")
                        {
                            Configs.salvaConfigs(Statics.pastaDesktop + "tempcol\\config.cfg");
                            if (MessageBox.Show("Configurações salvas!\nDeseja enviar estas configurações para o coletor?", "Configurações", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                GarreNix.Classes.Constantes.ControladoraRapi.EnviaArquivoConfiguracaoColetor();
                            }
                        }
                        else
                        {
                            Configs.salvaConfigs(Statics.pastaDesktop + "coletor\\config.cfg");

                            MessageBox.Show("Configurações salvas!");
                        }
                        break;
                    case "btnProcuraPastaEnviar":
                        // Only one folder dialog runs at a time, because the dialog thread uses
                        // the shared opn field until it disposes it.
                        if (runningThread != null && runningThread.IsAlive)
                            break;
                        // A new dialog is needed each time because OpenDlg disposes the previous
                        // one and sets opn to null.
                        opn = new System.Windows.Forms.FolderBrowserDialog();
                        runningThread = new Thread(new ThreadStart(OpenDlg));
                        // FolderBrowserDialog needs a single-threaded apartment; ShowDialog on an
                        // MTA thread throws ThreadStateException. The dialog runs off the UI
                        // thread and is shown without an owner window.
                        runningThread.SetApartmentState(ApartmentState.STA);
                        runningThread.Start();
                        break;
                }
            }
            else
            if (obj.GetType() == typeof(System.Windows.Forms.CheckBox))
            {
                //Identificando quem chamou o método
                CheckBox chck = (CheckBox)obj;
                //Dividindo caso especifico de cada checkbox
                switch (chck.Name)
                {
                    case "chckModPrecos":
                        // Enables the three printer boxes, then narrows wireless back to enabled
                        // only when portable is checked. The IP and port labels follow the
                        // wireless box's Checked state.
                        if (chckModPrecos.Checked == true)
                        {
                            chckBuscaInformacoesServidor.Enabled = true;
                            chckImpressoraPortatil.Enabled = true;
                            chckImpressoraWireless.Enabled = true;
                            chckImpressoraServidor.Enabled = true;
                            gpImpressaoEtiquetas.Enabled = true;

                            if (chckImpressoraPortatil.Checked)
                            {
                                chckImpressoraWireless.Enabled = true;
                            }
                            else
                                chckImpressoraWireless.Enabled = false;

                            if (chckImpressoraWireless.Checked)
                            {
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }
                        }
                        else
                        {
                            // Unchecking prices clears the general box and disables the
                            // label-printing group, but leaves the individual printer boxes'
                            // Enabled state unchanged.
                            chckTodos.Checked = false;
                            gpImpressaoEtiquetas.Enabled = false;
                        }

                        AdicionaElementosCombo();
                        break;

                    case "chckTodos": //Se marcou todas
                        // Setting the module boxes' Checked raises CheckedChanged but not Click,
                        // so their own cases here do not run. In particular, chckDataValidade's
                        // Enabled state is not updated when all modules are switched at once.
                        if (chck.Checked == true)
                        {
                            chckModInventario.Checked = true;
                            chckModNotaFiscal.Checked = true;
                            chckModPrecos.Checked = true;
                            gpImpressaoEtiquetas.Enabled = true;

                            if (chckImpressoraWireless.Checked)
                            {
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }

                        }
                        else//Se desmarcou
                        {
                            chckModInventario.Checked = false;
                            chckModNotaFiscal.Checked = false;
                            chckModPrecos.Checked = false;
                            gpImpressaoEtiquetas.Enabled = false;
                        }
                        AdicionaElementosCombo();
                        break;
                    case "chckModInventario":

                        // Unchecking inventory clears the general box. Checking it never sets the
                        // general box here; that is left to CheckModificado.
                        if (chckModInventario.Checked == false)
                        {
                            chckTodos.Checked = false;
                        }
                        AdicionaElementosCombo();

                        break;
                    case "chckModNotaFiscal":
                        // The notes module also drives whether the expiry-date option can be
                        // changed.
                        if (chckModNotaFiscal.Checked == false)
                        {
                            chckTodos.Checked = false;
                            chckDataValidade.Enabled = false;
                        }
                        else
                        {
                            chckDataValidade.Enabled = true;
                        }
                        AdicionaElementosCombo();
                        break;

                    case "chckImpressoraServidor":
                        // Choosing the server printer unchecks portable and disables wireless. The
                        // programmatic uncheck raises no Click, so the portable case below does
                        // not run.
                        if (chckImpressoraServidor.Checked)
                        {
                            chckImpressoraWireless.Enabled = false;
                            chckImpressoraPortatil.Checked = false;
                            lblIpImpressora.Enabled = false;
                            lblPortaImpressora.Enabled = false;
                        }
                        else
                        {          
                            // After the server printer is unchecked, wireless is still disabled
                            // from the checked branch, so the labels stay off until portable is
                            // checked again and re-enables wireless.
                            if (chckImpressoraWireless.Enabled && chckImpressoraWireless.Checked)
                            {
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }
                        }
                        break;

                    case "chckImpressoraBluetooth":                       
                        break;
                    case "chckImpressoraWireless":
                        // The IP and port labels simply mirror the wireless box.
                        if (chckImpressoraWireless.Checked)
                        {
                            lblPortaImpressora.Enabled = true;
                            lblIpImpressora.Enabled = true;
                        }
                        else
                        {
                            lblPortaImpressora.Enabled = false;
                            lblIpImpressora.Enabled = false;
                        }
                        break;
                    case "chckImpressoraPortatil":
                        // Portable and server printers exclude each other, since checking portable
                        // unchecks the server box. Wireless is only selectable while portable is
                        // checked.
                        if (chckImpressoraPortatil.Checked)
                        {
                            chckImpressoraWireless.Enabled = true;

                            if (chckImpressoraWireless.Checked)
                            {
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }

                            chckImpressoraServidor.Checked = false;
                        }
                        else
                        {
                            chckImpressoraWireless.Enabled = false;
                            lblIpImpressora.Enabled = false;
                            lblPortaImpressora.Enabled = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread started by OnClickButton. Writes to the text box go through
        /// UpdateStatus because the control belongs to the UI thread.
        /// </summary>
        private void OpenDlg()
        {
            // Show the FolderBrowserDialog.
            opn.Description = "Escolha de diretório:";
            opn.ShowNewFolderButton = false;
            opn.RootFolder = Environment.SpecialFolder.MyComputer;
            try
            {
                DialogResult result = opn.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // An OK result with an empty path leaves the text box unchanged.
                    if (opn.SelectedPath != "")
                        UpdateStatus(opn.SelectedPath);
                }
            }
            catch (InvalidCastException InvEx)
            {
                // On InvalidCastException a path already chosen is still applied; otherwise the
                // stack trace is shown.
                if (opn.SelectedPath != "")
                    UpdateStatus(opn.SelectedPath);
                else
                    MessageBox.Show(InvEx.StackTrace);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }
            // Both exception paths are caught, so the dialog is always disposed and opn nulled
            // once the thread gets here.
            opn.Dispose();
            opn = null;
        }

        /// <summary>
        /// Signature used by Invoke to re-enter UpdateStatus on the UI thread.
        /// </summary>
        private delegate void ModificaTextBox(string value);

        private void UpdateStatus(string value)
        {
            // Invoke blocks the dialog thread until the UI thread has run the call with the same
            // value. There InvokeRequired is false and the else branch applies it.
            if (this.txtPastaEnviar.InvokeRequired)
            {
                this.txtPastaEnviar.Invoke(new ModificaTextBox(UpdateStatus), new object[] { value });
            }
            else
            {
                // Backslashes become forward slashes and a trailing slash is added. Example:
                // "C:\Dados\Envio" becomes "C:/Dados/Envio/".
                value = value.Replace('\\', '/');
                this.txtPastaEnviar.Text = value + "/";
            }
        }

        private void AdicionaElementosCombo()
        {
            // Rebuilds the list from scratch, which drops the current selection. Unless the user
            // picks again, saving then stores "Nenhum".
            comboModuloPadrao.Items.Clear();
            comboModuloPadrao.Items.Add("Nenhum");
            // The items must match the strings saved in Configs.modulo_padrao exactly, because
            // SetaValores reselects the saved default with Items.Contains.
            if (chckTodos.Checked)
            {
                comboModuloPadrao.Items.Add("Módulo de Inventário");
                comboModuloPadrao.Items.Add("Módulo de Preços");
                comboModuloPadrao.Items.Add("Módulo de Notas");
            }
            else
            {
                // Only checked modules are offered. In this branch notes are added before prices,
                // the reverse of the order in the all-modules branch.
                if (chckModInventario.Checked)
                {
                    comboModuloPadrao.Items.Add("Módulo de Inventário");
                }
                if (chckModNotaFiscal.Checked)
                {
                    comboModuloPadrao.Items.Add("Módulo de Notas");
                }
                if (chckModPrecos.Checked)
                {
                    comboModuloPadrao.Items.Add("Módulo de Preços");
                }
            }
        }
        /// <summary>
        /// Carrega as informações nas checkbox de acordo com o config.cfg
        /// </summary>
        public void SetaValores()
        {
            // Any exception from PegaArquivoConfiguracaoColetor is swallowed, so the window still
            // opens showing the current Configs values.
            try
            {
                GarreNix.Classes.Constantes.ControladoraRapi.PegaArquivoConfiguracaoColetor();
            }
            catch
            {
                
            }

            // Each of these Checked assignments raises CheckedChanged into CheckModificado. By the
            // time the three are set, chckTodos may already be checked.
            chckModNotaFiscal.Checked = Configs.modulo_notas;

            chckModPrecos.Checked = Configs.modulo_precos;

            chckModInventario.Checked = Configs.modulo_inventario;

            txtIpServidor.Text = Configs.ipServidor;

            // The port is shown as its number. On save an empty field keeps the stored value.
            txtPortaServidor.Text = Configs.porta.ToString();

            txtPastaEnviar.Text = Settings.PastaArquivo;


            txtSeparadorImportacao.Text = Configs.separadorImportacao;
            txtSeparadorExportacao.Text = Configs.separadorExportacao;
            chckDataValidade.Checked = Configs.exibir_validade == "S" ? true : false;

            chckBuscaInformacoesServidor.Checked = Configs.modulo_rede;

            chckImpressoraWireless.Checked = Configs.impressora_wireless;
            chckImpressoraServidor.Checked = Configs.impressora_servidor;
            chckImpressoraPortatil.Checked = Configs.impressora_portatil;
            txtImpressoraWireless.Text = Configs.ip_impressora;
            txtPortaImpressora.Text = Configs.porta_impressora;
            chckValidaCodigo.Checked = Configs.validaean13;

            // The combo must be filled from the module boxes before the saved default is selected,
            // since the Contains check only sees current items.
            AdicionaElementosCombo();
            // Example: a saved "Módulo de Preços" with the prices module unchecked is not in the
            // list, so "Nenhum" is selected instead.
            if (Configs.modulo_padrao != "" && comboModuloPadrao.Items.Contains(Configs.modulo_padrao))
                comboModuloPadrao.SelectedItem = Configs.modulo_padrao;
            else
                comboModuloPadrao.SelectedItem = "Nenhum";
            // Any stored value other than 1 selects the substitute radio.
            if (Configs.somasubstituiInventario == 1)
                radioSomaInventario.Checked = true;
            else
                radioSubstituiInventario.Checked = true;

            if (Configs.somasubstituiNota == 1)
                radioSomaNota.Checked = true;
            else
                radioSubstituiNota.Checked = true;

            if (Configs.somasubstituiPreco == 1)
                radioSomaPreco.Checked = true;
            else
                radioSubstituiPreco.Checked = true;

            //Marcando o check geral
            if (chckModInventario.Checked == true && chckModPrecos.Checked == true && chckModNotaFiscal.Checked == true)
                chckTodos.Checked = true;

            //Caixas que devem estar habilitadas
            if (chckModInventario.Checked == true)
            {
                txtSeparadorImportacao.Enabled = true;
                chckDataValidade.Enabled = true;
            }
            // With prices off, only the label-printing group is disabled; the server-lookup and
            // portable boxes keep whatever Enabled state they had.
            if (chckModPrecos.Checked == true)
            {
                chckBuscaInformacoesServidor.Enabled = true;
                chckImpressoraPortatil.Enabled = true;
            }
            else
            {
                gpImpressaoEtiquetas.Enabled = false;
            }
        }
    }
}
