/*
 * Wires the About panel's back button to Voltar through both its Click and its KeyDown events, so
 * the configured key only works while the button has focus. Voltar swaps this panel for the main
 * menu and puts focus on the menu's option box. The panel is kept in a field because Voltar needs
 * it after construction.
 */
using System;
using System.Windows.Forms;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;

namespace CysaVoCol.Panels.MediatorsPanels
{
    /// <summary>
    /// Tela Sobre: o botão Voltar ou a tecla de voltar configurada leva de volta ao menu principal.
    /// </summary>
    public class MediatorSobre : Mediator
    {
        PanelSobre panel;

        public MediatorSobre(PanelSobre panel) : base(panel)
        {
            this.panel = panel;
            panel.BtnVoltar.Click += new EventHandler(BtnVoltar_Click);
            panel.BtnVoltar.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // A voltar of Keys.None means no back key is set, so only the click returns.
            if (ConfigKeys.voltar != Keys.None && e.KeyCode == ConfigKeys.voltar)
                Voltar();
        }

        private void BtnVoltar_Click(object sender, EventArgs e)
        {
            Voltar();
        }

        public override void Voltar()
        {
            TrocaPanel(panel, Constantes.PanelMenu, Constantes.PanelMenu.TxtOpcao);
        }
    }
}
