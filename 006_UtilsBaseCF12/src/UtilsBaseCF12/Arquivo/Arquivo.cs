/*
 * Keeps records as lines of a text file, where each line is split on Configs.separadorExportacao
 * and the column at index campoCodigo acts as the key. The constructor creates the file if it is
 * missing. Each operation opens and closes its own reader or writer, so no stream stays open
 * between calls. Edits and removals read the whole file into memory, drop blank lines and rewrite
 * the file with CreateText. Lookups scan from the top and compare the key column by exact string
 * equality.
 */
namespace UtilsBaseCF12.Arquivo
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;

	public class Arquivo
	{
		readonly string nomeArquivo = null;
		private FileInfo arquivoInfo = null;
		private FileStream arquivo = null;
		private StreamReader strmReader;
		private StreamWriter strmWriter;
		readonly List<string> linhas = null;
		/// <summary>
		/// Zero-based index of the key column; a non-blank line with fewer fields than this makes
		/// the split-and-index comparisons throw IndexOutOfRangeException.
		/// </summary>
		readonly int campoCodigo = 0;

		public Arquivo(string nome, int campoCodigo)
		{
			// AbreArquivo works from its own parameter, so it can run before nomeArquivo is
			// assigned.
			this.AbreArquivo(nome);
			nomeArquivo = nome;
			this.campoCodigo = campoCodigo;
		}

		public static bool VerificaArquivo(string nome)
		{
			FileInfo arq = new FileInfo(nome);
			if (arq.Exists)
				return true;
			return false;
		}

		/// <summary>
		/// Create makes an empty file, and closing it at once leaves it free for the later
		/// CreateText, AppendText and OpenText calls.
		/// </summary>
		private void CriaArquivo(string nomeArquivo)
		{
			arquivo = arquivoInfo.Create();
			if (arquivo == null)
			{
				MessageBox.Show("Nao foi possivel criar o arquivo!");
				Application.DoEvents();
				Application.Exit();
			}
			arquivo.Close();
		}

		private void AbreArquivo(string nomeArquivo)
		{
			arquivoInfo = new FileInfo(nomeArquivo);
            if (!arquivoInfo.Exists)
				CriaArquivo(nomeArquivo);
		}

		public bool EscreveLoteEmArquivo(List<string> dados)
		{
			if (arquivoInfo == null)
				CriaArquivo(nomeArquivo);

			// CreateText truncates, so the file ends up holding only what this call writes.
			this.strmWriter = arquivoInfo.CreateText();
            // For names containing "#PC" and ending in ".txt", a header line "date$machine
            // key$user id" is written before the data lines.
            if (nomeArquivo.Contains("#PC") && nomeArquivo.EndsWith(".txt"))
                this.strmWriter.WriteLine(Statics.GetData(true) + '$' + RegGuid.MachineKey() + '$' + Statics.userid);
            bool autosave = false;
            if (nomeArquivo.Contains("#E") && nomeArquivo.EndsWith(".txt"))
                autosave = true;
			// One line per string; an empty list leaves the file empty, or holding just the
			// header.
			foreach (string linha in dados)
				this.strmWriter.WriteLine(linha);
            
            this.strmWriter.Close();
            
            return true;
		}
        public bool EscreveRegistro(string dados)
		{
			List<StringBuilder> linhasArq = new List<StringBuilder>();
            if (arquivoInfo == null)
                CriaArquivo(nomeArquivo);
            linhasArq.Add(new StringBuilder(dados));
            // Appends at the end without reading the file, so a line with the same key as an
            // existing one is added as well.
            this.strmWriter = arquivoInfo.AppendText();
            this.strmWriter.WriteLine(dados);            
            this.strmWriter.Close();
            return true;
		}

		/// <summary>
		/// Every line whose key column equals the key of novosDados is replaced by novosDados. For
		/// example, with separator ';' and campoCodigo 0, passing "12;Caneta" turns "12;Lapis" into
		/// "12;Caneta" and keeps "13;Borracha". If nothing matches, novosDados is not added, and
		/// the file is rewritten without its blank lines.
		/// </summary>
		public bool EditaRegistro(string novosDados)
		{
			List<StringBuilder> linhasArq = new List<StringBuilder>();

			if (arquivoInfo == null)
			{
				CriaArquivo(nomeArquivo);
				return false;
			}
			else
			{
				this.strmReader = arquivoInfo.OpenText();
				while (!strmReader.EndOfStream)
				{
					string linha = this.strmReader.ReadLine();
					if (linha != "")
					{
						string[] conteudo = linha.Split(Configs.separadorExportacao.ToCharArray());
						string[] trocarConteudo = novosDados.Split(Configs.separadorExportacao.ToCharArray());
						if (conteudo[campoCodigo] == trocarConteudo[campoCodigo])
						{
							StringBuilder conteudoRetorno = new StringBuilder();
							conteudoRetorno.Append(novosDados);
							linhasArq.Add(conteudoRetorno);
						}
						else
						{
							StringBuilder conteudoRetorno = new StringBuilder();
							conteudoRetorno.Append(linha);
							linhasArq.Add(conteudoRetorno);
						}
					}
				}
				// The reader must be closed before CreateText reopens the same file for
				// truncation.
				this.strmReader.Close();
				this.strmWriter = arquivoInfo.CreateText();
				foreach (StringBuilder novaLinha in linhasArq)
					this.strmWriter.WriteLine(novaLinha.ToString());
				this.strmWriter.Close();
                return true;
			}
        }

		/// <summary>
		/// Keeps only the lines whose key differs from codigo, so every matching line is removed
		/// and blank lines are dropped.
		/// </summary>
		public void RemoverCodigo(string codigo)
		{
			List<StringBuilder> linhasArq = new List<StringBuilder>();

			if (arquivoInfo == null)
				CriaArquivo(nomeArquivo);
			else
			{
				this.strmReader = arquivoInfo.OpenText();
				while (!strmReader.EndOfStream)
				{
					string linha = this.strmReader.ReadLine();
					if (linha != "")
					{
						string[] conteudo = linha.Split(Configs.separadorExportacao.ToCharArray());
						if (conteudo[campoCodigo] != codigo)
						{
							StringBuilder conteudoRetorno = new StringBuilder();
							conteudoRetorno.Append(linha);
							linhasArq.Add(conteudoRetorno);
						}
					}
				}
				this.strmReader.Close();
				this.strmWriter = arquivoInfo.CreateText();
				foreach (StringBuilder novaLinha in linhasArq)
					this.strmWriter.WriteLine(novaLinha.ToString());
				this.strmWriter.Close();
			}
		}

		/// <summary>
		/// Returns the first line whose key column equals codigo, closing the reader before it
		/// returns; returns null when nothing matches.
		/// </summary>
		public string ConsultaCodigo(string codigo)
		{
			if (arquivoInfo == null)
			{
				CriaArquivo(nomeArquivo);
				return null;
			}
			else
			{
				if (this.linhas == null || this.linhas.Count == 0)
				{
					this.strmReader = arquivoInfo.OpenText();
					while (!strmReader.EndOfStream)
					{
						string linha = this.strmReader.ReadLine();
						if (linha != "")
						{
							string[] item = linha.Split(Configs.separadorExportacao.ToCharArray());
							if (item[campoCodigo] == codigo)
							{
								this.strmReader.Close();
								return linha;
							}
						}
					}
					if (this.linhas != null)
						this.linhas.Add(this.strmReader.ReadLine());
					this.strmReader.Close();
				}

				foreach (string linha in linhas ?? new List<string>())
				{
					if (linha != "")
					{
						string[] item = linha.Split(Configs.separadorExportacao.ToCharArray());
						if (item[campoCodigo] == codigo)
							return linha;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Matches on the campoCod argument instead of the instance key column and collects every
		/// matching line; the list is empty when none match.
		/// </summary>
		public List<StringBuilder> PegaDadosCodigo(string codigo, int campoCod)
		{
			List<StringBuilder> codigos = new List<StringBuilder>();
			if (arquivoInfo == null)
			{
				CriaArquivo(nomeArquivo);
				return codigos;
			}
			else
			{
				this.strmReader = arquivoInfo.OpenText();
				while (!strmReader.EndOfStream)
				{
					string linha = this.strmReader.ReadLine();
					if (linha != "")
					{
						string[] conteudo = linha.Split(Configs.separadorExportacao.ToCharArray());
						if (conteudo[campoCod] == codigo)
						{
							StringBuilder dados = new StringBuilder();
							dados.Append(linha);
							codigos.Add(dados);
						}
					}
				}
				this.strmReader.Close();
			}
			return codigos;
		}
	}
}
