/*
 * Holds four key bindings in static fields, so every caller sees the same values.
 * carregaConfigKeys reads them from configkeys.cfg in Statics.endereco as name=value lines and
 * returns without changing anything when that file is absent. SalvaConfigs writes all four
 * bindings back in the same format, which lets a saved file load again.
 */
namespace UtilsBaseCF12
{
	using System;
	using System.Windows.Forms;
	using System.IO;

	/// <summary>
	/// Descrição resumida de ConfigKeys.
	/// </summary>
	public class ConfigKeys
	{
		public static Keys acao;
		public static Keys segundaAcao;
		public static Keys voltar;
		public static Keys avancar;

		/// <summary>
		/// The text before '=' selects the field, and the text after it is parsed case-sensitively
		/// as a Keys member name; "acao=Enter", for example, sets acao to Keys.Enter. Unknown names
		/// are skipped.
		/// </summary>
		public static void carregaConfigKeys()
		{
            FileInfo arq = new FileInfo(Statics.endereco + "configkeys.cfg");
			if(!arq.Exists)
				return;
			StreamReader strmReader = arq.OpenText();

			while (!strmReader.EndOfStream)
			{
				string linha = strmReader.ReadLine();
				if(linha != "")
				{
					// A known name with no '=' (for example "voltar") throws on index [1] inside
					// the try, so it is logged and the field keeps its previous value, as with any
					// name that fails to parse.
					switch(linha.Split('=')[0])
					{
						case "acao":
							try
							{
								acao = (Keys)Enum.Parse(typeof(Keys), linha.Split('=')[1],false);
							}
							catch(Exception ex)
							{
								Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
							}
							break;
						case "segundaAcao":
							try
							{
								segundaAcao = (Keys)Enum.Parse(typeof(Keys), linha.Split('=')[1],false);
							}
							catch(Exception ex)
							{
								Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
							}
							break;
						case "voltar":
							try
							{
								voltar = (Keys)Enum.Parse(typeof(Keys), linha.Split('=')[1],false);
							}
							catch(Exception ex)
							{
								Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
							}
							break;
						case "avancar":
							try
							{
								avancar = (Keys)Enum.Parse(typeof(Keys), linha.Split('=')[1],false);
							}
							catch(Exception ex)
							{
								Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
							}
							break;
					}
				}
			}
			strmReader.Close();
		}

		public static void SalvaConfigs()
		{
            FileInfo arq = new FileInfo(Statics.endereco + "configkeys.cfg");
			// CreateText overwrites the file. A field that was never loaded holds Keys.None (0)
			// and is saved as "None", which parses back to the same value.
			StreamWriter strmWriter = arq.CreateText();
			strmWriter.WriteLine("acao=" + acao.ToString());
			strmWriter.WriteLine("segundaAcao=" + segundaAcao.ToString());
			strmWriter.WriteLine("voltar=" + voltar.ToString());
			strmWriter.WriteLine("avancar=" + avancar.ToString());
			strmWriter.Close();
		}
	}
}
