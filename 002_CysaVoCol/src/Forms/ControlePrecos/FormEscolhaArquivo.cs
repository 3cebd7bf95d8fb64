/*
 * Lays out three radio buttons and Ok/Cancel buttons in a fixed, centred dialog and exposes each
 * control through a property. No event handler is attached in this class; the constructor hands
 * the form and the enviaServidor flag to a MediatorEscolhaArquivo.
 */
using System.Drawing;
using System.Windows.Forms;
using GarreNix.Forms;
using CysaVoCol.Forms.ControlePrecos.MediatorControlePrecos;

namespace CysaVoCol.Forms.ControlePrecos
{
    /// <summary>
    /// Escolhe qual arquivo de preços gerar (#E etiquetas, #PC concorrência, #S sugestão); com
    /// enviaServidor o MediatorEscolhaArquivo também envia o arquivo gerado.
    /// </summary>
    public class FormEscolhaArquivo : FenvozoForm
    {
        private RadioButton rdEstabelecimento;
        private RadioButton rdConcorrencia;
        private RadioButton rbtSugestao;
        private Button btnOk;
        private Button btnCancel;
        private MediatorEscolhaArquivo mediator;

        public RadioButton RdEstabelecimento
        {
            get { return rdEstabelecimento; }
            set { rdEstabelecimento = value; }
        }

        public RadioButton RdConcorrencia
        {
            get { return rdConcorrencia; }
            set { rdConcorrencia = value; }
        }

        public RadioButton RbtSugestao
        {
            get { return rbtSugestao; }
            set { rbtSugestao = value; }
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

        public FormEscolhaArquivo(bool enviaServidor)
        {
            InitializeComponent();
            // Built after InitializeComponent, so the controls the mediator reaches through the
            // properties already exist.
            mediator = new MediatorEscolhaArquivo(this, enviaServidor);
        }

        /// <summary>
        /// The three radio buttons share the form as parent, so checking one clears the others;
        /// Etiquetas starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdEstabelecimento = new RadioButton();
            this.rdConcorrencia = new RadioButton();
            this.rbtSugestao = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // rdEstabelecimento
            // 
            this.rdEstabelecimento.Checked = true;
            this.rdEstabelecimento.Location = new Point(8, 40);
            this.rdEstabelecimento.Name = "rdEstabelecimento";
            this.rdEstabelecimento.Size = new Size(200, 22);
            this.rdEstabelecimento.TabIndex = 0;
            this.rdEstabelecimento.Text = "Etiquetas";
            // 
            // rdConcorrencia
            // 
            this.rdConcorrencia.Location = new Point(8, 66);
            this.rdConcorrencia.Name = "rdConcorrencia";
            this.rdConcorrencia.Size = new Size(200, 22);
            this.rdConcorrencia.TabIndex = 1;
            this.rdConcorrencia.Text = "Preços da concorrência";
            // 
            // rbtSugestao
            // 
            this.rbtSugestao.Location = new Point(8, 92);
            this.rbtSugestao.Name = "rbtSugestao";
            this.rbtSugestao.Size = new Size(200, 22);
            this.rbtSugestao.TabIndex = 2;
            this.rbtSugestao.Text = "Sugestão de preço";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(8, 126);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(100, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(116, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancelar";
            // 
            // FormEscolhaArquivo
            // 
            this.ClientSize = new Size(224, 166);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rbtSugestao);
            this.Controls.Add(this.rdConcorrencia);
            this.Controls.Add(this.rdEstabelecimento);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormEscolhaArquivo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Arquivo";
            this.ResumeLayout(false);
        }
    }
}
