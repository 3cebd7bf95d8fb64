/*
 * Holds one record for XmlSerializer in the same DataContract Model namespace as Produto. Its
 * string fields and the notas array have no presence flags and are marked nillable, so null is
 * written as an explicit nil element. Only id and status, its two value-type members, pair with
 * XmlIgnore'd Specified flags, which decide whether they are written at all. All accessors are
 * plain field reads and writes.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RcbOR {
        
        /// <summary>
        /// datahora is kept as a string, not a DateTime, so its text passes through unparsed and no
        /// Specified flag is involved.
        /// </summary>
        private string datahoraField;
        
        private string dstatusField;
        
        private string fornecedorField;
        
        private string getStringField;
        
        /// <summary>
        /// An unset id reads 0; the serializer writes it only when idSpecified is true.
        /// </summary>
        private double idField;
        
        private bool idFieldSpecified;
        
        private string insertStringField;
        
        private Nota[] notasField;
        
        private string numORField;
        
        /// <summary>
        /// status and dstatus are separate fields, and nothing in this class keeps the number and
        /// the string in step. status is sent only when statusSpecified is true.
        /// </summary>
        private int statusField;
        
        private bool statusFieldSpecified;
        
        /// <remarks/>
             [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string datahora {
            get {
                return this.datahoraField;
            }
            set {
                this.datahoraField = value;
            }
        }

             [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string dstatus {
            get {
                return this.dstatusField;
            }
            set {
                this.dstatusField = value;
            }
        }

             [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string fornecedor {
            get {
                return this.fornecedorField;
            }
            set {
                this.fornecedorField = value;
            }
        }

             [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string getString {
            get {
                return this.getStringField;
            }
            set {
                this.getStringField = value;
            }
        }

        /// <remarks/>
        public double id {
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
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }

             [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string insertString {
            get {
                return this.insertStringField;
            }
            set {
                this.insertStringField = value;
            }
        }

             /// <summary>
             /// A null notas array is written as a nil element and an empty one as an empty
             /// element. Unlike Produto.enderecos, no XmlArrayItem namespace is set for the items.
             /// </summary>
             [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Nota[] notas {
            get {
                return this.notasField;
            }
            set {
                this.notasField = value;
            }
        }

             [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string numOR {
            get {
                return this.numORField;
            }
            set {
                this.numORField = value;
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
    }
}
