/*
 * Runs the price-check panel: pressing Enter takes the typed or scanned code, normalizes it, and
 * looks the product up through the web service when the status is online, falling back to the
 * local database. The result fills the panel's labels with description, price, expiry, shelf
 * address and printed-label count. Configured keys and buttons either return to the price menu or
 * start label printing, which opens a Bluetooth print dialog or a quantity form and then reads the
 * label count again. The labels act as shared state, since printing refuses to start until a
 * lookup has filled price, code and description. The address button lists the array that the local
 * lookup stores in syncClientSocket.enderecos.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Sockets;

using CysaVoCol.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Models;
using CysaVoCol.Forms.ControlePrecos;
using PinterTestCol;
using CysaVoCol.SvcIs;

namespace CysaVoCol.Panels.ControlePrecos.MediatorsPrecos
{
    /// <summary>
    /// Mediator between PainelControlePrecos and the lookup logic; the base class keeps the panel
    /// in obj, which every method casts back to reach the panel and to switch panels.
    /// </summary>
    public class MediatorControlePrecos : Mediator
    {
        /// <summary>
        /// References to controls owned by the panel, copied once in InitComponents; the mediator
        /// only reads and writes their Text, colours and visibility.
        /// </summary>
        Label lblPrc;
        TextBox txtCodigo;
        Label lblDescricao;
        Label lblCodigo;
        Button btnValorDiferente;
        Button btnVoltar;
        Button btnEnderecos;
        Label lblDataUltimaAtualizacao;

        Label lblQtdEtiquetas;
        Label lblValidade;
        
        private Label lblNomeEnd;

        /// <summary>
        /// Kept as a field but created anew on each label-quantity request, and disposed once its
        /// modal dialog returns.
        /// </summary>
        FormQuantEtiquetas formQtd;
        
        /// <summary>
        /// The panel's controls must already exist when this runs, because InitComponents reads
        /// them straight away to wire events.
        /// </summary>
        public MediatorControlePrecos(PainelControlePrecos panel):base(panel)
        { 
        	InitComponents(); 
        }

        void InitComponents()
        {
            //Obtendo os componentes do Panel
            this.lblPrc = ((PainelControlePrecos)this.obj).LblPrc;
            this.lblPrc.ForeColor = Color.Red;
            this.lblPrc.Font = new Font("Arial", 17, FontStyle.Bold);

            this.lblNomeEnd = ((PainelControlePrecos)this.obj).LblNomeEnd;
            
            this.lblDescricao = ((PainelControlePrecos)this.obj).LblDescricao;
            this.lblCodigo = ((PainelControlePrecos)this.obj).LblCodigo;
            this.lblDataUltimaAtualizacao = ((PainelControlePrecos)this.obj).LblDataUltimaAtualizacao;

            this.lblQtdEtiquetas = ((PainelControlePrecos)this.obj).LblQtdEtiquetas;
            this.lblValidade = ((PainelControlePrecos)this.obj).LblValidade;

            this.txtCodigo = ((PainelControlePrecos)this.obj).TxtCodigo;
            this.btnValorDiferente = ((PainelControlePrecos)this.obj).BtnValorDiferente;
            this.btnVoltar = ((PainelControlePrecos)this.obj).BtnVoltar;
            this.btnEnderecos = ((PainelControlePrecos)this.obj).BtnEnderecos;

            //Alterando cores
            this.lblNomeEnd.ForeColor = Color.Red;
            
            //Adicionando Eventos
            this.txtCodigo.KeyDown += OnKeyDown;
            // Key handlers go on the text box and the two action buttons only, so keys pressed
            // while btnEnderecos has focus are not routed.
            this.btnVoltar.KeyDown += OnKeyDown;
            this.btnValorDiferente.KeyDown += OnKeyDown;

            this.txtCodigo.KeyPress += OnKeyPress;
            this.btnVoltar.KeyPress += OnKeyPress;
            this.btnValorDiferente.KeyPress += OnKeyPress;
            
            // Both buttons share one Click handler, which tells them apart by control Name, so the
            // designer names must stay "btnVoltar" and "btnValorDiferente".
            this.btnValorDiferente.Click += OnClickButton;
            this.btnVoltar.Click += OnClickButton;
            this.btnEnderecos.Click += btnEnderecos_Click;
        }

        /// <summary>
        /// Opens the address list for the last local lookup, which filled
        /// syncClientSocket.enderecos when it found more than one address row for the code.
        /// </summary>
        private void btnEnderecos_Click(object sender, System.EventArgs e)
        {
            FormEnderecos formEnderecos = new FormEnderecos();
            // Fills the full screen width and leaves 30 pixels of height off the primary screen;
            // the form is shown modeless, so the panel stays usable behind it.
            formEnderecos.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - 30);
            formEnderecos.LbxEnds.Focus();

            for (int i = 0; i < syncClientSocket.enderecos.Length; i++)
                formEnderecos.LbxEnds.Items.Add(syncClientSocket.enderecos[i].Trim());
            formEnderecos.LbxEnds.TabIndex = 1;
            formEnderecos.Show();
        }

        public void OnClickButton(Object obj, EventArgs e)
        {
            // Only an exact Button type is handled, and the switch ignores any other name, so a
            // click from another sender does nothing.
            if (obj.GetType() == typeof(Button))
            {
                Button b = (Button)obj;
                var x = b.Name;

                switch (x)
                {
                    case "btnVoltar":
                        Voltar();
                        break;
                    case "btnValorDiferente":
                        CriaJanelaPrecoDiferente();
                        break;
                }
            }
        }

        public void OnKeyDown(Object obj, KeyEventArgs ke)
        {
            // Keys.None in ConfigKeys turns that shortcut off; otherwise the configured back key
            // leaves the panel and the forward key starts label printing, whichever control raised
            // the event.
            if(ConfigKeys.voltar != Keys.None)
                if (ke.KeyCode == ConfigKeys.voltar)
                    Voltar();
            if (ConfigKeys.avancar != Keys.None)
                if (ke.KeyCode == ConfigKeys.avancar)
                    CriaJanelaPrecoDiferente();
        }

        public void OnKeyPress(object obj, KeyPressEventArgs key)
        {
            // Enter runs the product lookup unless btnVoltar has focus, in which case it returns
            // to the menu instead.
            if(key.KeyChar == (char)Keys.Enter)
            {
                if (!btnVoltar.Focused)
                    Leitura();
                else if (btnVoltar.Focused)
                    Voltar();
                else if (btnValorDiferente.Focused)
                    CriaJanelaPrecoDiferente();
            }
        }

        public override void Voltar()
        {            
            // Clears the status value that lookups set to ONLINE or LOCAL.
            Constantes.SetOnline("");

            // Returns to the price menu and focuses its option box, then clears every result
            // label, the label count included, so the next visit starts blank.
            TrocaPanel((Panel)this.obj, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);//Pegando o painel anterior
            LimparLabels(this.lblPrc, this.lblDescricao, this.lblCodigo,this.lblDataUltimaAtualizacao, this.lblQtdEtiquetas, this.lblValidade, this.lblNomeEnd);
            
            btnEnderecos.Visible = false;
            txtCodigo.Text = "";
        }

        private void Leitura()
        {
            // An empty code is ignored; GetEanConfig may rewrite the code and returns empty for
            // input it rejects, which sends focus back to the box without a lookup.
            if (txtCodigo.Text == "") return;
            txtCodigo.Text = Statics.GetEanConfig(txtCodigo.Text);
            if(txtCodigo.Text == "")
            {
                txtCodigo.Focus();
                return;
            }

            // The label count is left as it is here; it is set again later in
            // this lookup.
            LimparLabels(this.lblPrc, this.lblDescricao, this.lblCodigo, 
                this.lblDataUltimaAtualizacao, this.lblNomeEnd, this.lblValidade);

            btnEnderecos.Visible = false;

            // Online path: the service is asked first, and any failure inside the outer try falls
            // back to the local database for the same code.
            if (Constantes.IsOnline())
            {
                SvcIs.Produto p;

                lblDataUltimaAtualizacao.Text = "";

                // Marked ONLINE before the call; PrecosBancoLocal switches it to LOCAL if the
                // fallback runs.
                Constantes.SetOnline(Statics.ONLINE);

                p = new SvcIs.Produto();

                try
                { 
                    try
                    {
                        p = Constantes.sv.GetProduto(txtCodigo.Text, 1, true);

                        // A found product (non-null description) is also written to the local
                        // store, so later offline lookups can return it.
                        if (p.descricao != null)
                            ProdutoModel.AddUpdtProduto(p);
                    }
                    catch (System.Net.WebException ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        // A network failure is logged with its stack, then rethrown as a plain
                        // Exception so the outer catch shows it and runs the local fallback.
                        throw new Exception("Falha de conexão com serviço.");
                    }

                    if (p.descricao == null)
                    {
                        lblCodigo.Text = "";
                        lblDescricao.Text = "";
                        lblPrc.Text = "";
                        lblValidade.Text = "";
                        lblNomeEnd.Text = "";

                        MessageBox.Show("Produto não encontrado!", "Atenção!", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {

                        lblDescricao.Text = p.descricao;
                        // pt-BR formatting uses a decimal comma, so a price of 12.5 is shown as
                        // "12,50".
                        lblPrc.Text = p.preco.ToString("0.00",
                                new CultureInfo("pt-BR"));
                        // DateTime.MinValue stands for no expiry date, and the expiry label then
                        // stays empty.
                        if (p.vencimento != System.DateTime.MinValue)
                            lblValidade.Text = p.vencimento.ToString("dd/MM/yyyy");
                        
                        lblCodigo.Text = p.ean;
                        
                        lblNomeEnd.Text = "";   
                    }

                    // The code label is cleared on both branches; further down it is set again
                    // from the text box only when a price is on screen.
                    lblCodigo.Text = "";
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao consultar produto!\n" + ex.Message, "Atenção!", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace,LogStatic.ERR);

                    PrecosBancoLocal(txtCodigo.Text);
                }            
            }
            else
            {
                // Offline: the date label turns red, and the local lookup below supplies the data.
                lblDataUltimaAtualizacao.ForeColor = Color.Red;
            }

            // If nothing has filled the description yet and the menu is not in network mode, the
            // local database is tried. After a failed online call this can be a second local
            // lookup.
            if ((lblDescricao.Text == null || lblDescricao.Text == "") && !(Constantes.PanelMenuControlPrecos.modoRede))
                PrecosBancoLocal(txtCodigo.Text);

            if (lblPrc.Text != "")
                lblCodigo.Text = txtCodigo.Text;

            // The printed-label count comes from the etiquetas table in prod.s3db; single quotes
            // in the code are doubled so it fits inside the quoted SQL literal.
            ControladoraBanco.ConectaBancoUltralite(Statics.endereco + "prod.s3db");
            string sql = "SELECT QTDE FROM etiquetas WHERE EAN = '" + txtCodigo.Text.Replace("'", "''") + "' ";
            Hashtable dic = new Hashtable();
            bool s = false;
            if (ControladoraBanco.ExecuteQuery(sql, dic))
            {
                if (dic.Count > 0)
                {
                    try
                    {
                        // The result table is read as row 0 holding a List<object> of columns, and
                        // its first column is QTDE.
                        lblQtdEtiquetas.Text =((System.Collections.Generic.List<object>)dic[0])[0].ToString();
                        s = true;
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        MessageBox.Show("Erro na busca da quantidade de etiquetas inserida!", "Atenção!",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                    }
                }
            }
            // A failed query, no matching row or a bad row value all leave the count label empty.
            if (!s)
                lblQtdEtiquetas.Text = "";

            // Cleared so the next scan starts with an empty box.
            txtCodigo.Text = "";
        }

        /// <summary>
        /// Shows a date as dd/MM/yyyy followed by the text u in parentheses, green while the date
        /// is still ahead of now and red once it has passed; null or empty input clears the label.
        /// </summary>
        private void SetValidade(string val, string u)
        {
            if ((val != null) && (val != "") && (DateTime.Parse(val) > System.DateTime.MinValue))
            {
                lblValidade.Text = string.Format("{0:dd/MM/yyyy}", DateTime.Parse(val)) + " (" + u + ")";

                if (DateTime.Parse(val) < DateTime.Now)
                    lblValidade.ForeColor = Color.Red;
                else
                    lblValidade.ForeColor = Color.Green;
            }
            else
                this.lblValidade.Text = "";
        }

        private void CriaJanelaPrecoDiferente()
        {
            // All three labels must hold a prior lookup's result; any empty one shows a warning
            // and nothing is printed.
            if (lblPrc.Text == "" || lblCodigo.Text == "" || lblDescricao.Text == ""){
                MessageBox.Show("Sem informações do produto...", "Atenção!",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, 
                                MessageBoxDefaultButton.Button1);
                return;
            }

            try{
                if (Configs.impressora_portatil)
                {
                    try
                    {
                        // The portable-printer branch passes the configured Bluetooth address and
                        // password plus the shown description, code and price (prefixed "R$ ") to
                        // the print dialog. Only ThreadAbortException is caught here; other errors
                        // reach the outer catch, which only logs.
                        BluetoothPrint f = new BluetoothPrint();
                        f.printer.cfg._mac = Configs.endereco_imp_bluetooth;
                        f.printer.cfg._pass = Configs.pass_imp_bluetooth;
                        f.printer.cfg._ct = 4;
                        f.txtDesc.Text = lblDescricao.Text;
                        f.txtEan.Text = lblCodigo.Text;
                        f.txtPreco.Text = "R$ " + lblPrc.Text;
                        f.ShowDialog();
                    }
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        Statics.Log.EscreveLog(ex.StackTrace);
                        MessageBox.Show("Impressão falhou: " + ex.Message, "Atenção!",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    formQtd = new FormQuantEtiquetas();
                    // Centres the quantity form: on a 240-pixel-wide screen with a 200-pixel-wide
                    // form, x = 120 - 100 = 20.
                    formQtd.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - formQtd.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - formQtd.Height / 2);
                    formQtd.ShowDialog();
                    if (formQtd != null && !formQtd.IsDisposed)
                    {
                        formQtd.Dispose();
                    }
                    // After the quantity dialog closes, the count is read again by the code shown
                    // in the label. No database is opened here; the query runs on whatever
                    // ControladoraBanco is connected to.
                    txtCodigo.Focus();
                    string sql = "SELECT QTDE FROM etiquetas WHERE EAN = '" + lblCodigo.Text.Replace("'", "''") + "' ";
                    Hashtable dic = new Hashtable();
                    bool s = false;
                    if (ControladoraBanco.ExecuteQuery(sql, dic))
                    {
                        if (dic.Count > 0)
                        {
                            try
                            {
                                lblQtdEtiquetas.Text = ((System.Collections.Generic.List<object>)dic[0])[0].ToString();
                                s = true;
                            }
                            catch (Exception ex)
                            {
                                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                                MessageBox.Show("Erro na busca da quantidade de etiquetas inserida!", "Atenção!",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                    if (!s)
                        lblQtdEtiquetas.Text = "";
                }
            }
            catch(Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace, LogStatic.ERR);
            }
        }

        /// <summary>
        /// Local fallback: fills description, price and update date from the local price data, then
        /// looks up shelf addresses. A product with no description clears every label, and any
        /// error shows a message naming prod.s3db.
        /// </summary>
        private void PrecosBancoLocal(string codigo)
        {
            try
            {
                this.lblDataUltimaAtualizacao.ForeColor = Color.Red;
                string descricao = "";
                string preco = "";
                string dtultup = "";
                // The status becomes LOCAL before the read, so the screen reflects where the data
                // came from.
                Constantes.SetOnline(Statics.LOCAL);

                // All four values come back by reference, so the code itself may be replaced by
                // the one the local data returns.
                Statics.PrecosBancoLocal(ref codigo, ref descricao, ref preco, ref dtultup);

                lblDescricao.Text = descricao;
                // Decimal point becomes a comma to match the online display, for example "12.50"
                // becomes "12,50".
                lblPrc.Text       = preco.Replace('.', ',');
                lblDataUltimaAtualizacao.Text = dtultup;
                this.lblCodigo.Text = codigo;

                Hashtable dic = new Hashtable();
                // Addresses are optional; without enderecos.s3db the address label and button are
                // left as they were.
                if (File.Exists(Statics.endereco + "enderecos.s3db"))
                {
                    try
                    {
                        ControladoraBanco.ConectaBancoUltralite(Statics.endereco + "enderecos.s3db");
                        dic = new Hashtable();
                        // This query uses the text box value, not the possibly updated codigo,
                        // which is only written back to the box further down.
                        ControladoraBanco.ExecuteQuery("Select * from enderecos where EAN = '" + txtCodigo.Text.Replace("'", "''") + "'", dic);
                        if (dic.Count > 0)
                        {
                            // Column 1 of each address row holds the address name, and the first
                            // row is shown on the label.
                            lblNomeEnd.Text = ((System.Collections.Generic.List<object>)dic[0])[1].ToString();

                            // With two or more rows, the button becomes visible and every row's
                            // name is stored for btnEnderecos_Click; with exactly one, the button
                            // is hidden.
                            if (dic.Count > 1)
                            {
                                btnEnderecos.Visible = true;
                                // One entry per address row, listed by FormEnderecos.
                                syncClientSocket.enderecos = new string[dic.Count];
                                for (int i = 0; i < dic.Count; i++)
                                    syncClientSocket.enderecos.SetValue(((System.Collections.Generic.List<object>)dic[i])[1].ToString(), i);

                            }
                            else
                                btnEnderecos.Visible = false;
                        }
                        else
                            lblNomeEnd.Text = "";
                        // The connection is closed only on the success path; an exception skips
                        // straight to the log.
                        ControladoraBanco.FechaConexaoBanco();

                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    }
                }

                txtCodigo.Text = codigo;
                // An empty description means the product was not found locally, so every result
                // label is cleared and the address button is hidden.
                if (descricao == "")
                {
                    lblDataUltimaAtualizacao.Text = "";
                    Constantes.SetOnline (Statics.LOCAL);
                    lblPrc.Text = "";
                    lblDescricao.Text = "";
                    lblCodigo.Text = "";
                    lblValidade.Text = "";

                    btnEnderecos.Visible = false;
                    lblNomeEnd.Text = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao buscar preço do produto!\n" +
                    "Falha ao ler dados do banco prod.s3db!", "Atenção!",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace,LogStatic.ERR);
            }
        }
    }
}
