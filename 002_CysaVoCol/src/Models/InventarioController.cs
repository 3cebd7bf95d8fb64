using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using CysaVoCol.Classes;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.Arquivo;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Models
{
    /// <summary>
    /// The collector's inventory lists (LISTAINVENTARIO: STATUS 0 open, 1 closed; DOCTROCA filled
    /// only for an exchange), their counted items (inventario, one row per EAN and list) and the
    /// batch data of batch products (LOTES.ID_ITEM_INV). Closing a list writes the text file the
    /// desktop program imports: one line per counted item,
    /// EAN;QTD;dd/MM/yyyy;USUARIO;COLETOR;HH.mm and, for batch items, ;LOTE;VALIDADE;FABRICACAO; (no address).
    /// </summary>
    public static class InventarioController
    {
        private const string SEL_ITENS = "SELECT I.ID, I.EAN, I.QTD, P.DESCR, P.DECIMAIS, L.LOTE, L.VALIDADE, L.FABRICACAO, I.DIA, I.HORA, I.USUARIO, I.COLETOR, I.IDLISTA " +
            "FROM INVENTARIO I LEFT JOIN PRODUTOS P ON P.EAN = I.EAN LEFT JOIN LOTES L ON L.ID_ITEM_INV = I.ID WHERE I.IDLISTA = @lista";

        private static SQLiteParameter Par(string nome, object valor)
        {
            return new SQLiteParameter(nome, valor);
        }

        /// <summary>
        /// Opens the open inventory of that name, or creates it. Returns its id, 0 on failure.
        /// </summary>
        public static long CriarAbrirInventario(string nome)
        {
            return CriarAbrir(nome, "");
        }

        /// <summary>
        /// As CriarAbrirInventario for an exchange; a new exchange gets DocTroca yyyyMMdd.HHmmss,
        /// the 15 characters the desktop reads after "#TR" in the file name.
        /// </summary>
        public static long CriarAbrirTroca(string nome)
        {
            return CriarAbrir(nome, DateTime.Now.ToString("yyyyMMdd.HHmmss", CultureInfo.InvariantCulture));
        }

        private static long CriarAbrir(string nome, string docTroca)
        {
            Hashtable lin = new Hashtable();
            if (ControladoraBanco.ExecuteQuery("SELECT ID FROM LISTAINVENTARIO WHERE NOME = @nome AND STATUS = 0 AND ISCUSTOM = 0 AND (COALESCE(DOCTROCA, '') = '') = @inventario", lin,
                Par("@nome", nome), Par("@inventario", docTroca == "")))
                return Convert.ToInt64(((List<object>)lin[0])[0]);

            if (!ControladoraBanco.ExecuteNonQuery("INSERT INTO LISTAINVENTARIO(NOME, EMPRESA, ISCUSTOM, STATUS, DOCTROCA) VALUES(@nome, @empresa, 0, 0, @doc)",
                new object[] { Par("@nome", nome), Par("@empresa", Configs.empresa), Par("@doc", docTroca) }))
                return 0;
            return ControladoraBanco.lastrowid;
        }

        public static ListaInventario GetLista(long id)
        {
            Hashtable lin = new Hashtable();
            if (!ControladoraBanco.ExecuteQuery("SELECT ID, NOME, ISCUSTOM, STATUS, DOCTROCA FROM LISTAINVENTARIO WHERE ID = @id", lin, Par("@id", id)))
                return null;
            return ToLista((List<object>)lin[0]);
        }

        /// <summary>
        /// The open lists (every list with todas), each with all its items, zeros included.
        /// </summary>
        public static List<ListaInventario> GetAllList(bool todas)
        {
            List<ListaInventario> listas = new List<ListaInventario>();
            Hashtable lin = new Hashtable();
            if (ControladoraBanco.ExecuteQuery("SELECT ID, NOME, ISCUSTOM, STATUS, DOCTROCA FROM LISTAINVENTARIO" + (todas ? "" : " WHERE STATUS = 0") + " ORDER BY ID", lin))
            {
                for (int i = 0; i < lin.Count; i++)
                {
                    ListaInventario li = ToLista((List<object>)lin[i]);
                    li.itens = GetItensLista(li.id, true).ToArray();
                    listas.Add(li);
                }
            }
            return listas;
        }

        private static ListaInventario ToLista(List<object> row)
        {
            ListaInventario li = new ListaInventario();
            li.id = Convert.ToInt64(row[0]);
            li.nome = row[1].ToString();
            li.isCustom = row[2].ToString() == "1";
            li.status = row[3].ToString() != "1";
            li.DocTroca = row[4].ToString();
            return li;
        }

        /// <summary>
        /// The list's items in the order they were counted; items still at zero (those of a list
        /// sent by the desktop and not yet counted) only with zerados.
        /// </summary>
        public static List<Item> GetItensLista(long idLista, bool zerados)
        {
            return BuscaItens(SEL_ITENS + (zerados ? "" : " AND I.QTD <> 0") + " ORDER BY I.ID", Par("@lista", idLista));
        }

        private static List<Item> BuscaItens(string sql, params object[] pars)
        {
            List<Item> itens = new List<Item>();
            Hashtable lin = new Hashtable();
            if (ControladoraBanco.ExecuteQuery(sql, lin, pars))
            {
                for (int i = 0; i < lin.Count; i++)
                {
                    List<object> row = (List<object>)lin[i];
                    Item it = new Item();
                    it.id = Convert.ToDouble(row[0]);
                    it.ean = row[1].ToString();
                    it.qtde = Convert.ToDecimal(row[2]);
                    it.descricao = row[3].ToString();
                    it.decimais = row[4] is DBNull ? 0 : Convert.ToInt32(row[4]);
                    it.lote = row[5].ToString();
                    it.validade = OADate(row[6]);
                    it.fabricacao = OADate(row[7]);
                    it.data = DataHora(row[8], row[9].ToString());
                    it.usercol = row[10].ToString();
                    it.idnota = Convert.ToDouble(row[12]);
                    itens.Add(it);
                }
            }
            return itens;
        }

        private static DateTime OADate(object valor)
        {
            double d;
            if (valor is DBNull || !double.TryParse(valor.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) || d == 0)
                return DateTime.MinValue;
            return DateTime.FromOADate(d);
        }

        // DIA comes back as a date when this program wrote it; the desktop writes yyyyMMdd.
        private static DateTime DataHora(object dia, string hora)
        {
            DateTime d;
            if (dia is DateTime) d = (DateTime)dia;
            else if (!DateTime.TryParseExact(dia.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) d = DateTime.Now;
            TimeSpan h;
            if (TimeSpan.TryParse(hora, CultureInfo.InvariantCulture, out h)) d = d.Date + h;
            return d;
        }

        /// <summary>
        /// The item of EAN ean in list idLista (with that batch validity, when one is given), or null.
        /// </summary>
        public static Item GetItemInvent(string idLista, bool zerados, string ean, DateTime validade)
        {
            string sql = SEL_ITENS + " AND I.EAN = @ean" + (zerados ? "" : " AND I.QTD <> 0");
            List<Item> itens = validade > DateTime.MinValue
                ? BuscaItens(sql + " AND L.VALIDADE = @validade", Par("@lista", long.Parse(idLista)), Par("@ean", ean), Par("@validade", validade.ToOADate()))
                : BuscaItens(sql, Par("@lista", long.Parse(idLista)), Par("@ean", ean));
            return itens.Count > 0 ? itens[0] : null;
        }

        /// <summary>
        /// Stores the product's quantity as a new item of the open list (Constantes.idLista), with
        /// its batch data when FormLote gave a validity.
        /// </summary>
        public static bool InsereProduto(Produto p)
        {
            DateTime agora = DateTime.Now;
            if (!ControladoraBanco.ExecuteNonQuery("INSERT INTO INVENTARIO(DIA, EAN, QTD, USUARIO, COLETOR, HORA, IDLISTA) VALUES(@dia, @ean, @qtd, @usuario, @coletor, @hora, @lista)",
                new object[] { Par("@dia", agora.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)), Par("@ean", p.ean), Par("@qtd", p.qtde),
                    Par("@usuario", Statics.userid), Par("@coletor", RegGuid.MachineKey()), Par("@hora", agora.ToString("HH:mm:ss", CultureInfo.InvariantCulture)), Par("@lista", Constantes.idLista) }))
                return false;
            return GravaLote(ControladoraBanco.lastrowid, p, p.qtde);
        }

        /// <summary>
        /// Adds the product's quantity to the item, or replaces it, as Configs.somasubstituiInventario
        /// says (a unit count always adds); the item's qtde follows.
        /// </summary>
        public static bool UpdateProdutoInventario(Item item, Produto p)
        {
            bool soma = Configs.somasubstituiInventario == Statics.SOMA || (Constantes.PanelLeitura != null && Constantes.PanelLeitura.unitario);
            decimal qtde = soma ? item.qtde + p.qtde : p.qtde;
            DateTime agora = DateTime.Now;
            if (!ControladoraBanco.ExecuteNonQuery("UPDATE INVENTARIO SET QTD = @qtd, DIA = @dia, HORA = @hora, USUARIO = @usuario, COLETOR = @coletor WHERE ID = @id",
                new object[] { Par("@qtd", qtde), Par("@dia", agora.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)), Par("@hora", agora.ToString("HH:mm:ss", CultureInfo.InvariantCulture)),
                    Par("@usuario", Statics.userid), Par("@coletor", RegGuid.MachineKey()), Par("@id", (long)item.id) }))
                return false;
            item.qtde = qtde;
            return GravaLote((long)item.id, p, qtde);
        }

        private static bool GravaLote(long idItem, Produto p, decimal qtde)
        {
            if (p.vencimento <= DateTime.MinValue) return true;
            object[] pars = { Par("@qtde", qtde), Par("@lote", p.lote ?? ""), Par("@fab", p.fabricacao > DateTime.MinValue ? p.fabricacao.ToOADate() : 0),
                Par("@val", p.vencimento.ToOADate()), Par("@item", idItem) };
            Hashtable lin = new Hashtable();
            if (ControladoraBanco.ExecuteQuery("SELECT ID FROM LOTES WHERE ID_ITEM_INV = @item", lin, Par("@item", idItem)))
                return ControladoraBanco.ExecuteNonQuery("UPDATE LOTES SET QTDE = @qtde, LOTE = @lote, FABRICACAO = @fab, VALIDADE = @val WHERE ID_ITEM_INV = @item", pars);
            return ControladoraBanco.ExecuteNonQuery("INSERT INTO LOTES(QTDE, LOTE, FABRICACAO, VALIDADE, ID_PROD_NF, ID_ITEM_INV) VALUES(@qtde, @lote, @fab, @val, 0, @item)", pars);
        }

        public static bool DeleteProduto(double id)
        {
            return ControladoraBanco.ExecuteNonQuery("DELETE FROM LOTES WHERE ID_ITEM_INV = @id", new object[] { Par("@id", (long)id) })
                && ControladoraBanco.ExecuteNonQuery("DELETE FROM INVENTARIO WHERE ID = @id", new object[] { Par("@id", (long)id) });
        }

        /// <summary>
        /// The name of the list's file: "#TR" + DocTroca for an exchange, "abs(id)_id_" before it for
        /// a list sent by the desktop, ".txt" at the end.
        /// </summary>
        private static string NomeArquivo(ListaInventario li)
        {
            string nome = (li.DocTroca != "" ? "#TR" + li.DocTroca : "") + li.nome;
            if (li.isCustom) nome = Math.Abs(li.id) + "_id_" + nome;
            if (!nome.EndsWith(".txt")) nome = nome + ".txt";
            return nome;
        }

        /// <summary>
        /// Writes the list's counted items (li.itens) to its file in the program folder and marks the
        /// list closed. A list with nothing counted gives no file and stays open.
        /// </summary>
        public static bool EncerrarInventario(ListaInventario li)
        {
            try
            {
                List<string> linhas = new List<string>();
                foreach (Item it in li.itens ?? GetItensLista(li.id, false).ToArray())
                {
                    if (it.qtde == 0) continue;
                    string linha = it.ean + ";" + it.qtde.ToString(CultureInfo.InvariantCulture) + ";" +
                        it.data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + ";" +
                        (it.usercol != "" ? it.usercol : Statics.userid) + ";" + RegGuid.MachineKey() + ";" +
                        it.data.ToString("HH.mm", CultureInfo.InvariantCulture);
                    if (it.validade > DateTime.MinValue)
                        linha += ";" + it.lote + ";" + Statics.GetDataStr(it.validade) + ";" + Statics.GetDataStr(it.fabricacao) + ";";
                    linhas.Add(linha);
                }
                if (linhas.Count == 0) return false;

                Constantes.NomeArquivo = Constantes.EnderecoPrograma + NomeArquivo(li);
                Constantes.ArquivoInsercao = new Arquivo(Constantes.NomeArquivo, 0);
                Constantes.ArquivoInsercao.EscreveLoteEmArquivo(linhas);

                return ControladoraBanco.ExecuteNonQuery("UPDATE LISTAINVENTARIO SET STATUS = 1 WHERE ID = @id", new object[] { Par("@id", li.id) });
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }
    }
}
