using System.IO;
using UtilsBaseCF12;
using UtilsBaseCF12.Sockets;

namespace CysaVoCol.Classes
{
    /// <summary>
    /// Sends one of the program's text files (inventory, exchange, labels, competitor prices,
    /// suggestions) to the server's folder (Configs.caminho_envio) in a RARQUIVO message. The file
    /// stays where it is: the callers move it into "enviados", which is created here when missing.
    /// </summary>
    public class UploadFile
    {
        /// <param name="arquivo">file name in the program folder, or a full path</param>
        public static bool EnviaArquivo(string arquivo)
        {
            string caminho = Path.IsPathRooted(arquivo) ? arquivo : Constantes.EnderecoPrograma + arquivo;
            string pasta = Path.GetDirectoryName(caminho);
            string enviados = Path.Combine(pasta, "enviados");
            if (!Directory.Exists(enviados)) Directory.CreateDirectory(enviados);
            // The file is "moved" onto itself, so syncClientSocket leaves it in place.
            return syncClientSocket.EnviaArquivo(Path.GetFileName(caminho), caminho, Configs.caminho_envio, TipoArquivo(Path.GetFileName(caminho)), caminho, pasta);
        }

        // The same prefixes the desktop program sorts the collector's files by.
        private static string TipoArquivo(string nome)
        {
            if (nome.StartsWith("#E")) return Constantes.Etiquetas;
            if (nome.StartsWith("#PC")) return Constantes.Concorrencia;
            if (nome.StartsWith("#S")) return "S";
            if (nome.StartsWith("#TR")) return Constantes.Troca;
            return Constantes.Inventario;
        }
    }
}
