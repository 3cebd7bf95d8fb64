/*
 * Drives the product-entry screen of a note: it reads a barcode and quantity (and optionally an
 * expiry date), looks up the product description, and either adds a new item to the note or
 * updates an existing one. Keyboard and button events all funnel into Insercao, Voltar or Avancar,
 * and Insercao decides, from the shared flags realizaAlteracao, leDnovo and cadastrado, whether to
 * call Alterar or Inserir. The field tipo switches between adding items (0) and editing an item
 * picked from the note's product list (1), and it also decides which panel Voltar returns to. Each
 * saved item is sent to the remote service through SetItem, and edits are also written to the
 * local produtosNota table.
 */
using System;
using System.Windows.Forms;
using CysaVoCol.Models;
using SvcIs = CysaVoCol.SvcIs;
using System.Collections.Generic;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.CompExt;
namespace CysaVoCol.Panels.ControleNotas.MediatorsNotas
{
	public class MediatorInsercaoProduto: Mediator
	{
		#region Componentes
		/// <summary>
		/// The panel whose controls are copied into the fields below by InicializaEventos, which
		/// must run before any handler touches those controls.
		/// </summary>
		private readonly PainelInsercaoProduto painel;
		private TextBox txtCodigo;
		private TextBox txtQuant;
		private Button btnVoltar;
		private Button btnAvancar;
		private Label lblQuant, lblCodigo, lblDescricao;
		private Button btnProdutosNota;
		private MaskDateBox dataValidade;
		private Label lblDataValidade, lblValidadeIns;
		#endregion

		#region Propriedades
		public int Tipo
		{
			get{ return tipo;}
			set{ tipo = value;}
		}

		public SvcIs.Nota Nota
		{
			get{ return nota;}
			set{ nota = value;}
		}

		public SvcIs.Produto ProdutoNota
		{
			get{ return produtoNota;}
			set{ produtoNota = value;}
		}

		public SvcIs.Item ItemNota
		{
			get{ return itemNota;}
			set{ itemNota = value;}
		}

		public List<SvcIs.Item> Itens
		{
			get{ return itens;}
			set{ itens = value;}
		}
		#endregion

		#region Atributos
		/// <summary>
		/// 0 adds new items to the note; 1 is set by Avancar and makes Inserir reuse itemNota
		/// instead of creating an item, and makes Voltar return to the product list.
		/// </summary>
		private int tipo = 0;
		private SvcIs.Nota nota;
		private SvcIs.Produto produtoNota = null;
		private SvcIs.Item itemNota = null;
		/// <summary>
		/// Description text returned by RealizaBusca for the last code read; Inserir takes the
		/// third separator-delimited field from it when there is one.
		/// </summary>
		private string prod;
		private List<SvcIs.Item> itens = null;
		/// <summary>
		/// realizaAlteracao marks that the next confirmed entry edits itemNota; leDnovo marks that
		/// an unregistered code is waiting to be read a second time; cadastrado records whether the
		/// last lookup found a product, or the code is being confirmed by that second read.
		/// </summary>
		private bool realizaAlteracao = false, leDnovo = false, cadastrado = true;
		/// <summary>
		/// The unregistered code from the first read, compared against the second read to confirm
		/// it.
		/// </summary>
		private string CodigoLeDnovo = "";
		#endregion

