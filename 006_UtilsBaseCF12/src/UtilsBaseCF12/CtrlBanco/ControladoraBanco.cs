/*
 * Keeps one static SQLite connection that every method here shares. ConectaBancoUltralite opens
 * it, and when the database file is missing it first builds the schema from the table scripts held
 * in Statics. The Execute methods then run SQL on that connection, and FechaConexaoBanco closes
 * it. Query results are copied into a Hashtable supplied by the caller, and non-query methods
 * record the last inserted row id in a public static field. Every Execute method returns false
 * when no connection was created, so a connect call must come first, and most errors are logged
 * and shown in a message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

using System.Data.SQLite;

namespace UtilsBaseCF12.CtrlBanco
{
    public class ControladoraBanco
    {
        #region fields
        /// <summary>
        /// Shared connection used by all methods; while it is null, each Execute method returns
        /// false at once without touching the database.
        /// </summary>
        private static SQLiteConnection coni = null;
        /// <summary>
        /// Read from the connection's LastInsertRowId after non-query statements, so after an
        /// UPDATE or DELETE it still holds the id of the last insert made on this connection.
        /// </summary>
        public static long lastrowid = 0;
        #endregion
 

        ///<summary>
        /// Função que retorna true se conseguiu conectar com o banco ou não.
        ///</summary>
        /// <param name="banco">Parâmetro que informa o caminho do banco no dispositivo móvel.</param>
        #region ConectaBancoUltralite
        public static bool ConectaBancoUltralite(string banco)
        {
            // Becomes true only when an existing file is opened, or when a missing prod.s3db is
            // created and the recursive call then opens it.
            bool flg = false;
            try
            {
                coni = new SQLiteConnection();

                // An existing file is opened directly; the State check skips Open if the new
                // connection is somehow already open.
                if (System.IO.File.Exists(banco))
                {
                    coni.ConnectionString = @"Data Source=" + banco;
                    if (coni.State != System.Data.ConnectionState.Open)
                        coni.Open();
                    flg = true;
                }
                else
                {
                    coni = null;
                    // Example: a missing "/dados/prod.s3db" is created by CriaProdDb, which closes
                    // it, and the recursive call then finds the file and opens it, returning true.
                    if (banco.Contains("prod.s3db"))
                    {
                        CriaProdDb(banco);
                        flg = ConectaBancoUltralite(banco);
                    }
                    else
                    {
                        // Any other missing path creates prod.s3db under the relative name instead
                        // of the requested file and returns false, leaving coni set to the closed
                        // connection made by CriaProdDb.
                        CriaProdDb("prod.s3db");
                    }
                }
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.StackTrace);
                // Failures are always logged; the message box is skipped for paths containing
                // "endereco".
                if (!banco.Contains("endereco"))
                    MessageBox.Show(e.Message);
            }
            return flg;

        }
        #endregion

        #region CriaProdDb
        /// <summary>
        /// Creates a new database file and runs each table script from Statics through
        /// ExecuteNonQuery(string) on the shared connection. A failing script shows its own message
        /// and the remaining scripts still run. The connection is closed at the end, so the caller
        /// must reopen it, as ConectaBancoUltralite does by calling itself again.
        /// </summary>
        private static void CriaProdDb(string banco)
        {
            try
            {
                coni = new SQLiteConnection("Data Source=" + banco + ";Version=3; new=True;");
                coni.Open();

                ExecuteNonQuery(Statics.TBL_CONCORRENCIA);
                ExecuteNonQuery(Statics.TBL_ETIQUETAS);
                ExecuteNonQuery(Statics.TBL_INVENTARIO);
                ExecuteNonQuery(Statics.TBL_LISTAINVENTARIO);
                ExecuteNonQuery(Statics.TBL_LOTES);
                ExecuteNonQuery(Statics.TBL_ITENS_NOTAS_SAIDA);
                ExecuteNonQuery(Statics.TBL_NOTAS);
                ExecuteNonQuery(Statics.TBL_NOTAS_SAIDA);

                ExecuteNonQuery(Statics.TBL_PRECOCONCORRENCIA);
                ExecuteNonQuery(Statics.TBL_PRODNOTA);
                ExecuteNonQuery(Statics.TBL_ORDEM_RECEBIMENTO);
                ExecuteNonQuery(Statics.TBL_NOTA_CEGA);
                ExecuteNonQuery(Statics.TBL_PRODUTOS_NOTA_CEGA);
                ExecuteNonQuery(Statics.TBL_PRODUTOS);
                ExecuteNonQuery(Statics.TBL_SUGESTAOPRECO);
                ExecuteNonQuery(Statics.TBL_USUARIOS);
                ExecuteNonQuery(Statics.TBL_VALIDACAO);

                coni.Close();
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show(ex.Message);
            }

        }
        #endregion
        

        #region ExecuteQuery
        /// <summary>
        /// Função para execução de queries de consulta
        /// </summary>
        /// <param name="query">query a ser executada</param>
        /// <param name="retorno">Hashtable onde será retornado o resultado</param>
        /// <param name="values">parâmetros (SQLiteParameter) da consulta, se houver</param>
        public static bool ExecuteQuery(string query, Hashtable retorno, params object[] values)
        {
            // Returns true only when the query produced at least one row; no rows, no connection
            // or an error all give false.
            bool bRetorno = false;
            // Without a connection the Hashtable is left untouched.
            if (coni == null)
                return bRetorno;
            try
            {
                using (var cmd = coni.CreateCommand())
                {
                
                    cmd.CommandText = query;
                    // Each element of values is added as a command parameter, so callers pass
                    // SQLiteParameter objects; with no extra arguments, params supplies an empty
                    // array.
                    cmd.Parameters.AddRange(values);
                    var reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        int j = 0;
                        // Each row becomes a List<object> of column values in column order, stored
                        // under keys 0, 1, 2 and so on.
                        while (reader.Read())
                        {
                            List<object> lista = new List<object>();
                            for (int i = 0; i < reader.FieldCount; ++i)
                            {
                                try
                                {
                                    // The declared column type decides whether the value goes
                                    // through the date normalisation below.
                                    string type = reader.GetDataTypeName(i);
                                    // DATE columns hold a day: the value is formatted as
                                    // dd/MM/yyyy in pt-BR and parsed back in pt-BR, so
                                    // 2023-05-07 14:30 becomes 2023-05-07 00:00 in any culture.
                                    if (type == "DATE")
                                    {

                                        try
                                        {
                                            String stringDate = reader.GetDateTime(i).ToString("dd/MM/yyyy", new CultureInfo("pt-BR"));
                                            DateTime valueDate = DateTime.Parse(stringDate, new CultureInfo("pt-BR"));
                                            lista.Add(valueDate);
                                        }
                                        catch (Exception de)
                                        {
                                            // If the column cannot be read as a DateTime, for
                                            // example text that is not a date, the raw stored
                                            // value is kept instead.
                                            Statics.Log.EscreveLog(de.Message + "\n" + de.StackTrace);
                                            lista.Add(reader.GetValue(i));
                                        }

                                    }
                                    else
                                    {
                                        lista.Add(reader.GetValue(i));
                                    }
                                }
                                catch (FormatException fe)
                                {
                                    // A FormatException on a column stores an empty string, so the
                                    // remaining values keep their column positions in the row
                                    // list.
                                    Statics.Log.EscreveLog(fe.Message + "\n" + fe.StackTrace);
                                    lista.Add("");
                                }


                            }
                            // Hashtable.Add throws on an existing key, so retorno should arrive
                            // empty; such an exception lands in the outer catch, which logs it and
                            // shows a message.
                            retorno.Add(j, lista);
                            ++j;
                        }
                        bRetorno = true;
                    }
                    reader.Close();
                    reader.Dispose();
                    cmd.Dispose();
                }
                
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Erro ao executar consulta:\n\n" + e.Message);
            }

            return bRetorno;
        }
        #endregion

        #region ExecuteNonQueryComMsg
        /// <summary>
        /// Função para execução de queries que NÃO são de consultas
        /// Com exibição de mensagens
        /// </summary>
        /// <param name="query">query a ser executada</param>
        /// <param name="message">true para exibir mensagem
        /// false para não exibir mensagem</param>
        public static bool ExecuteNonQuery(string query, bool message)
        {
            // With message true, an error is logged, the full exception text is shown and false is
            // returned. With message false, the error is logged and rethrown, leaving the handling
            // to the caller.
            bool bRetorno = false;
            if (coni == null)
                return bRetorno;
                using (var cmd = coni.CreateCommand())
                {
                    cmd.CommandText = query;
                    try
                    {
                        cmd.ExecuteNonQuery();
                        bRetorno = true;
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        if (message)
                            MessageBox.Show(ex.ToString());
                        else
                            throw ex;
                    }
                    // Reached after success or after a shown error, and refreshes lastrowid from
                    // the connection either way.
                    lastrowid = coni.LastInsertRowId;

                    cmd.Dispose();
                }

            return bRetorno;
        }
        #endregion

        #region ExecuteNonQuery
        ///<summary>
        /// Função para execução de queries que NÃO são de consultas
        /// Sem exibição de mensagens
        ///</summary>
        /// <param name="query">query a ser executada</param>
        public static bool ExecuteNonQuery(string query)
        {
            // Runs one statement without parameters; errors are logged and shown with ex.Message
            // and never reach the caller.
            bool bRetorno = false;
            if (coni == null)
                return bRetorno;
            try
            {
                using (var cmd = coni.CreateCommand())
                {

                    cmd.CommandText = query;
                    try
                    {
                        cmd.ExecuteNonQuery();
                        // Captures the id of the row just inserted while the statement's effect is
                        // current.
                        lastrowid = coni.LastInsertRowId;
                        bRetorno = true;
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        lastrowid = 0;
                        MessageBox.Show(ex.Message);
                    }
                    lastrowid = coni.LastInsertRowId;

                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao executar consulta:\n\n" + ex.Message);
            }
            return bRetorno;
        }
        #endregion

        #region ExecuteNonQueryPar

        ///<summary>
        /// Função para execução de queries que NÃO são de consultas
        /// com parametros
        ///</summary>
        /// <param name="query">query a ser executada</param>
        /// <param name="values">array com os valores</param>
        public static bool ExecuteNonQuery(string query, object[] values)
        {
            // Parameterised form of the single-statement overload; values holds the parameter
            // objects, and error handling matches ExecuteNonQuery(string).
            bool bRetorno = false;
            if (coni == null)
                return bRetorno;
            try
            {
                using (var cmd = coni.CreateCommand())
                {
                    cmd.CommandText = query;
                    // Parameters are attached before the inner try, so a bad parameter array is
                    // caught by the outer handler with the "Erro ao executar consulta" message.
                    cmd.Parameters.AddRange(values);

                    try
                    {
                        cmd.ExecuteNonQuery();
                        lastrowid = coni.LastInsertRowId;
                        bRetorno = true;
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        
                        lastrowid = 0;
                        MessageBox.Show(ex.Message);
                    }
                    
                    lastrowid = coni.LastInsertRowId;
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao executar consulta:\n\n" + ex.Message);
            }
            return bRetorno;
        }
        #endregion

        #region ExecuteNonQueryComTransacao
        ///<summary>
        /// Função para execução de queries que NÃO são de consultas
        /// Com controle de transação
        ///</summary>
        /// <param name="qrys">Lista de queries a serem executadas com transação</param>
        public static bool ExecuteNonQuery(List<string> qrys)
        {
            // Runs every statement in one transaction, reusing a single command whose text is
            // swapped for each query. An empty list commits nothing and returns false. Example:
            // ["INSERT a", "INSERT b"] where b fails rolls back so a is not kept, sets lastrowid
            // to 0 and returns false without a message box.
            bool bRetorno = false;
            if (coni == null)
                return bRetorno;


            
            using (System.Data.SQLite.SQLiteTransaction transaction = coni.BeginTransaction())
            {
                using (var cmd = coni.CreateCommand())
                {
                    try
                    {
                        // Statements run in list order, so later ones can depend on rows inserted
                        // by earlier ones in the same transaction.
                        foreach (string query in qrys)
                        {
                            cmd.CommandText = query;
                            try
                            {
                                cmd.ExecuteNonQuery();
                                // After a successful batch this holds the id from the last
                                // statement in the list.
                                lastrowid = coni.LastInsertRowId;
                                bRetorno = true;
                            }
                            catch (Exception ex)
                            {
                                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                                lastrowid = 0;
                                // One failing statement undoes the whole batch.
                                transaction.Rollback();
                                return false;
                            }
                        }
                        cmd.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Failures outside a single statement's execution are logged, rolled back
                        // and rethrown, unlike the other overloads, which swallow them.
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        transaction.Rollback();
                        throw;
                    }
                    // Commit is reached only when every statement in the list ran without error.
                    transaction.Commit();
                    transaction.Dispose();
                }
            }
            return bRetorno;
        }
        #endregion

        #region FechaConexaoBanco
        ///<summary>
        /// Fecha a conexão com o banco
        ///</summary>
        public static void FechaConexaoBanco()
        {
            // Does nothing when no connection was ever created or it is not open; errors while
            // closing are logged and shown.
            if (coni == null) return;
            if (coni.State == System.Data.ConnectionState.Open)
            {


                try
                {

                    coni.Close();
                }
                catch (Exception e)
                {
                    Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                    MessageBox.Show("Erro ao fechar o banco!");
                }
            }
        }
        #endregion
    }
}
