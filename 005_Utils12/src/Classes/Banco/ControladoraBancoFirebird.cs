/*
 * Wraps one shared static Firebird connection and an optional shared transaction, and runs SQL
 * text, stored procedures and configuration lookups through them. The methods that run SQL check
 * whether the connection is open and call AbreConexao first if not, so a caller does not need to
 * open it beforehand. AbreConexao builds the connection string from Statics settings and, on
 * failure, falls into Reconnect, which closes the connection and retries a bounded number of
 * times. Every command is bound to the shared Transaction, so whatever is set there applies to all
 * later statements until it is replaced. Errors are handled per method: some are logged, some
 * shown in a message box, some swallowed and some rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.ComponentModel;

namespace Utils12.Classes.Banco{
    public static class ControladoraBancoFirebird{
        static IntPtr handle;
        static Component component = new Component();
        static bool disposed = false;


        /// <summary>
        /// The single connection shared by every method; FechaConexao disposes it and sets it to
        /// null, and AbreConexao creates a new one only when it is null.
        /// </summary>
        static FbConnection conn;
        // Disponibiliza a conexão
        public static FbConnection Conn {
            get { return ControladoraBancoFirebird.conn; }
        }

        static FbTransaction transaction;
        /// <summary>
        /// Nothing in this class begins, commits or rolls back this transaction; every command
        /// built here is handed it, so when it is set the statements join it and when it is null
        /// they run without one.
        /// </summary>
        public static FbTransaction Transaction {
            get { return ControladoraBancoFirebird.transaction; }
            set { ControladoraBancoFirebird.transaction = value; }
        }


        #region - Carrega dados do banco - 

        public static bool CarregaConfiguracoesBancoArquivo(string nomeArquivo) {
            return true;
        }
        #endregion - Carrega dados do banco -

        /// <summary>
        /// Counts nested Reconnect calls: AbreConexao calls Reconnect from its catch and Reconnect
        /// calls AbreConexao, so this counter is what ends the recursion.
        /// </summary>
        static int tries = 0;
        /// <summary>
        /// Closes the connection and tries to open it again while the counter is below 4; the value
        /// 5 serves only as a success marker. When the server stays down, the first failed open
        /// calls Reconnect (tries 1), whose open fails into Reconnect (tries 2), then tries 3, then
        /// tries 4, which skips the open and returns false. Each level resets tries to 0 on the way
        /// out, so four opens are tried in all and the next failure starts counting from zero
        /// again.
        /// </summary>
        public static bool Reconnect() {
            try {
                tries++;
                // FechaConexao catches its own errors, so a null or broken connection does not
                // stop the retry; when it succeeds it leaves conn null and AbreConexao builds a
                // fresh FbConnection.
                ControladoraBancoFirebird.FechaConexao();
                if (tries < 4) {
                    if (ControladoraBancoFirebird.AbreConexao())
                        tries = 5;
                }
                bool resultado = tries == 5;
                tries = 0;
                return resultado;
            } catch (Exception ex) {
                TraceLog.Trace(ex.StackTrace);
            }
            return false;
            
        }

        /// <summary>
        /// Executa a conexão com o banco firebird no desktop.
        /// </summary>
        /// <returns>resultado da ação</returns>
        public static bool AbreConexao() {
            // Uses the connection settings held in Statics; the impressora value is passed along
            // but does not go into the connection string.
            return AbreConexao(Statics.banco, Statics.porta, Statics.user, Statics.pass, Statics.impressora);
        }

        /// <summary>
        /// Executa a conexão com o banco firebird no coletor.
        /// </summary>
        /// <param name="banco">string de conexão</param>
        /// <param name="porta">porta</param>
        /// <param name="usuario">nome do usuário</param>
        /// <param name="senha">senha do firebird</param>
        /// <param name="impressora">porta da impressora</param>
        /// <returns>resultado da ação</returns>
        public static bool AbreConexao(string banco, string porta, string usuario, string senha, string impressora) {
            // An open connection is returned as is; only a null or not-open one goes through the
            // open path, and an existing closed object is reused rather than rebuilt.
            if (conn == null || conn.State != ConnectionState.Open) {
                // Dialect 3, the WIN1252 charset, a 7-second connect timeout and pooling are fixed
                // here; only user, password, database path and port vary.
                string strConnection = "User=" + usuario + ";Password=" + senha;                                        // usuario e senha
                strConnection = strConnection + ";Database=" + banco;                                                   // caminho do banco
                strConnection = strConnection + ";Port=" + porta + ";Dialect=3;Charset=WIN1252;Role=;Connection lifetime=0;"; 
                strConnection += "Connection timeout=7;Pooling=True;Packet Size=8192;Server Type=0";      // server type varia de acordo com você
                // The password is left out of the logged line.
                TraceLog.Trace("Abre Conexao firebird: User=" + usuario + ";Database=" + banco + ";Port=" + porta);
                try {
                    if (Conn == null)
                        conn = new FbConnection(strConnection);
                    conn.Open();
                    if (Conn != null && Conn.State == System.Data.ConnectionState.Open) {
                        return true;
                    }
                    return false;
                } catch (Exception ex) {
                    TraceLog.Trace(ex.Message + "\n" + ex.StackTrace);
                    // A failure to open hands over to Reconnect, so the result here is whatever
                    // the retry sequence ends with.
                    return Reconnect();
                }
            }
            return Conn != null && Conn.State == System.Data.ConnectionState.Open;
        }

        /// <summary>
        /// Executa o comando para fechar a conexão com o banco firebird.
        /// </summary>
        /// <returns>resultado da ação</returns>
        public static bool FechaConexao() {
            // A null conn throws inside the try and yields false without changing anything; on
            // success conn is null afterwards, which AbreConexao relies on to build a new object.
            try {
                conn.Close();
                conn.Dispose();
                conn = null;
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Executa comandos SQL que não retornem dados.
        /// </summary>
        /// <param name="query">Comando SQL</param>
        public static void ExecuteNonQuery(string query) {
            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                AbreConexao();
            FbCommand cmd = new FbCommand();
            cmd.Connection = conn;
            cmd.Transaction = transaction;
            cmd.CommandText = query;
            TraceLog.Trace(query);
            try {
                // Statement errors are logged and swallowed, so the caller gets no signal that the
                // change failed.
                cmd.ExecuteNonQuery();
            } catch (Exception ex) {
                TraceLog.Trace("Erro ao executar alteração no banco firebird!" + ex.Message);
            }
        }

        /// <summary>
        /// Executa comandos SQL que retornem dados.
        /// </summary>
        /// <param name="query">Comando SQL</param>
        public static FbDataReader ExecuteQuery(string query) {
            // Shows a message box on failure.
            return ExecuteQuery(query, true);
        }

        /// <summary>
        /// Executa comandos SQL que retornem dados.
        /// </summary>
        /// <param name="query">Comando SQL</param>
        public static FbDataReader ExecuteQuery(string query, bool exibeMensagem) {

            try {
                FbCommand cmd = new FbCommand(); // realiza a busca no banco via comando SQL passado por parametro                                                                                
                if (conn == null || conn.State != System.Data.ConnectionState.Open)
                    AbreConexao();
                cmd.Connection = conn;
                cmd.Transaction = transaction;
                cmd.CommandText = query;
                TraceLog.Trace(query);
                // The reader is returned open and tied to the shared connection; the caller has to
                // dispose it, as GetConfigEspecifica does with using.
                FbDataReader dr = cmd.ExecuteReader();
                return dr;                 //e o resultado e passado para a variavel dr
            } catch (Exception ex) {
                // A failed query closes and drops the shared connection, so the next call opens a
                // new one; the result is null, which callers have to check.
                FechaConexao();
                Emodel.OnChanged("Erro ao executar busca no banco firebird!\n\r" + query + "\n\r" + ex.StackTrace);
                if (exibeMensagem)
                    MessageBox.Show("Erro ao executar busca no banco firebird!");
                return null;
            }
        }

        #region Execute Stored Procedure
        /// <summary>
        /// Executa procedure.
        /// </summary>
        /// <param name="procedure">Procedure</param>
        /// <param name="arrParams">Parametros</param>
        public static object ExecuteProcedure(string procedure, FbParameter[] arrParams) {
            DataTable dt;

            try {
                dt = new DataTable();
                if (conn == null || conn.State != System.Data.ConnectionState.Open)
                    AbreConexao();
                FbCommand cmd = new FbCommand(procedure, conn, transaction);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(arrParams);

                // Relacionando o comando com o objeto que recebera os dados 
                // da execucao da procedure
                FbDataAdapter da = new FbDataAdapter(cmd);

                // Returns only the first column of the first row from the procedure; any error
                // gives null with nothing logged.
                return cmd.ExecuteScalar();

            } catch (Exception) {
            }
            return null;
        }

        /// <summary>
        /// Binds parameters by position from three parallel arrays, so types and values need at
        /// least as many entries as parameters. The rows come back in a new DataTable, and any
        /// failure shows a message box and returns null.
        /// </summary>
        public static DataTable ExecuteProcedureMR(string procedure, string[] parameters, FbDbType[] types, object[] values) {
            DataTable dt = null;

            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                AbreConexao();
            // The shared connection stays open when the block ends, so the next caller reuses
            // it.
            {
                try {
                    using (FbCommand cmd = conn.CreateCommand()) {
                        DataTable dataTable = new DataTable();
                        cmd.CommandText = procedure;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = conn;
                        cmd.Transaction = transaction;

                        FbDataAdapter adapter = new FbDataAdapter(cmd);
                        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                        for (int i = 0; i < parameters.Length; i++) {
                            // Types other than BigInt, VarChar, Date and Numeric add no parameter
                            // at all, so the procedure call then lacks that argument.
                            switch (types[i]) {
                                case FbDbType.BigInt:
                                    try {
                                        // The unboxing casts need the exact boxed type: a boxed
                                        // long makes the (Int32) cast throw, before anything is
                                        // added, and the catch then handles the long values.
                                        Int32 valor = (Int32)values[i];
                                        adapter.SelectCommand.Parameters.Add(parameters[i], types[i]).Value = valor;
                                    } catch {
                                        try {
                                            // Long values above 32767 and up to 2147483647 are
                                            // narrowed to Int32 and the rest go as Int64: 100000L
                                            // becomes Int32 100000, while 5L and 3000000000L stay
                                            // Int64. A value that is neither int nor long is
                                            // dropped by the empty catch.
                                            if ((long)values[i] > 32767 && (long)values[i] <= 2147483647) {
                                                adapter.SelectCommand.Parameters.Add(parameters[i], types[i]).Value = (Int32)(long)values[i];
                                            } else {
                                                adapter.SelectCommand.Parameters.Add(parameters[i], types[i]).Value = (Int64)values[i];
                                            }
                                        } catch { }
                                    }
                                    break;
                                case FbDbType.VarChar:
                                    adapter.SelectCommand.Parameters.Add(parameters[i], types[i], 50).Value = (string)values[i];
                                    break;
                                case FbDbType.Date:
                                    // Date values are passed as strings here, not DateTime, with
                                    // the same size 50 as VarChar.
                                    adapter.SelectCommand.Parameters.Add(parameters[i], types[i], 50).Value = (string)values[i];
                                    break;
                                case FbDbType.Numeric:
                                    // The unboxing needs a boxed float: a boxed double or decimal
                                    // throws and ends the whole call in the outer catch.
                                    adapter.SelectCommand.Parameters.Add(parameters[i], types[i]).Value = (float)values[i];
                                    break;
                            }
                        }

                        // Fill runs the procedure and loads its rows into the table.
                        adapter.Fill(dataTable);
                        return dataTable;
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
            return dt;
        }

        #endregion Execute Stored Procedure

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
        /// it''s, and null passes through as null.
        /// </summary>
        private static string EscapaTexto(string valor) {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns "" when no connection can be opened or no row comes back; with several rows
        /// their VALOR strings are concatenated in read order.
        /// </summary>
        public static string GetConfigEspecifica(string chave) {

            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                AbreConexao();

            string retorno = "";

            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                return retorno;

            try {
                // Passing false suppresses ExecuteQuery's message box; a failed query yields a
                // null reader, which using accepts and which leaves retorno empty.
                using (FbDataReader dr = ControladoraBancoFirebird.ExecuteQuery("SELECT VALOR FROM IS$GETCONFIGURACAOESPECIFICA('" + EscapaTexto(chave) + "');", false)) {

                if (dr != null && dr.HasRows) {
                    while (dr.Read()) {
                        retorno += dr.GetString(0);
                    }
                }
                }
            } catch (Exception pEx) {
                throw pEx;
            }

            return retorno;
        }

        public static void SetConfigEspecifica(string chave, string valor) {
            try {
                if (conn == null || conn.State != System.Data.ConnectionState.Open)
                    AbreConexao();

                // ExecuteNonQuery logs and swallows statement errors, so a failed insert does not
                // reach this catch.
                ControladoraBancoFirebird.ExecuteNonQuery("EXECUTE PROCEDURE IS$INSERTCONFIGURACAOESPECIFICA('" + EscapaTexto(chave) + "', '" + EscapaTexto(valor) + "');");
            } catch (Exception pEx) {
                throw pEx;
            }
        }

        /// <summary>
        /// Unlike ExecuteNonQuery, errors here are not caught for good and reach the caller.
        /// </summary>
        public static void ExecuteBlcokNonQuery(string[] querys) {
            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                AbreConexao();
            try {
                // The first failing statement stops the loop and its error goes to the caller; the
                // statements already run stay in the shared transaction or take effect at once if
                // it is null.
                foreach (string query in querys) {
                    FbCommand cmd = new FbCommand(query, conn, transaction);
                    cmd.ExecuteNonQuery();
                }
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Each query must return a RID column; every row adds its RID as text, and a null RID
        /// (which prints as an empty string) is stored as "-1", so the list holds one entry per
        /// returned row across all queries, in order.
        /// </summary>
        public static List<string> ExecuteBlockQuery(string[] querys) {
            List<string> retorno = new List<string>();
            if (conn == null || conn.State != System.Data.ConnectionState.Open)
                AbreConexao();
            // If the connection cannot be opened, the failure is logged and an empty list is
            // returned.
            if (conn != null && conn.State == System.Data.ConnectionState.Open) {
                try {
                    foreach (string query in querys) {
                        try {
                            using (FbCommand cmd = new FbCommand(query, conn, transaction)) {
                                using (FbDataReader retornoRow = cmd.ExecuteReader()) { // realiza a busca no banco via comando SQL passado por parametro
                                    if (retornoRow != null && retornoRow.HasRows) {
                                        while (retornoRow.Read()) {
                                            string rid = "-1";
                                            if (retornoRow["RID"].ToString() != "") {
                                                rid = retornoRow["RID"].ToString();
                                                retorno.Add(rid);
                                            } else
                                                retorno.Add("-1");
                                        }
                                    }
                                    retornoRow.Dispose();
                                }
                                cmd.Dispose();
                            }
                        } catch (FbException ex) {
                            Emodel.OnChanged(ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                } catch (Exception ex) {
                    throw ex;
                }
            } else {
                TraceLog.Trace("Falha ao se conectar ao banco de dados.");
                return retorno;
            }
            return retorno;
        }
   }
}
