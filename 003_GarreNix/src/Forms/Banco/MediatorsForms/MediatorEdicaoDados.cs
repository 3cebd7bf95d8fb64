/*
 * Wires the buttons of FormEdicaoDados to actions that change the `produtos` table in the
 * collector database reached through Statics.bancoColetor. Records come either from a
 * separator-delimited text file or from the Firebird procedure IS$GETPRODSTOCOL. OnClickButton
 * dispatches on the button name, and for btnExecutar also on the `acao` string given to the
 * constructor. Both import paths rebuild the shared `prods` list, which SetProdsToDb then turns
 * into the grid's rows. After every handled click that does not return early, an existing temp
 * database file triggers closing the connection and sending it through ControladoraRapi.EnviaBanco
 * on a new thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using static GarreNix.Classes.Constantes;
using Model;
using Utils12;
using Utils12.Classes;
using Utils12.Forms;

namespace GarreNix.Forms.Banco.MediatorsForms
{
    /// <summary>
    /// Holds references to the form's controls and the state shared by the click handlers, so one
    /// instance serves one FormEdicaoDados for its whole life.
    /// </summary>
    public class MediatorEdicaoDados
    {
        private readonly FormEdicaoDados form;
        private Button btnBuscar, btnExecutar, btnDbAll, btnDbDias, btnDbAlter;
        private TextBox txtArquivo;
        private BindingSource produtoBindingSource;
        private readonly OpenFileDialog opn = new OpenFileDialog();
        private Label lblQtdRegistros;
        /// <summary>
        /// Chooses what btnExecutar does: "deletar" removes the EANs listed in the file, "exibir"
        /// runs no action, "limpar" empties the table, and any other value imports the file.
        /// </summary>
        private readonly string acao;
        /// <summary>
        /// Worker thread for the file dialog or the Firebird load; each of those clicks assigns a
        /// new thread here.
        /// </summary>
        private Thread runningThread;
        /// <summary>
        /// Products last imported or loaded; SetProdsToDb renders this list, so it reflects the
        /// most recent import even after clicks that load nothing.
        /// </summary>
        private List<Produto> prods = new List<Produto>();
        /// <summary>
        /// First argument of IS$GETPRODSTOCOL, set to 0, 1 or 2 by btnDbAll, btnDbDias and
        /// btnDbAlter; 0 also makes UpdtProdsFromDb wipe the table first and insert every product.
        /// </summary>
        private int quais = 2;
        /// <summary>
        /// InitComponents reads the controls from the form, so the form's controls must already
        /// exist when this runs.
        /// </summary>
        public MediatorEdicaoDados(FormEdicaoDados form, string acao)
        {
            this.form = form;
            this.acao = acao;
            InitComponents();
        }

        /// <summary>
        /// All five buttons share one handler that switches on Button.Name, so each control's Name
        /// must equal its case label in OnClickButton.
        /// </summary>
        private void InitComponents()
        {
            btnBuscar = form.BtnBuscar;
            btnExecutar = form.BtnExecutar;
            btnDbAll = form.BtnDbAll;
            btnDbAlter = form.BtnDbAlter;
            btnDbDias = form.BtnDbDias;
            txtArquivo = form.TxtArquivo;
            lblQtdRegistros = form.LblQtdRegistros;

            btnBuscar.Click += OnClickButton;
            btnExecutar.Click += OnClickButton;
            btnDbAlter.Click += OnClickButton;
            btnDbAll.Click += OnClickButton;
            btnDbDias.Click += OnClickButton;

            // Prefills the path with the last one saved in Settings, so btnExecutar can be used
            // again without browsing.
            txtArquivo.Text = Settings.PastaArquivo;
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            // Only Button senders are handled; any other sender falls through without touching the
            // database or the grid.
            if (obj.GetType() == typeof(Button))
            {
                Button button = (Button)obj;
                bool sucessoInsert = false;

                switch (button.Name)
                {
                    case "btnExecutar":
                        if (txtArquivo.Text == "" && acao == "exibir")
                            return;
                        // An empty path returns before any action and before the common tail
                        // below, so no database is sent and the grid is not refreshed; this holds
                        // for every acao, including "limpar", which never reads the file.
                        if (txtArquivo.Text == "") 
                            return;
                        // The path is persisted before its existence is checked, so a missing file
                        // is still remembered.
                        Settings.PastaArquivo = txtArquivo.Text;
                        Cursor.Current = Cursors.WaitCursor;
                        switch (acao)
                        {
                            case "deletar":
                                // Each line's first field is taken as an EAN by DeletaDados; the
                                // whole file is read into memory and the reader closed before any
                                // delete runs.
                                if (!File.Exists(txtArquivo.Text))
                                {
                                    MessageBox.Show("O arquivo selecionado não existe!\nSelecione novamente o arquivo antes de realizar esta operação!");
                                    TraceLog.Trace("O arquivo selecionado não existe!\nSelecione novamente o arquivo antes de realizar esta operação! " + txtArquivo.Text);
                                    return;
                                }
                                StreamReader fileDeleteData = new StreamReader(txtArquivo.Text);
                                List<StringBuilder> strDeleteData = new List<StringBuilder>();
                                while (!fileDeleteData.EndOfStream)
                                {
                                    strDeleteData.Add(new StringBuilder(fileDeleteData.ReadLine()));
                                }
                                fileDeleteData.Close();
                                DeletaDados(strDeleteData);
                                break;
                            // Nothing is executed; the click only reaches the common tail that
                            // sends the database and redraws the grid.
                            case "exibir":
                                break;
                            case "limpar":
                                var dialogResut = MessageBox.Show("Deseja excluir todos os registros inseridos?", "Exclusão!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dialogResut == DialogResult.Yes)
                                {
                                    // A null list tells DeletaDados to delete every row instead of
                                    // specific EANs.
                                    DeletaDados(null);
                                }
                                break;
                            // Import path; it is the only branch that sets sucessoInsert, so the
                            // rename prompt below follows imports only.
                            default:
                                if (!File.Exists(txtArquivo.Text))
                                {
                                    MessageBox.Show("O arquivo selecionado não existe!\nSelecione novamente o arquivo antes de realizar esta operação!");
                                    TraceLog.Trace("O arquivo selecionado não existe!\nSelecione novamente o arquivo antes de realizar esta operação! " + txtArquivo.Text);
                                    return;
                                }
                                StreamReader file = new StreamReader(txtArquivo.Text);
                                List<StringBuilder> strData = new List<StringBuilder>();
                                while (!file.EndOfStream)
                                {
                                    strData.Add(new StringBuilder(file.ReadLine()));
                                }
                                // The reader stays open while InsereEditaDados works and is closed
                                // afterwards.
                                sucessoInsert = InsereEditaDados(strData);
                                file.Close();
                                break;
                        }
                        // Renaming with a time suffix keeps the same file from being imported
                        // again. The year, month, day, hour, minute and second are concatenated
                        // without padding or separators. Clearing the text box makes the next
                        // btnExecutar return early until a new file is chosen.
                        if (sucessoInsert && File.Exists(txtArquivo.Text))
                        {
                            if (MessageBox.Show("Deseja renomear o arquivo para não utiliza-lo mais?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                File.Move(txtArquivo.Text, txtArquivo.Text + "-" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second);
                                txtArquivo.Text = "";
                            }
                        }
                        Cursor.Current = Cursors.Arrow;
                        break;
                    case "btnBuscar":
                        // OpenFileDialog needs a single-threaded apartment, so the dialog runs on
                        // its own STA thread and this handler returns at once; the chosen path
                        // comes back through UpdateStatus.
                        runningThread = new Thread(OpenDlg);
                        runningThread.SetApartmentState(ApartmentState.STA);
                        runningThread.Start();
                        break;
                    case "btnDbAll":
                        // The three database buttons act only while ControladoraRapi.Dispositivo
                        // names a connected collector; they differ only in the mode written to
                        // quais.
                        if (!string.IsNullOrEmpty(ControladoraRapi.Dispositivo))
                        {
                            quais = 0;
                            UpdtProdsOnThread();
                        }
                        else
                            MessageBox.Show("Não há coletor conectado. Por favor, verifique a conexão do cabo...");
                        break;
                    case "btnDbDias":
                        if (!string.IsNullOrEmpty(ControladoraRapi.Dispositivo))
                        {
                            quais = 1;
                            UpdtProdsOnThread();
                        }
                        else
                            MessageBox.Show("Não há coletor conectado. Por favor, verifique a conexão do cabo...");
                        break;
                    case "btnDbAlter":
                        if (!string.IsNullOrEmpty(ControladoraRapi.Dispositivo))
                        {
                            quais = 2;
                            UpdtProdsOnThread();
                        }
                        else
                            MessageBox.Show("Não há coletor conectado. Por favor, verifique a conexão do cabo...");
                        break;
                }
                // Common tail for every click that did not return early. When the temp database
                // exists, its connection is closed and the file is sent on a thread that is
                // started but not awaited. The grid is then rebuilt from prods, a second time
                // after a database load.
                if (Directory.Exists(Statics.pastaDesktop + "tempbd/") && File.Exists(Statics.pastaDesktop + "tempbd/prod.s3db"))
                {
                    Statics.bancoColetor.FechaConexaoBanco();
                    Thread envThread = new Thread(ControladoraRapi.EnviaBanco);
                    envThread.Start();
                }
                Cursor.Current = Cursors.Default;
                SetProdsToDb();
            }
        }

        /// <summary>
        /// Runs UpdtProdsFromDb on an STA thread and blocks the caller in Join until it ends, so
        /// the load behaves synchronously for the click handler. The grid is redrawn afterwards.
        /// </summary>
        private void UpdtProdsOnThread()
        {
            Cursor.Current = Cursors.WaitCursor;
            runningThread = new Thread(UpdtProdsFromDb);
            try
            {
                runningThread.SetApartmentState(ApartmentState.STA);
                runningThread.Start();
                runningThread.Join();
            }
            catch
            {
                runningThread.Abort();
                runningThread.Join();
            }
            // Refreshes the grid with the list the worker just filled; by this point the worker
            // has ended because of the Join above.
            SetProdsToDb();
            Cursor.Current = Cursors.Default;
            runningThread.Abort();
            runningThread.Join();
        }

        /// <summary>
        /// Loads products from Firebird and writes them into the collector table. The query window
        /// runs from 30 days before now until now, formatted dd.MM.yyyy. Every statement is queued
        /// and executed in two blocks at the end, updates first, and a summary is shown. Any
        /// exception, including those rethrown inside, ends in the outer catch as an error message,
        /// after the inner handlers have closed the progress window.
        /// </summary>
        private void UpdtProdsFromDb()
        {
            var dt = DateTime.Now;
            dt = dt.AddDays(-30);
            string dtStart = dt.ToString("dd.MM.yyyy");
            dt = DateTime.Now;
            string dtEnd = dt.ToString("dd.MM.yyyy");
            string selectQuery = "SELECT EAN, DESCR, PRECO, QTDE, VALIDADE, DECIMAIS, LOTE, IDPROD FROM IS$GETPRODSTOCOL(" + quais + ",'" + dtStart + "','" + dtEnd + "')";
            var queriesForExecute = new List<string>();
            var queriesForInsert = new List<string>();
            try
            {
                // The progress window is created and shown on this worker thread; its Ok button
                // stays disabled while the load runs.
                Transferencia trans = new Transferencia(0);
                trans.LblTransferencia.Text = "Lendo produtos. Aguarde...";
                trans.BtnOk.Enabled = false;
                trans.Show();
                trans.Update();
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    FbDataReader fb = Utils12.Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(selectQuery);
                    // prods is replaced before reading, so a null reader leaves it empty and the
                    // grid shows no rows.
                    prods = new List<Produto>();
                    if (fb != null)
                    {
                        while (fb.Read())
                        {
                            // PRECO and IDPROD are parsed outside the inner try, so a bad value
                            // there aborts the whole load through the handlers below.
                            Produto prod = new Produto
                            {
                                ean = fb["EAN"].ToString(),
                                descricao = fb["DESCR"].ToString(),
                                preco = decimal.Parse(fb["PRECO"].ToString()),
                                idprod = double.Parse(fb["IDPROD"].ToString())
                            };
                            try
                            {
                                // Index 4 is VALIDADE in the select list. A database null turns
                                // into "" through ToString, so the empty check is what skips rows
                                // without a validity; those keep the default qtde and vencimento.
                                // Any parse failure in this block is swallowed and leaves the
                                // remaining fields at their defaults.
                                var objInArray = fb[4];
                                if (objInArray != null && fb["VALIDADE"].ToString() != "")
                                {
                                    prod.qtde = decimal.Parse(fb["QTDE"].ToString());
                                    prod.vencimento = DateTime.Parse(fb["VALIDADE"].ToString());
                                }
                                prod.decimais = int.Parse(fb["DECIMAIS"].ToString());
                                prod.isLote = int.Parse(fb["LOTE"].ToString());
                            }
                            catch { }
                            prods.Add(prod);
                        }
                        if (prods.Count > 0)
                        {
                            // The SQLite file under tempbd is opened only when no connection is
                            // live, and all following statements run against it.
                            if (!Statics.bancoColetor.VerificaConexao()) Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                            // Mode 0 is a full reload: the table is emptied first, and because the
                            // existence check below is skipped when quais is 0, every product goes
                            // through "insert or replace".
                            if (quais == 0)
                                DeletaDados(null);
                            int qtdRegistros = prods.Count;
                            trans.PgBar.Maximum = qtdRegistros;
                            trans.LblTransferencia.Text = "Carregando " + qtdRegistros + " itens...";
                            trans.PgBar.Style = ProgressBarStyle.Marquee;
                            trans.Update();
                            bool needBeginTransaction = false, needBeginTransactionInsert = false;
                            foreach (Produto prod in prods)
                            {
                                var prd = prod;
                                string queryExecute = "SELECT EAN from produtos WHERE EAN = '" + EscapeSql(prd.ean) + "'";
                                var dic = new Hashtable();
                                // In modes 1 and 2, an EAN already present is updated and a new
                                // one is inserted.
                                if (quais != 0 && Statics.bancoColetor.ExecuteQuery(queryExecute, dic, false))
                                {
                                    //atualiza
                                    queryExecute = "UPDATE produtos SET DESCR = '" + prd.descricao.Replace('\'','`') +
                                                   "', PRECO = '" + prd.preco.ToString("0.00").Replace(',','.') +
                                                   "', ATUALIZADO = '" + DateTime.Now.ToString("dd/MM/yyyy") +
                                                   "', VALIDADE = '" + prd.vencimento.ToString("dd/MM/yyyy") +
                                                   "', QTDE = '" + prd.qtde.ToString(CultureInfo.InvariantCulture) +
                                                   "', DECIMAIS = '" + prd.decimais.ToString() +
                                                   "', LOTE = '" + prd.isLote.ToString() +
                                                   "', IDPROD = " + prd.idprod.ToString() +
                                                   " WHERE EAN = '" + EscapeSql(prd.ean) + "'";
                                    try
                                    {
                                        // Only the first UPDATE of the run is executed here, with
                                        // the second argument true. That statement is still queued
                                        // below, so it also runs again in the block.
                                        if (!needBeginTransaction)
                                        {
                                            needBeginTransaction = true;
                                            Statics.bancoColetor.ExecuteNonQuery(queryExecute, true);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + "\n\r" + queryExecute);
                                        throw;
                                    }
                                    queriesForExecute.Add(queryExecute);
                                }
                                else
                                {
                                    //insere
                                    queryExecute = "insert or replace into produtos(EAN, DESCR, PRECO, ATUALIZADO, VALIDADE, QTDE, DECIMAIS, LOTE, IDPROD) values('" +
                                                   EscapeSql(prod.ean) + "','" + prod.descricao.Replace('\'', '`') + "', '" +
                                                   prd.preco.ToString("0.00").Replace(',', '.') + "', '" +
                                                   DateTime.Now.ToString("dd/MM/yyyy") + "', '" +
                                                   prd.vencimento.ToString("dd/MM/yyyy") + "', '" +
                                                   prd.qtde.ToString(CultureInfo.InvariantCulture) + "', '" +
                                                   prd.decimais + "', '" +
                                                   prd.isLote + "', " + prd.idprod + ")";
                                    try
                                    {
                                        // Same as for updates: only the first insert runs
                                        // immediately with the flag true, and it is also queued
                                        // for the block execution.
                                        if (!needBeginTransactionInsert)
                                        {
                                            needBeginTransactionInsert = true;
                                            Statics.bancoColetor.ExecuteNonQuery(queryExecute, true);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + "\n\r" + queryExecute);
                                        throw;
                                    }
                                    queriesForInsert.Add(queryExecute);
                                }
                            }
                        }
                        // The block writes happen only while runningThread reports exactly
                        // Running. Otherwise a message asks to restart, and none of the queued
                        // statements are executed.
                        if (runningThread.ThreadState == ThreadState.Running)
                        {
                            try
                            {
                                // The two lists run as separate blocks, updates before inserts;
                                // the counts shown come from the list sizes, not from rows
                                // affected.
                                Statics.bancoColetor.ExecuteBlockNonQuery(queriesForExecute);
                                Statics.bancoColetor.ExecuteBlockNonQuery(queriesForInsert);
                                MessageBox.Show("Total de produtos\nInseridos: " + queriesForInsert.Count + "\nAtualizados: " + queriesForExecute.Count, "CysaVo");
                                TraceLog.Trace("Total de produtos\nInseridos: " + queriesForInsert.Count + "\nAtualizados: " + queriesForExecute.Count);
                            }
                            catch (Exception ex)
                            {
                                TraceLog.Trace("Falha na atualização de produtos.\n\rTente restaurar o banco de dados.\n\r" + ex.Message);
                                Cursor.Current = Cursors.Default;
                                trans.Close();
                                throw;
                            }
                            Cursor.Current = Cursors.Default;
                            trans.Close();
                        }
                        else
                        {
                            MessageBox.Show("Processo do sistema está encerrado. Por favor reinicie o processo.", "Falha no processo");
                        }
                    }
                    else
                    {
                        // Reached when the reader is null; the window is closed and prods stays
                        // empty.
                        trans.Close();
                    }
                    Cursor.Current = Cursors.Default;
                }
                catch
                {
                    Cursor.Current = Cursors.Default;
                    trans.Close();
                    throw;
                }

            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.WaitCursor;
                MessageBox.Show("Falha na transferência de dados! " + ex.Message, "Erro",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the grid source as an all-string DataTable from prods. Price and quantity use
        /// the current culture with two decimals. DateTime.MinValue shows as an empty validity. Any
        /// error while building is swallowed, leaving the previous grid source, but the label is
        /// still updated with prods.Count.
        /// </summary>
        private void SetProdsToDb()
        {
            var dt = new DataTable();
            dt.Columns.Add("Ean");
            dt.Columns.Add("Descricao");
            dt.Columns.Add("Preco");
            dt.Columns.Add("Validade");
            dt.Columns.Add("Quantidade");
            dt.Columns.Add("Decimais");
            dt.Columns.Add("Lote");
            try
            {
                foreach (var pr in prods)
                {
                    dt.Rows.Add(new object[]{
                                            pr.ean,
                                            pr.descricao,
                                            pr.preco.ToString("0.00"),
                                            (pr.vencimento == DateTime.MinValue) ? "" : pr.vencimento.ToString("dd/MM/yyyy"),
                                            pr.qtde.ToString("0.00"),
                                            pr.decimais.ToString(),
                                            pr.isLote.ToString()
                    });
                }
                form.DtDados.DataSource = dt;
            }
            catch (Exception) { }
            lblQtdRegistros.Text = "Registros inseridos/atualizados: " + prods.Count;

        }

        /// <summary>
        /// Runs on the STA thread started for btnBuscar; the path is passed back only when OK was
        /// pressed and a name was chosen.
        /// </summary>
        private void OpenDlg()
        {
            opn.Title = "Arquivo de dados";
            opn.DefaultExt = "txt";
            opn.Filter = "Arquivo txt (*.txt)|*.txt";
            opn.Multiselect = false;
            DialogResult result = opn.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (opn.FileName != "")
                    UpdateStatus(opn.FileName);
            }
            runningThread.Abort();
            runningThread.Join();
        }

        /// <summary>
        /// Called from the dialog thread; when the text box needs marshalling it re-invokes itself
        /// on the UI thread through ModificaTextBox and sets the text there.
        /// </summary>
        private void UpdateStatus(string value)
        {
            if (txtArquivo.InvokeRequired)
            {
                txtArquivo.Invoke(new ModificaTextBox(UpdateStatus), new object[] { value });
            }
            else
                txtArquivo.Text = value;
        }

        /// <summary>
        /// The separator comes from Configs.separadorImportacao only when that value is exactly one
        /// character; "" or "||" fall back to '|', while ";" gives ';'. With a list, each line's
        /// first field is deleted as its own statement, and a failure is reported without stopping
        /// the rest. An empty line yields an empty EAN and a delete for that value. With null, the
        /// whole table is cleared in one statement.
        /// </summary>
        private void DeletaDados(List<StringBuilder> str)
        {
            char separador;
            if (!Char.TryParse(Configs.separadorImportacao, out separador))
                separador = '|';
            if (str != null)
            {
                foreach (StringBuilder s in str)
                {
                    string ean = s.ToString().Split(separador)[0];
                    string deleteQueryString = "DELETE from produtos WHERE EAN = '" + EscapeSql(ean) + "'";
                    TraceLog.Trace(deleteQueryString);
                    if (!Statics.bancoColetor.ExecuteNonQuery(deleteQueryString))
                    {
                        MessageBox.Show("Erro ao tentar excluir o produto de EAN => " + ean);
                        TraceLog.Trace("Erro ao tentar excluir o produto de EAN => " + ean);
                    }
                }
            }
            else
            {
                string deleteQueryString = "DELETE from produtos";
                TraceLog.Trace(deleteQueryString);
                if (!Statics.bancoColetor.ExecuteNonQuery(deleteQueryString))
                {
                    MessageBox.Show("Erro ao tentar excluir todos os produtos!");
                    TraceLog.Trace("Erro ao tentar excluir todos os produtos!");
                }
            }
        }

        /// <summary>
        /// Parses each non-empty line and queues one UPDATE when its EAN exists, or an insert
        /// otherwise. All queued updates, then all inserts, run at the end, and true is returned
        /// when either block reports success. prods receives one product per counted line for the
        /// grid.
        /// </summary>
        private bool InsereEditaDados(List<StringBuilder> str)
        {
            bool sucessoInsert = false;
            int ins = 0;
            int edit = 0;
            List<string> updt = new List<string>();
            List<string> insrt = new List<string>();
            prods = new List<Produto>();
            char separador;
            if (!Char.TryParse(Configs.separadorImportacao, out separador))
                separador = '|';
            // Field layout per line: 0 EAN, 1 description, 2 price, 3 validity, 4 quantity, 5
            // decimais, 6 lote. A line with only one field, or with five or six fields, throws an
            // index error in the try below.
            foreach (StringBuilder s in str)
            {
                if (s.ToString() == "")
                    continue;
                string ean = "", desc = "", preco = "", vencimento = "", qtde = "", decimais = "", lote = "";
                try
                {
                    ean = s.ToString().Split(separador)[0];
                    desc = s.ToString().Split(separador)[1];
                    // Apostrophes in the description become spaces, not doubled quotes, before it
                    // goes into the SQL text.
                    if (desc != "")
                        desc = desc.Replace("'", " ");
                    if (s.ToString().Split(separador).Length > 2)
                        preco = s.ToString().Split(separador)[2].Replace(',', '.');
                    if (s.ToString().Split(separador).Length > 3)
                        vencimento = s.ToString().Split(separador)[3];
                    else
                        vencimento = "-1";
                    if (s.ToString().Split(separador).Length > 4)
                    {
                        qtde = s.ToString().Split(separador)[4];
                        decimais = s.ToString().Split(separador)[5];
                        lote = s.ToString().Split(separador)[6];
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao inserir produtos.\nRegistro: " + s + "\nAbortando inserção!\nVerifique o sinal separador ou a estrutura do arquivo", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TraceLog.Trace("Erro ao inserir produtos." + ex.Message);
                    // Returning here skips the block execution, so no statement queued for earlier
                    // lines is run; prods keeps the earlier lines.
                    return sucessoInsert;
                }
                string queryslctString;
                var queryslctDict = new Hashtable();
                // The connection is opened per line when needed; if it still cannot be opened, the
                // method returns false without running any queued statement.
                if (!Statics.bancoColetor.VerificaConexao())
                    Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                if (!Statics.bancoColetor.VerificaConexao())
                    return sucessoInsert;
                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                if (Statics.bancoColetor.ExecuteQuery(queryslctString = "SELECT EAN from produtos WHERE EAN = '" + EscapeSql(ean) + "'", queryslctDict, false))
                {
                    // Lines with a price get a full UPDATE. Two-field lines update only the
                    // description, the date and DECIMAIS, which receives the "-1" from vencimento.
                    if (s.ToString().Split(separador).Length > 2)
                        queryslctString = "UPDATE produtos SET DESCR = '" + desc + "', PRECO = '" + EscapeSql(preco) + "', ATUALIZADO = '" +
                                          dt + "', VALIDADE = '" + EscapeSql(vencimento) + "', QTDE = '" + EscapeSql(qtde) + "', DECIMAIS = '" +
                                          EscapeSql(decimais) + "', LOTE = '" + EscapeSql(lote) + "' WHERE EAN = '" + EscapeSql(ean) + "'";
                    else
                        queryslctString = "UPDATE produtos SET DESCR = '" + desc + "', ATUALIZADO = '" + dt +
                                          "', DECIMAIS = '" + EscapeSql(vencimento) + "' WHERE EAN = '" + EscapeSql(ean) + "'";
                    edit++;
                    updt.Add(queryslctString);
                }
                else
                {
                    if (s.ToString().Split(separador).Length > 2)
                        queryslctString = "insert into produtos(EAN, DESCR, PRECO, ATUALIZADO, VALIDADE, QTDE, DECIMAIS, LOTE) values('" +
                                           EscapeSql(ean) + "','" + desc + "','" + EscapeSql(preco) + "','" + dt + "','" + EscapeSql(vencimento) + "','" + EscapeSql(qtde) +
                                          "','" + EscapeSql(decimais) + "','" + EscapeSql(lote) + "')";
                    else
                        queryslctString = "insert into produtos(EAN, DESCR, ATUALIZADO, DECIMAIS) values('" + EscapeSql(ean) + "','" + desc +
                                          "','" + dt + "'," + vencimento + " )";
                    ins++;
                    insrt.Add(queryslctString);
                }
                // The connection is closed after each line's existence check and reopened on the
                // next line.
                if (Statics.bancoColetor.VerificaConexao())
                    Statics.bancoColetor.FechaConexaoBanco();

                Produto prod = new Produto();
                prod.ean = ean;
                prod.descricao = desc;
                if (s.ToString().Split(separador).Length > 2)
                {
                    try
                    {
                        // The dot is turned back into a comma before parsing with the current
                        // culture; an unparsable price becomes 0.
                        prod.preco = decimal.Parse(preco.Replace('.',','));
                    }
                    catch
                    {
                        prod.preco = 0;
                    }
                }
                // Validity, quantity, decimais and lote are parsed only for lines with more than
                // four fields. The validity must match dd/MM/yyyy in pt-BR, or it becomes
                // DateTime.MinValue and shows empty in the grid.
                if (s.ToString().Split(separador).Length > 4)
                {
                    try
                    {
                        prod.vencimento =
                            DateTime.ParseExact(vencimento, "dd/MM/yyyy", new CultureInfo("pt-BR"));
                    }
                    catch
                    {
                        prod.vencimento = DateTime.MinValue;
                    }
                    try
                    {
                        prod.qtde = decimal.Parse(qtde);
                        prod.decimais = int.Parse(decimais);
                        prod.isLote = int.Parse(lote);
                    }
                    catch
                    {
                        // A failure in any of the three parses resets all three, including values
                        // already assigned, to these defaults.
                        prod.decimais = -1;
                        prod.qtde = 0;
                        prod.isLote = 0;
                    }

                }
                prods.Add(prod);
            }
            if (Statics.bancoColetor.ExecuteBlockNonQuery(updt))
                sucessoInsert = true;
            if (Statics.bancoColetor.ExecuteBlockNonQuery(insrt))
                sucessoInsert = true;
            Cursor.Current = Cursors.Default;
            // The counts come from how lines were classified, not from how the blocks ended, so
            // they are shown even when a block fails.
            MessageBox.Show("Total de produtos\nInseridos: " + ins +
                                "\nAtualizados: " + edit);
            TraceLog.Trace("Total de produtos\nInseridos: " + ins + "\nAtualizados: " + edit);
            // SetProdsToDb, called afterwards by OnClickButton, overwrites this label with
            // prods.Count, which equals ins plus edit here because each counted line also adds one
            // product.
            lblQtdRegistros.Text = "Registros inseridos/atualizados: " + (ins + edit);
            
            return sucessoInsert;
        }

        /// <summary>
        /// Closes the collector connection and deletes the temp database; after a successful
        /// delete, ControladoraRapi.EnviaBancoNovamente is cleared. A delete error is only shown.
        /// </summary>
        public void FechaConexaoBanco()
        {
            Statics.bancoColetor.FechaConexaoBanco();
            if (Directory.Exists(Statics.pastaDesktop + "tempbd/") && File.Exists(Statics.pastaDesktop + "tempbd/prod.s3db"))
            {
                try
                {
                    File.Delete(Statics.pastaDesktop + "tempbd/prod.s3db");
                    ControladoraRapi.EnviaBancoNovamente = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Ops! :(");
                }
            }
        }

        /// <summary>
        /// Looks up each line's EAN in the collector table and binds the products found to
        /// produtoBinding, returning their count. Lines with more than three fields select the full
        /// column set, and the others select only EAN, description and price. The local prods hides
        /// the field, so the grid's list is untouched.
        /// </summary>
        private int SelectDados(BindingSource produtoBinding, List<StringBuilder> str)
        {
            List<Produto> prods = new List<Produto>();
            char separador;
            if (!Char.TryParse(Configs.separadorImportacao, out separador))
                separador = '|';
            foreach (StringBuilder s in str)
            {
                string ean = "";
                ean = s.ToString().Split(separador)[0];
                string queryslctString;
                if (s.ToString().Split(separador).Length > 3)
                    queryslctString = "SELECT EAN, DESCR, PRECO, VALIDADE, QTDE, DECIMAIS, LOTE from produtos WHERE EAN = '" +
                                       EscapeSql(ean) + "'";
                else
                    queryslctString = "SELECT EAN, DESCR, PRECO from produtos WHERE EAN = '" + EscapeSql(ean) + "'";
                var queryslctDict = new Hashtable();
                if (Statics.bancoColetor.ExecuteQuery(queryslctString, queryslctDict))
                {
                    // The Hashtable is read with keys 0 to Count minus 1, each holding one row as
                    // a List<object> in select-column order.
                    for (int i = 0; i < queryslctDict.Count; i++)
                    {
                        Produto prod = new Produto();
                        prod.ean = ((List<object>)queryslctDict[i])[0].ToString();
                        prod.descricao = ((List<object>)queryslctDict[i])[1].ToString();
                        if (((List<object>)queryslctDict[i])[2].ToString() != "")
                            prod.preco = decimal.Parse(((List<object>)queryslctDict[i])[2].ToString());
                        else
                            prod.preco = decimal.Parse("0,00");
                        if (s.ToString().Split(separador).Length > 3)
                        {
                            // These parses have no try, so a stored validity that is not
                            // dd/MM/yyyy, or a non-numeric value, throws out of the method.
                            prod.vencimento = DateTime.ParseExact(((List<object>)queryslctDict[i])[3].ToString(), "dd/MM/yyyy", new CultureInfo("pt-BR"));
                            prod.qtde = decimal.Parse(((List<object>)queryslctDict[i])[4].ToString());
                            prod.decimais = int.Parse(((List<object>)queryslctDict[i])[5].ToString());
                            prod.isLote = int.Parse(((List<object>)queryslctDict[i])[6].ToString());
                        }
                        prods.Add(prod);
                    }
                }
            }
            produtoBinding.DataSource = prods;
            return prods.Count;
        }

        /// <summary>
        /// Matches UpdateStatus so it can be passed to Control.Invoke.
        /// </summary>
        private delegate void ModificaTextBox(string value);

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, so "d'agua" becomes
        /// "d''agua"; null is passed through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
