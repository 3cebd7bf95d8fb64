/*
 * Main menu mediator: it reads the option typed in txtOpcao, inherited from MediatorMenuPai, and
 * switches to the matching panel held in Constantes, with module flags in Configs deciding which
 * menu some options reach. Option 0 closes the main form, and the About button opens the About
 * panel.
 */
using System;
using System.Windows.Forms;
using UtilsBaseCF12;
using CysaVoCol.Classes;
using UtilsBaseCF12.Panels.MediatorPanels;
using System.Drawing;

namespace CysaVoCol.Panels.MediatorsPanels
{
    public class MediatorMenu : MediatorMenuPai
    {
        PanelMenu panel;

        public MediatorMenu(PanelMenu panel) : base(panel)
        {
            this.panel = panel;
            InitComponents();
        }

        private void InitComponents()
        {
            // Sets the menu panel's background to white once, when the mediator is built.
            panel.BackColor = Color.White;
        }

        #region Implementação dos métodos abstratos
        public override void btnSobre_Click(object sender, EventArgs e)
        {
            TrocaPanel(Constantes.PanelMenu, Constantes.PanelSobre, Constantes.PanelSobre.BtnVoltar);
        }

        /// <summary>
        /// Module flags redirect options when a module is off: 1 goes to inventory without the
        /// notes module, 2 and 4 fall back to price control, and 3 is rejected without the price
        /// module.
        /// </summary>
        public override void ValidaCodigo()
        {
            switch (txtOpcao.Text)
            {
                case "1":
                    if (Configs.modulo_notas) TrocaPanel(this.panel, Constantes.PanelMenuNotasEntrada, Constantes.PanelMenuNotasEntrada.TxtOpcao); else TrocaPanel(this.panel, Constantes.PanelMenuInventario, Constantes.PanelMenuInventario.TxtOpcao);
                    break;
                case "2":
                    if (Configs.modulo_inventario) TrocaPanel(this.panel, Constantes.PanelMenuInventario, Constantes.PanelMenuInventario.TxtOpcao);
                    else TrocaPanel(this.panel, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);
                    break;
                case "3":
                    if (Configs.modulo_precos) TrocaPanel(this.panel, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);
                    else MessageBox.Show("Código inválido!", "Ops!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    break;
                case "4":
                    if (Configs.modulo_confere_notas) TrocaPanel(this.panel, Constantes.PanelMenuConfereNotas, Constantes.PanelMenuConfereNotas.TxtOpcao);
                    else TrocaPanel(this.panel, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);
                    break;
                case "5":
                    // Loads the current settings into the configs panel before it is shown.
                    Constantes.PanelConfigs.SetaValores();
                    TrocaPanel(this.panel, Constantes.PanelConfigs, Constantes.PanelConfigs.ChckModuloNotas);
                    break;
                case"0":
                    try
                    {
                        // If closing the main form throws, the error is logged and the process is
                        // killed so the app still exits.
                        Constantes.FormPrincipal.Close();
                    }
                    catch (Exception ex)
                    {
                        Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                    // Returns early, so the text reset below is skipped for this option.
                    return;
                default:
                    MessageBox.Show("Código inválido!", "Ops!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    // Invalid codes put focus back on the field; the text is then cleared below,
                    // as after any other option except 0.
                    txtOpcao.Focus();
                    break;
            }
            txtOpcao.Text = "";
        }
        #endregion
    }
}
