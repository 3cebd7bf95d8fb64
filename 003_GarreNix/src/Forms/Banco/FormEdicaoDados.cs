/*
 * Window whose layout is built in InitializeComponent and whose behaviour lives in
 * MediatorEdicaoDados. The constructor creates the mediator only after the controls exist and
 * passes it the form and the acao string. The mediator reaches the controls through the public
 * properties at the end. Closing the window first asks the mediator to close its database
 * connection.
 */
using System.Windows.Forms;
using GarreNix.Forms.Banco.MediatorsForms;

namespace GarreNix.Forms.Banco
{
    /// <summary>
    /// Envia produtos ao banco do coletor: de um arquivo texto (btnBuscar/btnExecutar) ou do
    /// banco Firebird (todos, alterados nos últimos dias ou alterados).
    /// </summary>
    public class FormEdicaoDados : FenvozoForm
    {
        /// <summary>
        /// InitializeComponent never creates a container here, so this stays null and Dispose has
        /// nothing extra to release.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        MediatorEdicaoDados mediator;

        private Label lblArquivo;
        private TextBox txtArquivo;
        private Button btnBuscar;
        private Button btnExecutar;
        private Button btnDbAll;
        private Button btnDbDias;
        private Button btnDbAlter;
        private Label lblQtdRegistros;
        private DataGridView dtDados;

        public FormEdicaoDados(string acao)
        {
            InitializeComponent();

            // Created after InitializeComponent, so the controls exposed by the properties already
            // exist when the mediator receives the form.
            mediator = new MediatorEdicaoDados(this, acao);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Runs before base.OnClosing raises the Closing event.
            mediator.FechaConexaoBanco();
            base.OnClosing(e);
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
        /// Only sets layout and text; no click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblArquivo = new System.Windows.Forms.Label();
            this.txtArquivo = new System.Windows.Forms.TextBox();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.btnExecutar = new System.Windows.Forms.Button();
            this.btnDbAll = new System.Windows.Forms.Button();
            this.btnDbDias = new System.Windows.Forms.Button();
            this.btnDbAlter = new System.Windows.Forms.Button();
            this.lblQtdRegistros = new System.Windows.Forms.Label();
            this.dtDados = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dtDados)).BeginInit();
            this.SuspendLayout();
            // 
            // lblArquivo
            // 
            this.lblArquivo.AutoSize = true;
            this.lblArquivo.Location = new System.Drawing.Point(16, 52);
            this.lblArquivo.Name = "lblArquivo";
            this.lblArquivo.Size = new System.Drawing.Size(64, 18);
            this.lblArquivo.TabIndex = 0;
            this.lblArquivo.Text = "Arquivo:";
            // 
            // txtArquivo
            // 
            this.txtArquivo.Location = new System.Drawing.Point(86, 49);
            this.txtArquivo.Name = "txtArquivo";
            this.txtArquivo.Size = new System.Drawing.Size(290, 26);
            this.txtArquivo.TabIndex = 1;
            // 
            // btnBuscar
            // 
            this.btnBuscar.Location = new System.Drawing.Point(384, 45);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(96, 34);
            this.btnBuscar.TabIndex = 2;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.UseVisualStyleBackColor = true;
            // 
            // btnExecutar
            // 
            this.btnExecutar.Location = new System.Drawing.Point(486, 45);
            this.btnExecutar.Name = "btnExecutar";
            this.btnExecutar.Size = new System.Drawing.Size(96, 34);
            this.btnExecutar.TabIndex = 3;
            this.btnExecutar.Text = "Executar";
            this.btnExecutar.UseVisualStyleBackColor = true;
            // 
            // btnDbAll
            // 
            this.btnDbAll.Location = new System.Drawing.Point(16, 90);
            this.btnDbAll.Name = "btnDbAll";
            this.btnDbAll.Size = new System.Drawing.Size(150, 34);
            this.btnDbAll.TabIndex = 4;
            this.btnDbAll.Text = "Todos do banco";
            this.btnDbAll.UseVisualStyleBackColor = true;
            // 
            // btnDbDias
            // 
            this.btnDbDias.Location = new System.Drawing.Point(172, 90);
            this.btnDbDias.Name = "btnDbDias";
            this.btnDbDias.Size = new System.Drawing.Size(150, 34);
            this.btnDbDias.TabIndex = 5;
            this.btnDbDias.Text = "Últimos 30 dias";
            this.btnDbDias.UseVisualStyleBackColor = true;
            // 
            // btnDbAlter
            // 
            this.btnDbAlter.Location = new System.Drawing.Point(328, 90);
            this.btnDbAlter.Name = "btnDbAlter";
            this.btnDbAlter.Size = new System.Drawing.Size(150, 34);
            this.btnDbAlter.TabIndex = 6;
            this.btnDbAlter.Text = "Alterados";
            this.btnDbAlter.UseVisualStyleBackColor = true;
            // 
            // lblQtdRegistros
            // 
            this.lblQtdRegistros.AutoSize = true;
            this.lblQtdRegistros.Location = new System.Drawing.Point(16, 132);
            this.lblQtdRegistros.Name = "lblQtdRegistros";
            this.lblQtdRegistros.Size = new System.Drawing.Size(0, 18);
            this.lblQtdRegistros.TabIndex = 7;
            // 
            // dtDados
            // 
            this.dtDados.AllowUserToAddRows = false;
            this.dtDados.AllowUserToDeleteRows = false;
            this.dtDados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtDados.BackgroundColor = System.Drawing.Color.White;
            this.dtDados.Location = new System.Drawing.Point(16, 156);
            this.dtDados.Name = "dtDados";
            this.dtDados.ReadOnly = true;
            this.dtDados.Size = new System.Drawing.Size(592, 184);
            this.dtDados.TabIndex = 8;
            // 
            // FormEdicaoDados
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.dtDados);
            this.Controls.Add(this.lblQtdRegistros);
            this.Controls.Add(this.btnDbAlter);
            this.Controls.Add(this.btnDbDias);
            this.Controls.Add(this.btnDbAll);
            this.Controls.Add(this.btnExecutar);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.txtArquivo);
            this.Controls.Add(this.lblArquivo);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormEdicaoDados";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enviar Produtos";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.dtDados)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        //get controles
        public Button BtnBuscar
        {
            // Each setter replaces only the field, not the control placed in Controls, so an
            // assigned button is not shown on the form.
            get { return btnBuscar; }
            set { btnBuscar = value; }
        }

        public Button BtnExecutar
        {
            get { return btnExecutar; }
            set { btnExecutar = value; }
        }

        public Button BtnDbAll
        {
            get { return btnDbAll; }
            set { btnDbAll = value; }
        }

        public Button BtnDbDias
        {
            get { return btnDbDias; }
            set { btnDbDias = value; }
        }

        public Button BtnDbAlter
        {
            get { return btnDbAlter; }
            set { btnDbAlter = value; }
        }

        public TextBox TxtArquivo
        {
            get { return txtArquivo; }
            set { txtArquivo = value; }
        }

        public Label LblQtdRegistros
        {
            get { return lblQtdRegistros; }
            set { lblQtdRegistros = value; }
        }

        public DataGridView DtDados
        {
            get { return dtDados; }
            set { dtDados = value; }
        }
    }
}
