/*
 * WCF contract for the operations a client can call: product lookup, label printing, notes and
 * their items, price suggestion, inventory lists, and OR lists, items and status. It also includes
 * a chunked file upload. Every parameter and return type must stay serializable, because WCF sends
 * them in messages. Renaming an operation or parameter changes the messages existing clients send,
 * so changes here must be matched on the calling side.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Model;

namespace ISService
{
    /// <summary>
    /// Contrato do serviço Wi-Fi que o coletor (CysaVoCol.SvcIs.ISService) chama por SOAP
    /// (basicHttpBinding, namespace http://tempuri.org/, ações http://tempuri.org/IISService/&lt;operação&gt;).
    /// Os tipos de Model vão no namespace http://schemas.datacontract.org/2004/07/Model.
    /// </summary>
    [ServiceContract]
    public interface IISService
    {
        [OperationContract]
        string Test();

        [OperationContract]
        Produto GetProduto(string ean, long loja);

        /// <summary>
        /// Returns the printing result as text.
        /// </summary>
        [OperationContract]
        string Impressao(string ean, short qtde, long user, string coletor, long loja);

        [OperationContract]
        Nota SetNota(string chave, string doc, string num, string serie, long loja, long usercol, string coletor);

        [OperationContract]
        List<Nota> GetNotas(DateTime dia, long loja, long usercol, string coletor);

        /// <summary>
        /// Returns a double produced by the implementation; idor is a long here.
        /// </summary>
        [OperationContract]
        double SetItem(long idprodcol, long idnota, string ean, decimal qtde, DateTime validade, short recebido, long usercol, string coletor, long idor);

        [OperationContract]
        bool SugerePreco(string ean, decimal preco, long usercol, string coletor, DateTime datahora);

        [OperationContract]
        List<ListaInventario> GetAllInventarios(long loja);

        [OperationContract]
        List<Item> GetItensInventario(long id_invent);

        [OperationContract]
        List<RcbOR> GetORs(string coletor);

        /// <summary>
        /// Takes the OR id as a double, the same type as getItensOR, SetStatusRcb and getStatusOR.
        /// </summary>
        [OperationContract]
        List<Nota> GetNotasOR(double idor);

        [OperationContract]
        List<Item> getItensOR(double idor);

        /// <summary>
        /// One-way in effect: returns nothing, so the caller gets no status result.
        /// </summary>
        [OperationContract]
        void SetStatusRcb(double id, int status, double usercol, string coletor);

        [OperationContract]
        int getStatusOR(double id);

        /// <summary>
        /// tamanho is text; ISService parses it as an int and compares it with the length of the
        /// accumulated base64 text, not with the byte count of the file.
        /// </summary>
        [OperationContract]
        bool UpStream(string bloco, string nome, string registro, string tamanho);
    }
}
