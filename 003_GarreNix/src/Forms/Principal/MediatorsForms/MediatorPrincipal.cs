/*
 * Connects the main window of a desktop program to a handheld collector device. It takes
 * references to the main form's controls and reacts to the collector connecting or disconnecting.
 * It opens child windows for editing, viewing, clearing and configuring data. Most data work
 * follows one pattern: pull a database file from the collector into the tempbd folder under
 * Statics.pastaDesktop through ControladoraRapi, then read or write it through
 * Statics.bancoColetor. That local copy is often filled from the Firebird server through
 * ControladoraBancoFirebird and then sent back. Child windows are kept in fields and reused until
 * disposed, and ReordenaJanelas minimizes the other hosted windows when one is brought forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GarreNix.Classes;
using GarreNix.Forms.Banco;
using GarreNix.Forms.Coletores;
using GarreNix.Properties;
using Model;
using Utils12;
using Utils12.Classes;
using Utils12.Classes.Banco;
using Utils12.Forms;
using Utils12.ServiceModel;
using static GarreNix.Classes.Constantes;


namespace GarreNix.Forms.Principal.MediatorsForms
{
    /// <summary>
    /// Has no controls of its own. Every control field is a reference copied from FormPrincipal in
    /// InitComponents, so the constructor must run before any other member is used.
    /// </summary>
    public class MediatorPrincipal
    {
        /// <summary>
        /// Status label on the main form whose text is the connection signal. The exact text
        /// "Coletor não conectado!" means disconnected and any other text means connected.
        /// LblColetorTextChanged reacts to each change.
        /// </summary>
        private Label lblColetor;
        private PictureBox picBoxColetor;

        private readonly FormPrincipal form;
        /// <summary>
        /// True until the user has confirmed exit once. form_FormClosing clears it so that the
        /// second closing event raised by Application.Exit goes straight to exit without asking
        /// again.
        /// </summary>
        private bool pergunta;
        /// <summary>
        /// Each child window field starts null, is created on first use by its opening method, and
        /// is reused while not disposed. A disconnect disposes four of them.
        /// </summary>
        private FormEdicaoDados formEdicao;
        private FormExibicaoInformacoesBanco formExibicao;
        private FormLimpaDados formLimpaDados;
        private FormConfigColetor formConfigColetor;
        private FormColetores formColetores;
        private FormConfig formConfiguracoesGerais;
        private FormInstalacaoColetor formInstalacaoColetor;
        private FormValidaColetor formValidaColetor;
        private FormConfiguracoesConfigCfg formConfiguracoesConfig;
        private FormSobre formSobre;
        private Panel pnlDesk;
        private ToolStripMenuItem impressoraToolStripMenuItem;
        /// <summary>
        /// Counter labels showing the allowed and used number of collectors. They are set once from
        /// Settings in InitComponents.
        /// </summary>
        private Label lblQtdCadastrado;
        private Label lblQtdMaxima;
        /// <summary>
        /// Win32 calls used only by RemoteScreen to move the external viewer's main window into a
        /// managed host form and resize it there.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// The order of these steps matters. InitComponents must fill lblColetor before its
        /// TextChanged handler is attached and before the menu state is read from it.
        /// ControladoraRapi.LblNotificao receives the label before the detection thread starts, so
        /// status text produced by that thread lands on this label and triggers
        /// LblColetorTextChanged.
        /// </summary>
        public MediatorPrincipal(FormPrincipal form)
        {
            pergunta = true;
            formEdicao = null;
            formExibicao = null;
            formLimpaDados = null;
            formConfigColetor = null;
            formColetores = null;
            formConfiguracoesGerais = null;
            formInstalacaoColetor = null;
            formValidaColetor = null;
            formConfiguracoesConfig = null;
            formSobre = null;
            this.form = form;
            InitComponents();
            ControladoraRapi.Changed += PrintFiles;
            ControladoraRapi.GotNotes += ControladoraRapi_GotNotes;

            lblColetor.TextChanged += LblColetorTextChanged;
            // Sets the database menu's enabled state from the label's initial text. After that,
            // LblColetorTextChanged keeps it in sync on every change.
            form.BancoDeDadosToolStripMenuItem.Enabled = (lblColetor.Text != "Coletor não conectado!");

            // Loads general settings from coletor/config.cfg in the desktop folder before the
            // version check and the collector list are loaded.
            Configs.carregaConfigs(Statics.pastaDesktop + "/coletor/config.cfg");
            form.Text += " " + Statics.Vers;
            GarreNix.Classes.Constantes.ControladoraRapi.LblNotificao = lblColetor;
            Statics.GetColetores();
            VerificaVersao();
            // Collector detection runs on a separate thread, so the constructor returns without
            // waiting for the device. Detection results arrive later as changes to the label text.
            var th = new Thread(ControladoraRapi.SetaColetorConectado);
            th.Start();
        }

        /// <summary>
        /// Stores each note received from the collector through NotaModel.SetNota, then stores each
        /// of its items under the id that SetNota returned. A failing item is traced and skipped so
        /// the remaining items still get stored. A failure in SetNota itself, such as usercol not
        /// parsing as a long, is not caught here and ends the whole batch.
        /// </summary>
        private void ControladoraRapi_GotNotes(object sender, EventArgs e)
        {
            // The cast assumes this event always carries Utils12.Classes.Coletor.NotaEventArgs;
            // any other EventArgs type throws an InvalidCastException.
            var notas = ((Utils12.Classes.Coletor.NotaEventArgs)e).notas;
            foreach (Nota nota in notas)
            {
                Nota n = NotaModel.SetNota(nota.chave, nota.cnpj, nota.numero, nota.serie, long.Parse(nota.usercol), nota.coletor);
                foreach (var it in nota.itens)
                {
                    try
                    {
                        // idprodcol is converted through its string form to a long. n.id is the id
                        // of the stored note, which ties the item to it. The fixed trailing
                        // arguments are passed unchanged for every item.
                        NotaModel.SetItem(long.Parse(it.idprodcol.ToString()), long.Parse(n.id), it.ean, it.qtde, it.validade, 1, 0, "", 0);
                    }
                    catch (Exception ex) { TraceLog.Trace("SetItem(" + it.ean + ") => " + ex.Message); }
                }
            }
            // Only non-empty batches are written to the trace log.
            if(notas.Count > 0)
                TraceLog.Trace(e.ToString());
        }

        /// <summary>
        /// Handles ControladoraRapi.Changed by printing every path in ControladoraRapi.printFiles
        /// that exists on disk. A missing file shows a message box and is traced, and the loop then
        /// continues with the next path.
        /// </summary>
        private void PrintFiles(object sender, EventArgs args)
        {
            foreach (string item in ControladoraRapi.printFiles)
            {
                if (File.Exists(item))
                {
                    TraceLog.Trace("printfile(" + item + ")");
                    GarreNix.Classes.Constantes.PrintFile(item);
                }
                else
                {
                    MessageBox.Show("Arquivo " + item + " não encontrado!");
                    TraceLog.Trace("MediatorPrincipal.lblColetorTextChanged() => Arquivo " + item + " não encontrado!");
                }
            }
        }

        /// <summary>
        /// Runs on every change of the status label. When the collector is disconnected, it swaps
        /// the icon and disposes the windows tied to the device. When it is connected, it copies
        /// settings into Statics and looks for the collector's folder. It then either offers to
        /// register an unknown collector within the allowed count, or reads the collector's config
        /// file to compare its software version and offer an update.
        /// </summary>
        public void LblColetorTextChanged(object sender, EventArgs e)
        {
            form.BancoDeDadosToolStripMenuItem.Enabled = (lblColetor.Text != "Coletor não conectado!");
            if (lblColetor.Text == "Coletor não conectado!")
            {
                TraceLog.Trace("Coletor desconectado!" + GarreNix.Classes.Constantes.ControladoraRapi.Dispositivo);
                // connect1 is the disconnected icon and connect3 is the connected one.
                picBoxColetor.BackgroundImage = Resources.connect1;
                // Only the config.cfg, edit, view and install windows are disposed here. The
                // clear-data, collectors, general settings, validation and about windows stay
                // open.
                if (formConfiguracoesConfig != null && !formConfiguracoesConfig.IsDisposed)
                {
                    formConfiguracoesConfig.Dispose();
                }
                if (formEdicao != null && !formEdicao.IsDisposed) formEdicao.Dispose();
                if (formExibicao != null && !formExibicao.IsDisposed) formExibicao.Dispose();
                if (formInstalacaoColetor != null && !formInstalacaoColetor.IsDisposed) formInstalacaoColetor.Dispose();
            }
            else
            {
                picBoxColetor.BackgroundImage = Resources.connect3;
                TraceLog.Trace("Dispositivo conectado " + ControladoraRapi.Dispositivo);
                // Copies the saved database connection values and printer into the shared Statics
                // fields on every connect, before any collector work below.
                Statics.banco = Settings.Banco;
                Statics.pass = Settings.PassBanco;
                Statics.porta = Settings.PortaBanco;
                Statics.impressora = Settings.Impressora;
                Statics.user = Settings.UserBanco;
                ControladoraRapi.ProcuraCaminhoPasta();
                // A device that is present but not marked as installed is treated as new. An empty
                // Dispositivo skips this branch and goes to the config-file path instead.
                if (!ControladoraRapi.DispositivoInstalado && ControladoraRapi.Dispositivo != "")
                {
                    // Both counts are stored as strings and parsed on each connect. For example,
                    // with QtdColetores 3 and QtdColetoresUtilizado 2, 2 < 3 allows a new
                    // registration, while 3 of 3 shows the limit message. A non-numeric value
                    // throws here.
                    if (int.Parse(Settings.QtdColetoresUtilizado) < int.Parse(Settings.QtdColetores))
                    {
                        if (MessageBox.Show("Não foi encontrado nenhuma configuração para este coletor.\nDeseja criar uma nova?", "Configuração", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                        // Only sets the shared ABREJANELACONFIGURACAO flag from Constantes. The
                        // handler returns without opening any window itself.
                        ABREJANELACONFIGURACAO = true;
                        return;
                    }
                    else
                    {
                        MessageBox.Show("A quantidade máxima ( " + Settings.QtdColetores + " ) de coletores foi atingida. Remova coletores para que o novo coletor possa ser cadastrado!");
                        TraceLog.Trace("A quantidade máxima ( " + Settings.QtdColetores + " ) de coletores foi atingida. Remova coletores para que o novo coletor possa ser cadastrado!");
                        return;
                    }
                }
                else
                {
                    // The path is relative to Statics.pastaDesktop. The copy fetched into tempcol
                    // is preferred. When the fetch reports false and no earlier tempcol copy
                    // exists, the local coletor\config.cfg is read instead.
                    String arquivo = "tempcol\\config.cfg";
                    try
                    {
                        if (!ControladoraRapi.PegaArquivoConfiguracaoColetor())
                        {

                            if (!File.Exists(Statics.pastaDesktop + arquivo))
                                arquivo = "coletor\\config.cfg";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message carries a short code, and only these two codes get
                        // special handling. Any other exception is swallowed, and the version
                        // check goes on with the file already chosen.
                        if (ex.Message == "PNI")
                        {
                            if(MessageBox.Show("O programa não foi encontrado, deseja instalar?", "Aviso!", 
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // After installing, execution falls through to the version check
                                // below with the same config file path.
                                ControladoraRapi.InstalaPrograma();
                            }
                            else
                            {
                                MessageBox.Show("Verifique se a configuração do coletor está apontando para o diretório correto do programa");
                                return;
                            }
                        }
                        else if (ex.Message == "CEI")
                        {
                            ABREJANELACONFIGURACAO = true;
                            MessageBox.Show("Verifique se a configuração do coletor está apontando para o diretório correto do programa");
                            return;
                        }
                    }
                    
                    // An empty value means no version entry was found, and the comparison below is
                    // then skipped.
                    String versaoColetor = Configs.CarregaConfigEspecifica("versaocol", arquivo);
                    
                    // Compares trimmed strings, so " 2.1" and "2.1" match. Any other difference,
                    // older or newer, is treated as incompatible and offers the update.
                    if (versaoColetor.Trim() != "" && (versaoColetor.Trim() != Settings.Versao.Trim()))
                    {
                        if (MessageBox.Show("A versão do software do coletor não é compatível!\n\r Deseja atualizar?", "Aviso!",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            ==
                            DialogResult.Yes)
                        {
                            try
                            {
                                // Before reinstalling, the collector database is pulled into
                                // tempbd and moved into a per-collector folder named by
                                // GetApelidoColetor, with the Statics.getData prefix on the file
                                // name. Any failure here is ignored, and the install below still
                                // runs.
                                ControladoraRapi.RecebeBanco();
                                File.Move(Statics.pastaDesktop + "tempbd\\prod.s3db",
                                    Statics.pastaDesktop + "tempbd\\" + ControladoraRapi.GetApelidoColetor() + "\\" +
                                    Statics.getData(true) + "prod.s3db");
                            }
                            catch { }
                            try
                            {
                                ControladoraRapi.InstalaPrograma();
                            }
                            catch (Exception e2)
                            {
                                MessageBox.Show("Problema ao instalar o programa no coletor!\n" + e2.Message);
                            }
                        }
                    }
                    TraceLog.Trace("Configs.careegaconfigespecífica() impressora_servidor => " + arquivo);
                    // The returned value is not stored here. Only the file that was read is traced
                    // above.
                    Configs.CarregaConfigEspecifica("impressora_servidor", arquivo);
                }
            }
        }

        /// <summary>
        /// Copies the main form's control references into fields for the rest of the class, hooks
        /// the closing event, and shows the allowed and used collector counts from Settings.
        /// </summary>
        private void InitComponents()
        {
            lblColetor = form.LblColetor;
            picBoxColetor = form.PicBoxColetor;
            pnlDesk = form.PnlDesk;
            impressoraToolStripMenuItem = form.ImpressoraToolStripMenuItem;
            lblQtdCadastrado = form.LblQtdCadastrado;
            lblQtdMaxima = form.LblQtdMaxima;
            form.FormClosing += form_FormClosing;
            lblQtdMaxima.Text = Settings.QtdColetores.ToString();
            lblQtdCadastrado.Text = Settings.QtdColetoresUtilizado.ToString();
        }

        /// <summary>
        /// Asks once before exiting. Answering No cancels the close. Any other answer clears
        /// pergunta and calls Application.Exit. That call raises this event again, and the else
        /// branch then exits without asking.
        /// </summary>
        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (pergunta)
            {
                var op = MessageBox.Show("Deseja finalizar o programa?", "ATENÇÃO!", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (op != DialogResult.No) { } 
                else
                {
                    e.Cancel = true;
                    return;
                }
                pergunta = false;
                TraceLog.Trace("exit");
                // Lets pending window messages run before the application exits.
                Application.DoEvents();
                Application.Exit();
            }
            else
            {
                Application.DoEvents();
                Application.Exit();
            }
        }

        /// <summary>
        /// Empty handler: anything wired to it does nothing when clicked.
        /// </summary>
        public void OnClickButton(Object obj, EventArgs e)
        {
        }

        /// <summary>
        /// Pulls the collector database, reads every row of its etiquetas table, looks each EAN up
        /// on the server, records the print through IS$ADDUPDTETIQUETAS and prints the label. After
        /// a full pass it writes an export text file of EANs and quantities, deletes all etiquetas
        /// rows, and sends the database back when something was exported.
        /// </summary>
        public void ImprimeEtiquetasColetor()
        {
            form.Cursor = Cursors.WaitCursor;
            // Flag read by ControladoraRapi. It is set to true before the pull and never reset in
            // this class.
            ControladoraRapi.EnviaBancoNovamente = true;
            try
            {
                if (!ControladoraRapi.RecebeBanco())
                {
                    MessageBox.Show("Verifique se o CysaVo está fechado no coletor para que os dados sejam transferidos...", "Falha ao imprimir!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    TraceLog.Trace("Mediator Principal.ImprimeEtiquetasColetor() => Falha ao imprimir!");
                    form.Cursor = Cursors.Arrow;
                    return;
                }
            }
            catch
            {
                // Any exception from the pull just restores the cursor and returns, without
                // showing a message.
                form.Cursor = Cursors.Arrow;
                return;
            }
            form.Cursor = Cursors.Arrow;
                // Opens the pulled prod.s3db copy in tempbd so the etiquetas table can be read.
                Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                String sqlEtiquetas = "SELECT EAN, QTDE, USUARIO, HORA FROM etiquetas";
                var etiquetas = new Hashtable();
                TraceLog.Trace(sqlEtiquetas);
                String nomeArquivotxt = "";
                // Builds the export file name. Year, month and day are joined as plain numbers,
                // while hour, minute and second are padded to two digits. For example, at 9:05:07
                // the name is "E", then the date digits, then "090507.txt".
                String dataE = DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day;
                String horaE = DateTime.Now.Hour + "";
                String minE = DateTime.Now.Minute + "";
                String segE = DateTime.Now.Second + "";
                if (horaE.Length < 2) horaE = "0" + horaE;
                if (minE.Length < 2) minE = "0" + minE;
                if (segE.Length < 2) segE = "0" + segE;
                nomeArquivotxt = "E" + dataE + horaE + minE + segE + ".txt";

                // Stays null when the query returns false. That also skips the export file, the
                // DELETE and the final send.
                List<string> eans = null;

                // ExecuteQuery fills the Hashtable with rows keyed 0 to n-1. Each row is a
                // List<Object> holding the selected columns in order, so index 0 is EAN, 1 is
                // QTDE, 2 is USUARIO and 3 is HORA.
                if (Statics.bancoColetor.ExecuteQuery(sqlEtiquetas, etiquetas))
                {
                    
                    eans = new List<string>();
                    for (int i = 0; i < etiquetas.Count; i++)
                    {
                        string ean = ((List<Object>)etiquetas[i])[0].ToString();
                        // QTDE must parse as a short, so values up to 32767 are accepted.
                        var qtde = short.Parse(((List<Object>)etiquetas[i])[1].ToString());
                        String usuario = ((List<Object>)etiquetas[i])[2].ToString();
                        String data = ((List<Object>)etiquetas[i])[3].ToString();
                        TraceLog.Trace("SELECT * FROM IS$GETPRODEAN('" + ean.Replace("'", "''") + "')");
                        try
                        {
                            // A single quote in the EAN is doubled so it stays inside the SQL
                            // literal. A null result stops the whole run after closing the local
                            // database, which leaves all etiquetas rows in place.
                            var rs = ControladoraBancoFirebird.ExecuteQuery("SELECT * FROM IS$GETPRODEAN('" + ean.Replace("'", "''") + "')");
                            if (rs == null)
                            {
                                Statics.bancoColetor.FechaConexaoBanco();
                                return;
                            }
                            using (rs)
                            if (rs.HasRows)
                                if (rs.Read())
                                {
                                    // Only EANs found on the server are added to the export list
                                    // and printed. An EAN the server doesn't return is skipped
                                    // without a message, but it is still removed by the final
                                    // DELETE.
                                    eans.Add(ean + Configs.separadorExportacao + qtde);
                                    // Result columns are read by position: 0 as the plate text, 1
                                    // as the description and 2 as the price. The price string is
                                    // parsed with the current culture.
                                    var descricao = new StringBuilder(rs.GetString(1));
                                    StringBuilder placa = new StringBuilder(rs.GetString(0));
                                    decimal preco = decimal.Parse(rs.GetString(2));
                                    StringBuilder nomeImp = new StringBuilder("Printer");
                                    StringBuilder enderecoImp = new StringBuilder(Settings.Impressora);
                                    short qtdeimp = short.Parse(((List<Object>)etiquetas[i])[1].ToString());

                                    
                                    // Records the print on the server. The description is
                                    // quote-escaped, slashes in the date become dots, and the user
                                    // must parse as a long. A parse failure is caught by the outer
                                    // handler, which stops the run.
                                    String sql = "EXECUTE PROCEDURE IS$ADDUPDTETIQUETAS(null, '" + descricao.ToString().Replace("'", "''") + "', " +
                                                 qtdeimp + ", '" +
                                                 Statics.chaveColetor + "', '" + data.Replace('/', '.').Replace("'", "''")
                                                 + "', " + long.Parse(usuario.Trim(), CultureInfo.InvariantCulture) + ", '" + Statics.COMPUTADOR + "')";
                                    try
                                    {
                                        ControladoraBancoFirebird.ExecuteNonQuery(sql);
                                        TraceLog.Trace("Gravou Impressão: " + sql);
                                    }
                                    catch (Exception)
                                    {
                                        TraceLog.Trace("Falhou Impressão: " + sql);
                                        // If recording fails, this label is not printed and the
                                        // method returns. That skips the export file and the
                                        // DELETE, so the remaining rows stay in the table.
                                        return;
                                    }


                                    // A label is printed only after the server call for it
                                    // succeeded, with the quantity read from the row.
                                    ImprimeEtiqueta(descricao, placa, nomeImp, enderecoImp, preco, false, qtdeimp);
                                }
                        }
                        catch (Exception ex)
                        {
                            TraceLog.Trace("Mediator Principal.ImprimeEtiquetasColetor() => " + ex.Message);
                            MessageBox.Show("Falha ao processar etiqueta " + ean + ":\n" + ex.Message);
                            Statics.bancoColetor.FechaConexaoBanco();
                            return;
                        }
                    }
                    // Reached only after every row was processed without an early return. The file
                    // goes into the etiquetas subfolder of Configs.caminho_envio.
                    ArquivosIO arq = new ArquivosIO(nomeArquivotxt, Configs.caminho_envio + "etiquetas" + "\\");
                    arq.EscreveLoteEmArquivo(eans);
                    TraceLog.Trace("DELETE FROM etiquetas");
                    // Clearing the table before the send means labels printed in this run are not
                    // read again next time.
                    Statics.bancoColetor.ExecuteNonQuery("DELETE FROM etiquetas");
                }
                else
                {
                    MessageBox.Show("Não há registros de etiquetas.");
                    TraceLog.Trace("Não há registros de etiquetas.");
                }
                Statics.bancoColetor.FechaConexaoBanco();
                // The database is sent back only when at least one label was exported. In a run
                // where no EAN was found on the server, the local table is cleared but not sent.
                if (eans != null && eans.Count > 0)
                    ControladoraRapi.EnviaBanco();
        }

        /// <summary>
        /// Opens the label layout editor with fixed sample data: a 13-digit code, a description and
        /// the price 10.1. Errors show the stack trace in a message box and log only the message.
        /// </summary>
        public void EditaRelatorioEtiqueta()
        {
            try
            {
                Statics.EditLabel("1234567890123", "Descricao produto", new decimal(10.1));
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.StackTrace);
                TraceLog.Trace(e1.Message);
            }
        }

        /// <summary>
        /// Opens the data-editing window. It refuses while the view or clear-data window is open in
        /// the main form, and asks the user to close those first. An existing window is restored
        /// and brought forward. In both cases the database is pulled before the window is shown,
        /// and the window stays hidden if the pull fails.
        /// </summary>
        public void JanelaEdicao()
        {
            if ((formExibicao != null && !formExibicao.IsDisposed && form.MdiChildren.Contains(formExibicao)) ||
                (formLimpaDados != null && !formLimpaDados.IsDisposed && form.MdiChildren.Contains(formLimpaDados)))
            {
                MessageBox.Show("Feche outras janelas do menu \"Banco de dados\" antes de continuar!");
                return;
            }
            if ((formEdicao == null) || (formEdicao.IsDisposed))
            {
                formEdicao = new FormEdicaoDados("INSERIR");
            }
            else
            {
                formEdicao.Visible = true;
                formEdicao.Enabled = true;
                formEdicao.Focus();
                ReordenaJanelas(formEdicao);
            }
            // The pull happens after the window object exists. On failure, a newly built window is
            // left unopened and is reused on the next call.
            if (!ControladoraRapi.RecebeBanco()) return;
            Constantes.OpenForm(formEdicao);
        }

        /// <summary>
        /// Runs the "concorrencia" structure update behind a progress window, and refuses while the
        /// view or edit window is open. The progress ranges 0–20, 21–40 and 41–100 are set before
        /// each phase. The window closes right after the last range is set, whether or not
        /// AtualizaEstruct succeeded.
        /// </summary>
        public void JanelaSincronizaConcorrencia()
        {
            if ((formExibicao != null && !formExibicao.IsDisposed && form.MdiChildren.Contains(formExibicao)) ||
                (formEdicao != null && !formEdicao.IsDisposed && form.MdiChildren.Contains(formEdicao)))
            {
                MessageBox.Show("Feche outras janelas do menu \"Banco de dados\" antes de continuar!");
                return;
            }

            var transference = new Transferencia(100);
            transference.BtnOk.Enabled = false;
            transference.Show();
            transference.PerformStepAB(0, 20, "Recebendo banco do coletor...");
            // The database is pulled here and again inside AtualizaEstruct.
            if (!ControladoraRapi.RecebeBanco())
            {
                transference.Close();
                return;
            }
            transference.PerformStepAB(21, 40, "Preparando o banco de dados...");
            AtualizaEstruct("concorrencia");
            transference.PerformStepAB(41, 100, "Enviando banco de dados...");
            transference.Close();
        }

        /// <summary>
        /// Same create-or-restore, pull-then-open pattern as JanelaEdicao, for the viewing window.
        /// It is blocked by the edit and clear-data windows.
        /// </summary>
        public void JanelaExibirDados()
        {
            if ((formEdicao != null && !formEdicao.IsDisposed && form.MdiChildren.Contains(formEdicao)) ||
                (formLimpaDados != null && !formLimpaDados.IsDisposed && form.MdiChildren.Contains(formLimpaDados)))
            {
                MessageBox.Show("Feche outras janelas do menu \"Banco de dados\" antes de continuar!");
                return;
            }
            if ((formExibicao == null) || (formExibicao.IsDisposed))
            {
                formExibicao = new FormExibicaoInformacoesBanco();
            }
            else
            {
                formExibicao.Visible = true;
                formExibicao.Enabled = true;
                formExibicao.Focus();
                ReordenaJanelas(formExibicao);
            }
            if (!ControladoraRapi.RecebeBanco()) return;
            Constantes.OpenForm(formExibicao);
        }

        /// <summary>
        /// Opens the clear-data window. Unlike the edit and view windows, it pulls the database
        /// before creating or restoring the window, so a failed pull leaves every window untouched.
        /// </summary>
        public void LimpaDados()
        {
            if ((formExibicao != null && !formExibicao.IsDisposed && form.MdiChildren.Contains(formExibicao)) ||
                (formEdicao != null && !formEdicao.IsDisposed && form.MdiChildren.Contains(formEdicao)))
            {
                MessageBox.Show("Feche outras janelas do menu \"Banco de dados\" antes de continuar!");
                return;
            }
            if (!ControladoraRapi.RecebeBanco()) return;
            if ((formLimpaDados == null) || (formLimpaDados.IsDisposed))
            {
                formLimpaDados = new FormLimpaDados();
            }
            else
            {
                formLimpaDados.Visible = true;
                formLimpaDados.Enabled = true;
                ReordenaJanelas(formLimpaDados);
            }
            Constantes.OpenForm(formLimpaDados);
        }

        /// <summary>
        /// Updates the collector database structure for the given table name and sends the database
        /// back only when MetaBancoColetor reports success. On failure it shows
        /// MetaBancoColetor.errors when they are non-empty. It needs a detected collector and a
        /// successful pull.
        /// </summary>
        public void AtualizaEstruct(string tabela)
        {
            if (verificaColetor())
            {
                if (!ControladoraRapi.RecebeBanco())
                {
                    return;
                }
                if (MetaBancoColetor.AtualizaEstrutura(tabela))
                {
                    ControladoraRapi.EnviaBanco();
                }
                else if (MetaBancoColetor.errors != "")
                    MessageBox.Show(MetaBancoColetor.errors, "Falhas na Atualização",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Opens the installation window only when a collector is detected and ProcuraCaminhoPasta
        /// finds a folder path for it.
        /// </summary>
        public void InstalarColetor()
        {
            if (!verificaColetor()) return;
            if (!ControladoraRapi.ProcuraCaminhoPasta())
            {
                MessageBox.Show("Nenhum caminho configurado para o coletor selecionado!");
                return;
            }
            if ((formInstalacaoColetor == null) || (formInstalacaoColetor.IsDisposed))
            {
                formInstalacaoColetor = new FormInstalacaoColetor();
            }
            else
            {
                formInstalacaoColetor.Visible = true;
                formInstalacaoColetor.Enabled = true;
                ReordenaJanelas(formInstalacaoColetor);
            }
            Constantes.OpenForm(formInstalacaoColetor);
        }

        /// <summary>
        /// A new window is filled with the current device name and registration key. A reused
        /// window keeps the values it was built with, even if another collector is connected now.
        /// </summary>
        public void JanelaConfigColetor()
        {
            if (!verificaColetor()) return;
            if ((formConfigColetor == null) || (formConfigColetor.IsDisposed))
            {
                formConfigColetor = new FormConfigColetor();
                formConfigColetor.TxtDispositivo.Text = ControladoraRapi.Dispositivo;
                formConfigColetor.TxtRegistro.Text = Statics.chaveColetor;
            }
            else
            {
                formConfigColetor.Visible = true;
                formConfigColetor.Enabled = true;
                ReordenaJanelas(formConfigColetor);
            }
            Constantes.OpenForm(formConfigColetor);
        }

        /// <summary>
        /// Opens the collectors list. It needs no connected device.
        /// </summary>
        public void JanelaColetores()
        {
            if ((formColetores == null) || (formColetores.IsDisposed))
            {
                formColetores = new FormColetores();
            }
            else
            {
                formColetores.Visible = true;
                formColetores.Enabled = true;
                ReordenaJanelas(formColetores);
            }
            Constantes.OpenForm(formColetores);
        }
        /// <summary>
        /// Opens the config.cfg settings window. This window is one of those disposed on
        /// disconnect.
        /// </summary>
        public void JanelaConfiguracoesConfigCfg()
        {
            if ((formConfiguracoesConfig == null) || (formConfiguracoesConfig.IsDisposed))
            {
                formConfiguracoesConfig = new FormConfiguracoesConfigCfg();
            }
            else
            {
                formConfiguracoesConfig.Visible = true;
                formConfiguracoesConfig.Enabled = true;
                ReordenaJanelas(formConfiguracoesConfig);
            }
            Constantes.OpenForm(formConfiguracoesConfig);
        }

        /// <summary>
        /// General settings window, using the same create-or-restore pattern.
        /// </summary>
        public void JanelaConfiguracoesGerais()
        {
            if ((formConfiguracoesGerais == null) || (formConfiguracoesGerais.IsDisposed))
            {
                formConfiguracoesGerais = new FormConfig();
            }
            else
            {
                formConfiguracoesGerais.Visible = true;
                formConfiguracoesGerais.Enabled = true;
                ReordenaJanelas(formConfiguracoesGerais);
            }
            Constantes.OpenForm(formConfiguracoesGerais);
        }

        /// <summary>
        /// Collector validation window. It is available without a connected device.
        /// </summary>
        public void JanelaValidarColetor()
        {
            if ((formValidaColetor == null) || (formValidaColetor.IsDisposed))
            {
                formValidaColetor = new FormValidaColetor();
            }
            else
            {
                formValidaColetor.Visible = true;
                formValidaColetor.Enabled = true;
                ReordenaJanelas(formValidaColetor);
            }
            Constantes.OpenForm(formValidaColetor);
        }

        /// <summary>
        /// About window, using the same create-or-restore pattern.
        /// </summary>
        public void JanelaSobre()
        {
            if ((formSobre == null) || (formSobre.IsDisposed))
            {
                formSobre = new FormSobre();
            }
            else
            {
                formSobre.Visible = true;
                formSobre.Enabled = true;
                ReordenaJanelas(formSobre);
            }
            Constantes.OpenForm(formSobre);
        }

        /// <summary>
        /// Minimizes every other FenvozoForm hosted in pnlDesk and maximizes the chosen one.
        /// Windows are compared by Name, so another hosted window with the same Name is not
        /// minimized. Controls that are not FenvozoForm are ignored.
        /// </summary>
        private void ReordenaJanelas(FenvozoForm janela)
        {
            foreach (var c in pnlDesk.Controls)
            {
                if (c is FenvozoForm && ((FenvozoForm)c).Name != janela.Name)
                    ((FenvozoForm)c).WindowState = FormWindowState.Minimized;
            }
            janela.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Replaces the ENDERECOS table in the collector's enderecos.s3db with the rows of the
        /// server's IS$GETENDERECOS, then sends the file back. When no local copy exists, it first
        /// tries to pull one and, failing that, to create it. The parameter p is not used.
        /// </summary>
        internal void AtualizaEnderecos(String p)
        {
            form.Cursor = Cursors.WaitCursor;
            if (lblColetor.Text != "Coletor não conectado!")
            {
                // An existing local copy is reused as it is, without pulling a newer one from the
                // device.
                if (!File.Exists(Statics.pastaDesktop + "tempbd/enderecos.s3db"))
                {
                    try
                    {
                        if (!ControladoraRapi.RecebeBancoX("enderecos.s3db"))
                        {
                            if (!ControladoraRapi.CriaBanco("enderecos.s3db"))
                            {
                                form.Cursor = Cursors.Default;
                                return;
                            }
                        }
                        else
                        {
                            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/enderecos.s3db");
                        }
                    }
                    catch
                    {
                        form.Cursor = Cursors.Default;
                        return;
                    }
                }

                try
                {
                    // A null reader skips the update without any message. Any exception in this
                    // block is swallowed, so the success message appears only when every step ran.
                    var enderecos = ControladoraBancoFirebird.ExecuteQuery("SELECT ENDERECO, EAN, EMPRESA FROM IS$GETENDERECOS");
                    using (enderecos)
                    if (enderecos != null)
                    {
                        Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/enderecos.s3db");
                        // The table is emptied before refilling, so afterwards it holds exactly
                        // the server's rows. The casts expect ENDERECO and EAN as strings and
                        // EMPRESA as a long.
                        Statics.bancoColetor.ExecuteNonQuery("DELETE FROM ENDERECOS");
                        while (enderecos.Read())
                        {
                            Statics.bancoColetor.ExecuteNonQuery(
                                    "INSERT INTO ENDERECOS(ENDERECO, EAN, EMPRESA) VALUES('" +
                                    ((string)enderecos["ENDERECO"]).Replace("'", "''") + "','"
                                    + ((string)enderecos["EAN"]).Replace("'", "''") + "'," + (long)enderecos["EMPRESA"] + ")");
                        }
                        ControladoraRapi.EnviaBancoX("enderecos.s3db");
                        MessageBox.Show("Atualização concluída!", "Sucesso",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch
                {

                }
            }
            else
            {
                MessageBox.Show(@"Nenhum dispositivo encontrado!", @"Falhou",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            form.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the shared formServidor from Constantes, restoring it first if it is already open,
        /// and maximizes it after opening.
        /// </summary>
        internal void Servidor()
        {
            if ((formServidor != null) && (!formServidor.IsDisposed))
            {
                formServidor.Visible = true;
                formServidor.Enabled = true;
                ReordenaJanelas(formServidor);
            }
            Constantes.OpenForm(formServidor);
            Constantes.formServidor.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Embeds the external ASRDisp.exe from the desktop folder into a new host window near the
        /// top-right of the main form. This requires a detected collector, a non-null
        /// Constantes.form and VerificaRemScreen returning true. The process is started through the
        /// shell and waited on until idle. Its main window is then moved into the host with
        /// SetParent and sized 300x500 at 0,0.
        /// </summary>
        internal void RemoteScreen()
        {
            if (!verificaColetor()) return;
            if (Constantes.form != null && ControladoraRapi.VerificaRemScreen())
            {
                Form f1 = new Form();
                f1.TopLevel = true;
                f1.FormBorderStyle = FormBorderStyle.Sizable;
                f1.Icon = form.Icon;
                // Closing the host window kills the viewer process, found by its window title.
                f1.FormClosed += new FormClosedEventHandler(form1_FormClosed);
                Constantes.OpenForm(f1);
                f1.WindowState = FormWindowState.Normal;
                // Placement is applied after OpenForm. The host sits 300 pixels left of the main
                // form's right edge, at the top. For example, with a 1200-pixel-wide form it is
                // placed at x = 900, sized 280x450.
                f1.StartPosition = FormStartPosition.Manual;
                f1.Location = new Point(form.Width - 300, 0);
                f1.Width = 280;
                f1.Height = 450;
                ProcessStartInfo ps = new ProcessStartInfo();
                ps.FileName = Statics.pastaDesktop + @"\ASRDisp.exe";
                ps.Arguments = "";
                ps.UseShellExecute = true;
                ps.CreateNoWindow = true;
                ps.WindowStyle = ProcessWindowStyle.Normal;
                ps.RedirectStandardInput = false;
                ps.RedirectStandardOutput = false;
                ps.RedirectStandardError = false;
                if (File.Exists(ps.FileName))
                {
                    Process p = Process.Start(ps);
                    // Without this wait, MainWindowHandle can still be zero, and SetParent and
                    // MoveWindow would have no window to act on.
                    p.WaitForInputIdle();
                    SetParent(p.MainWindowHandle, f1.Handle);
                    MoveWindow(p.MainWindowHandle, 0, 0, 300, 500, true);
                }
                else
                {
                    MessageBox.Show("Arquivo 'ASRDisp.exe' não encontrado");
                }
            }
        }

        /// <summary>
        /// Scans every process on this machine and kills those whose main window title is exactly
        /// "ASRDisp.exe". Each title is also written to the console.
        /// </summary>
        void form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Process[] processes = Process.GetProcesses(System.Environment.MachineName);
            if (processes.Length > 0)
            {
                foreach (var process in processes)
                {
                    Console.WriteLine(process.MainWindowTitle);
                    if (process.MainWindowTitle == "ASRDisp.exe")
                        process.Kill();
                }
            }
        }

        /// <summary>
        /// Guard used before device actions. An empty Dispositivo means no collector is detected,
        /// so it warns and returns false.
        /// </summary>
        private bool verificaColetor()
        {
            if (ControladoraRapi.Dispositivo == "")
            {
                MessageBox.Show(
                    "Desculpe, isso não será possível. \n\r"
                    + @"Coletor  não encontrado. Por favor, conecte um dispositivo.", @"Aviso", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// After the user confirms (the default button is No), restores the collector database
        /// through ControladoraRapi. It then calls AtualizaEstruct with an empty name, which pulls
        /// again and sends the database back if the update succeeds.
        /// </summary>
        internal void RestauraBanco()
        {
            if (MessageBox.Show("Esta operação apagará dados de coleta do banco atual!\n\r" +
                "Faça um backup antes de prosseguir, por segurança!\n\r\n\r" +
                "Deseja Continuar?", "ATENÇÃO!!!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ControladoraRapi.RestauraBanco();
                AtualizaEstruct("");
            }
        }

        /// <summary>
        /// Copies the default company's inventory lists from the server into the collector's
        /// prod.s3db. A list whose ID isn't found in LISTAINVENTARIO is inserted together with its
        /// items. Lists already present are left untouched, including their items. The local copy
        /// is pulled only when the file is missing, and it is sent back only if the user agrees at
        /// the end.
        /// </summary>
        internal void Inventarios()
        {
            if (!verificaColetor()) return;

            if (!File.Exists(Statics.pastaDesktop + "tempbd/prod.s3db"))
            {
                if (!ControladoraRapi.RecebeBanco())
                {
                    return;
                }
            }

            List<ListaInventario> allInventarios = InventarioModel.GetAllInventarios(EmpresaModel.GetEmpresaPadrao());

            foreach (var lista in allInventarios)
            {
                String sql = "SELECT NOME FROM LISTAINVENTARIO WHERE ID = " + lista.id;
                var registros = new Hashtable();

                // The connection is reopened for each list and closed only in the send branch
                // below.
                Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                //INVENTARIO NÃO EXISTE, INSERE
                if (!Statics.bancoColetor.ExecuteQuery(sql, registros, false))
                {
                    // A list id of 0 is written as SQL null. The default company is looked up
                    // again for each list.
                    String sqlInsert = "INSERT INTO LISTAINVENTARIO(ID, NOME, EMPRESA, ISCUSTOM, STATUS) VALUES(" 
                        + (lista.id == 0 ? "null" : lista.id.ToString()) +",'" + ("" + lista.nome).Replace("'", "''") + "'," + EmpresaModel.GetEmpresaPadrao().ToString() + ", 1, 0)";
                    if (Statics.bancoColetor.ExecuteNonQuery(sqlInsert))
                    {
                        // Items are inserted only after the list row itself was inserted.
                        if (lista.itens != null)
                        {
                            foreach (var item in lista.itens)
                                InsereAtualizaItem(item);
                        }
                    }
                }
            }
            if (MessageBox.Show("Deseja enviar o banco para o coletor?", "Concluído!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Statics.bancoColetor.FechaConexaoBanco();
                ControladoraRapi.EnviaBanco();
            }
        }

        /// <summary>
        /// Inserts an inventory item unless a row with the same EAN already exists in the list
        /// given by it.idnota, in which case the existing row keeps its quantity. A new row records
        /// today's date as yyyyMMdd in DIA and the current date and time in HORA, with user 0 and
        /// coletor " - ".
        /// </summary>
        private void InsereAtualizaItem(Model.Item it)
        {
            try
            {
                // it.idnota holds the inventory list id here, and it.id becomes the new row's ID.
                var sql = "SELECT ID FROM INVENTARIO WHERE EAN = '" + ("" + it.ean).Replace("'", "''") + "' AND IDLISTA = " + it.idnota;
                var registros = new Hashtable();
                if (!Statics.bancoColetor.ExecuteQuery(sql, registros, false))
                {
                    sql = "INSERT INTO inventario (ID,EAN, QTD, DIA, USUARIO, COLETOR, HORA, IDLISTA)"
                          + "VALUES (" + it.id + ",'"
                          + ("" + it.ean).Replace("'", "''") + "',"
                          + it.qtde + ",'"
                          + DateTime.Now.ToString("yyyyMMdd") + "',0,' - ','"
                          + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "',"
                          + it.idnota + ")";
                    if (!Statics.bancoColetor.ExecuteNonQuery(sql))
                        MessageBox.Show("Erro!");
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show("Erro ao realizar a busca em: " + e1.Message);
            }
        }

        /// <summary>
        /// Rebuilds the ORDEM_RECEBIMENTO, NOTA_CEGA and produtos_nota_cega data in prod.s3db from
        /// the server's orders for Statics.chaveColetor, then sends the file back. While walking
        /// orders, their notes and their items, SQL is collected into five lists. The lists run
        /// only after the walk, in this order: order rows, notes, NOTA_CEGA, product inserts or
        /// updates, produtos_nota_cega.
        /// </summary>
        internal void Notas()
        {
            const string arquivoBanco = "prod.s3db";
            form.Cursor = Cursors.WaitCursor;
            if (lblColetor.Text != "Coletor não conectado!")
            {
                if (!File.Exists(Statics.pastaDesktop + "tempbd\\" + arquivoBanco))
                {
                    try
                    {
                        if (!ControladoraRapi.RecebeBancoX(arquivoBanco))
                        {
                            if (!ControladoraRapi.CriaBanco(arquivoBanco))
                            {
                                form.Cursor = Cursors.Default;
                                return;
                            }
                        }
                        else
                        {
                            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd\\" + arquivoBanco);
                        }
                    }
                    catch
                    {
                        form.Cursor = Cursors.Default;
                        return;
                    }
                }
                var clearNFDatabase = new List<string>();
                var insertsNFDatabase = new List<string>();
                var insertsNfcegaDatabase = new List<string>();
                var insertsNfcegaItemsDatabase = new List<string>();
                var notasCegaDatabase = new List<string>();

                List<RcbOR> nfsCega = NotaModel.getNotasCegas(Statics.chaveColetor);
                var insertsNfcegaItemsDatabaseStatusOnly = new List<string>();
                if (nfsCega != null && nfsCega.Count > 0)
                {
                    try
                    {
                        // These three deletes run on whatever connection bancoColetor already has
                        // open, before the explicit reconnect further down.
                        Statics.bancoColetor.ExecuteNonQuery("DELETE FROM ORDEM_RECEBIMENTO");
                        Statics.bancoColetor.ExecuteNonQuery("DELETE FROM NOTA_CEGA");
                        Statics.bancoColetor.ExecuteNonQuery("DELETE FROM produtos_nota_cega");
                        foreach (RcbOR nc in nfsCega)
                        {
                            // Each order's own insert statement goes into the first list, so order
                            // rows are written before their notes.
                            clearNFDatabase.Add(nc.insertString);
                            // Null results from the server become empty lists, so the loops below
                            // run without null checks.
                            nc.notas = NotaModel.GetNotasOR(nc.id) ?? new List<Nota>();

                            foreach (var nf in nc.notas)
                            {
                                if (nf.itens == null)
                                    nf.itens = NotaModel.getItensNfOR(double.Parse(nf.id)) ?? new List<Model.Item>();
                                // InsertString is read once inside a try to test it. An empty or
                                // failing value leaves the note out, and a second read adds it.
                                var clearStr = "";
                                try
                                {
                                    clearStr = nf.InsertString;
                                }
                                catch { }
                                if (clearStr != "")
                                    insertsNFDatabase.Add(nf.InsertString);

                                try
                                {
                                    // One NOTA_CEGA row per note, carrying the order's supplier,
                                    // status and id. INSERT OR REPLACE overwrites a row with the
                                    // same key, and INICIO and TERMINO start empty.
                                    string nfCegaStr = "INSERT OR REPLACE INTO NOTA_CEGA(IDNOTA, NUMERO, FORNECEDOR, STATUS, IDOR, INICIO, TERMINO) VALUES (" + nf.id +
                                        ", '" + ("" + nf.numero).Replace("'", "''") +
                                        "', '" + ("" + nc.fornecedor).Replace("'", "''") +
                                        "', " + nc.status +
                                        ", " + nc.id +
                                        ", '', '')";
                                    insertsNfcegaDatabase.Add(nfCegaStr);
                                }
                                catch (Exception exxx)
                                {

                                }

                                foreach (var it in nf.itens)
                                {
                                    try
                                    {
                                        // validade feeds the product insert. dvalidade feeds the
                                        // lookup and is set only when Configs.exibir_validade is
                                        // "S"; otherwise the lookup matches only rows whose
                                        // VALIDADE is null or empty.
                                        string validade = "", dvalidade = "";
                                        try
                                        {
                                            if (Utils12.Configs.exibir_validade == "S" && it.validade != DateTime.MinValue)
                                                dvalidade = it.validade.ToString("yyyyMMdd",CultureInfo.CreateSpecificCulture("pt-BR"));
                                        }
                                        catch { }

                                        // A note without an access key is identified by its number
                                        // followed by its CNPJ. For example, number "123" and CNPJ
                                        // "456" give "123456".
                                        var chave = nf.chave !="" ? nf.chave : nf.numero + nf.cnpj;

                                        try
                                        {
                                            validade = it.validade == DateTime.MinValue ? "" :
                                            it.validade.ToString("yyyyMMdd", CultureInfo.CreateSpecificCulture("pt-BR"));
                                        }
                                        catch { }
                                        // Matches by EAN, falling back to eannf when the item's
                                        // EAN is empty, and only within the same note key.
                                        var selectProduct = "SELECT ID FROM PRODUTOSNOTA WHERE EAN = " + (it.ean == "" ? 
                                            " '"+("" + it.eannf).Replace("'", "''")+"'" : "'"+it.ean.Replace("'", "''") + "'") + " AND CHAVENOTA = '" + ("" + chave).Replace("'", "''") + "'";
                                        // A set dvalidade is written unquoted as a yyyyMMdd
                                        // number, while an empty one becomes ''.
                                        selectProduct += " AND (VALIDADE IS NULL OR VALIDADE = " + (dvalidade == "" ? "''" : dvalidade) + ")";
                                        var resultSetupdateProduct = new Hashtable();

                                        var flagPrdInNf = false;

                               
                                        if (Statics.bancoColetor.ExecuteQuery(selectProduct, resultSetupdateProduct))
                                        {
                                            // A match takes the local row's ID as it.id and only
                                            // updates IDPRODCOL. The produtos_nota_cega row built
                                            // below then refers to that existing product.
                                            if (resultSetupdateProduct.Count > 0)
                                            {
                                                it.id = Double.Parse(((List<Object>)resultSetupdateProduct[0])[0].ToString());
                                                insertsNfcegaItemsDatabaseStatusOnly.Add("UPDATE PRODUTOSNOTA SET IDPRODCOL = "+ it.idprodcol 
                                                    + " WHERE ID = " + it.id);
                                                flagPrdInNf = true;
                                            }
                                        }

                                        if (!flagPrdInNf)
                                        {
                                            // Without a match, the item's insert template is
                                            // filled in. $idnf is replaced with the note id,
                                            // $chave with the escaped key, $data with the quoted
                                            // validity and $idor with the order id.
                                            string str = it.InsertString.Replace("$idnf", nf.id.ToString())
                                                .Replace("$chave", ("" + chave).Replace("'", "''"))
                                                .Replace("$data", "'" + validade + "'")
                                                .Replace("$idor", nc.id.ToString());
                                            // Updates and inserts share this list, which runs
                                            // after the NOTA_CEGA statements.
                                            insertsNfcegaItemsDatabaseStatusOnly.Add(str);
                                        }
                                        
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                    try
                                    {
                                        // One row per item with its status and checked quantity. A
                                        // decimal comma is turned into a dot so the number reads
                                        // as SQL; for example, 2,5 becomes 2.5.
                                        var itemcegaStr = "insert or replace into produtos_nota_cega(iditem, status_nf, qtde_nf, datahora) values (" + it.id +
                                            "," + it.status.ToString() + ", " + (it.qtdeConferida.ToString().Replace(',', '.')) + ",'')";
                                        insertsNfcegaItemsDatabase.Add(itemcegaStr);
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }

                        // Reconnects to the tempbd prod.s3db copy and runs the five lists in the
                        // order they were described.
                        Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd\\" + arquivoBanco);
                        Statics.bancoColetor.ExecuteNonQuery(clearNFDatabase);
                        Statics.bancoColetor.ExecuteNonQuery(insertsNFDatabase);
                        Statics.bancoColetor.ExecuteNonQuery(insertsNfcegaDatabase);
                        Statics.bancoColetor.ExecuteNonQuery(insertsNfcegaItemsDatabaseStatusOnly);
                        Statics.bancoColetor.ExecuteNonQuery(insertsNfcegaItemsDatabase);
                        Statics.bancoColetor.FechaConexaoBanco();
                    }
                    catch (Exception e2)
                    {
                        // Any failure while walking or writing is only traced, and the database is
                        // not sent.
                        TraceLog.Trace(e2.Message);
                        form.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    // When the server returns no orders, this branch shows the no-device message
                    // and sends nothing.
                    form.Cursor = Cursors.Default;
                    MessageBox.Show(@"Nenhum dispositivo encontrado!", @"Falhou", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                try
                {
                    // The file is sent only after all lists ran and the connection was closed. A
                    // send failure just restores the cursor.
                    ControladoraRapi.EnviaBancoX(arquivoBanco);
                }
                catch
                {
                    form.Cursor = Cursors.Default;
                    return;
                }
                form.Cursor = Cursors.Default;
            }
        }
    }
}
