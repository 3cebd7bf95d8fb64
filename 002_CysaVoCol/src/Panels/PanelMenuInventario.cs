/*
 * Builds the inventory menu panel: it prefixes the inherited title, lists five numbered options
 * and attaches the mediator that handles their selection.
 */
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
	/// <summary>
	/// Summary description for PanelMenuInventario.
	/// </summary>
	public class PanelMenuInventario : PanelMenuPai
	{
		public PanelMenuInventario()
		{
			lblTitulo.Text = "INVENTÁRIO\n"+lblTitulo.Text;
			lblOpcoes.Text = 	"1 - Novo Inventário\r\n"+
				"2 - Nova Troca\r\n"+
				"3 - Selecionar Contagem\r\n"+
				"4 - Inventário Unitário\r\n"+
				"0 - Voltar";
			Mediator = new CysaVoCol.Panels.MediatorsPanels.MediatorMenuInventario(this);
		}
	}
}
