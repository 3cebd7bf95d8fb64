/*
 * Builds a fixed dialog with a quantity box limited to 1–999 (starting at 1) and Ok and Cancelar
 * buttons. It attaches no event handlers itself; the controls are exposed through properties, and
 * the form is handed to the MediatorQuantEtiquetas created in the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using GarreNix.Forms;
using CysaVoCol.Forms.ControlePrecos.MediatorControlePrecos;

namespace CysaVoCol.Forms.ControlePrecos
{
    /// <summary>
    /// Pede a quantidade de etiquetas do produto mostrado em PainelControlePrecos; o
    /// MediatorQuantEtiquetas guarda a quantidade (modo local) ou pede a impressão (modo rede).
    /// </summary>
    public class FormQuantEtiquetas : FenvozoForm
    {
        private Label lblQuantidade;
        private NumericUpDown spinQuantidades;
        private Button btnOk;
        private Button btnCancel;
        private MediatorQuantEtiquetas mediator;

        public NumericUpDown SpinQuantidades
        {
            get { return spinQuantidades; }
            set { spinQuantidades = value; }
        }

        public Button BtnOk
        {
            get { return btnOk; }
            set { btnOk = value; }
        }

        public Button BtnCancel
        {
            get { return btnCancel; }
            set { btnCancel = value; }
        }

        public FormQuantEtiquetas()
        {
            InitializeComponent();
            // Created only after InitializeComponent, so every control the properties return
            // already exists when the mediator receives the form.
            mediator = new MediatorQuantEtiquetas(this);
        }

        private void InitializeComponent()
        {
            this.lblQuantidade = new Label();
            this.spinQuantidades = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.spinQuantidades)).BeginInit();
            this.SuspendLayout();
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.Location = new Point(8, 40);
            this.lblQuantidade.Name = "lblQuantidade";
            this.lblQuantidade.Size = new Size(180, 20);
            this.lblQuantidade.Text = "Quantidade de etiquetas:";
            // 
            // spinQuantidades
            // 
            this.spinQuantidades.Location = new Point(8, 64);
            this.spinQuantidades.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.spinQuantidades.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinQuantidades.Name = "spinQuantidades";
            this.spinQuantidades.Size = new Size(80, 23);
            this.spinQuantidades.TabIndex = 0;
            this.spinQuantidades.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(8, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(88, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(104, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(88, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            // 
            // FormQuantEtiquetas
            // 
            this.ClientSize = new Size(200, 140);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.spinQuantidades);
            this.Controls.Add(this.lblQuantidade);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormQuantEtiquetas";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Etiquetas";
            ((System.ComponentModel.ISupportInitialize)(this.spinQuantidades)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
