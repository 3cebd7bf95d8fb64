/*
 * Handles the collector release window, where a release key is checked against the collector's
 * key, either typed by hand or fetched from a web validator. On opening, it loads the collector
 * key and copies it to the clipboard on a separate STA thread. It also lists companies from the
 * Firebird database when a connection is open. Each key release in the release-key box re-runs
 * ValidarColetor, which paints OK or Error on the picture box through a Graphics object made once
 * at start-up. The copy button doubles as the sync button: its caption, switched by the two radio
 * buttons, decides whether it copies the key or calls the web validator. The OK button writes the
 * release key to a file and then calls ControladoraRapi.EnviaArquivoLicensaColetor.
 */
using System.Data;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Utils12;
using Utils12.Classes.Banco;
using static GarreNix.Classes.Constantes;

namespace GarreNix.Forms.Coletores.MediatorsForms
{
    public class MediatorValidaColetor
    {
        TextBox 
            txtChaveColetor, 
            txtChaveLiberacao;

        PictureBox picValidacao;

        Button
            btnOk,
            btnCopiar;

        RadioButton radioManual, radioInternet;

        ComboBox cmbEmpresas, cmbColetores;

        GroupBox gpInternet;

        CheckBox chckOutro;

        Button btnAtualizar;

        TextBox txtOutro;

        /// <summary>
        /// Holds the clipboard thread. Each new copy waits for the previous thread before replacing
        /// it, and disposing the form waits for it too.
        /// </summary>
        private System.Threading.Thread runningThread = null;

        private readonly FormValidaColetor form;

        /// <summary>
        /// Created once from picValidacao in InitComponents and reused by every ValidarColetor
        /// call.
        /// </summary>
        System.Drawing.Graphics g;

        public MediatorValidaColetor(FormValidaColetor form)
        {
            this.form = form;
            this.InitComponents();
        }

        private void InitComponents()
        {
            this.btnOk = this.form.BtnOk;
            this.picValidacao = this.form.PicValidacao;
            this.txtChaveColetor = this.form.TxtChaveColetor;
            this.txtChaveLiberacao = this.form.TxtChaveLiberacao;
            this.btnCopiar = this.form.BtnCopiar;
            this.radioInternet = form.RadioInternet;
            this.radioManual = form.RadioManual;
            this.cmbEmpresas = form.CmbEmpresas;
            this.gpInternet = form.GpInternet;
            this.btnAtualizar = form.BtnAtualizar;
            this.chckOutro = form.ChckOutro;
            this.cmbColetores = form.CmbColetores;
            this.txtOutro = form.TxtOutro;

            this.txtChaveLiberacao.KeyUp += new KeyEventHandler(OnKeyUp);
            this.btnOk.Click += new EventHandler(OnClickButton);
            this.btnCopiar.Click += new EventHandler(OnClickButton);
            this.radioInternet.Click += new EventHandler(OnClickButton);
            this.radioManual.Click += new EventHandler(OnClickButton);
            this.chckOutro.Click += new EventHandler(OnClickButton);
            this.btnAtualizar.Click += new EventHandler(OnClickButton);
            this.form.Disposed += new EventHandler(OnClosing);

            this.txtChaveColetor.Text = ControladoraRapi.GetArquivoLicencaColetor();

            g = this.picValidacao.CreateGraphics();
            // Clipboard calls need a single-threaded apartment, hence the dedicated STA thread; it
            // starts at once, so the collector key is copied as soon as the window opens.
            this.runningThread = new System.Threading.Thread(this.SetaTextoClipBoard);
            this.runningThread.SetApartmentState(System.Threading.ApartmentState.STA);
            this.runningThread.Start();

            this.RealizaConsultaEmpresas();
        }

        public void OnClosing(object sender, EventArgs e)
        {
            // Join blocks the closing form until the clipboard copy has finished.
            runningThread.Join();
            runningThread.Abort();
        }

