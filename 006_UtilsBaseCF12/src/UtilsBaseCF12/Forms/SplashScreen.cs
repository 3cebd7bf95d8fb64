/*
 * Shows a borderless, topmost form that fills the primary screen, paints a background bitmap and
 * draws a green progress bar on top. The bitmap and the bar position are static, so every instance
 * shares them, and the most recent constructor decides the image all instances paint. Callers move
 * the bar with ShowProgress, which draws straight onto the form outside the paint cycle.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using UtilsBaseCF12;

namespace UtilsBaseCF12.Forms
{
    public class SplashScreen : Form
    {

        static Bitmap backgroundBmp;
        static readonly Assembly asm = Assembly.GetExecutingAssembly();
        static readonly int barWidth = 122;
        static int x = 60;
        static int y;

        public SplashScreen()
        {
            this.TopMost = true;
            InitializeComponent();
            this.SuspendLayout();

            // When the screen area starts below y=0, the form is shortened by that offset and
            // moved down to it; otherwise its height is Bounds.Bottom.
            if (Screen.PrimaryScreen.Bounds.Top > 0)
            {
                this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.Bounds.Top);
                this.Location = new Point(0, Screen.PrimaryScreen.Bounds.Top);
            }
            else
            {
                this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Bottom);
            }


            Bitmap b = new Bitmap(asm.GetManifestResourceStream(asm.GetName().Name + ".Imagens.back.png"));
            y = 200;

            // Switches to back_r.png when the client area is taller than back.png.
            if (this.ClientSize.Height > b.Height)
            {
                b = new Bitmap(asm.GetManifestResourceStream(asm.GetName().Name + ".Imagens.back_r.png"));
            }

            backgroundBmp = Statics.ResizeImg(b);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the size and position and uses the passed bitmap as the shared background image.
        /// </summary>
        public SplashScreen(Bitmap backmp)
        {
            this.TopMost = true;
            InitializeComponent();
            this.SuspendLayout();

            if (Screen.PrimaryScreen.Bounds.Top > 0)
            {
                this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.Bounds.Top);
                this.Location = new Point(0, Screen.PrimaryScreen.Bounds.Top);
            }
            else
            {
                this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Bottom);
            }
            // This constructor does not set y, so the bar's row is 0 unless the parameterless
            // constructor has run before.
            backgroundBmp = backmp;
            this.ResumeLayout(false);
        }

        void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.ControlBox = false;
            this.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.Text = "CysaVo";
            this.TopMost = true;

            this.ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(backgroundBmp, 0, 0);

            // Draws a zero-width bar, so a repaint by itself shows no progress.
            ShowProgress(0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Mostra o indicador de progresso, que percentualmente vai avançando
        /// da esquerda para direita
        /// </summary>
        /// <param name="percentage">
        /// Parâmetro de 0 até 100 que indica
        /// a percentagem de progresso atingido
        /// </param>
        public void ShowProgress(int percentage)
        {
            Graphics g = this.CreateGraphics();
            // The multiplication happens before the integer division: 50 gives 122*50/100 = 61
            // pixels, and 0 gives an empty bar.
            g.FillRectangle(new SolidBrush(Color.FromArgb(0, 117, 73)), new Rectangle(x, y, barWidth * percentage / 100, 12));
        }
    }
}
