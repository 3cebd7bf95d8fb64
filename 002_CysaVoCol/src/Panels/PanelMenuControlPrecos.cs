/*
 * Price-control menu panel. The constructor puts a heading above the inherited title and fills the
 * options label with seven numbered choices: 1 to 6, plus 0 to go back. It then assigns a
 * MediatorMenuControlPrecos built around this panel as its Mediator.
 */
using System;
using UtilsBaseCF12.Panels;
using CysaVoCol.Panels.MediatorsPanels;


namespace CysaVoCol.Panels
{
    public class PanelMenuControlPrecos : PanelMenuPai
    {
        public Boolean modoRede = false;

        #region Construtores

        public PanelMenuControlPrecos()
        {
            // The heading is prepended with a line break, so the inherited title text stays as the
            // second line.
            lblTitulo.Text = "PREÇOS\n" + lblTitulo.Text;
            lblOpcoes.Text = "1 - Leitura de preços (local)\r\n" +
                             "2 - Leitura de preços (rede)\r\n" +
                             "3 - Conferir preço concorrência\r\n" +
                             "4 - Sugerir Preco\r\n" +
                             "5 - Enviar Servidor\r\n" +
                             "6 - Gerar Arquivo\r\n" +
                             "0 - Voltar";
            Mediator = new MediatorMenuControlPrecos(this);
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelMenuControlPrecos
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "PanelMenuControlPrecos";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
