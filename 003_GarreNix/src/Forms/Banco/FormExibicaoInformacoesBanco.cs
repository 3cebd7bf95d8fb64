/*
 * Window listing products, with a search box and button, whose behaviour lives in
 * MediatorExibicaoInformacoesBanco, created after InitializeComponent builds the controls.
 * produtoBindingSource is typed to Model.Produto and exposed by property, while dtDados is a
 * public field.
 */
using System.Windows.Forms;
using GarreNix.Forms.Banco.MediatorsForms;

namespace GarreNix.Forms.Banco
{
    /// <summary>
    /// Lista os produtos da cópia local do banco do coletor, com busca por EAN ou descrição.
    /// </summary>
    public class FormExibicaoInformacoesBanco : FenvozoForm
    {
        /// <summary>
        /// Created in InitializeComponent and given the binding source, so Dispose releases it.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        MediatorExibicaoInformacoesBanco mediator;

        private Label lblBusca;
        private TextBox txtBusca;
        private Button btnBusca;
        private BindingSource produtoBindingSource;
        public DataGridView dtDados;

        public FormExibicaoInformacoesBanco()
        {
            InitializeComponent();

            // The mediator receives the whole form, including the public dtDados field.
            mediator = new MediatorExibicaoInformacoesBanco(this);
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
            this.components = new System.ComponentModel.Container();
            this.lblBusca = new System.Windows.Forms.Label();
            this.txtBusca = new System.Windows.Forms.TextBox();
            this.btnBusca = new System.Windows.Forms.Button();
            this.dtDados = new System.Windows.Forms.DataGridView();
            this.produtoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dtDados)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.produtoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBusca
            // 
            this.lblBusca.AutoSize = true;
            this.lblBusca.Location = new System.Drawing.Point(16, 52);
            this.lblBusca.Name = "lblBusca";
            this.lblBusca.Size = new System.Drawing.Size(52, 18);
            this.lblBusca.TabIndex = 0;
            this.lblBusca.Text = "Busca:";
            // 
            // txtBusca
            // 
            this.txtBusca.Location = new System.Drawing.Point(76, 49);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new System.Drawing.Size(300, 26);
            this.txtBusca.TabIndex = 1;
            // 
            // btnBusca
            // 
            this.btnBusca.Location = new System.Drawing.Point(384, 45);
            this.btnBusca.Name = "btnBusca";
            this.btnBusca.Size = new System.Drawing.Size(96, 34);
            this.btnBusca.TabIndex = 2;
            this.btnBusca.Text = "Buscar";
            this.btnBusca.UseVisualStyleBackColor = true;
            // 
            // dtDados
            // 
            this.dtDados.AllowUserToAddRows = false;
            this.dtDados.AllowUserToDeleteRows = false;
            this.dtDados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtDados.BackgroundColor = System.Drawing.Color.White;
            this.dtDados.Location = new System.Drawing.Point(16, 90);
            this.dtDados.Name = "dtDados";
            this.dtDados.ReadOnly = true;
            this.dtDados.Size = new System.Drawing.Size(592, 250);
            this.dtDados.TabIndex = 3;
            // 
            // produtoBindingSource
            // 
            this.produtoBindingSource.DataSource = typeof(Model.Produto);
            // 
            // FormExibicaoInformacoesBanco
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.dtDados);
            this.Controls.Add(this.btnBusca);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.lblBusca);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormExibicaoInformacoesBanco";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Produtos do Coletor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.dtDados)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.produtoBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        //get controles
        public TextBox TxtBusca
        {
            // The setters change only the field; the control in Controls stays the same.
            get { return txtBusca; }
            set { txtBusca = value; }
        }

        public Button BtnBusca
        {
            get { return btnBusca; }
            set { btnBusca = value; }
        }

        public BindingSource ProdutoBindingSource
        {
            get { return produtoBindingSource; }
            set { produtoBindingSource = value; }
        }
    }
}
