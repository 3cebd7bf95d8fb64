using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Channels;

using Model;

namespace Utils12.ISServClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "ISServClient.IISService")]
    public interface IISService
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/GetProduto", ReplyAction = "http://tempuri.org/IISService/GetProdutoResponse")]
        Model.Produto GetProduto(string ean, long loja);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/Impressao", ReplyAction = "http://tempuri.org/IISService/ImpressaoResponse")]
        string Impressao(string ean, short qtde, long user, string coletor, long loja);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/SetNota", ReplyAction = "http://tempuri.org/IISService/SetNotaResponse")]
        Model.Nota SetNota(string chave, string doc, string num, string serie, long loja,long usercol, string coletor);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/GetNotas", ReplyAction = "http://tempuri.org/IISService/GetNotasResponse")]
        System.Collections.Generic.List<Model.Nota> GetNotas(System.DateTime dia,long loja, long usercol, string coletor);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/SetItem", ReplyAction = "http://tempuri.org/IISService/SetItemResponse")]
        double SetItem(long idnota, string ean, decimal qtde, DateTime validade, short recebido, long usercol, string coletor);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/SugerePreco", ReplyAction = "http://tempuri.org/IISService/SugerePrecoResponse")]
        bool SugerePreco(string ean, decimal preco, long usercol, string coletor, DateTime datahora);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/GetAllInventarios", ReplyAction = "http://tempuri.org/IISService/GetAllInventariosResponse")]
        System.Collections.Generic.List<Model.ListaInventario> GetAllInventarios(long loja);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IISService/GetItensInventario", ReplyAction = "http://tempuri.org/IISService/GetItensInventarioResponse")]
        System.Collections.Generic.List<Model.Item> GetItensInventario(long id_invent);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ISServiceClient : System.ServiceModel.ClientBase<IISService>, IISService
    {
        public ISServiceClient()
        {
        }

        public ISServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public ISServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public ISServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public ISServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public Model.Produto GetProduto(string ean, long loja)
        {
            
            return base.Channel.GetProduto(ean, loja);
        }

        public string Impressao(string ean, short qtde, long user, string coletor, long loja)
        {
            return base.Channel.Impressao(ean, qtde, user,coletor, loja);
        }

        public Model.Nota SetNota(string chave, string doc, string num, string serie, long loja, long usercol, string coletor)
        {
            return base.Channel.SetNota(chave, doc, num, serie, loja,usercol,coletor);
        }

        public System.Collections.Generic.List<Model.Nota> GetNotas(System.DateTime dia,long loja, long usercol, string coletor)
        {
            return base.Channel.GetNotas(dia,loja,usercol,coletor);
        }

        public double SetItem(long idnota, string ean, decimal qtde, DateTime validade, short recebido, long usercol, string coletor)
        {
            return base.Channel.SetItem(idnota, ean, qtde, validade, recebido, usercol, coletor);
        }

        public bool SugerePreco(string ean,decimal preco, long usercol, string coletor, DateTime datahora)
        {
            return base.Channel.SugerePreco(ean,preco,usercol,coletor,datahora);
        }

        public List<ListaInventario> GetAllInventarios(long loja)
        {
            return base.Channel.GetAllInventarios(loja);
        } 

        public List<Item> GetItensInventario(long id_invent)
        {
            return base.Channel.GetItensInventario(id_invent);
        }
    }


}
