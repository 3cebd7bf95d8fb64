/*
 * Collects the lot, manufacture date, expiry date and quantity for one Produto, showing its
 * descricao and ean, and writes the accepted values back into it. Enter moves focus from each
 * input to the next, and in the quantity box or on OK it runs the same path as clicking OK. That
 * path validates the fields in a fixed order, then copies lote and fabricacao and closes the form,
 * while VOLTAR closes without that step. The caller reads the result through getProd once the form
 * has closed.
 */
using System;
using System.Windows.Forms;
using static UtilsBaseCF12.Statics;
using UtilsBaseCF12.Panels;
using UtilsBaseCF12.Classes;
using System.Globalization;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using CysaVoCol.SvcIs;
using CysaVoCol.Panels;
using GarreNix.Forms;

namespace CysaVoCol.Forms
{
    public partial class FormLote:FenvozoForm
    {
        /// <summary>
        /// Product being edited: validaCampos stores vencimento and qtde in it as each check
        /// passes, and itsOk adds lote and fabricacao.
        /// </summary>
        Produto p;

        public FormLote(Produto prod)
        {
            InitializeComponent();
            p = prod;

            lblProduto.Text = p.descricao;
            lblEan.Text = p.ean;

            this.txtLote.KeyPress += new KeyPressEventHandler(txtLote_KeyPress);
            this.dtpFab.KeyPress += new KeyPressEventHandler(dtpFab_KeyPress);
            // Lot and manufacture start disabled, so entry begins at expiry; their Enter handlers
            // still chain onward if they are enabled.
            this.txtLote.Enabled = false;
            this.dtpFab.Enabled = false;
            this.txtQtde.KeyPress += new KeyPressEventHandler(txtQtde_KeyPress);
            this.dtpValidade.KeyPress += new KeyPressEventHandler(dtpValidade_KeyPress);
            this.btnOk.KeyPress += new KeyPressEventHandler(btnOk_KeyPress);
            this.btnVoltar.KeyPress += new KeyPressEventHandler(btnVoltar_KeyPress);

            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            itsOk();
        }
        private void btnVoltar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                voltar();
        }
        private void btnVoltar_Click(object sender, EventArgs e)
        {
            voltar();
        }
        private void btnOk_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                itsOk();
            }
        }
        private void dtpValidade_KeyPress(object sender, KeyPressEventArgs e)
        {
           if(e.KeyChar=='\r')
               txtQtde.Focus();
        }
        private void dtpFab_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                dtpValidade.Focus();
        }
        private void txtLote_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                dtpFab.Focus();
        }
        private void txtQtde_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits through the same path as the OK button.
            if (e.KeyChar == '\r')
                btnOk_Click(this.btnOk, new EventArgs());
            else
            {                
                // Only control keys, digits, '.', ',' and '-' reach the box; any other key is
                // swallowed by setting Handled.
                if ((!char.IsControl(e.KeyChar)) && (!char.IsDigit(e.KeyChar)) && (e.KeyChar != '.') && (e.KeyChar != ',') && (e.KeyChar != '-'))
                {
                    e.Handled = true;
                }
                // A second '.' is swallowed: with "1.5" already typed, pressing '.' leaves the
                // text unchanged. Commas are not counted.
                if ((e.KeyChar == '.') && ((sender as TextBox).Text.IndexOf('.') > -1))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Checks manufacture, expiry and quantity in that order and stops at the first failure,
        /// which is logged, shown and focused before false is returned. Expiry and quantity are
        /// written into p as they pass, so a later failure leaves them already set.
        /// </summary>
        bool validaCampos()
        {
            DateTime dt;
            try
            {
                // Manufacture is optional: empty text skips the check. Otherwise it must parse as
                // dd/MM/yyyy and lie before now; a parse error and a date such as 01/01/2999 both
                // land in the catch below.
                if (this.dtpFab.Text != "")
                {
                    dt = DateTime.ParseExact(this.dtpFab.Text, "dd/MM/yyyy", new CultureInfo("pt-BR"));
                    if (dt >= DateTime.Now)
                        throw new Exception();
                }
            }
            catch (Exception e)
            {
                Log.EscreveLog("in validaCampos\n" + e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Fabricação inválida", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                this.dtpFab.Focus();
                return false;
            }

            try
            {
                if (this.dtpValidade.Text != "")
                {
                    dt = DateTime.ParseExact(this.dtpValidade.Text, "dd/MM/yyyy", new CultureInfo("pt-BR"));
                    // A date at or before now only warns; it is still stored and validation goes
                    // on.
                    if (dt <= DateTime.Now)
                        MessageBox.Show("Produto vencido! Separe-o!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    p.vencimento = dt;
                }
                else
                {
                    // Empty expiry is forced into the catch, which makes expiry required.
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                Log.EscreveLog("in validaCampos\n" + e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Validade inválida", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                this.dtpValidade.Focus();
                return false;
            }
            try
            {
                if (this.txtQtde.Text != "")
                {
                    // Any exception from parsing with the product's decimais is reported as an
                    // invalid quantity.
                    p.qtde = UtilsBaseCF12.Statics.ParseQtde(this.txtQtde.Text, p.decimais);                    
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                Log.EscreveLog("in validaCampos\n" + e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Qtde. inválida", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                this.txtQtde.Focus();
                return false;
            }
            return true;
        }
        private void itsOk()
        {
            if (validaCampos())
            {
                // Lot text is copied as is, even when empty; manufacture is parsed again because
                // validaCampos kept no copy of it.
                p.lote = this.txtLote.Text;
                if (this.dtpFab.Text != "")
                    p.fabricacao = DateTime.ParseExact(this.dtpFab.Text, "dd/MM/yyyy", new CultureInfo("pt-BR"));
                this.Close();
                this.Dispose();
            }

        }
        /// <summary>
        /// Leaves without copying lote or fabricacao, but values stored in p by an earlier failed
        /// OK remain there.
        /// </summary>
        private void voltar()
        {
            this.Close();
            this.Dispose();
        }
        public Produto getProd()
        {
            return p;
        }
    }
}
