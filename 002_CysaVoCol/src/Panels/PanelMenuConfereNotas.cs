/*
 * Builds the outgoing-invoice check menu: puts its heading above the inherited title, lists
 * options 1 and 0, and attaches MediatorMenuConfereNotas as its mediator.
 */
using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
	/// <summary>
	/// Menu of the outgoing invoice check.
	/// </summary>
	public class PanelMenuConfereNotas : PanelMenuPai
	{
		public PanelMenuConfereNotas()
		{
			lblTitulo.Text = "CONFERÊNCIA DE NOTAS\n" + lblTitulo.Text;
			lblOpcoes.Text = "1 - Conferir Nota de Saída\r\n" +
				"0 - Voltar";
			Mediator = new CysaVoCol.Panels.MediatorsPanels.MediatorMenuConfereNotas(this);
		}
	}
}
