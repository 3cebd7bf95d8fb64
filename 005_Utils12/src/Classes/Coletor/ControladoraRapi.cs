/*
 * Drives one handheld collector over RAPI. When the RemoteDeviceManager reports a connection, the
 * device is matched by platform, a GUID is read or created in its registry, its folder and
 * nickname are looked up in Firebird, its config is pulled and its .txt and .xml files are offered
 * for download. Each file is copied under Settings.PastaArquivo, imported into Firebird by a
 * parser chosen from its name, then moved to the device's enviados/ folder. Other methods install
 * program files and exchange the SQLite database, config, license files and shortcuts, all sharing
 * device state through Statics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using Utils12;
using Model;
using System.Runtime.CompilerServices;
using FirebirdSql.Data.FirebirdClient;
using Utils12.Classes.Banco;
using Utils12.ServiceModel;
using System.Threading;
using System.Devices;
using System.Management;

namespace Utils12.Classes.Coletor
{
    /// <summary>
    /// Public methods assume a single collector whose Platform string is held in
    /// Statics.dispositivoConectado. They look the device up again on each call instead of keeping
    /// a reference, except the registry methods, which use the remoteDevice field.
    /// </summary>
    public class ControladoraRapi
    {
        #region PropriedadesPriavdas

        /// <summary>
        /// Created in the constructor and kept for the instance's life; its Devices collection is
        /// what CheckRemDev and the other lookups search.
        /// </summary>
        private readonly RemoteDeviceManager rmDeviceManager;

        /// <summary>
        /// Retry flag for the database transfer: RecebeBancoX sets it after most failures and
        /// clears it on success; EnviaBancoX and a disconnect also clear it.
        /// </summary>
        private bool enviaBancoNovamente = false;
        /// <summary>
        /// Gate for EnviaArquivoConfiguracaoColetor: only a successful
        /// PegaArquivoConfiguracaoColetor sets it, and each return path of the send clears it, so a
        /// pulled config is pushed back at most once.
        /// </summary>
        private bool enviaConfiguracoesNovamente = false;

        public bool EnviaConfiguracoesNovamente
        {
            get { return enviaConfiguracoesNovamente; }
            set { enviaConfiguracoesNovamente = value; }
        }

        /// <summary>
        /// Name of the subkey under the device's HKEY_LOCAL_MACHINE that holds the GUIDIWS value
        /// used as Statics.chaveColetor.
        /// </summary>
        public const string KEYREG = "RegistryCysavo";

        /// <summary>
        /// In this class OnChanged is called only from BuscaArquivosDispositivo, after the user
        /// agrees to print the label files listed in printFiles.
        /// </summary>
        public event EventHandler Changed;
        public event EventHandler GotNotes;

        /// <summary>
        /// Full local paths of the files starting with "#E" from the latest download;
        /// BuscaArquivosDispositivo replaces the list at the start of each download.
        /// </summary>
        public List<string> printFiles;
        /// <summary>
        /// Set by GetTipoArquivo whenever it classifies a "#E" file; BuscaArquivosDispositivo
        /// clears it before and after a download.
        /// </summary>
        public bool ImprimeArquivos;

        /// <summary>
        /// Set only by SetaColetorConectado and cleared on disconnect; getRegistroMaquina,
        /// getRegistro and setRegistro read this field instead of calling CheckRemDev.
        /// </summary>
        private System.Devices.RemoteDevice remoteDevice = null;
        /// <summary>
        /// Must be assigned before a device connects, because SetaColetorConectado and the
        /// disconnect handler set its Text without a null check.
        /// </summary>
        private System.Windows.Forms.Label lblNotificao = null;



        /// <summary>
        /// True once IS$GETCOLETORES returned a PASTA row for the current key; cleared on
        /// disconnect, on a null reader, and when the folder path is still empty after a lookup.
        /// </summary>
        private bool dispositivoInstalado = false;
        /// <summary>
        /// Platform string of the first connected device, set on connect and cleared on disconnect.
        /// </summary>
        private string dispositivo = "";

        #endregion

        #region PropriedadesPublicas


        /// <summary>
        /// Both handlers are attached here and nothing in the class detaches them, so device events
        /// are handled for as long as the instance lives.
        /// </summary>
        public ControladoraRapi()
        {
            rmDeviceManager = new RemoteDeviceManager();
            rmDeviceManager.DeviceConnected += RmDeviceManagerDeviceConnected;
            rmDeviceManager.DeviceDisconnected += RmDeviceManagerDeviceDisconnected;
            
        }

        public bool EnviaBancoNovamente
        {
            get { return enviaBancoNovamente; }
            set { enviaBancoNovamente = value; }
        }

        public string Dispositivo
        {
            get { return dispositivo; }
        }

        public bool DispositivoInstalado
        {
            get { return dispositivoInstalado; }
        }

        public Label LblNotificao
        {
            get
            {
                return lblNotificao;
            }
            set
            {
                lblNotificao = value;
            }
        }

        /// <summary>
        /// Info is a fixed text, so handlers learn nothing from the arguments; the files to print
        /// are in printFiles on the sender.
        /// </summary>
        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                string info = "opa";
                var e = new MyEventArgs { Info = info };
                
                Changed(this, e);
            }
        }

        /// <summary>
        /// The notes are only passed on when the list is not null; a null list raises nothing even
        /// when there are subscribers.
        /// </summary>
        protected virtual void OnGotNotes(List<Nota> nt, DateTime dt)
        {
            if(GotNotes != null)
            {
                var nea = new NotaEventArgs
                              {
                                  notas = nt, 
                                  data = dt
                              };
                if(nea.notas != null)
                    GotNotes(this, nea);
            }
        }

        #endregion


        #region Rapi

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal of concatenated
        /// SQL, e.g. O'BRIEN becomes O''BRIEN; null becomes an empty literal.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Guards values that are spliced into SQL without quotes. Sign, surrounding spaces and one
        /// decimal point are accepted with the invariant culture, so "-12.5" passes while "1,5",
        /// "1e3", "" and null fail.
        /// </summary>
        private static bool EhNumeroSql(string valor)
        {
            decimal numero;
            return valor != null && decimal.TryParse(valor,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out numero);
        }

        /// <summary>
        /// Order matters: dispositivoConectado must be set before ProcuraCaminhoPasta, whose
        /// CheckRemDev matches on it, and remoteDevice too, because getRegistroMaquina reads it to
        /// fill chaveColetor, which GetApelidoColetor then queries.
        /// </summary>
        public void SetaColetorConectado()
        {
          
        
                if (rmDeviceManager.Devices != null && rmDeviceManager.Devices.FirstConnectedDevice != null)
                {
                    // Cleared first because the folder lookup leaves the old value in place when
                    // no row is found, which would otherwise keep the previous device's folder.
                    Statics.caminhoDispositivo = "";
                    dispositivo = rmDeviceManager.Devices.FirstConnectedDevice.Platform;
                    remoteDevice = rmDeviceManager.Devices.FirstConnectedDevice;
                    Statics.dispositivoConectado = remoteDevice.Platform;
                    ProcuraCaminhoPasta(rmDeviceManager.Devices.FirstConnectedDevice);
                    Statics.apelidoColetor = GetApelidoColetor();
                    lblNotificao.Text = "Coletor " + Statics.apelidoColetor + " conectado!";
                    // PegaArquivoConfiguracaoColetor throws when the device or its folder cannot
                    // be found; that exception is the signal to stop before any file is
                    // downloaded.
                    try
                    {
                        PegaArquivoConfiguracaoColetor();
                    }
                    catch
                    {
                        return;
                    }
                    BuscaArquivosDispositivo(rmDeviceManager.Devices.FirstConnectedDevice);
                }
                                     
        }

        /// <summary>
        /// Returns the APELIDO of the last row read for Statics.chaveColetor, or "" when the reader
        /// is null, has no rows or any step throws.
        /// </summary>
        public string GetApelidoColetor()
        {
            string sql = "SELECT APELIDO FROM IS$GETCOLETORES('" + EscapaSql(Statics.chaveColetor) + "')";
            string apelido = "";
            try{
            FbDataReader rdr = ControladoraBancoFirebird.ExecuteQuery(sql, false);
            // A null reader is treated as a failed query and also marks the device as not
            // installed, unlike an empty result.
            if (rdr == null)
            {
                TraceLog.Trace("Fala ao realizar a consulta de coletores: "+sql);
                dispositivoInstalado = false;
                return "";
            }
            if (rdr.HasRows)
            {

                while (rdr.Read())
                {
                    apelido = rdr.GetString(0);
                }
            }
            }catch{

            }
            return apelido;
        }

        /// <summary>
        /// Clears every piece of per-device state and deletes the cached local database and config
        /// copies, so the next collector cannot reuse them; a failed delete is ignored and the old
        /// file stays.
        /// </summary>
        private void RmDeviceManagerDeviceDisconnected(object sender, RemoteDeviceConnectEventArgs e)
        {
            
            dispositivo = "";
            dispositivoInstalado = false;
            LblNotificao.Text = "Coletor não conectado!";
            remoteDevice = null;
            enviaBancoNovamente = false; 
            Statics.chaveColetor = "";
            if(File.Exists(Statics.pastaDesktop+"tempbd\\prod.s3db")){
                try{
                    File.Delete(Statics.pastaDesktop + "tempbd\\prod.s3db");
                }catch(Exception ex){
                
                }
            }
            if (File.Exists(Statics.pastaDesktop + "tempcol\\config.cfg"))
            {
                try
                {
                    File.Delete(Statics.pastaDesktop + "tempcol\\config.cfg");
                }
                catch (Exception ex)
                {

                }
            }
        }
        
        private void RmDeviceManagerDeviceConnected(object sender, RemoteDeviceConnectEventArgs e)
        {
                SetaColetorConectado();
        }

        
        /// <summary>
        /// Moves a downloaded file into remPath + "enviados/", creating that folder first when it
        /// is missing.
        /// </summary>
        private void MoveRemoteFile(RemoteDevice rem, string remPath, string arquivo)
        {
          
            if (!RemoteDirectory.Exists(rem, remPath + "enviados/"))
            {
                RemoteDirectory.CreateDirectory(rem, remPath + "enviados/");
            }
            // If no file of the same name is in "enviados/", the file is moved under its own name.
            // Otherwise the name gets a numeric suffix. Each Move that fails on a taken name tries
            // the next one, so "x.txt" becomes "x.txt_0", then "x.txt_1", and so on until a Move
            // succeeds. Any other failure is thrown to the caller.
            if (!RemoteFile.Exists(rem, remPath + "enviados/" + arquivo))
                RemoteFile.Move(rem, Statics.caminhoDispositivo + arquivo, remPath + "enviados/" + arquivo);
            else
            {
                int i = 0;
                while (true)
                {
                    try
                    {
                        RemoteFile.Move(rem, remPath + arquivo, remPath + "enviados/" + arquivo + "_" + i);
                    }
                    catch (Exception e)
                    {
                        // When the suffixed name is still free, the failure was not a name clash,
                        // so it is rethrown instead of looping.
                        if (!RemoteFile.Exists(rem, remPath + "enviados/" + arquivo + "_" + i))
                            throw;
                        i++;
                        continue;
                    }
                    break;
                }
                
            }
        }

        /// <summary>
        /// Runs after SetaColetorConectado has resolved the device folder; with no known folder it
        /// returns without telling the user, while a folder missing on the device gets a message.
        /// </summary>
        private void BuscaArquivosDispositivo(RemoteDevice rem)
        {
            if (Statics.caminhoDispositivo == "") return;
            Forms.Transferencia transf;
            string[] arquivos;
            if (RemoteDirectory.Exists(rem, Statics.caminhoDispositivo))
            {
                arquivos = RemoteDirectory.GetFiles(rem, Statics.caminhoDispositivo);
            }
            else
            {
                MessageBox.Show("Caminho do dispositivo não encontrado!");
                return;
            }

            int contador = 0;

            // Only names ending in ".txt" or ".xml" count; EndsWith is case-sensitive, so ".TXT"
            // files are neither counted nor downloaded.
            foreach (string arq in arquivos)
                if (arq.EndsWith(".txt") || arq.EndsWith(".xml")) contador++;

            // With zero files the condition short-circuits into the download branch without
            // asking; the loop then does nothing and the "no files" message below is shown. The
            // else branch is reached only when the user answers No.
            if (contador <= 0 || MessageBox.Show((contador > 1 ? "Existem " : "Existe ") + contador + (contador > 1 ? " arquivos" : " arquivo") + " para descarregar.\n\rDeseja descarregar os arquivos?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==  
                DialogResult.Yes)
            {
                string destino = "";

                transf = new Forms.Transferencia(contador);
                transf.BtnOk.Enabled = false;
                // The destination root is Settings.PastaArquivo whatever the device; a separator
                // is appended so the path built below has one between root and nickname.
                destino = BuscaCaminhoPastaColetor(rem);
                if(!destino.EndsWith("/") && !destino.EndsWith("\\")){
                    destino = destino + '\\';
                }
                transf.Show();
                ImprimeArquivos = false;
                printFiles = new List<string>();
                int i = 0;
                foreach (string arq in arquivos)
                {
                    if (arq.EndsWith(".txt") || arq.EndsWith(".xml"))
                    {
                        try
                        {
                            i++;
                            // Progress is the share of files started, e.g. with 3 files 33.3, 66.7
                            // and 100; with 200 files the first step is 0.5 and is raised to 1.
                            decimal perc = (i / (decimal)contador) * 100;
                            if(perc < 1)
                                perc = 1;
                            string local = GetTipoArquivo(arq);
                            // Files land in root\nickname\type folder, e.g. root\LOJA1\Etiquetas/
                            // for a "#E" file.
                            local = Path.Combine(destino,Path.Combine(Statics.apelidoColetor, local));
                            if (!Directory.Exists(local)) Directory.CreateDirectory(local);
                            transf.PerformStepPercent(perc, "Copiando " + local+arq);
                            // The copy overwrites any local file of the same name, so a
                            // re-downloaded file replaces the earlier copy.
                            RemoteFile.CopyFileFromDevice(rem, Statics.caminhoDispositivo + arq, Path.Combine(local, arq), true);
                            if (arq.StartsWith("#E")) printFiles.Add(Path.Combine(local, arq));
                            // Blocks until the import thread finishes; the import's true or false
                            // result is not returned here, so the move below happens whether or
                            // not the import succeeded.
                            ProcessaArquivo(arq, local);
                            // The file leaves the device folder only after copy and import
                            // returned; a failed copy skips the move and leaves it on the device
                            // for the next download.
                            MoveRemoteFile(rem, Statics.caminhoDispositivo, arq);
                        }
                        catch (Exception ex)
                        {
                            TraceLog.Trace("Erro ao receber arquivo(s)!\n\r" + ex.Message);
                            contador = 0;
                            transf.Close();
                        }
                    }
                }
                if (contador > 0)
                {
                    if (File.Exists(Statics.pastaDesktop + "tempc.cfg")) File.Delete(Statics.pastaDesktop + "tempc.cfg");
                    int num_enviados = 0;
                    // Counts the entries already in enviados/; the cleanup below only starts once
                    // there are more than 15.
                    foreach (string arq in RemoteDirectory.GetFiles(rem, Statics.caminhoDispositivo + "enviados/"))
                    {
                        num_enviados++;
                    }

                    if (num_enviados > 15)
                    {
                        // Past that threshold, every entry created more than 10 days ago is
                        // deleted; newer ones stay even if that keeps the folder above 15.
                        DateTime date = DateTime.Now.AddDays(-10);
                        foreach (string arq in RemoteDirectory.GetFiles(rem, Statics.caminhoDispositivo + "enviados/"))
                        {
                            if (RemoteFile.Exists(rem, Statics.caminhoDispositivo + "enviados/" + arq))
                            {
                                try
                                {
                                    DateTime data = RemoteFile.GetCreationTime(rem, Statics.caminhoDispositivo + "enviados/" + arq);
                                    if (data < date)
                                    {
                                        RemoteFile.Delete(rem, Statics.caminhoDispositivo + "enviados/" + arq);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceLog.Trace("Falha ao remover arquivos do coletor em: " + Statics.caminhoDispositivo +
                                               "enviados/" + arq+"\n\r "+ex.Message);   
                                }

                            }
                        }

                    }
                    MessageBox.Show("Recebido: " + contador + (contador > 1 ? " arquivos" : " arquivo") + " em " + destino);
                    // The print prompt needs a "#E" file in this download and
                    // Configs.impressora_servidor; a Yes raises Changed so listeners can print
                    // printFiles.
                    if(ImprimeArquivos)
                        if(Configs.impressora_servidor)
                            if(MessageBox.Show("Deseja imprimir as etiquetas dos arquivos?","Atenção!",
                                    MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                OnChanged();
                            }
                    ImprimeArquivos = false;
                }
                else
                {
                    MessageBox.Show("Nenhum arquivo para ser descarregado do '" + Statics.apelidoColetor + "'!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                transf.Close();
            }
            else
            {

                MessageBox.Show("Nenhum arquivo para ser descarregado do '" + Statics.apelidoColetor + "'!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Checks run in this order, so a "#E" name wins over ".xml", and an ".xml" name starting
        /// with "#PC", "#S" or "#TR" goes to Notas/. Anything unmatched is an inventory. The
        /// returned names end in "/" and must match the strings compared in setFiles. Classifying a
        /// "#E" file also sets ImprimeArquivos.
        /// </summary>
        public string GetTipoArquivo(string arquivo)
        {
            string pasta = "";
            if (arquivo.StartsWith("#E"))
            {
                pasta = "Etiquetas/";
                ImprimeArquivos = true;
            }
            else if (arquivo.EndsWith(".xml"))
                pasta = "Notas/";
            else if (arquivo.StartsWith("#PC"))
                pasta = "Concorrencia/";
            else if (arquivo.StartsWith("#S"))
                pasta = "Sugestao/";
            else if (arquivo.StartsWith("#TR"))
                pasta = "Trocas/";
            else
                pasta = "Inventarios/";
            return pasta;
        }

        
        /// <summary>
        /// Classifies the file again, makes sure the local folder exists, then runs the matching
        /// import on a separate thread and waits for it.
        /// </summary>
        public void ProcessaArquivo(string _arquivo, string _enderecoPastaColetor)
        {
            pasta = GetTipoArquivo(_arquivo);
            enderecoPastaColetor = _enderecoPastaColetor;
            arquivo = _arquivo;

            // In the download loop the folder already exists; a failure to create it here only
            // shows a message and the import still runs.
            if (!Directory.Exists(enderecoPastaColetor))
            {
                try{
                    Directory.CreateDirectory(enderecoPastaColetor);
                }catch{
                    MessageBox.Show("A pasta destino: " + enderecoPastaColetor + pasta + " não pode ser criada em seu computador!");
                    if (File.Exists(Statics.pastaDesktop + "tempc.cfg")) File.Delete(Statics.pastaDesktop + "tempc.cfg");
                }
            }
            try{
                string pastaArquivo = pasta;
                string enderecoArquivo = enderecoPastaColetor;
                string nomeArquivo = arquivo;
                // The thread lambda captures local copies rather than the fields above. Those
                // fields are overwritten for every file in the download loop, so a thread that
                // read them late could import the wrong file. The thread is STA because the import
                // methods may show message boxes. The caller waits for the import before the next
                // file, since every import writes through ControladoraBancoFirebird's one
                // connection; it keeps handling its messages meanwhile, as the import may Invoke
                // onto its thread (the service window's log).
                Thread t = new Thread(() => setFiles(pastaArquivo, enderecoArquivo, nomeArquivo));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                while (!t.Join(100)) Application.DoEvents();
            }catch(Exception ex)
            {
                TraceLog.Trace(ex.Message);
            }
        }

        /// <summary>
        /// Written for each file by ProcessaArquivo; the import thread receives copies instead of
        /// reading these.
        /// </summary>
        private string pasta;
        private string enderecoPastaColetor;
        private string arquivo;

        /// <summary>
        /// Dispatches on the exact folder name from GetTipoArquivo, including the trailing slash;
        /// the importers' results are discarded and an unknown name imports nothing.
        /// </summary>
        private void setFiles(string pasta, string enderecoPastaColetor, string arquivo)
        {
            if (pasta == "Etiquetas/")
                AddUpdtEtiquetasFB(Path.Combine(enderecoPastaColetor, arquivo));                
            else if (pasta == "Concorrencia/")
                AddUpdtColetaConcFB(Path.Combine(enderecoPastaColetor, arquivo));
            else if (pasta == "Sugestao/")
                
                    AddUpdtSugestaoFB(Path.Combine(enderecoPastaColetor, arquivo));
            else if (pasta == "Inventarios/")
                    AddUpdtInventarioFB(Path.Combine(enderecoPastaColetor, arquivo));
            else if (pasta == "Trocas/")
                    Utils12.ServiceModel.TrocaModel.AddUpdtTrocasFb(Path.Combine(enderecoPastaColetor, arquivo));        
            else if (pasta == "Notas/")
                    AddUpdtNotasFB(Path.Combine(enderecoPastaColetor, arquivo));
        }

        /// <summary>
        /// Imports an inventory file in two passes: the first line creates the header record and
        /// yields its id, then every line is read again and sent to IS$ADDUPDTCOLETORTMP with that
        /// id. Returns false on the first rejected or failing line; rows already executed are not
        /// undone here.
        /// </summary>
        public bool AddUpdtInventarioFB(string p)
        {
            if (!File.Exists(p))
            {
                TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird! - Em ControladoraRapi.AddupdtInventarioFB(" + p+");");
                return false;
            }

            StreamReader arq = new StreamReader(p);
            string linha, cabec="";
            string[] dadosCabec;
            try
            {

                linha = arq.ReadLine();
                // Fields are split on ';', and only when that gives a single field on '|', so a
                // line may use either separator but not a mix.
                dadosCabec = linha.Split(';');
                if (dadosCabec.Length == 1)
                {
                    dadosCabec = linha.Split('|');
                }
                // The header must have more than 4 fields, because dadosCabec[4] is read. A header
                // of 4 or fewer fields leaves cabec
                // empty and the item SQL is built with an empty header id.
                if (cabec == "" && dadosCabec.Length > 4)
                {
                    long idLista = 0;
                    // p comes from Path.Combine with a folder ending in "Inventarios/", so the
                    // part after the last '/' is the bare file name, e.g.
                    // ...\Inventarios/123_id_x.txt gives 123_id_x.txt.
                    string[] nomearq = p.Split('/');
                    string nomeArquivo = nomearq[nomearq.Length - 1].ToString();
                    // A number before "_id_" links the header to that list, e.g. 123_id_x.txt
                    // gives idLista 123; a non-numeric prefix makes long.Parse throw out of this
                    // method. Without "_id_" the list id is 0.
                    if (p.Contains("_id_"))
                    {
                        int idArquivo = nomeArquivo.IndexOf("_id_");
                        string idArquivoLista = nomeArquivo.Substring(0, idArquivo);
                        idLista = long.Parse(idArquivoLista);
                    }

                    // Header field 4 is passed as the collector and field 3 as the user; the
                    // latter must parse as a long inside AddUpdtColetaInvFB.
                    cabec = AddUpdtColetaInvFB(nomeArquivo, dadosCabec[4], dadosCabec[3], idLista);
                    if (cabec == "")
                    {
                        return false;
                    }
                }
            }
            finally
            {
                arq.Dispose();
            }
            string[] dados;
            string sql;
        
            // The second reader starts again at the first line, so the header line is validated
            // and imported like any item line.
            arq = new StreamReader(p);
            try
            {
                while ((linha = arq.ReadLine()) != null)
                {
                    dados = linha.Split(';');
                    if (dados.Length == 1)
                    {
                        dados = linha.Split('|');
                    }
                    sql = "";
                    if (linha.Trim() == "")
                        continue;
                    // Accepted lines have exactly 6 or at least 10 fields, a numeric quantity in
                    // field 1 (a comma counts as the decimal point) and a numeric field 3; the
                    // first line failing this aborts the whole import.
                    if (dados.Length < 6 || dados.Length > 6 && dados.Length < 10 || !EhNumeroSql(dados[1].Replace(",", ".")) || !EhNumeroSql(dados[3]))
                    {
                        TraceLog.Trace("Falhou inventario : " + linha);
                        return false;
                    }
                    // Date and time are joined in dotted form: field 2 "dd/mm/yyyy" becomes
                    // "dd.mm.yyyy" and field 5 "10.30" becomes "10:30".
                    string data = dados[2].Replace("/", ".") + " " + dados[5].Replace(".", ":");
                    // Field 3 is passed twice, in the seventh and ninth positions, and the
                    // quantity goes in unquoted after the comma-to-dot swap, which is why both
                    // were checked as numbers above.
                    sql = "EXECUTE PROCEDURE IS$ADDUPDTCOLETORTMP(0, '" + EscapaSql(dados[0]) + "', " +
                          dados[1].Replace(",", ".") + ", " + cabec + ", '" + EscapaSql(data) + "', 0," +
                          dados[3] + ", '" + Statics.COMPUTADOR + "', " + dados[3];
                    // A 6-field line gets empty text and the 01.01.0001 placeholder dates for the
                    // optional columns. Any other length reads fields 6 to 9; lines of 7 to 9
                    // fields were refused above. Empty date fields also fall back to 01.01.0001.
                    if (dados.Length == 6)
                        sql = sql + ",'','01.01.0001','01.01.0001','')";
                    else
                        sql = sql + ",'" + EscapaSql(dados[6]) + "','" +
                              (dados[7].ToString() == "" ? "01.01.0001" : dados[7].ToString().Replace('/', '.').Replace("'", "")) + "','" +
                              (dados[8].ToString() == "" ? "01.01.0001" : dados[8].ToString().Replace('/', '.').Replace("'", "")) + "','" +
                              EscapaSql(dados[9]) + "')";
                    // Each line runs as its own statement; the first database error stops the
                    // import with false.
                    try
                    {
                        ControladoraBancoFirebird.ExecuteNonQuery(sql);
                        TraceLog.Trace("Sucesso inventario: " + sql);
                    }
                    catch (Exception ex)
                    {
                        TraceLog.Trace("Falhou inventario : " + sql);
                        return false;
                    }

                }
            }
            finally
            {
                arq.Dispose();
            }
            TraceLog.Trace("Inventario inserido no banco!");
            return true;
        }

        /// <summary>
        /// Imports an XML notes file: resets the counts of the receiving order named in the file
        /// name, reads the notes, saves them through NotaModel and marks the order with status 3.
        /// Returns false when any of this throws.
        /// </summary>
        public bool AddUpdtNotasFB(string nomearquivo)
        {
            Emodel.OnChanged("IMPORTAÇÃO DE NOTA: "+nomearquivo);
            ArquivoXml xml = new ArquivoXml(nomearquivo);
            List<Nota> notas = new List<Nota>();
            try
            {
                // The base name decides how it is read: "OR0000012345.xml" gives order
                // "0000012345", the first 10 characters left after every "OR" is removed; a
                // shorter remainder makes Substring throw into the catch below. Other names are
                // tried as yyyyMMdd.
                string numor = Path.GetFileName(nomearquivo).Replace(".xml", "");
                DateTime data = DateTime.Now;
                string or = "";
                if (numor.StartsWith("OR"))
                    or = numor.Replace("OR", "").Substring(0, 10);
                else
                {
                    try
                    {
                        data = DateTime.ParseExact(numor, "yyyyMMdd",
                                            new System.Globalization.CultureInfo("pt-BR"));
                    }
                    catch
                    {
                        data = DateTime.Now;
                    }
                }
                
                try
                {
                    // For a name without "OR" the order number is empty; a failure of this reset
                    // is logged and the import goes on.
                    string sqlzerarconta = "EXECUTE PROCEDURE RCB$ZERARCONTAGENSOR((SELECT ID FROM RCB$ORDEMRECEBIMENTO WHERE NUMOR = '" + EscapaSql(or) + "'), 1, 'RECEBIMENTO','CYSAVO',1)";
                    Emodel.OnChanged(sqlzerarconta);
                    ControladoraBancoFirebird.ExecuteNonQuery(sqlzerarconta);
                }
                catch (Exception ex)
                {
                    TraceLog.Trace(ex.Message);
                }
                
                
                notas = xml.ReadXml();

                notas = NotaModel.setNotas(notas);
                // Status 3 is set from the first item of the first note; usercol is parsed as a
                // double and taken as 0 when null.
                if(notas != null && notas[0].itens != null)NotaModel.setRcbOR(notas[0].itens[0].idor, 3,
                                        notas[0].usercol != null ? double.Parse(notas[0].usercol) : 0,
                                        notas[0].coletor);
            }
            catch (Exception ex)
            {
                TraceLog.Trace(ex.Message);
                // The order status is also set from the catch, only when a first nota with items
                // exists.
                if (notas != null && notas.Count > 0 && notas[0].itens != null && notas[0].itens.Any()) NotaModel.setRcbOR(notas[0].itens[0].idor, 3,
                                        notas[0].usercol != null ? double.Parse(notas[0].usercol) : 0,
                                        notas[0].coletor);
                return false;
            }
            

            return true;
        }
        

        /// <summary>
        /// Creates the inventory header through IS$ADDUPDTCOLETAINVENTARIO with ID 0 and returns
        /// the new id as text, or "" when the call throws or returns null.
        /// </summary>
        private string AddUpdtColetaInvFB(string nomearquivo, string coletor, string usercol, long idLista)
        {
            string[] parametros = {
                                      "@ID",
                                      "@IDLISTA",
                                      "@DATAHORA",
                                      "@NOMEARQUIVO",
                                      "@COLETOR",
                                      "@LOCAL",
                                      "@AUTORIZADO"
                                  };

            FbDbType[] tipos = {
                                   FbDbType.BigInt,
                                   FbDbType.BigInt,
                                   FbDbType.VarChar,
                                   FbDbType.VarChar,
                                   FbDbType.VarChar,
                                   FbDbType.VarChar,
                                   FbDbType.BigInt
                               };
            // usercol is parsed here and again for p7, both outside the try, so a non-numeric
            // header field throws out of this method instead of returning "".
            object[] valores = {
                                   0,
                                   idLista,
                                   Statics.getData(false).Replace('/', '.'),
                                   nomearquivo,
                                   coletor,
                                   Statics.COMPUTADOR,
                                   long.Parse(usercol)
                               };

            FbParameter p1 = new FbParameter("@ID", 0);
            FbParameter p2 = new FbParameter("@IDLISTA", idLista);
            FbParameter p3 = new FbParameter("@DATAHORA", Statics.getData(false).Replace('/', '.'));
            FbParameter p4 = new FbParameter("@NOMEARQUIVO", nomearquivo);
            FbParameter p5 = new FbParameter("@COLETOR", coletor);
            FbParameter p6 = new FbParameter("@LOCAL", Statics.COMPUTADOR);
            FbParameter p7 = new FbParameter("@AUTORIZADO", long.Parse(usercol));
            FbParameter[] parms = {
                                      p1,
                                      p2,
                                      p3,
                                      p4,
                                      p5,
                                      p6,
                                      p7
                                  };

            object obj = null;
            try
            {
                obj = ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTCOLETAINVENTARIO", parms);
            }
            catch
            {

            }
            // The result must be a boxed long; the cast fails for any other type returned.
            if (obj != null)
                return ((long)(obj)).ToString();
            else
                return "";
        }

        /// <summary>
        /// Imports a label file: a header line of more than 3 fields creates the record through
        /// AddColetaEtiqFB, then every 4-field line, the header included if it has 4 fields,
        /// becomes a call to IS$ADDUPDTCOLETAETIQUETAS_ITENS. Lines of other lengths are skipped.
        /// </summary>
        public bool AddUpdtEtiquetasFB(string p)
        {
            if (!File.Exists(p))
            {
                TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird! - Em ControladoraRapi.AddUpdtEtiquetasFB(" + p + ");");
                return false;
            }
            StreamReader arq = new StreamReader(p);
            string linha, cabec = "";
            string[] dadosCabec;
            try
            {

                linha = arq.ReadLine();
                dadosCabec = linha.Split(';');
                if (dadosCabec.Length == 1)
                {
                    dadosCabec = linha.Split('|');
                }
                // Header field 2 is the user and Statics.chaveColetor the collector; a shorter
                // header leaves cabec empty and the item SQL carries an empty header id.
                if (cabec == "" && dadosCabec.Length > 3)
                {
                    cabec = AddColetaEtiqFB(p, Statics.chaveColetor, dadosCabec[2]);
                    if (cabec == "")
                    {
                        return false;
                    }
                }
            }
            finally
            {
                arq.Dispose();
            }
            string[] dados;
            string sql, emissao;
            arq = new StreamReader(p);
            try
            {
                // Read errors are swallowed by the inner catch and the method still returns true;
                // validation and database failures return false from inside it.
                try
                {
                    while ((linha = arq.ReadLine()) != null)
                    {
                        dados = linha.Split(';');
                        if (dados.Length == 1)
                        {
                            dados = linha.Split('|');
                        }
                        // Fields are code, quantity, a second number and the issue date; fields 1
                        // and 2 go into the SQL unquoted, so both must be numbers.
                        if (dados.Length == 4)
                        {
                            if (!EhNumeroSql(dados[1]) || !EhNumeroSql(dados[2]))
                            {
                                TraceLog.Trace("Falhou inventario : " + linha);
                                return false;
                            }
                            emissao = dados[3].ToString().Replace('/', '.');
                            // The first argument is null, unlike the inventory procedure, which
                            // gets 0, and Settings.Empresa is appended last.
                            sql = "EXECUTE PROCEDURE IS$ADDUPDTCOLETAETIQUETAS_ITENS(null, " + cabec + ", '" + EscapaSql(dados[0]) +
                                  "', " + dados[1] + ", '" + EscapaSql(emissao) + "', " + dados[2] + ", '" + Statics.COMPUTADOR +
                                  "', 0, " + Settings.Empresa + ")";
                            try
                            {
                                ControladoraBancoFirebird.ExecuteNonQuery(sql);
                                TraceLog.Trace("Sucesso inventario: " + sql);
                            }
                            catch (Exception ex)
                            {
                                TraceLog.Trace("Falhou inventario : " + sql);
                                return false;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                arq.Dispose();
            }
            TraceLog.Trace("Dados de Sugestão já inseridos no Intellicash!");
            return true;
        }

        /// <summary>
        /// Creates the label header through IS$ADDUPDTCOLETAETIQUETAS and returns its id as text,
        /// or "" when the call throws or returns null; nomearquivo is the full local path.
        /// </summary>
        private string AddColetaEtiqFB(string nomearquivo, string coletor, string usercol)
        {
            string[] parametros = {
                                      "@ID",
                                      "@IDCOLETOR",
                                      "@ARQUIVO",
                                      "@DATADESCARGA",
                                      "@LOCAL"
                                  };

            FbDbType[] tipos = {
                                   FbDbType.BigInt,
                                   FbDbType.VarChar,
                                   FbDbType.VarChar,
                                   FbDbType.Date,
                                   FbDbType.VarChar
                               };
            object[] valores = {
                                   0,
                                   coletor,
                                   nomearquivo,
                                   Statics.getData(false),
                                   Statics.COMPUTADOR
                               };

            FbParameter p1 = new FbParameter("@ID", 0);
            FbParameter p2 = new FbParameter("@IDCOLETOR", coletor);
            FbParameter p3 = new FbParameter("@ARQUIVO", nomearquivo);
            FbParameter p4 = new FbParameter("@DATADESCARGA", Statics.getData(false));
            FbParameter p5 = new FbParameter("@LOCAL", Statics.COMPUTADOR);
            FbParameter[] parms = {
                                      p1,
                                      p2,
                                      p3,
                                      p4,
                                      p5
                                  };
            object obj = null;
            try
            {
                obj = ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTCOLETAETIQUETAS", parms);
            }
            catch
            {

            }
            if (obj != null)
                return ((long) (obj)).ToString();
            else
                return "";
        }

        /// <summary>
        /// Imports a price-suggestion file with no header: each 5-field line becomes one
        /// IS$ADDUPDTSUGPRECO call, and lines of other lengths are skipped. Returns false on the
        /// first non-numeric field or database error; read errors are swallowed and give true.
        /// </summary>
        public bool AddUpdtSugestaoFB(string p)
        {
            if (!File.Exists(p))
            {
                TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird!");
                return false;
            }
            StreamReader arq = new StreamReader(p);
            try
            {
                string linha;
                while ((linha = arq.ReadLine()) != null)
                {
                    string[] dados = linha.Split(';');
                    if (dados.Length == 1)
                    {
                        dados = linha.Split('|');
                    }

                    if (dados.Length == 5)
                    {
                        if (!EhNumeroSql(dados[1]) || !EhNumeroSql(dados[4]))
                        {
                            TraceLog.Trace("Import Sugestão: " + linha);
                            return false;
                        }
                        // Field 4 is passed twice, in the sixth and ninth positions, as in the
                        // inventory call.
                        string sql = "EXECUTE PROCEDURE IS$ADDUPDTSUGPRECO(0, '" + EscapaSql(dados[0]) + "', " + dados[1] + ", '" +
                                     EscapaSql(dados[2]) + "', '" + EscapaSql(dados[3]) + "', " + dados[4] + ", 0, '" + Statics.COMPUTADOR +
                                     "', " + dados[4] + ")";
                        try
                        {
                            ControladoraBancoFirebird.ExecuteNonQuery(sql);
                            TraceLog.Trace("Sucesso Sugestão: " + sql);
                        }
                        catch (Exception ex)
                        {
                            TraceLog.Trace("Import Sugestão: " + sql+ex.Message);
                            return false;
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                arq.Dispose();
            }
            TraceLog.Trace("Dados de Sugestão já inseridos no Intellicash!");
            return true;
        }

        /// <summary>
        /// Imports a competitor-price file: the first line, split on '$', must have three parts,
        /// the third being the user code. A collection record is created with it, and each later
        /// line of 6 fields adds a price through IS$ADDUPDTPRECOCONCORRENCIA.
        /// </summary>
        public bool AddUpdtColetaConcFB(string arquivo)
        {

            string data = Statics.getData(false);
            long idColeta, idConcorrencia = 0;
            string codBarra = "";

            if (!File.Exists(arquivo))
            {
                TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird!");
                return false;
            }
            StreamReader arq = new StreamReader(arquivo);
            try
            {
                string linha = arq.ReadLine();
                string[] dados = linha.Split('$');
                if (dados.Length == 3)
                {
                    // For example a first line "a$b$42" gives codBarra 42; it is parsed as a long
                    // outside any try below, so a non-numeric code throws out of the method.
                    codBarra = dados[2];
                }
                else
                {
                    MessageBox.Show("Formato do arquivo inválido.\n" + arquivo, "Falhou", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            finally
            {
                arq.Dispose();
            }
            string[] parametros = {
                                      "@ID",
                                      "@DATA",
                                      "@COLETOR",
                                      "@CODUSER",
                                      "@MODULO",
                                      "@LOCAL",
                                      "@AUTORIZADO"
                                  };

            FbDbType[] tipos = {
                                   FbDbType.BigInt,
                                   FbDbType.Date,
                                   FbDbType.VarChar,
                                   FbDbType.BigInt,
                                   FbDbType.VarChar,
                                   FbDbType.VarChar,
                                   FbDbType.BigInt
                               };
            object[] valores = {
                                   0,
                                   data,
                                   Statics.chaveColetor,
                                   long.Parse(codBarra),
                                   "COLETOR",
                                   Statics.COMPUTADOR,
                                   long.Parse(codBarra)
                               };

            object resultado = null;
            try
            {
                FbParameter p1 = new FbParameter("@ID", 0);
                FbParameter p2 = new FbParameter("@DATA", data);
                FbParameter p3 = new FbParameter("@COLETOR", Statics.chaveColetor);
                FbParameter p4 = new FbParameter("@CODUSER", long.Parse(codBarra));
                FbParameter p5 = new FbParameter("@MODULO", "COLETOR");
                FbParameter p6 = new FbParameter("@LOCAL", Statics.COMPUTADOR);
                FbParameter p7 = new FbParameter("@AUTORIZADO", long.Parse(codBarra));
                FbParameter[] parms = {
                                          p1,
                                          p2,
                                          p3,
                                          p4,
                                          p5,
                                          p6,
                                          p7
                                      };
                resultado = ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTCOLETACONCORRENCIA", parms);
            }
            catch
            {

            }
            // When the collection record cannot be created the items are not read and the method
            // still returns true.
            if(resultado != null)
            {

                idColeta = (long)(resultado);
                if (!File.Exists(arquivo))
                {
                    TraceLog.Trace("Erro ao encontrar arquivo para inserir dados no banco Firebird!");
                    return false;
                }
                arq = new StreamReader(arquivo);
                try
                {
                    // This read discards the header line before the loop.
                    string linha = arq.ReadLine();
                    string[] dados;
                    while ((linha = arq.ReadLine()) != null)
                    {
                        dados = linha.Split(';');
                        if (dados.Length == 1)
                        {
                            dados = linha.Split('|');
                        }
                        // Item fields: 0 EAN, 1 price, 3 competitor id, 4 date text, 5 user; field
                        // 2 is not read. Any line without exactly 6 fields aborts with false,
                        // keeping the prices already saved.
                        if (dados.Length == 6)
                        {
                            idConcorrencia = 0;
                            string ean = dados[0].ToString();
                            // Commas are turned into dots and then parsed with the invariant
                            // culture, so "12.90" and "12,90" both give 12.90 on any machine.
                            decimal preco = decimal.Parse(dados[1].Replace(',', '.'), CultureInfo.InvariantCulture);
                            // long.Parse for the competitor and the user runs outside the
                            // procedure's try, so a bad number ends the method with an exception.
                            idConcorrencia = long.Parse(dados[3]);
                            data = dados[4].ToString();
                            string user = dados[5].ToString();

                            FbParameter p1 = new FbParameter("@ID", 0);
                            FbParameter p2 = new FbParameter("@IDCONCORRENCIA", idConcorrencia);
                            FbParameter p3 = new FbParameter("@IDCOLETAGEM", idColeta);
                            FbParameter p4 = new FbParameter("@EAN", ean);
                            FbParameter p5 = new FbParameter("@PRECO", preco);
                            FbParameter p6 = new FbParameter("@DATA", data);
                            FbParameter p7 = new FbParameter("@CODUSER", long.Parse(user));
                            FbParameter p8 = new FbParameter("@MODULO", "COLETOR");
                            FbParameter p9 = new FbParameter("@LOCAL", Statics.COMPUTADOR);
                            FbParameter p10 = new FbParameter("@AUTORIZADO", long.Parse(user));
                            FbParameter[] parms = {
                                                      p1,
                                                      p2,
                                                      p3,
                                                      p4,
                                                      p5,
                                                      p6,
                                                      p7,
                                                      p8,
                                                      p9,
                                                      p10
                                                  };


                            try
                            {
                                // A failing price call is ignored and the next line is processed.
                                resultado = ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTPRECOCONCORRENCIA", parms);
                            }
                            catch
                            {

                            }
                            ean = "";
                            preco = 0;
                            idConcorrencia = 0;
                            data = "";
                            user = "";
                        }
                        else
                        {
                            TraceLog.Trace("Formato do arquivo inválido.\n" + arquivo);
                            return false;
                        }
                    }
                }
                finally
                {
                    arq.Dispose();
                }
            }
            return true;

        }

        /// <summary>
        /// Ignores the device and returns the configured local download root.
        /// </summary>
        private string BuscaCaminhoPastaColetor(RemoteDevice rem)
        {
            return Settings.PastaArquivo;
        }

        public void SetMonitor()
        {
            RemoteDevice rem = null;
            CheckRemDev(ref rem);
            if (rem != null)
            {
            }
        }

        

        /// <summary>
        /// Installs the program: finds the device, builds the device folder one segment at a time,
        /// copies every file from the desktop "coletor" folder with a few names handled specially,
        /// then writes the start shortcut and stores the version in the device config.
        /// </summary>
        public void InstalaPrograma()
        {
            Forms.Transferencia transf = null;
            RemoteDevice rem = null;


            CheckRemDev(ref rem);

            if (rem != null)
            {
                // For "/A/B/" the segments give "/A" then "/A/B"; empty segments from leading,
                // trailing or doubled slashes are skipped.
                String[] folders = Statics.caminhoDispositivo.Split('/');
                string folder_atual = "/";
                for (int p = 0; p < folders.Length; p++)
                {
                    if (folders[p] == "")
                    {
                        continue;
                    }
                    string fold = folders[p];
                    if (!RemoteDirectory.Exists(rem, folder_atual + fold))
                    {
                        RemoteDirectory.CreateDirectory(rem, folder_atual + fold);
                    }
                    folder_atual = folder_atual + fold + "/";
                }

                if (!RemoteDirectory.Exists(rem, Statics.caminhoDispositivo + "enviados/"))
                    RemoteDirectory.CreateDirectory(rem, Statics.caminhoDispositivo + "enviados/");
                
                if (!Directory.Exists(Statics.pastaDesktop + "\\coletor\\"))
                    Directory.CreateDirectory(Statics.pastaDesktop + "\\coletor\\");

                String[] files = Directory.GetFiles(Statics.pastaDesktop + "\\coletor\\");

                string atalhoColetor = "";

                transf = new Forms.Transferencia(files.Length);
                transf.Show();
                int i = 0;
                foreach (string file in files)
                {
                    i++;
                    transf.PerformStep(i, "Copiando: " + file);
                    // Matches anywhere in the full path, so any file whose path contains the
                    // executable's name is taken as the shortcut target.
                    if(file.Contains("CysaVoCol.exe")){
                        atalhoColetor = Statics.caminhoDispositivo + file.Split('\\')[file.Split('\\').Length - 1];
                    }
                        
                    // The \Windows helper is only copied when absent and never overwritten; a
                    // failed copy asks the user to place it manually and installation goes on.
                    if (file.Contains("cerdisp2.exe"))
                    {
                        if(!RemoteFile.Exists(rem , "\\Windows\\" + file.Split('\\')[file.Split('\\').Length-1]))
                        try{
                            RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "\\coletor\\" + file.Split('\\')[file.Split('\\').Length-1], "\\Windows\\" + file.Split('\\')[file.Split('\\').Length-1], false);
                        }catch (Exception ex)
                        {
                            MessageBox.Show("Erro ao enviar arquivo de exibição da interface ''cerdisp2.exe'';\n Copie manualmente o arquivo para a pasta Windows ou System do Coletor;");
                        }
                    }
                    else if (file.Contains("prod.s3db"))
                    {
                        // An existing device database is not simply overwritten: RestauraBanco
                        // first keeps a timestamped local backup, then pushes the fresh template.
                        if (RemoteFile.Exists(rem, Statics.caminhoDispositivo + file.Split('\\')[file.Split('\\').Length - 1]))
                        {
                            RestauraBanco();
                        }
                        else
                        {
                            try
                            {
                                RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "\\coletor\\" + file.Split('\\')[file.Split('\\').Length - 1], Statics.caminhoDispositivo + file.Split('\\')[file.Split('\\').Length - 1], true);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Erro ao enviar banco de dados do sistema:\n" + ex.StackTrace);
                                if (transf != null) transf.Close();
                                return;
                            }
                        }
                    }
                    else if (file.Contains("config.cfg"))//Envia arquivo de configuração de acordo com a versão do coletor
                    {
                        // The device's current config is pulled, checked against the version and
                        // sent back; the send happens because the pull set
                        // enviaConfiguracoesNovamente.
                        PegaArquivoConfiguracaoColetor();
                        Configs.CheckColVersion();
                        EnviaArquivoConfiguracaoColetor();
                    }
                    else
                    {
                        try{
                            RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "\\coletor\\" + file.Split('\\')[file.Split('\\').Length - 1], Statics.caminhoDispositivo + file.Split('\\')[file.Split('\\').Length-1], true);
                        }catch(RapiException ex){
                            MessageBox.Show("Um erro ocorreu durante a instalaçao do sistema!\nVerifique se o programa está aberto no coletor e se o coletor está conectado corretamente na máquina!");
                            if (transf != null) transf.Close();
                            return;
                        }
                    }
                }
                if (atalhoColetor != "") //Exclui arquivo de atalho e cria novo com caminho atualizado para execução em menu de executáveis
                {
                    if (RemoteFile.Exists(rem, "\\Windows\\Desktop\\Cysavo.lnk"))
                    {
                        
                        try
                        {
                            RemoteFile.Delete(rem, "\\Windows\\Desktop\\Cysavo.lnk");
                        }
                        catch
                        {
                        }
                    }

                    if (RemoteFile.Exists(rem, "\\Windows\\Start Menu\\Programs\\Cysavo.lnk"))
                    {
                        
                        try
                        {
                            RemoteFile.Delete(rem, "\\Windows\\Start Menu\\Programs\\Cysavo.lnk");
                        }
                        catch
                        {
                        }
                    }
                    StreamWriter arq = new StreamWriter(Statics.pastaDesktop + "Cysavo.lnk");
                    // The shortcut text is the target length, '#' and the quoted path with
                    // backslashes. For example "/App/CysaVoCol.exe" (24 characters) gives
                    // 24#"\App\CysaVoCol.exe". The length is taken before Replace, which
                    // keeps the length unchanged.
                    arq.Write( atalhoColetor.Length + "#\"" + atalhoColetor.Replace('/','\\') + "\"");
                    arq.Close();
                    // The shortcut goes to the device desktop when that folder exists, otherwise
                    // to the Start Menu programs folder.
                    if (RemoteDirectory.Exists(rem, "\\Windows\\Desktop\\"))
                    {
                        try
                        {
                            RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "Cysavo.lnk", "\\Windows\\Desktop\\Cysavo.lnk", true);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                        }
                    }
                    else
                    {
                        try
                        {
                            RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "Cysavo.lnk", "\\Windows\\Start Menu\\Programs\\Cysavo.lnk", true);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                        }
                    }
                    File.Delete(Statics.pastaDesktop + "Cysavo.lnk");
                }
                if(File.Exists(Statics.pastaDesktop+"tempcol\\config.cfg")){//Armazena versão da empresa no Coletor
                    Configs.versao = Settings.Versao;
                    Configs.salvaConfigs(Statics.pastaDesktop + "tempcol\\config.cfg");
                    // This send only copies when enviaConfiguracoesNovamente is still set; a
                    // config.cfg handled in the copy loop has already cleared it.
                    EnviaArquivoConfiguracaoColetor();
                }
                 

                    // Refreshes Statics.chaveColetor from the device registry, creating the key on
                    // a first install.
                    getRegistroMaquina();
                if (transf != null) transf.Close();
                MessageBox.Show("Instalação concluída!");
            }
            else
                MessageBox.Show("O dispositivo " + Statics.dispositivoConectado + " não foi encontrado!");

        }

        

        /// <summary>
        /// Sets rem to the first device whose Platform equals Statics.dispositivoConectado and
        /// leaves it unchanged when none matches, so callers start with null and test for it.
        /// </summary>
        public void CheckRemDev(ref RemoteDevice rem)
        {
            foreach (RemoteDevice remotedevice in rmDeviceManager.Devices)
            {
                string keyp = remotedevice.Platform;
                if (keyp.Equals(Statics.dispositivoConectado))
                {
                    rem = remotedevice;
                    break;
                }
            }
        }

        /// <summary>
        /// Downloads the named database into tempbd. Returns false and sets enviaBancoNovamente
        /// when the device, the local folder or the device path is missing or the copy fails; a
        /// database absent on the device returns false with the flag cleared.
        /// </summary>
        public bool RecebeBancoX(string banco)
        {
            RemoteDevice rem = null;
            foreach (RemoteDevice remotedevice in rmDeviceManager.Devices)
            {
                string keyp = remotedevice.Platform;
                if (keyp.Equals(Statics.dispositivoConectado))
                {
                    rem = remotedevice;
                    break;
                }
            }

            if (rem != null)
            {
                // The local copy is deleted first, so once the delete succeeds the File.Exists
                // test that follows is false and the download goes ahead; the early return only
                // applies if the file survived.
                if (File.Exists(Statics.pastaDesktop + "tempbd\\" + banco)) File.Delete(Statics.pastaDesktop + "tempbd\\" + banco);
                if (enviaBancoNovamente || !File.Exists(Statics.pastaDesktop + "tempbd/" + banco))
                    enviaBancoNovamente = false;
                else 
                    return true;
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(Statics.pastaDesktop + "tempbd\\");
                    if (!dir.Exists) Directory.CreateDirectory(Statics.pastaDesktop + "tempbd\\");
                }
                catch
                {
                    MessageBox.Show("Não foi possível criar o diretório necessário para o banco do coletor!\nFeche os programas no coletor ou tente reiniciá-lo!", "Erro!");
                    enviaBancoNovamente = true;
                    return false;
                }
                // Refreshes Statics.caminhoDispositivo; an empty result means the device has no
                // folder registered in Firebird.
                ProcuraCaminhoPasta(rem);
                if (Statics.caminhoDispositivo == "")
                {
                    enviaBancoNovamente = true;
                    return false;
                }
                Forms.Transferencia transf = new Forms.Transferencia(100);
                transf.BtnOk.Enabled = false;
                transf.Show();
                transf.PerformStep60("Recebendo banco: "+banco+"...");
                try
                {
                    if(RemoteFile.Exists(rem, Statics.caminhoDispositivo+banco))
                        RemoteFile.CopyFileFromDevice(rem, Statics.caminhoDispositivo + banco, Statics.pastaDesktop + "tempbd\\"+banco, true);
                    else
                    {
                        transf.Close();
                        return false;
                    }
                    transf.PerformStepAB(61, 100);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao buscar arquivo de banco no coletor!\nO CysaVo não pode estar aberto no coletor...", "Ops! :(");
                    transf.PerformStepAB(61, 100);
                    Thread.Sleep(150);
                    transf.Close();
                    enviaBancoNovamente = true;
                    return false;
                }
                transf.Close();
                enviaBancoNovamente = false;
                return true;
            }
            else
            {
                enviaBancoNovamente = true;
                return false;
            }
        }

        public bool RecebeBanco()
        {
            return RecebeBancoX("prod.s3db");
        }

        public void EnviaBanco()
        {
            EnviaBancoX("prod.s3db");
        }

        /// <summary>
        /// Sends tempbd\banco to the device folder currently in Statics.caminhoDispositivo, which
        /// is not refreshed here. Nothing is sent when the local file is missing; a failed copy is
        /// shown and not rethrown, and the retry flag is cleared either way.
        /// </summary>
        public void EnviaBancoX(string banco)
        {
            Forms.Transferencia transf;
            RemoteDevice rem = null;

            CheckRemDev(ref rem);

            if (rem != null)
            {
                if (File.Exists(Statics.pastaDesktop + "tempbd\\" + banco))
                {
                    transf = new Forms.Transferencia(100);
                    transf.BtnOk.Enabled = false;
                    transf.Show();
                    transf.PerformStepAB(0, 40, "Enviando banco: " + banco + "...");
                    string local = Statics.pastaDesktop + "tempbd\\" + banco;
                    string coletor = Statics.caminhoDispositivo + banco;
                    try
                    {
                        transf.PerformStepAB(41, 75);
                        RemoteFile.CopyFileToDevice(rem, local, coletor, true);
                    }catch(Exception ex)
                    {
                        MessageBox.Show("Falha ao enviar o banco para o coletor! O CysaVo não pode estar aberto no coletor...\n"+ex.Message, "Ops! :(");
                    }
                    transf.PerformStepAB(76, 100);
                    transf.Close();
                }
                
                enviaBancoNovamente = false;
            }
            else
            {
                MessageBox.Show("Não foi possível encontrar nenhum dispositivo conectado ao computador!\nConecte o dispositivo e tente novamente!", "Erro!!");
            }
        }

        /// <summary>
        /// Pulls the device's config.cfg into tempcol and loads it into Configs; without one on the
        /// device, the desktop "coletor" template is loaded and copied there instead. Sets
        /// enviaConfiguracoesNovamente on success and throws when the device or its folder is
        /// missing.
        /// </summary>
        public bool PegaArquivoConfiguracaoColetor()
        {
            RemoteDevice rem = null;

            CheckRemDev(ref rem);

            // The device folder is checked with the path from the previous lookup, before
            // ProcuraCaminhoPasta refreshes it below.
            if (rem != null && RemoteDirectory.Exists(rem, Statics.caminhoDispositivo))
            {
                try
                {
                    DirectoryInfo col = new DirectoryInfo(Statics.pastaDesktop + "tempcol\\");
                    if (!col.Exists) Directory.CreateDirectory(Statics.pastaDesktop + "tempcol\\");


                }
                catch
                {
                    MessageBox.Show("Não foi possível criar o diretório necessário para o banco do coletor!\nFeche os programas no coletor ou tente reiniciá-lo!", "Erro!");
                    enviaConfiguracoesNovamente = false;
                    return false;
                }

                ProcuraCaminhoPasta(rem);
                if (Statics.caminhoDispositivo == "")
                {
                    enviaConfiguracoesNovamente = false;
                    return false;
                }
                // A stale local copy is removed first, so the existence test below reflects only
                // this download.
                if (File.Exists(Statics.pastaDesktop + "tempcol\\config.cfg")) File.Delete(Statics.pastaDesktop + "tempcol\\config.cfg");
                if (RemoteDirectory.Exists(rem, Statics.caminhoDispositivo))
                {
                    try
                    {
                        // A failed copy is ignored; the fallback to the template below covers it.
                        RemoteFile.CopyFileFromDevice(rem, Statics.caminhoDispositivo + "config.cfg",
                                                      Statics.pastaDesktop + "tempcol\\config.cfg",
                                                      true);
                    }
                    catch
                    {
                    }
                }


                if(File.Exists(Statics.pastaDesktop+ "tempcol\\config.cfg"))
                    Configs.carregaConfigs(Statics.pastaDesktop+ "tempcol\\config.cfg");

                if (!File.Exists(Statics.pastaDesktop + "tempcol\\config.cfg"))
                {
                    Configs.carregaConfigs(Statics.pastaDesktop + "coletor\\config.cfg");
                    // File.Copy without overwrite; the target was deleted above, and a missing
                    // template throws to the caller.
                    File.Copy(Statics.pastaDesktop + "coletor\\config.cfg", Statics.pastaDesktop + "tempcol\\config.cfg");
                }
                enviaConfiguracoesNovamente = true;
                return true;
            }
            enviaConfiguracoesNovamente = false;
            // SetaColetorConectado relies on this exception to skip the download.
            throw new Exception("PNI");
        }

        /// <summary>
        /// Sends tempcol\config.cfg only when enviaConfiguracoesNovamente is set, returning true
        /// without doing anything otherwise. A missing device or device path returns false; a
        /// missing tempcol folder returns true without sending. A copy failure throws and leaves
        /// the flag set.
        /// </summary>
        public bool EnviaArquivoConfiguracaoColetor()
        {
            if (!enviaConfiguracoesNovamente) return true;
            Forms.Transferencia transf;
            RemoteDevice rem = null;

            CheckRemDev(ref rem);
            if (rem != null)
            {
                ProcuraCaminhoPasta(rem);
                if (Statics.caminhoDispositivo == "")
                {
                    enviaConfiguracoesNovamente = false;
                    return false;
                }

                DirectoryInfo col = new DirectoryInfo(Statics.pastaDesktop + "tempcol\\");
                if (col.Exists)
                {
                    if (!File.Exists(Statics.pastaDesktop + "tempcol\\config.cfg")){
                        enviaConfiguracoesNovamente = false;
                        return false;
                    }
                    transf = new Forms.Transferencia(1);
                    transf.BtnOk.Enabled = false;
                    transf.Show();
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "tempcol\\config.cfg", Statics.caminhoDispositivo + "config.cfg", true);
                    transf.PerformStepPercent(100, "Enviando configurações...");
                    transf.Close();

                }
                enviaConfiguracoesNovamente = false;
                return true;
            }
            enviaConfiguracoesNovamente = false;
            return false;
        }

        /// <summary>
        /// The device argument is not used; the device is looked up again by platform. This
        /// overload also marks the device as not installed when the path is still empty.
        /// </summary>
        private void ProcuraCaminhoPasta(RemoteDevice rem)
        {
            ProcuraCaminhoPasta();
            if (Statics.caminhoDispositivo != "") return;
            dispositivoInstalado = false;
        }
        
        /// <summary>
        /// Returns false without a device; otherwise refreshes Statics.chaveColetor and reads PASTA
        /// from IS$GETCOLETORES for that key, keeping the last row.
        /// </summary>
        public bool ProcuraCaminhoPasta(){
            RemoteDevice rem = null;
            CheckRemDev(ref rem);
            if (rem == null)
            {
                return false;
            }
            else
            {
                getRegistroMaquina();
                string sql = "SELECT PASTA FROM IS$GETCOLETORES('" + EscapaSql(Statics.chaveColetor) + "')"  ;
                try{
                FbDataReader rdr = ControladoraBancoFirebird.ExecuteQuery(sql, false);
                if (rdr == null)
                {
                    TraceLog.Trace("Fala ao realizar a consulta de coletores: " + sql);
                    dispositivoInstalado = false;
                    return false;
                }
                if (rdr.HasRows)
                {

                    while (rdr.Read())
                    {
                        Statics.caminhoDispositivo = rdr.GetString(0);
                        dispositivoInstalado = true;
                    }
                }
                }catch{

                }
                // With no rows or a swallowed exception neither the path nor dispositivoInstalado
                // is changed, so the result can be true from an earlier lookup.
                return dispositivoInstalado;
            }
        }
        
        /// <summary>
        /// Sends apwd.kpwd from the desktop folder into the device folder and then deletes both
        /// local license files; a failed copy ends in an error message.
        /// </summary>
        public void EnviaArquivoLicensaColetor(){

            RemoteDevice rem = null;
            CheckRemDev(ref rem);
             if (rem == null)
                 return;
             ProcuraCaminhoPasta(rem);
             try
             {
                 
                 RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop+"apwd.kpwd", Statics.caminhoDispositivo + "apwd.kpwd", true);
                 MessageBox.Show("Licença enviada para o coletor!");
                 TraceLog.Trace("Licença enviada para o coletor!");
                 try
                 {
                     if (File.Exists(Statics.pastaDesktop + "apwd.kpwd")) File.Delete(Statics.pastaDesktop + "apwd.kpwd");
                     if (File.Exists(Statics.pastaDesktop + "kpwd.kpwd")) File.Delete(Statics.pastaDesktop + "kpwd.kpwd");
                 }
                 catch (Exception ex)
                 {
                     MessageBox.Show("Erro ao tentar apagar arquivos durante validação!");
                     TraceLog.Trace("Erro ao tentar apagar arquivos durante validação!");
                 }
             }
             catch (Exception ex)
             {
                 MessageBox.Show("Erro ao tentar validar coletor!\n" + ex.StackTrace);
                 TraceLog.Trace("Erro ao tentar validar coletor!\n" + ex.StackTrace);
             }
        }
        
        /// <summary>
        /// Copies kpwd.kpwd from the device folder and returns its content with trailing spaces
        /// trimmed; line breaks are kept. Returns "" when there is no device, no file on the device
        /// or the copy fails.
        /// </summary>
        public string GetArquivoLicencaColetor()
        {
                string licenca = "";
                RemoteDevice rem = null;
                CheckRemDev(ref rem);

                if (rem == null)
                    return "";
                ProcuraCaminhoPasta(rem);

                if (!RemoteFile.Exists(rem, Statics.caminhoDispositivo + "kpwd.kpwd"))
                {
                    MessageBox.Show("Não foi possível obter o código do coletor.\nExecute pelo menos uma vez o programa no coletor para tentar novamente!");
                    return "";
                }

                // Local copies from an earlier exchange are removed first, so the content read
                // below is the one just copied.
                if (File.Exists(Statics.pastaDesktop + "kpwd.kpwd")) File.Delete(Statics.pastaDesktop + "kpwd.kpwd");
                if (File.Exists(Statics.pastaDesktop + "apwd.kpwd")) File.Delete(Statics.pastaDesktop + "apwd.kpwd");

                try
                {
                    RemoteFile.CopyFileFromDevice(rem, Statics.caminhoDispositivo + "kpwd.kpwd", Statics.pastaDesktop + "kpwd.kpwd", true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao tentar validar coletor!\n" + ex.StackTrace);
                    return "";
                }
                StreamReader arq = File.OpenText(Statics.pastaDesktop + "kpwd.kpwd");
                licenca = arq.ReadToEnd().TrimEnd(' ');
                arq.Close();
                return licenca;
        }


        /// <summary>
        /// Writes a shortcut to the collector executable in the device folder and copies it into
        /// each of four desktop and menu folders that exist on the device, replacing earlier
        /// copies; success is reported if at least one copy worked.
        /// </summary>
        public void CriaEEnviaAtalho(){
            RemoteDevice rem = null;


            foreach (RemoteDevice remotedevice in rmDeviceManager.Devices)
            {
                string keyp = remotedevice.Platform;
                if (keyp.Equals(Statics.dispositivoConectado))
                {
                    rem = remotedevice;
                    break;
                }
            }
            if (rem == null)
                return;
            ProcuraCaminhoPasta(rem);
            if (Statics.caminhoDispositivo == "")
                return;
            bool foi_enviado = false;
            // The target is fixed to the executable's name inside the device folder, not the file
            // found during installation.
            String atalhoColetor = Statics.caminhoDispositivo + "CysaVoCol.exe";
            if (File.Exists(Statics.pastaDesktop + "CysaVoCol.lnk"))
                File.Delete(Statics.pastaDesktop + "CysaVoCol.lnk");
            StreamWriter arq = new StreamWriter(Statics.pastaDesktop + "CysaVoCol.lnk");
            arq.Write(atalhoColetor.Length + "#\"" + atalhoColetor.Replace('/', '\\') + "\"");
            arq.Close();
            if (RemoteFile.Exists(rem, "\\Windows\\Desktop\\CysaVoCol.lnk"))
            {

                try
                {
                    RemoteFile.Delete(rem, "\\Windows\\Desktop\\CysaVoCol.lnk");
                }
                catch
                {
                }
            }

            if (RemoteFile.Exists(rem, "\\Windows\\Start Menu\\Programs\\CysaVoCol.lnk"))
            {

                try
                {
                    RemoteFile.Delete(rem, "\\Windows\\Start Menu\\Programs\\CysaVoCol.lnk");
                }
                catch
                {
                }
            }
            arq = new StreamWriter(Statics.pastaDesktop + "CysaVoCol.lnk");
            arq.Write(atalhoColetor.Length + "#\"" + atalhoColetor.Replace('/', '\\') + "\"");
            arq.Close();
            if (RemoteDirectory.Exists(rem, "\\Windows\\Desktop\\"))
            {
                try
                {
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "CysaVoCol.lnk", "\\Windows\\Desktop\\CysaVoCol.lnk", true);
                    foi_enviado = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                }
            }
            if (RemoteDirectory.Exists(rem, "\\Windows\\Start Menu\\Programs\\"))
            {
                try
                {
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "CysaVoCol.lnk", "\\Windows\\Start Menu\\Programs\\CysaVoCol.lnk", true);
                    foi_enviado = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                }
            }
            if (RemoteDirectory.Exists(rem, "\\Windows\\Menu Iniciar\\Programas\\"))
            {
                try
                {
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "CysaVoCol.lnk", "\\Windows\\Menu Iniciar\\Programas\\CysaVoCol.lnk", true);
                    foi_enviado = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                }
            }
            if (RemoteDirectory.Exists(rem, "\\Windows\\Iniciar\\"))
            {
                try
                {
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "CysaVoCol.lnk", "\\Windows\\Iniciar\\CysaVoCol.lnk", true);
                    foi_enviado = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao criar atalho do sistema:\n" + ex.StackTrace);
                }
            }
            File.Delete(Statics.pastaDesktop + "CysaVoCol.lnk");
            if (foi_enviado)
                MessageBox.Show("Atalho criado com sucesso no coletor!");
        }

        /// <summary>
        /// Fills Statics.chaveColetor from the GUIDIWS value and does nothing when remoteDevice is
        /// null. The catch branch runs when OpenSubKey throws: it creates the subkey and takes the
        /// GUID from hk.lib in the device's ApplicationData folder, so a device keeps its key while
        /// that file survives.
        /// </summary>
        public void getRegistroMaquina()
        {
            if (remoteDevice != null)
            {

                RemoteDevice.DeviceRegistryKey registryKey = remoteDevice.DeviceRegistryLocalMachine;
                RemoteDevice.DeviceRegistryKey regCysaVo;

                try
                {
                    regCysaVo = registryKey.OpenSubKey(KEYREG);
                }
                catch
                {

                    regCysaVo = registryKey.CreateSubKey(KEYREG);
                    regCysaVo.Close();
                    String guid = "";
                    // hk.lib is the lasting copy of the key: read back when present, generated
                    // with a new GUID and written to the device when absent.
                    if (!RemoteFile.Exists(remoteDevice, remoteDevice.GetFolderPath(SpecialFolder.ApplicationData) + "\\hk.lib"))
                    {
                        guid = System.Guid.NewGuid().ToString();
                        Directory.CreateDirectory(Statics.pastaDesktop + "tempcol\\");
                        StreamWriter arq = new StreamWriter(Statics.pastaDesktop + "tempcol\\hk.lib", false);
                        try
                        {
                            arq.WriteLine(guid);
                        }
                        finally
                        {

                            arq.Dispose();
                        }
                        RemoteFile.CopyFileToDevice(remoteDevice, Statics.pastaDesktop + "tempcol\\hk.lib", remoteDevice.GetFolderPath(SpecialFolder.ApplicationData) + "\\hk.lib", true);
                    }
                    else
                    {
                        RemoteFile.CopyFileFromDevice(remoteDevice, remoteDevice.GetFolderPath(SpecialFolder.ApplicationData) + "\\hk.lib", Statics.pastaDesktop + "tempcol\\hk.lib", true);
                        StreamReader arq = new StreamReader(Statics.pastaDesktop + "tempcol\\hk.lib");
                        try
                        {
                            guid = arq.ReadLine();
                        }
                        finally
                        {
                            //Fecha o reader
                            arq.Dispose();
                        }
                    }
                    regCysaVo = registryKey.OpenSubKey(KEYREG);
                    // The GUID is written into the subkey before getRegistro reads it back below.
                    regCysaVo.SetValue("GUIDIWS", guid.ToString());
                    regCysaVo.Close();
                    registryKey.Close();
                }


                Statics.chaveColetor = getRegistro("GUIDIWS");
                
            }

        }

        /// <summary>
        /// Reads a value from the subkey and removes NUL characters from it. Any failure, including
        /// a missing subkey or value, stores a new GUID under that name through setRegistro and
        /// returns it, so a lost GUIDIWS gives the device a new key.
        /// </summary>
        public string getRegistro(string nome)
        {

            RemoteDevice.DeviceRegistryKey registryKey = remoteDevice.DeviceRegistryLocalMachine;
           
            try
            {
                RemoteDevice.DeviceRegistryKey regCysaVo = registryKey.OpenSubKey(KEYREG);
                string chave = regCysaVo.GetValue(nome, null).ToString().Replace("\0", string.Empty);

                regCysaVo.Close();
                registryKey.Close();
                return chave;
            }
            catch (Exception e)
            {
                Guid uid = System.Guid.NewGuid();
                return setRegistro(nome, uid.ToString().Replace("\0", string.Empty));
            }
        }

        /// <summary>
        /// Writes the value, reads it back without NUL characters and returns it; a failure shows
        /// an error and returns "".
        /// </summary>
        public string setRegistro(string nome, string registro)
        {


            RemoteDevice.DeviceRegistryKey registryKey = remoteDevice.DeviceRegistryLocalMachine;
           
            try
            {
                RemoteDevice.DeviceRegistryKey regCysaVo = registryKey.OpenSubKey(KEYREG);

                regCysaVo.SetValue(nome, registro);
                string chave = regCysaVo.GetValue(nome, null).ToString().Replace("\0", string.Empty);
                regCysaVo.Close();
                registryKey.Close();
                return chave;
            }
            catch (Exception)
            {
                MessageBox.Show("Falha ao associar a chave!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Creates an empty SQLite file in tempbd and builds its schema through
        /// Statics.bancoColetor: a name containing "endereco" gets one ENDERECOS table, any other
        /// name the structure from MetaBancoColetor. Returns whether the file exists; failures show
        /// a message and return false.
        /// </summary>
        public bool CriaBanco(string p)
        {
            string end = Statics.pastaDesktop + "tempbd\\" + p;
            try
            {
                System.Data.SQLite.SQLiteConnection.CreateFile(end);

                Statics.bancoColetor.ConectaBancoUltralite(end);
                try
                {
                    if (p.Contains("endereco"))
                    {
                        if (!Statics.bancoColetor.ExecuteNonQuery("CREATE TABLE ENDERECOS(EAN VARCHAR(20), ENDERECO VARCHAR(30), EMPRESA INTEGER);", true))
                            return false;
                    }
                    else
                        MetaBancoColetor.AtualizaEstrutura("");
                }
                catch
                {
                    // The connection is closed before the rethrow so the file is not held open;
                    // the outer catch turns this into false.
                    if (Statics.bancoColetor.VerificaConexao()) Statics.bancoColetor.FechaConexaoBanco();
                    throw new Exception("Falha o criar o banco " + end);
                }
                if (Statics.bancoColetor.VerificaConexao()) Statics.bancoColetor.FechaConexaoBanco();
                return File.Exists(end);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao criar o banco de endereços!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                TraceLog.Trace("Falha ao criar o banco de endereços!" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Backs up the local copy of prod.s3db under tempbd\nickname\, fetching it from the device
        /// first when missing, then overwrites both tempbd and the device with the desktop
        /// template. The template is pushed even when no backup could be made.
        /// </summary>
        public void RestauraBanco()
        {
            RemoteDevice rem = null;


            CheckRemDev(ref rem);
            try
            {
                if (rem != null)
                {
                    // The suffix is the date text followed by hour, minute and second without zero
                    // padding, e.g. 14:05:09 appends "1459".
                    string s = Statics.getData(true) + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                    string folderbkp = Statics.pastaDesktop + "tempbd\\" + Statics.apelidoColetor + "\\";
                    string local = folderbkp + "prod.s3db_" + s;
                    string bancolocal = Statics.pastaDesktop + "tempbd\\prod.s3db";
                    if(!File.Exists(bancolocal))
                        RecebeBanco();
                    if (File.Exists(bancolocal)){
                        if (!Directory.Exists(folderbkp)) Directory.CreateDirectory(folderbkp);
                        File.Move(bancolocal, local);
                        if (!File.Exists(local))
                        {
                            MessageBox.Show("Falha ao criar bkp:\n" + local);
                        }
                    }else
                    {
                        MessageBox.Show("Banco de dados não encontrado...");
                    }
                    File.Copy(Statics.pastaDesktop + "\\coletor\\prod.s3db", Statics.pastaDesktop + "\\tempbd\\prod.s3db", true);
                    RemoteFile.CopyFileToDevice(rem, Statics.pastaDesktop + "\\coletor\\prod.s3db", Statics.caminhoDispositivo + "prod.s3db", true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao enviar banco de dados do sistema:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works on FirstConnectedDevice rather than the platform lookup; copies the \Windows
        /// helper from the desktop "coletor" folder when absent and reports whether it is there
        /// afterwards.
        /// </summary>
        public bool VerificaRemScreen()
        {
            if (!RemoteFile.Exists(rmDeviceManager.Devices.FirstConnectedDevice, "\\Windows\\cerdisp2.exe"))
                RemoteFile.CopyFileToDevice(rmDeviceManager.Devices.FirstConnectedDevice, Statics.pastaDesktop + "\\coletor\\cerdisp2.exe", "\\Windows\\cerdisp2.exe", true);
            return RemoteFile.Exists(rmDeviceManager.Devices.FirstConnectedDevice, "\\Windows\\cerdisp2.exe");            
        }

        public void KillRemScreen()
        {
            RemoteDevice rem = rmDeviceManager.Devices.FirstConnectedDevice;
            
        }
        
        #endregion

    }
}