        public void OnKeyUp(object obj, KeyEventArgs key)
        {
            // Only wired to txtChaveLiberacao, so validation runs after each key released in that
            // box.
            if (((TextBox)obj).Name == txtChaveLiberacao.Name)
                ValidarColetor();
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                Button btn = (Button)obj;

                switch (btn.Name)
                {
                    case "btnOk":
                        if (txtChaveLiberacao.Text == "")
                            return;

                        // The file name is appended directly to Statics.pastaDesktop, so that
                        // value needs its trailing separator. The writer is closed before the send
                        // so the key is on disk first.
                        StreamWriter arq = new StreamWriter(Statics.pastaDesktop + "apwd.kpwd");
                        arq.Write(txtChaveLiberacao.Text);
                        arq.Close();

                        ControladoraRapi.EnviaArquivoLicensaColetor();
                        break;
                    case "btnCopiar":
                        // The caption is the mode switch: "Copiar" copies the key again, and any
                        // other caption ("Sincronizar" after choosing internet mode) fetches the
                        // release key from the web.
                        if(btn.Text == "Copiar")
                        {
                            if (this.runningThread != null)
                            {
                                this.runningThread.Join();
                                this.runningThread.Abort();
                            }

                            this.runningThread = new System.Threading.Thread(this.SetaTextoClipBoard);
                            this.runningThread.SetApartmentState(System.Threading.ApartmentState.STA);
                            this.runningThread.Start();
                        }
                        else 
                            this.ValidacaoColetorWeb();

                        break;
                    case "btnAtualizar":
                        this.RealizaConsultaEmpresas();
                        break;
                }

            }
            else if(obj.GetType() == typeof(RadioButton))
            {
                RadioButton rdButton = (RadioButton)obj;

                switch(rdButton.Name)
                {
                    case "radioInternet":

                        if (rdButton.Checked)
                        {
                            try
                            {
                                // Internet mode needs an open Firebird connection; without one,
                                // the manual radio is checked again and nothing else in this
                                // handler changes. An exception while checking is ignored, and the
                                // mode is still switched on.
                                if (ControladoraBancoFirebird.Conn == null || ControladoraBancoFirebird.Conn.State != ConnectionState.Open)
                                {
                                    MessageBox.Show("Estabeleça uma conexão com o banco de dados do Lanlerocash antes de realizar esta operação!");
                                    this.radioManual.Checked = true;
                                    return;
                                }
                            }
                            catch
                            {}

                            btnCopiar.Text = "Sincronizar";
                            this.RealizaConsultaEmpresas();
                            gpInternet.Enabled = true;
                        }
                        break;

                    case "radioManual":

                        if (rdButton.Checked)
                        {
                            btnCopiar.Text = "Copiar";
                            gpInternet.Enabled = false;
                        }
                        break;
                }
            }
            else if(obj.GetType() == typeof(CheckBox))
            {
                CheckBox ckBox = (CheckBox)obj;

                switch(ckBox.Name)
                {
                    case "chckOutro":

                        if (ckBox.Checked)
                        {
                            txtOutro.Enabled = true;
                            cmbColetores.Enabled = false;
                        }
                        else
                        {
                            txtOutro.Enabled = false;
                            cmbColetores.Enabled = true;
                        }

                        break;

                }
            }
        }

        private void SetaTextoClipBoard()
        {
            // An empty or missing key leaves the clipboard untouched instead of clearing it.
            if (txtChaveColetor == null || txtChaveColetor.Text == "")
                return;

            Clipboard.Clear();
            Clipboard.SetText(txtChaveColetor.Text, TextDataFormat.Text);
        }

        private void RealizaConsultaEmpresas()
        {
            // The list is cleared first, so a closed connection or a failed query leaves it empty.
            this.cmbEmpresas.Items.Clear();

            try
            { 
                if (ControladoraBancoFirebird.Conn != null && ControladoraBancoFirebird.Conn.State == ConnectionState.Open)
                {
                    FirebirdSql.Data.FirebirdClient.FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT FANTASIA, DOC FROM GETEMPRESAS");

                    if (reader != null)
                    {

                        // No message appears when the reader is null or an exception occurs; only
                        // an empty result set is reported to the user.
                        if (reader.HasRows)
                        {
                            while (!reader.NextResult())
                            {
                                if (reader.Read())
                                {
                                    // Each entry reads as trade name, " - " and document, for
                                    // example "Shop - 123".
                                    cmbEmpresas.Items.Add(reader.GetString(0) + " - " + reader.GetString(1));
                                }
                                else
                                    break;
                            }
                        }
                        else
                            MessageBox.Show("Nenhuma empresa foi encontrada no cadastro!");

                        reader.Close();
                        reader.Dispose();
                    }
                }
            }
            catch
            {}
        }

