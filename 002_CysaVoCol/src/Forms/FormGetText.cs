/*
 * A small topmost dialog owned by the form passed in. The constructor wires both buttons and the
 * Enter key, GetText primes the question and the text, and result holds the answer once the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarreNix.Forms;

namespace CysaVoCol.Forms
{
    /// <summary>
    /// Pede um texto ao usuário (ex.: o nome de um inventário). GetText põe a pergunta e o texto
    /// inicial; Ok guarda o texto digitado em result e fecha com DialogResult.OK, Cancelar fecha
    /// com DialogResult.Cancel.
    /// </summary>
    public class FormGetText : FenvozoForm
    {
        private Label lblTexto;
        private TextBox txtTexto;
        private Button btnOk;
        private Button btnCancelar;

        /// <summary>
        /// O texto aceito; vazio enquanto Ok não for escolhido.
        /// </summary>
        public string result = "";

        public FormGetText(Form owner)
        {
            InitializeComponent();
            this.Owner = owner;
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.btnCancelar.Click += new EventHandler(btnCancelar_Click);
            this.txtTexto.KeyPress += new KeyPressEventHandler(txtTexto_KeyPress);
        }

        /// <summary>
        /// Mostra a pergunta e o texto inicial, com o cursor no fim do texto.
        /// </summary>
        public void GetText(string texto, string textoInicial)
        {
            this.lblTexto.Text = texto;
            this.txtTexto.Text = textoInicial;
            // Placing SelectionStart at the text length puts the cursor after the initial text, so
            // typing appends instead of replacing it: with "Inv", the cursor starts at position 3.
            this.txtTexto.SelectionStart = this.txtTexto.Text.Length;
            // Clears any answer left from an earlier use of the same instance.
            this.result = "";
            this.txtTexto.Focus();
        }

        private void txtTexto_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char 13 is the carriage return sent by Enter. Setting Handled keeps the box from
            // taking the key, and the Ok path then runs as if the button had been clicked.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
                btnOk_Click(btnOk, EventArgs.Empty);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Trim drops surrounding spaces, so "  A1 " becomes "A1". An answer of only spaces
            // becomes empty but still closes with OK.
            this.result = this.txtTexto.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.result = "";
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblTexto = new Label();
            this.txtTexto = new TextBox();
            this.btnOk = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            // 
            // lblTexto
            // 
            this.lblTexto.ForeColor = Color.Navy;
            this.lblTexto.Location = new Point(3, 40);
            this.lblTexto.Name = "lblTexto";
            this.lblTexto.Size = new Size(222, 20);
            // 
            // txtTexto
            // 
            this.txtTexto.Location = new Point(3, 63);
            this.txtTexto.Name = "txtTexto";
            this.txtTexto.Size = new Size(222, 23);
            this.txtTexto.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnCancelar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnCancelar.ForeColor = Color.White;
            this.btnCancelar.Location = new Point(3, 95);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(108, 28);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.FromArgb(86, 103, 133);
            this.btnOk.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(117, 95);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(108, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            // 
            // FormGetText
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(230, 130);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.txtTexto);
            this.Controls.Add(this.lblTexto);
            this.ForeColor = Color.Navy;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGetText";
            this.Text = "CysaVo";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
