/*
 * Reads and writes lists of Model.Nota as XML files. The constructor stores a path and creates an
 * empty file there if none exists. WriteXml serializes the list with XmlSerializer, either to that
 * path or to a given one. ReadXml(list) deserializes the whole file into the caller's list.
 * ReadXml() instead walks the XML DOM by hand and builds each note and item element by element.
 * The strm and fs fields keep the last streams opened, so TryCloseFile can release them after an
 * exception.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Utils12.Classes
{
    public class ArquivoXml
    {
        /// <summary>
        /// Last writer opened by either WriteXml overload. It stays referenced after a failed
        /// Serialize, so TryCloseFile can close it.
        /// </summary>
        private StreamWriter strm;
        /// <summary>
        /// Stream opened by ReadXml(list). The local fs in InitComponents shadows it, so only
        /// ReadXml ever sets this field.
        /// </summary>
        private FileStream fs;
        /// <summary>
        /// Each call replaces this serializer with a new one built for the list type.
        /// </summary>
        private XmlSerializer x;
        /// <summary>
        /// Path used by the one-argument WriteXml and by both ReadXml overloads.
        /// </summary>
        private readonly string nomeArquivo;

        public ArquivoXml(string nomeArquivo)
        {
            this.nomeArquivo = nomeArquivo;
            // The file exists after this, so FileMode.Open in ReadXml finds it. A zero-length file
            // still has no root element, so reading it throws until a write has happened.
            InitComponents(nomeArquivo);
        }

        private void InitComponents(String nomeArquivo)
        {
            FileInfo f = new FileInfo(nomeArquivo);
            if (!f.Exists)
            {
                // The handle is closed at once, leaving an empty file and no open stream.
                FileStream fs = f.Create();
                fs.Close();
            }
        }

        public void WriteXml(List<Model.Nota> notas, string arquivo)
        {
            // StreamWriter(path) creates or overwrites. This path need not be the one the
            // constructor prepared.
            strm = new StreamWriter(arquivo);
            // For a List<Nota> the serializer's root element is "ArrayOfNota", the first root name
            // ReadXml() looks for.
            x = new XmlSerializer(notas.GetType());
            x.Serialize(strm, notas);
            strm.Close();

        }

        public void WriteXml(List<Model.Nota> notas)
        {
            // Overwrites the constructor's file entirely with the new list.
            strm = new StreamWriter(nomeArquivo);
            Type t = notas.GetType();
            x = new XmlSerializer(t);
            x.Serialize(strm, notas);
            strm.Close();
        }
        /// <summary>
        /// The caller's list is cleared and filled with the deserialized notes.
        /// </summary>
        public void ReadXml(List<Model.Nota> notas)
        {
            fs = new FileStream(nomeArquivo, FileMode.Open);
            try
            {
                // This serializer expects an "ArrayOfNota" root. A file whose root is "Xml" can
                // only be read by ReadXml().
                x = new XmlSerializer(notas.GetType());
                List<Model.Nota> lidas = (List<Model.Nota>)x.Deserialize(fs);
                // Clearing happens only after Deserialize succeeds, so on a failed read the
                // caller's list keeps its old contents.
                notas.Clear();
                notas.AddRange(lidas);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Returns an empty list when neither root is found or no child is named "Nota". Returns
        /// null if any Nota lacks the usercol or coletor attribute. Other exceptions propagate.
        /// </summary>
        public List<Model.Nota> ReadXml()
        {
            List<Model.Nota> notas = new List<Model.Nota>();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDoc.XmlResolver = null;

                //Carrega o Documento (arquivo);
                xmlDoc.Load(nomeArquivo);

                //Atribui o ElementoRaiz, será essa variável que vai funcionar como o
                //cabeçalho do XML
                XmlNode xmlElemRaiz = xmlDoc.SelectSingleNode("ArrayOfNota");

                //Se não for encontrado, primeiro padrão anterior, busca o novo
                if (xmlElemRaiz == null || xmlElemRaiz.ChildNodes.Count <= 0)
                    xmlElemRaiz = xmlDoc.SelectSingleNode("Xml");

                //Atribui o nó filho(lista de notas) do elemento raiz
                if (xmlElemRaiz != null)
                {
                    //foreach que irá percorrer lista de notas do xml
                    foreach (XmlNode nota in xmlElemRaiz.ChildNodes)
                    {

                        // A note object is created for every child, but only children named
                        // exactly "Nota" are added.
                        Model.Nota n = new Model.Nota();

                        if (nota.Name == "Nota")
                        {
                            // Declared once per note. A second "Produtos" element appends to this
                            // same list rather than replacing it.
                            List<Model.Item> itens = new List<Model.Item>();

                            string auxColetor, auxUser;

                            try
                            {
                                 // A missing attribute makes the indexer return null, so .Value
                                 // throws and the catch below runs.
                                 auxUser = nota.Attributes["usercol"].Value;
                                 auxColetor = nota.Attributes["coletor"].Value;
                                
                            }
                            catch
                            {
                                TraceLog.Trace("Impossível importar coleta de nota automáticamente." + nota.ToString() +" \n\rNome do coletor ou usuário não identificado na coleta. Requer importação manual do arquivo." );
                                // One bad note discards every note already parsed, not just
                                // itself.
                                return null;
                            }

                            // Element names match case-sensitively and unknown names are ignored.
                            // For scalar fields a repeated element overwrites the earlier value.
                            foreach (XmlNode no in nota.ChildNodes)
                            {

                                switch (no.Name)
                                {
                                    case "Chave":
                                        n.chave = no.InnerText;
                                        break;
                                    case "Cnpj":
                                        n.cnpj = no.InnerText;
                                        break;
                                    case "Numero":
                                        n.numero = no.InnerText;
                                        break;
                                    case "Serie":
                                        n.serie = no.InnerText;
                                        break;
                                    case "Produtos":
                                        // Every child of Produtos becomes one item whatever its
                                        // name. Its own children carry the fields.
                                        foreach (XmlNode qdtItens in no.ChildNodes)
                                        {
                                            Model.Item item = new Model.Item();

                                            foreach (XmlNode prod in qdtItens.ChildNodes)
                                            {
                                                switch (prod.Name)
                                                {
                                                    case "ean":
                                                        item.ean = prod.InnerText;
                                                        break;
                                                    case "qtde":
                                                        // On a failed parse qtde keeps its default. For
                                                        // example, "1.234,5" becomes "1.234.5", which has
                                                        // two points and fails.
                                                        decimal auxdec;
                                                        // The ',' is changed to '.' before parsing with the
                                                        // invariant culture, so "1.5" and "1,5" both read as 1.5.
                                                        if (decimal.TryParse(prod.InnerText.Replace(',', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out auxdec))
                                                            item.qtde = auxdec;
                                                        break;
                                                    case "venc":
                                                        if (prod.InnerText != "")
                                                        {
                                                            // Needs exactly day, month and four-digit year
                                                            // digits. Any other text throws FormatException,
                                                            // which the outer catch rethrows, ending the whole
                                                            // read.
                                                            item.validade = DateTime.ParseExact(prod.InnerText, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
                                                        }
                                                        else
                                                            item.validade = DateTime.MinValue;
                                                        break;
                                                    case "id":
                                                        // Unlike qtde, these parses use the current culture
                                                        // and pass the field itself as out, so a failed
                                                        // parse sets the field to 0.
                                                        double.TryParse(prod.InnerText, out item.id);
                                                        break;
                                                    case "idnota":
                                                        double.TryParse(prod.InnerText, out item.idnota);
                                                        break;
                                                    case "idprodcol":
                                                        double.TryParse(prod.InnerText, out item.idprodcol);
                                                        break;
                                                    case "idor":
                                                        double.TryParse(prod.InnerText, out item.idor);
                                                        break;
                                                    case "idprod":
                                                        double.TryParse(prod.InnerText, out item.idprod);
                                                        break;
                                                    case "eannf":
                                                        item.eannf = prod.InnerText;
                                                        break;
                                                    case "qtdeconferida":
                                                        // Current-culture parse: "1,5" and "1.5" can give
                                                        // different results depending on the machine's
                                                        // culture, and failure sets the field to 0.
                                                        decimal.TryParse(prod.InnerText, out item.qtdeConferida);
                                                        break;
                                                    case "usercol":
                                                        item.usercol = prod.InnerText;
                                                        break;
                                                }
                                            }

                                            // Added even when none of its children matched,
                                            // leaving an item with default values.
                                            itens.Add(item);
                                        }

                                        n.itens = itens;
                                        break;
                                    case "id":

                                        // The note id is kept as raw text, while item ids are
                                        // parsed into doubles.
                                        n.id = no.InnerText;
                                        break;
                                }

                            }
                            // Note-level coletor and usercol come only from the attributes, while
                            // each item's usercol comes from its own child element.
                            n.coletor = auxColetor;
                            n.usercol = auxUser;
                            notas.Add(n);

                        }


                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return notas;
        }

        /// <summary>
        /// The serializer is built from the declared type T, which also sets the root element name.
        /// FileMode.Create truncates an existing file, and using closes it even if Serialize
        /// throws.
        /// </summary>
        public void Serialize<T>(T root, string path)
        {
            using (var fs = System.IO.File.Open(path, FileMode.Create))
            {
                XmlSerializer x = new XmlSerializer(typeof(T));
                x.Serialize(fs, root);
            }
        }

        #region métodos tratamento de exceções
        /// <summary>
        /// Errors from Close are swallowed. The fields are not cleared, so repeated calls close the
        /// same streams again.
        /// </summary>
        public void TryCloseFile()
        {
            if (strm != null)
            {
                try
                {
                    strm.Close();
                }
                catch { }
            }

            if (fs != null)
            {
                try
                {
                    fs.Close();
                }
                catch { }
            }
        }
        #endregion
    }
}
