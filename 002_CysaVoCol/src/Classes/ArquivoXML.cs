/*
 * Saves lists of Nota to an XML file and reads them back with XmlSerializer, always at the path
 * given to the constructor except in one WriteXml overload that takes its own path. The
 * constructor makes sure the file's folder and the file itself exist before any read or write. The
 * path-less WriteXml copies each Nota and its Item entries into the Model types, deletes the old
 * file and serializes that copied list. The ReadXml overloads deserialize a List<Nota>. The stream
 * and serializer last used are kept in fields so that TryCloseFile can close whatever a write or
 * read left open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UtilsBaseCF12;
using CysaVoCol.SvcIs;

namespace CysaVoCol.Classes
{
    public class ArquivoXml
    {
        /// <summary>
        /// Fixed at construction; the path-less WriteXml and both ReadXml overloads use it.
        /// </summary>
        readonly string nomeArquivo;
        /// <summary>
        /// Set only by the path-taking WriteXml; TryCloseFile closes it again later.
        /// </summary>
        private StreamWriter strm;
        /// <summary>
        /// Set by each ReadXml call so that TryCloseFile can also close the last read stream.
        /// </summary>
        private FileStream fs;
        private XmlSerializer x;

        public String NomeArquivo
        {
            get { return nomeArquivo; }
        }

        public ArquivoXml(string nomeArquivo)
        {
            this.nomeArquivo = nomeArquivo;
            InitComponents(nomeArquivo);
        }

        /// <summary>
        /// Backslashes are turned into the platform separator so that Windows-style paths still
        /// yield a folder under other systems, e.g. "dados\notas.xml" becomes "dados/notas.xml" and
        /// gives the folder "dados". A bare name such as "notas.xml" yields "", so no folder is
        /// created.
        /// </summary>
        private void InitComponents(string nomeArquivo)
        {
            // The invoices' files go to the "enviados" folder, which a new installation lacks.
            string pasta = Path.GetDirectoryName(nomeArquivo.Replace('\\', Path.DirectorySeparatorChar));
            if (pasta != "" && !Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
            // A missing file is created empty and closed at once, so the path exists after
            // construction even before anything has been written.
            FileInfo file = new FileInfo(nomeArquivo);
            if (!file.Exists)
            {
                FileStream stream = file.Create();
                stream.Close();
            }
        }

        /// <summary>
        /// Serializes the given list unchanged to arquivo, overwriting it, without touching
        /// nomeArquivo; TryCloseFile then also closes any stream left from an earlier read.
        /// </summary>
        public void WriteXml(List<Nota> notas, string arquivo)
        {
            strm = new StreamWriter(arquivo);
            x = new XmlSerializer(notas.GetType());
            x.Serialize(strm, notas);
            strm.Close();
            TryCloseFile();
        }

        public void WriteXml(List<Nota> notas)
        {
            // Each note and item is copied field by field into the Model types, so the XML written
            // here is shaped by Model.Nota and Model.Item and not by the types in the list passed
            // in.
            List<Model.Nota> notasNovas = new List<Model.Nota>();
            foreach (Nota n2 in notas)
            {
                Model.Nota n1 = new Model.Nota();
                n1.id = n2.id;
                n1.chave = n2.chave;
                n1.numero = n2.numero;
                n1.cnpj = n2.cnpj;
                n1.serie = n2.serie;
                n1.coletor = n2.coletor;
                n1.data = n2.data;
                n1.status = n2.status;
                n1.usercol = n2.usercol;
                n1.itens = new List<Model.Item>();
                
                foreach (Item i2 in n2.itens)
                {
                    Model.Item i1 = new Model.Item();
                    i1.decimais = i2.decimais;
                    i1.descricao = i2.descricao;
                    i1.ean = i2.ean;
                    i1.id = i2.id;
                    i1.idor = i2.idor;
                    i1.idnota = i2.idnota;
                    i1.idprodcol = i2.idprodcol;
                    i1.qtde = i2.qtde;
                    i1.qtdeConferida = i2.qtdeConferida;
                    i1.recebido = i2.recebido;
                    i1.unidade = i2.unidade;
                    i1.usercol = i2.usercol;
                    i1.validade = i2.validade;
                    i1.venc = i2.venc;
                    n1.itens.Add(i1);
                }
                notasNovas.Add(n1);
            }
            try
            {
                // FileMode.CreateNew below throws if the file still exists, so it is deleted
                // first; a failed delete is swallowed and shows up as that exception instead.
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
            }
            catch { }
            Type x = notasNovas.GetType();
            XmlSerializer serializer = new XmlSerializer(x);
            // FileShare.Read lets other readers open the file while it is being written.
            FileStream filestream = File.Open(nomeArquivo, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
            serializer.Serialize(filestream, notasNovas);
            filestream.Flush();
            filestream.Close();
            filestream.Dispose();
            TryCloseFile();
        }

        public void ReadXml(List<Nota> notas)
        {
            // Opened before the try block, so a missing file throws straight out and there is
            // nothing to close.
            fs = new FileStream(nomeArquivo, FileMode.Open);
            try
            {
                x = new XmlSerializer(notas.GetType());
                // The caller's list is filled with the data read from the file.
                List<Nota> lidas = (List<Nota>)x.Deserialize(fs);
                // The list is cleared only after deserializing succeeds, so a failed read leaves
                // the caller's list as it was.
                notas.Clear();
                notas.AddRange(lidas);
            }
            finally
            {
                fs.Close();
            }
        }

        public List<Nota> ReadXml()
        {
            List<Nota> notas = new List<Nota>();
            fs = new FileStream(nomeArquivo, FileMode.Open);
            try
            {
                x = new XmlSerializer(notas.GetType());
                notas = (List<Nota>)x.Deserialize(fs);
            }
            catch (Exception exc) 
            { 
                // The failure is logged with its stack trace and passed on to the caller.
                Statics.Log.EscreveLog("in ReadXml\n" + exc.Message + "\n" + exc.StackTrace);
                // fs is closed in the finally block before the exception leaves.
                throw exc;
            }
            finally
            {
                fs.Close();
            }
            return notas;
        }

        /**
         * Tenta fechar o arquivo XML
         * */
        public void TryCloseFile()
        {
            // Errors while closing are logged, not thrown, so this method can run after every
            // write without failing it.
            if (strm != null)
            {
                try
                {
                    strm.Close();
                }
                catch (Exception exc)
                {
                    Statics.Log.EscreveLog("in TryCloseFile\n" + exc.Message + "\n" + exc.StackTrace);
                }
            }
            if (fs != null)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception exc)
                {
                    Statics.Log.EscreveLog("in TryCloseFile 2\n" + exc.Message + "\n" + exc.StackTrace);
                }
            }
        }
    }
}
