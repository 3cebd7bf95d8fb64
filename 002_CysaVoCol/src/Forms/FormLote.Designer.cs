namespace CysaVoCol.Forms
{
    partial class FormLote
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private UtilsBaseCF12.CompExt.MaskDateBox dtpFab;
        private UtilsBaseCF12.CompExt.MaskDateBox dtpValidade;
        private System.Windows.Forms.TextBox txtLote;
        private System.Windows.Forms.TextBox txtQtde;
        private System.Windows.Forms.Button btnVoltar;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblLote;
        private System.Windows.Forms.Label lblFab;
        private System.Windows.Forms.Label lblValidade;
        private System.Windows.Forms.Label lblQtde;
        private System.Windows.Forms.Label lblProduto;
        private System.Windows.Forms.Label lblEan;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.dtpFab = new UtilsBaseCF12.CompExt.MaskDateBox();
            this.dtpValidade = new UtilsBaseCF12.CompExt.MaskDateBox();
            this.txtLote = new System.Windows.Forms.TextBox();
            this.txtQtde = new System.Windows.Forms.TextBox();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblLote = new System.Windows.Forms.Label();
            this.lblFab = new System.Windows.Forms.Label();
            this.lblValidade = new System.Windows.Forms.Label();
            this.lblQtde = new System.Windows.Forms.Label();
            this.lblProduto = new System.Windows.Forms.Label();
            this.lblEan = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dtpFab
            // 
            this.dtpFab.Location = new System.Drawing.Point(108, 136);
            this.dtpFab.Name = "dtpFab";
            this.dtpFab.Size = new System.Drawing.Size(112, 25);
            this.dtpFab.TabIndex = 1;
            // 
            // dtpValidade
            // 
            this.dtpValidade.Location = new System.Drawing.Point(108, 167);
            this.dtpValidade.Name = "dtpValidade";
            this.dtpValidade.Size = new System.Drawing.Size(112, 25);
            this.dtpValidade.TabIndex = 2;
            // 
            // txtLote
            // 
            this.txtLote.Location = new System.Drawing.Point(85, 107);
            this.txtLote.Name = "txtLote";
            this.txtLote.Size = new System.Drawing.Size(135, 23);
            this.txtLote.TabIndex = 0;
            // 
            // txtQtde
            // 
            this.txtQtde.Location = new System.Drawing.Point(108, 198);
            this.txtQtde.Name = "txtQtde";
            this.txtQtde.Size = new System.Drawing.Size(112, 23);
            this.txtQtde.TabIndex = 3;
            // 
            // btnVoltar
            // 
            this.btnVoltar.Location = new System.Drawing.Point(15, 230);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(89, 38);
            this.btnVoltar.TabIndex = 4;
            this.btnVoltar.Text = "VOLTAR";
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(127, 230);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(93, 38);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            // 
            // lblLote
            // 
            this.lblLote.Location = new System.Drawing.Point(13, 110);
            this.lblLote.Name = "lblLote";
            this.lblLote.Size = new System.Drawing.Size(66, 20);
            this.lblLote.Text = "Lote:";
            // 
            // lblFab
            // 
            this.lblFab.Location = new System.Drawing.Point(13, 141);
            this.lblFab.Name = "lblFab";
            this.lblFab.Size = new System.Drawing.Size(89, 20);
            this.lblFab.Text = "Fabricação:";
            // 
            // lblValidade
            // 
            this.lblValidade.Location = new System.Drawing.Point(13, 172);
            this.lblValidade.Name = "lblValidade";
            this.lblValidade.Size = new System.Drawing.Size(89, 20);
            this.lblValidade.Text = "Validade:";
            // 
            // lblQtde
            // 
            this.lblQtde.Location = new System.Drawing.Point(13, 201);
            this.lblQtde.Name = "lblQtde";
            this.lblQtde.Size = new System.Drawing.Size(89, 20);
            this.lblQtde.Text = "Qtde:";
            // 
            // lblProduto
            // 
            this.lblProduto.Location = new System.Drawing.Point(15, 62);
            this.lblProduto.Name = "lblProduto";
            this.lblProduto.Size = new System.Drawing.Size(205, 42);
            this.lblProduto.Text = "Produto";
            this.lblProduto.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblEan
            // 
            this.lblEan.Location = new System.Drawing.Point(15, 42);
            this.lblEan.Name = "lblEan";
            this.lblEan.Size = new System.Drawing.Size(205, 20);
            this.lblEan.Text = "000000000000";
            this.lblEan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormLote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.lblEan);
            this.Controls.Add(this.lblProduto);
            this.Controls.Add(this.lblQtde);
            this.Controls.Add(this.lblValidade);
            this.Controls.Add(this.lblFab);
            this.Controls.Add(this.lblLote);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtQtde);
            this.Controls.Add(this.txtLote);
            this.Controls.Add(this.dtpValidade);
            this.Controls.Add(this.dtpFab);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FormLote";
            this.Text = "FormLote";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
