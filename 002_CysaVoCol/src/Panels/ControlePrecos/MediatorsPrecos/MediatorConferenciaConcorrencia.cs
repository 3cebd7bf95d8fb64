/*
 * Mediator for a panel that records one price per code for the current Constantes.idConcorrencia
 * in the precoconc table. Enter, the configured advance key or the insert button runs Inserir.
 * Inserir validates and normalizes the code and price text, then calls InserirPrecoConcorrencia,
 * which inserts a new row or, after confirmation, updates the existing one. Each success shows the
 * last code and price and increments a running count. Voltar returns to PanelConcorrencia.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Panels.ControlePrecos.MediatorsPrecos
{
    public class MediatorConferenciaConcorrencia : Mediator
    {
        private Button btnInserir, btnVoltar;
        private Label lblCodigo, lblPreco;
        private TextBox txtCodigo, txtPreco;
        private Label lblTotalColetado;
       
        /// <summary>
        /// Counts successful inserts and updates. Voltar clears the label but not this field, so
        /// the count continues from its previous value the next time the panel shows a success.
        /// </summary>
        private int totalColetado = 0;


        public MediatorConferenciaConcorrencia(PanelConferenciaConcorrencia panel) : base(panel)
        {
            initComponents();
        }

        private void initComponents()
        {
            // obj is the panel handed to the base constructor. Each control is read from it once.
            this.btnInserir = ((PanelConferenciaConcorrencia)this.obj).BtnInserir;
            this.lblCodigo = ((PanelConferenciaConcorrencia)this.obj).LblCodigo;
            this.lblPreco = ((PanelConferenciaConcorrencia)this.obj).LblPreco;
            this.txtCodigo = ((PanelConferenciaConcorrencia)this.obj).TxtCodigo;
            this.txtPreco = ((PanelConferenciaConcorrencia)this.obj).TxtPreco;
            this.lblTotalColetado = ((PanelConferenciaConcorrencia)this.obj).LblTotalColetado;
            this.btnVoltar = ((PanelConferenciaConcorrencia)this.obj).BtnVoltar;
            this.lblPreco.ForeColor = Color.Red;
            this.txtCodigo.KeyDown += OnKeyDown;
            this.txtPreco.KeyDown += OnKeyDown;
            this.btnVoltar.KeyDown += OnKeyDown;
            this.btnInserir.KeyDown += OnKeyDown;
            this.txtCodigo.KeyPress += OnKeyPress;
            this.txtPreco.KeyPress += OnKeyPress;
            this.btnVoltar.KeyPress += OnKeyPress;
            this.btnInserir.KeyPress += OnKeyPress;
            this.btnInserir.Click += OnClickButton;
            this.btnVoltar.Click += OnClickButton;
        }



        private void CheckPrecoConc()
        {
            string strSql = "SELECT * FROM PRECOCONC";
            try
            {
                ControladoraBanco.ExecuteNonQuery(strSql, false);
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                strSql = "DROP TABLE IF EXISTS PRECOCONC;";
                ControladoraBanco.ExecuteNonQuery(strSql, false);
            }
            strSql = @"CREATE TABLE IF NOT EXISTS PRECOCONC(ID INTEGER PRIMARY KEY, IDCONCORRENCIA INTEGER, IDCOLETAGEM INTEGER, EAN VARCHAR(20),PRECO NUMERIC, DATA VARCHAR(10));";
            ControladoraBanco.ExecuteNonQuery(strSql);
        }

        #region metodos Events

        public void OnClickButton(object source, EventArgs e)
        {
            if (source.GetType() == typeof(Button))
            {
                Button auxiliar = (Button)source;
                switch (auxiliar.Name)
                {
                    case "btnVoltar":
                        this.Voltar();
                        break;

                    case "btnInserir":
                        this.Inserir();
                        break;
                }
            }
        }


        public void OnKeyDown(object sender, KeyEventArgs ke)
        {
            // These are two separate ifs, not else-if, so a key configured for both actions runs
            // Voltar and then Inserir.
            if (ConfigKeys.voltar != Keys.None)
                if (ke.KeyCode == ConfigKeys.voltar)
                    this.Voltar();

            if (ConfigKeys.avancar != Keys.None)
                if (ke.KeyCode == ConfigKeys.avancar)
                    this.Inserir();
        }

        public void OnKeyPress(object sender, KeyPressEventArgs key)
        {
            // Enter runs Inserir from any control except a focused btnVoltar. Enter in the code
            // field with an empty price therefore just moves focus to the price field.
            if (key.KeyChar == '\r')
            {
                if (this.btnVoltar.Focused == false)
                {
                    this.Inserir();
                }
                else if (this.btnVoltar.Focused)
                    this.Voltar();

            }
        }
        #endregion metodos Events

        #region Metodos privados

        public override void Voltar()
        {
            // Switches back with the competitor list focused and clears the three labels and the
            // code field. The price field is left as it is.
            base.TrocaPanel((Panel)obj, Constantes.PanelConcorrencia, Constantes.PanelConcorrencia.LbxConcorrentes);
            base.LimparLabels(this.lblCodigo, this.lblPreco, this.lblTotalColetado);
            this.txtCodigo.Text = "";

        }

        private void Inserir()
        {
            // Three guards in order: empty code, then a code that GetEanConfig turns into an empty
            // string, then an empty price. Each one only moves focus to the field that needs
            // input.
            if (this.txtCodigo.Text == "")
            {
                this.txtCodigo.Focus();
            }
            else
            {
                this.txtCodigo.Text = Statics.GetEanConfig(this.txtCodigo.Text);
                if (this.txtCodigo.Text == "")
                {
                    this.txtCodigo.Focus();
                }
                else
                {
                    if (this.txtPreco.Text == "")
                    {
                        this.txtPreco.Focus();
                    }
                    else
                    {
                        try
                        {
                            // The price is parsed and written back as "0.00" in the current
                            // culture before InserirPrecoConcorrencia reads txtPreco.Text again.
                            // For example, 12.5 becomes "12.50", or "12,50" under a comma-decimal
                            // culture.
                            decimal quantidade = Statics.ParseQtde(this.txtPreco.Text, 2);

                            this.txtPreco.Text = quantidade.ToString("0.00");
                            if (InserirPrecoConcorrencia(this.txtCodigo.Text))
                            {

                                this.lblCodigo.Text = this.txtCodigo.Text;
                                // The label always uses pt-BR formatting, whatever the current
                                // culture is.
                                this.lblPreco.Text = quantidade.ToString("0.00", new CultureInfo("pt-BR"));
                                this.totalColetado++;
                                this.lblTotalColetado.Text = Convert.ToString(totalColetado);
                                this.LimparCamposTextSetaFoco(this.txtCodigo);
                            
                            }else
                                base.LimparLabels(this.lblPreco, this.lblCodigo);
                        }
                        catch (Exception e)
                        {
                            // A parse or database exception clears only the price field and
                            // refocuses it. The code field, labels and count stay as they were.
                            Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                            this.txtPreco.Text = "";
                            this.txtPreco.Focus();
                        }
                    }
                }
            }
        }

        private bool InserirPrecoConcorrencia(string codigo)
        {
            // Single quotes in the code are doubled so the code can sit inside a quoted SQL
            // literal. A null code becomes an empty string.
            string codigoSql = (codigo ?? "").Replace("'", "''");
            string strSql = "SELECT preco FROM precoconc WHERE ean = '" + codigoSql + "' and IDCONCORRENCIA = "+Constantes.idConcorrencia;
            Hashtable hashAux = new Hashtable();
            string dia = DateTime.Now.Day.ToString();
            string mes = DateTime.Now.Month.ToString();
            string ano = DateTime.Now.Year.ToString();
            string data = "";
            // A single-digit day or month gets a leading zero, so 5 becomes 05, giving a
            // dd/MM/yyyy string.
            if (dia.Length < 2)
                dia = "0" + dia;
            if (mes.Length < 2)
                mes = "0" + mes;
            data = dia + '/' + mes + '/' + ano;
            // A true result from ExecuteQuery is taken to mean the code already has a price for
            // this competitor, which leads to the update path. Answering No returns false without
            // touching the table.
            if (ControladoraBanco.ExecuteQuery(strSql, hashAux))
            {
                try
                {
                    if (MessageBox.Show("Produto já inserido, deseja alterar seu preço?", "Atenção",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                        DialogResult.No)
                        return false;
                    // Double.Parse reads the price in the current culture, matching the "0.00"
                    // text written by Inserir, and writes it back with invariant formatting. The
                    // row's data and idcoletagem are updated along with the price.
                    strSql = "UPDATE precoconc SET preco = " + Double.Parse(this.txtPreco.Text).ToString(CultureInfo.InvariantCulture) + ", data = '" + data + "', idcoletagem = " + Statics.userid + " WHERE ean = '" + codigoSql + "' and IDCONCORRENCIA = " + Constantes.idConcorrencia;
                    if (!ControladoraBanco.ExecuteNonQuery(strSql))
                    {
                        MessageBox.Show("Erro ao tentar atualizar o preço do produto!", "Atenção!",
                           MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                    MessageBox.Show("Erro ao atualizar preço do produto!", "Atenção!",
                        MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace,LogStatic.ERR);
                    return false;
                }
            }
            else
            {
                // The insert builds the price from the field text with ',' replaced by '.', so a
                // comma-decimal value such as "12,50" is stored as 12.50.
                strSql = "INSERT INTO precoconc (preco, ean, idcoletagem, idconcorrencia, data) VALUES (" + this.txtPreco.Text.Replace(',', '.') + ", '" + codigoSql + "', " + Statics.userid + ", " + Constantes.idConcorrencia + ",'" + data + "' )";
                if (!ControladoraBanco.ExecuteNonQuery(strSql))
                {
                    MessageBox.Show("Erro ao tentar inserir o preço do produto!", "Atenção!",
                        MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    return false;
                }
                return true;
            }
        }
        #endregion metodos privados
    }
}
