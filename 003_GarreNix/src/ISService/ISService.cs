/*
 * Implements IISService by forwarding each call to a static model class (ProdutoModel,
 * EtiquetaModel, NotaModel, InventarioModel) and returning its result. Test and UpStream also
 * report through Emodel.OnChanged. UpStream is the one operation with state: it collects base64
 * blocks per registro and file name in a static dictionary shared by all calls. Once the collected
 * text reaches tamanho, it decodes the whole text to a file and passes the file on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Model;
using Utils12;
using Utils12.Classes;
using Utils12.ServiceModel;

namespace ISService
{
    /// <summary>
    /// Serviço Wi-Fi aberto pelo MediatorServidor: cada operação repassa o pedido do coletor
    /// aos modelos de Utils12.ServiceModel, que gravam e leem o banco Firebird.
    /// </summary>
    public class ISService : IISService
    {
        /// <summary>
        /// Blocos base64 recebidos por UpStream, por coletor e arquivo, até completar o tamanho.
        /// </summary>
        private static Dictionary<string, StringBuilder> arquivosRecebidos = new Dictionary<string, StringBuilder>();

        /// <summary>
        /// Raises an event with the text "Test: 200" and returns the fixed text "200".
        /// </summary>
        public string Test()
        {
            Emodel.OnChanged("Test: 200");
            return "200";
        }

        public Produto GetProduto(string ean, long loja)
        {
            return ProdutoModel.Consulta(ean, loja);
        }

        public string Impressao(string ean, short qtde, long user, string coletor, long loja)
        {
            // Looks up the product first and passes the result to Imprime; Imprime takes the
            // arguments in a different order than this method's parameters.
            return EtiquetaModel.Imprime(ProdutoModel.Consulta(ean, loja), user, coletor, qtde, loja);
        }

        public Nota SetNota(string chave, string doc, string num, string serie, long loja, long usercol, string coletor)
        {
            return NotaModel.SetNota(chave, doc, num, serie, usercol, coletor);
        }

        public List<Nota> GetNotas(DateTime dia, long loja, long usercol, string coletor)
        {
            return NotaModel.GetNotas(dia, loja, usercol, coletor);
        }

        public double SetItem(long idprodcol, long idnota, string ean, decimal qtde, DateTime validade, short recebido, long usercol, string coletor, long idor)
        {
            return NotaModel.SetItem(idprodcol, idnota, ean, qtde, validade, recebido, usercol, coletor, idor);
        }

        public bool SugerePreco(string ean, decimal preco, long usercol, string coletor, DateTime datahora)
        {
            return ProdutoModel.SugerePreco(ean, preco, usercol, coletor, datahora);
        }

        public List<ListaInventario> GetAllInventarios(long loja)
        {
            return InventarioModel.GetAllInventarios(loja);
        }

        public List<Item> GetItensInventario(long id_invent)
        {
            return InventarioModel.GetItensInventario(id_invent);
        }

        public List<RcbOR> GetORs(string coletor)
        {
            // OR lists come from NotaModel.getNotasCegas, filtered by coletor.
            return NotaModel.getNotasCegas(coletor);
        }

        public List<Nota> GetNotasOR(double idor)
        {
            return NotaModel.GetNotasOR(idor);
        }

        public List<Item> getItensOR(double idor)
        {
            return NotaModel.getItensOR(idor);
        }

        public void SetStatusRcb(double id, int status, double usercol, string coletor)
        {
            NotaModel.setRcbOR(id, status, usercol, coletor);
        }

        public int getStatusOR(double id)
        {
            return NotaModel.getStatusOR(id);
        }

        /// <summary>
        /// Junta os blocos base64 de um arquivo (nome) enviado pelo coletor (registro). Quando o
        /// texto atinge o tamanho total, grava o arquivo em &lt;pasta do programa&gt;/registro/Notas/nome
        /// e o entrega a NotaModel.setNotaArq, cujo resultado é a resposta do último bloco.
        /// </summary>
        public bool UpStream(string bloco, string nome, string registro, string tamanho)
        {
            // The key joins collector and file name, for example "COL01|nota.xml", so the same
            // file name from two collectors builds separately.
            string chave = registro + "|" + nome;
            string completo = null;
            // The dictionary is static and shared by every call, so each lookup, append and
            // removal happens under this lock.
            lock (arquivosRecebidos)
            {
                StringBuilder recebido;
                if (!arquivosRecebidos.TryGetValue(chave, out recebido))
                {
                    recebido = new StringBuilder();
                    arquivosRecebidos.Add(chave, recebido);
                }
                // Blocks are appended in arrival order, so the client must send them in order.
                recebido.Append(bloco);
                Emodel.OnChanged("UpStream " + nome + " (" + registro + "): " + recebido.Length + "/" + tamanho);
                // int.Parse throws FormatException for non-numeric tamanho after the block is
                // already appended. With tamanho "1000" and 400-character blocks, the lengths are
                // 400, 800, then 1200 ≥ 1000, so the file completes; the extra text is kept and
                // decoded.
                if (recebido.Length >= int.Parse(tamanho))
                {
                    completo = recebido.ToString();
                    // Removing the entry lets a later upload with the same key start from an empty
                    // buffer.
                    arquivosRecebidos.Remove(chave);
                }
            }
            // Every partial block answers true.
            if (completo == null)
                return true;

            // Uses Statics.pastaDesktop when it is not empty, otherwise the program's base folder,
            // then adds registro and "Notas".
            string pasta = Path.Combine(Statics.pastaDesktop != "" ? Statics.pastaDesktop : AppDomain.CurrentDomain.BaseDirectory,
                Path.Combine(registro, "Notas"));
            Directory.CreateDirectory(pasta);
            // GetFileName drops any folder part of nome, so "a/b/nota.xml" is written as nota.xml
            // in this folder.
            string arquivo = Path.Combine(pasta, Path.GetFileName(nome));
            // Overwrites an existing file. Invalid base64 throws FormatException here, after the
            // buffer was already removed, so those blocks are lost.
            File.WriteAllBytes(arquivo, Convert.FromBase64String(completo));
            // The result of setNotaArq is the answer to the last block.
            return NotaModel.setNotaArq(arquivo);
        }
    }
}
