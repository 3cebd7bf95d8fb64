/*
 * Reuses the list box inherited from PanelListBox as the competitor list, sets the title and docks
 * the list into Panel1, then attaches a MediatorConcorrencia to drive it.
 */
using System.Windows.Forms;
using CysaVoCol.Panels.ControlePrecos.MediatorsPrecos;

namespace CysaVoCol.Panels.ControlePrecos
{
    /// <summary>
    /// Lista as concorrências de CONCORRENCIA; Escolher abre PanelConferenciaConcorrencia para a
    /// escolhida. O MediatorConcorrencia carrega a lista e marca Registros.
    /// </summary>
    public class PanelConcorrencia : PanelListBox
    {
        /// <summary>
        /// Alias of the inherited LbxItens, so assigning it replaces the base class's list box.
        /// </summary>
        public ListBox LbxConcorrentes
        {
            get { return LbxItens; }
            set { LbxItens = value; }
        }

        public PanelConcorrencia()
        {
            InitializeComponent();

            LblTitulo.Text = "Selecione a concorrência:";

            this.Mediator = new MediatorConcorrencia(this);
        }

        /// <summary>
        /// Clears any items left in the inherited list before docking it to fill Panel1.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LbxConcorrentes
            // 
            this.LbxConcorrentes.Items.Clear();
            this.LbxConcorrentes.Name = "lbxConcorrentes";
            this.LbxConcorrentes.Dock = DockStyle.Fill;
            this.LbxConcorrentes.TabIndex = 0;
            this.Panel1.Controls.Add(this.LbxConcorrentes);
            // 
            // PanelConcorrencia
            // 
            this.Name = "PanelConcorrencia";
            this.ResumeLayout(false);
        }
    }
}
