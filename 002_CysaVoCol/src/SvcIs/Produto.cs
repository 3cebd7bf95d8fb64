/*
 * Holds one product record for XmlSerializer, in the DataContract Model namespace of the service
 * contract. Every property just reads or writes its backing field, with no checks. Each value-type
 * member (int, double, decimal, DateTime) has a paired XmlIgnore'd boolean that XmlSerializer
 * finds by its Specified name suffix. The value is written only when that flag is true, and on
 * reading the flag is set when the element is present. String and array members have no flag; they
 * are marked nillable, so null travels as an explicit nil element.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Produto {
        
        /// <summary>
        /// Paired with decimaisFieldSpecified, so setting decimais alone does not put it in the
        /// XML. Example: decimais = 2 with decimaisSpecified left false serializes with no decimais
        /// element at all.
        /// </summary>
        private int decimaisField;
        
        /// <summary>
        /// Defaults to false, so a new Produto omits every value-type member until its matching
        /// Specified property is set to true. After deserialization it tells an element that was
        /// present apart from one that was absent and left at 0.
        /// </summary>
        private bool decimaisFieldSpecified;
        
        private string descricaoField;
        
        private string eanField;
        
        /// <summary>
        /// Has no Specified flag: a null array is written as a nil element rather than omitted, and
        /// an empty array as an empty element.
        /// </summary>
        private string[] enderecosField;
        
        /// <summary>
        /// Defaults to DateTime.MinValue; check fabricacaoSpecified to know whether the XML
        /// actually supplied a date.
        /// </summary>
        private System.DateTime fabricacaoField;
        
        private bool fabricacaoFieldSpecified;
        
        /// <summary>
        /// A double rather than an integer type. An unset id reads 0, so idprodSpecified is the
        /// only way to tell a missing id from a zero one.
        /// </summary>
        private double idprodField;
        
        private bool idprodFieldSpecified;
        
        private int isLoteField;
        
        private bool isLoteFieldSpecified;
        
        private double lojaField;
        
        private bool lojaFieldSpecified;
        
        private string loteField;
        
        /// <summary>
        /// preco and qtde use decimal, so amounts keep exact decimal digits through serialization;
        /// each is still sent only when its Specified flag is set.
        /// </summary>
        private decimal precoField;
        
        private bool precoFieldSpecified;
        
        private decimal qtdeField;
        
        private bool qtdeFieldSpecified;
        
        /// <summary>
        /// Same rule as fabricacao: an unset date stays DateTime.MinValue, so check
        /// vencimentoSpecified before relying on the value.
        /// </summary>
        private System.DateTime vencimentoField;
        
        private bool vencimentoFieldSpecified;
        
        /// <remarks/>
        public int decimais {
            get {
                return this.decimaisField;
            }
            set {
                this.decimaisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool decimaisSpecified {
            get {
                return this.decimaisFieldSpecified;
            }
            set {
                this.decimaisFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ean {
            get {
                return this.eanField;
            }
            set {
                this.eanField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] enderecos {
            // Items are written in the Serialization/Arrays namespace named on the attribute, the
            // form a DataContract-serialized string array takes, so the item elements match the
            // service schema.
            get {
                return this.enderecosField;
            }
            set {
                this.enderecosField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime fabricacao {
            get {
                return this.fabricacaoField;
            }
            set {
                this.fabricacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fabricacaoSpecified {
            get {
                return this.fabricacaoFieldSpecified;
            }
            set {
                this.fabricacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double idprod {
            get {
                return this.idprodField;
            }
            set {
                this.idprodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idprodSpecified {
            get {
                return this.idprodFieldSpecified;
            }
            set {
                this.idprodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int isLote {
            // isLote is an int, not a bool, so any integer round-trips unchanged. Like the other
            // value members, it is sent only when isLoteSpecified is true.
            get {
                return this.isLoteField;
            }
            set {
                this.isLoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLoteSpecified {
            get {
                return this.isLoteFieldSpecified;
            }
            set {
                this.isLoteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double loja {
            // Leaving lojaSpecified false omits loja even when a nonzero value was assigned.
            get {
                return this.lojaField;
            }
            set {
                this.lojaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lojaSpecified {
            get {
                return this.lojaFieldSpecified;
            }
            set {
                this.lojaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lote {
            // A string with no flag, so null is sent as nil. isLote is carried separately, and
            // nothing here keeps the two consistent.
            get {
                return this.loteField;
            }
            set {
                this.loteField = value;
            }
        }
        
        /// <remarks/>
        public decimal preco {
            get {
                return this.precoField;
            }
            set {
                this.precoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool precoSpecified {
            get {
                return this.precoFieldSpecified;
            }
            set {
                this.precoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal qtde {
            get {
                return this.qtdeField;
            }
            set {
                this.qtdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qtdeSpecified {
            get {
                return this.qtdeFieldSpecified;
            }
            set {
                this.qtdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime vencimento {
            get {
                return this.vencimentoField;
            }
            set {
                this.vencimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vencimentoSpecified {
            get {
                return this.vencimentoFieldSpecified;
            }
            set {
                this.vencimentoFieldSpecified = value;
            }
        }
    }
}
