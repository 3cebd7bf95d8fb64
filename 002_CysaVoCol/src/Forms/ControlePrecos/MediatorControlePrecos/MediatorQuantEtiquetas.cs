/*
 * Drives a quantity dialog for labels of the code shown in the price-control panel: it wires the
 * form's buttons, spinner and keys so that OK, Enter or the forward key confirm, and Cancel or the
 * back key close. Confirming either writes the quantity to the local etiquetas table or, in
 * network mode, asks the server to print that many labels, offering the local save when printing
 * fails. Most completion paths set DialogResult to Cancel, so the result does not tell a save from
 * a cancel; only the back key yields OK.
 */
using System;
using CysaVoCol.Classes;

namespace CysaVoCol.Forms.ControlePrecos.MediatorControlePrecos
{
	/// <summary>
	/// Summary description for MediatorQuantEtiquetas.
	/// </summary>
	public class MediatorQuantEtiquetas : UtilsBaseCF12.Classes.Mediator
	{
		/// <summary>
		/// Spinner holding the label count, kept at 1 or above by spinQuantidades_ValueChanged.
		/// </summary>
		private System.Windows.Forms.NumericUpDown spinQuantidades;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Typed reference to the form, used to close the dialog by setting its DialogResult.
		/// </summary>
		private FormQuantEtiquetas formQtd;

		public MediatorQuantEtiquetas(FormQuantEtiquetas form):base(form)
		{
			formQtd=form;
			InitComponents();
		}

		private void InitComponents()
		{
			// Controls are taken from the base class's obj, cast to the form type.
			btnOk = ((FormQuantEtiquetas)obj).BtnOk;
			btnCancel = ((FormQuantEtiquetas)obj).BtnCancel;

			spinQuantidades = ((FormQuantEtiquetas)obj).SpinQuantidades;
			// Set to 1 before ValueChanged is subscribed, so the clamp handler does not run for
			// this assignment.
			spinQuantidades.Value = 1;

			UtilsBaseCF12.Statics.AlteraNomeTecla(btnOk, UtilsBaseCF12.ConfigKeys.avancar);

			// Enter reaches confirm through KeyPress on OK, Cancel and the spinner, while the
			// configured forward and back keys go through KeyDown on those controls and on the
			// form.
			btnOk.Click+=new EventHandler(OnClickButton);
			btnOk.KeyDown+=new System.Windows.Forms.KeyEventHandler(OnKeyDown);
			btnOk.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(OnKeyPress);

			spinQuantidades.ValueChanged+=new EventHandler(spinQuantidades_ValueChanged);
			spinQuantidades.KeyDown+=new System.Windows.Forms.KeyEventHandler(OnKeyDown);

			btnCancel.Click+=new EventHandler(OnClickButton);
			((System.Windows.Forms.Form)obj).KeyDown+=new System.Windows.Forms.KeyEventHandler(OnKeyDown);
			btnCancel.KeyDown+=new System.Windows.Forms.KeyEventHandler(OnKeyDown);
			btnCancel.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(OnKeyPress);
			spinQuantidades.KeyPress +=new System.Windows.Forms.KeyPressEventHandler(OnKeyPress);
		}

		/// <summary>
		/// Any value below 1, such as 0 or a negative count, is pushed back to 1 before it can
		/// reach saving or printing.
		/// </summary>
		private void spinQuantidades_ValueChanged(object sender, EventArgs e)
		{
			if(spinQuantidades.Value< 1)
				spinQuantidades.Value = 1;
		}

