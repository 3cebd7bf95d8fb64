/*
 * Windows Forms dialog for choosing data to clear: two checkboxes, a disabled from/to date range
 * and a Limpar button. The form only lays out its controls and exposes them through properties.
 * The constructor hands the form to MediatorLimpaDados once the controls exist. Both date pickers
 * share the Enter and Leave handlers, which tint the background while the picker has focus and
 * reset it to white afterwards.
 */
using System;
using System.Windows.Forms;
using GarreNix.Properties;
using Utils12;
using Utils12.Classes;
using Utils12.Classes.Banco;
using GarreNix.Classes;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using GarreNix.Forms.Banco.MediatorsForms;


namespace GarreNix.Forms.Banco
{
    public class FormLimpaDados : GarreNix.Forms.FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        MediatorLimpaDados mediator;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button btnLimpar;
        
        private System.Windows.Forms.CheckBox chckNotasEntrada;
        
        private System.Windows.Forms.CheckBox chckProdutos;
        
        private System.Windows.Forms.DateTimePicker dtInicio;
        
        private System.Windows.Forms.DateTimePicker dtFim;

        private Label label2;
        private Label label3;
        private Panel panel1;

        public FormLimpaDados()
        {           
            InitializeComponent();
            
            // Created after InitializeComponent, so the controls already exist when the mediator
            // receives the form.
            mediator = new MediatorLimpaDados(this);
            
        }       
        #region Overrides

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {       
            base.OnClosing(e);
        }

        #endregion

        private void dt_Enter(object sender, EventArgs e)
        {
            // A sender that is not a DateTimePicker becomes null through "as". The resulting
            // exception is swallowed and no color changes.
            try
            {
                (sender as DateTimePicker).BackColor = Color.FromArgb(255, 231, 235, 240);
            }
            catch { }
            
        }

        private void dt_Leave(object sender, EventArgs e)
        {
            try
            {
                (sender as DateTimePicker).BackColor = Color.FromArgb(255, 255, 255, 255);
            }
            catch { }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Banco.FormLimpaDados));
            this.label1 = new System.Windows.Forms.Label();
            this.btnLimpar = new System.Windows.Forms.Button();
            this.chckNotasEntrada = new System.Windows.Forms.CheckBox();
            this.chckProdutos = new System.Windows.Forms.CheckBox();
            this.dtInicio = new System.Windows.Forms.DateTimePicker();
            this.dtFim = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Limpar quais dados?";
            // 
            // btnLimpar
            // 
            this.btnLimpar.Location = new System.Drawing.Point(16, 162);
            this.btnLimpar.Margin = new System.Windows.Forms.Padding(4);
            this.btnLimpar.Name = "btnLimpar";
            this.btnLimpar.Size = new System.Drawing.Size(96, 34);
            this.btnLimpar.TabIndex = 4;
            this.btnLimpar.Text = "Limpar";
            this.btnLimpar.UseVisualStyleBackColor = true;
            // 
            // chckNotasEntrada
            // 
            this.chckNotasEntrada.AutoSize = true;
            this.chckNotasEntrada.Location = new System.Drawing.Point(16, 64);
            this.chckNotasEntrada.Margin = new System.Windows.Forms.Padding(4);
            this.chckNotasEntrada.Name = "chckNotasEntrada";
            this.chckNotasEntrada.Size = new System.Drawing.Size(141, 22);
            this.chckNotasEntrada.TabIndex = 7;
            this.chckNotasEntrada.Text = "Notas de Entrada";
            this.chckNotasEntrada.UseVisualStyleBackColor = true;
            // 
            // chckProdutos
            // 
            this.chckProdutos.AutoSize = true;
            this.chckProdutos.Location = new System.Drawing.Point(16, 113);
            this.chckProdutos.Margin = new System.Windows.Forms.Padding(4);
            this.chckProdutos.Name = "chckProdutos";
            this.chckProdutos.Size = new System.Drawing.Size(84, 22);
            this.chckProdutos.TabIndex = 9;
            this.chckProdutos.Text = "Produtos";
            this.chckProdutos.UseVisualStyleBackColor = true;
            // 
            // dtInicio
            // 
            this.dtInicio.CustomFormat = "dd/MM/yyyy";
            this.dtInicio.Enabled = false;
            this.dtInicio.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtInicio.Location = new System.Drawing.Point(203, 60);
            this.dtInicio.Margin = new System.Windows.Forms.Padding(4);
            this.dtInicio.Name = "dtInicio";
            this.dtInicio.Size = new System.Drawing.Size(145, 26);
            this.dtInicio.TabIndex = 10;
            this.dtInicio.Leave += new System.EventHandler(this.dt_Leave);
            this.dtInicio.Enter += new System.EventHandler(this.dt_Enter);
            // 
            // dtFim
            // 
            this.dtFim.CustomFormat = "dd/MM/yyyy";
            this.dtFim.Enabled = false;
            this.dtFim.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFim.Location = new System.Drawing.Point(415, 60);
            this.dtFim.Margin = new System.Windows.Forms.Padding(4);
            this.dtFim.Name = "dtFim";
            this.dtFim.Size = new System.Drawing.Size(145, 26);
            this.dtFim.TabIndex = 11;
            this.dtFim.Leave += new System.EventHandler(this.dt_Leave);
            this.dtFim.Enter += new System.EventHandler(this.dt_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 66);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 18);
            this.label2.TabIndex = 12;
            this.label2.Text = "De:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(372, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 18);
            this.label3.TabIndex = 13;
            this.label3.Text = "Até:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(135)))), ((int)(((byte)(1)))));
            this.panel1.Location = new System.Drawing.Point(16, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(572, 2);
            this.panel1.TabIndex = 14;
            // 
            // FormLimpaDados
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtFim);
            this.Controls.Add(this.dtInicio);
            this.Controls.Add(this.chckProdutos);
            this.Controls.Add(this.chckNotasEntrada);
            this.Controls.Add(this.btnLimpar);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormLimpaDados";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Limpar Dados";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public Button BtnLimpar
        {
            // The setters only replace the field; they do not add the new control to the form or
            // move the event wiring to it.
            get { return btnLimpar; }
            set { btnLimpar = value; }
        }        

        public CheckBox ChckNotasEntrada
        {
            get { return chckNotasEntrada; }
            set { chckNotasEntrada = value; }
        }
        
        public CheckBox ChckProdutos
        {
            get { return chckProdutos; }
            set { chckProdutos = value; }
        }

        public DateTimePicker DtInicio
        {
            get { return dtInicio; }
            set { dtInicio = value; }
        }
        public DateTimePicker DtFim
        {
            get { return dtFim; }
            set { dtFim = value; }
        }
    }
}
