/*
 * Invoice entry screen for the collector. The user scans a 44-character electronic invoice key, or
 * types the issuer document and the invoice number. Advancing registers the invoice through
 * ModelNota and hands it to the product-entry panel. Enter in each text box moves the flow along
 * (key, then document, then number, then advance), and OnKeyDown maps configurable shortcut keys
 * to the two buttons. The current Nota stays in a field that Avancar passes to the product panel,
 * and going back clears it along with the inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.Panels;
using CysaVoCol.Panels.ControleNotas.Models;

namespace CysaVoCol.Panels.ControleNotas
{
	/// <summary>
	/// Panel for entering the invoice (barcode key, CNPJ and number).
	/// </summary>
	public class PainelInsercaoNF: PainelPai
	{
		private TextBox txtCodBarras;
		private TextBox txtNumNota;
		private Label label2;
		private TextBox txtCnpj;
		private Label label3;
		private Button btnAvancar;
		private Button btnVoltar;
		/// <summary>
		/// Invoice being collected. It is null until an advance creates one, and Voltar sets it
		/// back to null so the next advance starts a new record.
		/// </summary>
		private Nota nota;
		private Label label1;

        public TextBox TxtCodBarras
        {
            get { return txtCodBarras; }
            set { txtCodBarras = value; }
        }

        public TextBox TxtNumNota
        {
            get { return txtNumNota; }
            set { txtNumNota = value; }
        }

        public TextBox TxtCnpj
        {
            get { return txtCnpj; }
            set { txtCnpj = value; }
        }

        public Button BtnAvancar
        {
            get { return btnAvancar; }
            set { btnAvancar = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Nota Nota
        {
            get { return nota; }
            set { nota = value; }
        }

        public PainelInsercaoNF()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.txtCodBarras = new System.Windows.Forms.TextBox();
            this.txtNumNota = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCnpj = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAvancar = new System.Windows.Forms.Button();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 20);
            this.label1.Text = "Código de Barras Nota:";
            // 
            // txtCodBarras
            // 
            this.txtCodBarras.Location = new System.Drawing.Point(3, 48);
            this.txtCodBarras.Name = "txtCodBarras";
            this.txtCodBarras.Size = new System.Drawing.Size(234, 23);
            this.txtCodBarras.TabIndex = 1;
            this.txtCodBarras.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodBarras_KeyPress);
            this.txtCodBarras.KeyDown += OnKeyDown;
            // 
            // txtNumNota
            // 
            this.txtNumNota.Location = new System.Drawing.Point(3, 173);
            this.txtNumNota.Name = "txtNumNota";
            this.txtNumNota.Size = new System.Drawing.Size(189, 23);
            this.txtNumNota.TabIndex = 3;
            this.txtNumNota.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumNota_KeyPress);
            this.txtNumNota.KeyDown += OnKeyDown;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(3, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 20);
            this.label2.Text = "Número Nota Fiscal:";
            // 
            // txtCnpj
            // 
            this.txtCnpj.Location = new System.Drawing.Point(3, 111);
            this.txtCnpj.Name = "txtCnpj";
            this.txtCnpj.Size = new System.Drawing.Size(189, 23);
            this.txtCnpj.TabIndex = 2;
            this.txtCnpj.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCnpj_KeyPress);
            this.txtCnpj.KeyDown += OnKeyDown;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(3, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(189, 20);
            this.label3.Text = "CNPJ da Nota:";
            // 
            // btnAvancar
            // 
            this.btnAvancar.BackColor = System.Drawing.Color.White;
            this.btnAvancar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnAvancar.Location = new System.Drawing.Point(126, 207);
            this.btnAvancar.Name = "btnAvancar";
            this.btnAvancar.Size = new System.Drawing.Size(111, 28);
            this.btnAvancar.TabIndex = 4;
            this.btnAvancar.Text = "Avançar";
            this.btnAvancar.Click += new System.EventHandler(this.btnAvancar_Click);
            this.btnAvancar.KeyDown += OnKeyDown;
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = System.Drawing.Color.White;
            this.btnVoltar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVoltar.Location = new System.Drawing.Point(3, 207);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(111, 28);
            this.btnVoltar.TabIndex = 0;
            this.btnVoltar.Text = "Voltar";
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            this.btnVoltar.KeyDown += OnKeyDown;
            // 
            // PainelInsercaoNF
            // 
            this.ClientSize = new System.Drawing.Size(242, 242);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.btnAvancar);
            this.Controls.Add(this.txtCnpj);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNumNota);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCodBarras);
            this.Controls.Add(this.label1);
            this.Name = "PainelInsercaoNF";
            this.ResumeLayout(false);

		}

        #region Eventos

        /// <summary>
        /// Enter in the number box is the last step of manual entry, so it advances directly.
        /// </summary>
        private void txtNumNota_KeyPress(object sender, KeyPressEventArgs key)
        {

            if (key.KeyChar == ((char)Keys.Return))
            {

                btnAvancar_Click(btnAvancar, new EventArgs());
            }
        }

        #region Eventos do teclado

        /// <summary>
        /// Shared KeyDown handler for every input and button on the panel: a key equal to
        /// ConfigKeys.voltar or ConfigKeys.avancar presses that button. A shortcut set to None is
        /// off, and one set to Return is ignored here so Enter keeps only its KeyPress meaning in
        /// each field.
        /// </summary>
        public void OnKeyDown(object obj, KeyEventArgs key)
        {
            if (ConfigKeys.voltar != Keys.None)
                if (ConfigKeys.voltar != Keys.Return)
                    if (key.KeyCode == ConfigKeys.voltar)
                        btnVoltar_Click(btnVoltar, new EventArgs());
            if (ConfigKeys.avancar != Keys.None)
                if (ConfigKeys.avancar != Keys.Return)
                    if (key.KeyCode == ConfigKeys.avancar)
                        btnAvancar_Click(BtnAvancar, new EventArgs());

        }
        #endregion

        /// <summary>
        /// Abandons the invoice in progress: drops it, returns to the incoming-invoice menu, clears
        /// the inputs and sets the window title back to the program name and version in place of
        /// the title Avancar set.
        /// </summary>
        private void btnVoltar_Click(object sender, EventArgs e)
        {
            nota = null;
            Mediator.TrocaPanel(this, Constantes.PanelMenuNotasEntrada, Constantes.PanelMenuNotasEntrada.TxtOpcao);
            LimparCamposText();
            Constantes.FormPrincipal.Text = Constantes.FormPrincipal.Text =
                               "CysaVo " + Statics.Versao;
        }

        /// <summary>
        /// On Enter an empty box just keeps focus. Otherwise dots, dashes and slashes are stripped
        /// before Statics.ValidaDoc (e.g. "12.345.678/0001-00" becomes "12345678000100"), and a
        /// rejected value is cleared.
        /// </summary>
        private void txtCnpj_KeyPress(object sender, KeyPressEventArgs key)
        {
            if (key.KeyChar == ((char)Keys.Return))
            {
                if (TxtCnpj.Text == "")
                {
                    TxtCnpj.Focus();
                }
                else
                {
                    if (!Statics.ValidaDoc(txtCnpj.Text.Trim().Replace(".", "").Replace("-", "").Replace("/", "").Replace("\\", "")))
                    {
                        MessageBox.Show("CNPJ ou CPF Inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        txtCnpj.Text = "";
                        txtCnpj.Focus();
                    }
                    else
                        txtNumNota.Focus();
                }
            }
        }

        /// <summary>
        /// Enter in the barcode box. An empty box goes straight to advancing, so manual entry of
        /// document and number still works. A filled box must pass both checks below, and any
        /// failure clears the inputs and refocuses here.
        /// </summary>
        private void txtCodBarras_KeyPress(object sender, KeyPressEventArgs key)
        {
            if (key.KeyChar == (char)Keys.Return)
                if (txtCodBarras.Text != "")
                {
                    // Length is checked first so the 43-character prefix below is well defined.
                    // The key is accepted only when ValidaChaveNfe, given its first 43 characters,
                    // returns exactly the scanned text, so the scanned last digit must be the one
                    // it rebuilds.
                    if (txtCodBarras.Text.Length != 44)
                    {
                        MessageBox.Show("O código de barras está com tamanho incorreto!" +
                            "\nTamanho: " + txtCodBarras.Text.Length,"Atenção!", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        LimparCamposText();
                        txtCodBarras.Focus();
                        return;
                    }
                    else if (Statics.ValidaChaveNfe
                        (txtCodBarras.Text.Substring
                        (0, txtCodBarras.Text.Length - 1))
                            != txtCodBarras.Text)
                    {
                        MessageBox.Show("O código de barras lido não é válido!",
                        "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                        LimparCamposText();
                        txtCodBarras.Focus();
                        return;

                    }
                    else
                    {
                        // Fixed positions in the 44-digit NF-e key: characters 6–19 hold the
                        // issuer CNPJ and 25–33 the invoice number, so both fields fill without
                        // typing.
                        txtCnpj.Text = txtCodBarras.Text.Substring(6, 14);
                        txtNumNota.Text = txtCodBarras.Text.Substring(25, 9);
                        btnAvancar.Focus();
                    }

                }
                else
                    btnAvancar_Click(btnAvancar, new EventArgs());
        }

        /// <summary>
        /// Registers the invoice and moves on. The number is left-padded to nine digits (e.g. "123"
        /// becomes "000000123") before it is compared and stored. When ModelNota reports the
        /// invoice as already inserted, nothing is written, but the flow still advances.
        /// </summary>
        private void btnAvancar_Click(object sender, EventArgs e)
        {
            string codBarras = txtCodBarras.Text;
            string numNota = txtNumNota.Text.PadLeft(9,'0');
            string cnpj = txtCnpj.Text;
            if (TestTextFields())
            {
                if (!ModelNota.NotaJaInserida(codBarras, numNota, cnpj))
                {
                    // A held invoice that matches the key, or both number and document, is updated
                    // with the current time rather than inserted again.
                    if (nota != null && (nota.chave == codBarras || (nota.numero == numNota && nota.cnpj == cnpj)))
                    {
                            ModelNota.UpdateNota(nota, DateTime.Now);
                    }
                    if (nota == null)
                    {
                        nota = new Nota();
                        nota.chave = codBarras;
                        nota.cnpj = cnpj;
                        nota.numero = numNota;
                        // The series comes from positions 22–24 only when the key is long enough
                        // to hold them; with no barcode it is not assigned.
                        if (codBarras.Length > 30)
                            nota.serie = codBarras.Substring(22, 3);
                        nota.status = 0;
                        nota.usercol = Statics.userid;
                        nota.coletor = Statics.REGISTRO;
                        ModelNota.InsertNota(nota, DateTime.Now);

                    }
                }
                Avancar();
            }
        }

        /// <summary>
        /// Checks the fields in order and focuses the first one that fails: empty document, then an
        /// empty number or one longer than nine characters, then a document that fails ValidaDoc.
        /// That last case also warns and clears the box.
        /// </summary>
        private bool TestTextFields()
        {
            if (TxtCnpj.Text == "")
            {
                TxtCnpj.Focus();
                return false;
            }
            else if (txtNumNota.Text == "")
            {
                txtNumNota.Focus();
                return false;
            }
            else if (txtNumNota.Text == "" || txtNumNota.Text.Length > 9)
            {
                txtNumNota.Focus();
                return false;
            }
            else if (!Statics.ValidaDoc(txtCnpj.Text.Trim().Replace(".", "").Replace("-", "").Replace("/", "").Replace("\\", "")))
            {
                MessageBox.Show("CNPJ ou CPF Inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                txtCnpj.Text = "";
                txtCnpj.Focus();
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Shows and enables the product panel's validity-date controls only when
        /// Configs.exibir_validade is "S". It then passes the invoice on and switches panels.
        /// Clearing the inputs here does not affect the invoice, because Nota is read from the
        /// field.
        /// </summary>
        public void Avancar()
        {
            Constantes.PanelInsercaoProduto.DataValidade.Enabled = ((Configs.exibir_validade == "S")? true : false);
            Constantes.PanelInsercaoProduto.DataValidade.Visible = ((Configs.exibir_validade == "S") ? true : false);
            Constantes.PanelInsercaoProduto.LblDataValidade.Visible = ((Configs.exibir_validade == "S") ? true : false);
            Constantes.PanelInsercaoProduto.LblDataValidade.Enabled = ((Configs.exibir_validade == "S") ? true : false);
            Constantes.PanelInsercaoProduto.LblValidade.Visible = Configs.exibir_validade == "S";
            Constantes.PanelInsercaoProduto.LblValidade.Enabled = Configs.exibir_validade == "S";
            Constantes.PanelInsercaoProduto.LblValidadeIns.Enabled = Configs.exibir_validade == "S";
            Constantes.PanelInsercaoProduto.LblValidadeIns.Visible = Configs.exibir_validade == "S";
            Constantes.PanelInsercaoProduto.nota = nota;
            LimparCamposText();
            // If the invoice already has items, its last item is shown as the latest reading.
            // Otherwise the item array is set to an empty one and the labels are blanked, so the
            // product panel starts with a non-null list.
            if (Nota.itens != null && Nota.itens.Length > 0)
            {
                int i = Nota.itens.Length - 1;
                Constantes.PanelInsercaoProduto.LblCodigo.Text = Nota.itens[i].ean;
                Constantes.PanelInsercaoProduto.LblDescricao.Text = Nota.itens[i].descricao;
                Constantes.PanelInsercaoProduto.LblQuant.Text = Nota.itens[i].qtde.ToString();
                if (Configs.exibir_validade == "S")
                    Constantes.PanelInsercaoProduto.LblDataValidade.Text = Statics.GetDataStr(Nota.itens[i].validade);
            }
            else
            {
                Constantes.PanelInsercaoProduto.nota.itens =
                new System.Collections.Generic.List<CysaVoCol.SvcIs.Item>().ToArray();
                Constantes.PanelInsercaoProduto.LblCodigo.Text = "";
                Constantes.PanelInsercaoProduto.LblDescricao.Text = "";
                Constantes.PanelInsercaoProduto.LblQuant.Text = "";
                if (Configs.exibir_validade == "S")
                    Constantes.PanelInsercaoProduto.LblDataValidade.Text = "";
            }

            Constantes.PanelInsercaoProduto.TxtCodigo.Focus();
            Mediator.TrocaPanel(this, Constantes.PanelInsercaoProduto, Constantes.PanelInsercaoProduto.TxtCodigo);
            Constantes.SetOnline("");
            // The title shows the invoice number, e.g. "Nota: 000000123", until Voltar restores
            // it.
            Constantes.FormPrincipal.Text = "Nota: " + Nota.numero;
        }

        #endregion
    }

}
