using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
	/// <summary>
	/// Menu of the incoming invoices: invoice entry, receiving orders and the day's invoice file.
	/// </summary>
	public class PanelMenuNotasEntrada : PanelMenuPai
	{
		public PanelMenuNotasEntrada()
		{
			lblTitulo.Text = "NOTAS DE ENTRADA\n" + lblTitulo.Text;
			// The numbers shown are the keys the user presses, so keep them matching what the
			// mediator handles.
			lblOpcoes.Text = "1 - Nova Nota\r\n" +
				"2 - Ordens de Recebimento\r\n" +
				"3 - Enviar Notas do Dia\r\n" +
				"4 - Gerar Arquivo do Dia\r\n" +
				"0 - Voltar";
			Mediator = new CysaVoCol.Panels.MediatorsPanels.MediatorMenuNotasEntrada(this);
		}
	}
}
