/*
 * Lets the user pick a date on a calendar and writes that day's notes to an XML file, also
 * uploading it when the mediator was built with transmite true. The mediator takes the calendar
 * and two buttons from FormDataSelecao and hooks their key and click events. A click on Enviar,
 * Enter while Voltar is not focused, and the configured avancar key all lead to RealizaEnvioMove,
 * while Voltar closes the form.
 */
using System;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Panels.ControleNotas.Models;
using UtilsBaseCF12;

namespace CysaVoCol.Forms.MediatorsForms
{
  public class MediatorFormDataSelecao
  {
    private MonthCalendar calendario;
    private readonly FormDataSelecao formPai;
    private Button btnVoltar;
    private Button btnEnviar;
    /// <summary>
    /// Set only by the constructor; when false, RealizaEnvioMove stops after writing the file and
    /// never uploads.
    /// </summary>
    private readonly bool transmite = false;

    public MediatorFormDataSelecao(FormDataSelecao formPai, bool transmite)
    {
      this.formPai = formPai;
      this.transmite = transmite;
      InitComponents();
    }

    private void InitComponents()
    {
      calendario = formPai.Calendario;
      btnEnviar = formPai.BtnEnviar;
      btnVoltar = formPai.BtnVoltar;

      // Both ends of the selection are set to the current day, so a single day is selected at
      // start.
      calendario.SelectionEnd = DateTime.Now;
      calendario.SelectionStart = DateTime.Now;

      btnVoltar.AlteraNomeTecla(ConfigKeys.voltar);
      btnEnviar.AlteraNomeTecla(ConfigKeys.avancar);

      // All three controls share the same key handlers, so the keys act the same wherever the
      // focus is.
      calendario.KeyPress += OnKeyPress;
      btnVoltar.KeyPress += OnKeyPress;
      btnEnviar.KeyPress += OnKeyPress;

      calendario.KeyDown += OnKeyDown;
      btnVoltar.KeyDown += OnKeyDown;
      btnEnviar.KeyDown += OnKeyDown;

      btnEnviar.Click += OnClickButton;
    }

    public void OnClickButton(Object obj, EventArgs even)
    {
      RealizaEnvioMove();
    }

    public void OnKeyDown(Object obj, KeyEventArgs key)
    {
      // Keys configured as None or Return are skipped here, so Enter is handled only by OnKeyPress
      // and does not act twice.
      if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Return &&
          key.KeyCode == ConfigKeys.voltar)
      {
        formPai.Close();
        return;
      }

      if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Return &&
          key.KeyCode == ConfigKeys.avancar)
      {
        RealizaEnvioMove();
      }
    }

    public void OnKeyPress(Object obj, KeyPressEventArgs key)
    {
      // Only Enter is acted on, and its effect depends on focus: on Voltar it closes the form, and
      // on any other control it sends.
      if (key.KeyChar != (char) Keys.Return)
      {
        return;
      }

      if (btnVoltar.Focused)
      {
        formPai.Close();
        return;
      }

      RealizaEnvioMove();
    }

    private void RealizaEnvioMove()
    {
      // The date at SelectionEnd, formatted as yyyyMMdd, names the file, so repeating the action
      // for the same day uses the same path.
      string data = calendario.SelectionEnd.Date.ToString("yyyyMMdd");

      string itensNaoSeparados = "";

      var dados = ModelNota.GetNotas(calendario.SelectionEnd.Date);

      // A null or empty result ends the method here, before any ArquivoXml is built.
      if (dados == null || dados.Count == 0)
      {
        MessageBox.Show("Nenhuma nota nesta data!\nPor favor selecione outra data!", "Atenção!", MessageBoxButtons.OK,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        return;
      }

      ArquivoXml arqMov = new ArquivoXml(Constantes.EnderecoPrograma + data + ".xml");
      arqMov.WriteXml(dados);

      // Envia arquivo ao servidor
      try
      {
        if (System.IO.File.Exists(Constantes.EnderecoPrograma + data + ".xml"))
        {
          // transmite is tested first, so when it is false enviaNotasOnline is never called; a
          // failed upload falls through to the "Arquivo gerado!" message.
          if (transmite && EnviaNotasOnline.enviaNotasOnline(arqMov))
          {
            MessageBox.Show(dados.Count + " Notas Enviadas!", "Atenção!", MessageBoxButtons.OK,
                            MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            return;
          }

          MessageBox.Show("Arquivo gerado!" + itensNaoSeparados, "Atenção!", MessageBoxButtons.OK,
                          MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        else
        {
          MessageBox.Show("Nenhum arquivo de coleta no dia: " + Statics.GetData(false), "Atenção!", MessageBoxButtons.OK,
                          MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
          arqMov.TryCloseFile();
        }
      }

      catch (Exception e)
      {
        // The error is logged with its stack trace and shown to the user, and the file is released
        // through TryCloseFile.
        Statics.Log.EscreveLog("in RealizaEnvioMove\n" + e.Message + "\n" + e.StackTrace);
        MessageBox.Show(e.Message + "\n" + e.StackTrace, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
        arqMov.TryCloseFile();
      }
    }
  }
}
