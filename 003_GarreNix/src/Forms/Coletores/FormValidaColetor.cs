/*
 * Builds a window for checking a collector's release, with a read-only collector key, a
 * release-key box, an OK button and an "Internet" group holding company and model lists. The
 * constructor lays out every control first and then hands the form to a MediatorValidaColetor.
 * Each control is exposed through a public property so that object can reach it.
 */
using System.Windows.Forms;
using GarreNix.Forms.Coletores.MediatorsForms;

namespace GarreNix.Forms.Coletores
{
    /// <summary>
    /// Validação da liberação do coletor conectado: chave do coletor, chave de liberação e envio da resposta.
    /// </summary>
    public class FormValidaColetor : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the object built from this form once its controls exist; nothing else in this form
        /// reads the field.
        /// </summary>
        MediatorValidaColetor mediator;

        private RadioButton radioManual;
        private RadioButton radioInternet;
        private Label lblChaveColetor;
        private TextBox txtChaveColetor;
        private Button btnCopiar;
        private Label lblChaveLiberacao;
        private TextBox txtChaveLiberacao;
        private PictureBox picValidacao;
        private Button btnOk;
        private GroupBox gpInternet;
        private Label lblEmpresas;
        private ComboBox cmbEmpresas;
        private Button btnAtualizar;
        private Label lblColetores;
        private ComboBox cmbColetores;
        private CheckBox chckOutro;
        private TextBox txtOutro;

