// Stand-in for the socket server of the desktop side, which is not in the project: it answers the
// messages of UtilsBaseCF12.Sockets.syncClientSocket ("TIPO;mensagem;<EOF>", one message per
// connection, a reply of at most 1024 bytes, then the client's "#ck!") on 127.0.0.1, from the data
// it is given: a SQLite database in the collector's layout (produtos, notas_saida,
// itens_notas_saida, SUGESTAOPRECO, optionally enderecos) and a folder for the files received.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SocketServer
{
    public class ServidorSocket
    {
        private readonly string banco;
        private readonly string pasta;
        private readonly TcpListener listener;
        private Thread thread;

        /// <param name="porta">port on 127.0.0.1 (0 takes a free one, see Porta)</param>
        /// <param name="banco">SQLite file the answers are read from</param>
        /// <param name="pasta">folder where RARQUIVO files are written</param>
        public ServidorSocket(int porta, string banco, string pasta)
        {
            this.banco = banco;
            this.pasta = pasta;
            listener = new TcpListener(IPAddress.Loopback, porta);
        }

        public int Porta
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Atende);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Atende()
        {
            while (true)
            {
                TcpClient cliente;
                try
                {
                    cliente = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    // No read timeout: like the collector's own client, the message is awaited for as
                    // long as the user takes (e.g. to answer "Pressione OK para realizar o envio!").
                    NetworkStream stream = cliente.GetStream();
                    string mensagem = LeMensagem(stream);
                    byte[] resposta = Encoding.ASCII.GetBytes(Responde(mensagem));
                    stream.Write(resposta, 0, resposta.Length);
                    // The client answers with "#ck!" and closes.
                    try
                    {
                        stream.ReadTimeout = 2000;
                        stream.Read(new byte[16], 0, 16);
                    }
                    catch (IOException) { }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                finally
                {
                    cliente.Close();
                }
            }
        }

        private static string LeMensagem(NetworkStream stream)
        {
            StringBuilder sb = new StringBuilder();
            byte[] buffer = new byte[4096];
            while (sb.ToString().IndexOf("<EOF>", StringComparison.Ordinal) < 0)
            {
                int lidos = stream.Read(buffer, 0, buffer.Length);
                if (lidos <= 0) break;
                sb.Append(Encoding.ASCII.GetString(buffer, 0, lidos));
            }
            string s = sb.ToString();
            int fim = s.IndexOf("<EOF>", StringComparison.Ordinal);
            return fim < 0 ? s : s.Substring(0, fim);
        }

        /// <summary>The reply to one message (without its &lt;EOF&gt;).</summary>
        public string Responde(string mensagem)
        {
            string tipo = mensagem.Split(';')[0];
            if (tipo == "RARQUIVO")
                return RecebeArquivo(mensagem);
            string[] campos = mensagem.TrimEnd(';').Split(';');
            switch (tipo)
            {
                case "CONSULTA_NOTA":
                    return ConsultaNota(campos[1]);
                case "CONSULTA_PRODUTO":
                    return ConsultaProduto(campos[1], false);
                case "ENDERECO":
                    return ConsultaProduto(campos[1], true);
                case "SUGESTAOPRECO":
                    return Sugestao(campos);
                default:
                    return "Nao encontrado;";
            }
        }

        private SQLiteConnection Abre()
        {
            SQLiteConnection con = new SQLiteConnection("Data Source=" + banco + ";Version=3;");
            con.Open();
            return con;
        }

        private static SQLiteCommand Comando(SQLiteConnection con, string sql, params object[] valores)
        {
            SQLiteCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < valores.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, valores[i]);
            return cmd;
        }

        // Separators of the reply may not appear inside a value.
        private static string Limpa(object valor)
        {
            return Convert.ToString(valor, CultureInfo.InvariantCulture).Replace(";", " ").Replace("(", " ").Replace("{", " ").Replace(",", " ").Replace("/", " ");
        }

        /// <summary>
        /// "tipo_valor" or "tipo_valor1:valor2": the outgoing invoices of that tipo_registro whose
        /// number or CNPJ is the value (both, with two values), as
        /// "NOTAE;tipo{numero{cnpj(...;ean,descricao,qtde(...;", or "NOTANE;" when none.
        /// </summary>
        private string ConsultaNota(string consulta)
        {
            int sep = consulta.IndexOf('_');
            string tipo = consulta.Substring(0, sep);
            string[] valores = consulta.Substring(sep + 1).Split(':');
            List<string> notas = new List<string>();
            List<string> itens = new List<string>();
            using (SQLiteConnection con = Abre())
            {
                SQLiteCommand cmd = valores.Length == 1
                    ? Comando(con, "SELECT numero, cnpj FROM notas_saida WHERE tipo_registro = @p0 AND (numero = @p1 OR cnpj = @p1) ORDER BY numero", tipo, valores[0])
                    : Comando(con, "SELECT numero, cnpj FROM notas_saida WHERE tipo_registro = @p0 AND ((cnpj = @p1 AND numero = @p2) OR (cnpj = @p2 AND numero = @p1)) ORDER BY numero", tipo, valores[0], valores[1]);
                List<string> numeros = new List<string>();
                using (SQLiteDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        numeros.Add(Convert.ToString(r[0], CultureInfo.InvariantCulture));
                        notas.Add(tipo + "{" + Limpa(r[0]) + "{" + Limpa(r[1]));
                    }
                }
                foreach (string numero in numeros)
                {
                    using (SQLiteDataReader r = Comando(con, "SELECT I.ean, P.DESCR, I.qtde FROM itens_notas_saida I LEFT JOIN produtos P ON P.EAN = I.ean WHERE I.numeronota = @p0 ORDER BY I.id", numero).ExecuteReader())
                    {
                        while (r.Read())
                            itens.Add(Limpa(r[0]) + "," + Limpa(r[1]) + "," + Convert.ToDecimal(r[2]).ToString("0.###", CultureInfo.InvariantCulture));
                    }
                }
            }
            if (notas.Count == 0)
                return "NOTANE;";
            return "NOTAE;" + string.Join("(", notas.ToArray()) + ";" + string.Join("(", itens.ToArray()) + ";";
        }

        /// <summary>
        /// A product by EAN as "Encontrado;ean;descricao;preco;validade;qtde;end1/end2";
        /// "Nao encontrado;" (product) or "NOADDRESS;" (address query) when there is none.
        /// </summary>
        private string ConsultaProduto(string ean, bool endereco)
        {
            using (SQLiteConnection con = Abre())
            {
                string linha = null;
                using (SQLiteDataReader r = Comando(con, "SELECT EAN, DESCR, PRECO, VALIDADE, QTDE FROM produtos WHERE EAN = @p0", ean).ExecuteReader())
                {
                    if (r.Read())
                    {
                        string preco = r.IsDBNull(2) ? "" : Convert.ToDecimal(r[2]).ToString("0.00", new CultureInfo("pt-BR"));
                        string qtde = r.IsDBNull(4) ? "" : Convert.ToDecimal(r[4]).ToString("0.###", new CultureInfo("pt-BR"));
                        linha = "Encontrado;" + Limpa(r[0]) + ";" + Limpa(r[1]) + ";" + preco + ";" + Limpa(r[3]) + ";" + qtde;
                    }
                }
                List<string> enderecos = new List<string>();
                bool temTabela = Convert.ToInt32(Comando(con, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'enderecos'").ExecuteScalar()) > 0;
                if (linha != null && temTabela)
                {
                    using (SQLiteDataReader r = Comando(con, "SELECT * FROM enderecos WHERE EAN = @p0", ean).ExecuteReader())
                    {
                        while (r.Read())
                            enderecos.Add(Limpa(r[1]));
                    }
                }
                if (linha == null)
                    return endereco ? "NOADDRESS;" : "Nao encontrado;";
                if (endereco && enderecos.Count == 0)
                    return "NOADDRESS;";
                return linha + ";" + string.Join("/", enderecos.ToArray()) + ";";
            }
        }

        /// <summary>"SUGESTAOPRECO;ean;preco;usuario;coletor" is stored in SUGESTAOPRECO.</summary>
        private string Sugestao(string[] campos)
        {
            try
            {
                using (SQLiteConnection con = Abre())
                {
                    Comando(con, "INSERT INTO SUGESTAOPRECO (EAN, SUGESTAO, DATA, COLETOR, USUARIOCOLETOR) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        campos[1], decimal.Parse(campos[2], CultureInfo.InvariantCulture), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), campos[4], long.Parse(campos[3])).ExecuteNonQuery();
                }
                return "SUGERIDO;";
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return "NSUGERIDO;";
            }
        }

        /// <summary>
        /// "RARQUIVO;tipo;caminho;nome;conteudo": the file is written under the folder given (the
        /// collector's caminho_envio names a folder of the desktop machine).
        /// </summary>
        private string RecebeArquivo(string mensagem)
        {
            try
            {
                string[] campos = mensagem.Split(new char[] { ';' }, 5);
                string nome = Path.GetFileName(campos[3].Replace('\\', '/'));
                Directory.CreateDirectory(pasta);
                File.WriteAllText(Path.Combine(pasta, nome), campos[4], Encoding.ASCII);
                return "SUCESSOARQ;";
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return "ERRARQUIVO;";
            }
        }
    }

    public static class Program
    {
        /// <summary>SocketServer.exe porta banco.s3db pasta</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("uso: SocketServer.exe <porta> <banco.s3db> <pasta>");
                return 1;
            }
            ServidorSocket servidor = new ServidorSocket(int.Parse(args[0]), args[1], args[2]);
            servidor.Start();
            Console.WriteLine("Ouvindo em 127.0.0.1:" + servidor.Porta);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
