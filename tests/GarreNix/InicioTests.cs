/*
 * Tests the desktop program's start-up, its settings window, the release-key window, About, and
 * the release check itself, against the Firebird test database. The code under test opens message
 * boxes and modal windows, and those would block the test thread. Fechador handles them with a
 * Windows Forms timer, whose ticks still run inside a modal dialog's message loop on the same
 * thread. There it records message texts and the windows of a chosen type, then closes them. Each
 * test sets up the shared settings first with BancoTeste.ConfiguraSettings and restores the
 * statics it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarreNix.Classes;
using GarreNix.Forms.Principal;
using Utils12;
using Utils12.Classes.Banco;
using Xunit;

namespace Tests.GarreNixTests
{
    /// <summary>
    /// GarreNix's start behind the licence check, the settings window, the release key and About.
    /// The database is the Firebird test server; no test writes a release record that passes.
    /// </summary>
    [Collection("Statics")]
    public class InicioTests
    {
        /// <summary>
        /// Closes, from a timer on the test's thread, the message boxes (keeping their text) and the
        /// modal windows of type T (keeping them) that the code under test opens; a window of type T
        /// stays open while antesDeFechar returns false.
        /// </summary>
        private sealed class Fechador<T> : IDisposable where T : Form
        {
            /// <summary>
            /// The texts of the message boxes closed, in order.
            /// </summary>
            public readonly List<string> Mensagens = new List<string>();
            /// <summary>
            /// Each window of type T seen, once each, even when it stays open over several ticks.
            /// </summary>
            public readonly List<T> Janelas = new List<T>();
            /// <summary>
            /// Ticks every 50 ms on the thread that creates it, which is the test's thread.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

            public Fechador(Func<T, bool> antesDeFechar = null)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Skips hidden and non-modal forms, and those that already have a result
                        // and are closing, so none is handled twice.
                        if (!f.Visible || !f.Modal || f.DialogResult != DialogResult.None) continue;
                        // Message boxes are recognised by their class name, and their text is read
                        // from a private field.
                        if (f.GetType().Name == "MessageBoxForm")
                            Mensagens.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        else if (f is T)
                        {
                            if (!Janelas.Contains((T)f)) Janelas.Add((T)f);
                            // While the callback returns false, the window stays open and is
                            // checked again on the next tick.
                            if (antesDeFechar != null && !antesDeFechar((T)f)) continue;
                        }
                        else continue;
                        // Setting DialogResult on a modal form ends its ShowDialog with Cancel.
                        f.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Disposing the timer stops the closing. Windows opened afterwards are no longer
                // answered.
                timer.Dispose();
            }
        }

        private static string CnpjDaEmpresa()
        {
            // Upserts company 1 with a document number. The CNPJ is then read through the
            // database's own procedure, so the tests use the value the release check compares
            // against.
            BancoTeste.Executa("UPDATE OR INSERT INTO EMPRESA (ID, FANTASIA, DOC) VALUES (1, 'Loja 1', '11222333000181') MATCHING (ID)");
            return (string)BancoTeste.Valor("SELECT CNPJ FROM IS$GETCNPJEMPRESA");
        }

        [Fact]
        public void InicioSemLiberacaoAbreJanelaDeConexao()
        {
            BancoTeste.ConfiguraSettings();
            // With no release record and an empty key, the start-up opens the settings window.
            BancoTeste.Executa("DELETE FROM IBE$LIBIW");
            Statics.Key = "";
            bool reconectar = false;

            FormNotify notify;
            // The callback records whether Reconectar is enabled in the settings window, then lets
            // it close.
            using (var fechador = new Fechador<FormConfig>(f => { reconectar = f.BtnReconectar.Enabled; return true; }))
            {
                // The constructor itself opens the modal FormConfig, which is why exactly one
                // window and no message are expected.
                notify = new FormNotify();
                Assert.Single(fechador.Janelas);
                Assert.Empty(fechador.Mensagens);
            }
            Assert.True(reconectar);
            // Hides the tray icon before disposing.
            notify.NotifyDesktop.Visible = false;
            notify.Dispose();
        }

        [Fact]
        public void ConfigLeEmpresasESalvaConfiguracoes()
        {
            BancoTeste.ConfiguraSettings();
            // An upsert keyed on ID, so repeated runs reuse company 9102.
            BancoTeste.Executa("UPDATE OR INSERT INTO EMPRESA (ID, FANTASIA, DOC) VALUES (9102, 'Loja Teste B', '') MATCHING (ID)");
            var form = new FormConfig();
            try
            {
                form.Show();
                Assert.Contains("Loja Teste B", form.cbxEmpresas.Items.Cast<string>());
                form.cbxEmpresas.SelectedItem = "Loja Teste B";
                form.CkbValidadeProd.Checked = true;

                using (var fechador = new Fechador<Form>())
                {
                    form.BtnSalvarConfiguracoes.PerformClick();
                    Assert.Equal(new[] { "Configurações salvas com sucesso!" }, fechador.Mensagens);
                }
                // The chosen company's id and the test database are written to the settings file.
                Assert.Contains("empresa=9102", File.ReadAllLines(Settings.Arquivo));
                Assert.Contains("banco=" + BancoTeste.Banco, File.ReadAllLines(Settings.Arquivo));
                // The checked box is saved as "1" in the database's specific config.
                Assert.Equal("1", ControladoraBancoFirebird.GetConfigEspecifica("validadeProd"));
            }
            finally
            {
                // Settings is static, so the flag is switched back for the other tests.
                Settings.ValidadeProd = false;
                form.Dispose();
            }
        }

        [Fact]
        public void ChaveErradaNaoLiberaOSistema()
        {
            BancoTeste.ConfiguraSettings();
            Settings.Chave = "";
            string maquina = null, liberacao = null;
            bool abertaDepoisDeSalvar = false;
            var config = new FormConfig();
            // Declared before the lambda so that the lambda can read fechador.Mensagens; C#
            // requires the variable to be assigned first.
            Fechador<FormChaveLiberacao> fechador = null;
            // First tick: types a wrong key and clicks Salvar from the window's own loop; the
            // window is closed once that click's message box has been answered.
            fechador = new Fechador<FormChaveLiberacao>(form =>
            {
                if (maquina == null)
                {
                    maquina = form.TxtChave1.Text;
                    form.TxtChave.Text = "0123456789ABCDEF";
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form.TxtChave, new object[] { new KeyEventArgs(Keys.F) });
                    liberacao = form.LblLiberacaoSistema.Text;
                    // BeginInvoke queues the click on the dialog's own loop instead of running it
                    // inside this tick, so its message box can open and be closed by a later tick.
                    form.BeginInvoke(new MethodInvoker(form.BtnSalvar.PerformClick));
                    // Returning false keeps the window open for the message box that Salvar
                    // raises.
                    return false;
                }
                abertaDepoisDeSalvar = !form.IsDisposed && form.Visible;
                // Only once Salvar's message has been captured does the window get closed.
                return fechador.Mensagens.Count > 0;
            });
            try
            {
                config.Show();
                using (fechador)
                {
                    config.BtnChaveLiberacao.PerformClick();
                    Assert.Single(fechador.Janelas);
                    Assert.Equal(new[] { "Sistema não liberado!" }, fechador.Mensagens);
                }
                Assert.NotEqual("", maquina);
                Assert.Equal("Sistema não liberado!", liberacao);
                Assert.True(abertaDepoisDeSalvar);
                // A rejected key is not saved.
                Assert.Equal("", Settings.Chave);
            }
            finally
            {
                config.Dispose();
            }
        }

        [Fact]
        public void SobreMostraVersaoPeloMenuDaJanelaPrincipal()
        {
            // Clears this environment variable before the main form is built.
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            BancoTeste.ConfiguraSettings();
            Statics.Key = "chave em uso";
            // Constantes.form is static. The previous form is restored at the end.
            FormPrincipal antes = Constantes.form;
            var principal = new FormPrincipal();
            Constantes.form = principal;
            principal.Show();

            // Searches every top menu's drop-down for the single item named "Sobre".
            principal.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.Cast<ToolStripItem>())
                .Single(i => i.Text == "Sobre").PerformClick();

            // About is shown as a control inside the main form's desk panel, not as a separate
            // window.
            FormSobre sobre = principal.PnlDesk.Controls.OfType<FormSobre>().Single();
            Assert.True(sobre.Visible);
            Assert.Equal(Statics.Vers, sobre.LblDescrversao.Text);
            Assert.Equal("chave em uso", sobre.TxtLiberacao.Text);
            // Closing FormPrincipal asks whether to end the program: the test disposes it instead.
            principal.Dispose();
            Constantes.form = antes;
            Statics.Key = "";
        }

        [Fact]
        public void LiberacaoRecusaValidadeVencidaCnpjDeOutraEmpresaESemAuditoria()
        {
            BancoTeste.ConfiguraSettings();
            string cnpj = CnpjDaEmpresa();
            // The three cases call VerificaLiberacao on the same object. Each checks msg after its
            // call.
            var qbch = new QuebraChave();
            // Not Base64: no saved date to compare with.
            Constantes.auditoria = "-";
            // Builds a minimal reply with only the CNPJ and the expiry date varied.
            Func<string, string, string> chave = (c, validade) =>
                "{\"result\":{\"hkey\":\"\",\"cnpj\":\"" + c + "\",\"iwstock\":\"1\",\"validade\":\"" + validade + "\",\"created\":\"\"}}";

            // An expiry date in the past is refused with "Validade expirada".
            Assert.False(qbch.VerificaLiberacao(chave(cnpj, "2000-01-01")));
            Assert.Equal("\nValidade expirada;", qbch.msg);

            // Another company's CNPJ is refused with "CNPJ inválido".
            Assert.False(qbch.VerificaLiberacao(chave("99888777000166", "2999-01-01")));
            Assert.Equal("\nCNPJ inválido;", qbch.msg);

            // With a valid CNPJ and date, the "-" audit value still refuses the key, and msg stays
            // empty.
            Assert.False(qbch.VerificaLiberacao(chave(cnpj, "2999-01-01")));
            Assert.Equal("", qbch.msg);
        }
    }
}
