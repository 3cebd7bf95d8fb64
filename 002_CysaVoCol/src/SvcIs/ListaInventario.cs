/*
 * XML-serializable inventory list exchanged with a service under the datacontract Model namespace.
 * Each value sits in a private field behind a plain property. id, isCustom and status each have a
 * companion Specified flag: XmlSerializer sets the flag when it reads the element and writes the
 * element only while the flag is true. DocTroca starts as an empty string, while itens and nome
 * start null and are written as nil elements when null.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// An inventory list: id, name, items and status. isCustom marks a list made on the collector;
    /// DocTroca holds the exchange document of an exchange list and is empty otherwise.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ListaInventario {
        
        /// <summary>
        /// The empty-string initializer covers only lists where DocTroca is never assigned; a nil
        /// element read from XML or a null set in code still leaves it null.
        /// </summary>
        private string DocTrocaField = "";
        
        private long idField;
        
        /// <summary>
        /// False by default, so a new list's id is left out of the XML, even when non-zero, until
        /// idSpecified is set to true.
        /// </summary>
        private bool idFieldSpecified;
        
        private bool isCustomField;
        
        /// <summary>
        /// Same rule as for id: isCustom is written only while this is true, so an unset flag and
        /// isCustom false both reach the service as an absent element.
        /// </summary>
        private bool isCustomFieldSpecified;
        
        /// <summary>
        /// Null and an empty array serialize differently: null becomes a nil itens element, while
        /// an empty array becomes an itens element with no children.
        /// </summary>
        private Item[] itensField;
        
        private string nomeField;
        
        private bool statusField;
        
        /// <summary>
        /// Guards status the same way id is guarded; reading a list whose status element is missing
        /// leaves both status and this flag false.
        /// </summary>
        private bool statusFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DocTroca {
            get {
                return this.DocTrocaField;
            }
            set {
                this.DocTrocaField = value;
            }
        }
        
        /// <remarks/>
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            // XmlIgnore keeps the flag itself out of the XML; XmlSerializer only uses it by its
            // name pairing with id.
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool isCustom {
            get {
                return this.isCustomField;
            }
            set {
                this.isCustomField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isCustomSpecified {
            get {
                return this.isCustomFieldSpecified;
            }
            set {
                this.isCustomFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Item[] itens {
            get {
                return this.itensField;
            }
            set {
                this.itensField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        /// <remarks/>
        public bool status {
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
        
    }
}
