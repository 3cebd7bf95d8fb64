/*
 * Static helpers shared by a handheld collector program. They hold screen scaling factors, shared
 * fonts and colors, CREATE TABLE statements for the local database, check-digit routines for CNPJ,
 * CPF, EAN and access keys, date and quantity formatting, and a local price lookup. They also bind
 * the program to a device: registry values, network physical addresses and Versao are hashed and
 * stored in the validacao table. Validado is set by VerificaValidacao and ValidaColetor, and
 * REGISTRO is filled by GetRegIS and read by ValidaColetor, so GetRegIS must run before
 * ValidaColetor. Database access goes through ControladoraBanco, whose ExecuteQuery results are
 * read as htB[0] cast to List<object>.
 */
namespace UtilsBaseCF12
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using UtilsBaseCF12.CtrlBanco;
    using System.Data;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Collections;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using Microsoft.Win32;
    using System.Net.Security;
    using System.Globalization;


    public static class Statics
    {
        #region ComponentesLocal
        // declaração global
        public static string endereco = Path.GetDirectoryName(Assembly.GetCallingAssembly().GetModules()[0].FullyQualifiedName) + "\\";
        #region Soma
        public static int SOMA = 1;
        #endregion Soma
        #region Fonts
        /// <summary>
        /// Fonte padrão do Cysavo 
        /// </summary>
        public static Font IWFONT = new Font("Arial", 9, FontStyle.Regular);
        public static Font IWFONTBOLD = new Font("Arial", 10, FontStyle.Bold);

        /// <summary>
        /// Cor padrão de fundo do Cysavo 
        /// </summary>
        public static Color ISBACK = Color.FromArgb(237, 237, 237);

        public static Color ISGREEN = Color.FromArgb(0, 117, 73);
        public static Color ISGREENLIGHT = Color.FromArgb(207, 250, 233);
        public static Color ISGRAY = Color.FromArgb(65, 65, 65);
        #endregion
        #endregion ComponentesLocal
        #region Variaveis Uteis
        public static string ONLINE = "Wi-Fi";
        public static string LOCAL = "Local";
        #endregion
        #region WindowsPhP
        /// <summary>
        /// Integer division gives how many whole 240x320 units fit on the primary screen. A
        /// 480-pixel-wide screen gives PPW 2, and a 320-pixel-wide screen truncates to 1.
        /// </summary>
        public static int PPW = Screen.PrimaryScreen.Bounds.Width / 240;
        public static int PPH = Screen.PrimaryScreen.Bounds.Height / 320;
        /// <summary>
        /// PPSIZE is the largest whole multiple of 240x320 that fits the screen. For a 480x800
        /// screen, PPW is 2 and PPH is 800/320 = 2, giving 480x640. ResizeImg uses the same target
        /// size.
        /// </summary>
        public static Size PPSIZE = new Size(240 * PPW, 320 * PPH);
        #endregion
        #region Log
        /// <summary>
        /// Shared logger. Every catch block in this class writes the exception message and stack
        /// trace through it.
        /// </summary>
        public static LogStatic Log = new LogStatic();
        #endregion Log
        #region Tabelas
        /// <summary>
        /// Statements without IF NOT EXISTS fail when the table already exists, so they may only be
        /// run against a database that lacks the table.
        /// </summary>
        public static string TBL_CONCORRENCIA = "CREATE TABLE CONCORRENCIA(ID INTEGER PRIMARY KEY, NOME VARCHAR(50), ENDERECO VARCHAR(120), ATIVO INT, OBS VARCHAR(120))";
        public static string TBL_ETIQUETAS = "CREATE TABLE IF NOT EXISTS ETIQUETAS(ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,EAN VARCHAR(30) NOT NULL,QTDE INTEGER NOT NULL,USUARIO INTEGER,HORA TEXT);";
        public static string TBL_INVENTARIO = "CREATE TABLE [inventario] ([id] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,[DIA] DATE  NOT NULL,[EAN] VARCHAR(30)  NOT NULL,[QTD] DECIMAL(18,3)  NOT NULL, USUARIO INTEGER, COLETOR VARCHAR(50), HORA VARCHAR(8), [IDLISTA] INTEGER)";
        public static string TBL_LISTAINVENTARIO = "CREATE TABLE [LISTAINVENTARIO] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE, [NOME] TEXT, [EMPRESA] INTEGER, [ISCUSTOM] INTEGER, [STATUS] INTEGER, [DOCTROCA] TEXT)";
        public static string TBL_LOTES = "CREATE TABLE [LOTES] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [QTDE] NUMERIC, [LOTE] VARCHAR(30), [FABRICACAO] REAL, [VALIDADE] REAL, [ID_PROD_NF] INTEGER, [ID_ITEM_INV] INTEGER)";
        public static string TBL_ITENS_NOTAS_SAIDA = "CREATE TABLE [itens_notas_saida] ([id] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,[numeronota] VARCHAR(9)  NOT NULL,[ean] VARCHAR(30)  NOT NULL,[qtde] DECIMAL(18,3)  NOT NULL,[QTDE_lida] DECIMAL(18,3)  NULL)";
        public static string TBL_NOTAS = "CREATE TABLE [notas] ([CHAVE]	VARCHAR(44),[CNPJ] VARCHAR(14),[NUMERO] VARCHAR(9) NOT NULL,[SERIE] VARCHAR(3),[STATUS] INTEGER DEFAULT 0,[DATA] TEXT,[IDNFCOL] VARCHAR(20),[USERCOL] TEXT,[COLETOR] TEXT)";
        public static string TBL_NOTAS_SAIDA = "CREATE TABLE [notas_saida] ([numero] VARCHAR(9) UNIQUE NOT NULL,[cnpj] VARCHAR(14)  NOT NULL,[dia] DATE  NULL,[temporaria] BOOLEAN DEFAULT 'FALSE' NOT NULL,[tipo_registro] INTEGER  NOT NULL)";
        public static string TBL_PRECOCONCORRENCIA = "CREATE TABLE IF NOT EXISTS PRECOCONC(ID INTEGER PRIMARY KEY, IDCONCORRENCIA INTEGER, IDCOLETAGEM INTEGER, EAN VARCHAR(20),PRECO DECIMAL(18,3), DATA VARCHAR(10));";
        public static string TBL_PRODNOTA = "CREATE TABLE [produtosNota] ([ID]	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [IDNFCOL]	VARCHAR(20), [IDPRODCOL] VARCHAR(20),[CHAVENOTA] VARCHAR(44), [EAN] VARCHAR(30), [QUANT] DECIMAL(18,3), [VALIDADE] DATE,	[STATUS] INTEGER, [IDOR] INTEGER, [DATAHORA] REAL, [USERCOL] TEXT, [DECIMAIS] INTEGER DEFAULT 3, [IDPROD] NUMERIC);";
        public static string TBL_ORDEM_RECEBIMENTO = "CREATE TABLE IF NOT EXISTS ORDEM_RECEBIMENTO(ID INTEGER PRIMARY KEY, NUMERO VARCHAR(20), DATAHORA TEXT, STATUS INTEGER, DSTATUS VARCHAR(30), FORNECEDOR VARCHAR(100))";
        public static string TBL_NOTA_CEGA = "CREATE TABLE IF NOT EXISTS NOTA_CEGA(IDNOTA INTEGER PRIMARY KEY, NUMERO VARCHAR(20), FORNECEDOR VARCHAR(100), STATUS INTEGER, IDOR INTEGER, INICIO TEXT, TERMINO TEXT)";
        public static string TBL_PRODUTOS_NOTA_CEGA = "CREATE TABLE IF NOT EXISTS PRODUTOS_NOTA_CEGA(IDITEM INTEGER PRIMARY KEY, STATUS_NF INTEGER, QTDE_NF DECIMAL(18,3), DATAHORA TEXT, EAN_NF VARCHAR(30), IDOR INTEGER, STATUS_COMP INTEGER)";
        public static string TBL_PRODUTOS = "CREATE TABLE produtos ( EAN VARCHAR(30)  NOT NULL PRIMARY KEY,[DESCR] VARCHAR(30)  NULL,[PRECO] DECIMAL(18,3)  NULL,[ATUALIZADO] DATE  NULL, VALIDADE VARCHAR(10), QTDE DECIMAL(18,3), DECIMAIS INTEGER, LOTE INTEGER, IDPROD NUMERIC)";
        public static string TBL_SUGESTAOPRECO = "CREATE TABLE IF NOT EXISTS SUGESTAOPRECO(ID INTEGER PRIMARY KEY AUTOINCREMENT, EAN VARCHAR(20), SUGESTAO NUMERIC, DATA VARCHAR(20), COLETOR VARCHAR(50), USUARIOCOLETOR INTEGER);";
        public static string TBL_USUARIOS = "CREATE TABLE IF NOT EXISTS USERS(ID INTEGER PRIMARY KEY, CODE VARCHAR(32), NOME VARCHAR(50));";
        /// <summary>
        /// Columns read and written by VerificaValidacao and ValidaColetor. VerificaValidacao reads
        /// the first returned row and blanks only the row whose ID is 1.
        /// </summary>
        public static string TBL_VALIDACAO = "CREATE TABLE validacao (data , ID INTEGER PRIMARY KEY, md5 VARCHAR(100), interfaces VARCHAR(100), registro VARCHAR(100), hashm VARCHAR(50), versao VARCHAR(10))";

        #endregion Tabelas

        /// <summary>
        /// Only VerificaValidacao and ValidaColetor assign this flag. It starts false on every
        /// program start.
        /// </summary>
        public static bool Validado = false;
        /// <summary>
        /// Versao is part of the input to GenerateMD5 and is stored in the versao column, so
        /// changing it changes the device hash and the validation key that ValidaColetor expects.
        /// </summary>
        public static string Versao = "3.1.4.017";
        #region Config
        public static string userid = "0";
        #endregion Config
        public static string idColetor = "";
        #region Atualiza
        /// <summary>
        /// Extension method that replaces any key prefix on a button's caption with the label of
        /// the given key. For "F1 Salvar" and Keys.F2, the text splits into two words, "F1" is
        /// shorter than 4 characters and is dropped, and the result is "F2 Salvar".
        /// </summary>
        public static void AlteraNomeTecla(this Button botao, Keys tecla)
        {
            string name = botao.Text;
            string[] nome = name.Split(' ');
            // A two-word caption loses its first word only when that word has fewer than 4
            // characters. A caption of three or more words always keeps only words 1 and 2, so "F1
            // Nova Venda" becomes "Nova Venda" and any fourth word is dropped.
            if (nome.Length == 2 && nome[0].Length < 4)
                botao.Text = nome[1];
            else if (nome.Length > 2)
                botao.Text = nome[1] + " " + nome[2];

            // Key names are cut to their first three characters and upper-cased, so Keys.Space
            // gives "SPA" and Keys.F10 gives "F10". Enter and Escape go to the branch below and
            // get "ENT" and "ESC".
            if (tecla != Keys.None && tecla != Keys.Enter && tecla != Keys.Escape)
                botao.Text = ((tecla.ToString().Length > 3) ? tecla.ToString().Substring(0, 3).ToUpper() : tecla.ToString().ToUpper()) + " " + botao.Text;
            else
            {

                if (tecla != Keys.None && tecla == Keys.Enter)
                    botao.Text = "ENT " + botao.Text;
                else
                    if (tecla != Keys.None && tecla == Keys.Escape)
                        botao.Text = "ESC " + botao.Text;

            }
        }

        /// <summary>
        /// Rebuilds the caption the key would produce for textoBotao and compares it with
        /// textoOrigem using exact, case-sensitive string equality. Example: ("F1 Salvar",
        /// "Salvar", Keys.F1) is true. With Keys.None the caption is textoBotao unchanged.
        /// </summary>
        public static bool VerificaNomeTeclaIgual(string textoOrigem, string textoBotao, Keys tecla)
        {
            string textoFinal = "";
            if (tecla != Keys.None && tecla != Keys.Enter && tecla != Keys.Escape)
                textoFinal = ((tecla.ToString().Length > 3) ? tecla.ToString().Substring(0, 3).ToUpper() : tecla.ToString().ToUpper()) + " " + textoBotao;
            else
            {

                // Here Enter and Escape produce bracketed labels "[ENT]" and "[ESC]", and the
                // comparison only matches captions written in that form.
                if (tecla != Keys.None && tecla == Keys.Enter)
                    textoFinal = "[ENT] " + textoBotao;
                else
                    if (tecla != Keys.None && tecla == Keys.Escape)
                        textoFinal = "[ESC] " + textoBotao;
                    else
                        textoFinal = textoBotao;
            }

            bool retorno = (textoOrigem == textoFinal);

            return retorno;

        }
        /// <summary>
        /// Builds the current date as yyyyMMdd with zero-padded month and day. For month 3 and day
        /// 5, mes is "03" and dia is "05".
        /// </summary>
        public static string FormataDiaBancoUdb()
        {
            string mes, dia;
            string ano = DateTime.Now.Year.ToString();
            if (DateTime.Now.Month < 10)
                mes = "0" + DateTime.Now.Month;
            else
                mes = DateTime.Now.Month.ToString();
            if (DateTime.Now.Day < 10)
                dia = "0" + DateTime.Now.Day;
            else
                dia = DateTime.Now.Day.ToString();
            return ano + mes + dia;
        }

        /// <summary>
        /// A CPF string of 11 digits makes ValidaCnpj read past its end at the twelfth digit.
        /// ValidaCnpj catches and logs that error and returns false, so the CPF check then runs. As
        /// a result, each CPF checked through here also writes a log entry.
        /// </summary>
        public static bool ValidaDoc(string cnpj)
        {
            // Funcão que faz a validação do CNPJ digitado
            bool validadocumento = ValidaCnpj(cnpj);
            // verifica se o documento que foi digitado é valido
            if (!validadocumento)
            {
                // Caso não seja valido entra no if e valida o CPF
                // Faz a validação do CPF digitado
                validadocumento = ValidaCpf(cnpj);
            }

            // Retorna a variavel booleana para identificar a validação
            return validadocumento;
        }

        /// <summary>
        /// Função para validar o preenchimento do CNPJ
        /// </summary>
        /// <param name="vrCnpj"></param>
        /// <returns></returns>
        public static bool ValidaCnpj(string vrCnpj)
        {
            // Tira a formatação do CNPJ
            string CNPJ = vrCnpj.Replace(".", "");
            // After dots, slashes and hyphens are removed, the loop below reads exactly the first
            // 14 characters. Any further characters are ignored.
            CNPJ = CNPJ.Replace("/", "");
            CNPJ = CNPJ.Replace("-", "");

            int[] digitos, soma, resultado;
            int nrDig;
            // Weight string for the two CNPJ check digits. The first sum pairs digit n with
            // pesos[n+1] for the 12 base digits. The second sum pairs digit n with pesos[n] for
            // the first 13 digits, which include the first check digit.
            string pesos = "6543298765432";
            digitos = new int[14];
            soma = new int[2];
            soma[0] = 0;
            soma[1] = 0;
            resultado = new int[2];
            resultado[0] = 0;
            resultado[1] = 0;
            bool[] CNPJOk = new bool[2];
            CNPJOk[0] = false;
            CNPJOk[1] = false;

            try
            {
                //***** Início do Cálculo *****
                for (nrDig = 0; nrDig < 14; nrDig++)
                {
                    // A non-digit character or a string shorter than 14 characters throws here.
                    // The catch below turns this into false.
                    digitos[nrDig] = int.Parse(CNPJ.Substring(nrDig, 1));

                    if (nrDig <= 11)
                        soma[0] += (digitos[nrDig] * int.Parse(pesos.Substring(nrDig + 1, 1)));
                    if (nrDig <= 12)
                        soma[1] += (digitos[nrDig] * int.Parse(pesos.Substring(nrDig, 1)));
                }

                for (nrDig = 0; nrDig < 2; nrDig++)
                {
                    // A remainder of 0 or 1 requires check digit 0; otherwise the digit must equal
                    // 11 minus the remainder. A remainder of 7 requires 4. Both check digits must
                    // match.
                    resultado[nrDig] = (soma[nrDig] % 11);
                    if ((resultado[nrDig] == 0) || (resultado[nrDig] == 1))
                        CNPJOk[nrDig] = (digitos[12 + nrDig] == 0);
                    else
                        CNPJOk[nrDig] = (digitos[12 + nrDig] == (11 - resultado[nrDig]));
                }

                return (CNPJOk[0] && CNPJOk[1]);

            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// Returns the current time as zero-padded HH:mm:ss. Hour 9, minute 5 and second 30 give
        /// "09:05:30".
        /// </summary>
        public static string GetHora()
        {
            string hora = DateTime.Now.Hour < 10 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
            string minuto = DateTime.Now.Minute < 10 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
            string segundo = DateTime.Now.Second < 10 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
            return hora + ":" + minuto + ":" + segundo;
        }

        ///<summary>
        ///Verifica se o CPF está correto
        ///</summary>
        ///<param name="cpf"></param>
        public static bool ValidaCpf(string cpf)
        {
            // Weights for the first CPF check digit over 9 digits, then for the second over 10
            // digits, which include the first check digit.
            int[] multiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            // Only surrounding spaces, dots and hyphens are removed. A null argument throws on
            // Trim, and any remaining non-digit throws a FormatException from int.Parse below,
            // because this method has no catch.
            cpf = cpf.Trim();
            cpf = cpf.Replace(".", "").Replace("-", "");
            if (cpf.Length != 11)
                return false;
            string tempCpf = cpf.Substring(0, 9);
            int soma = 0;
            int resto;
            for (int i = 0; i < 9; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];
            resto = soma % 11;
            // Remainder below 2 gives 0; otherwise the digit is 11 minus the remainder. A sum of
            // 200 leaves remainder 2, so the digit is 9. The result is always a single digit from
            // 0 to 9.
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;
            string digito = resto.ToString();
            tempCpf = tempCpf + digito;
            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador2[i];
            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;
            // digito now holds both computed check digits as two characters. EndsWith compares
            // them with the last two characters of the cleaned input.
            digito = digito + resto;
            return cpf.EndsWith(digito);
        }

        // Validação chave NFe/NFCe
        public static string ValidaChaveNfe(string chave)
        {
            int x, dv = 0;
            int soma = 0;
            int[] pesos = { 4, 3, 2, 9, 8, 7, 6, 5 };
            for (x = 0; x < chave.Length; x++)
            {
                // Weights cycle by position from the left. For a 43-digit key, the rightmost digit
                // gets weight 2 and weights rise to 9 moving left. Any non-digit throws a
                // FormatException with no catch.
                soma += pesos[x % 8] * int.Parse(chave.Substring(x, 1));
            }
            dv = soma % 11;
            if (dv == 0 || dv == 1)
            {
                dv = 0;
            }
            else
            {
                dv = 11 - dv;
            }


            return chave += dv.ToString();
        }

        /// <summary>
        /// Metodo para validação do campo passado como parâmetro
        /// </summary>
        /// <param name="txtBox"></param>
        /// <param name="nome"></param>
        /// <returns></returns>
        public static bool ValidaCampo(TextBox txtBox, string nome)
        {
            if (txtBox != null)
            {
                if (txtBox.Text != "")
                    return true;
                else
                {
                    MessageBox.Show("Campo " + nome + " em branco!");
                    // Focus goes back to the empty box so the user can type straight away. A null
                    // box has nothing to focus.
                    txtBox.Focus();
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Campo " + nome + " nulo!");
                return false;
            }
        }

        /// <summary>
        /// Left-pads with zeros to 13 characters: "123" becomes "0000000000123". Input of 13 or
        /// more characters is returned unchanged, because the loop bound is then zero or negative.
        /// </summary>
        public static string CompletaComZerosAEsquerda(string ean)
        {
            string zeros = "";
            for (int i = 0; i < 13 - ean.Length; i++)
                zeros += "0";
            return zeros + ean;
        }

        /// <summary>
        /// Takes a code without its check digit and returns it with the EAN/GTIN check digit
        /// appended. Weights alternate 3 and 1 starting from the rightmost character. For
        /// "400638133393" the weighted sum is 89, the next ten is 90, and the result is
        /// "4006381333931".
        /// </summary>
        public static string ValidaCodigoEan(string ean)
        {
            int i;
            int mult = 3;
            int soma = 0;
            for (i = ean.Length - 1; i >= 0; i--)
            {
                string valor = ean.Substring(i, 1);
                soma = soma + (int.Parse(valor) * mult);

                if (mult == 3)
                    mult = 1;
                else
                    mult = 3;
            }
            // dezena is the next multiple of ten strictly above soma. When soma is already a
            // multiple, such as 80, dezena is 90 and dv is 10, which is then turned into 0.
            int dezena = ((soma / 10) + 1) * 10;
            int dv = dezena - soma;
            if (dv == 10)
                dv = 0;
            return ean + dv;
        }

        /// <summary>
        /// Concatenates the physical address of every network interface, each wrapped in
        /// parentheses, as "(addr1)(addr2)". The result depends on which interfaces exist and their
        /// order, and it feeds GenerateMD5, ValidaColetor and the stored interfaces column.
        /// </summary>
        public static string GetMacColetor()
        {
            string macColetor = "";
            try
            {
                for (int i = 0; i < NetworkInterface.GetAllNetworkInterfaces().Length; i++)
                    macColetor += "(" + NetworkInterface.GetAllNetworkInterfaces()[i].GetPhysicalAddress().ToString() + ")";
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                // On failure, "(000)" is appended after any addresses already collected, so the
                // result is never empty after an error.
                macColetor += "(000)";
            }
            return macColetor;
        }

        /// <summary>
        /// Returns one drive per line. On an exception it logs, shows a message and returns
        /// whatever was gathered before the failure.
        /// </summary>
        public static string GetNameDriversColetor()
        {
            string macColetor = "";
            try
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                    macColetor += drive.ToString() + "\n";
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Erro");
            }
            return macColetor;
        }

        /// <summary>
        /// Hashes the registry platform value, the interface addresses and Versao with MD5. Only
        /// the first 8 of the 16 digest bytes are kept, as 16 upper-case hex characters. A null
        /// registry value is concatenated as an empty string.
        /// </summary>
        public static string GenerateMD5()
        {
            MD5 md5Hasher = MD5.Create();
            // Encode the byte array using ASCII encoding.
            byte[] arrSource = ASCIIEncoding.ASCII.GetBytes(GetRegistroWindows() + GetMacColetor() + Versao);

            byte[] data = md5Hasher.ComputeHash(arrSource);
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length / 2; i++)
            {
                sBuilder.Append(data[i].ToString("X2"));
            }

            return sBuilder.ToString();

        }


        /// <summary>
        /// Same truncated MD5 as GenerateMD5, but over any caller-supplied text. ValidaColetor uses
        /// it to derive the validation key, so both sides must use this exact 16-character
        /// upper-case form.
        /// </summary>
        public static string GenerateMD5Statico(string chave)
        {
            MD5 md5Hasher = MD5.Create();
            // Encode the byte array using ASCII encoding.
            byte[] arrSource = ASCIIEncoding.ASCII.GetBytes(chave);



            byte[] data = md5Hasher.ComputeHash(arrSource);

            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length / 2; i++)
            {
                sBuilder.Append(data[i].ToString("X2"));
            }

            // retorna o hash
            return sBuilder.ToString();
        }

        public static string GetRegistroWindows()
        {
            string idMicrosoft = "";
            try
            {
                // Returns the default "0" when the value is missing under an existing key. A value
                // that is not a string fails the cast, goes to the catch and leaves idMicrosoft as
                // "".
                idMicrosoft = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Windows CE Tools", "Platform", "0");
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show(e.Message + "\n" + e.StackTrace);
            }
            return idMicrosoft;
        }
        /// <summary>
        /// Cached value filled by GetRegIS. It keeps its last value, starting as "", when a later
        /// read fails.
        /// </summary>
        public static string REGISTRO = "";
        public static string GetRegIS()
        {

            try
            {
                Microsoft.Win32.RegistryKey RegKey;
                RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("RegistryCysavo");
                // Embedded NUL characters are stripped so the value compares and concatenates
                // cleanly. If the subkey or value is missing, the call chain throws, and the catch
                // logs it and leaves REGISTRO unchanged.
                REGISTRO = RegKey.GetValue("GUIDIWS", null).ToString().Replace("\0",string.Empty);
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
            }
            return REGISTRO;

        }

        // Carrega a validação
        public static bool VerificaValidacao()
        {
            string query;

            Validado = false;

            query = "SELECT md5, hashm, interfaces, registro, versao FROM validacao";

            Hashtable htB = new Hashtable();

            if (CtrlBanco.ControladoraBanco.ExecuteQuery(query, htB))
            {
                List<object> linha = (List<object>)htB[0];
                if (VerificaInterfacesRegistro(linha[1].ToString() + "|" + linha[3].ToString() + "|" + linha[2].ToString() + "|" + linha[4].ToString()))
                    Validado = true;
                else//apaga os valores para nao funcionar mais
                {
                    // On a mismatch, the stored values of row 1 are blanked, so later checks keep
                    // failing until ValidaColetor stores a new row. The update's result is not
                    // acted on.
                    query = "UPDATE validacao SET md5 = '', hashm = '', interfaces = '', registro = '', versao = '' WHERE ID = 1";
                    if (CtrlBanco.ControladoraBanco.ExecuteNonQuery(query))
                    {
                    }
                }

            }
            return Validado;
        }

        // chave, registro, interfaces e versão devem estar separados por "|"
        public static bool ValidaColetor(string chave)
        {
            string str;
            str = GenerateMD5() + "|" + REGISTRO + "|" + GetMacColetor() + "|" + Versao;
            if (GenerateMD5Statico(str) == chave)
            {
                bool resultado = false;
                // On a match, the hash and its parts are stored so VerificaValidacao can check
                // them on later runs. Validado then reflects whether this insert succeeded.
                string query = "INSERT INTO validacao (md5, hashm, interfaces, registro, versao) VALUES ('" + GenerateMD5Statico(str) + "', '" + GenerateMD5() + "', '" + GetMacColetor() + "', '" + REGISTRO + "', '" + Versao + "')";
                if (CtrlBanco.ControladoraBanco.ExecuteNonQuery(query))
                    resultado = true;
                Validado = resultado;
                return resultado;
            }
            else
            {
                return false;
            }
        }

        // verifica as interfaces e o registro de transmissão
        private static bool VerificaInterfacesRegistro(string bancoColetor)
        {
            string aux = Statics.GetMacColetor();
            // Verifica se o meu Mac esta dentro da validação
            string[] auxMac = aux.Split('(');
            // Quebra o Hashcode armazenado no colector
            string[] HashPart = bancoColetor.Split('|');
            // Verifica se o Hash do coletor é igual ao Hash gerado com o mesmo
            bool retorno = false;
            // valida o registro fixo do coletor
            try
            {
                if (HashPart[1] == GetRegistroWindows()) retorno = true;
                else return false;
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Um erro ocorreu durante a validação do coletor!");
                return false;
            }

            // Busco as interfaces armazenadas do Banco
            string[] auxNIC;
            try
            {
                // Splitting "(A)(B)" on '(' gives "", "A)" and "B)". The closing parenthesis stays
                // on each piece. Both lists are split the same way, so they compare piece by
                // piece, and the empty first pieces are skipped.
                auxNIC = HashPart[2].Split('(');
            }
            catch (Exception e)
            {
                Log.EscreveLog(e.StackTrace);
                MessageBox.Show("Um erro ocorreu durante a validação do coletor[2]!");
                return false;
            }

            // Percorre meus macs caso não encontre nenhum verdadeiro retorna falso;
            foreach (string miMac in auxNIC)
            {
                if (miMac == "")
                    continue;
                bool teste = false;
                foreach (string itMac in auxMac)
                {
                    if (itMac == "")
                        continue;
                    else
                        if (miMac == itMac)
                        {
                            teste = true;
                            break;
                        }
                }
                if (teste)
                {
                    retorno = true;
                    break;
                }

            }

            if (Versao == HashPart[3])
                retorno = true;

            return retorno;
        }

        // caso não ache retorna as variaveis vazias
        public static void PrecosBancoLocal(ref string codigo, ref string descricao, ref string preco, ref string data)
        {            
            // Single quotes in the code are doubled before it is placed inside the SQL literal.
            string query = "SELECT DESCR, PRECO, ATUALIZADO FROM produtos WHERE EAN = '" + (codigo == null ? codigo : codigo.Replace("'", "''")) + "' ";
            Hashtable htte = new Hashtable();
            if (ControladoraBanco.ExecuteQuery(query, htte))
            {
                try
                {
                    List<object> linha = (List<object>)htte[0];
                    descricao = linha[0].ToString();
                    // The price column must come back as a decimal for this cast. Any other type
                    // goes to the outer catch, which shows an error message. The formatted price
                    // always has two decimals.
                    preco = ((decimal)linha[1]).ToString("0.00");
                    try
                    {
                        // A date column that is not a DateTime, for example a null ATUALIZADO,
                        // makes the date display "Local".
                        data = ((DateTime)linha[2]).ToString("dd/MM/yyyy");
                    }
                    catch (Exception e)
                    {
                        Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                        data = "Local";
                    }
                }
                catch (Exception e)
                {
                    Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                    MessageBox.Show("Erro ao buscar preço do produto!");
                }
            }
            else
                if (codigo.Length < 14)
                {
                    string aux = codigo;
                    string codigo3 = '0' + codigo;
                    string descricao3 = "";
                    string preco3 = "";
                    string data3 = "";

                    PrecosBancoLocal(ref codigo3, ref descricao3, ref preco3, ref data3);
                    // When a padded form is found, codigo is replaced by that form, so the caller
                    // learns which stored EAN matched. The results of the nested call are always
                    // copied back.
                    if (descricao3 != "")
                        codigo = codigo3;
                    else
                        if (codigo.Length == 13)//verifica se o preco nao é encontrado depois de guardar o preco temporario
                            codigo = aux;

                    descricao = descricao3;
                    preco = preco3;
                    data = data3;

                }
                else
                {
                    MessageBox.Show("Produto não encontrado!");
                    preco = "";
                    descricao = "";
                }
        }

        /// <summary>
        /// true returns the culture-invariant form "yyyyMMdd"; false returns "dd/MM/yyyy" using
        /// pt-BR.
        /// </summary>
        public static string GetData(bool yyyyMMdd)
        {
            if (yyyyMMdd)
                return DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            else
                return DateTime.Now.ToString("dd/MM/yyyy", new System.Globalization.CultureInfo("pt-BR"));
        }

        public static string GetDataStr(DateTime dt)
        {
            // Any year before 2000, such as DateTime.MinValue, is treated as an unset date and
            // returns an empty string.
            if (dt.Year < 2000)
                return "";
            else
                return dt.ToString("dd/MM/yyyy", new System.Globalization.CultureInfo("pt-BR"));
        }

        // Lê o arquivo inteiro para uma array de bytes
        public static byte[] FileToByteArray(this string fileName)
        {
            byte[] buff = null;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // Extension on a path string. The whole file is read in one call, with the byte count
            // taken from FileInfo.Length.
            long numBytes = new FileInfo(fileName).Length;
            buff = br.ReadBytes((int)numBytes);
            fs.Flush();
            fs.Dispose();
            br.Close();
            return buff;
        }

        // PARSER STRING QTDE EM DECIMAL DEPENDENDO DE DECIMAIS
        public static decimal ParseQtde(string txtqtde, int decimais)
        {
            // An empty string returns 0 without parsing.
            if (txtqtde != "")
            {
                NumberFormatInfo numberInfo = new CultureInfo("pt-BR", false).NumberFormat;
                numberInfo.NumberDecimalSeparator = ",";

                string formato = "";

                if (decimais > -1)
                {
                    formato = formato.PadRight(decimais, '0');
                    formato = "{0:" + (decimais > 0 ? "0." + formato : "0") + "}";
                }
                else
                {
                    formato = "{0:0.00}";
                }

                // Every dot becomes a comma, and the text is then parsed with a comma as the
                // decimal separator, so "1.5" and "1,5" both give 1.5.
                string xml = String.Format(formato, txtqtde).Replace('.', ',');

                if (decimais == 0)
                {
                    // With zero decimals the value is floored rather than rounded: "2,7" gives 2
                    // and "-2,5" gives -3.
                    return decimal.Parse(Math.Floor(Double.Parse(xml, numberInfo)).ToString(), numberInfo);
                }
                else
                    return decimal.Parse(xml, numberInfo);
            }
            else
                return new decimal(0);
        }

        // RETORNA STRING DE QTDE FORMATADA DE DECIMAL DEPENDENDO DOS DECIMAIS DE CADA PRODUTO
        public static string QtdeParse(decimal qtde, int decimais)
        {
            string formato = "";

            // -1 means the default of two decimals. Any other negative value makes PadRight throw.
            if (decimais == -1)
                decimais = 2;

            formato = formato.PadRight(decimais, '0');
            formato = "{0:" + (decimais > 0 ? "0." + formato : "0") + "}";

            // Formats with exactly decimais places in the current culture, then turns commas into
            // dots. Under pt-BR, 1.5 with 3 decimals gives "1,500" and then "1.500".
            return String.Format(formato, qtde).Replace(",", ".");
        }

        // Redimensiona a imagem para o tamanho da tela
        public static Bitmap ResizeImg(Bitmap bmp)
        {

            // Returns a new 32-bit bitmap of PPSIZE dimensions. The whole source is stretched onto
            // it without keeping the aspect ratio. The source bitmap is left to the caller.
            Bitmap bmpOut = new Bitmap(PPW * 240, PPH * 320, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

            using (Graphics g = Graphics.FromImage(bmpOut))
            {
                // Rectangle representing target size, x,y will both be zero 
                Rectangle dest = new Rectangle(0, 0, bmpOut.Width, bmpOut.Height);

                // Rectangle representing the source size 
                Rectangle src = new Rectangle(0, 0, bmp.Width, bmp.Height);

                // Draw to the graphics surface of the output image 
                g.DrawImage(bmp, dest, src, GraphicsUnit.Pixel);
            }

            return bmpOut;

        }

        /// <summary>
        /// Returns old with every occurrence of c removed: remove("1.234", '.') gives "1234".
        /// </summary>
        private static string remove(string old, char c)
        {
            char[] letters = old.ToCharArray();
            string old3 = "";
            foreach (char c2 in letters)
            {
                if (c2 != c)
                    old3 += c2;
            }
            return old3;
        }
        #endregion Atualiza

        #region Manipula Sistema

        public static void FechaPrograma()
        {
            // DoEvents lets pending window messages be handled before Exit closes the message
            // loops.
            Application.DoEvents();
            Application.Exit();
        }

        #endregion Manupula Sistema

        #region comprimir

        public static void Compress(string arquivo, string endereco)
        {
            string[] array = new string[2];
            array[0] = arquivo;
            array[1] = endereco;
        }

        public static void Decompress(FileInfo fileToDecompress)
        {
        }

        #endregion

        #region Ean
        /// <summary>
        /// Empty input is returned as is. Otherwise the code is zero-padded to 13 characters and,
        /// when Configs.validaean13 is set, its last digit is checked. "4006381333932" fails
        /// because the recomputed digit is 1, so it shows a message and returns "".
        /// </summary>
        public static string GetEanConfig(string ean)
        {
            if (ean != "")
            {
                while (ean.Length < 13)
                    ean = "0" + ean;
                if (Configs.validaean13 && (ean != ValidaCodigoEan(ean.Substring(0, ean.Length - 1))))//validar ultimo digito
                {
                    MessageBox.Show("Código inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    return "";
                }

                // After validation, the code is padded further to the configured length: with
                // Configs.cfgean of 14, "4006381333931" becomes "04006381333931". Codes already
                // that long are left unchanged.
                while (ean.Length < Configs.cfgean)
                    ean = "0" + ean;
            }
            return ean;
        }
        #endregion Ean

    }
}
