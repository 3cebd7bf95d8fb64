/*
 * Sends each call to the service as a synchronous SOAP request through Invoke and casts the
 * returned object array back to the method's types. Every method follows the same path. Its
 * in-parameters, Specified flags included, go into an object array in declaration order, and
 * Invoke serializes them and blocks until the reply or a fault. In the reply array, results[0]
 * holds the return value or first out parameter and results[1] the second. Nothing is kept between
 * calls apart from inherited settings such as Url, so the calls may be made in any order.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP client of the desktop's CysaVo service (document/literal, wrapped, SOAP 1.1). Each value
    /// parameter is followed by its "specified" flag and each value result comes back as a pair of
    /// out parameters, the result and its flag. The default Url names "localhost"; the program
    /// replaces that text with the server address from its settings.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IISService", Namespace="http://tempuri.org/")]
    public partial class ISService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ISService() {
            // Every call posts to the Url current at call time, so changing it later redirects
            // only the calls made after the change.
            this.Url = "http://localhost:8733/ISService";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/Test", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Test() {
            // An empty array sends a request element with no children. Invoke throws a
            // SoapException on a server fault and a WebException when the host cannot be reached,
            // so failures arrive as exceptions.
            object[] results = this.Invoke("Test", new object[0]);
            // A nil or missing element comes back as null, so callers must allow for null as well
            // as text.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/UpStream", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpStream([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string bloco, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string nome, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string registro, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string tamanho, out bool UpStreamResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool UpStreamResultSpecified) {
            // All four values travel as text, tamanho included. A null string is written as a nil
            // element rather than left out.
            object[] results = this.Invoke("UpStream", new object[] {
                        bloco,
                        nome,
                        registro,
                        tamanho});
            // With no return value, the first out parameter sits at index 0. If the reply lacks
            // the result element, both out values are false, so only the flag tells a missing
            // answer from a false one.
            UpStreamResult = ((bool)(results[0]));
            UpStreamResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/SetStatusRcb", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetStatusRcb(double id, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idSpecified, int status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified, double usercol, [System.Xml.Serialization.XmlIgnoreAttribute()] bool usercolSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string coletor) {
            // The reply is discarded, and success is simply the absence of an exception. Passing
            // idSpecified false leaves the id element out of the request altogether, whatever id
            // holds.
            this.Invoke("SetStatusRcb", new object[] {
                        id,
                        idSpecified,
                        status,
                        statusSpecified,
                        usercol,
                        usercolSpecified,
                        coletor});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/getStatusOR", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void getStatusOR(double id, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idSpecified, out int getStatusORResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool getStatusORResultSpecified) {
            // Example: getStatusOR(5, true, ...) sends an id element holding 5, while
            // getStatusOR(5, false, ...) sends no id element at all.
            object[] results = this.Invoke("getStatusOR", new object[] {
                        id,
                        idSpecified});
            // An absent status element yields 0 with the flag false, so 0 cannot be read as a real
            // status without checking getStatusORResultSpecified.
            getStatusORResult = ((int)(results[0]));
            getStatusORResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/GetProduto", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Produto GetProduto([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ean, long loja, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lojaSpecified) {
            // lojaSpecified false drops the loja element, and a null ean is sent as a nil element.
            object[] results = this.Invoke("GetProduto", new object[] {
                        ean,
                        loja,
                        lojaSpecified});
            // A nil or absent reply comes back as null rather than as an empty Produto.
            return ((Produto)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/GetNotas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
        public Nota[] GetNotas(System.DateTime dia, [System.Xml.Serialization.XmlIgnoreAttribute()] bool diaSpecified, long loja, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lojaSpecified, long usercol, [System.Xml.Serialization.XmlIgnoreAttribute()] bool usercolSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string coletor) {
            // The array mirrors the parameter list, each value followed by its flag and coletor
            // last. Swapping two entries would misplace values or fail during serialization.
            object[] results = this.Invoke("GetNotas", new object[] {
                        dia,
                        diaSpecified,
                        loja,
                        lojaSpecified,
                        usercol,
                        usercolSpecified,
                        coletor});
            // With IsNullable on the array, a nil or absent list comes back as null and an empty
            // one as a zero-length array, so callers check for null before iterating.
            return ((Nota[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/GetNotasOR", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
        public Nota[] GetNotasOR(double idor, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idorSpecified) {
            // idor is a double here, the same type as Item.idor, so an order id read from an Item
            // passes straight through.
            object[] results = this.Invoke("GetNotasOR", new object[] {
                        idor,
                        idorSpecified});
            return ((Nota[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/getItensOR", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
        public Item[] getItensOR(double idor, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idorSpecified) {
            // Same request shape as GetNotasOR, with the list items read as Item in the namespace
            // named by XmlArrayItem. The same null rule applies to the result.
            object[] results = this.Invoke("getItensOR", new object[] {
                        idor,
                        idorSpecified});
            return ((Item[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/GetORs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
        public RcbOR[] GetORs([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string coletor) {
            // coletor is the only input, and null goes out as a nil element.
            object[] results = this.Invoke("GetORs", new object[] {
                        coletor});
            return ((RcbOR[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/SetItem", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetItem(long idprodcol, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idprodcolSpecified, long idnota, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idnotaSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ean, decimal qtde, [System.Xml.Serialization.XmlIgnoreAttribute()] bool qtdeSpecified, System.DateTime validade, [System.Xml.Serialization.XmlIgnoreAttribute()] bool validadeSpecified, short recebido, [System.Xml.Serialization.XmlIgnoreAttribute()] bool recebidoSpecified, long usercol, [System.Xml.Serialization.XmlIgnoreAttribute()] bool usercolSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string coletor, long idor, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idorSpecified, out double SetItemResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool SetItemResultSpecified) {
            // Sixteen entries match the sixteen in-parameters in order. idprodcol and idor are
            // longs here while Item carries them as doubles, so reusing an Item's ids needs an
            // explicit cast that drops any fraction (12.0 becomes 12). validadeSpecified false
            // leaves the date out even when validade is set.
            object[] results = this.Invoke("SetItem", new object[] {
                        idprodcol,
                        idprodcolSpecified,
                        idnota,
                        idnotaSpecified,
                        ean,
                        qtde,
                        qtdeSpecified,
                        validade,
                        validadeSpecified,
                        recebido,
                        recebidoSpecified,
                        usercol,
                        usercolSpecified,
                        coletor,
                        idor,
                        idorSpecified});
            // The double result and its flag come back at indexes 0 and 1. A missing result gives
            // 0 with the flag false.
            SetItemResult = ((double)(results[0]));
            SetItemResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IISService/Impressao", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Impressao([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ean, short qtde, [System.Xml.Serialization.XmlIgnoreAttribute()] bool qtdeSpecified, long user, [System.Xml.Serialization.XmlIgnoreAttribute()] bool userSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string coletor, long loja, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lojaSpecified) {
            // qtde is a short, so a count above 32767 cannot be passed without a narrowing cast.
            // Each value again travels only when its flag is true.
            object[] results = this.Invoke("Impressao", new object[] {
                        ean,
                        qtde,
                        qtdeSpecified,
                        user,
                        userSpecified,
                        coletor,
                        loja,
                        lojaSpecified});
            // The reply string is returned as received, or null when nil or absent.
            return ((string)(results[0]));
        }
    }
}
