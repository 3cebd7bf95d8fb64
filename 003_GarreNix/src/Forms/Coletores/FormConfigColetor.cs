/*
 * Collects a collector's nickname and installation folder beside read-only device and register
 * boxes. The parameterless constructor opens it blank, while the other one also passes a
 * Model.Coletor to MediatorConfigColetor. Both constructors build the controls before creating the
 * mediator, and the public properties expose each input control and the Caminho string to code
 * holding the form.
 */
using System.Windows.Forms;
using GarreNix.Forms.Coletores.MediatorsForms;

namespace GarreNix.Forms.Coletores
{
    /// <summary>
    /// Cadastro do coletor conectado, ou edição de um coletor cadastrado: apelido e pasta de instalação.
    /// </summary>
    public class FormConfigColetor : FenvozoForm
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        MediatorConfigColetor mediator;

        /// <summary>
        /// Starts as an empty string rather than null. Nothing in this form reads or writes it
        /// except through the Caminho property.
        /// </summary>
        private string caminho = "";

        private Label lblDispositivo;
        /// <summary>
        /// Read-only, like txtRegistro, so its text can only come from code, not from typing.
        /// </summary>
        private TextBox txtDispositivo;
        private Label lblRegistro;
        private TextBox txtRegistro;
        private Label lblApelido;
        /// <summary>
        /// MaxLength of 50 limits typed or pasted text only. Text assigned from code is not cut to
        /// 50 characters.
        /// </summary>
        private TextBox txtApelido;
        private Label lblPasta;
        /// <summary>
        /// DropDownList style lets the user pick only one of the two listed folders. Since no index
        /// is set here, SelectedIndex is -1 until a choice is made or assigned.
        /// </summary>
        private ComboBox cmbPastas;
        private CheckBox chckOutro;
        /// <summary>
        /// Starts disabled, and nothing in this form enables it.
        /// </summary>
        private TextBox txtPastaOutro;
        private Button btnSalvar;

        public FormConfigColetor()
        {
            InitializeComponent();

            mediator = new MediatorConfigColetor(this);
        }

