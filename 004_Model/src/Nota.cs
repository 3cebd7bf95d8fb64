/*
 * Describes a received note for XML exchange and SQL storage. chave, numero and cnpj are elements,
 * while usercol and coletor are attributes of the Nota root. itens is written as a Produtos
 * element holding one Item element per entry. Fields marked XmlIgnore stay out of the XML.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace Model
{
    [XmlRootAttribute("Nota")]
    public class Nota
    {
        [XmlElement(ElementName = "Chave")]
        public string chave;
        [XmlElement(ElementName = "Numero")]
        public string numero;
        [XmlElement(ElementName = "Cnpj")]
        public string cnpj;
        [XmlAttribute("usercol")]
        public string usercol;
        [XmlAttribute("coletor")]
        public string coletor;
        [XmlArray(ElementName = "Produtos"), XmlArrayItem(ElementName = "Item")]
        public List<Item> itens;
        [XmlIgnore]
        public string serie;
        [XmlIgnore]
        public DateTime data;
        [XmlIgnore]
        public string id;
        [XmlIgnore]
        public int status;
        [XmlIgnore]
        public string modelo;
        [XmlIgnore]
        public string emitente;
        [XmlIgnore]
        public DateTime data2;
        [XmlIgnore]
        public string fantasia;
        [XmlIgnore]
        private string insertString;
        [XmlIgnore]
        private string getStringByID;

        /// <summary>
        /// Builds an INSERT OR REPLACE row for notas with each text field quote-escaped. STATUS is
        /// '1' whenever id is non-null and '0' otherwise, whatever the status field holds. data
        /// goes in as its OLE Automation number.
        /// </summary>
        public string InsertString
        {
            get
            {
                return "INSERT or replace INTO notas (IDNFCOL, NUMERO, SERIE, CNPJ, CHAVE, STATUS, DATA, USERCOL, COLETOR)" +
                              " VALUES ('" + EscapeSql(this.id) + "','" + EscapeSql(this.numero) + "','" + EscapeSql(this.serie) + "','" + EscapeSql(this.cnpj) + "','" + EscapeSql(this.chave) +
                              "'," + (this.id != null ? "'1'" : "'0'") + ",'" + this.data.ToOADate() + "','"+EscapeSql(this.usercol)+"','"+EscapeSql(this.coletor)+"')";
            }
            set
            {
                if (value != null)
                    this.insertString = value;
            }
        }

        /// <summary>
        /// Reads a note with its NOTA_CEGA data for the value in $id. Because the WHERE clause
        /// tests C.IDOR, notes with no NOTA_CEGA row are dropped despite the left join.
        /// </summary>
        public string GetStringByID {
            get {
                return "SELECT N.IDNFCOL, N.NUMERO, N.SERIE, N.CNPJ, N.CHAVE, N.STATUS, N.DATA, N.USERCOL, N.COLETOR, C.FORNECEDOR, C.STATUS, C.INICIO, C.TERMINO " +
                       "FROM NOTAS N LEFT JOIN NOTA_CEGA C ON N.IDNFCOL = C.IDNOTA WHERE C.IDOR = $id";
            }
            set {
                if (value != null)
                    this.getStringByID = value;
            }
        }

        /// <summary>
        /// Doubles single quotes for SQL literals. Null stays null and concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
