/*
 * Base panel for data screens, sized to the primary screen with scrolling. Its helpers clear text
 * boxes and labels, move focus and swap which of two panels is shown. The clearing helpers walk
 * only the panel's direct child controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using UtilsBaseCF12.Classes;

namespace UtilsBaseCF12.Panels
{
    /// <summary>
    /// Comportamento e aparencia generica de um painel de dados.
    /// </summary>
    public class PainelPai : System.Windows.Forms.Panel
    {
              
        private System.Windows.Forms.Panel pnlGreen;        
        private System.Windows.Forms.PictureBox imgLogo;
        

        private Mediator mediator;
        /// <summary>
        /// Until a mediator is set, each read returns a new Mediator for this panel that is not
        /// stored, so nothing put on it survives to the next read.
        /// </summary>
        protected Mediator Mediator 
        {
            get
            {
                if (mediator == null)
                    return new Mediator(this);
                else
                    return mediator;
            }
           
            set{mediator = value;}
        
        }          
      
        public PainelPai()
        {
              
            
            InitializeComponent();       
            
            
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PainelPai));
            this.pnlGreen = new System.Windows.Forms.Panel();
            this.imgLogo = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
        
            this.pnlGreen.BackColor = System.Drawing.Color.Green;
            this.pnlGreen.Location = new System.Drawing.Point(0, 33);
            this.pnlGreen.Name = "pnlGreen";
            this.pnlGreen.Size = new System.Drawing.Size(240, 1);
            this.imgLogo.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.imgLogo.Image = ((System.Drawing.Image)(resources.GetObject("imgLogo.Image")));
            this.imgLogo.Location = new System.Drawing.Point(0, 0);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new System.Drawing.Size(237, 33);
            this.imgLogo.Scale(new System.Drawing.SizeF(237.0F, 33.0F));            
            this.AutoScroll = true;
            this.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.ResumeLayout(false);
        } 
                
        public virtual void LimparCamposText()
        {
            // Runs only when the panel's immediate base type is PanelMenuPai or PainelPai; types
            // are matched exactly, so other TextBox subclasses are skipped.
            if (this.GetType().BaseType == typeof(Panels.PanelMenuPai) || this.GetType().BaseType == typeof(Panels.PainelPai))
            {
                foreach (Control c in this.Controls)
                {
                    if (c.GetType() == typeof(TextBox))
                        ((TextBox)c).Text = "";

                    if (c.GetType() == typeof(CompExt.MaskDateBox))
                        ((TextBox)c).Text = "";                    
                }
            }
        }
        public virtual void LimparCamposTextSetaFoco(TextBox txt)
        {
            if (this.GetType().BaseType == typeof(Panels.PanelMenuPai) || this.GetType().BaseType == typeof(Panels.PainelPai))
            {
                foreach (Control c in this.Controls)
                {
                    if (c.GetType() == typeof(TextBox) || c.GetType() == typeof(CompExt.MaskDateBox))
                    {
                        ((TextBox)c).Text = "";

                        // The box equal to txt gets focus after being cleared.
                        if (((TextBox)c).Equals(txt))
                            c.Focus();
                    }
                }
            }
        }
        public virtual void LimparLabels(params Label[] labels)
        {
            foreach (Label c in labels)
                c.Text = "";
        }
        public virtual void LimpaSetaFocoText(TextBox txt)
        {
            if (txt == null)
                return;
            txt.Text = "";
            txt.Focus();
        }
        /// <summary>
        /// Hides and disables p1, then shows and enables p2; either may be null.
        /// </summary>
        public void TrocaPanel(Panel p1, Panel p2)
        {
            if (p1 != null)
            {
                p1.Visible = false;
                p1.Enabled = false;
            }

            if (p2 != null)
            {
                p2.Visible = true;
                p2.Enabled = true;
            }
        }
        /// <summary>
        /// Focus is set after the swap so it lands on the control that is now visible.
        /// </summary>
        public void TrocaPanel(Panel p1, Panel p2, Control componentFocus)
        {
            TrocaPanel(p1, p2);
            if(componentFocus != null)
                componentFocus.Focus();
        }
       

    }
}
