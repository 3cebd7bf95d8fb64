/*
 * Exports one of three local tables (labels, competitor prices or price suggestions, chosen by
 * radio button) to a timestamped text file, empties that table, and optionally uploads the file.
 * The constructor takes the form's controls and hooks their click and key events. The OK button,
 * the Enter key and the configured advance key all lead to geraArquivo, while Cancel, Backspace
 * and the configured back key only close the dialog. geraArquivo picks the file prefix, calls one
 * Backup method and then reports the outcome. Each Backup method writes through the shared
 * Constantes.NomeArquivo and Constantes.ArquivoInsercao statics, so after a call they refer to the
 * last exported file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12;
using CysaVoCol.Classes;
using UtilsBaseCF12.Arquivo;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Forms.ControlePrecos.MediatorControlePrecos
{
    /// <summary>
    /// Holds the form's controls so the handlers and geraArquivo can read the selected radio button
    /// and set the dialog result, which is how every path here ends the dialog.
    /// </summary>
    public class MediatorEscolhaArquivo : Mediator
    {
        #region Declarações de componentes do form
        private RadioButton rdEstabelecimento;
        private RadioButton rdConcorrencia;
        private RadioButton rbtSugestao;
        private Button btnOk;
        private Button btnCancel;
        private FormEscolhaArquivo formEscolha;
        /// <summary>
        /// When true, a generated file is sent with UploadFile.EnviaArquivo after it is written;
        /// when false the user is only told it was generated.
        /// </summary>
        private readonly bool enviaServidor;
        #endregion

        /// <summary>
        /// Control fetching and event wiring happen during construction, so the form's controls
        /// must already exist when the mediator is built.
        /// </summary>
        public MediatorEscolhaArquivo(FormEscolhaArquivo form, bool enviaServidor)
            : base(form)
        {
            formEscolha = form;
            this.enviaServidor = enviaServidor;
            initComponents();
        }

        private void initComponents()
        {
            rdEstabelecimento = formEscolha.RdEstabelecimento;
            rdConcorrencia = formEscolha.RdConcorrencia;
            rbtSugestao = formEscolha.RbtSugestao;
            btnOk = formEscolha.BtnOk;
            btnCancel = formEscolha.BtnCancel;

            // Passes the configured advance and back keys to the OK and Cancel buttons; the same
            // ConfigKeys values are matched again in OnKeyDown.
            Statics.AlteraNomeTecla(btnOk, ConfigKeys.avancar);
            Statics.AlteraNomeTecla(btnCancel, ConfigKeys.voltar);

            btnOk.Click += new EventHandler(this.OnClickButton);

            btnCancel.Click += new EventHandler(btnCancel_Click);

            // Every control gets the same KeyDown handler, so the configured keys work wherever
            // focus sits.
            rdEstabelecimento.KeyDown += new KeyEventHandler(this.OnKeyDown);
            rdConcorrencia.KeyDown += new KeyEventHandler(this.OnKeyDown);
            rbtSugestao.KeyDown += new KeyEventHandler(this.OnKeyDown);
            btnOk.KeyDown += new KeyEventHandler(this.OnKeyDown);
            btnCancel.KeyDown += new KeyEventHandler(this.OnKeyDown);

            rdEstabelecimento.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            rdConcorrencia.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            rbtSugestao.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            btnOk.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            // Cancel gets its own KeyPress handler: any character typed on it, Enter included,
            // closes the dialog without generating a file, unlike the other controls where Enter
            // exports.
            btnCancel.KeyPress += new KeyPressEventHandler(btnCancel_KeyPress);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog with the same OK result that is set after an export.
            formEscolha.DialogResult = DialogResult.OK;
        }

        private void btnCancel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Skips the assignment when there is no form or it has already been disposed.
            if (formEscolha != null && !formEscolha.IsDisposed)
                formEscolha.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The dialog is closed after geraArquivo returns, whether the export succeeded or not.
        /// </summary>
        public void OnClickButton(object obj, EventArgs e)
        {
            geraArquivo();

            formEscolha.DialogResult = DialogResult.OK;
        }

        public void OnKeyDown(object obj, KeyEventArgs key)
        {
            // Enter is excluded from both comparisons because OnKeyPress handles it; if the
            // advance key were Enter and matched here too, one key stroke would run geraArquivo
            // twice. Keys.None is excluded so an unset key never matches.
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
            {
                formEscolha.DialogResult = DialogResult.OK;
            }
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
            {
                geraArquivo();

                formEscolha.DialogResult = DialogResult.OK;
            }
        }

        public void OnKeyPress(object obj, KeyPressEventArgs key)
        {
            // Character 13 is the carriage return typed by Enter, so Enter on any control except
            // Cancel exports and closes.
            if (key.KeyChar == (char)13)// Keys.Enter
            {
                geraArquivo();

                formEscolha.DialogResult = DialogResult.OK;
            }
            else if (key.KeyChar == (char)8) // Keys.Backspace
            {
                // Backspace (character 8) acts as back: it closes the dialog without exporting.
                formEscolha.DialogResult = DialogResult.OK;
            }
        }

        #region Metodos
        /// <summary>
        /// Builds the file name from a prefix, the date from Statics.FormataDiaBancoUdb and a
        /// six-digit HHmmss time, runs the Backup method for the selected radio button, and reports
        /// the result. The radio buttons are tested in order, so when neither Estabelecimento nor
        /// Concorrencia is checked the suggestion export runs.
        /// </summary>
        private void geraArquivo()
        {
            string data = Statics.FormataDiaBancoUdb();
            string hora = DateTime.Now.Hour.ToString();
            string minuto = DateTime.Now.Minute.ToString();
            string segundo = DateTime.Now.Second.ToString();
            string nomeArquivo = "";
            bool tabelaBackup = false;

            // Pads each part to two digits so the time always takes six characters; at 9:05:07 the
            // parts become 09, 05 and 07 and the name ends in 090507.txt.
            if (hora.Length < 2)
                hora = "0" + hora;

            if (minuto.Length < 2)
                minuto = "0" + minuto;

            if (segundo.Length < 2)
                segundo = "0" + segundo;

            string sigla = "";

            if (rdEstabelecimento.Checked)
            {
                // Labels export uses the prefix #E; the same date and time part follows every
                // prefix, so the three kinds of file differ only in the prefix.
                nomeArquivo = "#E" + data + hora + minuto + segundo + ".txt";
                sigla = "#E";
                // salva etiquetas
                if (!BackupEtiquetas(nomeArquivo))
                {
                    // A false result covers both a failed query and an exception inside
                    // BackupEtiquetas; in either case the table was not deleted.
                    MessageBox.Show("Nenhum arquivo de etiquetas foi gerado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    formEscolha.DialogResult = DialogResult.Cancel;
                    return;
                }
                tabelaBackup = true;
            }
            else if (rdConcorrencia.Checked)
            {
                nomeArquivo = "#PC" + data + hora + minuto + segundo + ".txt";
                sigla = "#PC";
                // Same contract as the labels branch: false means nothing was deleted from
                // precoconc.
                if (!BackupConcorrencia(nomeArquivo))
                {
                    MessageBox.Show("Nenhum arquivo de concorrencia foi gerado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    formEscolha.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                // Reached whenever neither of the first two radio buttons is checked, including
                // when rbtSugestao is.
                nomeArquivo = "#S" + data + hora + minuto + segundo + ".txt";
                sigla = "#S";
                // salva sugestão
                if (!BackupSugestao(nomeArquivo))
                {
                    MessageBox.Show("Nenhum arquivo de sugestão foi gerado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    formEscolha.DialogResult = DialogResult.Cancel;
                    return;
                }
            }

            // Runs only after a successful Backup call, since every failure branch above returns
            // first.
            if (enviaServidor)
            {
                // On a failed upload the dialog result is left unchanged and the user is told to
                // copy the file over USB instead.
                if (UploadFile.EnviaArquivo(nomeArquivo))
                {
                    formEscolha.DialogResult = DialogResult.OK;
                    MessageBox.Show("Arquivo " + nomeArquivo + " enviado!", "Oba!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
                else
                    MessageBox.Show("Falha ao enviar arquivo " + nomeArquivo + ".\nDescarregue via USB.", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                MessageBox.Show("Arquivo gerado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                formEscolha.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Reads every row of etiquetas, writes each as one line, and deletes the table only after
        /// the whole batch has been written. It returns true once the file is written, even if the
        /// DELETE then fails or throws.
        /// </summary>
        private bool BackupEtiquetas(string nomeArquivo)
        {
            List<string> lst = null;
            bool backup = false;
            try
            {
                string query = "SELECT * from etiquetas";
                Hashtable tabela = new Hashtable();
                // ExecuteQuery fills tabela with one List<object> per row, read here by row index
                // from 0 to Count-1; a false result skips both the file and the delete.
                if (ControladoraBanco.ExecuteQuery(query, tabela))
                {
                    // Stores the full path and the writer in shared statics; EnderecoPrograma is
                    // prepended to the bare name built by geraArquivo.
                    Constantes.NomeArquivo = Constantes.EnderecoPrograma + nomeArquivo;
                    Constantes.ArquivoInsercao = new Arquivo(Constantes.NomeArquivo, 0);
                    lst = new List<string>();

                    string linha = "";
                    for (int i = 0; i < tabela.Count; i++)
                    {
                        linha = "";
                        // Starts at column 1, so the first column of SELECT * is left out; a row
                        // [7, A, B] becomes A, separator, B, with no separator after the last
                        // value.
                        for (int j = 1; j < ((List<object>)tabela[i]).Count; j++)
                        {
                            linha += ((List<object>)tabela[i])[j].ToString();
                            if (j < ((List<object>)tabela[i]).Count - 1)
                                linha += Configs.separadorExportacao;
                        }
                        lst.Add(linha);
                    }
                    // The whole list is written in one call; an exception here leaves backup
                    // false, so the DELETE below never runs and the rows stay for another try.
                    Constantes.ArquivoInsercao.EscreveLoteEmArquivo(lst);
                    backup = true;
                }
                if (backup)
                {
                    // Clears the table so the next export does not repeat these rows.
                    query = "DELETE FROM etiquetas";
                    if (!ControladoraBanco.ExecuteNonQuery(query))
                        MessageBox.Show("DELETE FROM etiquetas", "Erro!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog("in BackupEtiquetas\n" + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("SELECT * from etiquetas: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            return backup;
        }

        private bool BackupConcorrencia(string nomeArquivo)
        {
            List<string> lst = null;
            bool backup = false;
            try
            {
                // Columns are named explicitly, so each line's layout is fixed: ean, price, id,
                // idconcorrencia, data, idcoletagem, in that order.
                string query = "SELECT ean, preco, id, idconcorrencia, data, idcoletagem from precoconc";
                Hashtable tabela = new Hashtable();
                if (ControladoraBanco.ExecuteQuery(query, tabela))
                {
                    Constantes.NomeArquivo = Constantes.EnderecoPrograma + nomeArquivo;
                    Constantes.ArquivoInsercao = new Arquivo(Constantes.NomeArquivo, 0);
                    lst = new List<string>();
                    for (int i = 0; i < tabela.Count; i++)
                    {
                        // A comma decimal separator becomes a dot, so 12,50 is written as 12.50.
                        string preco = ((List<object>)tabela[i])[1].ToString().Replace(',', '.');
                        lst.Add(((List<object>)tabela[i])[0].ToString() + Configs.separadorExportacao +
                                preco + Configs.separadorExportacao +
                                ((List<object>)tabela[i])[2].ToString() + Configs.separadorExportacao +
                                ((List<object>)tabela[i])[3].ToString() + Configs.separadorExportacao +
                                ((List<object>)tabela[i])[4].ToString() + Configs.separadorExportacao +
                                ((List<object>)tabela[i])[5].ToString());
                    }
                    Constantes.ArquivoInsercao.EscreveLoteEmArquivo(lst);
                    backup = true;
                }
                if (backup)
                {
                    query = "DELETE FROM precoconc";
                    // A failed DELETE only shows a message; the method still returns true because
                    // the file was written.
                    if (!ControladoraBanco.ExecuteNonQuery(query))
                        MessageBox.Show("Erro!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog("in BackupConcorrencia\n" + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            return backup;
        }

        /// <summary>
        /// Same write-then-delete pattern as BackupEtiquetas, over five SUGESTAOPRECO columns, with
        /// the price normalized and the date reformatted.
        /// </summary>
        private bool BackupSugestao(string nomeArquivo)
        {
            List<string> lst = null;
            bool backup = false;
            try
            {
                string query = "SELECT ean, sugestao, data, coletor, usuariocoletor from SUGESTAOPRECO";
                Hashtable tabela = new Hashtable();
                if (ControladoraBanco.ExecuteQuery(query, tabela))
                {
                    Constantes.NomeArquivo = Constantes.EnderecoPrograma + nomeArquivo;
                    Constantes.ArquivoInsercao = new Arquivo(Constantes.NomeArquivo, 0);
                    lst = new List<string>();
                    for (int i = 0; i < tabela.Count; i++)
                    {
                        // If DateTime.Parse below cannot read a stored date it throws, the catch
                        // runs before the batch is written, and the table is left intact.
                        string tmp = ((List<object>)tabela[i])[0].ToString() + Configs.separadorExportacao;
                        // The suggested price gets the same comma-to-dot change as in
                        // BackupConcorrencia.
                        tmp += ((List<object>)tabela[i])[1].ToString().Replace(',', '.') + Configs.separadorExportacao;
                        // The date is rewritten as dd.MM.yyyy HH:mm:ss (24-hour clock).
                        tmp += String.Format("{0:dd.MM.yyyy HH:mm:ss}", DateTime.Parse(((List<object>)tabela[i])[2].ToString()))
                                                    + Configs.separadorExportacao;
                        tmp += ((List<object>)tabela[i])[3].ToString() + Configs.separadorExportacao;
                        // The last column has no trailing separator, as in the other exports.
                        tmp += ((List<object>)tabela[i])[4].ToString();

                        lst.Add(tmp);
                    }
                    Constantes.ArquivoInsercao.EscreveLoteEmArquivo(lst);
                    backup = true;
                }
                if (backup)
                {
                    query = "DELETE FROM SUGESTAOPRECO";
                    if (!ControladoraBanco.ExecuteNonQuery(query))
                        MessageBox.Show("Erro!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog("in BackupSugestao\n" + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            return backup;
        }
        #endregion
    }
}
