/*
 * Binds the settings window to the stored Settings values and writes them back on save. At
 * start-up it fills the printer list, the label-printing flag, the validity flag and the company
 * list. It also fills the Firebird connection fields, falling back to Statics defaults when a
 * setting is empty, and enables controls to match the checkboxes. The save, browse, reconnect and
 * release-key buttons and both checkboxes share OnClickButton. The database file picker runs on
 * its own STA thread and hands the chosen path back to the UI thread through UpdateStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Model;
using Utils12;
using Utils12.Classes;
using Utils12.Classes.Banco;
using Utils12.ServiceModel;
using static GarreNix.Classes.Constantes;

namespace GarreNix.Forms.Principal.MediatorsForms
{
    public class MediatorConfig
    {
        Button btnSalvarConfiguracoes;

        ComboBox comboImpressoras;

        CheckBox checkImprimeEtiquetas;

        TextBox txtPortaServidor;

        #region ControlBanco

        private Button btnBancoFirebird;
        private TextBox txtBancoFirebird;
        private TextBox txtSenhaFirebird;
        private TextBox txtUserFirebird;
        private TextBox txtPortaFirebird;
        private CheckBox chckBancoFirebird;
        private Button btnReconectar;
        private Label lblStatus;

        #endregion

        private GroupBox gpBoxEtiquetas;

        private GroupBox gpFirebird;

        private GroupBox gpServidor;

        private TextBox txtPortaServidorLicencas;

        private TextBox txtIPServidorLicencas;

        private CheckBox ckbValidadeProd;

        private readonly FormConfig form;

        private Thread runningThread = null;

        /// <summary>
        /// Matches UpdateStatus, so that method can re-invoke itself on the UI thread.
        /// </summary>
        private delegate void ModificaTextBox(string value);

        /// <summary>
        /// One dialog instance serves every browse, so each OpenDlg call reuses it.
        /// </summary>
        private readonly OpenFileDialog opn = new OpenFileDialog();

        private ComboBox cbxEmpresas;

        /// <summary>
        /// Kept in the same order as the cbxEmpresas items, so a combo index is also an index into
        /// this list.
        /// </summary>
        private List<Empresa> empresas;

        public MediatorConfig(FormConfig form)
        {
            this.form = form;
            InitComponents();
        }

        private void InitComponents()
        {
            this.btnSalvarConfiguracoes = this.form.BtnSalvarConfiguracoes;
            this.comboImpressoras = this.form.ComboImpressoras;
            this.checkImprimeEtiquetas = this.form.CheckImprimeEtiquetas;

            this.btnBancoFirebird = form.BtnBancoFirebird;
            this.txtBancoFirebird = form.TxtBancoFirebird;
            this.txtPortaFirebird = form.TxtPortaFirebird;
            this.txtSenhaFirebird = form.TxtSenhaFirebird;
            this.txtUserFirebird = form.TxtUserFirebird;
            this.chckBancoFirebird = form.ChckBancoFirebird;
            this.btnReconectar = form.BtnReconectar;
            this.lblStatus = form.LblStatus;
            this.ckbValidadeProd = form.CkbValidadeProd;

            this.gpBoxEtiquetas = form.GpBoxEtiquetas;

            this.cbxEmpresas = form.cbxEmpresas;
            // Loaded once when the window is built, so the combo shows the companies known at that
            // moment.
            this.empresas = EmpresaModel.GetEmpresas();

            foreach (var empresa in this.empresas)
            {
                this.cbxEmpresas.Items.Add(empresa.fantasia);
            }

            this.btnSalvarConfiguracoes.Click += new EventHandler(OnClickButton);
            this.checkImprimeEtiquetas.Click += new EventHandler(OnClickButton);
            this.btnBancoFirebird.Click += new EventHandler(OnClickButton);
            this.chckBancoFirebird.Click += new EventHandler(OnClickButton);
            this.btnReconectar.Click += new EventHandler(OnClickButton);
            this.form.BtnChaveLiberacao.Click += new EventHandler(OnClickButton);

            foreach (var item in PrinterSettings.InstalledPrinters)
            {
                comboImpressoras.Items.Add(item.ToString());
                // The stored printer name is preselected when it is still installed; otherwise the
                // first printer is chosen below, and an empty list leaves nothing selected.
                if (item.ToString() == Settings.Impressora)
                    comboImpressoras.SelectedItem = item.ToString();
            }

            if (comboImpressoras.SelectedItem == null && comboImpressoras.Items.Count > 0)
                comboImpressoras.SelectedIndex = 0;

            // Imprime holds the text of a bool, and only "True" ticks the box. SalvaConfiguracoes
            // writes back bool.ToString(), so the value round-trips.
            if (Settings.Imprime != null && Settings.Imprime != "")
                checkImprimeEtiquetas.Checked = Settings.Imprime == "True" ? true : false;
            else
                checkImprimeEtiquetas.Checked = false;

            if (checkImprimeEtiquetas.Checked)
                comboImpressoras.Enabled = true;
            else
                comboImpressoras.Enabled = false;

            // BANCO.
            txtBancoFirebird.Text = Settings.Banco;

            // Empty settings fall back to Statics defaults only in the text boxes; they reach
            // Settings when the user saves.
            if (Settings.Banco == "")
            {
                txtBancoFirebird.Text = Statics.banco;
            }

            txtSenhaFirebird.Text = Settings.PassBanco;

            if (Settings.PassBanco == "")
            {
                txtSenhaFirebird.Text = Statics.pass;
            }

            txtUserFirebird.Text = Settings.UserBanco;

            if (Settings.UserBanco == "")
            {
                txtUserFirebird.Text = Statics.user;
            }

            // PortaBanco is shown through ToString, so the Statics port is used only when that
            // text is empty.
            txtPortaFirebird.Text = Settings.PortaBanco.ToString();

            if (Settings.PortaBanco.ToString() == "")
            {
                txtPortaFirebird.Text = Statics.porta;
            }

            ckbValidadeProd.Checked = Settings.ValidadeProd;

            chckBancoFirebird.Checked = Settings.Conectabanco == "True" ? true : false;

            // With the database option off, every connection control is disabled. With it on, the
            // label says connected only for an open connection, and reconnect stays disabled until
            // a save enables it.
            if (!chckBancoFirebird.Checked)
            {
                txtUserFirebird.Enabled = false;
                txtSenhaFirebird.Enabled = false;
                txtPortaFirebird.Enabled = false;
                txtBancoFirebird.Enabled = false;
                btnBancoFirebird.Enabled = false;
                btnReconectar.Enabled = false;
            }
            else
            {
                try
                {
                    if (ControladoraBancoFirebird.Conn != null && ControladoraBancoFirebird.Conn.State == ConnectionState.Open)
                        lblStatus.Text = "Status da conexão: CONECTADO";
                }
                catch
                { }
                btnReconectar.Enabled = false;
            }

            // A company id of 0 appends "empresa=1" to settings.ini in the working folder;
            // Settings.Empresa is not assigned here.
            if(Settings.Empresa == 0.0)
            {
                StreamWriter sw = File.AppendText("settings.ini");

                sw.WriteLine("empresa=1");
                sw.Close();
                sw.Dispose();
                sw = null;
            }

            // FindIndex gives -1 when no company has the stored id, which leaves the combo with no
            // selection.
            this.cbxEmpresas.SelectedIndex = this.empresas.FindIndex(e => e.id == Settings.Empresa);
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                Button btnOpen = (Button)obj;

                switch (btnOpen.Name)
                {
                    case "btnSalvarConfiguracoes":
                        SalvaConfiguracoes();
                        break;

                    case "btnBancoFirebird":
                        AbreJanelaBuscaBancoFirebird();
                        break;
                    case "btnReconectar":
                        ReconectarBancoFirebird();
                        break;
                    case "btnChaveLiberacao":
                        // The release-key dialog is modal and is disposed as soon as it closes.
                        using (FormChaveLiberacao chave = new FormChaveLiberacao())
                            chave.ShowDialog();
                        break;
                }
            }
            else if (obj.GetType() == typeof(CheckBox))
            {
                CheckBox checkB = (CheckBox)obj;

                switch (checkB.Name)
                {
                    case "checkImprimeEtiquetas":
                        if (checkImprimeEtiquetas.Checked)
                        {
                            this.comboImpressoras.Enabled = true;
                        }
                        else
                        {
                            this.comboImpressoras.Enabled = false;
                        }
                        break;

                    case "chckBancoFirebird":
                        // Ticking the option re-enables the fields but keeps reconnect off until a
                        // save; unticking leaves reconnect as it was.
                        if (chckBancoFirebird.Checked)
                        {
                            txtUserFirebird.Enabled = true;
                            txtSenhaFirebird.Enabled = true;
                            txtPortaFirebird.Enabled = true;
                            txtBancoFirebird.Enabled = true;
                            btnBancoFirebird.Enabled = true;
                            btnReconectar.Enabled = false;
                        }
                        else
                        {
                            txtUserFirebird.Enabled = false;
                            txtSenhaFirebird.Enabled = false;
                            txtPortaFirebird.Enabled = false;
                            txtBancoFirebird.Enabled = false;
                            btnBancoFirebird.Enabled = false;
                        }
                        break;
                }
            }
        }

        private void SalvaConfiguracoes()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // A missing printer selection is saved as an empty name.
                Settings.Impressora = comboImpressoras.SelectedItem == null ? "" : comboImpressoras.SelectedItem.ToString();

                Settings.Imprime = checkImprimeEtiquetas.Checked.ToString();

                Settings.UserBanco = txtUserFirebird.Text;
                Settings.PassBanco = txtSenhaFirebird.Text;
                Settings.PortaBanco = txtPortaFirebird.Text;
                Settings.Banco = txtBancoFirebird.Text;
                Settings.Conectabanco = chckBancoFirebird.Checked.ToString();

                Settings.ValidadeProd = ckbValidadeProd.Checked;

                // With no company selected, SelectedIndex is -1 and indexing empresas throws. The
                // catch below then reports a failure after the settings above were already
                // assigned.
                Settings.Empresa = this.empresas[cbxEmpresas.SelectedIndex].id;

                // Reconnect is offered after saving whenever the checkbox control is enabled,
                // whether or not it is ticked.
                if (chckBancoFirebird.Enabled)
                    btnReconectar.Enabled = true;

                MessageBox.Show("Configurações salvas com sucesso!");

                TraceLog.Trace("Configurações salvas com sucesso!");
            }
            catch (Exception e)
            {
                TraceLog.Trace("Falha ao salvar configurações!" + e.Message);
                MessageBox.Show("Falha ao salvar configurações!" + e.StackTrace);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void AbreJanelaBuscaBancoFirebird()
        {
            // OpenFileDialog needs an STA thread, and running it on a separate one leaves the
            // form's own thread free.
            this.runningThread = new System.Threading.Thread(this.OpenDlg);
            this.runningThread.SetApartmentState(System.Threading.ApartmentState.STA);
            this.runningThread.Start();
        }

        private void ReconectarBancoFirebird()
        {
            // This runs on the UI thread, so Sleep blocks painting. Each Refresh repaints first,
            // so DESCONECTADO and CONECTANDO are each visible for about 350 ms before Reconnect is
            // tried.
            form.Refresh();
        
            lblStatus.Text = "Status da conexão: DESCONECTADO";

            form.Refresh();

            System.Threading.Thread.Sleep(350);

            lblStatus.Text = "Status da conexão: CONECTANDO";

            form.Refresh();

            System.Threading.Thread.Sleep(350);

            // Reconnect reports success as a bool; on false, the status returns to DESCONECTADO
            // after the message.
            if (ControladoraBancoFirebird.Reconnect())
            {
                lblStatus.Text = "Status da conexão: CONECTADO";
                form.Refresh();
            }
            else
            {
                TraceLog.Trace("Houve algum erro ao tentar a conexão com o banco, verifique as configurações e tente novamente!");
                MessageBox.Show("Houve algum erro ao tentar a conexão com o banco, verifique as configurações e tente novamente!");
                lblStatus.Text = "Status da conexão: DESCONECTADO";
            }
        }

        private void OpenDlg()
        {
            opn.Title = "Arquivo de dados";
            opn.DefaultExt = "FDB";
            opn.Filter = "Arquivo FDB (*.FDB)|*.FDB";
            opn.Multiselect = false;
            DialogResult result = opn.ShowDialog();

            // Only an OK result with a non-empty file name changes the text box; cancelling keeps
            // the current path.
            if (result == DialogResult.OK)
                if (opn.FileName != "")
                    this.UpdateStatus(opn.FileName);
        }

        private void UpdateStatus(string value)
        {
            // When called from the dialog thread, InvokeRequired is true, and the call is re-run
            // synchronously on txtBancoFirebird's thread, where the second pass sets the text.
            if (txtBancoFirebird.InvokeRequired)
            {
                txtBancoFirebird.Invoke(new ModificaTextBox(this.UpdateStatus),
                                    new object[] { value });
            }
            else
                txtBancoFirebird.Text = value;
        }
    }
}
