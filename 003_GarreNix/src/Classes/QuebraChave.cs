/*
 * Builds and checks the program's license key. ChaveEnvio reads the company CNPJ from Firebird and
 * the motherboard serial from WMI, puts them into a small JSON-like text, and returns it
 * AES-encrypted as Base64. BuscaDoBanco loads the stored license hash and audit value into
 * Statics.Key and Constantes.auditoria, decrypts the hash and passes the JSON to
 * VerificaLiberacao. VerificaLiberacao grants access only when three checks pass: a CNPJ match, a
 * non-empty iwstock field, and an unexpired validity date whose decrypted audit date is not later
 * than today. EncryptData and DecryptData share Key, IV and cipher settings, so each reads the
 * other's output.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Management;
using Newtonsoft.Json;
using Utils12.Classes;
using Utils12;

namespace GarreNix.Classes
{
    public class QuebraChave
    {
        /// <summary>
        /// Key and IV are turned into bytes with UTF-8 and used as the AES key and IV. Each must
        /// encode to exactly 16 bytes, because KeySize and BlockSize are set to 128 bits.
        /// </summary>
        private string Key = "YOUR_AES_KEY_16B";
        private string IV = "YOUR_AES_IV_16BY";
        /// <summary>
        /// Holds the last request key produced by ChaveEnvio.
        /// </summary>
        private string chaveEnvio;
        /// <summary>
        /// Name of the table that BuscaDoBanco queries. It is reset to IBE$LIBIW on each call and
        /// switched to LIBERACAO when that first query yields a null reader.
        /// </summary>
        private string tabela = "IBE$LIBIW";

        /// <summary>
        /// Reasons gathered by VerificaLiberacao, each starting with a newline. It is reset to
        /// empty on every call.
        /// </summary>
        public string msg;
        
        /// <summary>
        /// The license most recently deserialized by VerificaLiberacao.
        /// </summary>
        public Chave json; 
        /// <summary>
        /// Shape of the decrypted license JSON. Json.NET maps a top-level "result" object onto the
        /// Res fields by name.
        /// </summary>
        public struct Chave
        {
            public Res result;                    
            /// <summary>
            /// Sets result to a Res whose fields are all null.
            /// </summary>
            public Chave(string a)
            {
               this.result = new Res();
            }

            public struct Res
            {
                public string hkey;
                public string cnpj;
                public string iwstock;
                /// <summary>
                /// Read by position in VerificaLiberacao: characters 0-3 are the year, 5-6 the
                /// month and 8-9 the day. For example, "2030-06-15" becomes "15/06/2030".
                /// </summary>
                public string validade;
                public string created;
            }
                        
        }

        /// <summary>
        /// On an empty CNPJ it returns a Portuguese hint instead of a key. On any exception it
        /// logs, shows a message box and returns "".
        /// </summary>
        public string ChaveEnvio()
        {
            try
            {
                string cnpj = GetCnpjEmpresa();
                if (cnpj == "")
                {
                    return "Configure o banco para buscar o CNPJ...";
                }
                
                string chaveCripto = "{";
                // Values are appended without quotes. For example, CNPJ 123 and serial ABC give
                // {"cnpj":123,"mbsn":ABC}.
                chaveCripto += "\"" + "cnpj" +"\"" + ":" + cnpj;
                chaveCripto += ",";
                chaveCripto += "\"" + "mbsn" +"\"" + ":" + GetMotherBoardID();
                chaveCripto += "}";
                chaveEnvio = EncryptData(chaveCripto);

                return chaveEnvio;

            }
            catch (Exception e1)
            {
                TraceLog.Trace("Falha ao gerar chave de envio!" + e1.StackTrace);
                MessageBox.Show("Falha ao gerar chave de envio!" + e1.Message);
                return "";
            }
        }
        /// <summary>
        /// Returns false when no key was loaded. If VerificaLiberacao throws, it shows a message,
        /// calls Application.Exit and returns false.
        /// </summary>
        public bool BuscaDoBanco()
        {
            tabela = "IBE$LIBIW";

            string query = "SELECT HASH, AUDITORIA FROM " + tabela;

            FirebirdSql.Data.FirebirdClient.FbDataReader idr = Utils12.Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(query, false);
            try
            {
                // A null reader means the query on IBE$LIBIW did not run, so the same columns are
                // requested from LIBERACAO.
                if (idr == null)
                {
                    tabela = "LIBERACAO";
                    idr = Utils12.Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(
                        "SELECT HASH, AUDITORIA FROM " + tabela, false);
                }
                else if (idr != null && idr.HasRows)
                {
                    try
                    {
                        // Cleared before the loop so that only rows read in this call count. When
                        // there are several rows, the last row's hash and audit values win.
                        Statics.Key = string.Empty;

                        while (idr.Read())
                        {
                            Statics.Key = idr.GetString(0);
                            Constantes.auditoria = idr.GetString(1);
                        }
                    }
                    catch (Exception e1)
                    {
                        TraceLog.Trace("Falha ao realizar a consulta para liberação: erro ao ler dados da tabela."+e1.Message);
                    }
                }
                else
                {
                    TraceLog.Trace("Falha ao realizar a consulta para liberação: não há dados na tabela.");
                }
            }
            catch { }

            // With no key (for example, an empty table), the method returns false without
            // decrypting.
            if (Statics.Key == null || Statics.Key == string.Empty) return false;
            // DecryptData returns "" on failure, and that text goes on to VerificaLiberacao
            // unchanged.
            string sRet = DecryptData(Statics.Key);
            bool b = false;
            try
            {
                b = VerificaLiberacao(sRet);
            }
            catch (Exception e)
            {
                MessageBox.Show("Falha ao quebrar a chave de liberação!\n\rTente atualizar o SP ou o .Net SP1 :(\n\r" + e.Message);
                TraceLog.Trace("Falha ao quebrar a chave de liberação!\n\r" + e.StackTrace);
                Application.Exit();
            }
            return b;
        }

        /// <summary>
        /// Returns true only when nVerifica reaches 3. Exceptions from the body, such as a validade
        /// shorter than 10 characters or an unparsable date, are passed on to the caller.
        /// </summary>
        public bool VerificaLiberacao(string sRet)
        {
            
            try
            {                
                json = new Chave();                
                json = JsonConvert.DeserializeObject<Chave>(sRet);

                int nVerifica = 0;
                
                // Today's date goes through the current culture's short-date text so that both
                // comparisons below ignore the time of day. The dd/MM/yyyy text built from
                // validade is parsed with the same culture, so this assumes the culture reads the
                // day first.
                string dataAgora = DateTime.Now.ToShortDateString(); //data atual do sistema
                string dataKeyS;

                string cnpj = GetCnpjEmpresa(); //pega cnpj da tabela
                msg = "";

                if (json.result.cnpj.Equals(cnpj)) nVerifica++; else msg += "\nCNPJ inválido;";
                if (json.result.iwstock != "" && json.result.iwstock != null) nVerifica++; else msg += "\nCysaVo não liberado;";
                // When validade is empty, no date check runs. nVerifica can then reach at most 2,
                // so the result is false, and Constantes.keyval is left untouched.
                if (json.result.validade != "")
                {
                    dataKeyS = json.result.validade;
                    string ano = dataKeyS.Substring(0, 4);
                    string mes = dataKeyS.Substring(5, 2);
                    string dia = dataKeyS.Substring(8, 2);
                    dataKeyS = dia + "/" + mes + "/" + ano;  
                    // Keeps the reformatted expiry date in shared state.
                    Constantes.keyval = dataKeyS;
                    if (DateTime.Parse(dataKeyS) >= DateTime.Parse(dataAgora)) //verifica se ainda está dentro da validade
                    {   
                        // The audit value is encrypted with the same Key and IV, and its first 10
                        // characters are read as a saved date.
                        string sRetDescriptografada = DecryptData(Constantes.auditoria);
                        string dataSalvaS ="";
                        
                        // The test is strictly greater than 10, so decrypted text of exactly 10
                        // characters leaves dataSalvaS empty and earns no point.
                        if (sRetDescriptografada.Length > 10) dataSalvaS = sRetDescriptografada.Substring(0, 10);
                        
                        if (!dataSalvaS.Equals(string.Empty))
                        {
                            // A saved date later than today means the clock is behind the last
                            // recorded date. For example, saved 10/05/2030 with today 09/05/2030
                            // adds "Data do computador alterada".
                            if (DateTime.Parse(dataSalvaS) <= DateTime.Parse(dataAgora))//verifica se a data salva no banco de dados é menor ou igual a data atual do computador.
                            {
                                nVerifica++;
                            }
                            else
                            {
                                msg += "\nData do computador alterada;";
                            }
                        }
                    }
                    else
                    {
                        msg += "\nValidade expirada;";
                    }
                }
                if (nVerifica < 3)//só libera se passar pelos testes acima
                {
                    return false;
                }
                return true;
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Decodes Base64 and decrypts with AES-128 in CBC mode with zero padding, using the same
        /// settings as EncryptData. Any exception is swallowed, leaving plaintext at "" or at
        /// whatever was read before the failure.
        /// </summary>
        public string DecryptData(string chave)
        {
            string plaintext = string.Empty;
            try
            {
                byte[] chaveBytes = System.Convert.FromBase64String(chave);
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

                using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
                {
                    try
                    {
                        // Zeros padding is not stripped on decryption, so trailing NUL characters
                        // can remain in the returned text.
                        rijndaelCipher.Padding = PaddingMode.Zeros;
                        rijndaelCipher.Mode = CipherMode.CBC;
                        rijndaelCipher.KeySize = 128;
                        rijndaelCipher.BlockSize = 128;
                        rijndaelCipher.Key = encoding.GetBytes(Key);
                        rijndaelCipher.IV = encoding.GetBytes(IV);

                        MemoryStream memoryStream = new MemoryStream(chaveBytes);

                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelCipher.CreateDecryptor(
                             rijndaelCipher.Key, rijndaelCipher.IV),
                             CryptoStreamMode.Read))
                        {
                            using (StreamReader sRet = new StreamReader(cryptoStream))
                            {
                                // Only the first line of the decrypted text is returned.
                                plaintext = sRet.ReadLine();
                            }
                        }
                    }
                    finally
                    {
                        rijndaelCipher.Clear();
                    }
                }                
            }
            catch { }
            return plaintext;
            
        }
        /// <summary>
        /// Connects to the local root\cimv2 WMI namespace and reads the Win32_BaseBoard instance
        /// tagged "Base Board". It returns the trimmed SerialNumber, or "" when that property is
        /// absent. Connection errors are not caught here.
        /// </summary>
        public string GetMotherBoardID()
        {
            string sRet = string.Empty;
            TraceLog.Trace("nome da maquina " + Environment.MachineName);
            System.Management.ManagementScope oMs = new System.Management.ManagementScope("\\\\" + System.Environment.MachineName + "\\root\\cimv2");
            oMs.Connect();
            ManagementObject wmiClass = new ManagementObject(oMs,
                new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\""), new ObjectGetOptions());

            TraceLog.Trace("ManagementObject wmiClass");
            foreach (PropertyData propData in wmiClass.Properties)
            {
                if (propData.Name == "SerialNumber")
                    sRet = Convert.ToString(propData.Value).Trim();
            }
            return sRet;
        }
        /// <summary>
        /// Concatenates the first column of every row, so several rows are joined into one string.
        /// Any error is swallowed and whatever was collected so far is returned ("" if nothing).
        /// </summary>
        private string GetCnpjEmpresa()
        {
            string sql = "SELECT * FROM IS$GETCNPJEMPRESA";
            string cnpjEmpresa = string.Empty;
            try
            {
                FirebirdSql.Data.FirebirdClient.FbDataReader ire = Utils12.Classes.Banco.ControladoraBancoFirebird.ExecuteQuery(sql, false);
                if (ire != null && ire.HasRows)
                {
                    while (ire.Read())
                    {
                        cnpjEmpresa += ire.GetString(0);
                    }
                }
            }
            catch { }
            return cnpjEmpresa;
        }      
        
        /// <summary>
        /// Uses the same cipher settings as DecryptData.
        /// </summary>
        private string EncryptData(string dados)
        {
            string retorno = "";
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

            using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
            {
                try
                {
                    rijndaelCipher.Padding = PaddingMode.Zeros;
                    rijndaelCipher.Mode = CipherMode.CBC;
                    rijndaelCipher.KeySize = 128;
                    rijndaelCipher.BlockSize = 128;
                    rijndaelCipher.Key = encoding.GetBytes(Key);
                    rijndaelCipher.IV = encoding.GetBytes(IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (ICryptoTransform cryptoTransform = rijndaelCipher.CreateEncryptor(rijndaelCipher.Key, rijndaelCipher.IV))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                  cryptoTransform, CryptoStreamMode.Write))
                            {
                                using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                                {
                                    streamWriter.Write(dados);
                                }
                            }
                        }

                        // Read only after the writer and CryptoStream have been disposed, because
                        // closing them flushes the final zero-padded block into memoryStream.
                        retorno = System.Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
                finally
                {
                    rijndaelCipher.Clear();
                }
            }
            return retorno;
        }                
    }
}
