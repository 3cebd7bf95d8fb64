/*
 * Looks up products and storage addresses by EAN through Firebird procedures and records price
 * suggestions. Text values joined into SQL pass through Escape first. Consulta reports problems
 * inside the returned product's enderecos list. The address queries return whatever they collected
 * before an error. SugerePreco shows errors in a message box and returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using Model;
using System.Xml.Serialization;
using Utils12.Classes;
using Utils12.Classes.Banco;
using System.Net.NetworkInformation;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using Utils12.Classes.Coletor;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;

namespace Utils12.ServiceModel
{
    public static class ProdutoModel
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside one SQL string literal, e.g. D'AGUA
        /// becomes D''AGUA; null becomes an empty string.
        /// </summary>
        private static string Escape(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        public static Produto Consulta(string ean, long loja)
        {
            string cmd = "SELECT * FROM IS$GETPRODEAN('" + Escape(ean) + "'," + Utils12.Settings.Empresa + ")";
            Produto p = new Produto();
            Emodel.OnChanged("IS$GETPRODEAN: " + cmd);
            FbDataReader reader = null;
            try
            {
                reader = ControladoraBancoFirebird.ExecuteQuery(cmd, false);
                // With no reader, the message and the SQL text go into enderecos so the caller can
                // show them in place of addresses.
                if (reader == null)
                {
                    List<string> erros = new List<string>();
                    erros.Add("Falha ao realizar a consulta de coletores;");
                    erros.Add(cmd);
                    p.enderecos = erros;
                    Emodel.OnChanged("Falha ao realizar a consulta de coletores;");
                }
                else if (reader.HasRows)
                {

                    // Only the first row is used. Columns 0, 1, 2, 6 and 7 are read outside the
                    // inner try, so a bad value there reaches the outer empty catch and returns a
                    // partly filled product with no error text.
                    if (reader.Read())
                    {
                        p.ean = reader.GetString(0);
                        p.descricao = reader.GetString(1);
                        p.preco = reader.GetDecimal(2);
                        p.decimais = reader.GetInt16(6);
                        p.idprod = reader.GetDouble(7);
                        // Expiry, quantity and lot flag are read in their own try, so a failure
                        // here is logged and the fields already set are kept.
                        try
                        {
                            if (!reader.IsDBNull(3))
                                p.vencimento = reader.GetDateTime(3);
                            else
                                p.vencimento = DateTime.MinValue;
                            p.qtde = reader.GetInt16(4);
                            // The lot flag is read only when the procedure returns nine columns
                            // and the ninth is not empty text; otherwise isLote keeps its default.
                            if (reader.VisibleFieldCount == 9 && reader.GetString(8) != "")
                                p.isLote = reader.GetInt16(8);
                        }
                        catch (Exception err)
                        {
                            TraceLog.Trace(err.Message);
                        }
                    }
                    else
                    {
                        List<string> erros = new List<string>();
                        erros.Add("NÃO ENCONTRADO");
                        p.enderecos = erros;
                        Emodel.OnChanged("NÃO ENCONTRADO");
                    }
                }
                else
                {
                    List<string> erros = new List<string>();
                    erros.Add("NÃO ENCONTRADO");
                    p.enderecos = erros;
                }
            }
            catch
            {
            }
            finally
            {
                // The reader is not in a using block, so it is disposed here on every exit from
                // the try.
                if (reader != null)
                    reader.Dispose();
            }
            return p;
        }

        /// <summary>
        /// Any error returns the addresses read so far, possibly none, rather than throwing.
        /// </summary>
        public static List<string> GetEnderecos(string ean)
        {
            List<string> e = new List<string>();

            try
            {
                Emodel.OnChanged("GetEnderecos: SELECT ENDERECO FROM IS$GETENDERECOSEAN('" + Escape(ean) + "')");
                using (FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT ENDERECO FROM IS$GETENDERECOSEAN('" + Escape(ean) + "')", false))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            e.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch
            {
            }
            return e;
        }

        public static List<string> GetEnderecos()
        {
            List<string> e = new List<string>();

            try
            {
                Emodel.OnChanged("GetEnderecos: SELECT ENDERECO FROM IS$GETENDERECOS");
                using (FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT ENDERECO FROM IS$GETENDERECOS", false))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            e.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch
            {
            }
            return e;
        }

        public static bool SugerePreco(string ean, decimal preco, long usercol, string coletor, DateTime datahora)
        {
            // Any decimal comma in the price becomes a point, e.g. 12,50 becomes 12.50. The date
            // keeps only the day part as dd.MM.yyyy, so the time in datahora is dropped.
            string cmd = "EXECUTE PROCEDURE IS$ADDUPDTSUGPRECO("
                + "0" + ", '" + Escape(ean) + "', " + preco.ToString().Replace(',', '.') + ", '" + datahora.ToString("d", new CultureInfo("pt-BR")).Replace("/", ".") + "', '" + Escape(coletor) + "', " + usercol + ", " + 1 + ",'WIFI', " + usercol + ")";

            Emodel.OnChanged("SugerePreco: " + cmd);

            try
            {

                ControladoraBancoFirebird.ExecuteNonQuery(cmd);

                return true;
            }
            catch (Exception ex)
            {
                // The error is only shown in a message box and reported as false; it is not
                // written to the trace log.
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }
}