		public MediatorInsercaoProduto(PainelInsercaoProduto painel):base(painel)
		{
			this.painel = painel;
		}
		#region Inicializadores
		private void InicializaEventos(){

			#region Table
			this.txtCodigo = painel.TxtCodigo;
			this.txtQuant = painel.TxtQuant;
			this.lblCodigo = painel.LblCodigo;
			this.lblDescricao = painel.LblDescricao;
			this.lblQuant = painel.LblQuant;
			this.btnAvancar = painel.BtnAvancar;
			this.btnProdutosNota = painel.BtnProdutosNota;
			this.btnVoltar = painel.BtnVoltar;
			this.dataValidade = painel.DataValidade;
			this.lblDataValidade = painel.LblDataValidade;
			this.lblValidadeIns = painel.LblValidadeIns;
			#endregion

			#region Table
			// Enter is handled in OnKeyPress, while the configurable shortcut keys are handled in
			// OnKeyDown.
			this.txtCodigo.KeyDown += new KeyEventHandler (OnKeyDown);
			this.txtQuant.KeyDown += new KeyEventHandler (OnKeyDown);
			this.btnAvancar.KeyDown += new KeyEventHandler (OnKeyDown);
			this.btnProdutosNota.KeyDown += new KeyEventHandler (OnKeyDown);
			this.btnVoltar.KeyDown += new KeyEventHandler (OnKeyDown);
			this.dataValidade.KeyDown += new KeyEventHandler (OnKeyDown);

			this.txtCodigo.KeyPress += new KeyPressEventHandler (OnKeyPress);
			this.txtQuant.KeyPress += new KeyPressEventHandler (OnKeyPress);
			this.btnAvancar.KeyPress += new KeyPressEventHandler(OnKeyPress);
			this.btnVoltar.KeyPress += new KeyPressEventHandler(OnKeyPress);
			this.btnProdutosNota.KeyPress += new KeyPressEventHandler(OnKeyPress);
			this.dataValidade.KeyPress +=new KeyPressEventHandler(OnKeyPress);

			this.btnAvancar.Click += new EventHandler(OnClick);
			this.btnVoltar.Click += new EventHandler(OnClick);
			this.btnProdutosNota.Click += new EventHandler (OnClick);
			#endregion
		}
		#endregion

		#region Ouvintes

