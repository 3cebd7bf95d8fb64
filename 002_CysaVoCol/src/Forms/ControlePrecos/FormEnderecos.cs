/*
 * Shows a list box anchored on all sides under a 30-pixel top strip. LbxEnds exposes the list, and
 * nothing in this class fills it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarreNix.Forms;

namespace CysaVoCol.Forms.ControlePrecos
{
    /// <summary>
    /// Lista os endereços (enderecos.s3db) do produto consultado em PainelControlePrecos; Enter ou
    /// Esc fecham a lista.
    /// </summary>
    public class FormEnderecos : FenvozoForm
    {
        private ListBox lbxEnds;

        public ListBox LbxEnds
        {
            get { return lbxEnds; }
            set { lbxEnds = value; }
        }

        public FormEnderecos()
        {
            InitializeComponent();
            this.lbxEnds.KeyPress += new KeyPressEventHandler(lbxEnds_KeyPress);
        }

        private void lbxEnds_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters 13 and 27 are Enter and Esc. The handler is on the list box only, so
            // these keys close the form only while the list has focus.
            if (e.KeyChar == (char)13 || e.KeyChar == (char)27)
                this.Close();
        }

        private void InitializeComponent()
        {
            this.lbxEnds = new ListBox();
            this.SuspendLayout();
            // 
            // lbxEnds
            // 
            this.lbxEnds.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbxEnds.Location = new Point(0, 30);
            this.lbxEnds.Name = "lbxEnds";
            this.lbxEnds.Size = new Size(240, 260);
            this.lbxEnds.TabIndex = 0;
            // 
            // FormEnderecos
            // 
            this.ClientSize = new Size(240, 290);
            this.Controls.Add(this.lbxEnds);
            this.Name = "FormEnderecos";
            this.Text = "Endereços";
            this.ResumeLayout(false);
        }
    }
}
