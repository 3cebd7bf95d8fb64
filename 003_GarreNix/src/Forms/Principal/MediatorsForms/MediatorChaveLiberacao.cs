/*
 * Handles the license-key dialog by binding to the controls of a FormChaveLiberacao and wiring
 * their events. txtChave1 shows a value derived from the disk serial and
 * Constantes.cnpj_cliente_temp. Each key release in txtChave checks the typed text against a
 * second MD5 of that value. A match stores the key in Settings.Chave and sets eight collectors,
 * while a mismatch clears the key. The save button then closes the form only when Settings.Chave
 * is non-empty.
 */
using GarreNix.Forms.Principal;
using System;
using System.Windows.Forms;

namespace GarreNix.Forms.Principal.MediatorsForms
{
    public class MediatorChaveLiberacao
    {
        private System.Windows.Forms.Button btnSalvar;
        private System.Windows.Forms.Label lblLiberacaoSistema;
        private System.Windows.Forms.TextBox txtChave, txtChave1;
        private FormChaveLiberacao form;

        /// <summary>
        /// The form's controls must already exist, because InitializeComponents reads them through
        /// its properties right away.
        /// </summary>
        public MediatorChaveLiberacao(FormChaveLiberacao form)
        {
            this.form = form;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            btnSalvar = form.BtnSalvar;
            lblLiberacaoSistema = form.LblLiberacaoSistema;
            txtChave = form.TxtChave;
            txtChave1 = form.TxtChave1;

            btnSalvar.Click += OnClick;
            txtChave.KeyUp += OnKeyUp;

            // This displayed value is also the starting point for the key that ValidaMD5 expects.
            txtChave1.Text = Utils12.Statics.CalculaMd5(Utils12.Statics.GetHDSerialNumber() + Classes.Constantes.cnpj_cliente_temp);
        }

        public void OnClick(object obj, EventArgs e)
        {
            // The exact type must be Button; a subclass of Button does not match.
            if (obj.GetType() == typeof(Button))
            {
                Button sender = (Button)obj;

                // Dispatch is by the control's Name, so renaming the button in the designer breaks
                // this case.
                switch (sender.Name)
                {
                    case "btnSalvar":
                        if (Utils12.Settings.Chave != "")
                        {
                            MessageBox.Show("Sistema liberado!\nFeche está janela para continuar...");
                            Utils12.Classes.TraceLog.Trace("Sistema liberado!\nFeche está janela para continuar...");

                            form.Close();
                        }
                        else
                        {
                            MessageBox.Show("Sistema não liberado!");
                            Utils12.Classes.TraceLog.Trace("Sistema não liberado!");
                        }
                        break;
                }
            }
        }

        public void OnKeyUp(object obj, KeyEventArgs key)
        {
            if (obj.GetType() == typeof(TextBox))
            {
                TextBox sender = (TextBox)obj;

                switch (sender.Name)
                {
                    case "txtChave":
                        // Validation runs again on every key release, so the result always follows
                        // the current text.
                        if (ValidaMD5())
                        {
                            lblLiberacaoSistema.Text = "Sistema liberado!";
                            Utils12.Settings.QtdColetores = "8";
                            // On success the stored key is the displayed txtChave1 value, not the
                            // typed text.
                            Utils12.Settings.Chave = txtChave1.Text;
                        }
                        else
                        {
                            lblLiberacaoSistema.Text = "Sistema não liberado!";
                            Utils12.Settings.Chave = "";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a hex string from the MD5 hash of the UTF-8 bytes of the input.
        /// </summary>
        private string GeraMD5(string valor)
        {

            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(valor);
            byte[] hash = md5.ComputeHash(inputBytes);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Only the first half of the 16-byte MD5 hash is used, giving 16 uppercase hex
            // characters; a byte of 0x0A becomes "0A".
            for (int i = 0; i < hash.Length / 2; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }

            return sb.ToString();

        }

        /// <summary>
        /// Returns false for empty input. Otherwise it hashes the txtChave1-style value the same
        /// way GeraMD5 does and compares the result with the typed key.
        /// </summary>
        private bool ValidaMD5()
        {
            if (txtChave.Text == "")
                return false;

            string chave = "";

            try
            {
                chave = txtChave.Text;
            }
            catch
            {
                return false;
            }

            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(Utils12.Statics.CalculaMd5(Utils12.Statics.GetHDSerialNumber() + Classes.Constantes.cnpj_cliente_temp));
            byte[] hash = md5.ComputeHash(inputBytes);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < hash.Length / 2; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            // The label briefly shows the typed key; OnKeyUp replaces it straight afterwards.
            lblLiberacaoSistema.Text = chave;
            // The comparison is case-sensitive, so lowercase hex input never matches.
            if (chave == sb.ToString())
                return true;
            else
                return false;
        }

    }
}
