/*
 * Runs the price-suggestion screen: it takes a product code and a price, validates both, records
 * the suggestion and shows it as the last one made. Controls are taken from the PanelSugestaoPreco
 * once, at construction, and Enter, the configured back and advance keys and both button clicks
 * all end in either Voltar or Sugerir. Sugerir normalises the code and parses the price. It tries
 * the socket only when the price menu is in network mode, and it falls back to the local insert in
 * GuardaSugestao whenever that send did not succeed.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Windows.Forms;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Sockets;

namespace CysaVoCol.Panels.ControlePrecos.MediatorsPrecos
{
    /// <summary>
    /// Guarda a sugestão de preço (EAN, preço) em SUGESTAOPRECO, de onde o arquivo #S do
    /// MediatorEscolhaArquivo a exporta. No modo rede a sugestão vai antes pelo socket
    /// (SUGESTAOPRECO); se o servidor não a aceitar, fica guardada no coletor.
    /// </summary>
    public class MediatorSugestaoPreco : Mediator
    {
        private TextBox txtCodigo, txtPreco;
        private Label lblCodigo, lblPreco;
        private Button btnSugerir, btnVoltar;

        public MediatorSugestaoPreco(PanelSugestaoPreco panel) : base(panel)
        {
            InitComponents();
        }

        /// <summary>
        /// The same handlers go on every input and button, so the configured keys work whichever
        /// control has focus.
        /// </summary>
        private void InitComponents()
        {
            this.txtCodigo = ((PanelSugestaoPreco)this.obj).TxtCodigo;
            this.txtPreco = ((PanelSugestaoPreco)this.obj).TxtPreco;
            this.lblCodigo = ((PanelSugestaoPreco)this.obj).LblCodigo;
            this.lblPreco = ((PanelSugestaoPreco)this.obj).LblPreco;
            this.btnSugerir = ((PanelSugestaoPreco)this.obj).BtnSugerir;
            this.btnVoltar = ((PanelSugestaoPreco)this.obj).BtnVoltar;

            this.txtCodigo.KeyDown += OnKeyDown;
            this.txtPreco.KeyDown += OnKeyDown;
            this.btnSugerir.KeyDown += OnKeyDown;
            this.btnVoltar.KeyDown += OnKeyDown;
            this.txtCodigo.KeyPress += OnKeyPress;
            this.txtPreco.KeyPress += OnKeyPress;
            this.btnSugerir.KeyPress += OnKeyPress;
            this.btnVoltar.KeyPress += OnKeyPress;
            this.btnSugerir.Click += OnClickButton;
            this.btnVoltar.Click += OnClickButton;
        }

        public void OnClickButton(object source, EventArgs e)
        {
            // Only Button sources are dispatched, by Name; any other name does nothing.
            if (source.GetType() == typeof(Button))
            {
                switch (((Button)source).Name)
                {
                    case "btnVoltar":
                        this.Voltar();
                        break;
                    case "btnSugerir":
                        this.Sugerir();
                        break;
                }
            }
        }

        public void OnKeyDown(object sender, KeyEventArgs ke)
        {
            // A key left as Keys.None is skipped rather than matched; if back and advance share a
            // key, back wins.
            if (ConfigKeys.voltar != Keys.None && ke.KeyCode == ConfigKeys.voltar)
                this.Voltar();
            else if (ConfigKeys.avancar != Keys.None && ke.KeyCode == ConfigKeys.avancar)
                this.Sugerir();
        }

        public void OnKeyPress(object sender, KeyPressEventArgs key)
        {
            // Enter moves through the form: on btnVoltar it goes back, in the code box it moves to
            // the price box, and anywhere else it submits.
            if (key.KeyChar == '\r')
            {
                if (this.btnVoltar.Focused)
                    this.Voltar();
                else if (this.txtCodigo.Focused)
                    this.txtPreco.Focus();
                else
                    this.Sugerir();
            }
        }

        /// <summary>
        /// The panel switches first and clears afterwards, so it is empty the next time it is
        /// shown.
        /// </summary>
        public override void Voltar()
        {
            TrocaPanel((Panel)obj, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);
            LimparLabels(this.lblCodigo, this.lblPreco);
            this.txtCodigo.Text = "";
            this.txtPreco.Text = "";
        }

        private void Sugerir()
        {
            // The normalised code is written back into the box before the empty check, so a code
            // that normalises to empty sends focus back to the code box.
            this.txtCodigo.Text = Statics.GetEanConfig(this.txtCodigo.Text);
            if (this.txtCodigo.Text == "")
            {
                this.txtCodigo.Focus();
                return;
            }
            if (this.txtPreco.Text == "")
            {
                this.txtPreco.Focus();
                return;
            }
            decimal preco;
            try
            {
                // A parse failure is only logged: the price box is cleared and refocused, and
                // nothing is sent or stored.
                preco = Statics.ParseQtde(this.txtPreco.Text, 2);
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                this.txtPreco.Text = "";
                this.txtPreco.Focus();
                return;
            }

            bool enviado = false;
            if (Constantes.PanelMenuControlPrecos.modoRede)
            {
                try
                {
                    // The flag is reset before sending so that a true left by an earlier
                    // suggestion is not read as acceptance of this one. For a price of 12.5 the
                    // payload is code;12.50;userid;machine key, with a dot as the decimal
                    // separator.
                    syncClientSocket.sugerido = false;
                    syncClientSocket.EnviaGeral("SUGESTAOPRECO", this.txtCodigo.Text + ";" + preco.ToString("0.00", CultureInfo.InvariantCulture)
                        + ";" + Statics.userid + ";" + RegGuid.MachineKey());
                    enviado = syncClientSocket.sugerido;
                }
                catch (Exception e)
                {
                    Statics.Log.EscreveLog("in Sugerir\n" + e.Message + "\n" + e.StackTrace);
                }
            }

            // enviado stays false in local mode, after a socket exception, or when the server did
            // not set the flag. A failed insert keeps both inputs for a retry, and a suggestion
            // that was sent is not stored locally.
            if (!enviado && !GuardaSugestao(this.txtCodigo.Text, preco))
            {
                MessageBox.Show("Erro ao guardar a sugestão!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            this.lblCodigo.Text = this.txtCodigo.Text;
            // The label uses Brazilian formatting, so 12.5 shows as 12,50 even though it was sent
            // as 12.50.
            this.lblPreco.Text = preco.ToString("0.00", new CultureInfo("pt-BR"));
            this.txtPreco.Text = "";
            LimpaSetaFocoText(this.txtCodigo);
        }

        /// <summary>
        /// As colunas são as que o arquivo #S lê: ean, sugestao, data, coletor, usuariocoletor.
        /// </summary>
        private bool GuardaSugestao(string ean, decimal preco)
        {
            long usuario;
            // The TryParse result is not checked, so a non-numeric userid is stored as 0.
            long.TryParse(Statics.userid, out usuario);
            // DATA is the local time stored as invariant text in yyyy-MM-dd HH:mm:ss form; the
            // price is bound as a decimal parameter rather than as formatted text.
            return ControladoraBanco.ExecuteNonQuery(
                "INSERT INTO SUGESTAOPRECO (EAN, SUGESTAO, DATA, COLETOR, USUARIOCOLETOR) VALUES (@ean, @sugestao, @data, @coletor, @usuario)",
                new object[] {
                    new SQLiteParameter("@ean", ean),
                    new SQLiteParameter("@sugestao", preco),
                    new SQLiteParameter("@data", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                    new SQLiteParameter("@coletor", RegGuid.MachineKey()),
                    new SQLiteParameter("@usuario", usuario) });
        }
    }
}
