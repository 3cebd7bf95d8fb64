/*
 * Copies Settings.IpServidorLicencas and Settings.PortaServidorLicencas into the form's two text
 * boxes when the mediator is built. A click on the button named btnSalvar writes the trimmed texts
 * back to Settings and closes the form. The form's controls must already exist when the mediator
 * is constructed, because it reads them through the form's properties.
 */
using System;
using System.Windows.Forms;
using Utils12;

namespace GarreNix.Forms.Principal.MediatorsForms
{
    /// <summary>
    /// Endereço e porta do servidor de licenças (Settings.IpServidorLicencas e
    /// Settings.PortaServidorLicencas), usados por FormNotify.StartClient.
    /// </summary>
    public class MediatorConfiguraInformacoesServidorLicencas
    {
        private TextBox txtIPServidorLicencas;
        private TextBox txtPortaServidorLicencas;
        private Button btnSalvar;
        private readonly FormConfiguraInformacoesServidorLicencas form;

        public MediatorConfiguraInformacoesServidorLicencas(FormConfiguraInformacoesServidorLicencas form)
        {
            this.form = form;
            // Runs after form is stored, since InitComponents reads the controls from it.
            InitComponents();
        }

        private void InitComponents()
        {
            txtIPServidorLicencas = form.TxtIPServidorLicencas;
            txtPortaServidorLicencas = form.TxtPortaServidorLicencas;
            btnSalvar = form.BtnSalvar;

            // If the form's controls were not yet created, these properties return null and this
            // line throws NullReferenceException.
            txtIPServidorLicencas.Text = Settings.IpServidorLicencas;
            txtPortaServidorLicencas.Text = Settings.PortaServidorLicencas;

            btnSalvar.Click += OnClickButton;
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            // Chooses the action by the control's Name, so renaming the button stops the save from
            // running; a non-Button sender throws InvalidCastException.
            switch (((Button)obj).Name)
            {
                case "btnSalvar":
                    // Values are stored after trimming only; an empty box stores an empty string.
                    Settings.IpServidorLicencas = txtIPServidorLicencas.Text.Trim();
                    Settings.PortaServidorLicencas = txtPortaServidorLicencas.Text.Trim();
                    // Closes only after both settings are written.
                    form.Close();
                    break;
            }
        }
    }
}
