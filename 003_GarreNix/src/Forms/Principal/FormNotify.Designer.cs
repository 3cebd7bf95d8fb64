namespace GarreNix.Forms.Principal
{
    partial class FormNotify
    {
        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNotify));
            this.notifyDesktop = new System.Windows.Forms.NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // notifyDesktop
            // 
            this.notifyDesktop.BalloonTipText = "Cysavo " + Utils12.Statics.Vers;
            this.notifyDesktop.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.notifyDesktop.Text = "CysaVo";
            this.notifyDesktop.Visible = true;
            this.notifyDesktop.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyDesktop_MouseDoubleClick);
            // 
            // FormNotify
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(147, 22);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNotify";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormNotify";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.NotifyIcon notifyDesktop;
        private System.Windows.Forms.ContextMenu menuPrincipal;
        private System.Windows.Forms.MenuItem itemMenuSair;
        private System.Windows.Forms.MenuItem itemMenuAbrirJanela;
        private System.Windows.Forms.MenuItem itemMenuServidor;
        public System.Windows.Forms.NotifyIcon NotifyDesktop
        {
            get
            {
                return this.notifyDesktop;
            }
            set
            {
                this.notifyDesktop = value;
            }
        }

        private System.ComponentModel.IContainer components = null;
    }
}
