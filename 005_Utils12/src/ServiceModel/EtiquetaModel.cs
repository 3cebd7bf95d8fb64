/*
 * Prints a product label and records each print attempt in Firebird, reporting progress to
 * subscribers of the static Changed event. Imprime checks the Settings.Imprime flag and sends the
 * product's EAN, description and price to Statics.PrintLabel. It then calls SalvaEtiqueta with
 * status 1 on success, or with status 0 on any failure or when printing is turned off.
 * SalvaEtiqueta first gets a header id for the collector from IS$ADDUPDTCOLETAETIQUETAS and then
 * adds the item row under that id. OnChanged wraps each message in a WcfServiceEvent, so listeners
 * read the text from its Info property.
 */
using System;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Utils12.Classes;
using Model;

namespace Utils12.ServiceModel
{
    public static class EtiquetaModel
    {
        public delegate void Eventhandler(object sender, EventArgs args);
        public static event EventHandler Changed;

        /// <summary>
        /// The null check skips raising the event when no handler is attached. The sender is a
        /// fresh object, so handlers cannot identify the caller through it.
        /// </summary>
        public static void OnChanged(string str)
        {
            if (Changed != null)
            {
                WcfServiceEvent e = new WcfServiceEvent();
                e.Info = str;
                Changed(new object(), e);
            }
        }

        /// <summary>
        /// Returns "IMPRESSO!" on success and an error text otherwise. bool.Parse sits outside the
        /// try, so a Settings.Imprime value other than true or false throws to the caller.
        /// </summary>
        public static string Imprime(Produto produto, long usercol, string coletor, short qtde, long loja)
        {
            string result = "ERRO IMPRESSÃO: ";
            if (bool.Parse(Settings.Imprime))
            {
                StringBuilder ean = new StringBuilder(produto.ean);
                StringBuilder titulo = new StringBuilder(produto.descricao);
                decimal valorDecimal = produto.preco;
                StringBuilder label = new StringBuilder("Printer");
                StringBuilder printer = new StringBuilder(Settings.Impressora);
                try
                {
                    try
                    {
                        Statics.PrintLabel(ean, titulo, label, printer, valorDecimal, false, qtde);
                        result = "IMPRESSO!";
                        SalvaEtiqueta(produto, usercol, coletor, qtde,1,long.Parse(Settings.Empresa.ToString()));
                        OnChanged("IMPRESSO! " + ean + " " + qtde);
                    }
                    catch (System.FieldAccessException faExc)
                    {
                        throw new Exception(faExc.ToString());
                    }
                    catch (System.ArgumentNullException argExc)
                    {
                        throw new Exception(argExc.ToString());
                    }
                    catch (System.Runtime.InteropServices.SEHException sehExc)
                    {
                        throw new Exception(sehExc.ToString());
                    }
                    catch (System.Exception inExc)
                    {
                        // Every inner catch rewraps the exception with its full ToString text as
                        // the new message, so the outer catch appends the type, message and stack
                        // trace to the result.
                        throw new Exception(inExc.ToString());
                    }
                }
                catch (System.Exception printExc)
                {
                    result += printExc.Message;
                }
            }
            else
            {
                result = "IMPRESSAO NÃO CONFIGURADA";
            }
            // Any result other than the exact success text stores the attempt with status 0, and
            // this includes the case where printing is turned off.
            if (result != "IMPRESSO!")
                SalvaEtiqueta(produto, usercol, coletor, qtde,0,long.Parse(Settings.Empresa.ToString()));
            // On success Changed fires twice: once above with the EAN and quantity, and again here
            // with the bare result.
            OnChanged(result);
            return result;
        }
        /// <summary>
        /// Returns true only when the item procedure returns rows. Any exception, or a header query
        /// without rows, gives false.
        /// </summary>
        private static bool SalvaEtiqueta(Produto product, long usercol, string coletor, short qtde, short status,long loja)
        {
            try
            {
                // Quotes in the collector name are doubled so that it can sit inside the SQL
                // string literals of both queries below.
                string safeColetor = (coletor ?? "").Replace("'", "''");
                using (FbDataReader tbl = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery("SELECT RID FROM IS$ADDUPDTCOLETAETIQUETAS(NULL, (SELECT ID FROM IS$GETCOLETORES('" + safeColetor + "')), '', CURRENT_DATE, '" + safeColetor + "')"))
                if (tbl.HasRows)
                {
                    long id = 0;
                    if (tbl.Read())
                    {
                        id = tbl.GetInt64(0);
                        string query = "SELECT * FROM IS$ADDUPDTCOLETAETIQUETAS_ITENS( null ,"
                            + id + ",'" + (product.ean ?? "").Replace("'", "''") + "'," + qtde + ",'" + System.DateTime.Now.ToString("dd.MM.yyyy")
                            + "'," + usercol + ",'" + safeColetor + "'," + status + "," + Settings.Empresa + ")";
                        bool ret = false;
                        try
                        {
                            using (FbDataReader rd = Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false))
                            ret = rd != null && rd.HasRows;
                        }
                        catch
                        {
                            return false;
                        }
                        return ret;
                    }
                }
            }
            catch { }

            return false;
        }
    }
}
