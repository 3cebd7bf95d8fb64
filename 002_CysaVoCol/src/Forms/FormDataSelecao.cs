/*
 * Shows a small, fixed-size, topmost dialog where the user picks one day on a calendar and then
 * either goes back or confirms. The constructor builds the controls and labels the confirm button
 * "Enviar" or "Gerar" according to its flag. It then hands the form and the same flag to a
 * MediatorFormDataSelecao. Only the Voltar click is wired here, and it closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CysaVoCol.Forms.MediatorsForms;
using System.Data.SqlClient;
using System.Xml.Schema;
using GarreNix.Forms;


namespace CysaVoCol.Forms
{
    /// <summary>
    /// Form com o calendario para seleção da data do arquivo
    /// para ser enviado ao prestador
    /// </summary>
    public class FormDataSelecao : FenvozoForm
    {
        /// <summary>
        /// MaxSelectionCount is 1, so a selection made by the user covers a single day and
        /// SelectionStart equals SelectionEnd.
        /// </summary>
        private MonthCalendar calendario;
        private Label label1;
        private Button btnVoltar;
        private Button btnEnviar;
        private MediatorFormDataSelecao mediator;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose and only when it exists,
        /// while the base call runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataSelecao));
            this.calendario = new MonthCalendar();
            this.label1 = new Label();
            this.btnVoltar = new Button();
            this.btnEnviar = new Button();
            this.SuspendLayout();
            // 
            // calendario
            // 
            this.calendario.Location = new Point(0, 46);
            this.calendario.MaxSelectionCount = 1;
            this.calendario.Name = "calendario";
            this.calendario.SelectionEnd = new DateTime(2017, 9, 12, 0, 0, 0, 0);
            this.calendario.SelectionStart = new DateTime(2017, 9, 12, 0, 0, 0, 0);
            this.calendario.Size = new Size(227, 162);
            this.calendario.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(3, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(222, 19);
            this.label1.Text = "Selecione a data do arquivo:";
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = Color.FromArgb(86, 103, 133);
            this.btnVoltar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnVoltar.ForeColor = Color.White;
            this.btnVoltar.Location = new Point(3, 203);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new Size(111, 28);
            this.btnVoltar.TabIndex = 1;
            this.btnVoltar.Text = "Voltar";
            // 
            // btnEnviar
            // 
            this.btnEnviar.BackColor = Color.FromArgb(83, 103, 133);
            this.btnEnviar.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnEnviar.ForeColor = Color.White;
            this.btnEnviar.Location = new Point(116, 203);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Size = new Size(111, 28);
            this.btnEnviar.TabIndex = 2;
            this.btnEnviar.Text = "Enviar";
            // 
            // FormDataSelecao
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(230, 238);
            this.Controls.Add(this.btnEnviar);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.calendario);
            this.ForeColor = Color.Navy;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataSelecao";
            this.Text = "Arquivo para Envio";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public MonthCalendar Calendario
        {
            get { return calendario; }
            set { calendario = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Button BtnEnviar
        {
            get { return btnEnviar; }
            set { btnEnviar = value; }
        }

        public MediatorFormDataSelecao Mediator
        {
            get { return mediator; }
            set { mediator = value; }
        }

        /// <summary>
        /// Construtor default do form
        /// </summary>
        public FormDataSelecao(Boolean transmite)
        {
            InitializeComponent();

            // InitializeComponent already sets "Enviar", so only the false branch changes the
            // text: transmite = false shows "Gerar".
            if (transmite)
                btnEnviar.Text = "Enviar";
            else
                btnEnviar.Text = "Gerar";
            
            // The mediator is created after InitializeComponent and the text change, so it
            // receives a form whose controls already exist.
            mediator = new MediatorFormDataSelecao(this, transmite);
            this.btnVoltar.Click += new EventHandler(btnVoltar_Click);
        }

        public void btnVoltar_Click(Object obj,EventArgs evt)
        {
            this.Close();
        }

    }
}
