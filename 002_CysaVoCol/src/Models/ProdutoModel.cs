/*
 * Looks up products in the local produtos table by EAN code and inserts or updates them, sending
 * raw SQL strings through the static ControladoraBanco. BuscaDescricaoProd fills a SvcIs.Produto
 * from the first query that ControladoraBanco.ExecuteQuery reports as successful. When that call
 * reports false, it left-pads the code with zeros to Configs.cfgean characters and searches once
 * more. AddUpdtProduto runs that same lookup and takes a null description as "not stored", which
 * leads to an INSERT; otherwise it runs an UPDATE. Exceptions are logged and shown in a message
 * box, and the product is returned with whatever fields were already set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using static UtilsBaseCF12.Statics;

namespace CysaVoCol.Models
{
    class ProdutoModel
    {

        public static SvcIs.Produto BuscaDescricaoProd(string codigo)
        {
            SvcIs.Produto p = new SvcIs.Produto();
            try
            {
                // Single quotes are doubled so the code stays inside the SQL literal. A null code
                // concatenates as an empty literal, giving WHERE EAN = ''.
                string sel = "SELECT DESCR, DECIMAIS, PRECO, LOTE, IDPROD from produtos WHERE EAN = '" + (codigo == null ? null : codigo.Replace("'", "''")) + "'";
                // ExecuteQuery fills this table with one List<Object> per row under integer keys
                // 0..Count-1. Each list's positions follow the SELECT column order: 0 DESCR, 1
                // DECIMAIS, 2 PRECO, 3 LOTE, 4 IDPROD.
                Hashtable lin = new Hashtable();
                if (ControladoraBanco.ExecuteQuery(sel, lin))
                {
                    // Each row overwrites the same fields, so when several rows share the EAN the
                    // last row read is the one returned.
                    for (int i = 0; i < lin.Count; i++)
                    {
                        p.descricao = ((List<Object>)lin[i])[0].ToString();
                        p.ean = codigo;
                        string decimais = "";
                        // A failing read, such as ToString on a null column, is only logged.
                        // decimais then stays empty and p.decimais keeps its default.
                        try
                        {
                          decimais  = ((List<Object>)lin[i])[1].ToString();
                        }
                        catch (Exception ex)
                        {
                            Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                        // Non-numeric text is not caught here; Int32.Parse throws, and the outer
                        // catch logs it and shows the error.
                        if (decimais != "")
                            p.decimais = Int32.Parse(decimais);
                        string preco = "";
                        try
                        {
                            preco = ((List<Object>)lin[i])[2].ToString();
                        }
                        catch (Exception ex)
                        {
                            Log.EscreveLog(ex.Message +"\n"+ex.StackTrace);
                        }
                        // Decimal.Parse uses the current culture, so the stored text must use that
                        // culture's decimal separator.
                        if (preco != "")
                            p.preco = Decimal.Parse(preco);
                        string lote = "";
                        try
                        {
                            lote = ((List<Object>)lin[i])[3].ToString();
                        }
                        catch(Exception ex)
                    {
                        Log.EscreveLog(ex.Message +"\n"+ ex.StackTrace);
                    }
                    if (lote != "")
                            p.isLote = Int32.Parse(lote);
                        Double preco_ = 0;
                        try
                        {
                            preco_ = Double.Parse(((List<Object>)lin[i])[4].ToString());
                        }
                        catch (Exception ex)
                        {
                            Log.EscreveLog(ex.Message +"\n"+ ex.StackTrace);
                        }
                    }
                }
                else
                {
                    // Example: with cfgean 13, the code "789123" becomes "0000000789123" and is
                    // searched again. The padded code already has the full length, so this branch
                    // cannot recurse a second time.
                    if (codigo.Length < Configs.cfgean)
                    {
                        while (codigo.Length < Configs.cfgean)
                        {
                            codigo = "0" + codigo;
                        }
                        return BuscaDescricaoProd(codigo);
                    }
                }
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                // After the message box the method still returns p, partly filled or empty, so
                // callers cannot tell an error from a missing product.
                System.Windows.Forms.MessageBox.Show("Erro ao realizar a busca em (ProdutoModel.BuscaDescricaoProd): " + e.Message, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            return p;
        }

        public static void AddUpdtProduto(SvcIs.Produto p)
        {
            // With no EAN, a non-empty first entry in enderecos is shown as a warning and nothing
            // is written. An empty entry lets the method continue with a null EAN.
            if (p.ean == null)
            {
                if("" != p.enderecos[0].ToString())
                {
                    System.Windows.Forms.MessageBox.Show(p.enderecos[0].ToString(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            
            // The lookup may pad the code with zeros when searching, but the INSERT and UPDATE
            // below still use the unpadded p.ean.
            SvcIs.Produto pBanco = BuscaDescricaoProd(p.ean);
            decimal preco_ = pBanco.preco;
            string ean = p.ean == null ? null : p.ean.Replace("'", "''");
            string strUpdate = null;
            // The description stays null only when no row was read, or when the lookup threw
            // before filling it.
            if (pBanco.descricao == null)
            {
                //insere o produto!
                strUpdate = "insert into produtos(EAN, DESCR, PRECO, ATUALIZADO, VALIDADE, QTDE, DECIMAIS) " +
                    "values('" + ean + "','" +
                    p.descricao.Replace('\'', '`') + "','" +
                    p.preco.ToString("0.00").Replace(',', '.') + "','" +
                    DateTime.Now.ToOADate() + "', '" +
                    p.vencimento.ToOADate() + "','" +
                    p.qtde.ToString(CultureInfo.InvariantCulture) + "', '" +
                    p.decimais + "' )";
                    // In the INSERT, the price is written as "0.00" with any comma turned into a
                    // dot (12.5 becomes "12.50"). Both dates are OLE Automation numbers, and
                    // apostrophes in the description become backticks.
                    ControladoraBanco.ExecuteNonQuery(strUpdate);
             }
            else // atualiza os valores do produto
            {
                // Only the price and update date are changed. Here ATUALIZADO is written as
                // yyyyMMdd text, while the INSERT writes an OLE Automation number.
                strUpdate = "UPDATE PRODUTOS SET " +
                              "PRECO = '" + p.preco.ToString(CultureInfo.InvariantCulture) +
                              "', ATUALIZADO = '" + DateTime.Now.ToString("yyyyMMdd") +
                              "' WHERE EAN = '" + ean + "'";
                ControladoraBanco.ExecuteNonQuery(strUpdate);
            }
        }

    }
}
