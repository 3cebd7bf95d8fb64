/*
 * About dialog with a bold title, a version caption with an empty label beside it, and a read-only
 * multiline box, in a fixed-size window without maximize. The constructor builds the controls and
 * then hands the form to MediatorSobre. The version label has no text from the designer, so its
 * value and the box's contents must be set through LblDescrversao and TxtLiberacao.
 */
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Sobre o sistema: versão do programa e chave de liberação em uso.
    /// </summary>
    public class FormSobre : FenvozoForm
    {
        System.ComponentModel.IContainer components = null;
        MediatorSobre mediator;

        private Label lblTitulo;
        private Label lblVersao;
        private Label lblDescrversao;
        private Label lblLiberacao;
        private TextBox txtLiberacao;

        public FormSobre()
        {
            InitializeComponent();

            // Comes after InitializeComponent so the mediator gets a form whose labels and box are
            // already created.
            mediator = new MediatorSobre(this);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormSobre));
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.lblDescrversao = new System.Windows.Forms.Label();
            this.lblLiberacao = new System.Windows.Forms.Label();
            this.txtLiberacao = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.Location = new System.Drawing.Point(16, 40);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(70, 18);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "CysaVo";
            // 
            // lblVersao
            // 
            this.lblVersao.AutoSize = true;
            this.lblVersao.Location = new System.Drawing.Point(16, 76);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(60, 18);
            this.lblVersao.TabIndex = 1;
            this.lblVersao.Text = "Versão:";
            // 
            // lblDescrversao
            // 
            this.lblDescrversao.AutoSize = true;
            this.lblDescrversao.Location = new System.Drawing.Point(120, 76);
            this.lblDescrversao.Name = "lblDescrversao";
            this.lblDescrversao.Size = new System.Drawing.Size(80, 18);
            this.lblDescrversao.TabIndex = 2;
            // 
            // lblLiberacao
            // 
            this.lblLiberacao.AutoSize = true;
            this.lblLiberacao.Location = new System.Drawing.Point(16, 112);
            this.lblLiberacao.Name = "lblLiberacao";
            this.lblLiberacao.Size = new System.Drawing.Size(90, 18);
            this.lblLiberacao.TabIndex = 3;
            this.lblLiberacao.Text = "Liberação:";
            // 
            // txtLiberacao
            // 
            this.txtLiberacao.Location = new System.Drawing.Point(120, 109);
            this.txtLiberacao.Multiline = true;
            this.txtLiberacao.Name = "txtLiberacao";
            this.txtLiberacao.ReadOnly = true;
            this.txtLiberacao.Size = new System.Drawing.Size(480, 80);
            this.txtLiberacao.TabIndex = 4;
            // 
            // FormSobre
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(625, 356);
            this.Controls.Add(this.txtLiberacao);
            this.Controls.Add(this.lblLiberacao);
            this.Controls.Add(this.lblDescrversao);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.lblTitulo);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormSobre";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sobre";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public TextBox TxtLiberacao
        {
            get { return txtLiberacao; }
            // Assigning here changes only the field, not the control shown in Controls.
            set { txtLiberacao = value; }
        }

        public Label LblDescrversao
        {
            get { return lblDescrversao; }
            set { lblDescrversao = value; }
        }
    }
}
