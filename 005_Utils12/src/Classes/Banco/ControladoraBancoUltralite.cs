/*
 * Keeps one SQLite connection per instance and runs queries and statements on it, showing errors
 * in message boxes unless told otherwise. ConectaBancoUltralite must run first: every query method
 * returns false at once while the connection is null, and reopens it only when it is closed. Reads
 * leave the connection open, the single-statement writes close it afterwards, and the two batch
 * methods wrap their statements in one transaction. The two lookup methods connect to the desktop
 * database file and read the first value of the first row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Utils12.Classes.Banco {
    public class ControladoraBancoUltralite {

        /// <summary>
        /// Null until ConectaBancoUltralite succeeds, and set back to null when the database file
        /// is missing.
        /// </summary>
        private SQLiteConnection coni = null;

        #region - Conexão e Consulta banco ultralite - 
        
        /// <summary>
        /// An already open connection is kept and true is returned; otherwise a new connection
        /// replaces the old one. A missing file is thrown and caught right here, so the caller sees
        /// a message box and false, never the exception.
        /// </summary>
        public bool ConectaBancoUltralite(string banco) {
            if (VerificaConexao())
                return true;
            bool retorno = false;
            try {
                coni = new SQLiteConnection();
                if (File.Exists(banco)) {
                    coni.ConnectionString = "Data Source=" + banco;
                    if (coni.State != ConnectionState.Open)
                        coni.Open(); // abre a conexao
                    retorno = true;
                } else {
                    coni = null;
                    throw new FileNotFoundException("Banco local não foi encontrado!");
                }
            } catch (Exception ex) {
                MessageBox.Show("Erro durante conexão: " + ex.Message);
                TraceLog.Trace("Erro durante conexao: " + ex.StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Shows a message box on error.
        /// </summary>
        public bool ExecuteQuery(string query, Hashtable retorno) {
            return (ExecuteQuery(query, retorno, true));
        }
        /// <summary>
        /// Fills retorno with one entry per row, keyed 0, 1, 2 and so on, each a List&lt;object&gt;
        /// of the column values in column order; a two-row, three-column result gives keys 0 and 1
        /// with three values each. Returns true only when at least one row came back, so an empty
        /// result and an error both give false.
        /// </summary>
        public bool ExecuteQuery(string query, Hashtable retorno, bool showmsg) {
            bool r = false;

            if (coni==null)
                return r;

            // The reopen sits outside the try, so a failure to open reaches the caller even when
            // showmsg is false.
            if (coni.State == ConnectionState.Closed)
                coni.Open(); // abre a conexao

            try {
                using (SQLiteCommand comand = coni.CreateCommand()) {
                    comand.CommandText = query; // executa o comando passado na string query

                    using(SQLiteDataReader reader = comand.ExecuteReader()) { // c recebe comand como modo de leitura 
                        if (reader.HasRows) { // caso ele encontre algum retorno no banco ele irar add no while
                            int r2 = 0;
                            while (reader.Read()) {
                                List<object> l = new List<object>();
                                for (int i = 0; i < reader.FieldCount; i++)
                                    l.Add(reader.GetValue(i));

                                // Hashtable.Add throws on a key already present, so retorno has to
                                // be empty when passed in; otherwise the error lands in the catch
                                // below.
                                retorno.Add(r2, l); // add 1 linha no retorno
                                r2++;
                            }
                            r = true;
                        }
                        reader.Close();
                        reader.Dispose();
                    }
                    comand.Dispose();
                }
            } catch (Exception ex) {
                if(showmsg) MessageBox.Show("Erro ao executar consulta:\n" + query + " \n\n" + ex.Message);
            }
            
            return r;
        }

        /// <summary>
        /// Reports errors in a message box and returns false; the connection is closed afterwards
        /// either way, and the next call reopens it.
        /// </summary>
        public bool ExecuteNonQuery(string query) {

            bool retorno = false;

            if (coni == null)
                return retorno;

            if (coni.State == ConnectionState.Closed)
                coni.Open(); // abre a conexao

            try {
                using (SQLiteCommand cmd = coni.CreateCommand()) { // modo de leitura
                    cmd.CommandText = query; // executa o comando passado na string query
                    try {
                        cmd.ExecuteNonQuery();
                        retorno = true;
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message + "\n\n" + query);
                    }
                    cmd.Dispose();
                }
            } catch (Exception ex) {
                MessageBox.Show("Erro ao executar consulta:\n" + query + "\n\n" + ex.Message);
            }

            if (coni.State == ConnectionState.Open)
                coni.Close();

            return retorno;
        }

        /// <summary>
        /// With throwing true the error leaves the method and the connection is not closed; with
        /// false it behaves like the one-argument form but shows the stack trace instead of the
        /// message.
        /// </summary>
        public bool ExecuteNonQuery(string query, bool throwing) {
            bool retorno = false;

            if (coni == null)
                return retorno;

            if (coni.State == ConnectionState.Closed)
                coni.Open(); // abre a conexao

            try {
                using (SQLiteCommand cmd = coni.CreateCommand()) { // modo de leitura
                    cmd.CommandText = query; // executa o comando passado na string query
                    try {
                        cmd.ExecuteNonQuery();
                        retorno = true;
                    } catch (Exception ex) {
                        if (throwing)
                            throw ex;
                        MessageBox.Show(ex.StackTrace);
                    }
                    cmd.Dispose();
                }
            } catch (Exception ex) {
                if (throwing)
                    throw ex;
                MessageBox.Show("Erro ao executar consulta:\n" + query + "\n\n" + ex.StackTrace);
            }

            if (coni.State == ConnectionState.Open)
                coni.Close();

            return retorno;
        }

        public bool ExecuteNonQuery(List<string> qrys) {

            bool retorno = false;

            if (coni == null)
                return retorno;


            // Reopens the connection when it is closed.
            // A statement that fails rolls the whole batch back and the result is false.
            if (coni.State == ConnectionState.Closed)
                coni.Open(); // abre a conexao

            using (SQLiteTransaction t = coni.BeginTransaction()) {
                try {
                    using (SQLiteCommand cmd = coni.CreateCommand()) {
                        foreach (var item in qrys) {
                            cmd.CommandText = item;
                            try {
                                cmd.ExecuteNonQuery();
                                retorno = true;
                            } catch (Exception) {
                                t.Rollback();
                                return false;
                            }
                        }

                        cmd.Dispose();
                    }
                } catch (Exception) {
                    throw;
                }
                // Reached only when every statement ran; an empty list commits nothing and the
                // result stays false.
                t.Commit();
                t.Dispose();
            }
            // The connection is left open after the batch.
            return retorno;
        }

        public bool ExecuteBlockNonQuery(List<string> querys) {

            bool retorno = false;
            string exc = "";
            if (coni == null)
                return retorno;

            if (coni.State == ConnectionState.Closed)
                coni.Open(); // abre a conexao

            try {
                using (SQLiteCommand cmd = coni.CreateCommand()) {
                    // Explicit begin/end makes the batch one transaction. A failure throws before
                    // "end"; closing the connection then rolls the transaction back.
                    cmd.CommandText = "begin";
                    // exc always holds the statement being run, so the rethrown message names it:
                    // if the third query fails, the message carries that query's text.
                    exc = "begin";
                    cmd.ExecuteNonQuery();

                    foreach (var query in querys) {
                        using (SQLiteCommand cmd2 = coni.CreateCommand()) {
                            try {
                                cmd2.CommandText = query;
                                exc = query;
                                cmd2.ExecuteNonQuery();

                                // Becomes true once any statement has run; an empty list still
                                // runs begin and end and returns false.
                                retorno = true;
                            } catch (Exception ex) {
                                throw new Exception(ex.Message + "\n\n" + query);
                            }
                            cmd2.Dispose();
                        }
                    }
                    cmd.CommandText = "end";
                    exc = "end";
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            } catch (Exception ex) {
                coni.Close();
                throw new Exception("Erro ao executar consulta:" + exc + "\n\n" + ex.Message);
            }
            return retorno;
        }

        #endregion - Fim conexão e consulta -

        // Metodo para veriricar se a conexao esta aberta
        public bool VerificaConexao() {
            // True only when a connection exists and is open.
            if (coni == null) return false;
            else if (coni.State == ConnectionState.Open) return true;
            return false;
        }

        public void FechaConexaoBanco() {
            if (coni != null)
                if (coni.State == ConnectionState.Open)
                    coni.Close();
        }

        /// <summary>
        /// Opens desk.s3db in Statics.pastaDesktop and returns the count of id values in coletores
        /// as text, read from the first column of the first row; "0" when the file cannot be opened
        /// or the query fails.
        /// </summary>
        public string GetConfigsBanco(string cfg) {
            ConectaBancoUltralite(Statics.pastaDesktop + "desk.s3db");
            Hashtable ht = new Hashtable();
            ExecuteQuery("select count(id) from coletores", ht, false);

            if (ht.Count > 0) {
                return ((List<object>)ht[0])[0].ToString();
            }

            return "0";
        }

        public string GetApelidoColetor(string chave) {
            ConectaBancoUltralite(Statics.pastaDesktop + "desk.s3db");
            Hashtable ht = new Hashtable();
            // Single quotes in the key are doubled so it can sit inside the quoted literal; the
            // lookup uses Statics.chaveColetor, and the first matching apelido is returned, or "0"
            // when none matches.
            string chaveColetor = Statics.chaveColetor == null ? null : Statics.chaveColetor.Replace("'", "''");
            ExecuteQuery("select apelido from coletores where reg = '" + chaveColetor + "'", ht, false);

            if (ht.Count > 0) {
                return ((List<object>)ht[0])[0].ToString();
            }

            return "0";
        }
    }
}
