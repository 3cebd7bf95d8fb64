/*
 * Sends requests to a configured TCP server and turns each reply into static fields. EnviaGeral
 * and EnviaArquivo share one static socket: StartClient creates and connects it, Send or SendFile
 * writes a semicolon-separated request ending in <EOF>, and ReceiveConsulta reads one reply.
 * ReceiveConsulta parses the reply's first field into results such as preco, Descricao, enderecos
 * or ArquivoEnviado, then sends #ck! and closes the socket. Afterwards sender is set to null, so
 * the next request builds a new socket. consultaProd, set per request, chooses a 1- or 10-second
 * reply wait, and cont counts retries in EnviaGeral.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;
using UtilsBaseCF12;

namespace UtilsBaseCF12.Sockets 
{
    public class syncClientSocket
    {
        /// <summary>
        /// Reuses sender when it is not null, otherwise creates a socket, then tries to connect
        /// with a 30-second limit. Connection failures are logged and swallowed, so the socket is
        /// returned even when unconnected and callers must check Connected. If ipServer cannot be
        /// parsed, the outer catch logs it and whatever sender held is returned, which may be null.
        /// </summary>
        public static Socket StartClient()
        {
            try
            {
                IPAddress ipAddress = IPAddress.Parse(ipServer);
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

                if (sender == null)
                {
                    log.EscreveLog("Creating Client");
                    sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    sender.Poll(30000, SelectMode.SelectRead);
                }

                try
                {
                    ConnCli(sender,remoteEP,30000);
                    log.EscreveLog("Socket connected to" + sender.RemoteEndPoint.ToString());
                }
                catch (ArgumentNullException ane)
                {
                    log.EscreveLog("ArgumentNullException(" + ipServer + ":" + port + "): " + ane.Message);
                }
                catch (SocketException se)
                {
                    log.EscreveLog("SocketException (" + ipServer + ":" + port + "): " + se.Message);
                }
                catch (Exception e)
                {
                    log.EscreveLog("Unexpected exception (" + ipServer + ":" + port + "): " + e.Message);
                }

            }
            catch (Exception e)
            {
                log.EscreveLog(e.Message);
            }
            return (sender);
        }
        /// <summary>
        /// Starts an asynchronous connect and waits up to timeout milliseconds. If it has not
        /// finished, the socket is closed and an ApplicationException is thrown, which
        /// StartClient's general catch logs.
        /// </summary>
        private static void ConnCli(Socket socket, EndPoint endpoint, int timeout)
        {
            IAsyncResult result = socket.BeginConnect(endpoint, null, null);

            bool success = result.AsyncWaitHandle.WaitOne(timeout, true);
            if (!success)
            {
                socket.Close();
                throw new ApplicationException("Failed to connect server.");
            }
        }

        /// <summary>
        /// Product lookup: consultaProd becomes true, so the reply is awaited for only 1 second.
        /// Errors are logged and rethrown as a new Exception that carries only the message.
        /// </summary>
        public static void EnviaMensagemConsultaProduto(string mensagem)
        {
            
            try
            {
                EnviaGeral("CONSULTA_PRODUTO", mensagem);
            }
            catch (Exception e)
            {
                log.EscreveLog("Erro ao enviar mensagem: " + e.Message + "\n" + e.StackTrace);
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Same as the product lookup but with the ENDERECO type, which is not in the short-wait
        /// list and so waits 10 seconds.
        /// </summary>
        public static void EnviaMensagemConsultaEndereco(string mensagem)
        {
            try
            {
                EnviaGeral("ENDERECO", mensagem);
            }
            catch (Exception e)
            {
                log.EscreveLog("Erro ao enviar mensagem: " + e.Message + "\n" + e.StackTrace);
                throw new Exception(e.Message);
            }
        }

        public static void EnviaGeral(string tipoConsulta, string mensagem)
        {
            try
            {
                // Lookup, validation and price-suggestion requests wait 1 second for a reply; all
                // other types wait 10 seconds.
                consultaProd = (tipoConsulta == "CONSULTA_PRODUTO"
                    || tipoConsulta == "VALIDACAO"
                    || tipoConsulta == "SUGESTAOPRECO");
                sender = StartClient();
                if (sender != null)
                {
                    
                    if (!sender.Connected)
                    {
                        log.EscreveLog(DateTime.Now.ToShortTimeString() + " : Erro de conexão", 0);
                        throw new Exception("Erro de conexão!");
                    }
                    else
                    {
                        try
                        {
                            // The message of a VALIDACAO request is masked in the log; only the
                            // type is written in clear.
                            log.EscreveLog("Sending string: " + tipoConsulta + ";" + (tipoConsulta == "VALIDACAO" ? "***" : mensagem));
                            // Wire format is type;message;<EOF>; for example, type ENDERECO with
                            // message A12 is sent as ENDERECO;A12;<EOF>.
                            Send(sender, tipoConsulta + ";" + mensagem + ";<EOF>");
                        }
                        catch (Exception e)
                        {
                            log.EscreveLog("Erro enviar mensagem: " + e.Message + "\n" + e.StackTrace);
                            throw new Exception(e.Message);
                        }

                        // A CONN request only sends: no reply is read, and sender keeps the open
                        // socket for the next call.
                        if (tipoConsulta == "CONN")
                            return;
                        try
                        {
                            ReceiveConsulta(sender);
                            // After a completed exchange the socket reference is dropped and the
                            // retry count cleared; ReceiveConsulta has closed the socket except on
                            // its m_bSelecaoItens path.
                            response = "";
                            sender = null;
                            cont = 0;
                        }
                        catch (Exception e)
                        {
                            log.EscreveLog("Erro receber mensagem: " + e.Message + "\n" + e.StackTrace);
                            throw new Exception(e.Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure drops the socket, shutting it down first if it is still connected,
                // so the retry starts from a fresh one.
                if (sender != null)
                {
                    log.EscreveLog("Client Shutdowning " + e.Message + "\n" + e.StackTrace);
                    if (sender.Connected)
                        sender.Shutdown(SocketShutdown.Both);
                    sender = null;
                }

                try
                {
                    log.EscreveLog("Retrying connection to send string");
                    // cont counts attempts across the recursion. The first failure makes it 1 and
                    // retries, the second makes it 2 and retries, and the third makes it 3 and
                    // throws, so a request is tried three times. It is reset only after a
                    // successful receive.
                    cont++;
                    if (cont < 3)
                        EnviaGeral(tipoConsulta, mensagem);
                    else
                        throw new Exception(e.Message);
                }
                catch (Exception ex)
                {
                    // Exceptions from the recursive call, or the final one, are rethrown with only
                    // their message.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Uploads a local file and returns true only when the server answers SUCESSOARQ; in that
        /// case the local file is then moved to destinoArquivoEnviado. Other paths show or log the
        /// error and return false, and there is no retry.
        /// </summary>
        public static bool EnviaArquivo(string nomeArquivo, string caminhoArquivo, string caminhoServidor, string tipoArquivo,
            string destinoArquivoEnviado, string diretorioDestino)
        {
            // Cleared first so that a result from an earlier upload cannot be returned.
            ArquivoEnviado = false;
            // A file upload waits for its reply as long as the other non-lookup requests.
            consultaProd = false;
            // A missing local file returns false without connecting.
            if (File.Exists(caminhoArquivo) == false)
                return ArquivoEnviado;

            try
            {
                sender = StartClient();
                if (sender != null)
                {
                    if (!sender.Connected)
                    {
                        // A socket whose connection failed cannot connect again: the next send makes a new one.
                        sender = null;
                        return ArquivoEnviado;
                    }
                    else
                    {

                        try
                        {
                            // The send waits until the user dismisses this message box.
                            MessageBox.Show("Pressione OK para realizar o envio!");
                            log.EscreveLog("Sending File: " + caminhoArquivo + nomeArquivo);

                            SendFile(sender, new FileInfo(caminhoArquivo), nomeArquivo, caminhoServidor, tipoArquivo);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("Erro ao realizar envio!");
                            log.EscreveLog(DateTime.Now.ToShortTimeString() + " : " + e.Message + "\n" + e.StackTrace, 0);
                            return ArquivoEnviado;
                        }
                        try
                        {
                            ReceiveConsulta(sender);
                            // ReceiveConsulta sets ArquivoEnviado when the first reply field is
                            // SUCESSOARQ.
                            if (ArquivoEnviado)
                            {
                                try
                                {
                                    if (!Directory.Exists(diretorioDestino))
                                        Directory.CreateDirectory(diretorioDestino);
                                    // A failed create or move is shown and logged, but the success
                                    // message still follows and true is returned.
                                    File.Move(caminhoArquivo, destinoArquivoEnviado);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show("Erro ao criar/mover arquivo no coletor!\n\n" + e.Message + "\n" + e.StackTrace);
                                    log.EscreveLog(DateTime.Now.ToShortTimeString() + " : Erro ao criar/mover arquivo no coletor!", 0);
                                }

                                MessageBox.Show("Arquivo enviado para o servidor!");
                                log.EscreveLog(DateTime.Now.ToShortTimeString() + " : Arquivo enviado para o servidor!", 0);
                            }
                            else
                            {
                                MessageBox.Show("Não foi possível realizar o envio para o servidor!\nVerifique o sinal do coletor e se está conectado a rede!");
                                log.EscreveLog(DateTime.Now.ToShortTimeString() + " : Não foi possível realizar o envio para o servidor!", 0);
                            }
                            response = "";
                            sender = null;
                            return ArquivoEnviado;
                        }
                        catch (Exception e)
                        {
                            log.EscreveLog(DateTime.Now.ToShortTimeString() + " : " + e.Message, 0);
                            sender = null;
                        }
                        return ArquivoEnviado;
                    }
                }
            }
            catch (Exception)
            {
                if (sender != null)
                {
                    if (sender.Connected)
                        sender.Shutdown(SocketShutdown.Both);
                    sender = null;
                }
                return ArquivoEnviado;
            }
            return ArquivoEnviado;
        }

        /// <summary>
        /// Reads the whole file as text and sends it in one message,
        /// RARQUIVO;tipo;caminhoServidor;nome;contents&lt;EOF&gt;, with no separator before
        /// &lt;EOF&gt;. ASCII encoding turns any non-ASCII character into '?'. The bytes go out
        /// through the shared sender field, and send errors are logged, not rethrown, so
        /// EnviaArquivo goes on to wait for a reply.
        /// </summary>
        private static void SendFile(Socket client2, FileInfo arquivo, string nomeArquivo, string caminhoServidor, string tipoArquivo)
        {
            StreamReader sr = arquivo.OpenText();
            byte[] msg = Encoding.ASCII.GetBytes("RARQUIVO;" + tipoArquivo + ";" + caminhoServidor + ";" + nomeArquivo + ";" + sr.ReadToEnd() + "<EOF>");
            sr.Close();
            try
            {
                int bytesSent = sender.Send(msg);
            }catch(Exception e)
            {
                log.EscreveLog("Erro cruel: " + e.Message + "\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// One Socket.Send call with the ASCII bytes of the message; errors propagate to the
        /// caller.
        /// </summary>
        private static void Send(Socket sender, String mensagem)
        {
            byte[] msg = Encoding.ASCII.GetBytes(mensagem);
            int bytesSent = sender.Send(msg);
        }

        /// <summary>
        /// Raw text of the last reply. ReceiveConsulta later replaces it with just the first field,
        /// unless it returns early.
        /// </summary>
        public static string Resultado;

        private static void ReceiveConsulta(Socket sender)
        {
            // Poll takes microseconds, so 1000000 gives the 1-second wait for lookups and 10000000
            // the 10-second wait for other requests.
            int tempo = 1000000;/**tempo de 1 segundo*/
            if (!consultaProd)
                tempo = 10000000;/**tempo de 10 segundos*/
            byte[] bytes = new byte[1024];
            int bytesRec = 0;
            if (sender.Poll(tempo, SelectMode.SelectRead))
            {
                // A single Receive of at most 1024 bytes; a longer reply is cut at that size and
                // the rest is not read.
                bytesRec = sender.Receive(bytes);
                Resultado = Encoding.ASCII.GetString(bytes, 0, bytesRec);
                log.EscreveLog("Consulta recebida: " + Resultado);
            }
            else
            {
                // On timeout a reply is built locally, and bytesRec is set to 1 so that it goes
                // through the parser. Split on ';' it gives Lentidao, 0000000000000, Demora na
                // Comunicação, --,-- and two empty fields, so a lookup gets preco --,-- and that
                // description.
                Resultado = "Lentidao;0000000000000;Demora na Comunicação;--,--;;";
                bytesRec = 1;
                log.EscreveLog("Servidor não responde no tempo hábil!");
            }
            
            try
            {
                // A reply of zero bytes skips parsing and goes straight to closing the connection.
                if (bytesRec > 0)
                {
                    receiveDone.Set();
                    string[] stArrayResult = Resultado.Split(';');
                    log.EscreveLog("Call back complete: " + stArrayResult[0]);
                    // The first field selects the reply kind; an unknown kind changes no result
                    // field.
                    switch (stArrayResult[0])
                    {
                        /**PADRÕES*/
                        case "Nao encontrado":
                        Descricao = "";
                            // The message box appears only while NaoExibeMensagemErro is true, and
                            // the flag is set back to true afterwards, so clearing it hides just
                            // the next not-found or disconnected message.
                            if(NaoExibeMensagemErro)
                                MessageBox.Show("Não encontrado!");
                        NaoExibeMensagemErro = true;
                            break;
                        case "Servidor desconectado":
                        Descricao = "";
                            if(NaoExibeMensagemErro)
                                MessageBox.Show("Servidor Desconectado!");
                            NaoExibeMensagemErro = true;
                            break;
                        // Field 2 is the description and field 3 the price; field 1 is not read
                        // here. For Encontrado;x;Arroz;9,90;v;5;A1/B2, preco is 9,90, Descricao is
                        // Arroz, validade is v, qtde is 5 and enderecos holds A1 and B2.
                        case "Encontrado":
                            preco = stArrayResult[3];
                            Descricao = stArrayResult[2];
                            // A reply that ends at the expiry field leaves the quantity empty.
                            if (stArrayResult.Length > 4)
                            {
                                validade = stArrayResult[4];
                                qtde = stArrayResult.Length > 5 ? stArrayResult[5] : "";
                                // Without a seventh field, enderecos keeps the value from an
                                // earlier reply.
                                if (stArrayResult.Length > 6)
                                {
                                    String[] stArrayEnderecos = stArrayResult[6].Split('/');
                                    enderecos = stArrayEnderecos;
                                }
                            }
                            else
                                validade = qtde = "";
                            break;
                        case "Lentidao":
                            // For lookups the timeout reply fills preco and Descricao; for other
                            // requests it is treated as a slow print, and the print callback is
                            // still told it succeeded.
                            if(consultaProd)
                            {
                                preco = stArrayResult[3];
                                Descricao = stArrayResult[2];
                            }
                            else
                            {
                                MessageBox.Show("LENTIDÃO NA IMPRESSÃO! CONFIRA NA IMPRESSORA");
                                onPrintOk(true);
                            }
                            break;

                        case "BI":
                            Descricao = "";
                            break;

                        case "EncontradoDesc":
                            Descricao = stArrayResult[2];
                            break;

                        /**DE IMPRESSAO*/
                        case "CONCLUIDO":
                            break;
                        // CONCLUIDOI reports a finished print to the user and to the PrintOk
                        // subscriber, while CONCLUIDO changes nothing.
                        case "CONCLUIDOI":
                            MessageBox.Show("Impressão concluída...");
                            onPrintOk(true);
                            break;
                        case "ERRO":
                            MessageBox.Show("ERRO DE IMPRESSÃO!");
                            onPrintOk(false);
                            break;
                        case "ERRARQUIVO":
                            MessageBox.Show("Erro ao enviar arquivo!");
                            break;
                        case "SUCESSOARQ":
                            ArquivoEnviado = true;
                            break;
                        /**CONSULTA NOTAS*/
                        case "NOTAE":
                            // hashNotas is rebuilt on each NOTAE reply, with one entry per item
                            // string.
                            hashNotas = new List<String>();
                            // The notes ("tipo{numero{cnpj") arrive in the second field and their
                            // items ("ean,descricao,qtde") in the third, each list separated by "(".
                            arrayNotas = stArrayResult[1].Split('(');
                            String[] stArray = stArrayResult[2].Split('(');
                            foreach (String s in stArray)
                            {
                                hashNotas.Add(s);
                            }
                            break;
                        case "NOTANE":
                            // hashNotas becomes null, while arrayNotas keeps its previous value.
                            hashNotas = null;
                            MessageBox.Show("Nenhuma nota encontrada com os dados informados!");
                            break;
                        /**VALIDACAO DE SENHA*/
                        case "VALIDADO":
                            // Throwing here sends control to the catch below, which closes the
                            // connection and returns with Resultado still holding the full raw
                            // reply.
                            throw new Exception("teste de socket");

                        case "SUGERIDO":
                            MessageBox.Show("Sugestão enviada com Sucesso!");
                            sugerido = true;
                            break;

                        case "NSUGERIDO":
                            MessageBox.Show("Falha na sugestão on-line!");
                            sugerido = false;
                            break;

                        case "NOADDRESS":
                            enderecos = null;
                            break;
                    }
                    // When m_bSelecaoItens is set, the method returns before SendKillConn, leaving
                    // the connection open and Resultado unchanged.
                    if (m_bSelecaoItens)
                    {
                        return;
                    }
                    // Resultado is reduced to the status word, so a reply starting
                    // Encontrado;x;Arroz leaves just Encontrado.
                    Resultado = stArrayResult[0];
                }
            }
            catch (Exception e)
            {
                // Any error while parsing, such as a reply with fewer fields than its kind reads,
                // is logged; the connection is still ended and receiveDone is set.
                log.EscreveLog(e.Message + "_" + e.Message + "\n" + e.StackTrace);
                SendKillConn(sender);
                receiveDone.Set();
                return;
            }
            SendKillConn(sender);
        }
        /// <summary>
        /// Subscribers receive true when a print is reported done or slow, and false on a print
        /// error.
        /// </summary>
        public delegate void DelegatePrint(bool status);
        public static DelegatePrint PrintOk;
        /// <summary>
        /// The delegate is copied to a local before the null check; ImpressaoConcluida is updated
        /// only when there is a subscriber.
        /// </summary>
        protected static void onPrintOk(bool status)
        {
            DelegatePrint evento = syncClientSocket.PrintOk;
            if (evento != null)
            {
                syncClientSocket.ImpressaoConcluida = status; 
                evento(status);
            }
        }
        /// <summary>
        /// Sends the #ck! marker, then shuts down and closes the socket. It always returns true,
        /// and a failed send throws before the close.
        /// </summary>
        private static bool SendKillConn(Socket sender)
        {
            byte[] msg = Encoding.ASCII.GetBytes("#ck!");
            int bytesSent = sender.Send(msg);

            sender.Shutdown(SocketShutdown.Both);
            sender.Close();
            return true;
        }
        /// <summary>
        /// The one socket shared by every request; null means the next StartClient creates a new
        /// one.
        /// </summary>
        static Socket sender = null;
        /// <summary>
        /// Set per request; true selects the 1-second reply wait and the lookup handling of
        /// Lentidao replies.
        /// </summary>
        private static bool consultaProd = false;
        /// <summary>
        /// Retry counter for EnviaGeral.
        /// </summary>
        static int cont = 0;

        /// <summary>
        /// Port and server address are copied from Configs when the class is first used; since they
        /// are public, a later assignment takes effect at the next StartClient.
        /// </summary>
        public static int port = Configs.porta;
        /// <summary>
        /// First address that the local host name resolves to, computed when the class is
        /// initialized.
        /// </summary>
        public static string m_ipClient = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
        public static string ipServer = Configs.ipServidor;

        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        private static ManualResetEvent sendDone = new ManualResetEvent(false);
        /// <summary>
        /// Set each time a reply is parsed or parsing fails.
        /// </summary>
        private static ManualResetEvent receiveDone = new ManualResetEvent(false);

        private static LogStatic log = new LogStatic();
        private static String response = String.Empty;

        /// <summary>
        /// Public result fields written by ReceiveConsulta; each keeps its last value until a reply
        /// of a kind that writes it arrives.
        /// </summary>
        public static List<String> hashNotas = null;
        public static String[] arrayNotas = null;
        public static String preco;
        public static String Descricao;
        public static String validade;
        public static String qtde;
        public static String[] enderecos = null;
        private static bool m_bSelecaoItens = false;
        private static Label labelPrincipal;

        /// <summary>
        /// ArquivoEnviado is set by SUCESSOARQ replies, ImpressaoConcluida by onPrintOk, and
        /// sugerido by SUGERIDO or NSUGERIDO replies.
        /// </summary>
        public static bool ArquivoEnviado = false;
        public static bool ImpressaoConcluida = false;
        public static bool NaoExibeMensagemErro = true;
        public static bool sugerido = false;
    }
}
