/*
 * XML-serializable note exchanged with the service under the datacontract Model namespace, holding
 * its key, CNPJ, number, series, date, status, collector, user and items. Every value sits in a
 * private field behind a plain property; data and status have Specified flags that decide whether
 * XmlSerializer writes them and are set when it reads them. InsertString converts the note into a
 * Model.Nota and hands back that class's INSERT text, so the SQL itself is built there and not
 * here.
 */
namespace CysaVoCol.SvcIs {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// A note (nota fiscal) as the service sends it, with its items as an array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Model")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Nota {
        
        /// <summary>
        /// Strings here start null, and IsNullable makes a null one serialize as a nil element
        /// rather than being left out.
        /// </summary>
        private string chaveField;
        
        private string cnpjField;
        
        private string coletorField;
        
        /// <summary>
        /// When the element is absent on reading, this stays default(DateTime), which is
        /// DateTime.MinValue, and dataSpecified stays false.
        /// </summary>
        private System.DateTime dataField;
        
        /// <summary>
        /// Must be true for data to be written; setting data alone does not send it.
        /// </summary>
        private bool dataFieldSpecified;
        
        private string idField;
        
        /// <summary>
        /// Items travel with the note in XML but are not copied by InsertString, so the stored row
        /// carries no items.
        /// </summary>
        private Item[] itensField;
        
        private string numeroField;
        
        private string serieField;
        
        /// <summary>
        /// An int here, unlike the bool status on inventory lists; like data, it is sent only while
        /// statusSpecified is true.
        /// </summary>
        private int statusField;
        
        private bool statusFieldSpecified;
        
        /// <summary>
        /// Not copied from the XML in any shown step; InsertString passes whatever value it holds
        /// when read, including null.
        /// </summary>
        private string usercolField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string chave {
            get {
                return this.chaveField;
            }
            set {
                this.chaveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cnpj {
            get {
                return this.cnpjField;
            }
            set {
                this.cnpjField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string coletor {
            get {
                return this.coletorField;
            }
            set {
                this.coletorField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime data {
            get {
                return this.dataField;
            }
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
            set {
                this.dataFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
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
        public string usercol {
            get {
                return this.usercolField;
            }
            set {
                this.usercolField = value;
            }
        }
        
        /// <summary>
        /// The INSERT that stores this note in the collector's notas table: the same statement
        /// Model.Nota builds, read at the moment it is asked for, so coletor and usercol filled in
        /// just before are carried.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string InsertString {
            get {
                // A new Model.Nota is built on every read, so two reads around a change to any
                // copied field give two different statements.
                Model.Nota n = new Model.Nota();
                // Eight fields are copied: id, numero, serie, cnpj, chave, data, usercol and
                // coletor. itens, status and the Specified flags stay behind.
                n.id = this.id;
                n.numero = this.numero;
                n.serie = this.serie;
                n.cnpj = this.cnpj;
                n.chave = this.chave;
                // data is copied whether or not dataSpecified is set, so a note received without a
                // date passes DateTime.MinValue on.
                n.data = this.data;
                n.usercol = this.usercol;
                n.coletor = this.coletor;
                // The SQL text, including how each value is formatted or escaped, comes entirely
                // from Model.Nota.InsertString.
                return n.InsertString;
            }
        }

    }
}
