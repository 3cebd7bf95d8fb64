/*
 * Shows a small fixed-size window with a text box for the license server address, one for its port
 * and a save button. The form builds these controls, passes itself to
 * MediatorConfiguraInformacoesServidorLicencas and exposes the boxes and the button through public
 * properties. This class neither reads the text nor handles the button, so that behaviour comes
 * from code that reaches the controls through those properties.
 */
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Endereço e porta do servidor de licenças.
    /// </summary>
    public class FormConfiguraInformacoesServidorLicencas : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        MediatorConfiguraInformacoesServidorLicencas mediator;

        private Label lblIPServidorLicencas;
        private TextBox txtIPServidorLicencas;
        private Label lblPortaServidorLicencas;
        private TextBox txtPortaServidorLicencas;
        private Button btnSalvar;

        public FormConfiguraInformacoesServidorLicencas()
        {
            InitializeComponent();

            // This must come after InitializeComponent, because the control fields are null until
            // then and a mediator reading them through the properties would get null.
            mediator = new MediatorConfiguraInformacoesServidorLicencas(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormConfiguraInformacoesServidorLicencas));
            this.lblIPServidorLicencas = new System.Windows.Forms.Label();
            this.txtIPServidorLicencas = new System.Windows.Forms.TextBox();
            this.lblPortaServidorLicencas = new System.Windows.Forms.Label();
            this.txtPortaServidorLicencas = new System.Windows.Forms.TextBox();
            this.btnSalvar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblIPServidorLicencas
            // 
            this.lblIPServidorLicencas.AutoSize = true;
            this.lblIPServidorLicencas.Location = new System.Drawing.Point(16, 44);
            this.lblIPServidorLicencas.Name = "lblIPServidorLicencas";
            this.lblIPServidorLicencas.Size = new System.Drawing.Size(80, 18);
            this.lblIPServidorLicencas.TabIndex = 0;
            this.lblIPServidorLicencas.Text = "Servidor:";
            // 
            // txtIPServidorLicencas
            // 
            this.txtIPServidorLicencas.Location = new System.Drawing.Point(100, 41);
            this.txtIPServidorLicencas.Name = "txtIPServidorLicencas";
            this.txtIPServidorLicencas.Size = new System.Drawing.Size(180, 26);
            this.txtIPServidorLicencas.TabIndex = 1;
            // 
            // lblPortaServidorLicencas
            // 
            this.lblPortaServidorLicencas.AutoSize = true;
            this.lblPortaServidorLicencas.Location = new System.Drawing.Point(16, 84);
            this.lblPortaServidorLicencas.Name = "lblPortaServidorLicencas";
            this.lblPortaServidorLicencas.Size = new System.Drawing.Size(50, 18);
            this.lblPortaServidorLicencas.TabIndex = 2;
            this.lblPortaServidorLicencas.Text = "Porta:";
            // 
            // txtPortaServidorLicencas
            // 
            this.txtPortaServidorLicencas.Location = new System.Drawing.Point(100, 81);
            this.txtPortaServidorLicencas.Name = "txtPortaServidorLicencas";
            this.txtPortaServidorLicencas.Size = new System.Drawing.Size(80, 26);
            this.txtPortaServidorLicencas.TabIndex = 3;
            // 
            // btnSalvar
            // 
            this.btnSalvar.Location = new System.Drawing.Point(16, 124);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(96, 34);
            this.btnSalvar.TabIndex = 4;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = true;
            // 
            // FormConfiguraInformacoesServidorLicencas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 175);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.txtPortaServidorLicencas);
            this.Controls.Add(this.lblPortaServidorLicencas);
            this.Controls.Add(this.txtIPServidorLicencas);
            this.Controls.Add(this.lblIPServidorLicencas);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormConfiguraInformacoesServidorLicencas";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Servidor de licenças";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public TextBox TxtIPServidorLicencas
        {
            // The setters swap only the field. The control that InitializeComponent put in
            // Controls stays on screen and keeps what the user types.
            get { return txtIPServidorLicencas; }
            set { txtIPServidorLicencas = value; }
        }

        public TextBox TxtPortaServidorLicencas
        {
            get { return txtPortaServidorLicencas; }
            set { txtPortaServidorLicencas = value; }
        }

        public Button BtnSalvar
        {
            get { return btnSalvar; }
            set { btnSalvar = value; }
        }
    }
}
