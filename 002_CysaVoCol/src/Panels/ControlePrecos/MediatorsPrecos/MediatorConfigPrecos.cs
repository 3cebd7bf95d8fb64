/*
 * Mediator for the price-configuration panel that holds direct references to that panel's
 * controls: the database and printer tabs, their IP and port boxes, the Bluetooth printer picker
 * and search button, the wireless and Bluetooth radio buttons, the portable-printer check box, and
 * the save and back buttons. The constructor gives the panel to the base Mediator, and
 * InitComponents then reads each control from it through the panel's properties.
 */
using UtilsBaseCF12.Classes;
using System.Windows.Forms;
using UtilsBaseCF12;
namespace CysaVoCol.Panels.ControlePrecos.MediatorsPrecos
{
    public class MediatorConfigPrecos : Mediator
    {
        private TabControl tabs;
        private TabPage tabBanco;
        private TextBox txtPortaBanco;
        private TextBox txtIpBanco;
        private TabPage tabImpressora;
        private TextBox txtPortaImpressora;
        private TextBox txtIpImpressora;
        private ComboBox comboDispositivosBluetooth;
        private RadioButton radioImpressoraWireless;
        private RadioButton radioImpressoraBluetooth;
        private TextBox txtBanco;
        private Button btnVoltar;
        private Button btnSalvar;
        private Button btnBuscarImpressoraBluetooth;
        private CheckBox checkImpressoraPortatil;

        /// <summary>
        /// The panel must be passed to the base before InitComponents runs, because InitComponents
        /// reads the controls back through obj.
        /// </summary>
        public MediatorConfigPrecos(PanelConfigPrecos panel) : base(panel)
        {
            InitComponents();
        }

        /// <summary>
        /// obj is cast back to PanelConfigPrecos for each property, so the mediator's fields point
        /// to the same control instances the panel shows.
        /// </summary>
        private void InitComponents()
        {
            this.tabs = ((PanelConfigPrecos)obj).Tabs;
            this.tabBanco = ((PanelConfigPrecos)obj).TabBanco;
            this.txtPortaBanco = ((PanelConfigPrecos)obj).TxtPortaBanco;
            this.txtIpBanco = ((PanelConfigPrecos)obj).TxtIpBanco;
            this.tabImpressora = ((PanelConfigPrecos)obj).TabImpressora;
            this.txtPortaImpressora = ((PanelConfigPrecos)obj).TxtPortaImpressora;
            this.txtIpImpressora = ((PanelConfigPrecos)obj).TxtIpImpressora;
            this.comboDispositivosBluetooth = ((PanelConfigPrecos)obj).ComboDispositivosBluetooth;
            this.radioImpressoraWireless = ((PanelConfigPrecos)obj).RadioImpressoraWireless;
            this.radioImpressoraBluetooth = ((PanelConfigPrecos)obj).RadioImpressoraBluetooth;
            this.txtBanco = ((PanelConfigPrecos)obj).TxtBanco;
            this.btnVoltar = ((PanelConfigPrecos)obj).BtnVoltar;
            this.btnSalvar = ((PanelConfigPrecos)obj).BtnSalvar;
            this.btnBuscarImpressoraBluetooth = ((PanelConfigPrecos)obj).BtnBuscarImpressoraBluetooth;
            this.checkImpressoraPortatil = ((PanelConfigPrecos)obj).CheckImpressoraPortatil;
        }
    }
}
