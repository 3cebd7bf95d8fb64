/*
 * Drives the collector installation screen. On construction it loads the current Configs values
 * into the controls. While the user works, it keeps the enabled state of dependent controls and
 * the default-module list in step with the module boxes. Install writes the controls back into
 * Configs, saves config.cfg, commits a pending edit of the install path into
 * Statics.caminhoDispositivo, and then calls ControladoraRapi.InstalaPrograma. Folder browsing
 * runs on its own STA thread and hands the chosen path back to the UI thread through UpdateStatus.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using static GarreNix.Classes.Constantes;
using Utils12;
using Utils12.Classes;
using Utils12.Classes.Banco;

namespace GarreNix.Forms.Coletores.MediatorsForms
{
    public class MediatorInstalacaoColetor
    {
        private readonly FormInstalacaoColetor form;
        private Button btnInstalar;
        private CheckBox chckModPrecos;
        private CheckBox chckTodos;
        private CheckBox chckModInventario;
        private CheckBox chckModNotaFiscal;
        private CheckBox chckImpressoraServidor;
        private TextBox txtPortaImpressora;
        private TextBox txtImpressoraWireless;
        private CheckBox chckImpressoraWireless;
        private CheckBox chckImpressoraPortatil;
        private CheckBox chckBuscaInformacoesServidor;
        private TextBox txtPortaServidor;
        private TextBox txtIpServidor;
        private Button btnProcuraPastaEnviar;
        private TextBox txtPastaEnviar;
        private CheckBox chckDataValidade;
        private Label lblPortaImpressora;
        private Label lblIpImpressora;
        private GroupBox gpImpressaoEtiquetas;
        private CheckBox chckValidaCodigo;
        private TextBox txtCaminhoInstalacao;
        private GroupBox gpBoxModulos;
        private GroupBox gpBoxGeral;
        private RadioButton radioSomaPreco;
        private RadioButton radioSubstituiPreco;
        private RadioButton radioSomaNota;
        private RadioButton radioSubstituiNota;
        private RadioButton radioSomaInventario;
        private RadioButton radioSubstituiInventario;
        private TextBox txtSeparadorExportacao;
        private TextBox txtSeparadorImportacao;
        private ComboBox comboModuloPadrao;
        /// <summary>
        /// Created by each browse click and used by OpenDlg on the dialog thread, which disposes it
        /// and sets it back to null.
        /// </summary>
        private FolderBrowserDialog opn;
        /// <summary>
        /// Matches UpdateStatus so the method can pass itself to Invoke.
        /// </summary>
        private delegate void ModificaTextBox(string value);
        /// <summary>
        /// Holds the latest dialog thread. Each browse click replaces it with a new one.
        /// </summary>
        private Thread runningThread;
        private Button btnEditarCaminho;

        public MediatorInstalacaoColetor(FormInstalacaoColetor form)
        {
            this.form = form;
            InitComponents();
        }

        private void InitComponents()
        {
            btnInstalar = form.BtnInstalar;
            chckModPrecos = form.ChckModPrecos;
            chckTodos = form.ChckTodos;
            chckModInventario = form.ChckModInventario;
            chckModNotaFiscal = form.ChckModNotaFiscal;
            txtPortaImpressora = form.TxtPortaImpressora;
            txtImpressoraWireless = form.TxtImpressoraWireless;
            chckImpressoraPortatil = form.ChckImpressoraPortatil;
            txtPortaServidor = form.TxtPortaServidor;
            txtIpServidor = form.TxtIpServidor;
            btnProcuraPastaEnviar = form.BtnProcuraPastaEnviar;
            txtPastaEnviar = form.TxtPastaEnviar;
            chckBuscaInformacoesServidor = form.ChckBuscaInformacoesServidor;
            chckDataValidade = form.ChckDataValidade;
            txtCaminhoInstalacao = form.TxtCaminhoInstalacao;
            chckValidaCodigo = form.ChckValidaCodigo;
            gpBoxGeral = form.GpBoxGeral;
            gpBoxModulos = form.GpBoxModulos;
            radioSomaPreco = form.RadioSomaPreco;
            radioSubstituiPreco = form.RadioSubstituiPreco;
            radioSomaNota = form.RadioSomaNota;
            radioSubstituiNota = form.RadioSubstituiNota;
            radioSomaInventario = form.RadioSomaInventario;
            radioSubstituiInventario = form.RadioSubstituiInventario;
            txtSeparadorExportacao = form.TxtSeparadorExportacao;
            txtSeparadorImportacao = form.TxtSeparadorImportacao;
            comboModuloPadrao = form.ComboModuloPadrao;
            btnEditarCaminho = form.BtnEditarCaminho;
            chckImpressoraServidor = form.ChckImpressoraServidor;
            chckImpressoraWireless = form.ChckImpressoraWireless;
            lblIpImpressora = form.LblIpImpressora;
            lblPortaImpressora = form.LblPortaImpressora;
            gpImpressaoEtiquetas = form.GpImpressaoEtiquetas;
            // A CheckBox toggles Checked before raising Click, so the handler sees the new state.
            // Setting Checked in code raises no Click, so the cases below never trigger one
            // another.
            chckTodos.Click += OnClickButton;
            chckModPrecos.Click += OnClickButton;
            chckModNotaFiscal.Click += OnClickButton;
            chckModInventario.Click += OnClickButton;
            // chckBuscaInformacoesServidor and chckValidaCodigo have no case in the handler. Their
            // values are read only at install.
            chckBuscaInformacoesServidor.Click += OnClickButton;
            chckValidaCodigo.Click += OnClickButton;
            btnProcuraPastaEnviar.Click += OnClickButton;
            btnInstalar.Click += OnClickButton;
            btnEditarCaminho.Click += OnClickButton;
            // SetaValores must run after every field above is assigned, because it reads and
            // writes them.
            SetaValores();
        }

        /// <summary>
        /// Doubles single quotes for use inside a '...' literal and returns null for null.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                var btn = (Button)obj;
                switch (btn.Name)
                {
                    case "btnInstalar":
                        if (MessageBox.Show("Deseja instalar o software com estas configurações?", "Instalação",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // These four values are assigned to Configs before the port check, so
                            // they keep the new values even when the port is refused.
                            Configs.modulo_notas = chckModNotaFiscal.Checked;
                            Configs.modulo_precos = chckModPrecos.Checked;
                            Configs.modulo_inventario = chckModInventario.Checked;
                            Configs.ipServidor = txtIpServidor.Text;
                            // A refused port stops the install before anything is saved.
                            if (!MediatorConfiguracoresConfigCfg.LePortaServidor(txtPortaServidor))
                                return;
                            Configs.caminho_envio = txtPastaEnviar.Text;
                            Configs.separadorExportacao = txtSeparadorExportacao.Text;
                            Configs.separadorImportacao = txtSeparadorImportacao.Text;
                            Configs.exibir_validade = chckDataValidade.Checked ? "S" : "N";
                            Configs.modulo_rede = chckBuscaInformacoesServidor.Checked;
                            Configs.modulo_rede = chckBuscaInformacoesServidor.Checked;
                            Configs.impressora_portatil = chckImpressoraPortatil.Checked;
                            Configs.ip_impressora = txtImpressoraWireless.Text;
                            // An empty printer port box keeps the previous porta_impressora.
                            if (txtPortaImpressora.Text != "")
                                Configs.porta_impressora = txtPortaImpressora.Text;
                            // Sum is stored as 1 and replace as 2. SetaValores treats 1 as sum and
                            // any other value as replace.
                            Configs.somasubstituiNota = radioSomaNota.Checked ? 1 : 2;
                            Configs.somasubstituiPreco = radioSomaPreco.Checked ? 1 : 2;
                            Configs.somasubstituiInventario = radioSomaInventario.Checked ? 1 : 2;
                            Configs.validaean13 = chckValidaCodigo.Checked;
                            // With nothing selected, Nenhum is stored, the same item
                            // AdicionaElementosCombo puts first.
                            if (comboModuloPadrao.SelectedItem != null)
                                Configs.modulo_padrao = comboModuloPadrao.SelectedItem.ToString();
                            else
                                Configs.modulo_padrao = "Nenhum";
                            // The config file is written before the path step and the
                            // installation, so a later failure does not undo it.
                            Configs.salvaConfigs(Statics.pastaDesktop + "coletor\\config.cfg");
                            try
                            {
                                // The text Salvar means the path box is in edit mode, set there by
                                // btnEditarCaminho. Install commits that edit as if the user had
                                // pressed Salvar.
                                if (btnEditarCaminho.Text == "Salvar")
                                {
                                    // An empty box is refilled from the current
                                    // Statics.caminhoDispositivo, so the path is never set to
                                    // empty.
                                    if (txtCaminhoInstalacao.Text == "")
                                    {
                                        txtCaminhoInstalacao.Text = Statics.caminhoDispositivo;
                                    }
                                    var sql = "SELECT PASTA FROM IS$GETCOLETORES('" + EscapaSql(Statics.chaveColetor) + "')";
                                    // A null reader means the query failed. That is logged, and
                                    // the path step goes on.
                                    var dr = ControladoraBancoFirebird.ExecuteQuery(sql, false);
                                    if (dr == null)
                                    {
                                        TraceLog.Trace("Fala ao realizar a consulta de coletores: " + sql);
                                    }
                                    else if (dr.HasRows)
                                    {
                                        while (dr.Read())
                                        {
                                            Statics.caminhoDispositivo = dr.GetString(0);
                                        }
                                    }
                                    // The box text is what Statics.caminhoDispositivo holds when
                                    // InstalaPrograma runs. The box is then locked again.
                                    Statics.caminhoDispositivo = txtCaminhoInstalacao.Text;
                                    btnEditarCaminho.Text = "Editar";
                                    txtCaminhoInstalacao.Enabled = false;
                                }
                            }
                            catch
                            {
                                //ignored
                            }
                            // InstalaPrograma runs on the UI thread, so the form does not respond
                            // until it returns. The wait cursor covers that time.
                            form.Cursor = Cursors.WaitCursor;
                            ControladoraRapi.InstalaPrograma();
                            form.Cursor = Cursors.Arrow;
                        }
                        break;
                    case "btnProcuraPastaEnviar":
                        opn = new FolderBrowserDialog();
                        // FolderBrowserDialog needs a single-threaded apartment, so the thread is
                        // set to STA before Start. The click returns at once, and the path arrives
                        // later through UpdateStatus.
                        runningThread = new Thread(OpenDlg);
                        runningThread.SetApartmentState(ApartmentState.STA);
                        runningThread.Start();
                        break;
                    case "btnEditarCaminho":
                        // The button toggles between Editar, which unlocks the box, and Salvar,
                        // which stores the box text into Statics.caminhoDispositivo and locks it.
                        if (!txtCaminhoInstalacao.Enabled)
                        {
                            txtCaminhoInstalacao.Enabled = true;
                            txtCaminhoInstalacao.Focus();
                            btnEditarCaminho.Text = "Salvar";
                        }
                        else
                        {
                            // When the box is empty, Salvar restores the stored path and returns
                            // while still in edit mode.
                            if (txtCaminhoInstalacao.Text == "")
                            {
                                txtCaminhoInstalacao.Text = Statics.caminhoDispositivo;
                                return;
                            }
                            Statics.caminhoDispositivo = txtCaminhoInstalacao.Text;
                            btnEditarCaminho.Text = "Editar";
                            txtCaminhoInstalacao.Enabled = false;
                        }
                        break;
                }
            }
            else if (obj.GetType() == typeof(CheckBox))
            {
                var chk = (CheckBox)obj;
                switch (chk.Name)
                {
                    case "chckModPrecos":
                        // Checking prices enables the printer controls and then narrows them. The
                        // wireless box is usable only with a portable printer, and the IP and port
                        // fields and labels only with wireless checked.
                        if (chckModPrecos.Checked)
                        {
                            chckBuscaInformacoesServidor.Enabled = true;
                            chckImpressoraPortatil.Enabled = true;
                            chckImpressoraWireless.Enabled = true;
                            txtImpressoraWireless.Enabled = true;
                            txtPortaImpressora.Enabled = true;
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
                                txtImpressoraWireless.Enabled = true;
                                txtPortaImpressora.Enabled = true;
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                txtImpressoraWireless.Enabled = false;
                                txtPortaImpressora.Enabled = false;
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }
                        }
                        else
                        {
                            chckTodos.Checked = false;
                            gpImpressaoEtiquetas.Enabled = false;
                        }
                        // Items.Clear drops the current selection, so after any module change the
                        // default module must be picked again. If it is not picked, install stores
                        // Nenhum.
                        AdicionaElementosCombo();
                        break;
                    case "chckTodos":
                        if (chk.Checked)
                        {
                            chckModInventario.Checked = true;
                            chckModNotaFiscal.Checked = true;
                            chckModPrecos.Checked = true;
                            gpImpressaoEtiquetas.Enabled = true;
                            if (chckImpressoraWireless.Checked)
                            {
                                txtImpressoraWireless.Enabled = true;
                                txtPortaImpressora.Enabled = true;
                                lblIpImpressora.Enabled = true;
                                lblPortaImpressora.Enabled = true;
                            }
                            else
                            {
                                txtImpressoraWireless.Enabled = false;
                                txtPortaImpressora.Enabled = false;
                                lblIpImpressora.Enabled = false;
                                lblPortaImpressora.Enabled = false;
                            }
                        }
                        else
                        {
                            chckModInventario.Checked = false;
                            chckModNotaFiscal.Checked = false;
                            chckModPrecos.Checked = false;
                            gpImpressaoEtiquetas.Enabled = false;
                        }
                        AdicionaElementosCombo();
                        break;
                    case "chckModInventario":
                        if (!chckModInventario.Checked)
                            chckTodos.Checked = false;
                        AdicionaElementosCombo();
                        break;
                    case "chckModNotaFiscal":
                        // The validity-date box is usable only with the notes module.
                        if (chckModNotaFiscal.Checked)
                        {
                            chckDataValidade.Enabled = true;
                        }
                        else
                        {
                            chckTodos.Checked = false;
                            chckDataValidade.Enabled = false;
                        }
                        AdicionaElementosCombo();
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the STA thread started by the browse click. It forwards a path only when the
        /// dialog returns OK with a non-empty selection.
        /// </summary>
        private void OpenDlg()
        {
            opn.Description = "Escolha de diretório:";
            opn.ShowNewFolderButton = false;
            opn.RootFolder = Environment.SpecialFolder.MyComputer;
            try
            {
                DialogResult resDlg = opn.ShowDialog();
                if (resDlg == DialogResult.OK)
                    if(opn.SelectedPath != "")
                        UpdateStatus(opn.SelectedPath);
            }
            catch (System.InvalidCastException e)
            {
                // On an InvalidCastException, a non-empty selection is still used. Otherwise the
                // stack trace is shown.
                if (opn.SelectedPath != "")
                    UpdateStatus(opn.SelectedPath);
                else
                    MessageBox.Show(e.StackTrace);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.StackTrace);
            }
            // The dialog is disposed and cleared after each use. The next browse click creates a
            // new one.
            opn.Dispose();
            opn = null;
        }

        private void UpdateStatus(string value)
        {
            // Called from the dialog thread, InvokeRequired is true, and the method re-enters
            // itself on the UI thread through Invoke.
            if (txtPastaEnviar.InvokeRequired) // talking to another thread
                txtPastaEnviar.Invoke(new ModificaTextBox(UpdateStatus), value);
            else
            {
                // Backslashes become forward slashes and a trailing slash is added, so a\b becomes
                // a/b/.
                value = value.Replace('\\', '/');
                txtPastaEnviar.Text = value + "/";
            }
        }

        private void AdicionaElementosCombo()
        {
            comboModuloPadrao.Items.Clear();
            comboModuloPadrao.Items.Add("Nenhum");
            if (chckTodos.Checked)
            {
                comboModuloPadrao.Items.Add("Módulo de Inventário");
                comboModuloPadrao.Items.Add("Módulo de Preços");
                comboModuloPadrao.Items.Add("Módulo de Notas");
                
            }
            else
            {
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
        /// Copies Configs into the controls. It runs once, from InitComponents, and is public.
        /// </summary>
        public void SetaValores()
        {
            chckModNotaFiscal.Checked = Configs.modulo_notas;
            chckModPrecos.Checked = Configs.modulo_precos;
            chckModInventario.Checked = Configs.modulo_inventario;
            txtIpServidor.Text = Configs.ipServidor;
            txtPortaServidor.Text = Configs.porta.ToString();
            txtPastaEnviar.Text = Configs.caminho_envio;
            txtSeparadorImportacao.Text = Configs.separadorImportacao;
            txtSeparadorExportacao.Text = Configs.separadorExportacao;
            chckDataValidade.Checked = Configs.exibir_validade == "S";
            chckBuscaInformacoesServidor.Checked = Configs.modulo_rede;
            chckImpressoraPortatil.Checked = Configs.impressora_portatil;
            txtPortaImpressora.Text = Configs.porta_impressora.ToString();
            txtImpressoraWireless.Text = Configs.ip_impressora;
            chckValidaCodigo.Checked = Configs.validaean13;
            // The list is built from the module boxes just set, before the saved module is matched
            // against it.
            AdicionaElementosCombo();
            // A saved module that is not in the list falls back to Nenhum. For example, Módulo de
            // Preços is saved but modulo_precos is false.
            if (Configs.modulo_padrao != "" && comboModuloPadrao.Items.Contains(Configs.modulo_padrao))
                comboModuloPadrao.SelectedItem = Configs.modulo_padrao;
            else
                comboModuloPadrao.SelectedItem = "Nenhum";
            // Radio buttons in the same container uncheck each other, so checking one of a pair
            // clears the other.
            if (Configs.somasubstituiPreco == 1)
                radioSomaPreco.Checked = true;
            else
                radioSubstituiPreco.Checked = true;
            if (Configs.somasubstituiInventario == 1)
                radioSomaInventario.Checked = true;
            else
                radioSubstituiInventario.Checked = true;
            if (Configs.somasubstituiNota == 1)
                radioSomaNota.Checked = true;
            else
                radioSubstituiNota.Checked = true;
            if (chckModInventario.Checked && chckModPrecos.Checked && chckModNotaFiscal.Checked)
                chckTodos.Checked = true;
            // These lines only enable controls and never disable them, so otherwise they keep the
            // state they had.
            if(chckModInventario.Checked || chckModPrecos.Checked)
            {
                txtSeparadorExportacao.Enabled = true;
                chckDataValidade.Enabled = true;
            }
            if (chckModPrecos.Checked)
            {
                chckBuscaInformacoesServidor.Enabled = true;
            }
            // This shows the shared install path. The box's Enabled state, which decides edit mode
            // together with the button text, is not changed here.
            txtCaminhoInstalacao.Text = Statics.caminhoDispositivo;
        }
    }
}
