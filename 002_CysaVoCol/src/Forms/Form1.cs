using System.Windows.Forms;

namespace CysaVoCol.Forms
{
    /// <summary>
    /// Holds the image that PainelInsercaoProduto shows beside a product with a divergence in the
    /// receiving order (read through its resources as "pictureBox1.Image").
    /// </summary>
    public class Form1 : Form
    {
        private PictureBox pictureBox1;

        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(29, 29);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
