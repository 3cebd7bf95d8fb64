using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Utils12.Classes
{
    /// <summary>
    /// Criar, alterar, deletar informações em arquivos textos   
    /// </summary>   

    public class ArquivosIO
    {
        /// <summary>
        /// Text-file helper. The constructor makes sure the folder path and the file exist.
        /// </summary>
        private readonly string nomeArquivo;
        private readonly string caminhoarquivo;
        private FileInfo arquivoInfo;
        private StreamWriter strmWriter;
        private FileStream arquivo;

        #region Construtores

        /// <summary>   
        /// Construtor e veirifica se existe o arquivo se não cria ele

        /// </summary>   
        /// <param name="filename">Nome do arquivo</param>   
        public ArquivosIO(string filename, string directory)
        {
            nomeArquivo = filename;
            caminhoarquivo = directory;
            // The name is joined to the directory with no separator added, so the directory must
            // end in one.
            AbreArquivo(directory + filename);
        }

        #endregion



        /// <summary>   
        /// Método para criar arquivo
        /// </summary>   
        /// <param name="nomeArquivo">Nome do arquivo</param>   
        private void CriaArquivo(string nomeArquivo)
        {
            if (caminhoarquivo != null)
            {
                // This first split is overwritten on the next line, so only '\' separates folders.
                // A path using '/' becomes a single segment.
                string[] arr = caminhoarquivo.Split('/');
                arr = caminhoarquivo.Split('\\');
                string dirstr = arr[0] + "/";
                try
                {
                    // Creates each folder level in turn, starting from the first segment (for
                    // example a drive such as "c:").
                    for (int i = 1; i < arr.Length + 1; i++)
                    {
                        if (!Directory.Exists(dirstr))
                            Directory.CreateDirectory(dirstr);
                        if (i < arr.Length)
                            dirstr += arr[i] + "/";
                    }

                }
                catch (Exception e) { MessageBox.Show("Erro ao tentar criar estrutura de pastas!"); }
            }
            arquivo = arquivoInfo.Create();

            // FileInfo.Create throws on failure rather than returning null.
            if (arquivo == null)
            {
                MessageBox.Show("Nao foi possivel criar o arquivo!");
            }

            arquivo.Close();

        }

        /// <summary>   
        /// Método para abrir o arquivo
        /// </summary>   
        /// <param name="nomeArquivo">Nome do arquivo</param>   
        private void AbreArquivo(string nomeArquivo)
        {
            arquivoInfo = new FileInfo(nomeArquivo);
            if (!arquivoInfo.Exists)
                CriaArquivo(nomeArquivo);
        }

       
        /// <summary>
        /// Método para escrever em um arquivo
        /// </summary>
        /// <param name="dados">Linhas a serem escritas</param>
        public bool EscreveLoteEmArquivo(List<string> dados)
        {
            if (arquivoInfo == null)
            {
                CriaArquivo(nomeArquivo);
            }

            // CreateText replaces the file contents, so each batch overwrites the one written
            // before it.
            strmWriter = arquivoInfo.CreateText();
            // Escreve linha a linha no arquivo
            foreach (string linha in dados)
            {
                strmWriter.WriteLine(linha);
            }
            strmWriter.Close();
            return true;
        }
    }
}
