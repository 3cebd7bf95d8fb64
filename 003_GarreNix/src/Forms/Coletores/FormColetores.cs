/*
 * Shows collector records in a read-only grid fed by a BindingSource, above a search box and four
 * action buttons, all built in InitializeComponent. The constructor creates the controls first and
 * then hands the form to MediatorColetores. The public properties give code holding the form
 * access to the search box, the buttons and the binding source.
 */
using System.Windows.Forms;
using GarreNix.Forms.Coletores.MediatorsForms;

namespace GarreNix.Forms.Coletores
{
    /// <summary>
    /// Lista, busca, cadastra, edita, remove e associa os coletores cadastrados.
    /// </summary>
    public class FormColetores : FenvozoForm
    {
        /// <summary>
        /// Owns coletorBindingSource, which is created with this container, so Dispose releases the
        /// binding source through it.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        MediatorColetores mediator;

        private Label lblBusca;
        private TextBox txtBusca;
        private Button btnBuscar;
        private Button btnAdicionar;
        private Button btnEditar;
        private Button btnRemover;
        private Button btnAssociar;
        /// <summary>
        /// Anchored on all four sides, so it resizes with the form. Because AutoGenerateColumns is
        /// off, only the three declared columns appear, each reading the Model.Coletor property
        /// named in its DataPropertyName. MultiSelect off plus FullRowSelect means at most one
        /// whole row is selected.
        /// </summary>
        private DataGridView coletorDataGridView;
        private DataGridViewTextBoxColumn apelidoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nomeDispositivoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn registroDataGridViewTextBoxColumn;
        /// <summary>
        /// Its DataSource is the Model.Coletor type, which gives the grid its columns' schema but
        /// an empty list until real data is assigned.
        /// </summary>
        private BindingSource coletorBindingSource;

