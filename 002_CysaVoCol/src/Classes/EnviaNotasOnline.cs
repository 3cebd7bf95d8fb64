/*
 * Uploads an XML file of notes to a remote service in Base64 blocks, and closes the current
 * receiving order (O.R.). EncerrarOR asks the user to confirm. For orders whose status is neither
 * 4 nor 5, it first calls SincronizaDados, which writes the order's notes to a new file under
 * "enviados" and passes that file to enviaNotasOnline. The static dadosEnviados flag carries the
 * result of that upload back to EncerrarOR, which stops before changing any status when the flag
 * is false. After that, the new status is sent to the service and read back for a message, and
 * then written to the local ORDEM_RECEBIMENTO table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CysaVoCol.Panels.ControleNotas.Models;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Classes
{
  public class EnviaNotasOnline
  {
    /// <summary>
    /// Set to false at the start of each SincronizaDados call and to true only after
    /// enviaNotasOnline succeeds; EncerrarOR reads it right after that call.
    /// </summary>
    private static bool dadosEnviados;

    /// <summary>
    /// Returns true once every block of the Base64 text has been accepted. Returns false after the
    /// fourth failed attempt or on any exception while reading the file, and each of those paths
    /// shows a message box. An empty file gives an empty string, so the loop never runs and true is
    /// returned without contacting the service.
    /// </summary>
    public static Boolean enviaNotasOnline(ArquivoXml arq)
    {
      var arquivo = new FileInfo(arq.NomeArquivo);
      bool result = false;

      try
      {
        Byte[] arquivoByte = arquivo.FullName.FileToByteArray();
        string arquivoString = Convert.ToBase64String(arquivoByte);
        int tamBloco;
        bool ok;

        // Blocks hold at most 8190 characters; a shorter text is sent as a single block of its
        // full length.
        tamBloco = arquivoString.Length < 8190 ? arquivoString.Length : 8190;

        int stop = 0;

        int cont = 0;

        // tamenv counts the characters still unsent, while cont and stop both hold the offset of
        // the next block.
        int tamenv = arquivoString.Length;

        int falha = 0;

        // The upload runs with a Timeout of 10000; EncerrarOR sets it to 5000 after closing an
        // order.
        Constantes.sv.Timeout = 10000;

        while (tamenv > 0)
        {
          string bloco = arquivoString.Substring(cont, tamBloco);

          try
          {
            // Each block travels with the file name, Statics.REGISTRO and the total Base64 length,
            // and counts as accepted only when ok and result are both true.
            Constantes.sv.UpStream(bloco,
                                   arquivo.Name, Statics.REGISTRO, arquivoString.Length.ToString(), out ok, out result);

            if (!ok || !result)
            {
              // falha is shared by rejected blocks and by exceptions, and the method returns only
              // when falha is already 3, so the fourth failure overall ends the upload.
              if (falha > 2)
              {
                Console.WriteLine("Sem resposta do servidor.\nResult= " + ok);
                MessageBox.Show("Sem resposta do servidor.\nResult= " + ok);
                return false;
              }

              falha++;
              // The service drops the blocks it holds of a file it rejects, so the file is sent
              // again from its first block.
              stop = 0;
              cont = 0;
              tamenv = arquivoString.Length;
              tamBloco = tamenv < 8190 ? tamenv : 8190;
              continue;
            }

            // Example for 20000 characters: blocks of 8190, 8190 and 3620 are sent, after which
            // tamenv is 0 and the loop ends.
            stop += tamBloco;
            tamenv = arquivoString.Length - stop;
            cont = stop;

            // Only the last block shrinks, down to the characters that remain.
            tamBloco = tamenv < tamBloco ? tamenv : tamBloco;
          }
          catch (Exception e)
          {
            if (falha > 2)
            {
              Console.WriteLine(e.Message);
              MessageBox.Show(e.Message);
              return false;
            }

            // Unlike a rejection, an exception leaves cont and tamBloco unchanged, so the same
            // block is sent again.
            falha++;
          }
        }

        return true;
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        MessageBox.Show(e.Message);
        return false;
      }
    }

    /// <summary>
    /// Asks whether to close the current O.R. and, on Yes, picks the next status from the current
    /// one: 4 becomes 7, 5 becomes -3 and any other value becomes 2.
    /// </summary>
    public static void EncerrarOR()
    {
      string frase = "Deseja encerrar esta O.R.:\n " + Constantes.ordemAtual.numOR + "?";
      int status = Constantes.ordemAtual.status;
      int nextStatus = 2;

      if (status == 4)
        frase = "A O.R. " + Constantes.ordemAtual.numOR + " está autorizada!\nDeseja encerrar a Operação?";
      else if (status == 5)
        frase = "A O.R. " + Constantes.ordemAtual.numOR + " deve ser DEVOLVIDA!\nDeseja encerrar a Operação?";

      if (status == 5)
        nextStatus = -3;

      if (status == 4)
        nextStatus = 7;

      if (MessageBox.Show(frase, "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1) == DialogResult.Yes)
      {
        // #2480 #2498
        if (Constantes.ordemAtual.status != 4 && Constantes.ordemAtual.status != 5)
        {
          // Preenche valores de Recebido
          ModelNota.LoadNfsOR(Constantes.ordemAtual, false);
          // Envia dados atualizados menos as quantidades de recebimentos
          SincronizaDados();
          // If the upload failed, the method returns before the status is changed on the service
          // or in the local database.
          if (!dadosEnviados)
            return;
        }

        // The service receives nextStatus before it is asked for the status it now holds.
        Constantes.sv.SetStatusRcb(Constantes.ordemAtual.id, true, nextStatus, true, double.Parse(Statics.userid),
                                   true, Statics.REGISTRO);


        string sql = "UPDATE ORDEM_RECEBIMENTO SET STATUS = " + nextStatus +
                     " WHERE ID = " + Constantes.ordemAtual.id;

        Statics.Log.EscreveLog(sql);
        // Busca Resposta de status
        int respostaStatusOR;
        bool terminou;

        // respostaStatusOR only chooses the message shown; the local update below still writes
        // nextStatus.
        Constantes.sv.getStatusOR(Constantes.ordemAtual.id, true, out respostaStatusOR, out terminou);

        string novaMensagem = "";
        switch (respostaStatusOR)
        {
          case -3:
            novaMensagem = "O.R. Devolvida";
            break;
          case 2:
            novaMensagem = "O.R. Finalizada";
            break;
          case 3:
            novaMensagem = "O.R. com Diferenças";
            break;
          case 4:
            novaMensagem = "O.R. OK";
            break;
          case 5:
            novaMensagem = "Devolver";
            break;
          case 6:
            novaMensagem = "Recontar";
            break;
          case 7:
            novaMensagem = "O.R. Finalizada";
            break;
          default:
            novaMensagem = "";
            break;
        }

        // Codes not listed in the switch leave the text empty, and no message is shown.
        if (novaMensagem != "")
          MessageBox.Show(novaMensagem, "Atenção");

        // The local row is updated only after the service calls, so an exception from any of them
        // leaves the local status unchanged.
        ControladoraBanco.ExecuteNonQuery(sql);
        Constantes.sv.Timeout = 5000;
      }
    }

    /// <summary>
    /// Writes the current order's notes to a new XML file and uploads it, leaving dadosEnviados
    /// true only when the upload succeeds.
    /// </summary>
    internal static void SincronizaDados()
    {
      // Enviar BD
      // Criar arquivo XML com Envio.
      dadosEnviados = false;
      // The list is new but holds the same Nota objects, so clearing itens below also clears them
      // on Constantes.ordemAtual.
      var notas = new List<Nota>(Constantes.ordemAtual.notas);

      // Zera aonde se foi gravar os dados de recebimento
      foreach (var itensNota in notas)
      {
        itensNota.itens = new Item[0];
      }

      // Valor apenas para economizar espaço
      notas[0].itens = ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "", true);

      // Escreve Arquivo xml com informações	
      ArquivoXml arqInfo = null;

      string enderecoArquivoSerializado = "";

      try
      {
        string pathCompleto = Constantes.EnderecoPrograma + "\\enviados\\OR" +
                              Constantes.ordemAtual.numOR;
        string extensao = ".xml";
        enderecoArquivoSerializado = pathCompleto + extensao;

        int count = 0;

        // An existing name gets a counter: if OR123.xml and OR123(1).xml both exist, the new file
        // becomes OR123(2).xml.
        while (File.Exists(enderecoArquivoSerializado))
        {
          count++;
          enderecoArquivoSerializado = pathCompleto + "(" + count + ")" + extensao;
        }

        arqInfo = new ArquivoXml(enderecoArquivoSerializado);
        arqInfo.WriteXml(notas);
      }
      catch
      {
        MessageBox.Show("Falha em escrever arquivo...");
        return;
      }

        /* Envia Arquivo */
      try
      {
        // Every false path in enviaNotasOnline has already shown a message, so this just returns
        // with dadosEnviados still false.
        if (!EnviaNotasOnline.enviaNotasOnline(arqInfo))
          return;
        dadosEnviados = true;
        MessageBox.Show("Dados enviados com sucesso", "Uhu! :u", MessageBoxButtons.OK,
                        MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
      }
      catch
      {
        MessageBox.Show("Falha no envio...");
      }
    }
  }
}
