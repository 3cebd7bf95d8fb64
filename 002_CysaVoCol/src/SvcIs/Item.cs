/*
 * Carries one item record between the service's XML and the collector. XmlSerializer fills the
 * private fields through the public properties when a reply is read, and reads them when an Item
 * is written out. Each value-type member has a companion Specified flag that the serializer pairs
 * with it by name. The flag is set true when the element was present, and the element is written
 * only while it is true. Two read-only properties, qtdeStr and venc, hand the raw quantity,
 * decimal places and date to a fresh Model.Item on every read and return its formatted text.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// An item of a note, an order or an inventory list as the service sends it. Members follow
    /// Produto's rules: alphabetical element order and Specified flags for value types.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Item {
        
        /// <summary>
        /// Holds DateTime's default, 1 January 0001, when the reply has no data element, and
        /// dataFieldSpecified then stays false.
        /// </summary>
        private System.DateTime dataField;
        
        /// <summary>
        /// False by default, so a newly created Item writes no data element until dataSpecified is
        /// set.
        /// </summary>
        private bool dataFieldSpecified;
        
        /// <summary>
        /// The decimal places qtdeStr passes on; an absent element leaves 0.
        /// </summary>
        private int decimaisField;
        
        private bool decimaisFieldSpecified;
        
        /// <summary>
        /// String fields become null when the element is nil or missing, and an empty string when
        /// the element is present but empty.
        /// </summary>
        private string descricaoField;
        
        private string eanField;
        
        private string eannfField;
        
        private string enderecoField;
        
        private System.DateTime fabricacaoField;
        
        private bool fabricacaoFieldSpecified;
        
        /// <summary>
        /// The ids are doubles here, while SetItem sends idprodcol and idor as longs, so passing
        /// them back needs an explicit cast.
        /// </summary>
        private double idField;
        
        private bool idFieldSpecified;
        
        private double idnotaField;
        
        private bool idnotaFieldSpecified;
        
        private double idorField;
        
        private bool idorFieldSpecified;
        
        private double idprodField;
        
        private bool idprodFieldSpecified;
        
        private double idprodcolField;
        
        private bool idprodcolFieldSpecified;
        
        private string loteField;
        
        /// <summary>
        /// qtde and qtdeConferida are decimals, so a quantity such as 1.25 keeps its exact digits
        /// without binary rounding.
        /// </summary>
        private decimal qtdeField;
        
        private bool qtdeFieldSpecified;
        
        private decimal qtdeConferidaField;
        
        private bool qtdeConferidaFieldSpecified;
        
        /// <summary>
        /// recebido is a short, the same type SetItem sends it as.
        /// </summary>
        private short recebidoField;
        
        private bool recebidoFieldSpecified;
        
        private int statusField;
        
        private bool statusFieldSpecified;
        
        private string unidadeField;
        
        /// <summary>
        /// usercol is text here, while GetNotas and SetItem send usercol as a long, so reusing it
        /// there needs parsing.
        /// </summary>
        private string usercolField;
        
        /// <summary>
        /// Stays 1 January 0001 when the reply has no validade, and that value is what venc then
        /// hands on.
        /// </summary>
        private System.DateTime validadeField;
        
        private bool validadeFieldSpecified;
        
        /// <remarks/>
        public System.DateTime data {
            get {
                return this.dataField;
            }
            // Setters only store the value. Assigning data leaves dataSpecified as it was, so both
            // must be set for the date to be written.
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSpecified {
            get {
                return this.dataFieldSpecified;
            }
            // XmlIgnore keeps this flag out of the XML itself. Renaming it or data would break the
            // name pairing: data would then always be written, and this flag would never be set on
            // read.
            set {
                this.dataFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int decimais {
            get {
                return this.decimaisField;
            }
            // Example: setting decimais to 2 without decimaisSpecified still changes qtdeStr,
            // which ignores the flag, but no decimais element is written.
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eannf {
            get {
                return this.eannfField;
            }
            set {
                this.eannfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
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
        public double id {
            get {
                return this.idField;
            }
            // A reply without an id element leaves 0 here and idSpecified false, so only the flag
            // tells whether an id was sent.
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double idnota {
            get {
                return this.idnotaField;
            }
            set {
                this.idnotaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idnotaSpecified {
            get {
                return this.idnotaFieldSpecified;
            }
            set {
                this.idnotaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double idor {
            get {
                return this.idorField;
            }
            set {
                this.idorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idorSpecified {
            get {
                return this.idorFieldSpecified;
            }
            set {
                this.idorFieldSpecified = value;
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
        public double idprodcol {
            get {
                return this.idprodcolField;
            }
            set {
                this.idprodcolField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idprodcolSpecified {
            get {
                return this.idprodcolFieldSpecified;
            }
            set {
                this.idprodcolFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lote {
            get {
                return this.loteField;
            }
            set {
                this.loteField = value;
            }
        }
        
        /// <remarks/>
        public decimal qtde {
            get {
                return this.qtdeField;
            }
            // Setting qtde to 3.5 changes qtdeStr at once, because qtdeStr reads this field on
            // every get.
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
        public decimal qtdeConferida {
            get {
                return this.qtdeConferidaField;
            }
            set {
                this.qtdeConferidaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qtdeConferidaSpecified {
            get {
                return this.qtdeConferidaFieldSpecified;
            }
            set {
                this.qtdeConferidaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public short recebido {
            get {
                return this.recebidoField;
            }
            set {
                this.recebidoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recebidoSpecified {
            get {
                return this.recebidoFieldSpecified;
            }
            set {
                this.recebidoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unidade {
            get {
                return this.unidadeField;
            }
            set {
                this.unidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string usercol {
            get {
                return this.usercolField;
            }
            set {
                this.usercolField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime validade {
            get {
                return this.validadeField;
            }
            set {
                this.validadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validadeSpecified {
            get {
                return this.validadeFieldSpecified;
            }
            set {
                // Setting validade without validadeSpecified changes venc but not what gets
                // serialized.
                this.validadeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The quantity as text, formatted with the item's decimal places the way Model.Item
        /// formats it. Computed here on the collector, so it is not part of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string qtdeStr {
            get {
                // A new Model.Item is built on every read, so nothing is cached. Only qtde and
                // decimais are copied.
                Model.Item i = new Model.Item();
                // qtdeSpecified is not consulted, so an Item whose reply had no qtde is formatted
                // as 0 with its decimais.
                i.qtde = this.qtde;
                i.decimais = this.decimais;
                return i.qtdeStr;
            }
        }
        
        /// <summary>
        /// The expiry date as ddMMyyyy text (empty when unset), as Model.Item writes it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string venc {
            get {
                // Built afresh on each read, with only validade copied.
                Model.Item i = new Model.Item();
                // validadeSpecified is ignored, so a reply without validade hands Model.Item
                // DateTime's default value, 1 January 0001.
                i.validade = this.validade;
                return i.venc;
            }
        }

    }
}
