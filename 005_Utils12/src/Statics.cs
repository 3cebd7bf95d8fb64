/*
 * Holds process-wide state and helpers shared across the program. The public static fields carry
 * connection settings, the base folder used for logs and the collector list, and other classes
 * such as TraceLog read and write them directly. The rest are standalone helpers: label printing
 * through a native DLL, a disk signature, a shortened MD5 string, two appending text writers, date
 * formatting, the local IPv4 address, running a shell command and loading collectors from
 * Firebird.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using Utils12.Classes.Banco;
using FirebirdSql.Data.FirebirdClient;
using System.Management;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net;
using System.Net.Sockets;
using Utils12.Classes.Coletor;
using Model;
using System.Runtime.InteropServices;

namespace Utils12
{
    public class Statics
    {
        public static string Key = string.Empty;
        public static string Vers = "3.1.4.017";
        public static string dispositivoConectado = "";
        public static string caminhoDispositivo = "";
        public static string versaoWM = "";

        //Parametros SA
        public static string banco = "";
        public static string porta = "";
        public static string user = "";
        public static string pass = "";
        public static string impressora = "";
        public static string separador = "";
        public static string conectaBanco = "";
        public static string pastaDesktop = "";
        public static string chaveColetor = string.Empty;
        public static string apelidoColetor = "";
        /// <summary>
        /// Evaluated once, when the class is first used.
        /// </summary>
        public static string COMPUTADOR = Dns.GetHostName();

        /// <summary>
        /// GetColetores appends to this list without clearing it, so each call adds every row
        /// again.
        /// </summary>
        public static List<Coletor> coletores = new List<Coletor>();
        public static ControladoraBancoUltralite bancoColetor = new ControladoraBancoUltralite();
        public static Notify notify = new Notify();

        /// <summary>
        /// Strings are passed as Unicode with stdcall, and the price is marshalled as an OLE
        /// Currency value, which keeps four decimal places.
        /// </summary>
        [DllImport("PrintDll_RB.dll", CharSet = CharSet.Unicode, EntryPoint = "EditLabel", CallingConvention = CallingConvention.StdCall)]
        public extern static void EditLabel(string ean, string descricao, [MarshalAs(UnmanagedType.Currency)] decimal valor);

        /// <summary>
        /// StringBuilder arguments are passed as writable character buffers, and exibedialogo is
        /// passed as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("PrintDll_RB.dll", CharSet = CharSet.Unicode, EntryPoint = "PrintLabel", CallingConvention = CallingConvention.StdCall)]
        public extern static void PrintLabel(StringBuilder ean, StringBuilder descricao, StringBuilder tipodispositivo, StringBuilder nome_impressora, [MarshalAs(UnmanagedType.Currency)] decimal valor, [MarshalAs(UnmanagedType.Bool)] bool exibedialogo, int num_copias);

        /// <summary>
        /// The two writers below append file names straight onto this folder, relying on it ending
        /// in a separator as BaseDirectory does.
        /// </summary>
        public static void pegaPastaDesktop()
        {
            pastaDesktop = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Returns the Signature of the first disk that WMI lists, or an empty string when there is
        /// none or reading fails; a failure is also shown in a message box.
        /// </summary>
        public static string GetHDSerialNumber()
        {
            string strSerNo = string.Empty;

            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            ManagementObjectCollection moCollection = moSearcher.Get();

            try
            {
                foreach (ManagementObject mo in moCollection)
                {
                    strSerNo += mo["Signature"];
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Informações hardware: " + ex.ToString());
            }
            return strSerNo;
        }

        public static string CalculaMd5(string valor)
        {
            MD5 md5Hasher = MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = ASCIIEncoding.ASCII.GetBytes(valor);

            byte[] hash = md5Hasher.ComputeHash(data);

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Only the first half of the 16-byte digest is encoded, giving 16 uppercase hex
            // characters. The ASCII encoding has already turned any non-ASCII characters into '?'.
            for (int i = 0; i < hash.Length / 2; i++)
            {
                sBuilder.Append(hash[i].ToString("X2"));
            }

            return sBuilder.ToString();
        }

        public static void EscreveArquivo(string texto)
        {
            StreamWriter w = null;
            if (File.Exists(pastaDesktop + "arquivo.txt"))
                w = File.AppendText(pastaDesktop + "arquivo.txt");
            else
                w = new StreamWriter(pastaDesktop + "arquivo.txt");

            if (w != null)
            {
                try
                {
                    w.WriteLine(DateTime.Now.Date.ToShortDateString() ?? "");
                    // Time parts are not zero-padded, e.g. 9:5:3:7.
                    w.WriteLine(DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                    w.WriteLine(texto);
                    w.WriteLine("--");
                    w.Close();
                }
                catch (Exception e)
                {
                    // Write errors go to the error log, whose own errors are swallowed, so the two
                    // writers cannot call each other in a loop.
                    EscreveArquivoLog(e.StackTrace);
                }
            }
        }

        public static void EscreveArquivoLog(string erro)
        {
            StreamWriter w = null;
            if (File.Exists(pastaDesktop + "log_error_cliente.txt"))
                w = File.AppendText(pastaDesktop + "log_error_cliente.txt");
            else
                w = new StreamWriter(pastaDesktop + "log_error_cliente.txt");

            if (w != null)
            {
                try
                {
                    w.WriteLine(DateTime.Now.Date.ToShortDateString() ?? "");
                    w.WriteLine(DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                    w.WriteLine(erro);
                    w.WriteLine("--");
                    w.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// true gives the compact form used in log file names; false gives the day-first form that
        /// TrocaModel turns into dd.MM.yyyy.
        /// </summary>
        public static string getData(bool yyyyMMdd)
        {
            if (yyyyMMdd)
                return DateTime.Now.ToString("yyyyMMdd");
            else
                return DateTime.Now.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Returns the first IPv4 address in the host's DNS list, and throws when only IPv6
        /// addresses, or none, are found.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("Local IP Address Not Found!");
        }

        public static string ExecutarCMD(string comando)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = Environment.GetEnvironmentVariable("comspec");
                process.StartInfo.Arguments = string.Format("/c {0}", comando);
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.Verb = "runas";
                process.Start();
                // Standard output is read to the end before waiting, so a command with long output
                // cannot block on a full pipe; standard error is not captured.
                string result = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return result;
            }
        }

        public static void GetColetores()
        {
            string cmd = "SELECT ID, APELIDO, REG, DISPOSITIVO FROM IS$COLETORES";
            FbDataReader read = ControladoraBancoFirebird.ExecuteQuery(cmd, false);
            // Every column is read with GetString, so a NULL value throws out of the method and
            // the rows read before it stay in the list.
            if (read.HasRows)
            {
                while (read.Read())
                {
                    Coletor c = new Coletor();
                    c.Id = read.GetString(0);
                    c.ApelidoDispositivo = read.GetString(1);
                    c.Registro = read.GetString(2);
                    c.NomeDispositivo = read.GetString(3);

                    coletores.Add(c);
                }
            }
        }

    }

    
}