		#region Botao e Funcoes
		/// <summary>
		/// Entry is done in steps: each call either moves focus to the next missing field and
		/// returns, or goes on to Alterar or Inserir once code, quantity and (when enabled) date
		/// are filled.
		/// </summary>
		private void Insercao(){
			if (Statics.ValidaCampo(txtCodigo, "Código")){
				// The code is normalised by the configured EAN rule; an empty result clears the
				// fields and puts focus back on the code.
				txtCodigo.Text = Statics.GetEanConfig(txtCodigo.Text);
				if (txtCodigo.Text == "") {
					LimparCamposTextSetaFoco (txtCodigo);
					return;
				}
				
				// With no quantity yet, the first Enter only moves focus to the quantity box; the
				// next Enter, fired with that box focused, continues even if it is still empty.
				if (txtQuant.Text == "" && !txtQuant.Focused) {
					txtQuant.Focus ();
					return;
				}

				if (realizaAlteracao)
				{
					Alterar ();
					return;
				}
				else if (tipo == 0 && !realizaAlteracao && nota.itens != null)
				{
					foreach (SvcIs.Item i in nota.itens)
					{
						if (i.ean == txtCodigo.Text && !leDnovo)
						{
							string msg = "";
							if (Configs.exibir_validade != "S")
								msg = "O código: " + txtCodigo.Text + " já foi inserido\nQtde:" + i.qtde + "\nDeseja atualizar o registro?";
							else
							{
								msg = "O código: " + txtCodigo.Text + " já foi inserido\nQtde:" + i.qtde + "\nDeseja alterar seus dados?";
								dataValidade.Value = DateTime.Now;
							}
							if (MessageBox.Show(msg, "ATENÇÃO!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
							{
								txtQuant.Text = "";
								txtQuant.Focus();
								itemNota = i;
								realizaAlteracao = true;
							}
							else
							{
								LimparCamposText();
								realizaAlteracao = false;
								txtCodigo.Focus();
							}
							return;
						}
					}
				}
				// An empty or null description means the product is not registered, unless this is
				// the confirming second read, which is then treated as registered so that Inserir
				// can match it against CodigoLeDnovo.
				prod = RealizaBusca(txtCodigo.Text);
				
				if ((prod == null || prod == "") && !leDnovo) {
				 	cadastrado = false;
				}
				else {
					cadastrado = true;
				    lblDescricao.Text = prod;
					lblCodigo.Text = "";
				    lblQuant.Text = "";
				    lblDataValidade.Text = "";
					
				   // With expiry dates enabled the date must be filled first; in edit mode (tipo
				   // 1) a blank date returns without moving focus, because OnClick and OnKeyPress
				   // do that after Insercao returns.
				   if (Configs.exibir_validade == "S")
				    {
				        if (!dataValidade.Focused && dataValidade.Text == "")
				        {
				            if (tipo == 1) return;
				            dataValidade.Focus();
				            return;
				        }
				        
				        // A date whose year is before the current year is cleared and must be
				        // typed again.
				        if(dataValidade.Focused && dataValidade.Text != "" && dataValidade.Value.Year < DateTime.Now.Year){
				        	MessageBox.Show("Ano inválido!","Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				        	dataValidade.Text = "";
				        	dataValidade.Focus();
				        	return;
				        }
				        
				    }	
				}
				Inserir();
			}else
				txtCodigo.Focus();
		}

		/// <summary>
		/// Add mode clears the screen and returns to the note-entry panel; edit mode refreshes the
		/// product list first, so the edited quantity shows up there.
		/// </summary>
		public override void Voltar()
		{
			base.Voltar();

			if (tipo == 0)
			{
				LimparCamposText();
				LimparLabels(lblCodigo, lblDescricao, lblQuant);

				dataValidade.Text = "";
				TrocaPanel (painel, Constantes.PanelInsercaoNF, Constantes.PanelInsercaoNF.TxtCodBarras);
			}else{
				Constantes.PanelListaProdutosNota.AtualizaTabela ();
				TrocaPanel (painel, Constantes.PanelListaProdutosNota, Constantes.PanelListaProdutosNota.TxtBusca);
			}
		}

		/// <summary>
		/// Validates quantity and date for registered products, handles the read-twice confirmation
		/// of unknown codes, fills the item, adds it to the note in add mode, stores it, and sends
		/// it to the service.
		/// </summary>
		private void Inserir()
		{
			SvcIs.Item item;

			if (cadastrado)
			{
				// A blank quantity becomes "0", which the range check then rejects, so the
				// quantity is always asked for; values above 999999 are rejected too, and text
				// that cannot be parsed is logged and the call ends.
				if (txtQuant.Text == "") txtQuant.Text = "0";
				try
				{
					double quantidade = Double.Parse (txtQuant.Text);
					if (quantidade > 999999 || quantidade == 0)
					{
						MessageBox.Show ("Quantidade não permitida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						txtQuant.Text = "";
						txtQuant.Focus ();
						return;
					}
				}
				catch(Exception ex)
				{
					Statics.Log.EscreveLog(ex.Message+"_"+ex.Message+"\n"+ex.StackTrace);
					return;
				}
				if (Configs.exibir_validade == "S")
				{
					if (dataValidade.Text != "")
					{
						if ((dataValidade.Value.Day < DateTime.Now.Day && dataValidade.Value.Month < DateTime.Now.Month && 
							dataValidade.Value.Year < DateTime.Now.Year))
						{
							MessageBox.Show("Data menor que à data atual!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						}
						// A date equal to today is refused and the user must change it.
						if (dataValidade.Value.Day == DateTime.Now.Day && dataValidade.Value.Month == DateTime.Now.Month
							&& dataValidade.Value.Year == DateTime.Now.Year)
						{
							MessageBox.Show("Data inserida é igual a data atual!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
							return;
						}
					}
				}
			}

			// Codes longer than 14 characters only show a message; nothing is stored.
			if (txtCodigo.Text.Length > 14) {
					MessageBox.Show("O código: "+ txtCodigo.Text +" é maior do que o permitido!", "ATENÇÃO!",MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			else {
				if (tipo == 0) item = new SvcIs.Item ();
				else item = itemNota;

				if (tipo == 0)
				{
					// First read of an unregistered code: the code is remembered and leDnovo is
					// set, so the same code must be read again before it is accepted.
					if (!cadastrado && !leDnovo)
					{
						MessageBox.Show ("Produto não cadastrado!\nLeia novamente o código!\nCódigo: " + txtCodigo.Text, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						CodigoLeDnovo = txtCodigo.Text;
						prod = "";
						leDnovo = true;
						LimpaSetaFocoText (txtCodigo);
						return;
					} else if (leDnovo)
					{ 
						// A different code on the second read asks whether to drop the earlier
						// one; Yes resets leDnovo so the new code starts over, and No keeps
						// waiting for the earlier code.
						if (txtCodigo.Text != CodigoLeDnovo)
						{
							if (MessageBox.Show ("Descartar o código anterior?\n" +
							    "Código anterior: " + CodigoLeDnovo +
							    "\n" + "Código lido: " + txtCodigo.Text, "ATENÇÃO!",
							    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								MessageBox.Show ("Leia novamente o código para confirmar a troca!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
								txtQuant.Text = "";
								leDnovo = false;
								LimpaSetaFocoText (txtCodigo);
								return;
							} else
							{
								txtQuant.Text = "";
								LimpaSetaFocoText (txtCodigo);
								return;
							}
						} else
							leDnovo = false;

					}

					item.ean = txtCodigo.Text;
					// For example, with separator ";" and prod "1;2;Arroz", splitting gives three
					// parts and the description becomes "Arroz"; with two parts or fewer the whole
					// text is used.
					if (prod.Split ((Configs.separadorExportacao).ToCharArray ()).Length > 2)
						item.descricao = prod.Split ((Configs.separadorExportacao).ToCharArray ()) [2];
					else
						item.descricao = prod;
				}

				if (!realizaAlteracao)
				{
					// Setting 2 replaces the quantity with the typed value, and any other value
					// adds it to the current quantity.
					if (Configs.somasubstituiNota == 2)
					{
						item.qtde = Decimal.Parse (txtQuant.Text);
					}
					else
					{
						item.qtde += Decimal.Parse (txtQuant.Text);
					}

					if (Configs.exibir_validade == "S")
					{
						if (dataValidade.Text != "")
						{
							item.validade = dataValidade.Value.Date;
						} else
						{
							// A blank date is accepted as DateTime.MinValue only when the date box
							// has focus, meaning the user has confirmed from it; otherwise focus
							// moves there and nothing is stored.
							if (dataValidade.Focused)
								item.validade = DateTime.MinValue;
							else
							{
								dataValidade.Text = "";
								dataValidade.Focus ();
								return;
							}
						}
					}

					lblCodigo.Text = item.ean;
					lblDescricao.Text = item.descricao;
					lblQuant.Text = "" + item.qtde;
					if (Configs.exibir_validade == "S")
						lblDataValidade.Text = Statics.GetDataStr (item.validade);
				} else
				{
					if (Configs.somasubstituiNota == 2)
					{
						item.qtde = Decimal.Parse (txtQuant.Text);
					}
					else
					{
						item.qtde += Decimal.Parse (txtQuant.Text);
					}
					if (Configs.exibir_validade == "S")
					{
						if (dataValidade.Text != "")
						{
							item.validade = dataValidade.Value.Date;
						} else
							item.validade = DateTime.MinValue;
					}
					lblCodigo.Text = item.ean;
					lblDescricao.Text = item.descricao;
					lblQuant.Text = "" + item.qtde;
					if (Configs.exibir_validade == "S")
						lblDataValidade.Text = Statics.GetDataStr (item.validade);
				}

				//A variavel itens de nota recebe a lista de itens, adiciona e converte para array novamente
				if (nota.itens == null)
					Itens = new List<SvcIs.Item> ();

				// Only add mode appends to the note; in edit mode item is the itemNota object,
				// which is modified in place.
				if (tipo == 0)
				{
					Itens.Add (item);
					nota.itens = Itens.ToArray ();

					LimparCamposText ();
					if (Configs.exibir_validade == "S")
						dataValidade.Value = DateTime.Now;
				}

				// Add mode calls InsertProduto, and edit mode or a confirmed duplicate goes
				// through EditProduto, which updates the local table.
				if (tipo == 0 && !realizaAlteracao)
					InsertProduto (item);
				else
					EditProduto (item);

				try
				{
					double salvo;
					bool reprocessa;
					// Sends the item to the service; a WebException is caught and ignored, so the
					// local changes stay and focus still returns to the code box.
					Constantes.sv.SetItem (long.Parse (item.id.ToString ()), true, long.Parse (Nota.id), 
						true, item.ean, item.qtde, true, item.validade, 
						true, 1, true, long.Parse (Statics.userid),
						true, Statics.REGISTRO, long.Parse (item.idor.ToString ()), true, out salvo, out reprocessa);
				} catch (System.Net.WebException)
				{
				}

				txtCodigo.Focus ();
			}
		}
		#endregion

		#region OnClicks
		/// <summary>
		/// Hands the current note to the product-list panel, refreshes it and switches to it, then
		/// sets tipo to 1 so later entries on this screen edit the item chosen there.
		/// </summary>
		public override void Avancar()
		{
			base.Avancar();
			Constantes.PanelListaProdutosNota.Nota = nota;
			Constantes.PanelListaProdutosNota.AtualizaTabela();
		 
			Constantes.PanelInsercaoProduto.TxtCodigo.Enabled = false;
			TrocaPanel (painel, Constantes.PanelListaProdutosNota, Constantes.PanelListaProdutosNota.TxtBusca);
			tipo = 1;
		}

		/// <summary>
		/// Buttons are told apart by their Name; any other button, in practice the advance button,
		/// runs an entry step, and in edit mode returns to the list once that step is complete.
		/// </summary>
		public void OnClick(Object obj, EventArgs eventArgs){
			if (obj.GetType() == typeof(Button)){
				Button btnTeste = (Button)obj;
				if (btnTeste.Name == "btnVoltar")
					Voltar();
				else if (btnTeste.Name == "btnProdutosNota")
					Avancar();
				else {
					Insercao();
					if (tipo == 1)
				    {
				        if (Configs.exibir_validade == "S")
				            if(!dataValidade.Focused  && dataValidade.Text == "")
				            {
				                dataValidade.Focus();
				                return;
				            }
						Voltar();
				    }
				}
			}
		}
		#endregion

		#region PanelFunctions
		/// <summary>
		/// Applies the typed quantity and date to itemNota, shows the result, then clears
		/// realizaAlteracao and itemNota so the next read starts a fresh entry.
		/// </summary>
		public void Alterar()
		{
			if (txtQuant.Text == "" && cadastrado) txtQuant.Text = "0";
			string formato = "";
			// The quantity is reformatted to the item's number of decimals: with decimais = 3 the
			// format is "{0:0.000}" and "2" becomes "2.000" (using the culture's decimal
			// separator); with 0 it is "{0:0}", which rounds to a whole number.
			formato = formato.PadRight(itemNota.decimais, '0');
			formato = "{0:" + (itemNota.decimais > 0 ? "0."+formato : "0") + "}";
			txtQuant.Text = string.Format(formato, Decimal.Parse(txtQuant.Text));
			if (Configs.somasubstituiNota == 2)
			{
				itemNota.qtde = Decimal.Parse(txtQuant.Text);
			}
			else
			{
				itemNota.qtde += Decimal.Parse(txtQuant.Text);
			}
			
			if (Configs.exibir_validade == "S")
			{
				if (dataValidade.Text != "")
				{
					itemNota.validade = dataValidade.Value.Date;
				} else
				{
					if (dataValidade.Focused)
						itemNota.validade = DateTime.MinValue;
					else
					{
						dataValidade.Text = "";
						dataValidade.Focus();
						return;
					}
				}
			}
			
			lblCodigo.Text = itemNota.ean;
			lblQuant.Text = "" + itemNota.qtde;
			lblDescricao.Text = itemNota.descricao;
			if (Configs.exibir_validade == "S")
			{
				lblDataValidade.Text = Statics.GetDataStr(itemNota.validade);
				dataValidade.Text = "";
			}
			
			txtQuant.Text = "";
			txtCodigo.Text = "";
			txtCodigo.Focus();
			realizaAlteracao = false;
			itemNota = null;
		}
		#endregion

		#region Eventhandlers
		/// <summary>
		/// Shortcut keys from ConfigKeys: the voltar key goes back, the avancar key runs an entry
		/// step and the acao key opens the product list; a key set to None or Enter is ignored
		/// here.
		/// </summary>
		public void OnKeyDown (Object obj, KeyEventArgs key) {
			//voltar não pode ser enter
			if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar) {
				Voltar ();
			}
			//avancar não pode ser enter
			else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar) {
				Insercao ();
			}
			//acao não pode ser enter
			else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao) {
				Avancar ();
			}
		}

		public void OnKeyPress (Object obj, KeyPressEventArgs key) {
            
			// Enter on a focused back or list button acts as that button; from any other control
			// it runs an entry step, then in edit mode either moves to the blank date or returns
			// to the list.
			if(key.KeyChar == (char)Keys.Enter)
            {
				if (btnVoltar.Focused){
					Voltar ();
					return;
				}
					
				else if (btnProdutosNota.Focused){
					Avancar ();
					return;
				}
					
                
                Insercao();
                if (tipo == 1)
                {
                    if (Configs.exibir_validade == "S")
                        if(!dataValidade.Focused  && dataValidade.Text == "")
                        {
                            dataValidade.Focus();
                            return;
                        }

                    Voltar();                    
                }
                
            }
        }
		#endregion

		#region Funcionalidades
		/// <summary>
		/// Online it asks the service for the description and returns "" after logging if the call
		/// throws; offline it reads the description from the local product model.
		/// </summary>
		public string RealizaBusca(string codigo)
		{
			string retorno = "";
			if (Constantes.IsOnline ())
			{
				try
				{
					SvcIs.Produto produtoTmp = new SvcIs.Produto ();
					produtoTmp = Constantes.sv.GetProduto (codigo, 1, true);

					retorno = produtoTmp.descricao;
				}
				catch (Exception ex)
				{
					Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
				}
			}
			else
			{
				retorno = ProdutoModel.BuscaDescricaoProd (codigo).descricao;
			}

			return retorno;
		}

		private void InsertProduto(SvcIs.Item item){
		}
		
		/// <summary> ATUALIZA produto na nota quando é alterado</summary>
		/// <param name="item">Item de nota que será inserido</param>
		private void EditProduto(SvcIs.Item item){
			try{
				string select = "";
				string validade = "";
				
				// The date is written only when dates are enabled and one was set; otherwise
				// validade is null and concatenation leaves an empty quoted value.
				if (Configs.exibir_validade == "S" && item.validade != DateTime.MinValue)
					validade = item.validade.ToShortDateString ();
				else
					validade = null;
				
				// The quantity uses invariant culture, so the decimal separator in the SQL is
				// always '.'.
				select = "UPDATE produtosNota SET QUANT = " + item.qtde.ToString(System.Globalization.CultureInfo.InvariantCulture) +
					", VALIDADE = '" + EscapaSql(validade) + "' " +
					"WHERE EAN = '" + EscapaSql(item.ean) + "'" +
				" AND CHAVENOTA = '" + EscapaSql(nota.chave != "" ? nota.chave : nota.numero + nota.cnpj) + "'";
				
				// A false result from ExecuteNonQuery shows a message, and exceptions are logged
				// and shown; neither one is passed on to Inserir.
				if (!ControladoraBanco.ExecuteNonQuery(select))
					MessageBox.Show("Erro!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
			catch(Exception ex){
				Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
				MessageBox.Show("Erro ao realizar a busca em: " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}
		} 

		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string EscapaSql(string valor)
		{
			return valor == null ? null : valor.Replace("'", "''");
		}
		#endregion
		#endregion
	}
}
