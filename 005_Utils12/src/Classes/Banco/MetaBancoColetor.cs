/*
 * Keeps the collector's local SQLite database (prod.s3db in the tempbd folder under
 * Statics.pastaDesktop) in step with the Firebird server by making sure tables exist and by
 * refreshing competitors, users and validation keys. AtualizaEstrutura opens the shared
 * Statics.bancoColetor connection, chooses by table name which checks and refreshes to run, and
 * then closes it. TabelaExiste and ExecBancoColetor reopen that connection when it is closed and
 * close it again when they finish, so the refresh loops check it and reconnect before each row.
 * Refresh failures are added to the static errors text and are not thrown. The TBL_ strings at the
 * end are the CREATE statements used when a table has to be built.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Model;
namespace Utils12.Classes.Banco
{
    public class MetaBancoColetor
    {
        /// <summary>
        /// Reset to empty at the start of each AtualizaEstrutura call and then extended with one
        /// line ending in "\n\r" per failed refresh step, so it can be read after a true return to
        /// find partial failures.
        /// </summary>
        public static string errors;

        /// <summary>
        /// Atualiza o banco do coletor
        /// </summary>
        /// <param name="tabela">Nome da tabela do banco do coletor que será atualizada</param>
        /// <returns></returns>
        public static bool AtualizaEstrutura( string tabela)
        {
            // Returns false only when an exception reaches this catch. The refresh methods catch
            // their own failures into errors, so true does not mean every row was written. The
            // VerificaTabela methods can throw through ExecBancoColetor.
            try
            {
                errors = "";
                Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                // Names are matched exactly and are lowercase. Any other value, including null or
                // empty, falls to default: that case refreshes competitors, users and validation
                // data without checking any table structure. "precoconc" only makes sure the table
                // exists and loads no data.
                switch (tabela)
                {
                    case ("concorrencia"):                        
                        VerificaTabelaConcorrencia();
                        AtualizaConcorrentes();
                        break;
                    case ("users"):
                        VerificaTabelaUsers();
                        AtualizaUsuários();
                        break;
                    case ("precoconc"):
                        VerificaTabelaPrecoConc();
                        break;
                    default:
                        AtualizaConcorrentes();
                        AtualizaUsuários();
                        AtualizaDados();                        
                        break;
                }
                Statics.bancoColetor.FechaConexaoBanco();
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Falha ao atualizar banco do coletor! " + e.Message, "Erro SQLite", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Duplica aspas simples para uso seguro do valor em literais SQL
        /// </summary>
        private static string Escapa(string valor)
        {
            // For example, O'Brien becomes O''Brien. A null stays null, and when concatenated
            // between quotes it produces '' in the statement, so the column receives an empty
            // string and not SQL NULL.
            return valor == null ? null : valor.Replace("'", "''");
        }
                
        /// <summary>
        /// Caputura validação da tabela coletors do servidor e popula a tabela do banco do coletor
        /// </summary>
        private static void AtualizaDados()
        {
            // The procedure call takes three parallel arrays of parameter names, Firebird types
            // and values, so index i of each array describes the same parameter. Here the
            // collector key is passed as @BUSCA.
            string[] vs = { "@BUSCA" };

            FbDbType[] ts = new FbDbType[] { FbDbType.VarChar };

            object[] os = { Statics.chaveColetor };

            DataTable dt = null;
            // A failing call is ignored. dt stays null and VALIDACAO is left as it was, not
            // emptied.
            try
            {
                dt = ControladoraBancoFirebird.ExecuteProcedureMR("IS$GETCOLETORES", vs, ts, os);
            }
            catch { }
            if (dt != null)
            {
                try
                {
                    // The table is emptied before the inserts. If one insert throws, the loop
                    // stops and the table keeps only the rows written before the failure.
                    Statics.bancoColetor.ExecuteNonQuery("DELETE FROM VALIDACAO; ");
                    foreach (DataRow c in dt.Rows)
                    {
                        
                        // Reopens the shared connection if an earlier step such as TabelaExiste or
                        // ExecBancoColetor closed it.
                        if (!Statics.bancoColetor.VerificaConexao())
                            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");

                        string id = c["ID"].ToString();
                        // Example: ID 7 becomes "007" and 42 becomes "042". IDs with three or more
                        // digits are left unchanged.
                        while (id.Length < 3)
                        {   //concatena zeros a esquerda, do id do coletor para mantler aordem na sincronizacao
                            id = '0' + id;
                        }
                        //Grava chave de autorização no coletor
                        string sql = "INSERT OR IGNORE INTO VALIDACAO(ID, REGISTRO) VALUES(" + id + ", '" + Escapa(c["REG"].ToString()) + "' )";
                        // Because of INSERT OR IGNORE, a repeated ID keeps the first row and skips
                        // the later ones without raising an error.
                        Statics.bancoColetor.ExecuteNonQuery(sql);
                    }
                }
                catch { errors += "Falha ao inserir validacao;\n\r"; }                
            }
        }

         /// <summary>
        /// Verifica existencia da tabela etiquetas e faz bkp dos dados caso existam
        /// </summary>
        private static void VerificaTabelaEtiquetas()
        {
            // Rows come back keyed by index 0 to Count-1, each holding a List<object> of column
            // values. Positions 1 and 2 (EAN and QTDE in TBL_ETIQUETAS, position 0 being ID) are
            // joined by Configs.separadorImportacao, one line per row, and written to E plus the
            // date .txt under the Etiquetas folder of Configs.caminho_envio.
            Hashtable hashDados = new Hashtable();
            List<string> l = null;
            const string sql = "SELECT * FROM ETIQUETAS";
            try
            {
                Statics.bancoColetor.ExecuteQuery(sql, hashDados, false);

                if (hashDados.Count != 0)
                {
                    int i = 0;
                    l = new List<string>();
                    while (i < hashDados.Count)
                    {
                        l.Add(((List<object>)hashDados[i])[1] + Configs.separadorImportacao + ((List<object>)hashDados[i])[2]);
                        i++;
                    }

                    //Cria arquivo de backup
                    ArquivosIO io = new ArquivosIO("E" + Statics.getData(true) + ".txt", Configs.caminho_envio + "Etiquetas\\");
                    io.EscreveLoteEmArquivo(l);
                    TraceLog.Trace("Arquivo de bkp criado: " + Configs.caminho_envio + "Etiquetas\\E" + Statics.getData(true) + ".txt");
                }
                // If an exception skips this drop, the recreate below does nothing harmful,
                // because TBL_ETIQUETAS uses IF NOT EXISTS and the old table and its rows remain.
                ExecBancoColetor("DROP TABLE IF EXISTS ETIQUETAS;");
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
                // The table is dropped only once reading and backing up have succeeded, so a
                // failure here keeps the data it holds.
            }
            //recria tabela apos os dados terem sido salvos
            ExecBancoColetor(TBL_ETIQUETAS);
            TraceLog.Trace("Tabla Etiquetas recriada no banco do coletor;");
        }

        /// <summary>
        /// Atualiza concorrentes no banco do coletor 
        /// </summary>
        private static void AtualizaConcorrentes()
        {
            // Only active competitors are read. Local rows for competitors that are now inactive
            // on the server are neither removed nor updated.
            string sql = "SELECT * FROM IS$CONCORRENCIA WHERE ATIVO = 1";
            string insert = "";
            Hashtable rs = new Hashtable();

            List<Concorrencia> listConc = new List<Concorrencia>();
            // Any failure during the read stops it, but the rows gathered so far are still written
            // below. A NULL in NOME, ENDERECO or OBS is read as null.
            try
            {
                FbDataReader rd = ControladoraBancoFirebird.ExecuteQuery(sql);
                if (rd != null)
                {
                    while (rd.Read())
                    {
                        Concorrencia c = new Concorrencia();
                        // The cast requires ID to arrive as a 64-bit integer. Any other type
                        // throws, and the catch ends the read.
                        c.Id = (long)rd["ID"];
                        c.Nome = rd["NOME"] as string;
                        c.Endereco = rd["ENDERECO"] as string;
                        c.Ativo = int.Parse(rd["ATIVO"].ToString());
                        c.Obs = rd["OBS"] as string;
                        listConc.Add(c);
                    }
                }
            }
            catch (System.Exception)
            {
                errors += "Falha ao atualizar concorentes;\n\r";
            }

            // Each competitor is upserted: the code checks for its ID locally, then builds an
            // INSERT or an UPDATE. The first row that fails stops the loop through return, so
            // later competitors are not written.
            for (int i = 0; i < listConc.Count; i++)
            {
                rs = new Hashtable();
                sql = "SELECT 1 FROM CONCORRENCIA WHERE ID = " + listConc[i].Id;
                try
                {
                    Statics.bancoColetor.ExecuteQuery(sql, rs);
                    if (rs.Count == 0)
                    {
                        // Ativo is written between quotes. The INT column's SQLite type affinity
                        // stores a value such as '1' as the integer 1.
                        insert = "INSERT INTO CONCORRENCIA(ID, NOME, ENDERECO, ATIVO, OBS) VALUES("
                            + listConc[i].Id
                            + ",'" + Escapa(listConc[i].Nome)
                            + "','" + Escapa(listConc[i].Endereco)
                            + "','" + listConc[i].Ativo
                            + "','" + Escapa(listConc[i].Obs) + "');";
                    }
                    else
                    {
                        insert = "UPDATE CONCORRENCIA SET NOME='" + Escapa(listConc[i].Nome)
                            + "', ENDERECO='" + Escapa(listConc[i].Endereco)
                            + "', OBS='" + Escapa(listConc[i].Obs) + "', ATIVO='"
                            + listConc[i].Ativo
                            + "' WHERE ID=" + listConc[i].Id;
                    }

                    Statics.bancoColetor.ExecuteNonQuery(insert);
                }
                catch
                {
                    errors += "Falha ao inserir concorrente;\n\r";
                    return;
                }
            }
        }

        /// <summary>
        /// Atualiza users do coletor 
        /// </summary>
        private static void AtualizaUsuários()
        {
            string[] vs = { "@TEXTO", "@ATIVO" };

            FbDbType[] ts = new FbDbType[]
                { FbDbType.VarChar, FbDbType.BigInt };

            object[] os = { "", 1 };

            DataTable dt = null;
            try
            {
                dt = ControladoraBancoFirebird.ExecuteProcedureMR("IS$GETUSERCOL", vs, ts, os);
            }
            catch { }

            // Follows the same pattern as AtualizaDados. USERS is cleared only when the procedure
            // returned a table, and then each row is inserted. A failed insert stops the loop and
            // leaves the earlier rows in place.
            if (dt != null)
            {
                try
                {
                    Statics.bancoColetor.ExecuteNonQuery("DELETE FROM USERS; ");
                    foreach (DataRow user in dt.Rows)
                    {
                        if (!Statics.bancoColetor.VerificaConexao())
                            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                        // The procedure's PASS column is stored in the local CODE column.
                        string sql = "INSERT OR IGNORE INTO USERS(ID, CODE, NOME) VALUES(" + user["ID"] + ", '" + Escapa(user["PASS"].ToString()) + "','" + Escapa(user["NOME"].ToString()) + "' )";
                        Statics.bancoColetor.ExecuteNonQuery(sql);
                    }
                }
                catch { errors += "Falha ao inserir usuários;\n\r"; }
            }
        }

        /// <summary>
        /// Verifica se existe tabela concorrencia no banco do coletor 
        /// </summary>
        private static void VerificaTabelaConcorrencia()
        {
            // TabelaExiste creates the table when it is missing and returns false only if that
            // creation fails, and only then is the drop and recreate run here. An existing table
            // is kept without comparing its columns to TBL_CONCORRENCIA.
            if (!TabelaExiste("CONCORRENCIA", TBL_CONCORRENCIA))
            {
                ExecBancoColetor("DROP TABLE IF EXISTS CONCORRENCIA;");
                ExecBancoColetor(TBL_CONCORRENCIA);
            }

        }

        /// <summary>
        /// Verifica se existe tabela Usuarios no banco do coletor 
        /// </summary>
        private static void VerificaTabelaUsers()
        {
            if (!TabelaExiste("USERS", TBL_USUARIOS))
            {
                ExecBancoColetor("DROP TABLE IF EXISTS USERS;");
                ExecBancoColetor(TBL_USUARIOS);
            }
        }

        /// <summary>
        /// Verifica se existe tabela precoconc no banco do coletor 
        /// </summary>
        private static void VerificaTabelaPrecoConc()
        {
            if (!TabelaExiste("PRECOCONC", TBL_PRECOCONCORRENCIA))
            {
                ExecBancoColetor("DROP TABLE IF EXISTS PRECOCONC;");
                ExecBancoColetor(TBL_PRECOCONCORRENCIA);
            }
        }

        /// <summary>
        /// Verifica se tabela existe no banco do coletor 
        /// </summary>
        /// <param name="tbName"> Nome da tabela a ser verificada</param>
        /// <param name="tbStruct"> Estrutura da tabela caso precise ser criada</param>
        /// <returns></returns>
        public static bool TabelaExiste(string tbName, string tbStruct)
        {
            // The name is compared with =, which is case-sensitive for text in SQLite by default,
            // so tbName must match the case used in the CREATE statement. Returns true when the
            // table was found or was created.
            Hashtable nomeTabela = new Hashtable();
            if (!Statics.bancoColetor.VerificaConexao())
                Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
            Statics.bancoColetor.ExecuteQuery("SELECT name FROM sqlite_master WHERE type = 'table' and name = '" + Escapa(tbName) + "' ORDER BY 1", nomeTabela, false);
            if (nomeTabela.Count == 0)
            {
                //cria tabela vazia no banco do coletor caso ela não exista
                try
                {
                    ExecBancoColetor(tbStruct);
                }
                catch { return false; }
            }
            // Closes the connection before returning true. When creation fails, ExecBancoColetor
            // has already closed it before throwing.
            if (Statics.bancoColetor.VerificaConexao())
                Statics.bancoColetor.FechaConexaoBanco();
            return true;
        }

        /// <summary>
        /// Executa comando no SQLlite (Banco do coletor)
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static bool ExecBancoColetor(string sql)
        {
            // The false return, taken when ExecuteNonQuery reports failure, leaves the connection
            // open; the success and exception paths both close it. When an exception occurs,
            // callers receive a new Exception that does not carry the original message.
            if (!Statics.bancoColetor.VerificaConexao())
                Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
            try
            {
                if (!Statics.bancoColetor.ExecuteNonQuery(sql, true))
                    return false;
            }
            catch
            {
                if (Statics.bancoColetor.VerificaConexao())
                    Statics.bancoColetor.FechaConexaoBanco();
                throw new System.Exception();
            }
            if(Statics.bancoColetor.VerificaConexao())
                Statics.bancoColetor.FechaConexaoBanco();
            return true;
        }

        /// <summary>
        /// Atualiza campo de validade e quantidade na tabela produtos.
        /// </summary>
        public static void VerificaTabelaProdutos()
        {
            // TabelaExiste first creates produtos from TBL_PRODUTOS if it is missing.
            Hashtable ho = new Hashtable();
            TabelaExiste("produtos", TBL_PRODUTOS);
            try
            {
                if (!Statics.bancoColetor.VerificaConexao())
                    Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
                Statics.bancoColetor.ExecuteQuery("SELECT * FROM PRODUTOS", ho,false);
                // Looks for the four-column layout by counting the values in the first row. An
                // empty table gives nothing to count, so the ALTERs are tried on it as well. A
                // table that TabelaExiste has just created is empty and already has these columns,
                // so an ALTER there may throw. A throwing ALTER skips the ALTERs that follow it,
                // and every error is ignored.
                if ((ho.Count > 0 && (ho[0] as List<object>).Count == 4) || ho.Count == 0)
                {
                    try
                    {
                        Statics.bancoColetor.ExecuteNonQuery("ALTER TABLE PRODUTOS ADD COLUMN VALIDADE DATE", true);
                        Statics.bancoColetor.ExecuteNonQuery("ALTER TABLE PRODUTOS ADD COLUMN QTDE NUMERIC", true);
                        Statics.bancoColetor.ExecuteNonQuery("ALTER TABLE PRODUTOS ADD COLUMN DECIMAIS INTEGER", true);
                    }
                    catch
                    {
                        if (Statics.bancoColetor.VerificaConexao())
                            Statics.bancoColetor.FechaConexaoBanco();
                    }
                }
                if (Statics.bancoColetor.VerificaConexao())
                    Statics.bancoColetor.FechaConexaoBanco();
            }
            catch (System.Exception)
            {
            }
        }

        #region STRINGS TABELAS
        /// <summary>
        /// Each string is a complete statement that ExecBancoColetor runs as it stands. The ones
        /// without IF NOT EXISTS fail when the table is already present, which is why callers check
        /// sqlite_master or drop the table first.
        /// </summary>
        public static string TBL_CONCORRENCIA = "CREATE TABLE CONCORRENCIA(ID INTEGER PRIMARY KEY, NOME VARCHAR(50), ENDERECO VARCHAR(120), ATIVO INT, OBS VARCHAR(120))";
        public static string TBL_ETIQUETAS = "CREATE TABLE IF NOT EXISTS ETIQUETAS("
            + "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,"
            + "EAN VARCHAR(30) NOT NULL,"
            + "QTDE INTEGER NOT NULL,"
            + "USUARIO INTEGER,"            
            + "HORA TEXT);";
        public static string TBL_INVENTARIO = "CREATE TABLE [INVENTARIO] ("
            + "[id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, "
            + "[DIA] DATE NOT NULL, "
            + "[EAN] VARCHAR(30) NOT NULL, "
            + "[QTD] REAL NOT NULL, "
            + "[USUARIO] INTEGER, "
            + "[COLETOR] VARCHAR(50), "
            + "[HORA] VARCHAR(8), "
            + "[IDLISTA] INTEGER NOT NULL);";
        public static string TBL_LISTAINVENT = "CREATE TABLE [LISTAINVENTARIO] ("
            + "[ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE, "
            + "[NOME] TEXT, "
            + "[EMPRESA] INTEGER, "
            + "[ISCUSTOM] INTEGER, "
            + "[STATUS] INTEGER);";
        public static string TBL_ITENS_NOTAS_SAIDA = "CREATE TABLE [itens_notas_saida] ("
            + "[id] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,"
            + "[numeronota] VARCHAR(9)  NOT NULL,"
            + "[ean] VARCHAR(30)  NOT NULL,"
            + "[quant] NUMERIC  NOT NULL,"
            + "[quant_lida] NUMERIC  NULL)";      
        public static string TBL_NOTAS = "CREATE TABLE [notas] ("
            + "[CHAVE]\tVARCHAR(44),"
            + "[CNPJ]\tVARCHAR(14),"
            + "[NUMERO]\tVARCHAR(9) NOT NULL,"
            + "[SERIE]\tVARCHAR(3),"
            + "[STATUS]\tINTEGER DEFAULT 0,"
            + "[DATA] DATE,"
            + "[IDNFCOL] VARCHAR(20), [USERCOL] TEXT, [COLETOR] TEXT)";
        public static string TBL_NOTAS_SAIDA = "CREATE TABLE [notas_saida] ("
            + "[numero] VARCHAR(9)  UNIQUE NOT NULL,"
            + "[cnpj] VARCHAR(14)  NOT NULL,"
            + "[dia] DATE  NULL,"
            + "[temporaria] BOOLEAN DEFAULT 'FALSE' NOT NULL,"
            + "[tipo_registro] INTEGER  NOT NULL)";
        public static string TBL_PRECOCONCORRENCIA = "CREATE TABLE IF NOT EXISTS PRECOCONC(ID INTEGER PRIMARY KEY, IDCONCORRENCIA INTEGER, IDCOLETAGEM INTEGER, EAN VARCHAR(20),PRECO NUMERIC, DATA VARCHAR(10));";
        public static string TBL_PRODNOTA = "CREATE TABLE [produtosNota] ("
            + "[ID]\tINTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, "
            + "[IDNFCOL]\tVARCHAR(20), [IDPRODCOL] VARCHAR(20),[CHAVENOTA] VARCHAR(44), [EAN] VARCHAR(30), [QUANT] NUMERIC, [VALIDADE] DATE,\t[STATUS] INTEGER, [DECIMAIS] INTEGER DEFAULT 3);";
        
        /// <summary>
        /// Already includes VALIDADE, QTDE and DECIMAIS, the columns that VerificaTabelaProdutos
        /// otherwise adds to older tables with ALTER.
        /// </summary>
        public static string TBL_PRODUTOS = "CREATE TABLE produtos ( EAN VARCHAR(30)  NOT NULL PRIMARY KEY,"
            + "[DESCR] VARCHAR(30)  NULL,[PRECO] NUMERIC  NULL,"
            + "[ATUALIZADO] DATE  NULL, VALIDADE VARCHAR(10), QTDE NUMERIC, DECIMAIS INTEGER)";
        public static string TBL_SUGESTAO = "CREATE TABLE IF NOT EXISTS SUGESTAOPRECO ("
                + "ID INTEGER PRIMARY KEY AUTOINCREMENT,"
                + "EAN VARCHAR(20),SUGESTAO NUMERIC,"
                + "DATA VARCHAR(20),"
                + "COLETOR VARCHAR(50)," + "USUARIOCOLETOR INTEGER);";

        /// <summary>
        /// The columns match the inserts in AtualizaUsuários, with CODE receiving the server's PASS
        /// value.
        /// </summary>
        public static string TBL_USUARIOS = "CREATE TABLE IF NOT EXISTS USERS(ID INTEGER PRIMARY KEY, CODE VARCHAR(32), NOME VARCHAR(50));";
        /// <summary>
        /// The ID and registro columns are the ones AtualizaDados fills. SQLite matches table and
        /// column names without regard to case, so VALIDACAO and REGISTRO refer to them.
        /// </summary>
        public static string TBL_VALIDACAO = "CREATE TABLE validacao (data , ID INTEGER PRIMARY KEY, md5 VARCHAR(100), interfaces VARCHAR(100), registro VARCHAR(100), hashm VARCHAR(50), versao VARCHAR(10))";
        #endregion

    }
}