        private void ValidacaoColetorWeb()
        {
            string DocEmpresaSelecionada = "12345678000195";

            string modelo = "";

            // With the checkbox off, an item must be selected in cmbColetores, because its
            // ToString is called directly.
            if (chckOutro.Checked)
                modelo = txtOutro.Text;
            else
                modelo = cmbColetores.SelectedItem.ToString();

            txtChaveColetor.Text = "123456789asd";
            if (txtChaveColetor.Text == "")
            {
                MessageBox.Show("Nenhuma chave de coletor foi encontrada!\nTente conectar o coletor novamente!");
                return;
            }

            //PEGANDO ENCRIPTAÇÃO
            MD5 md5Hash = MD5.Create();
            string mes = "", dia = "";

            // Month and day are zero-padded to two digits, so March 5 gives "03" and "05". With
            // the year and the two fixed strings, they form the MD5 input, which changes each day.
            if (DateTime.Now.Month.ToString().Length < 2)
                mes = "0" + DateTime.Now.Month.ToString();
            else
                mes = DateTime.Now.Month.ToString();

            if (DateTime.Now.Day.ToString().Length < 2)
                dia = "0" + DateTime.Now.Day.ToString();
            else
                dia = DateTime.Now.Day.ToString();

            byte[] data = md5Hash.ComputeHash(
                    Encoding.UTF8.GetBytes(
                        DateTime.Now.Year +
                        "<SECKEY_SALT_1>" +
                        mes +
                        "<SECKEY_SALT_2>" +
                        dia
                    )
                );

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilderT = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "X2" writes each of the 16 MD5 bytes as two upper-case hex digits, giving a
                // 32-character key.
                sBuilderT.Append(data[i].ToString("X2"));
            }

            string chave = sBuilderT.ToString();

            //CHAMANDO SERVER WEB E PEGANDO CHAVE
            string valData = "chave=" + txtChaveColetor.Text + "&versao=" + Statics.Vers + "&doc=" + DocEmpresaSelecionada + "&modelo="+modelo+"&aplicacao=Cysavo&seckey=" + chave;

            // Sent as an HTTP/1.0 form POST whose body is the string built above; a WebException
            // thrown by GetResponse is not caught in this method.
            string serverAddress = Settings.EnderecoValidador;
            var webRequest = (HttpWebRequest)WebRequest.Create(serverAddress);

            webRequest.ProtocolVersion = HttpVersion.Version10;
            webRequest.Method = "POST";

            var postData = Encoding.UTF8.GetBytes(valData);

            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.ContentLength = postData.Length;

            var stream = webRequest.GetRequestStream();
            stream.Write(postData, 0, postData.Length);
            stream.Close();

            var response = (HttpWebResponse)webRequest.GetResponse();

            var reader = new StreamReader(response.GetResponseStream());
            string retZap = reader.ReadToEnd();

            // The first quoted text before the first colon is taken as the status, and the first
            // quoted text after it as the message: {"error":"bad key"} gives ERROR and "bad key".
            // Any text after a second colon is not part of the message.
            string status = retZap.Split(':')[0].Split('"')[1].ToUpper();
            string message = retZap.Split(':')[1].Split('"')[1];

            if(status == "error".ToUpper())
            { 
                MessageBox.Show("Erro ao validar coletor!\nRetorno Resposta: "+status+"\nERROR --> "+message);
            }
            else
            {
                // On success, the returned text becomes the release key and is validated at once,
                // so the OK or Error mark reflects it.
                MessageBox.Show("Chave recebida!");
                txtChaveLiberacao.Text = message;

                this.ValidarColetor();
            }
        }

        private void ValidarColetor()
        {
            // Clearing with the form's back colour removes the previous mark before the new one is
            // drawn.
            g.Clear(form.BackColor);
            // The release key must equal Statics.CalculaMd5 of the collector key exactly, as an
            // ordinal string comparison with case included.
            if (Statics.CalculaMd5(txtChaveColetor.Text) == txtChaveLiberacao.Text)
            {
                var brush1 = System.Drawing.Brushes.Blue;
                
                var font2 = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Bold);
                // The text is drawn at x 0 and about a third of the way down: for a 62-pixel-high
                // box, 62 / 3.1 = 20.
                g.DrawString("OK", font2, brush1, 0, this.picValidacao.Size.Height / 3.1f);
            }
            else
            {
                var brush2 = System.Drawing.Brushes.Red;
                var font2 = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Bold);
                g.DrawString("Error", font2, brush2, 0, this.picValidacao.Size.Height / 3.1f);
            }
        }
    }
}
