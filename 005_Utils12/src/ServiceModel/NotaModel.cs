/*
 * Moves receiving data between the collector and the Firebird database through stored procedures,
 * echoing most steps to Classes.Emodel.OnChanged and Classes.TraceLog.Trace. SetNota registers a
 * note header through IS$ADDUPDTNOTACOLETOR, clears its R54_COLETOR rows and reads it back with
 * GetNota, which loads the items through GetItensNota. setNotas and GetNotas run that sequence for
 * each note. Items are written with ADD2R54_COLETOR. Receiving orders (OR), their notes and their
 * items are read from RCB$ procedures and updated through setRcbOR and CheckNfsOR. Most methods
 * catch their own exceptions and return null, zero or a partial result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Utils12.ServiceModel
{
    public static class NotaModel
    {
        /// <summary>
        /// Returns null when the procedure call or the delete fails. A null procedure result also
        /// ends up there, because its ToString throws. Once the header is stored, existing
        /// R54_COLETOR rows for the returned id are deleted, so the note starts with no collector
        /// items.
        /// </summary>
        public static Model.Nota SetNota(string chave, string doc, string num, string serie, long usercol, string coletor)
        {
            Classes.Emodel.OnChanged("-------------tranferencia de nota-------------------");
            string result = "";
            try
            {
                FirebirdSql.Data.FirebirdClient.FbParameter CHAVE = new FirebirdSql.Data.FirebirdClient.FbParameter("@CHAVE", chave);
                FirebirdSql.Data.FirebirdClient.FbParameter DOC = new FirebirdSql.Data.FirebirdClient.FbParameter("@DOC", doc);
                FirebirdSql.Data.FirebirdClient.FbParameter NUMERO = new FirebirdSql.Data.FirebirdClient.FbParameter("@NUMERO", num);
                FirebirdSql.Data.FirebirdClient.FbParameter SERIE = new FirebirdSql.Data.FirebirdClient.FbParameter("@SERIE", serie);
                FirebirdSql.Data.FirebirdClient.FbParameter USERCOL = new FirebirdSql.Data.FirebirdClient.FbParameter("@USERCOL", usercol);
                FirebirdSql.Data.FirebirdClient.FbParameter COL = new FirebirdSql.Data.FirebirdClient.FbParameter("@COLETOR", coletor);
                // The parameters go to IS$ADDUPDTNOTACOLETOR in this order. The object the
                // procedure returns is turned into text and used as the note id for the delete and
                // for GetNota.
                FirebirdSql.Data.FirebirdClient.FbParameter[] p = new FirebirdSql.Data.FirebirdClient.FbParameter[] { CHAVE, DOC, NUMERO, SERIE, USERCOL, COL };
                Classes.Emodel.OnChanged("IS$ADDUPDTNOTACOLETOR: " + chave + ";" + doc + ";" + num + ";" + serie + ";" + usercol + ";" + coletor);
                object idnt = Classes.Banco.ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTNOTACOLETOR", p);
                
                Classes.TraceLog.Trace("IS$ADDUPDTNOTACOLETOR: " + chave + ";" + doc + ";" + num + ";" + serie );


                result = idnt.ToString();
                Classes.Emodel.OnChanged("DELETE FROM R54_COLETOR WHERE IDNF_COLETOR = " + result);
                Classes.Banco.ControladoraBancoFirebird.ExecuteNonQuery("DELETE FROM R54_COLETOR WHERE IDNF_COLETOR = " + result);
            }
            catch (Exception ex)
            {
                Classes.Emodel.OnChanged("Falha ao executar IS$ADDUPDTNOTACOLETOR " + ex.Message);
                return null;
            }
            // GetNota returns a Nota even when no row matches, so collector and usercol may be set
            // on an object whose other fields are empty.
            Model.Nota novaNota = GetNota(result);
            novaNota.coletor = coletor;
            novaNota.usercol = usercol.ToString();
            Classes.Emodel.OnChanged("Nota recebida: " + NotaToString(novaNota));
            return novaNota;
        }
        /// <summary>
        /// Collects one EXECUTE PROCEDURE statement per item and sends them all in a single
        /// ExecuteBlockQuery call. An item whose statement cannot be formatted is reported and left
        /// out while the rest continue. A failure of the batch call is only reported.
        /// </summary>
        public static void SetItens(List<Model.Item> itens, string coletor, double idnt)
        {
            string query = "";
            try
            {
                List<string> querys = new List<string>();
                foreach (Model.Item item in itens)
                {
                    try
                    {
                        // The quantity's comma is replaced with a dot because ToString follows the
                        // current culture, so 1,5 under a comma-decimal culture becomes 1.5 in the
                        // SQL. The EAN and expiry text have their quotes doubled. The last five
                        // arguments are fixed at 1, 0, 1, CYSAVO and 1.
                        string itemQuery = string.Format(@"EXECUTE PROCEDURE ADD2R54_COLETOR({0}, '{1}', {2}, '{3}', {4}, {5}, {6}, {7}, '{8}', {9})",
                            idnt, (item.ean ?? "").Replace("'", "''"), item.qtde.ToString().Replace(',', '.'), (Convert.ToString(item.venc) ?? "").Replace("'", "''"), item.idprodcol, 1, 0, 1, "CYSAVO", 1
                            );
                        querys.Add(itemQuery);
                        Classes.Emodel.OnChanged(itemQuery);
                    }
                    catch (Exception ex)
                    {
                        Classes.Emodel.OnChanged("Erro: " + query + "\n\r" + ex.Message);
                    }
                }
                Classes.Banco.ControladoraBancoFirebird.ExecuteBlockQuery(querys.ToArray());
            }
            catch (Exception ex)
            {
                Classes.Emodel.OnChanged("Erro: " + query + "\n\r" + ex.Message);
            }
        }
        /// <summary>
        /// Passes the file path to ControladoraRapi.AddUpdtNotasFB and returns its result.
        /// Exceptions are not caught here.
        /// </summary>
        public static bool setNotaArq(string filePath)
        {
            Classes.Coletor.ControladoraRapi rapi = new Classes.Coletor.ControladoraRapi();
            return rapi.AddUpdtNotasFB(filePath);
        }
        /// <summary>
        /// Registers each incoming note with SetNota, copies the returned id onto the incoming
        /// object, then inserts its items one statement at a time. The note is added to the result
        /// before its items are inserted, so it is returned even if some items fail. A non-numeric
        /// usercol makes long.Parse throw, and a null SetNota result makes ret.id throw. Both are
        /// caught per note, so that note is left out while the others are still processed.
        /// </summary>
        public static List<Model.Nota> setNotas(List<Model.Nota> notas)
        {
            Classes.Emodel.OnChanged("----------- RECEBENDO NOTAS ------------");
            List<Model.Nota> result = new List<Model.Nota>();
            foreach (Model.Nota nt in notas)
            {
                try
                {
                    // A null serie is replaced by an empty string before it reaches SetNota as the
                    // @SERIE parameter.
                    if (nt.serie == null)
                        nt.serie = "";
                    Model.Nota ret = SetNota(nt.chave, nt.cnpj, nt.numero, nt.serie, long.Parse(nt.usercol), nt.coletor);
                    nt.id = ret.id;
                    result.Add(nt);

                    foreach (Model.Item item in nt.itens)
                    {
                        try
                        {
                            // Expiry is written as day, month and four-digit year with no
                            // separators. The fifth and sixth arguments are the word null inside
                            // quotes, where SetItens passes idprodcol and 1.
                            string qry = string.Format(@"EXECUTE PROCEDURE ADD2R54_COLETOR({0},'{1}',{2},'{3}','{4}','{5}',{6},{7},'{8}',{9})", nt.id, (item.ean ?? "").Replace("'", "''"), item.qtde.ToString().Replace(',', '.'), item.validade.ToString("ddMMyyyy"), "null", "null", 0, 1, "CYSAVO", 1);
                            Classes.Emodel.OnChanged(qry);
                            Classes.Banco.ControladoraBancoFirebird.ExecuteNonQuery(qry);
                        }
                        catch (Exception e)
                        {
                            Classes.TraceLog.Trace(e.Message + "\n" + e.StackTrace);
                            Classes.Emodel.OnChanged(e.Message + "\n" + e.StackTrace);
                        }
                    }
                }
                catch (Exception e)
                {
                    Classes.TraceLog.Trace(e.StackTrace);
                    Classes.Emodel.OnChanged(e.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// Inserts one item into note idnota through ADD2R54_COLETOR and returns 0 in every case,
        /// including failure, which is only traced. Callers therefore cannot tell the outcome from
        /// the return value. A quantity of -1 is stored as 0.
        /// </summary>
        public static double SetItem(long idprodcol, long idnota, string ean, decimal qtde, DateTime validade, short recebido, long usercol, string coletor, long idor)
        {
            string query = "";
            try
            {
                if (qtde == -1)
                    qtde = 0;
                try
                {
                    query = string.Format(@"EXECUTE PROCEDURE ADD2R54_COLETOR({0},'{1}',{2},'{3}','{4}','{5}',{6},{7},'{8}',{9})",
                        idnota, (ean ?? "").Replace("'", "''"), qtde.ToString().Replace(',', '.'), validade.ToString("ddMMyyyy"),
                        "null",
                        "null",
                        0, 1, "CYSAVO", 1);
                    Classes.TraceLog.Trace(query);
                    Classes.Banco.ControladoraBancoFirebird.ExecuteNonQuery(query);
                    // OnChanged runs after ExecuteNonQuery, so listeners see the statement only
                    // when it succeeded. The trace above records every attempt.
                    Classes.Emodel.OnChanged(query);
                    return 0;
                }
                catch (Exception e)
                {
                    Classes.TraceLog.Trace("Falha ao inserir item na nota(id):" + idnota.ToString() + "\n" + e.Message);
                    return 0;
                }
            }
            catch (Exception e)
            {
                Classes.TraceLog.Trace("Falha ao inserir item na nota(id):" + idnota.ToString() + "\n" + e.Message);
                return 0;
            }
        }
        /// <summary>
        /// Reads the note header through IS$GETNFCOLETORBYID. With several rows each one overwrites
        /// the fields, so the last row wins. With no rows, or if a read fails part way, the partly
        /// filled Nota is still returned because the inner catch swallows the error. The outer
        /// catch returns null only if creating the Nota itself throws.
        /// </summary>
        public static Model.Nota GetNota(string id)
        {
            try
            {
                Model.Nota result = new Model.Nota();
                try
                {
                    string query = "SELECT RID, CNPJ, NUMERO, DTENTRADA, CHAVE, DATAHORA, COLETOR, NUM, SERIE, USERCOL, CAIXA FROM IS$GETNFCOLETORBYID(" + id + ")";
                    FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                    if (data.HasRows)
                    {
                        while (data.Read())
                        {
                            result.id = data.GetString(data.GetOrdinal("RID"));
                            result.chave = data.GetString(data.GetOrdinal("CHAVE"));
                            result.cnpj = data.GetString(data.GetOrdinal("CNPJ"));
                            result.numero = data.GetString(data.GetOrdinal("NUMERO"));
                            result.serie = data.GetString(data.GetOrdinal("SERIE"));
                            result.itens = GetItensNota(result.id);
                            // An empty DATAHORA text gives DateTime.MinValue; otherwise the column
                            // is read again as a date.
                            result.data = data.GetString(data.GetOrdinal("DATAHORA")) != "" ? data.GetDateTime(data.GetOrdinal("DATAHORA")) : DateTime.MinValue;
                        }
                    }
                }
                catch { }
                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Loads the items of note id from RCBGETPRODS in reader order. Insert at the running count
        /// appends, so the order is kept. No rows give an empty list, but any read error discards
        /// everything and returns null.
        /// </summary>
        public static List<Model.Item> GetItensNota(string id)
        {
            List<Model.Item> result = new List<Model.Item>();
            try
            {
                string query = "SELECT ID, IDNOTA, IDPROD, EAN, QTDE, VALIDADE, RECEBIDO, DESCRICAO, UNIDADE, DECIMAIS FROM RCBGETPRODS(" + id + ")";
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                if (data.HasRows)
                {
                    int count = 0;
                    while (data.Read())
                    {
                        Model.Item it = new Model.Item();
                        it.id = data.GetDouble(data.GetOrdinal("ID"));
                        it.idnota = data.GetDouble(data.GetOrdinal("IDNOTA"));
                        // Optional columns are checked as text first: an empty IDPROD gives 0, an
                        // empty VALIDADE gives DateTime.MinValue, an empty RECEBIDO gives 0 and an
                        // empty DECIMAIS gives 3.
                        it.idprodcol = data.GetString(data.GetOrdinal("IDPROD")) != "" ? data.GetDouble(data.GetOrdinal("IDPROD")) : 0;
                        it.ean = data.GetString(data.GetOrdinal("EAN"));
                        it.qtde = data.GetDecimal(data.GetOrdinal("QTDE"));
                        it.validade = data.GetString(data.GetOrdinal("VALIDADE")) != "" ? data.GetDateTime(data.GetOrdinal("VALIDADE")) : DateTime.MinValue;
                        it.recebido = data.GetString(data.GetOrdinal("RECEBIDO")) != "" ? short.Parse(data.GetString(data.GetOrdinal("RECEBIDO"))) : (short)0;
                        it.descricao = data.GetString(data.GetOrdinal("DESCRICAO"));
                        it.unidade = data.GetString(data.GetOrdinal("UNIDADE"));
                        it.decimais = data.GetString(data.GetOrdinal("DECIMAIS")) != "" ? data.GetInt16(data.GetOrdinal("DECIMAIS")) : 3;
                        result.Insert(count, it);
                        count++;
                    }
                }
                Classes.Emodel.OnChanged("GetItensNota(" + id + "): " + id.ToString());
            }
            catch
            {
                return null;
            }
            return result;
        }
        /// <summary>
        /// Finds notes for a single day by passing the same date as both range bounds to
        /// RCBFINDNOTAS. Each note is then registered for the collector through SetNota, which also
        /// clears and reloads it. Returns null when there are no rows or on any error. In the error
        /// case, notes registered before the failure stay in the database but are not returned.
        /// </summary>
        public static List<Model.Nota> GetNotas(DateTime dia, long loja, long usercol, string coletor)
        {
            string query = "SELECT RCHAVE, RDOC, RNUMERO, RSERIE FROM RCBFINDNOTAS(null,'" + dia.ToString("dd.MM.yyyy") + "','" + dia.ToString("dd.MM.yyyy") + "',null, null, null, null)";
            List<Model.Nota> result = null;
            Classes.TraceLog.Trace("GetNotas: " + query);
            try
            {
                Classes.Emodel.OnChanged("GetNotas: " + query);
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);

                if (data.HasRows)
                {
                    result = new List<Model.Nota>();
                    while (data.Read())
                    {
                        // Columns 0 to 3 feed SetNota's chave, doc, num and serie in that order.
                        // Notes that SetNota could not register are skipped.
                        Model.Nota nota = SetNota(data.GetString(0), data.GetString(1), data.GetString(2), data.GetString(3), usercol, coletor);
                        if (nota != null)
                        {
                            Classes.Emodel.OnChanged("Nota enviada: " + NotaToString(nota));
                            result.Add(nota);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch { return null; }
            return result;
        }
        /// <summary>
        /// Builds a multi-line text with one field per line, then numbers the items from 1, each
        /// shown as EAN and quantity text. A null item list simply omits the item lines.
        /// </summary>
        public static string NotaToString(Model.Nota nt)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("id:" + nt.id);
            sb.AppendLine("chave:" + nt.chave);
            sb.AppendLine("numero:" + nt.numero);
            sb.AppendLine("serie:" + nt.serie);
            sb.AppendLine("cnpj:" + nt.cnpj);
            sb.AppendLine("user:" + nt.usercol);
            int count = 1;
            if (nt.itens != null)
            {
                foreach (Model.Item item in nt.itens)
                {
                    sb.AppendLine("item" + count.ToString() + ":" + item.ean + " - " + item.qtdeStr);
                    count++;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Lists receiving orders for the collector and the company in Settings.Empresa. A row
        /// whose columns fail to read is still added with the fields set before the error. No rows,
        /// or a query error, return null rather than an empty list.
        /// </summary>
        public static List<Model.RcbOR> getNotasCegas(string coletor)
        {
            List<Model.RcbOR> result = new List<Model.RcbOR>();
            string query = "SELECT ID, NUMERO, DATAHORA, STATUS, DSTATUS, FORNECEDOR FROM RCB$GETORS_COLETOR('" + (coletor ?? "").Replace("'", "''") + "', " + Settings.Empresa + ")";
            Classes.TraceLog.Trace("GetNotasCegas: " + query);
            try
            {
                Classes.Emodel.OnChanged("GetNotasCegas coletor: " + coletor + "\n" + query);
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                if (data.HasRows)
                {
                    while (data.Read())
                    {
                        Model.RcbOR or = new Model.RcbOR();
                        try
                        {
                            or.id = data.GetDouble(0);
                            or.numOR = data.GetString(1);
                            or.datahora = data.GetDateTime(2);
                            or.status = data.GetInt16(3);
                            or.dstatus = data.GetString(4);
                            or.fornecedor = data.GetString(5);
                        }
                        catch { }
                        result.Add(or);
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
            Classes.Emodel.OnChanged("getNotasCegas encerrado (" + coletor + "): " + result.Count.ToString());
            return result;
        }
        /// <summary>
        /// Lists the notes returned by RCB$GETNFXOR for p. COALESCE in the query makes a missing
        /// key arrive as an empty string. EMITENTE fills cnpj, DATAEMISSAO fills data and
        /// DATALANCAMENTO fills data2. Rows are added even when a read fails part way, and no rows
        /// or an error give null.
        /// </summary>
        public static List<Model.Nota> GetNotasOR(double p)
        {
            string query = "SELECT IDNF, MODELO, NUMERO, SERIE, EMITENTE, FANTASIA, COALESCE(CHAVE, ''), DATAEMISSAO, DATALANCAMENTO FROM RCB$GETNFXOR(" + p.ToString() + ")";
            Classes.Emodel.OnChanged("GetNotasOR: " + p.ToString() + " \n " + query);
            Classes.TraceLog.Trace("GetNotasOR: " + query);
            List<Model.Nota> result = new List<Model.Nota>();
            try
            {
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                if (data.HasRows)
                {
                    while (data.Read())
                    {
                        Model.Nota nt = new Model.Nota();
                        try
                        {
                            nt.id = data.GetString(0);
                            nt.modelo = data.GetString(1);
                            nt.numero = data.GetString(2);
                            nt.serie = data.GetString(3);
                            nt.cnpj = data.GetString(4);
                            nt.fantasia = data.GetString(5);
                            nt.chave = data.GetString(6);
                            nt.data = data.GetDateTime(7);
                            nt.data2 = data.GetDateTime(8);
                        }
                        catch { }
                        result.Add(nt);
                    }
                }
                else
                {
                    return null;
                }
            }
            catch { return null; }
            return result;
        }
        /// <summary>
        /// Loads the items of note idNF through RCB$GETITENSNFOR_COL. QTDE_NF goes to qtdeConferida
        /// and QTDE goes to qtde. The IDNOTA column is not read; idnota comes from idNF instead.
        /// IDITEM_CL, VALIDADE, RECEBIDO and IDPROD each have their own try, so a failure there
        /// keeps the default and reading continues. A failure on any other column ends that row's
        /// reads, yet the row is still added.
        /// </summary>
        public static List<Model.Item> getItensNfOR(double idNF)
        {
            List<Model.Item> result = new List<Model.Item>();
            string query = "SELECT IDITEM_NF, QTDE_NF, STATUS_NF, IDNOTA, IDITEM_CL, EAN_NF, EAN, QTDE, VALIDADE, RECEBIDO, DESCRICAO, UNIDADE, DECIMAIS, IDPROD FROM RCB$GETITENSNFOR_COL(" + idNF.ToString() + ")";
            Classes.TraceLog.Trace("getItensNfOR: " + query);
            try
            {
                Classes.Emodel.OnChanged("getItensNfOR: " + query);
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                if (data.HasRows)
                {
                    while (data.Read())
                    {
                        Model.Item it = new Model.Item();
                        try
                        {
                            it.id = data.GetDouble(0);
                            it.qtdeConferida = data.GetDecimal(1);
                            // STATUS_NF is read as text first and converted only when it is not
                            // empty; otherwise status keeps its default.
                            if (data.GetString(2) != "")
                                it.status = data.GetInt16(2);
                            it.idnota = idNF;
                            try
                            {
                                it.idprodcol = data.GetDouble(4);
                            }
                            catch { }
                            it.eannf = data.GetString(5);
                            it.ean = data.GetString(6);
                            it.qtde = data.GetDecimal(7);
                            try
                            {
                                it.validade = data.GetDateTime(8);
                            }
                            catch { }
                            try
                            {
                                it.recebido = data.GetInt16(9);
                            }
                            catch { }
                            it.descricao = data.GetString(10);
                            it.unidade = data.GetString(11);
                            it.decimais = data.GetInt16(12);
                            try
                            {
                                it.idprod = data.GetDouble(13);
                            }
                            catch { }
                        }
                        catch { }
                        result.Add(it);
                    }
                }
                else
                {
                    return null;
                }
            }
            catch { return null; }
            return result;
        }
        /// <summary>
        /// Reads the same columns as getItensNfOR, but from RCB$GETITENSOR for order idor. Column 0
        /// is not read, so id keeps its default, and idnota comes from each row. idor is assigned
        /// last, so a row whose unguarded reads fail is added without it.
        /// </summary>
        public static List<Model.Item> getItensOR(double idor)
        {
            List<Model.Item> result = new List<Model.Item>();
            string query = "SELECT IDITEM_NF, QTDE_NF, STATUS_NF, IDNOTA, IDITEM_CL, EAN_NF, EAN, QTDE, VALIDADE, RECEBIDO, DESCRICAO, UNIDADE, DECIMAIS, IDPROD FROM RCB$GETITENSOR(" + idor.ToString() + ")";
            Classes.TraceLog.Trace("getItensOR: " + query);

            try
            {
                Classes.Emodel.OnChanged("getItensOR: " + query);
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);

                if (data.HasRows)
                {
                    while (data.Read())
                    {
                        Model.Item it = new Model.Item();
                        try
                        {
                            it.qtdeConferida = data.GetDecimal(1);
                            if (data.GetString(2) != "")
                                it.status = data.GetInt16(2);
                            it.idnota = data.GetDouble(3);
                            try
                            {
                                it.idprodcol = data.GetDouble(4);
                            }
                            catch { }
                            it.eannf = data.GetString(5);
                            it.ean = data.GetString(6);
                            it.qtde = data.GetDecimal(7);
                            try
                            {
                                it.validade = data.GetDateTime(8);
                            }
                            catch { }
                            try
                            {
                                it.recebido = data.GetInt16(9);
                            }
                            catch { }
                            it.descricao = data.GetString(10);
                            it.unidade = data.GetString(11);
                            it.decimais = data.GetInt16(12);
                            try
                            {
                                it.idprod = data.GetDouble(13);
                            }
                            catch { }
                            it.idor = idor;
                        }
                        catch { }
                        result.Add(it);
                    }
                }
                else
                {
                    return null;
                }
            }
            catch { return null; }

            return result;
        }
        /// <summary>
        /// Returns the STATUS of order id, taking the last row if several match. Returns 0 when no
        /// row exists or the query fails; a failure is only traced.
        /// </summary>
        public static int getStatusOR(double id)
        {
            string query = "SELECT STATUS FROM RCB$ORDEMRECEBIMENTO WHERE ID = " + id.ToString() ;
            Classes.TraceLog.Trace("getStatusOR: " + query);

            int result = 0;
            try
            {
                Classes.Emodel.OnChanged("getStatusOR: " + query);
                FirebirdSql.Data.FirebirdClient.FbDataReader data = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
                if (data.HasRows)
                {
                    while (data.Read())
                    {
                        result = data.GetInt16(0);
                    }
                }
            }
            catch(Exception e)
            { Classes.TraceLog.Trace("getStatusOR: " + e.Message + "\n" + e.StackTrace); }
            return result;
        }
        /// <summary>
        /// Updates order id with the collector, user and status through RCB$UPDTOR. Status 3 also
        /// raises a notification through Statics.notify, but only after the update succeeded, since
        /// an exception skips it. All errors are swallowed.
        /// </summary>
        public static void setRcbOR(double id, int status, double usercol, string coletor)
        {
            try
            {
                string query = "EXECUTE PROCEDURE RCB$UPDTOR(" + id.ToString() + ", '" + (coletor ?? "").Replace("'", "''") + "', " + usercol.ToString() + ", " + status.ToString() + ")";
                Classes.Emodel.OnChanged("setRcbOR: " + query);
                Classes.Banco.ControladoraBancoFirebird.ExecuteNonQuery(query);
                if (status == 3)
                {
                    Statics.notify.OnNotifying("RECEBIMENTO PENDENTE", "HÁ UMA NOTA SENDO RECEBIDA COM DIFERENÇAS QUE PRECISAM DE UMA SOLUÇÃO", 20000);
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs RCB$CHECKRECEBIMENTO for order idor and user usercol with a fixed third argument of
        /// 1. Errors are ignored, so callers get no sign of failure.
        /// </summary>
        public static void CheckNfsOR(double idor, double usercol)
        {
            try
            {
                string query = "EXECUTE PROCEDURE  RCB$CHECKRECEBIMENTO(" + idor.ToString() + ", " + usercol.ToString() + ", 1)";
                Classes.Banco.ControladoraBancoFirebird.ExecuteNonQuery(query);
            }
            catch { }
        }
    }
}