        public FormColetores()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because every control field is null until then and
            // the mediator receives the form through this.
            mediator = new MediatorColetores(this);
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
            this.btnBuscar = new System.Windows.Forms.Button();
            this.btnAdicionar = new System.Windows.Forms.Button();
            this.btnEditar = new System.Windows.Forms.Button();
            this.btnRemover = new System.Windows.Forms.Button();
            this.btnAssociar = new System.Windows.Forms.Button();
            this.coletorDataGridView = new System.Windows.Forms.DataGridView();
            this.apelidoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDispositivoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.registroDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coletorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.coletorDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coletorBindingSource)).BeginInit();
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
            // btnBuscar
            // 
            this.btnBuscar.Location = new System.Drawing.Point(384, 45);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(96, 34);
            this.btnBuscar.TabIndex = 2;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.UseVisualStyleBackColor = true;
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Location = new System.Drawing.Point(16, 90);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new System.Drawing.Size(110, 34);
            this.btnAdicionar.TabIndex = 3;
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.UseVisualStyleBackColor = true;
            // 
            // btnEditar
            // 
            this.btnEditar.Location = new System.Drawing.Point(132, 90);
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new System.Drawing.Size(110, 34);
            this.btnEditar.TabIndex = 4;
            this.btnEditar.Text = "Editar";
            this.btnEditar.UseVisualStyleBackColor = true;
            // 
            // btnRemover
            // 
            this.btnRemover.Location = new System.Drawing.Point(248, 90);
            this.btnRemover.Name = "btnRemover";
            this.btnRemover.Size = new System.Drawing.Size(110, 34);
            this.btnRemover.TabIndex = 5;
            this.btnRemover.Text = "Remover";
            this.btnRemover.UseVisualStyleBackColor = true;
            // 
            // btnAssociar
            // 
            this.btnAssociar.Location = new System.Drawing.Point(364, 90);
            this.btnAssociar.Name = "btnAssociar";
            this.btnAssociar.Size = new System.Drawing.Size(110, 34);
            this.btnAssociar.TabIndex = 6;
            this.btnAssociar.Text = "Associar";
            this.btnAssociar.UseVisualStyleBackColor = true;
            // 
            // coletorDataGridView
            // 
            this.coletorDataGridView.AllowUserToAddRows = false;
            this.coletorDataGridView.AllowUserToDeleteRows = false;
            this.coletorDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.coletorDataGridView.AutoGenerateColumns = false;
            this.coletorDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.coletorDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.apelidoDataGridViewTextBoxColumn,
            this.nomeDispositivoDataGridViewTextBoxColumn,
            this.registroDataGridViewTextBoxColumn});
            this.coletorDataGridView.DataSource = this.coletorBindingSource;
            this.coletorDataGridView.Location = new System.Drawing.Point(16, 132);
            this.coletorDataGridView.MultiSelect = false;
            this.coletorDataGridView.Name = "coletorDataGridView";
            this.coletorDataGridView.ReadOnly = true;
            this.coletorDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.coletorDataGridView.Size = new System.Drawing.Size(592, 208);
            this.coletorDataGridView.TabIndex = 7;
            // 
            // apelidoDataGridViewTextBoxColumn
            // 
            this.apelidoDataGridViewTextBoxColumn.DataPropertyName = "ApelidoDispositivo";
            this.apelidoDataGridViewTextBoxColumn.HeaderText = "Apelido";
            this.apelidoDataGridViewTextBoxColumn.Name = "apelidoDataGridViewTextBoxColumn";
            this.apelidoDataGridViewTextBoxColumn.ReadOnly = true;
            this.apelidoDataGridViewTextBoxColumn.Width = 150;
            // 
            // nomeDispositivoDataGridViewTextBoxColumn
            // 
            this.nomeDispositivoDataGridViewTextBoxColumn.DataPropertyName = "NomeDispositivo";
            this.nomeDispositivoDataGridViewTextBoxColumn.HeaderText = "Dispositivo";
            this.nomeDispositivoDataGridViewTextBoxColumn.Name = "nomeDispositivoDataGridViewTextBoxColumn";
            this.nomeDispositivoDataGridViewTextBoxColumn.ReadOnly = true;
            this.nomeDispositivoDataGridViewTextBoxColumn.Width = 150;
            // 
            // registroDataGridViewTextBoxColumn
            // 
            this.registroDataGridViewTextBoxColumn.DataPropertyName = "Registro";
            this.registroDataGridViewTextBoxColumn.HeaderText = "Registro";
            this.registroDataGridViewTextBoxColumn.Name = "registroDataGridViewTextBoxColumn";
            this.registroDataGridViewTextBoxColumn.ReadOnly = true;
            this.registroDataGridViewTextBoxColumn.Width = 250;
            // 
            // coletorBindingSource
            // 
            this.coletorBindingSource.DataSource = typeof(Model.Coletor);
            // 
            // FormColetores
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.coletorDataGridView);
            this.Controls.Add(this.btnAssociar);
            this.Controls.Add(this.btnRemover);
            this.Controls.Add(this.btnEditar);
            this.Controls.Add(this.btnAdicionar);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.lblBusca);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormColetores";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Coletores";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.coletorDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coletorBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public TextBox TxtBusca
        {
            // Setting a property replaces only the field. The new control is not added to
            // Controls, and the original one stays on the form.
            get { return txtBusca; }
            set { txtBusca = value; }
        }

        public Button BtnBuscar
        {
            get { return btnBuscar; }
            set { btnBuscar = value; }
        }

        public Button BtnAdicionar
        {
            get { return btnAdicionar; }
            set { btnAdicionar = value; }
        }

        public Button BtnEditar
        {
            get { return btnEditar; }
            set { btnEditar = value; }
        }

        public Button BtnRemover
        {
            get { return btnRemover; }
            set { btnRemover = value; }
        }

        public Button BtnAssociar
        {
            get { return btnAssociar; }
            set { btnAssociar = value; }
        }

        public BindingSource ColetorBindingSource
        {
            get { return coletorBindingSource; }
            set { coletorBindingSource = value; }
        }
    }
}