        public FormValidaColetor()
        {
            InitializeComponent();

            // This must stay after InitializeComponent, since until then every control field is
            // null and the mediator would receive a form with no controls.
            mediator = new MediatorValidaColetor(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is released here, and only on an explicit dispose; the
            // base class then disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The starting state is Manual mode: radioManual is checked, the Internet group and
        /// txtOutro are disabled, and the collector key is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioManual = new System.Windows.Forms.RadioButton();
            this.radioInternet = new System.Windows.Forms.RadioButton();
            this.lblChaveColetor = new System.Windows.Forms.Label();
            this.txtChaveColetor = new System.Windows.Forms.TextBox();
            this.btnCopiar = new System.Windows.Forms.Button();
            this.lblChaveLiberacao = new System.Windows.Forms.Label();
            this.txtChaveLiberacao = new System.Windows.Forms.TextBox();
            this.picValidacao = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.gpInternet = new System.Windows.Forms.GroupBox();
            this.lblEmpresas = new System.Windows.Forms.Label();
            this.cmbEmpresas = new System.Windows.Forms.ComboBox();
            this.btnAtualizar = new System.Windows.Forms.Button();
            this.lblColetores = new System.Windows.Forms.Label();
            this.cmbColetores = new System.Windows.Forms.ComboBox();
            this.chckOutro = new System.Windows.Forms.CheckBox();
            this.txtOutro = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picValidacao)).BeginInit();
            this.gpInternet.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioManual
            // 
            this.radioManual.AutoSize = true;
            this.radioManual.Checked = true;
            this.radioManual.Location = new System.Drawing.Point(16, 48);
            this.radioManual.Name = "radioManual";
            this.radioManual.Size = new System.Drawing.Size(76, 22);
            this.radioManual.TabIndex = 0;
            this.radioManual.TabStop = true;
            this.radioManual.Text = "Manual";
            this.radioManual.UseVisualStyleBackColor = true;
            // 
            // radioInternet
            // 
            this.radioInternet.AutoSize = true;
            this.radioInternet.Location = new System.Drawing.Point(120, 48);
            this.radioInternet.Name = "radioInternet";
            this.radioInternet.Size = new System.Drawing.Size(82, 22);
            this.radioInternet.TabIndex = 1;
            this.radioInternet.Text = "Internet";
            this.radioInternet.UseVisualStyleBackColor = true;
            // 
            // lblChaveColetor
            // 
            this.lblChaveColetor.AutoSize = true;
            this.lblChaveColetor.Location = new System.Drawing.Point(16, 84);
            this.lblChaveColetor.Name = "lblChaveColetor";
            this.lblChaveColetor.Size = new System.Drawing.Size(135, 18);
            this.lblChaveColetor.TabIndex = 2;
            this.lblChaveColetor.Text = "Chave do coletor:";
            // 
            // txtChaveColetor
            // 
            this.txtChaveColetor.Location = new System.Drawing.Point(180, 81);
            this.txtChaveColetor.Name = "txtChaveColetor";
            this.txtChaveColetor.ReadOnly = true;
            this.txtChaveColetor.Size = new System.Drawing.Size(300, 26);
            this.txtChaveColetor.TabIndex = 3;
            // 
            // btnCopiar
            // 
            this.btnCopiar.Location = new System.Drawing.Point(488, 77);
            this.btnCopiar.Name = "btnCopiar";
            this.btnCopiar.Size = new System.Drawing.Size(120, 34);
            this.btnCopiar.TabIndex = 4;
            this.btnCopiar.Text = "Copiar";
            this.btnCopiar.UseVisualStyleBackColor = true;
            // 
            // lblChaveLiberacao
            // 
            this.lblChaveLiberacao.AutoSize = true;
            this.lblChaveLiberacao.Location = new System.Drawing.Point(16, 120);
            this.lblChaveLiberacao.Name = "lblChaveLiberacao";
            this.lblChaveLiberacao.Size = new System.Drawing.Size(137, 18);
            this.lblChaveLiberacao.TabIndex = 5;
            this.lblChaveLiberacao.Text = "Chave de liberação:";
            // 
            // txtChaveLiberacao
            // 
            this.txtChaveLiberacao.Location = new System.Drawing.Point(180, 117);
            this.txtChaveLiberacao.Name = "txtChaveLiberacao";
            this.txtChaveLiberacao.Size = new System.Drawing.Size(300, 26);
            this.txtChaveLiberacao.TabIndex = 6;
            // 
            // picValidacao
            // 
            this.picValidacao.Location = new System.Drawing.Point(488, 113);
            this.picValidacao.Name = "picValidacao";
            this.picValidacao.Size = new System.Drawing.Size(80, 34);
            this.picValidacao.TabIndex = 7;
            this.picValidacao.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(384, 156);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 34);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // gpInternet
            // 
            this.gpInternet.Controls.Add(this.lblEmpresas);
            this.gpInternet.Controls.Add(this.cmbEmpresas);
            this.gpInternet.Controls.Add(this.btnAtualizar);
            this.gpInternet.Controls.Add(this.lblColetores);
            this.gpInternet.Controls.Add(this.cmbColetores);
            this.gpInternet.Controls.Add(this.chckOutro);
            this.gpInternet.Controls.Add(this.txtOutro);
            this.gpInternet.Enabled = false;
            this.gpInternet.Location = new System.Drawing.Point(16, 200);
            this.gpInternet.Name = "gpInternet";
            this.gpInternet.Size = new System.Drawing.Size(592, 112);
            this.gpInternet.TabIndex = 9;
            this.gpInternet.TabStop = false;
            this.gpInternet.Text = "Internet";
            // 
            // lblEmpresas
            // 
            this.lblEmpresas.AutoSize = true;
            this.lblEmpresas.Location = new System.Drawing.Point(8, 30);
            this.lblEmpresas.Name = "lblEmpresas";
            this.lblEmpresas.Size = new System.Drawing.Size(70, 18);
            this.lblEmpresas.TabIndex = 0;
            this.lblEmpresas.Text = "Empresa:";
            // 
            // cmbEmpresas
            // 
            this.cmbEmpresas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmpresas.Location = new System.Drawing.Point(96, 27);
            this.cmbEmpresas.Name = "cmbEmpresas";
            this.cmbEmpresas.Size = new System.Drawing.Size(360, 26);
            this.cmbEmpresas.TabIndex = 1;
            // 
            // btnAtualizar
            // 
            this.btnAtualizar.Location = new System.Drawing.Point(464, 23);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new System.Drawing.Size(120, 34);
            this.btnAtualizar.TabIndex = 2;
            this.btnAtualizar.Text = "Atualizar";
            this.btnAtualizar.UseVisualStyleBackColor = true;
            // 
            // lblColetores
            // 
            this.lblColetores.AutoSize = true;
            this.lblColetores.Location = new System.Drawing.Point(8, 70);
            this.lblColetores.Name = "lblColetores";
            this.lblColetores.Size = new System.Drawing.Size(62, 18);
            this.lblColetores.TabIndex = 3;
            this.lblColetores.Text = "Modelo:";
            // 
            // cmbColetores
            // 
            this.cmbColetores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColetores.Location = new System.Drawing.Point(96, 67);
            this.cmbColetores.Name = "cmbColetores";
            this.cmbColetores.Size = new System.Drawing.Size(200, 26);
            this.cmbColetores.TabIndex = 4;
            // 
            // chckOutro
            // 
            this.chckOutro.AutoSize = true;
            this.chckOutro.Location = new System.Drawing.Point(304, 69);
            this.chckOutro.Name = "chckOutro";
            this.chckOutro.Size = new System.Drawing.Size(62, 22);
            this.chckOutro.TabIndex = 5;
            this.chckOutro.Text = "Outro";
            this.chckOutro.UseVisualStyleBackColor = true;
            // 
            // txtOutro
            // 
            this.txtOutro.Enabled = false;
            this.txtOutro.Location = new System.Drawing.Point(376, 67);
            this.txtOutro.Name = "txtOutro";
            this.txtOutro.Size = new System.Drawing.Size(208, 26);
            this.txtOutro.TabIndex = 6;
            // 
            // FormValidaColetor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 330);
            this.Controls.Add(this.gpInternet);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.picValidacao);
            this.Controls.Add(this.txtChaveLiberacao);
            this.Controls.Add(this.lblChaveLiberacao);
            this.Controls.Add(this.btnCopiar);
            this.Controls.Add(this.txtChaveColetor);
            this.Controls.Add(this.lblChaveColetor);
            this.Controls.Add(this.radioInternet);
            this.Controls.Add(this.radioManual);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormValidaColetor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Validar Coletor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.picValidacao)).EndInit();
            this.gpInternet.ResumeLayout(false);
            this.gpInternet.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public Button BtnOk
        {
            // Each setter only swaps the field; the control added to Controls in
            // InitializeComponent stays on screen.
            get { return btnOk; }
            set { btnOk = value; }
        }

        public Button BtnCopiar
        {
            get { return btnCopiar; }
            set { btnCopiar = value; }
        }

        public Button BtnAtualizar
        {
            get { return btnAtualizar; }
            set { btnAtualizar = value; }
        }

        public PictureBox PicValidacao
        {
            get { return picValidacao; }
            set { picValidacao = value; }
        }

        public TextBox TxtChaveColetor
        {
            get { return txtChaveColetor; }
            set { txtChaveColetor = value; }
        }

        public TextBox TxtChaveLiberacao
        {
            get { return txtChaveLiberacao; }
            set { txtChaveLiberacao = value; }
        }

        public RadioButton RadioInternet
        {
            get { return radioInternet; }
            set { radioInternet = value; }
        }

        public RadioButton RadioManual
        {
            get { return radioManual; }
            set { radioManual = value; }
        }

        public ComboBox CmbEmpresas
        {
            get { return cmbEmpresas; }
            set { cmbEmpresas = value; }
        }

        public ComboBox CmbColetores
        {
            get { return cmbColetores; }
            set { cmbColetores = value; }
        }

        public GroupBox GpInternet
        {
            get { return gpInternet; }
            set { gpInternet = value; }
        }

        public CheckBox ChckOutro
        {
            get { return chckOutro; }
            set { chckOutro = value; }
        }

        public TextBox TxtOutro
        {
            // The field starts disabled, so text can only be typed after something enables it.
            get { return txtOutro; }
            set { txtOutro = value; }
        }
    }
}
