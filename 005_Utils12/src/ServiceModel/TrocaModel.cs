/*
 * Imports a troca collection file into Firebird. The first line supplies the collector and user
 * for a header row inserted by IS$COLETATROCA_INS, and the id it returns links every item row. The
 * file is then read again from the start, and each line, the first included, goes to
 * IS$COLETATROCA_ITENS_INS. Fields are split on ';', or on '|' when a line holds no ';'.
 */
using System;
using Utils12.Classes.Banco;
using Model;
using Utils12.Classes;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Forms;
using Utils12;

namespace Utils12.ServiceModel
{
    class TrocaModel
    {
        //Devolve o ID da coleta (DCOLETA)
        public static string AddUpdtColetaTrocaFB(string nomearquivo, string coletor, string usercol, string numcoleta)
        {
            FbParameter id = new FbParameter("@ID", FbDbType.Array);
            FbParameter p_nomearquivo = new FbParameter("@NOMEARQUIVO", nomearquivo);
            // DATAHORA is today's date from getData(false) with slashes turned into dots, giving
            // dd.MM.yyyy with no time.
            FbParameter p_hora = new FbParameter("@DATAHORA", Statics.getData(false).Replace('/','.'));
            FbParameter p_importado = new FbParameter("@IMPORTADO", FbDbType.Array);
            FbParameter p_coletor = new FbParameter("@COLETOR", coletor);
            FbParameter p_numcoleta = new FbParameter("@NUMCOLETA", numcoleta);
            FbParameter p_empresa = new FbParameter("@EMPRESA", Settings.Empresa);

            FbParameter[] param = new FbParameter[7] { id, p_nomearquivo, p_hora, p_importado, p_coletor, p_numcoleta, p_empresa };

            object result = null;

            try
            {
                result = ControladoraBancoFirebird.ExecuteProcedure("IS$COLETATROCA_INS", param);
                
            }
            catch { }
            // A failure or a null result becomes an empty string, which AddUpdtTrocasFb treats as
            // a failed header and stops before importing any items.
            if (result != null)
                return result.ToString();
            else
                return "";
        }

        public static bool AddUpdtTrocasFb(string p)
        {
            if (!File.Exists(p))
            {
                Classes.TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird! - Em ControladoraRapi.AddupdtInventarioFB(" + p + ");");
                return false;
            }
            string nomearquivo = Path.GetFileName(p);

            // The name without '#TR' must begin with a 15-character stamp, or Substring throws out
            // of this method; e.g. #TRABCDEFGHIJKLMNO_X.txt gives the stamp ABCDEFGHIJKLMNO and
            // passes _X.txt as the file name.
            string dataimportacao = nomearquivo.Replace("#TR", "").Substring(0, 15);
            string des;
            String textoInventario = "";
            string s;
            using (StreamReader f = new StreamReader(p))
            {
                // Field 4 of the first line is the collector and field 3 the user; a line with
                // fewer than five fields, or an empty file, throws out of the method.
                des = f.ReadLine();
                string[] divisao = des.Split(new char[] { ';' });
                if (divisao.Length == 1)
                    divisao = des.Split(new char[] { '|' });
                textoInventario = AddUpdtColetaTrocaFB(nomearquivo.Replace("#TR", "").Replace(dataimportacao, ""), divisao[4], divisao[3], dataimportacao);
                if (textoInventario == "")
                {
                    return false;
                }

            }
            bool todosImportados = true;
            // The file is reopened from the start, so the line already used for the header is also
            // imported as an item.
            using (StreamReader f = new StreamReader(p))
            {
                while ((s = f.ReadLine()) != null)
                {
                    string[] divisao = s.Split(new char[] { ';' });


                    if (divisao.Length == 1)
                        divisao = s.Split(new char[] { '|' });

                    string dtinv = "";
                    // The date in field 2 and the time in field 5 are merged into one text, e.g.
                    // a/b/c with x.y becomes a.b.c x:y.
                    dtinv = divisao[2].Replace("/", ".") + " " + divisao[5].Replace(".", ":");

                    FbParameter id = new FbParameter("@ID", FbDbType.Array);
                    FbParameter p_ean = new FbParameter("@EAN", divisao[0]);
                    // Quantity is passed as text with a decimal comma turned into a point, e.g.
                    // 2,5 becomes 2.5.
                    FbParameter p_qtd = new FbParameter("@QTDE", divisao[1].Replace(",", "."));
                    FbParameter p_idinv = new FbParameter("@IDCOLETA", textoInventario);
                    FbParameter p_dtinv = new FbParameter("@DATAHORA", dtinv);
                    FbParameter p_userc = new FbParameter("@USERCOLETOR", divisao[3]);
                    FbParameter p_aplica = new FbParameter("@APLICADO", FbDbType.Array);
                    FbParameter p_end = new FbParameter("@ENDERECO", "");

                    FbParameter[] param = new FbParameter[8] { id, p_ean, p_qtd, p_idinv, p_dtinv, p_userc, p_aplica, p_end };

                    object result = null;

                    try
                    {
                        // Failures on individual lines are logged, the remaining lines are still
                        // imported, and the method then returns false.
                        result = ControladoraBancoFirebird.ExecuteProcedure("IS$COLETATROCA_ITENS_INS", param);
                    }
                    catch { }
                    // ExecuteProcedure swallows the error and gives null for a rejected line.
                    if (result == null)
                    {
                        TraceLog.Trace("Erro ao inserir item da troca no banco Firebird! - " + s);
                        todosImportados = false;
                    }

                    

                }
                TraceLog.Trace("Inventario inserido no banco!");
                
            }
            return todosImportados;
        }

    }
}
