/*
 * Loads, saves and queries a plain "key=value" settings file whose values are kept in public
 * static fields shared by the whole program. carregaConfigs fills the fields from a file, and
 * salvaConfigs writes them back in the same format; booleans are written as "True"/"False", which
 * is exactly what the loader compares against. CarregaConfigEspecifica and appendProperty read or
 * add one key without touching the fields. CheckColVersion ties them together: it stamps the
 * current version into the collector config, writes a temporary copy and rewrites the real file
 * when the stored version differs.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Utils12
{
	public class Configs
	{
		/// <summary>
		/// These fields keep their prior or default values for any key missing from the loaded
		/// file, so a partial file only overrides what it lists.
		/// </summary>
		public static string ipServidor;
		public static int porta;
		public static string exibir_validade;
		public static string separadorImportacao;
		public static string separadorExportacao;

		public static bool impressora_portatil;
		public static bool impressora_bluetooth;
		public static bool impressora_wireless;
		public static bool impressora_servidor;
		public static string nome_impressora;

		public static string ip_impressora;
		public static string porta_impressora;

        public static string modulo_padrao = "";

		public static bool modulo_precos;
		public static bool modulo_notas;
		public static bool modulo_inventario;
		public static bool modulo_confere_notas;
		public static int apenas_cega;
		public static int apenas_or;
		public static int cfgean;

		public static bool modulo_rede;

		public static string versao = "";
        /// <summary>
        /// Starts at 1, the same value the loader falls back to when the "empresa" entry cannot be
        /// parsed.
        /// </summary>
        public static double empresa = 1;

		public static string caminho_envio;

		public static string nome_imp_bluetooth;
		public static string endereco_imp_bluetooth;
		public static string pass_imp_bluetooth;
		public static int somasubstituiPreco;
		public static int somasubstituiNota;
		public static int somasubstituiInventario;
		public static bool validaean13;

		public static void carregaConfigs(string arquivo)
		{
			// Set from Settings before the file check, so it is assigned even when the file does
			// not exist.
			caminho_envio = Settings.PastaArquivo;
			FileInfo file = new FileInfo(arquivo);
			// A missing file leaves every other field unchanged.
			if (!file.Exists) { return; }

			StreamReader sr = file.OpenText();
			// Lines are applied in file order, so when a key appears twice the later line wins;
			// this lets appendProperty override an earlier entry.
			while (!sr.EndOfStream)
			{
				string linha = sr.ReadLine();
				// Blank lines are skipped; unknown keys fall through the switch and are ignored.
				if (linha != "")
				{
					// Only the text before the first '=' is the key and only the text between the
					// first and second '=' is the value, so "a=b=c" yields value "b".
					switch (linha.Split(new Char[] { '=' })[0])
					{
						case "ipServidor":
							{
								try
								{
									// A line such as "ipServidor" with no '=' splits into one
									// element, so index 1 throws and the catch leaves the field
									// unchanged.
									ipServidor = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "porta":
							{
								try
								{
									// If the value is not a valid integer, int.Parse throws and
									// the previous port is kept rather than being reset.
									porta = int.Parse(linha.Split(new Char[] { '=' })[1]);
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "exibir_validade":
							{
								try
								{
									exibir_validade = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
                                break;
							}
						case "separadorImportacao":
							{
								try
								{
									separadorImportacao = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "separadorExportacao":
							{
								try
								{
									separadorExportacao = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "impressora_portatil":
							{
								try
								{
									// Only the exact text "True" gives true; "true", "1" or an
									// empty value all give false.
									impressora_portatil = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "impressora_bluetooth":
							{
								try
								{
									impressora_bluetooth = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "impressora_wireless":
							{
								try
								{
									impressora_wireless = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "nome_impressora":
							{
								try
								{
									nome_impressora = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}

						case "ip_impressora":
							{
								try
								{
									ip_impressora = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "porta_impressora":
							{
								try
								{
									porta_impressora = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}

						case "modulo_inventario":
							{
								try
								{
                                    modulo_inventario = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "modulo_notas":
							{
								try
								{
									modulo_notas = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "modulo_precos":
							{
								try
								{
									modulo_precos = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "modulo_rede":
							{
								try
								{
									modulo_rede = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "nome_imp_bluetooth":
							{
								try
								{
									nome_imp_bluetooth = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "endereco_imp_bluetooth":
							{
								try
								{
									endereco_imp_bluetooth = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "pass_imp_bluetooth":
							{
								try
								{
									pass_imp_bluetooth = linha.Split(new Char[] { '=' })[1];
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "impressora_servidor":
							{
								try
								{
									impressora_servidor = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "somasubstituiPreco":
							{
								try
								{
									somasubstituiPreco = int.Parse(linha.Split(new Char[] { '=' })[1]);
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "somasubstituiNota":
							{
								try
								{
									somasubstituiNota = int.Parse(linha.Split(new Char[] { '=' })[1]);
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "somasubstituiInventario":
							{
								try
								{
									somasubstituiInventario = int.Parse(linha.Split(new Char[] { '=' })[1]);
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "validaean13":
							{
								try
								{
									validaean13 = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
								}
								catch (Exception e)
								{
								}
								break;
							}
                        case "modulo_confere_notas":
                            {
                                try
                                {
                                    modulo_confere_notas = linha.Split(new Char[] { '=' })[1] == "True" ? true : false;
                                }
                                catch (Exception e)
                                {
                                }
                                break;
                            }
                        case "modulo_padrao":
                            {
                                try
                                {
                                    modulo_padrao = linha.Split(new Char[] { '=' })[1];
                                }
                                catch (Exception e)
                                {
                                }
                                break;
                            }
                        case "versaocol":
                            {
                                try
                                {
                                    versao = linha.Split(new Char[] { '=' })[1];
                                }
                                catch (Exception e)
                                {
                                }
                                break;
                            }
						case "apenas_cega":
							{
								try
								{
									// Unlike the int.Parse keys, a non-numeric value here resets
									// the field to 0 instead of keeping the old one.
									if(!int.TryParse(linha.Split(new Char[] { '=' })[1], out apenas_cega)){
										apenas_cega = 0;
									}
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "apenas_or":
							{
								try
								{
									if (!int.TryParse(linha.Split(new Char[] { '=' })[1], out apenas_or))
									{
										apenas_or = 0;
									}
								}
								catch (Exception e)
								{
								}
								break;
							}
						case "cfgean":
							{
								try
								{
									if (!int.TryParse(linha.Split(new Char[] { '=' })[1], out cfgean))
									{
										// An unparsable value falls back to 13 rather than 0.
										cfgean = 13;
									}
								}
								catch (Exception e)
								{
								}
								break;
							}
                        case "empresa":
                            {
                                try
                                {
                                    // Parsed with the current culture; on failure the field
                                    // becomes 1 again.
                                    if (!double.TryParse(linha.Split(new Char[] { '=' })[1], out empresa))
                                    {
                                        empresa = 1;
                                    }
                                }
                                catch (Exception e)
                                {
                                }
                                break;
                            }
					}
				}
			}
			// The reader is only closed here, after the whole file has been read.
			sr.Close();
		}


		public static void salvaConfigs(string arquivo)
		{
			FileInfo file = new FileInfo(arquivo);
			// The StreamWriter constructor creates the file or truncates an existing one, so the
			// file ends up holding only the keys written below.
			using (StreamWriter sw = new StreamWriter(arquivo))
			{
				sw.WriteLine("ipServidor=" + ipServidor);
				sw.WriteLine("porta=" + porta);
				sw.WriteLine("exibir_validade=" + exibir_validade);
				sw.WriteLine("separadorExportacao=" + separadorExportacao);
				sw.WriteLine("separadorImportacao=" + separadorImportacao);

				sw.WriteLine("impressora_portatil=" + impressora_portatil);
				sw.WriteLine("impressora_wireless=" + impressora_wireless);
				sw.WriteLine("impressora_servidor=" + impressora_servidor);
				sw.WriteLine("nome_impressora=" + nome_impressora);
				sw.WriteLine("ip_impressora=" + ip_impressora);
				sw.WriteLine("porta_impressora=" + porta_impressora);

				sw.WriteLine("modulo_precos=" + modulo_precos);
				sw.WriteLine("modulo_notas=" + modulo_notas);
				sw.WriteLine("modulo_inventario=" + modulo_inventario);
				sw.WriteLine("modulo_confere_notas=" + modulo_confere_notas);

				sw.WriteLine("modulo_rede=" + modulo_rede);

				// The send folder is saved under the key "pasta"; carregaConfigs has no case for
				// that key and takes caminho_envio from Settings instead.
				sw.WriteLine("pasta=" + caminho_envio);

				sw.WriteLine("impressora_bluetooth=" + impressora_bluetooth);
				sw.WriteLine("nome_imp_bluetooth=" + nome_imp_bluetooth);
				sw.WriteLine("pass_imp_bluetooth=" + pass_imp_bluetooth);
				sw.WriteLine("endereco_imp_bluetooth=" + endereco_imp_bluetooth);


				sw.WriteLine("somasubstituiPreco=" + somasubstituiPreco);
				sw.WriteLine("somasubstituiInventario=" + somasubstituiInventario);
				sw.WriteLine("somasubstituiNota=" + somasubstituiNota);

				sw.WriteLine("validaean13=" + validaean13);
                sw.WriteLine("modulo_padrao=" + modulo_padrao);

				sw.WriteLine("versaocol=" + versao);

				// These three values are refreshed from CfgModel before being written, so the
				// saved file reflects that source, not what carregaConfigs read. int.TryParse
				// stores 0 on failure, so a non-numeric answer writes 0, even for cfgean.
				int.TryParse(Utils12.ServiceModel.CfgModel.getCfgs(1305), out apenas_cega);
				int.TryParse(Utils12.ServiceModel.CfgModel.getCfgs(1405), out apenas_or);
				int.TryParse(Utils12.ServiceModel.CfgModel.getCfgs(3801), out cfgean);

				sw.WriteLine("apenas_cega=" + apenas_cega);
				sw.WriteLine("apenas_or=" + apenas_or);
				sw.WriteLine("cfgean=" + cfgean);

                sw.WriteLine("empresa=" + empresa);
			}
		}

		public static string CarregaConfigEspecifica(string nome, string arquivo)
		{
            string resultado = "";

			// The file name is resolved relative to Statics.pastaDesktop, unlike carregaConfigs
			// and salvaConfigs, which take a full path.
			FileInfo file = new FileInfo(Statics.pastaDesktop + arquivo);
			// Shows a message box and returns an empty string, which callers cannot tell apart
			// from an absent or empty key.
			if (!file.Exists) { MessageBox.Show("Arquivo de configurações não encontrado!"); return ""; }
			StreamReader sr = file.OpenText();
			// The whole file is scanned without stopping at a match, so the last matching line
			// determines the result.
			while (!sr.EndOfStream)
			{
				string linha = sr.ReadLine();
				if (linha != "")
				{
					if (linha.Split(new Char[] { '=' })[0] == nome)
					{
						try
						{
							// A matching line with no '=' throws here and leaves the previous
							// result, so "versaocol" alone reads as "".
							resultado = linha.Split(new Char[] { '=' })[1];
						}
						catch (Exception e)
						{
						}
					}
				}
			}
			sr.Close();
            return resultado;
		}

		/// <summary>
		/// Appends one "name=value" line only when the file already exists and returns true once it
		/// is written. It does not check for an existing entry, so a repeated key is overridden by
		/// this later line when the file is loaded.
		/// </summary>
		public static bool appendProperty(string name, string value, string arquivo){
			bool resultado = false;

			if(File.Exists(arquivo)){
				using (StreamWriter w = File.AppendText(arquivo)){
					w.WriteLine(name + "=" + value);
					resultado = true;
				}
			}

			return resultado;
		}

		/// <summary>
		/// Whatever the static fields hold at call time is written out, so they should already be
		/// loaded before this runs.
		/// </summary>
		public static void CheckColVersion()
		{
			string versaocol = Configs.CarregaConfigEspecifica("versaocol", "coletor\\config.cfg");
			// When the key is absent or empty, the current version is appended to the collector
			// config.
			if (versaocol == "") Configs.appendProperty("versaocol", Settings.Versao, Statics.pastaDesktop + "coletor\\config.cfg");

			versao = Settings.Versao;
			// The temporary copy is always rewritten with the version set to Settings.Versao.
			Configs.salvaConfigs(Statics.pastaDesktop + "tempcol\\config.cfg");

			// The comparison uses the value read before the append. A file with no version line
			// therefore compares as "" and is rewritten in full whenever Settings.Versao is
			// non-empty. A write failure is ignored.
			if (versaocol != Settings.Versao)
			{
				try
				{
					Configs.salvaConfigs(Statics.pastaDesktop + "coletor\\config.cfg");
				}
				catch
				{
				}
			}
		}
	}
}
