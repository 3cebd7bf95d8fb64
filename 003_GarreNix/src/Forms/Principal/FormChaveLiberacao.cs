/*
 * Builds a fixed-size dialog with a read-only box for the machine code, an editable box for the
 * release key, a status label and a Save button, then hands itself to a MediatorChaveLiberacao.
 * The controls are private fields, so code outside this class can reach them only through the
 * public properties at the end. No event handlers are attached here, so the form only lays out and
 * exposes its controls.
 */
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Entrada da chave de liberação: mostra o código desta máquina e valida a chave digitada.
    /// </summary>
    public class FormChaveLiberacao : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        MediatorChaveLiberacao mediator;

        private Label lblCodigo;
        private TextBox txtChave1;
        private Label lblChave;
        private TextBox txtChave;
        private Label lblLiberacaoSistema;
        private Button btnSalvar;

        public FormChaveLiberacao()
        {
            InitializeComponent();

            // Created after InitializeComponent so that every control the properties return
            // already exists when the mediator receives the form.
            mediator = new MediatorChaveLiberacao(this);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormChaveLiberacao));
            this.lblCodigo = new System.Windows.Forms.Label();
            this.txtChave1 = new System.Windows.Forms.TextBox();
            this.lblChave = new System.Windows.Forms.Label();
            this.txtChave = new System.Windows.Forms.TextBox();
            this.lblLiberacaoSistema = new System.Windows.Forms.Label();
            this.btnSalvar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCodigo
            // 
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Location = new System.Drawing.Point(16, 44);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(140, 18);
            this.lblCodigo.TabIndex = 0;
            this.lblCodigo.Text = "Código da máquina:";
            // 
            // txtChave1
            // 
            this.txtChave1.Location = new System.Drawing.Point(16, 68);
            this.txtChave1.Name = "txtChave1";
            this.txtChave1.ReadOnly = true;
            this.txtChave1.Size = new System.Drawing.Size(408, 26);
            this.txtChave1.TabIndex = 1;
            // 
            // lblChave
            // 
            this.lblChave.AutoSize = true;
            this.lblChave.Location = new System.Drawing.Point(16, 108);
            this.lblChave.Name = "lblChave";
            this.lblChave.Size = new System.Drawing.Size(140, 18);
            this.lblChave.TabIndex = 2;
            this.lblChave.Text = "Chave de liberação:";
            // 
            // txtChave
            // 
            this.txtChave.Location = new System.Drawing.Point(16, 132);
            this.txtChave.Name = "txtChave";
            this.txtChave.Size = new System.Drawing.Size(408, 26);
            this.txtChave.TabIndex = 3;
            // 
            // lblLiberacaoSistema
            // 
            this.lblLiberacaoSistema.AutoSize = true;
            this.lblLiberacaoSistema.Location = new System.Drawing.Point(16, 172);
            this.lblLiberacaoSistema.Name = "lblLiberacaoSistema";
            this.lblLiberacaoSistema.Size = new System.Drawing.Size(170, 18);
            this.lblLiberacaoSistema.TabIndex = 4;
            this.lblLiberacaoSistema.Text = "Sistema não liberado!";
            // 
            // btnSalvar
            // 
            this.btnSalvar.Location = new System.Drawing.Point(16, 204);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(96, 34);
            this.btnSalvar.TabIndex = 5;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = true;
            // 
            // FormChaveLiberacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 254);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.lblLiberacaoSistema);
            this.Controls.Add(this.txtChave);
            this.Controls.Add(this.lblChave);
            this.Controls.Add(this.txtChave1);
            this.Controls.Add(this.lblCodigo);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormChaveLiberacao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chave de liberação";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public Button BtnSalvar
        {
            get { return btnSalvar; }
            set { btnSalvar = value; }
        }

        public Label LblLiberacaoSistema
        {
            get { return lblLiberacaoSistema; }
            set { lblLiberacaoSistema = value; }
        }

        public TextBox TxtChave
        {
            get { return txtChave; }
            set { txtChave = value; }
        }

        /// <summary>
        /// TxtChave1 is the read-only box shown under the machine-code label, not a second key
        /// field.
        /// </summary>
        public TextBox TxtChave1
        {
            get { return txtChave1; }
            set { txtChave1 = value; }
        }
    }
}
