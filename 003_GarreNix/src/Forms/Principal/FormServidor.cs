/*
 * Windows form with a read-only scrolling log box, an IP entry box and a "Ping Log" button. The
 * constructor builds the controls first and then gives the form to MediatorServidor. The form
 * exposes the log box and button to other code through the TxtServidor and BtnFechaJanela
 * properties, and the entry box through the public txtIPping field.
 */
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Janela do servidor Wi-Fi dos coletores: registro do serviço e log de ping de um endereço.
    /// </summary>
    public class FormServidor : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the MediatorServidor created in the constructor for the life of the form.
        /// </summary>
        MediatorServidor mediator;

        private TextBox txtServidor;
        private Button btnFechaJanela;
        private Label lblIPping;
        public TextBox txtIPping;

        public FormServidor()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the mediator receives a form whose controls
            // already exist; before that call the control fields are null.
            mediator = new MediatorServidor(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose (disposing true); base.Dispose
            // runs in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormServidor));
            this.txtServidor = new System.Windows.Forms.TextBox();
            this.btnFechaJanela = new System.Windows.Forms.Button();
            this.lblIPping = new System.Windows.Forms.Label();
            this.txtIPping = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtServidor
            // 
            this.txtServidor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServidor.Location = new System.Drawing.Point(16, 80);
            this.txtServidor.Multiline = true;
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.ReadOnly = true;
            this.txtServidor.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtServidor.Size = new System.Drawing.Size(592, 260);
            this.txtServidor.TabIndex = 2;
            // 
            // lblIPping
            // 
            this.lblIPping.AutoSize = true;
            this.lblIPping.Location = new System.Drawing.Point(16, 44);
            this.lblIPping.Name = "lblIPping";
            this.lblIPping.Size = new System.Drawing.Size(80, 18);
            this.lblIPping.TabIndex = 3;
            this.lblIPping.Text = "IP (ping):";
            // 
            // txtIPping
            // 
            this.txtIPping.Location = new System.Drawing.Point(104, 41);
            this.txtIPping.Name = "txtIPping";
            this.txtIPping.Size = new System.Drawing.Size(180, 26);
            this.txtIPping.TabIndex = 0;
            // 
            // btnFechaJanela
            // 
            this.btnFechaJanela.Location = new System.Drawing.Point(296, 37);
            this.btnFechaJanela.Name = "btnFechaJanela";
            this.btnFechaJanela.Size = new System.Drawing.Size(110, 34);
            this.btnFechaJanela.TabIndex = 1;
            this.btnFechaJanela.Text = "Ping Log";
            this.btnFechaJanela.UseVisualStyleBackColor = true;
            // 
            // FormServidor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.btnFechaJanela);
            this.Controls.Add(this.txtIPping);
            this.Controls.Add(this.lblIPping);
            this.Controls.Add(this.txtServidor);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormServidor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Servidor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public TextBox TxtServidor
        {
            get { return txtServidor; }
            // Replaces only the field; the control already added to Controls stays on the form.
            set { txtServidor = value; }
        }

        public Button BtnFechaJanela
        {
            get { return btnFechaJanela; }
            set { btnFechaJanela = value; }
        }
    }
}
