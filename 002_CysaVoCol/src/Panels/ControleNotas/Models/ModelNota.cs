/*
 * Keeps invoice notes and their product lines in the local database, building every SQL statement
 * as text in which Esc doubles single quotes inside quoted values. SelectNotas takes notes from
 * Constantes.sv while online; when that call throws, it switches to local mode and reads the local
 * notas table through GetNotas and BuscaNota. LoadNfsOR rebuilds NOTA_CEGA and produtos_nota_cega
 * for an order, and writes the notes and expected items it reads from Constantes.sv. Item reads go
 * through GetItensNotaOR, which joins produtosNota with produtos, LOTES and produtos_nota_cega.
 * Dates are stored as OLE Automation day numbers and quantities with a dot as the decimal
 * separator. Constantes.ordemAtual and Constantes.Nota_cega are shared state that LoadNfsOR,
 * InsereItensNF and SetItemNota read or set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Panels.ControleNotas.Models
{
    public static class ModelNota
    {
        /// <summary>
        /// Captured once, when the class is first used, so a later change to
        /// Constantes.PanelInsercaoNF is not seen here; NotaJaInserida stores its search result on
        /// this panel.
        /// </summary>
        static PainelInsercaoNF painel = Constantes.PanelInsercaoNF;

        private static string Esc(string valor)
        {
            // Null passes through unchanged, and C# concatenation turns it into empty text, so a
            // null value becomes '' in the SQL.
            return valor == null ? valor : valor.Replace("'", "''");
        }

        public static List<Nota> SelectNotas(DateTime data)
        {
            // Online path: the timeout is raised to 60 s for this call and put back after it
            // returns. On any exception the app drops to local mode, so later calls go straight to
            // GetNotas.
            if (Constantes.IsOnline())
            {
                try
                {
                    string machineid = RegGuid.MachineKey();
                    int defTimeout = Constantes.sv.Timeout;
                    Constantes.sv.Timeout = 60000;
                    List<Nota> listNotasOn = new List<Nota>(Constantes.sv.GetNotas(data, true, 1, true, long.Parse(Statics.userid), true, machineid));
                    Constantes.sv.Timeout = defTimeout;
                    return listNotasOn;
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    Constantes.SetOnline(Statics.LOCAL);
                    // The local result can be null when the local query fails (see GetNotas),
                    // unlike the online path.
                    return GetNotas(data);
                }
            }
            else
            {
                return GetNotas(data);
            }
        }

        public static void InsertNota(Nota nota, DateTime data)
        {
            try
            {
                // A note without id gets IDNFCOL '0' and STATUS '0'; with an id it gets STATUS
                // '1'. DATA holds the full OADate of data, time of day included.
                string query = "INSERT INTO notas (IDNFCOL, NUMERO,CNPJ,CHAVE,STATUS,DATA, USERCOL, COLETOR) VALUES ('" + (nota.id != null ? Esc(nota.id) : "0") + "','" + Esc(nota.numero) + "','" + Esc(nota.cnpj) + "','" + Esc(nota.chave) + "'," + (nota.id != null ? "'1'" : "'0'") + ",'" + data.ToOADate() + "'," + Statics.userid + ",'" + RegGuid.MachineKey() + "')";

                // ExecuteNonQuery reports failure by returning false rather than throwing, so both
                // outcomes are handled.
                if (!ControladoraBanco.ExecuteNonQuery(query))
                {
                    MessageBox.Show("Erro!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a inserção no banco local (notas): " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        public static void UpdateNota(Nota notaOn, DateTime data)
        {
            try
            {
                // The row is matched by NUMERO and CNPJ, not by key. A null id becomes IDNFCOL =
                // '' with STATUS '0'.
                string query = "UPDATE notas SET IDNFCOL = '" + Esc(notaOn.id) + "', DATA = '" + data.ToOADate() + "', STATUS = " + (notaOn.id != null ? "'1'" : "'0'") + " WHERE NUMERO = '" + Esc(notaOn.numero) + "' AND CNPJ = '" + Esc(notaOn.cnpj) + "'";

                if (!ControladoraBanco.ExecuteNonQuery(query))
                    MessageBox.Show("Erro ao atualizar nota!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Runs even when the UPDATE above failed, so item lines are synced whatever the
                // header outcome.
                UpdtItensNota(notaOn);
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao atualizar a nota em: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        public static bool NotaJaInserida(string chave, string numero, string cnpj)
        {
            try
            {
                // Side effect: the found note, or null, replaces the panel's current note, so
                // callers can use painel.Nota right after a true result.
                painel.Nota = BuscaNota(chave, numero, cnpj);
                return painel.Nota != null;
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: NotaJaInserida()", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            // Reached only after an exception, which counts as not inserted.
            return false;
        }

        public static List<Nota> GetNotas(DateTime data)
        {
            List<Nota> listaNotas = null;
            // The stored DATA is truncated to its whole day and compared with the full OADate of
            // data. It matches only when data is at midnight: a DATA of 45000.75 casts to 45000,
            // and that equals 45000 but never 45000.5.
            string query = "SELECT CHAVE, NUMERO, CNPJ, DATA, COLETOR, USERCOL from notas WHERE CAST(DATA AS INTEGER) = " + data.ToOADate().ToString();

            try
            {
                Hashtable table = new Hashtable();
                if (ControladoraBanco.ExecuteQuery(query, table))
                {
                    // Returns null when the query fails and an empty list when it finds no rows.
                    // Each row is loaded again through BuscaNota, which also fetches the note's
                    // items.
                    listaNotas = new List<Nota>();
                    for (int i = 0; i < table.Count; i++)
                    {
                        List<object> recordset = (List<object>)table[i];
                        Nota nt = BuscaNota(recordset[0].ToString(), recordset[1].ToString(), recordset[2].ToString());
                        listaNotas.Add(nt);
                    }
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + query, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return listaNotas;
        }

        public static void LoadNfsOR(RcbOR mor, bool isLoading)
        {
            List<Item> itensOR;
            try
            {
                itensOR = new List<SvcIs.Item>();
                // Both nota cega tables are emptied before anything is fetched, so they only ever
                // hold data for the order being loaded.
                ControladoraBanco.ExecuteNonQuery("DELETE FROM NOTA_CEGA");
                ControladoraBanco.ExecuteNonQuery("DELETE FROM produtos_nota_cega");

                List<string> queryNotas = new List<string>();
                List<string> queryNotaCega = new List<string>();
                Statics.Log.EscreveLog("getnfsor");

                List<Nota> lnotas = new List<Nota>();
                try
                {
                    // A failed request is only logged. With an empty result mor.notas keeps the
                    // notes it already had.
                    lnotas = new List<Nota>(Constantes.sv.GetNotasOR(mor.id, true));
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog("falha na requisição de notas " + ex.Message);
                }
                if (lnotas.Count > 0)
                {
                    mor.notas = lnotas.ToArray();
                }

                foreach (Nota nota in mor.notas)
                {
                    // Each note's old row is removed before its insert, both in the same batch, so
                    // reloading an order does not duplicate notes. Notes with a key are matched by
                    // CHAVE, and those with an empty key by numero and cnpj.
                    string query = "DELETE FROM NOTAS WHERE ";
                    string condQuery = nota.chave != "" ? "CHAVE = '" + Esc(nota.chave) + "'" : " (numero = '" + Esc(nota.numero) + "' and cnpj = '" + Esc(nota.cnpj) + "')";
                    query += condQuery;

                    queryNotas.Add(query);

                    Statics.Log.EscreveLog("query notas : " + query);

                    // Missing collector and user are filled in before InsertString is read, so the
                    // inserted row carries them.
                    if (nota.coletor == null || nota.coletor == "")
                    {
                        nota.coletor = Statics.REGISTRO;
                    }

                    if (nota.usercol == null || nota.usercol == "")
                    {
                        nota.usercol = Statics.userid;
                    }

                    Statics.Log.EscreveLog("inserindo nf: " + nota.InsertString);

                    queryNotas.Add(nota.InsertString);

                    try
                    {
                        // INSERT OR REPLACE keeps one NOTA_CEGA row per IDNOTA. INICIO and TERMINO
                        // start empty.
                        string queryCega = "INSERT OR REPLACE INTO NOTA_CEGA(IDNOTA, NUMERO, FORNECEDOR, STATUS, IDOR, INICIO, TERMINO) VALUES (" + nota.id + ", '" + Esc(nota.numero) + "', '" + Esc(mor.fornecedor) + "', " + mor.status + ", " + mor.id + ", '', '')";
                        Statics.Log.EscreveLog("inserindo nota cega: " + queryCega);

                        queryNotaCega.Add(queryCega);
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    }
                }
                // Notes are written before nota cega rows; each list runs as one batch.
                ControladoraBanco.ExecuteNonQuery(queryNotas);
                ControladoraBanco.ExecuteNonQuery(queryNotaCega);

                try
                {
                    // Setting Nota_cega makes SetItemNota write the current order's id into IDOR
                    // for every item inserted after this.
                    Constantes.Nota_cega = true;
                    // The timeout is raised to 360 s for the item request and is not restored in
                    // this method.
                    Constantes.sv.Timeout = 360000;
                    itensOR = new List<Item>(Constantes.sv.getItensOR(Constantes.ordemAtual.id, true));

                    InsereItensNF(itensOR, isLoading);

                    if (isLoading)
                    {
                        // When loading, the product panel works on the last note of
                        // Constantes.ordemAtual. Its items are read back from the local tables
                        // with lot validity rows, so they reflect what InsereItensNF just wrote.
                        Constantes.PanelInsercaoProduto.nota = Constantes.ordemAtual.notas[Constantes.ordemAtual.notas.Length - 1];
                        itensOR = new List<Item>(GetItensNotaOR(Constantes.ordemAtual.id, "", false));
                        Constantes.PanelInsercaoProduto.nota.itens = GetItensNotaOR(Constantes.ordemAtual.id, "", true);
                    }
                }
                catch (WebException ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    Constantes.SetOnline(Statics.LOCAL);
                    MessageBox.Show("Falha ao receber itens da notas!\n" + ex.Message);
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                }

            }
            catch (WebException ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.Message + "\n" + ex.StackTrace);
                Constantes.SetOnline(Statics.LOCAL);
                MessageBox.Show("Falha ao receber notas!\n" + ex.Message);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
            }
        }

        public static void InsereItensNF(List<Item> itensOR, bool isLoading)
        {
            List<string> queryItens = new List<string>();
            List<string> queryItensNF = new List<string>();

            var or = Constantes.ordemAtual;

            foreach (Item itOR in itensOR)
            {
                try
                {
                    // Writes the expected quantity from qtdeConferida with any comma turned into a
                    // dot, so 2,5 is stored as 2.5. IDOR comes from Constantes.ordemAtual, not
                    // from the items.
                    var sql = "insert into produtos_nota_cega(EAN_NF, QTDE_NF, IDOR, STATUS_COMP) values ('" + Esc(itOR.eannf) + "'," + itOR.qtdeConferida.ToString().Replace(',', '.') + "," + or.id.ToString() + "," + itOR.status.ToString() + ")";
                    queryItensNF.Add(sql);
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n\r" + ex.StackTrace);
                }
            }


            // All inserts run as one batch after the loop; an item that failed to build is just
            // left out.
            ControladoraBanco.ExecuteNonQuery(queryItensNF);
        }

        public static Nota BuscaNota(string chave, string numero, string cnpj)
        {
            Nota nota = null;
            string query = "";
            try
            {
                // The key branch only counts when the key is non-empty, so notes with an empty key
                // are found by NUMERO plus CNPJ alone. Only the first row returned is used.
                query = "SELECT CHAVE, CNPJ, NUMERO, STATUS, DATA, IDNFCOL, USERCOL, COLETOR from notas WHERE (CHAVE = '" + Esc(chave) + "' and '" + Esc(chave) + "' != '') or (NUMERO = '" + Esc(numero) + "' AND CNPJ = '" + Esc(cnpj) + "')";
                Hashtable table = new Hashtable();
                if (ControladoraBanco.ExecuteQuery(query, table))
                {
                    if (table.Count > 0)
                    {
                        List<object> recordset = (List<object>)table[0];
                        nota = new Nota();
                        nota.chave = (string)recordset[0];
                        // The series is read as 3 characters at offset 22 of the key, only for
                        // keys longer than 33 characters.
                        if (((string)recordset[0]).Length > 33)
                            nota.serie = ((string)recordset[0]).Substring(22, 3);
                        nota.cnpj = (string)recordset[1];
                        nota.numero = (string)recordset[2];
                        // Status is set only when the stored value is above 0; otherwise the
                        // default of a new Nota stays.
                        if (int.Parse(recordset[3].ToString()) > 0)
                            nota.status = int.Parse(recordset[3].ToString());

                        if (recordset[4].ToString() != "")
                        {
                            // DATA may come back as a DateTime or as OADate text, so both forms
                            // are accepted.
                            if (recordset[4] is DateTime)
                                nota.data = (DateTime)recordset[4];
                            else nota.data = DateTime.FromOADate(double.Parse(recordset[4].ToString()));
                        }
                        if (recordset[5].ToString() != "")
                            nota.id = recordset[5].ToString();
                        nota.itens = new List<Item>().ToArray();

                        if (recordset[6].ToString() != "")
                            nota.usercol = recordset[6].ToString();

                        if (recordset[7].ToString() != "")
                            nota.coletor = recordset[7].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em: " + query, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            if (nota == null) return nota;

            // Runs outside the try, so an exception from the item load reaches the caller. Items
            // are loaded with one row per lot validity.
            nota.itens = GetItensNota(nota, true, "").ToArray();
            return nota;
        }

        public static bool UpdtItensNota(Nota notaOn)
        {
            // Local items are read without lot rows, one row per produtosNota line, for the EAN
            // match below.
            List<Item> itensLocal = GetItensNota(notaOn, false, "");
            try
            {
                if (notaOn.itens != null)
                {
                    foreach (Item item in notaOn.itens)
                    {

                        // An item whose EAN is already stored locally updates that row; any
                        // other item is inserted.
                        Item itemLocal = ProdIsInserted(item, itensLocal.ToArray());
                        if (itemLocal != null)
                        {
                            item.idprodcol = itemLocal.idprodcol;
                            item.id = itemLocal.id;
                            UpdtProd(item);
                        }
                        else
                        {
                            SetItemNota(item, notaOn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                // Items already handled before the exception stay written, and the rest are
                // skipped.
                return false;
            }
            return true;
        }

        public static List<Item> GetItensNota(Nota nt, bool validade, string condicao)
        {
            // The note is matched by key or, for an empty key, by numero followed by cnpj, the
            // same text SetItemNota writes into CHAVENOTA. Rows with an empty CHAVENOTA also
            // match. Order id 0 makes the first WHERE clause false, so only this OR clause,
            // together with any extra condicao, selects rows.
            condicao = "  OR (CHAVENOTA = '' OR CHAVENOTA = '" + Esc(nt.chave == "" ? nt.numero + nt.cnpj : nt.chave) + "') " + condicao;
            return new List<SvcIs.Item>(GetItensNotaOR(0, condicao, validade));
        }

        public static bool SetItemNota(Item item, Nota nota)
        {
            try
            {
                string query = "";
                bool validade = Configs.exibir_validade == "S" && item.validade != DateTime.MinValue;
                double idnota = 0;
                // A missing or empty note id is stored as 0.
                if (nota.id != null && nota.id != "")
                    idnota = double.Parse(nota.id);

                // STATUS takes item.recebido. CHAVENOTA uses the same key or numero+cnpj rule as
                // GetItensNota, so the line can be found again. DATAHORA is the current time as an
                // OADate.
                query = "INSERT INTO produtosNota (IDNFCOL, IDPRODCOL, EAN, QUANT, STATUS, CHAVENOTA, IDOR, DATAHORA, USERCOL) VALUES (" + (idnota > 0 ? idnota : 0) + "," + item.idprodcol + ",'" + Esc(item.ean) + "'," + item.qtde.ToString().Replace(",", ".") + "," + item.recebido + ",'" + Esc(nota.chave != "" ? nota.chave : nota.numero + nota.cnpj) + "', " + (Constantes.Nota_cega ? Constantes.ordemAtual.id.ToString() : "0") + ", '" + DateTime.Now.ToOADate() + "', " + Statics.userid + ")";

                if (!ControladoraBanco.ExecuteNonQuery(query))
                    return false;
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            return true;
        }
        internal static void InsertLoteProdNF(Item it, decimal qtde, DateTime validade, string lote, DateTime fabricacao)
        {
            string query = "";
            string query2 = "";

            decimal qtdBefore = new decimal(0);

            // The existing lot is found by item id and exact OADate validity. A stored quantity of
            // 0 reads the same as no row, and a new row is inserted.
            qtdBefore = getQtdeItemLote(it.id, validade);

            string query3 = "";
            if (qtdBefore == 0)
            {
                // New lots get empty LOTE and FABRICACAO and ID_ITEM_INV 0.
                query3 = "INSERT INTO LOTES(QTDE, LOTE, FABRICACAO, VALIDADE, ID_PROD_NF, ID_ITEM_INV) VALUES(" + qtde.ToString().Replace(",", ".") + ", '', '', '" + validade.ToOADate() + "', " + it.id + ", 0)";
            }
            else
            {
                query3 = "UPDATE LOTES SET QTDE = " + it.qtde.ToString().Replace(",", ".") + ", VALIDADE = '" + it.validade.ToOADate() + "' WHERE ID_PROD_NF = " + it.id + " AND VALIDADE = '" + validade.ToOADate() + "'";
            }

            ControladoraBanco.ExecuteNonQuery(query3);
        }

        internal static decimal getQtdeItemLote(double id, DateTime dataLote)
        {
            // VALIDADE is compared as text, so the OADate must match exactly the value written by
            // InsertLoteProdNF. Only the first row counts, and 0 is returned when none is found.
            string query = "SELECT QTDE FROM LOTES WHERE ID_PROD_NF = " + id + " AND VALIDADE = '" + dataLote.ToOADate() + "'";

            decimal qtd = new decimal(0);
            Hashtable table = new Hashtable();
            ControladoraBanco.ExecuteQuery(query, table);

            if (table.Count > 0)
            {
                List<object> recordset = (List<object>)table[0];
                qtd = decimal.Parse(recordset[0].ToString());
            }

            return qtd;
        }

        internal static Item getItemEan(Nota nota, string ean, double idor)
        {
            // For order id 0 the lookup goes through GetItensNota. There AND binds tighter than
            // the OR in front, so rows must match both the note key and this EAN.
            string condicao = " AND C.EAN = '" + Esc(ean) + "' ";
            List<Item> item;
            if (idor > 0)
            {
                item = new List<Item>(GetItensNotaOR(idor, condicao, false));
            }
            else
            {
                item = GetItensNota(nota, false, condicao);
            }

            // A blank Item, not null, is returned when nothing matches, so callers have to look at
            // its fields.
            Item it = new Item();
            if (item.Count > 0)
                it = item[0];

            return it;
        }

        internal static decimal GetProdOR(double id, string ean)
        {
            // Sums the counted quantity of one EAN across all notes linked to the order through
            // NOTA_CEGA.
            string query = "SELECT SUM(P.QUANT) FROM PRODUTOSNOTA P JOIN NOTA_CEGA N ON N.IDNOTA = P.IDNFCOL JOIN ORDEM_RECEBIMENTO O ON O.ID = N.IDOR WHERE O.ID = " + id + " AND P.EAN = '" + Esc(ean) + "'";

            Hashtable table = new Hashtable();
            ControladoraBanco.ExecuteQuery(query, table);

            if (table.Count > 0)
            {
                List<object> recordset = (List<object>)table[0];
                // SUM over no rows gives NULL, read as empty text: nothing counted yet.
                return recordset[0].ToString() == "" ? new decimal(0) : decimal.Parse(recordset[0].ToString());
            }

            return new decimal(0);
        }


        internal static Item ProdIsInserted(Item item, Item[] itens)
        {
            // Linear scan returning the first item with the same EAN. Lines of the same EAN with
            // different lots are not told apart.
            foreach (Item i in itens)
            {
                if (i.ean == item.ean)
                {
                    return i;
                }
            }
            return null;
        }

        internal static bool UpdtProd(Item item)
        {
            try
            {
                // QUANT is formatted by Statics.QtdeParse from the item's decimal places. The row
                // is matched by ID, so item.id must come from a stored row.
                string query = "UPDATE produtosNota SET  QUANT = " + Statics.QtdeParse(item.qtde, item.decimais) + ", STATUS = " + item.status + " WHERE ID = " + item.id;

                if (!ControladoraBanco.ExecuteNonQuery(query))
                    return false;
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Erro ao realizar a busca em (ModelNota.UpdtProd: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        internal static Item[] UpdtArrayItem(Item[] itens, Item item)
        {

            // The result of UpdtProd is not checked. The returned array holds the same elements as
            // itens, in a new array.
            UpdtProd(item);

            List<Item> itensList = new List<Item>(itens);
            Item itemUpdt = itensList.Find(i => i.ean == item.ean && i.validade == item.validade);
            itemUpdt = item;

            return itensList.ToArray();
        }

        internal static bool DeleteItemNota(Item item, Nota nota)
        {
            // Deletes by row ID only; the nota argument is not used.
            string query = "DELETE FROM produtosNota WHERE ID = " + item.id.ToString();
            if (!ControladoraBanco.ExecuteNonQuery(query))
            {
                return false;
            }
            else
                return true;
        }

        internal static Item[] GetItensNotaOR(double idor, string condicao, bool validades)
        {

            string query;
            // Default query: one row per produtosNota line, its quantity from QUANT, and its
            // validity the latest one in LOTES. Lines with no order id only match through
            // condicao.
            query = "SELECT C.ID, C.EAN, C.QUANT, C.STATUS, C.CHAVENOTA, C.IDNFCOL, P.DECIMAIS, P.DESCR, C.DATAHORA, " +
                "(SELECT L.VALIDADE FROM LOTES L WHERE L.ID_PROD_NF = C.ID  ORDER BY L.VALIDADE DESC LIMIT 1) AS VALIDADE, " +
                "N.QTDE_NF, N.STATUS_COMP, C.IDOR, C.USERCOL FROM PRODUTOSNOTA C LEFT JOIN PRODUTOS P ON P.EAN = C.EAN LEFT JOIN PRODUTOS_NOTA_CEGA N ON N.EAN_NF = C.EAN " +
                "AND N.IDOR = C.IDOR WHERE (C.IDOR = " + idor.ToString() + " AND " + idor.ToString() + " > 0 )" + condicao + " ORDER BY C.ID";

            // With validades, LOTES is joined directly, so a line with three lots yields three
            // rows, each carrying its lot's quantity and validity, ordered by EAN.
            if (validades)
                query = "SELECT C.ID, C.EAN, L.QTDE, C.STATUS, C.CHAVENOTA, C.IDNFCOL, P.DECIMAIS, P.DESCR, C.DATAHORA,  L.VALIDADE, N.QTDE_NF, N.STATUS_COMP, C.IDOR, C.USERCOL  FROM PRODUTOSNOTA C LEFT JOIN LOTES L ON L.ID_PROD_NF = C.ID LEFT JOIN PRODUTOS P ON P.EAN = C.EAN LEFT JOIN PRODUTOS_NOTA_CEGA N ON N.EAN_NF = C.EAN AND N.IDOR = C.IDOR WHERE (C.IDOR = " + idor.ToString() + " AND " + idor.ToString() + " > 0 )" + condicao + " ORDER BY P.EAN";

            // The text diferencas is a marker and not SQL: this query replaces the others. It
            // unions expected lines with no matching count and counted lines with no expected
            // line, plus any pair whose quantities differ. Missing ids and quantities come back as
            // 0.
            if (condicao == "diferencas")
                query = "SELECT coalesce(C.ID, 0), coalesce(c.ean, N.EAN_NF), coalesce(L.QTDE, 0), 0, C.CHAVENOTA, C.IDNFCOL, P.DECIMAIS, P.DESCR, C.DATAHORA, L.VALIDADE, N.QTDE_NF, N.STATUS_COMP, C.IDOR, C.USERCOL FROM PRODUTOS_NOTA_CEGA N LEFT JOIN PRODUTOS P ON P.EAN = N.EAN_NF LEFT JOIN PRODUTOSNOTA C ON N.EAN_NF = C.EAN AND N.IDOR = C.IDOR LEFT JOIN LOTES L ON L.ID_PROD_NF = C.ID WHERE N.IDOR = " + idor.ToString() + " AND (C.QUANT IS NULL OR C.QUANT <> N.QTDE_NF)" +
                    "UNION SELECT coalesce(C.ID, 0), coalesce(c.ean, N.EAN_NF), coalesce(L.QTDE, 0), 0, C.CHAVENOTA, C.IDNFCOL, P.DECIMAIS, P.DESCR, C.DATAHORA, L.VALIDADE, N.QTDE_NF, N.STATUS_COMP, C.IDOR, C.USERCOL FROM PRODUTOSNOTA C LEFT JOIN LOTES L ON L.ID_PROD_NF = C.ID LEFT JOIN PRODUTOS P ON P.EAN = C.EAN LEFT JOIN PRODUTOS_NOTA_CEGA N ON N.EAN_NF = C.EAN AND N.IDOR = C.IDOR WHERE C.IDOR = " + idor.ToString() + " AND (N.QTDE_NF IS NULL OR C.QUANT <> N.QTDE_NF) ORDER BY 1";

            Hashtable table = new Hashtable();
            IList<Item> itemLista = new List<Item>();

            if (ControladoraBanco.ExecuteQuery(query, table))
            {
                for (int i = 0; i < table.Count; i++)
                {
                    List<object> recordset = (List<object>)table[i];
                    Item item = new Item();

                    // Column 0 must parse; a row without ID stops the loop with an exception that
                    // reaches the caller.
                    item.id = double.Parse(recordset[0].ToString());
                    item.ean = recordset[1].ToString();
                    if (recordset[2].ToString().Equals(""))
                        item.qtde = new decimal(0);
                    else item.qtde = decimal.Parse(recordset[2].ToString());
                    item.status = recordset[3].ToString().Equals("") ? 0 : int.Parse(recordset[3].ToString());
                    item.idnota = recordset[5].ToString().Equals("") ? 0 : double.Parse(recordset[5].ToString());
                    // Products without a DECIMAIS value default to 3 decimal places.
                    item.decimais = recordset[6].ToString().Equals("") ? 3 : int.Parse(recordset[6].ToString());
                    item.descricao = recordset[7].ToString();
                    try
                    {
                        // Dates arrive either as DateTime or as OADate text. Text that does not
                        // parse leaves the item's date unchanged.
                        if (recordset[8].ToString() != "")
                        {
                            if (recordset[8] is DateTime)
                                item.data = (DateTime)recordset[8];
                            else
                            {
                                try
                                {
                                    string val = recordset[8].ToString();
                                    item.data = DateTime.FromOADate(double.Parse(val));
                                }
                                catch
                                {
                                }
                            }
                        }
                        if (recordset[9].ToString() != "")
                        {
                            if (recordset[9] is DateTime)
                                item.validade = (DateTime)recordset[9];
                            else
                            {
                                try
                                {
                                    string val = recordset[9].ToString();
                                    item.validade = DateTime.FromOADate(double.Parse(val));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.Message + "\n" + ex.StackTrace);
                    }

                    if (recordset.Count > 10) //Relativo a busca por divergencias da nota cega
                    {
                        try
                        {

                            // Each column gets its own try, so an empty value from the left joins
                            // keeps that field's default. When STATUS_COMP is present it replaces
                            // the status read from column 3.
                            item.qtdeConferida = decimal.Parse(recordset[10].ToString());
                        }
                        catch { }
                        try
                        {

                            item.status = int.Parse(recordset[11].ToString());
                        }
                        catch { }
                        try
                        {
                            item.idor = double.Parse(recordset[12].ToString());
                        }
                        catch { }
                        try
                        {
                            item.usercol = recordset[13].ToString();
                        }
                        catch { }

                    }

                    itemLista.Add(item);
                }
            }
            return itemLista.ToArray();
        }

        internal static List<Item> GetDiferencaItensOR(double p)
        {
            // Passes the diferencas marker so GetItensNotaOR runs its comparison query for order
            // p.
            return new List<SvcIs.Item>(GetItensNotaOR(p, "diferencas", false));
        }

        internal static bool GetStatusDevolucaoItemOR(string ean, double idor)
        {
            // True when the EAN has an expected line in this order whose STATUS_COMP is -1.
            string query = "SELECT -1 FROM PRODUTOS_NOTA_CEGA P  WHERE P.IDOR = " + idor + " AND P.EAN_NF = '" + Esc(ean) + "' AND P.STATUS_COMP = -1"; ;

            Hashtable table = new Hashtable();

            List<string> lista = new List<string>();
            if (ControladoraBanco.ExecuteQuery(query, table))
            {
                for (int i = 0; i < table.Count; i++)
                {
                    lista.Add(((List<object>)table[i])[0].ToString());
                }
            }
            return (lista.Count > 0);
        }

        internal static bool GetProdDivergente(string ean, double idor)
        {
            string query = "SELECT EAN_NF FROM PRODUTOS_NOTA_CEGA P  WHERE P.IDOR = " + idor + " AND P.EAN_NF = '" + Esc(ean) + "'"; ;

            Hashtable table = new Hashtable();

            List<string> lista = new List<string>();
            if (ControladoraBanco.ExecuteQuery(query, table))
            {
                for (int i = 0; i < table.Count; i++)
                {
                    lista.Add(((List<object>)table[i])[0].ToString());
                }
            }
            // True when the EAN has no expected line in this order. A failed query also leaves the
            // list empty and gives true.
            return (lista.Count == 0);
        }
    }
}
