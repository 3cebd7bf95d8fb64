/*
 * Describes one product line of a note for both XML exchange and SQL storage. Only members marked
 * XmlElement are serialized, and qtde and validade travel as the text properties qtdeStr and venc,
 * which format on write and parse on read. InsertString and getStringByNF return SQL text that
 * still holds the literal $idnf, $chave and $idor tokens.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace Model
{
    [XmlRootAttribute(ElementName = "Item")]
    public class Item
    {
        [XmlElement(ElementName = "ean")]
        public string ean;
        [XmlIgnore]
        private string insertString;
        [XmlIgnore]
        public decimal qtde;        
        /// <summary>
        /// Text form of qtde for XML. With decimais above 1 it prints that many decimal places,
        /// otherwise two. For example, qtde 1.5 gives 1.500 at decimais 3 and 1.50 at decimais 0 or
        /// 1.
        /// </summary>
        [XmlElement(ElementName = "qtde")]
        public string qtdeStr
        {
            get
            {
                if (decimais > 1)
                    return qtde.ToString("F" + decimais.ToString());
                else
                    return qtde.ToString("F2");
            }
            // Null, or text that decimal.Parse rejects under the current culture, leaves qtde
            // unchanged because the exception is swallowed.
            set
            {
                try
                {
                    if (value != null)
                        qtde = decimal.Parse(value);
                }
                catch { }
            }
        }
        [XmlElement(ElementName = "id")]
        public double id;
        [XmlElement(ElementName = "idnota")]
        public double idnota;
        [XmlElement(ElementName = "idor")]
        public double idor;
        [XmlElement(ElementName = "idprodcol")]
        public double idprodcol;
        [XmlElement(ElementName = "idprod")]
        public double idprod;
        [XmlElement(ElementName = "eannf")]
        public string eannf;
        [XmlElement(ElementName = "qtdeconferida")]
        public decimal qtdeConferida;
        [XmlIgnore]
        public string descricao;
        [XmlIgnore]
        public DateTime validade;
        /// <summary>
        /// The date is written as day, month and year zero-padded to 2, 2 and 4 digits. An unset
        /// DateTime formats as 00010101 and is written as an empty string instead.
        /// </summary>
        [XmlElement(ElementName = "venc", IsNullable = false)]
        public string venc
        {
            get
            {
                if (validade.ToString("yyyyMMdd", new CultureInfo("pt-BR")) != "00010101")
                {
                    return validade.Day.ToString("00") + validade.Month.ToString("00") + validade.Year.ToString("0000");
                }
                return "";
            }
            set
            {
                // Empty, null or unparsable text leaves validade unchanged. The text is read as
                // ddMMyyyy, the form the getter writes.
                try
                {
                    if (value != null && value != "")
                        validade = DateTime.ParseExact(value, "ddMMyyyy", new CultureInfo("pt-BR"));
                }
                catch { }
            }
        }
        [XmlIgnore]
        public short recebido;
        [XmlIgnore]
        public string unidade;
        [XmlElement(ElementName = "usercol")]
        public string usercol;
        [XmlIgnore]
        public int decimais;
        [XmlIgnore]
        public string lote;
        [XmlIgnore]
        public DateTime fabricacao;
        [XmlIgnore]
        public string endereco;
        [XmlIgnore]
        public int status;
        [XmlIgnore]
        public DateTime data;
        /// <summary>
        /// Builds an INSERT OR REPLACE row for produtosNota. An id of 0 becomes SQL null. The EAN
        /// falls back to eannf only when ean is exactly empty; a null ean yields empty text. qtde
        /// uses the invariant culture, so 2.5 is written as 2.5 and not 2,5.
        /// </summary>
        [XmlIgnore]
        public string InsertString        
        {
            get
            {               
                return "INSERT OR REPLACE INTO produtosNota (ID, IDNFCOL, IDPRODCOL, CHAVENOTA, EAN, QUANT, STATUS, IDOR, DATAHORA)" +
                              "VALUES (" + (this.id == 0 ? "null" : this.id.ToString()) + ",'$idnf', '" + this.idprodcol +
                              "', '$chave', '" + EscapeSql(this.ean != "" ? this.ean : this.eannf) + "', " + this.qtde.ToString(CultureInfo.InvariantCulture) + ", '" + this.recebido +
                              "', $idor," + this.data.ToOADate() + ")";
            }
            set
            {
                if (value != null)
                    this.insertString = value;
            }
        }
        /// <summary>
        /// The left join keeps items that have no PRODUTOS_NOTA_CEGA row, with the C columns null.
        /// Rows match by IDNFCOL when $idnf is positive, or by chavenota.
        /// </summary>
        [XmlIgnore]
        public string getStringByNF
        {
            get
            {
                return "SELECT P.ID, P.IDNFCOL, P.IDPRODCOL, P.EAN, P.QUANT, P.STATUS, P.CHAVENOTA, P.DECIMAIS, P.VALIDADE, P.IDOR, C.QTDE_NF, C.STATUS_NF, C.DATAHORA, P.IDPROD " +
                        "FROM produtosNota P " + 
                        "LEFT JOIN PRODUTOS_NOTA_CEGA C ON C.IDITEM = P.ID " +
                        "WHERE (($idnf > 0 AND IDNFCOL = $idnf) OR (chavenota = '$chave'))";
            }
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside its SQL literal, so a'b becomes a''b.
        /// Null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
