using UtilsBaseCF12.Panels;

namespace CysaVoCol.Panels
{
	/// <summary>
	/// Menu principal: os números levam aos módulos, 5 às configurações, 0 sai e "?" abre o Sobre.
	/// </summary>
	public class PanelMenu : PanelMenuPai
	{
		public PanelMenu()
		{
			// The numbers shown are the codes MediatorMenu handles.
			lblOpcoes.Text = "1 - Notas de Entrada\r\n" +
				"2 - Inventário\r\n" +
				"3 - Controle de preços\r\n" +
				"4 - Conferência de Notas\r\n" +
				"5 - Configurações\r\n" +
				"0 - Sair";
			// Only the main menu offers the About button.
			btnSobre.Visible = true;
			this.Name = "PanelMenu";
			Mediator = new CysaVoCol.Panels.MediatorsPanels.MediatorMenu(this);
		}
	}
}