        public FormConfigColetor(Model.Coletor coletor)
        {
            InitializeComponent();

            // Same order as the parameterless constructor. The only difference is the coletor
            // handed on to the mediator.
            mediator = new MediatorConfigColetor(this, coletor);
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

        private void InitializeComponent()
        {
            this.lblDispositivo = new System.Windows.Forms.Label();
            this.txtDispositivo = new System.Windows.Forms.TextBox();
            this.lblRegistro = new System.Windows.Forms.Label();
            this.txtRegistro = new System.Windows.Forms.TextBox();
            this.lblApelido = new System.Windows.Forms.Label();
            this.txtApelido = new System.Windows.Forms.TextBox();
            this.lblPasta = new System.Windows.Forms.Label();
            this.cmbPastas = new System.Windows.Forms.ComboBox();
            this.chckOutro = new System.Windows.Forms.CheckBox();
            this.txtPastaOutro = new System.Windows.Forms.TextBox();
            this.btnSalvar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDispositivo
            // 
            this.lblDispositivo.AutoSize = true;
            this.lblDispositivo.Location = new System.Drawing.Point(16, 52);
            this.lblDispositivo.Name = "lblDispositivo";
            this.lblDispositivo.Size = new System.Drawing.Size(88, 18);
            this.lblDispositivo.TabIndex = 0;
            this.lblDispositivo.Text = "Dispositivo:";
            // 
            // txtDispositivo
            // 
            this.txtDispositivo.Location = new System.Drawing.Point(140, 49);
            this.txtDispositivo.Name = "txtDispositivo";
            this.txtDispositivo.ReadOnly = true;
            this.txtDispositivo.Size = new System.Drawing.Size(320, 26);
            this.txtDispositivo.TabIndex = 1;
            // 
            // lblRegistro
            // 
            this.lblRegistro.AutoSize = true;
            this.lblRegistro.Location = new System.Drawing.Point(16, 88);
            this.lblRegistro.Name = "lblRegistro";
            this.lblRegistro.Size = new System.Drawing.Size(70, 18);
            this.lblRegistro.TabIndex = 2;
            this.lblRegistro.Text = "Registro:";
            // 
            // txtRegistro
            // 
            this.txtRegistro.Location = new System.Drawing.Point(140, 85);
            this.txtRegistro.Name = "txtRegistro";
            this.txtRegistro.ReadOnly = true;
            this.txtRegistro.Size = new System.Drawing.Size(320, 26);
            this.txtRegistro.TabIndex = 3;
            // 
            // lblApelido
            // 
            this.lblApelido.AutoSize = true;
            this.lblApelido.Location = new System.Drawing.Point(16, 124);
            this.lblApelido.Name = "lblApelido";
            this.lblApelido.Size = new System.Drawing.Size(62, 18);
            this.lblApelido.TabIndex = 4;
            this.lblApelido.Text = "Apelido:";
            // 
            // txtApelido
            // 
            this.txtApelido.Location = new System.Drawing.Point(140, 121);
            this.txtApelido.MaxLength = 50;
            this.txtApelido.Name = "txtApelido";
            this.txtApelido.Size = new System.Drawing.Size(320, 26);
            this.txtApelido.TabIndex = 5;
            // 
            // lblPasta
            // 
            this.lblPasta.AutoSize = true;
            this.lblPasta.Location = new System.Drawing.Point(16, 160);
            this.lblPasta.Name = "lblPasta";
            this.lblPasta.Size = new System.Drawing.Size(50, 18);
            this.lblPasta.TabIndex = 6;
            this.lblPasta.Text = "Pasta:";
            // 
            // cmbPastas
            // 
            this.cmbPastas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPastas.Items.AddRange(new object[] {
            "Memória interna - /Program Files/CysaVoCol/",
            "Cartão de memória - /Storage Card/CysaVoCol/"});
            this.cmbPastas.Location = new System.Drawing.Point(140, 157);
            this.cmbPastas.Name = "cmbPastas";
            this.cmbPastas.Size = new System.Drawing.Size(320, 26);
            this.cmbPastas.TabIndex = 7;
            // 
            // chckOutro
            // 
            this.chckOutro.AutoSize = true;
            this.chckOutro.Location = new System.Drawing.Point(140, 193);
            this.chckOutro.Name = "chckOutro";
            this.chckOutro.Size = new System.Drawing.Size(66, 22);
            this.chckOutro.TabIndex = 8;
            this.chckOutro.Text = "Outra";
            this.chckOutro.UseVisualStyleBackColor = true;
            // 
            // txtPastaOutro
            // 
            this.txtPastaOutro.Enabled = false;
            this.txtPastaOutro.Location = new System.Drawing.Point(212, 191);
            this.txtPastaOutro.Name = "txtPastaOutro";
            this.txtPastaOutro.Size = new System.Drawing.Size(248, 26);
            this.txtPastaOutro.TabIndex = 9;
            // 
            // btnSalvar
            // 
            this.btnSalvar.Location = new System.Drawing.Point(364, 232);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(96, 34);
            this.btnSalvar.TabIndex = 10;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = true;
            // 
            // FormConfigColetor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 280);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.txtPastaOutro);
            this.Controls.Add(this.chckOutro);
            this.Controls.Add(this.cmbPastas);
            this.Controls.Add(this.lblPasta);
            this.Controls.Add(this.txtApelido);
            this.Controls.Add(this.lblApelido);
            this.Controls.Add(this.txtRegistro);
            this.Controls.Add(this.lblRegistro);
            this.Controls.Add(this.txtDispositivo);
            this.Controls.Add(this.lblDispositivo);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormConfigColetor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configurar Coletor";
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

        public TextBox TxtPastaOutro
        {
            get { return txtPastaOutro; }
            set { txtPastaOutro = value; }
        }

        public TextBox TxtDispositivo
        {
            get { return txtDispositivo; }
            set { txtDispositivo = value; }
        }

        public TextBox TxtRegistro
        {
            get { return txtRegistro; }
            set { txtRegistro = value; }
        }

        public TextBox TxtApelido
        {
            get { return txtApelido; }
            set { txtApelido = value; }
        }

        public ComboBox CmbPastas
        {
            get { return cmbPastas; }
            set { cmbPastas = value; }
        }

        public CheckBox ChckOutro
        {
            get { return chckOutro; }
            set { chckOutro = value; }
        }

        public string Caminho
        {
            get { return caminho; }
            set { caminho = value; }
        }
    }
}
