/*
 * Static holder for state shared across GarreNix: the main, notify and server windows, the server
 * thread, a QuebraChave instance, the collector RAPI controller, licence fields and the database
 * version. OpenForm embeds a window in the main window's PnlDesk panel when that window is alive,
 * and otherwise shows it on its own. VerificaVersao fills mvers from the VERSAO table and warns on
 * a mismatch. PrintFile reads a label file, looks up each EAN through IS$GETPRODEAN on the shared
 * Firebird connection and hands the results to ImprimeEtiqueta, which wraps Statics.PrintLabel.
 * form must be set before OpenForm can embed anything, and mvers only holds database values after
 * VerificaVersao runs.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using GarreNix.Forms.Principal;
using Utils12;
using Utils12.Classes;

namespace GarreNix.Classes
{
    /// <summary>
    /// Objetos e valores globais do GarreNix: janelas abertas, controladora do coletor,
    /// dados da liberação e rotinas de impressão de etiquetas.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// These references are null until other code assigns them; OpenForm checks form for null
        /// and disposal before using it.
        /// </summary>
        public static FormNotify formNotify;
        public static FormPrincipal form;
        public static FormServidor formServidor;
        /// <summary>
        /// Created once when the class is first touched and shared by every caller.
        /// </summary>
        public static QuebraChave qbch = new QuebraChave();
        public static Utils12.Classes.Coletor.ControladoraRapi ControladoraRapi = new Utils12.Classes.Coletor.ControladoraRapi();
        public static Thread ThreadServidor;

        /// <summary>
        /// Starts false; nothing in this class reads or changes it.
        /// </summary>
        public static bool ABREJANELACONFIGURACAO = false;

        // dados da liberação lidos de IBE$LIBIW / LIBERACAO
        public static string auditoria = string.Empty;
        /// <summary>
        /// Like auditoria, starts as an empty string and is filled elsewhere.
        /// </summary>
        public static string keyval = string.Empty;
        public static string cnpj_cliente_temp = string.Empty;

        // versão registrada no banco (tabela VERSAO)
        public static Versao mvers = new Versao();

        /// <summary>
        /// Exibe a janela dentro da área de trabalho (PnlDesk) da janela principal.
        /// </summary>
        public static void OpenForm(Form janela)
        {
            // A disposed Form cannot be shown again, so null and disposed windows are ignored
            // without an error.
            if (janela == null || janela.IsDisposed) return;
            if (form != null && !form.IsDisposed)
            {
                // A Form must stop being top-level before it can be added to another control's
                // Controls collection; WinForms throws otherwise.
                janela.TopLevel = false;
                // Skipped when the window is already inside PnlDesk, so reopening a window reuses
                // it instead of adding it again.
                if (!form.PnlDesk.Controls.Contains(janela))
                    form.PnlDesk.Controls.Add(janela);
            }
            // Runs whether or not the window was embedded, so with no main window the form opens
            // as its own window.
            janela.Visible = true;
            janela.Enabled = true;
            janela.Show();
            // Maximizing after Show makes an embedded window fill PnlDesk.
            janela.WindowState = FormWindowState.Maximized;
            janela.BringToFront();
        }

        /// <summary>
        /// Lê a versão do banco em mvers e avisa quando ela difere da versão do programa.
        /// </summary>
        public static void VerificaVersao()
        {
            // When the query returns no reader, mvers keeps its earlier values and no warning is
            // shown.
            FbDataReader dr = Utils12.Classes.Banco.ControladoraBancoFirebird.ExecuteQuery("SELECT DATA, VERSAO FROM VERSAO", false);
            if (dr == null) return;
            try
            {
                // Only the first row is read; any further rows are ignored.
                if (dr.Read())
                {
                    // A NULL column becomes "" and other values are trimmed, so padded CHAR text
                    // compares cleanly with Statics.Vers.
                    mvers.Data = dr.IsDBNull(0) ? "" : dr.GetString(0).Trim();
                    mvers.Vers = dr.IsDBNull(1) ? "" : dr.GetString(1).Trim();
                }
            }
            finally
            {
                // In finally so the reader is released even when GetString throws.
                dr.Dispose();
            }
            // An empty database version gives no warning. The comparison is an exact string match,
            // so "1.2" and "1.2.0" count as different.
            if (!string.IsNullOrEmpty(mvers.Vers) && mvers.Vers != Statics.Vers)
            {
                TraceLog.Trace("Versão do banco (" + mvers.Vers + ") difere da versão do programa (" + Statics.Vers + ")");
                MessageBox.Show("A versão do banco de dados (" + mvers.Vers + ") é diferente da versão do programa (" + Statics.Vers + ")!",
                    "Aviso!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Imprime uma etiqueta pela dll de etiquetas na impressora configurada.
        /// </summary>
        public static void ImprimeEtiqueta(StringBuilder descricao, StringBuilder placa, StringBuilder tipoDispositivo,
            StringBuilder nomeImpressora, decimal preco, bool exibeDialogo, short copias)
        {
            try
            {
                // Hands placa before descricao, which is the reverse of this method's own
                // parameter order.
                Statics.PrintLabel(placa, descricao, tipoDispositivo, nomeImpressora, preco, exibeDialogo, copias);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so one failed label does not stop the loop
                // in PrintFile.
                TraceLog.Trace("Falha ao imprimir etiqueta " + placa + ": " + e.Message);
            }
        }

        /// <summary>
        /// Imprime as etiquetas de um arquivo de etiquetas (#E) recebido do coletor:
        /// uma linha por etiqueta, EAN e quantidade separados por Configs.separadorExportacao;
        /// IS$GETPRODEAN devolve EAN, descrição e preço.
        /// </summary>
        public static void PrintFile(string arquivo)
        {
            // Falls back to ";" when no separator is configured.
            string separador = string.IsNullOrEmpty(Configs.separadorExportacao) ? ";" : Configs.separadorExportacao;
            // The whole file is read at once, outside any try, so a missing or unreadable file
            // throws out of PrintFile.
            foreach (string linha in File.ReadAllLines(arquivo))
            {
                if (linha.Trim() == "") continue;
                string[] campos = linha.Split(new string[] { separador }, StringSplitOptions.None);
                // With the default separator, the line "7891234567895;3" gives ean "7891234567895"
                // and three copies.
                string ean = campos[0].Trim();
                short qtde = 1;
                // A line without a separator prints one copy. A failed parse, for example "abc" or
                // "40000" (above short.MaxValue), sets qtde to 0, so the next check skips the
                // line.
                if (campos.Length > 1) short.TryParse(campos[1].Trim(), out qtde);
                if (qtde <= 0) continue;

                // One command per line; the using block releases it before the next line.
                using (FbCommand cmd = new FbCommand("SELECT * FROM IS$GETPRODEAN(@EAN)"))
                {
                    // Reopens the shared connection if it is missing or not open, then joins the
                    // shared transaction.
                    if (Utils12.Classes.Banco.ControladoraBancoFirebird.Conn == null ||
                        Utils12.Classes.Banco.ControladoraBancoFirebird.Conn.State != System.Data.ConnectionState.Open)
                        Utils12.Classes.Banco.ControladoraBancoFirebird.AbreConexao();
                    cmd.Connection = Utils12.Classes.Banco.ControladoraBancoFirebird.Conn;
                    cmd.Transaction = Utils12.Classes.Banco.ControladoraBancoFirebird.Transaction;
                    cmd.Parameters.AddWithValue("@EAN", ean);
                    try
                    {
                        // Column 0 (EAN) becomes placa, column 1 becomes descricao and column 2
                        // becomes the price. decimal.Parse uses the current culture, and the
                        // printer comes from Settings.Impressora with no dialog.
                        using (FbDataReader rs = cmd.ExecuteReader())
                        {
                            if (rs.Read())
                                ImprimeEtiqueta(new StringBuilder(rs.GetString(1)), new StringBuilder(rs.GetString(0)),
                                    new StringBuilder("Printer"), new StringBuilder(Settings.Impressora),
                                    decimal.Parse(rs.GetString(2)), false, qtde);
                            else
                                TraceLog.Trace("PrintFile: produto " + ean + " não encontrado");
                        }
                    }
                    catch (Exception e)
                    {
                        // Lookup and price-parse errors are logged per line, and the loop moves on
                        // to the next EAN.
                        TraceLog.Trace("PrintFile(" + arquivo + "): " + e.Message);
                    }
                }
            }
        }
    }
}