		/// <summary>
		/// Dispatches on the control's Name, so renaming btnOk or btnCancel in the designer
		/// disables its branch; the exact-type check also skips Button subclasses.
		/// </summary>
		public void OnClickButton (object obj, EventArgs e)
		{
			if(obj.GetType() == typeof(System.Windows.Forms.Button))
			{
				System.Windows.Forms.Button btno = (System.Windows.Forms.Button)obj;
				switch(btno.Name)
				{
					case "btnOk":
						if(!CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.modoRede)
						{
							SalvaQuantidade();
						}
						else
						{
							try
							{
								EnviaImpressao();
							}
							catch(System.ArgumentException ae)
							{
								UtilsBaseCF12.Statics.Log.EscreveLog("in OnClickButton\n"+ae.Message+"\n"+ae.StackTrace);
								// An ArgumentException from printing is logged and rethrown to
								// whoever raised the click.
								throw ae;
							}
						}
						break;
					case "btnCancel":
						try
						{
							// A failure while closing is only logged, and the dialog stays open.
							formQtd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
						}
						catch(System.Exception ex)
						{
							UtilsBaseCF12.Statics.Log.EscreveLog("in OnClickButton\n"+ex.StackTrace);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Back and forward keys are ignored when configured as None or Enter, leaving Enter to
		/// OnKeyPress so it is not handled twice; the back key closes with OK.
		/// </summary>
		public void OnKeyDown(object obj, System.Windows.Forms.KeyEventArgs key)
		{
			if(UtilsBaseCF12.ConfigKeys.voltar != System.Windows.Forms.Keys.None && UtilsBaseCF12.ConfigKeys.voltar != System.Windows.Forms.Keys.Enter && key.KeyCode == UtilsBaseCF12.ConfigKeys.voltar)
				formQtd.DialogResult = System.Windows.Forms.DialogResult.OK;
			else if(UtilsBaseCF12.ConfigKeys.avancar != System.Windows.Forms.Keys.None && UtilsBaseCF12.ConfigKeys.avancar != System.Windows.Forms.Keys.Enter && key.KeyCode == UtilsBaseCF12.ConfigKeys.avancar)
			{
				if(!CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.modoRede)
				{
					SalvaQuantidade();
				}
				else
				{
					try
					{
						EnviaImpressao();
					}
					catch(System.ArgumentException ae)
					{
						UtilsBaseCF12.Statics.Log.EscreveLog("in OnClickButton\n"+ae.Message+"\n"+ae.StackTrace);
						throw ae;
					}
				}
			}
		}

		public void OnKeyPress(object obj, System.Windows.Forms.KeyPressEventArgs key)
		{
			// Carriage return confirms from any control wired here, so Enter on the Cancel button
			// also saves or prints.
			if(key.KeyChar == (char)13)
			{
				if(!CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.modoRede)
				{
					SalvaQuantidade();
				}
				else
				{
					try
					{
						EnviaImpressao();
					}
					catch(System.ArgumentException ae)
					{
						UtilsBaseCF12.Statics.Log.EscreveLog("in OnKeyPress\n"+ae.Message+"\n"+ae.StackTrace);
						throw ae;
					}
				}
			}
		}

		/// <summary>
		/// Reads the stored QTDE for the code. A found row makes the user confirm, and the
		/// configured mode then decides between sum and replace. Otherwise a new row is inserted
		/// with the user id and timestamp.
		/// </summary>
		private void SalvaQuantidade()
		{
			String Comando;
			int valor;
			// Single quotes are doubled so the code can sit inside the SQL string literals below.
			string ean = Constantes.PanelControlePrecos.LblCodigo.Text.Replace("'", "''");

			Comando = "SELECT QTDE FROM etiquetas WHERE ean = '"+ean+"'";

			System.Collections.Hashtable result= new System.Collections.Hashtable();
			// A true return with rows means the code already exists; a false return is treated as
			// absent and leads to the INSERT branch.
			if(UtilsBaseCF12.CtrlBanco.ControladoraBanco.ExecuteQuery(Comando,result))
			{
				// A successful query with no rows returns at once, writing nothing and leaving the
				// dialog open.
				if(result.Count <= 0)
					return;
				valor=0;
				// The stored quantity is the first column of the first row, result[0] cast to
				// List<object>. Example: stored QTDE 3 and spinner 2 give 5 when
				// somasubstituiPreco is 1, otherwise 2.
				if(UtilsBaseCF12.Configs.somasubstituiPreco == 1)
				{
					if(System.Windows.Forms.MessageBox.Show("Produto já inserido, deseja continuar?\nA quantidade será somada!","ATENÇÃO",System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1)== System.Windows.Forms.DialogResult.OK)
						valor = (int.Parse(spinQuantidades.Value.ToString()) + int.Parse(((System.Collections.Generic.List<object>)result[0])[0].ToString()));
					else
					{
						// Declining closes the dialog without writing anything.
						formQtd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
						return;
					}
				}
				else
				{
					if(System.Windows.Forms.MessageBox.Show("Produto já inserido, deseja continuar?\nA quantidade será substituida!","ATENÇÃO",System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1)== System.Windows.Forms.DialogResult.OK)
						valor = int.Parse(spinQuantidades.Value.ToString());
					else
					{
						formQtd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
						return;
					}
				}
				Comando = "UPDATE etiquetas SET QTDE = "+valor+" WHERE ean = '"+ean+"'";
			}
			else
				Comando = "INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES ('"+ean+"',"+int.Parse(spinQuantidades.Value.ToString())+", "+UtilsBaseCF12.Statics.userid+", '"+UtilsBaseCF12.Statics.GetData(false)+" "+UtilsBaseCF12.Statics.GetHora()+"')";

			// On failure the error box shows and the dialog stays open for another try; success
			// closes it.
			if(!UtilsBaseCF12.CtrlBanco.ControladoraBanco.ExecuteNonQuery(Comando))
				System.Windows.Forms.MessageBox.Show("Erro!!","Atenção!",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1);
			else
				formQtd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Wireless mode only shows a message. Network mode sends one print request for the
		/// spinner's count and, on any failure, offers SalvaQuantidade instead. Either way the
		/// dialog then closes and focus returns to the code box, even if that fallback save failed.
		/// </summary>
		private void EnviaImpressao()
		{
			string ret="";
			if(UtilsBaseCF12.Configs.impressora_wireless)
				System.Windows.Forms.MessageBox.Show("Módulo de impressora Wireless indisponível...","Atenção!",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1);
			else
			{
				if(CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.modoRede)
				{
					try
					{
						CysaVoCol.Classes.Constantes.sv.Timeout = 5000;
						// short.Parse throws for counts above 32767, which lands in the catch
						// below and offers the local save.
						ret = CysaVoCol.Classes.Constantes.sv.Impressao(Constantes.PanelControlePrecos.LblCodigo.Text,
							short.Parse(spinQuantidades.Value.ToString()),true,
							long.Parse(UtilsBaseCF12.Statics.userid),true,
							UtilsBaseCF12.RegGuid.MachineKey(),1,true);
						// Any reply other than the exact text IMPRESSO! is routed to the failure
						// branch.
						if(ret != "IMPRESSO!")
							throw new System.Exception();
						System.Windows.Forms.MessageBox.Show(ret,"Atenção!",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1);
						UtilsBaseCF12.Statics.Log.EscreveLog(" : IMPRESSÃO CONCLUÍDA "+Constantes.PanelControlePrecos.LblCodigo.Text);
					}
					catch
					{
						UtilsBaseCF12.Statics.Log.EscreveLog(" : IMPRESSÃO FALHOU "+Constantes.PanelControlePrecos.LblCodigo.Text);
						if(System.Windows.Forms.MessageBox.Show("Falha na Impressão, deseja salvar?","Erro",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
						{
							SalvaQuantidade();
						}
					}
				}
			}
			((FormQuantEtiquetas)obj).DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Constantes.PanelControlePrecos.TxtCodigo.Focus();
		}
	}
}
