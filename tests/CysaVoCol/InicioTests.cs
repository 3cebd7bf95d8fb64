/*
 * Drives the collector's start-up through its real forms. AbreLogin builds a program folder with
 * config.cfg, configkeys.cfg and a SQLite prod.s3db holding one user, then shows FormLogin. Entra
 * logs in with the matching password and returns the main form that login stores in
 * Constantes.FormPrincipal. Each test then clicks menu and panel buttons, reads the process-wide
 * statics in Constantes, Configs, ConfigKeys and Statics, and reloads the config files to check
 * what was saved. Message boxes are dismissed either by FechaMensagens or by NotasBase.Dialogos,
 * and each test ends by hiding the main form it opened.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Forms.MediatorsForms;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using Xunit;

namespace Tests.CysaVoCol
{
    /// <summary>
    /// The collector's start as Program and FormPrincipal join it: login, main menu and About,
    /// settings (config.cfg) and action keys (configkeys.cfg). Modules are off unless a test turns
    /// one on, so only the start's own panels are built.
    /// </summary>
    [Collection("Statics")]
    public class InicioTests
    {
        // MD5 of "1234" as MediatorLogin writes it (upper-case hex).
        const string CODE_1234 = "81DC9BDB52D04DC20036DBD8313ED055";

        /// <summary>
        /// Folder of the current test, set by AbreLogin; PortaVaziaNaoSalvaNada reads config.cfg
        /// from it to prove a rejected save wrote nothing.
        /// </summary>
        string dir;

        /// <summary>
        /// A program folder with config.cfg, configkeys.cfg (so the first-run key question is not
        /// asked) and prod.s3db holding one user, opened the way Program.Main opens it.
        /// </summary>
        FormLogin AbreLogin(string modulos = "")
        {
            dir = TestDirs.New();
            // The separator is appended because the database path is built by plain concatenation
            // further down.
            Statics.endereco = dir + Path.DirectorySeparatorChar;
            // All four modules start switched off. The modulos argument is written as the last
            // line, after the module lines, so a test can add one, such as
            // "modulo_inventario=True"; an empty argument only adds a blank line.
            File.WriteAllLines(Path.Combine(dir, "config.cfg"), new[] {
                "ipServidor=127.0.0.1", "porta=11001", "exibir_validade=N",
                "modulo_notas=False", "modulo_inventario=False", "modulo_precos=False", "modulo_confere_notas=False",
                "somasubstituiNota=1", "somasubstituiInventario=1", "somasubstituiPreco=1", "modulo_padrao=Nenhum", modulos });
            // The keys given here (back F1, advance F2, action F3, second action F4) are the
            // starting point for the key-editing test.
            File.WriteAllLines(Path.Combine(dir, "configkeys.cfg"), new[] { "acao=F3", "segundaAcao=F4", "voltar=F1", "avancar=F2" });
            // These flags are statics that outlive a test, so a module switched on earlier would
            // otherwise still be on when this login builds its panels.
            Configs.modulo_notas = Configs.modulo_inventario = Configs.modulo_precos = Configs.modulo_confere_notas = false;
            // Cleared so that a non-null value after the click proves this login created the main
            // form.
            Constantes.FormPrincipal = null;

            // The connection is process-wide; the insert below and the login both use it.
            Assert.True(ControladoraBanco.ConectaBancoUltralite(Statics.endereco + "prod.s3db"));
            // One user, id 7 and name ANA, whose code is the hash of "1234"; the tests expect
            // "ANA" in the login label and "7" in Statics.userid.
            Assert.True(ControladoraBanco.ExecuteNonQuery("INSERT INTO users (id, nome, code) VALUES (@id, @nome, @code)",
                new object[] { new SQLiteParameter("@id", 7), new SQLiteParameter("@nome", "ANA"), new SQLiteParameter("@code", CODE_1234) }));

            FormLogin login = new FormLogin();
            login.Show();
            // Lets the form's pending messages run before the caller reads its controls.
            Application.DoEvents();
            return login;
        }

        Form Entra(string modulos = "")
        {
            // Fails through the assertion below if the password does not lead to a main form.
            FormLogin login = AbreLogin(modulos);
            login.TxtSenha.Text = "1234";
            login.BtnEntrar.PerformClick();
            Application.DoEvents();
            Assert.NotNull(Constantes.FormPrincipal);
            return Constantes.FormPrincipal;
        }

        /// <summary>Closes the message box the code shows on the path under test.</summary>
        static void FechaMensagens(Action acao)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // while a modal box is open, so it can close the box that blocks acao. It fires every
            // 200 ms.
            var t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) => {
                // At most one modal window is closed per tick, with OK as its result; the login
                // form is skipped.
                foreach (Form f in Application.OpenForms)
                    if (f.Modal && !(f is FormLogin)) { f.DialogResult = DialogResult.OK; f.Close(); break; }
            };
            t.Start();
            // Stopped and disposed even when acao throws, so the timer cannot close windows in a
            // later test.
            try { acao(); } finally { t.Stop(); t.Dispose(); }
        }

        [Fact]
        public void SenhaCertaAbreOMenuESenhaErradaERecusada()
        {
            FormLogin login = AbreLogin();
            Assert.Equal("ANA", login.LblUser.Text);

            // A wrong password: its message box is closed by the timer, no main form is created,
            // and the password box is cleared.
            login.TxtSenha.Text = "4321";
            FechaMensagens(() => login.BtnEntrar.PerformClick());
            Assert.Null(Constantes.FormPrincipal);
            Assert.Equal("", login.TxtSenha.Text);

            // The right password shows the main form with the menu panel, hides the login form and
            // records user id 7.
            login.TxtSenha.Text = "1234";
            login.BtnEntrar.PerformClick();
            Application.DoEvents();
            Assert.NotNull(Constantes.FormPrincipal);
            Assert.True(Constantes.FormPrincipal.Visible);
            Assert.False(login.Visible);
            Assert.Equal("7", Statics.userid);
            Assert.True(Constantes.PanelMenu.Visible);
            // Hidden rather than closed; NotasBase.Dispose notes that closing FormPrincipal ends
            // the process.
            Constantes.FormPrincipal.Visible = false;
        }

        [Fact]
        public void MenuAbreConfiguracoesESobreEVolta()
        {
            Form fm = Entra();
            var menu = Constantes.PanelMenu;

            menu.TxtOpcao.Text = "5";
            menu.BtnOk.PerformClick();
            Assert.True(Constantes.PanelConfigs.Visible);
            Assert.False(menu.Visible);
            Assert.Equal("127.0.0.1", Constantes.PanelConfigs.TxtIpServidor.Text);
            Constantes.PanelConfigs.BtnVoltar.PerformClick();
            Assert.True(menu.Visible);

            // The About button sits on the menu panel itself, so it is visible whenever the menu
            // is.
            Assert.Same(menu, menu.btnSobre.Parent);
            Assert.True(menu.btnSobre.Visible);
            menu.btnSobre.PerformClick();
            Assert.True(Constantes.PanelSobre.Visible);
            Assert.False(menu.Visible);
            Constantes.PanelSobre.BtnVoltar.PerformClick();
            Assert.True(menu.Visible);
            Assert.False(Constantes.PanelSobre.Visible);
            fm.Visible = false;
        }

        [Fact]
        public void ConfiguracoesSalvasSaoLidasDeVolta()
        {
            Form fm = Entra();
            Constantes.PanelMenu.TxtOpcao.Text = "5";
            Constantes.PanelMenu.BtnOk.PerformClick();
            var p = Constantes.PanelConfigs;

            // The IP and port are changed, the price module is switched on and the substitute mode
            // is chosen for inventory before saving.
            p.TxtIpServidor.Text = "127.0.0.2";
            p.TxtPortaServidor.Text = "9100";
            p.ChckModuloPrecos.Checked = true;
            p.RadioSubstituiInventario.Checked = true;
            p.BtnSalvar.PerformClick();
            Assert.True(Constantes.PanelMenu.Visible);
            // The service client was rebuilt on the saved address.
            Assert.Equal("http://127.0.0.2:8733/ISService", Constantes.sv.Url);

            // The statics are cleared so the asserted values must come from the file that
            // CarregaConfigs reads.
            Configs.ipServidor = null; Configs.porta = 0; Configs.modulo_precos = false; Configs.somasubstituiInventario = 0;
            Configs.CarregaConfigs();
            Assert.Equal("127.0.0.2", Configs.ipServidor);
            Assert.Equal(9100, Configs.porta);
            Assert.True(Configs.modulo_precos);
            Assert.False(Configs.modulo_notas);
            // The substitute option reads back as 2, against the 1 that AbreLogin wrote.
            Assert.Equal(2, Configs.somasubstituiInventario);
            fm.Visible = false;
        }

        [Fact]
        public void PortaVaziaNaoSalvaNada()
        {
            Form fm = Entra();
            Constantes.PanelMenu.TxtOpcao.Text = "5";
            Constantes.PanelMenu.BtnOk.PerformClick();
            // A snapshot of the file, compared after the rejected save.
            string antes = File.ReadAllText(Path.Combine(dir, "config.cfg"));

            Constantes.PanelConfigs.TxtIpServidor.Text = "127.0.0.3";
            Constantes.PanelConfigs.TxtPortaServidor.Text = "";
            // Dialogos answers the error box with OK and returns its text.
            var textos = NotasBase.Dialogos(() => Constantes.PanelConfigs.BtnSalvar.PerformClick());
            Assert.Contains(textos, t => t.Contains("Porta inválida."));
            // The new IP was not applied either, so an empty port rejects the whole save.
            Assert.Equal("127.0.0.1", Configs.ipServidor);
            Assert.Equal(antes, File.ReadAllText(Path.Combine(dir, "config.cfg")));
            Assert.True(Constantes.PanelConfigs.Visible);
            fm.Visible = false;
        }

        static void Tecla(Control c, Keys k)
        {
            // Control.OnKeyUp is protected, so it is called by reflection; this runs the box's
            // KeyUp handlers as if the key had been released.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(k) });
        }

        [Fact]
        public void TeclasSalvasSaoLidasDeVoltaEUmaTeclaRepetidaERecusada()
        {
            Form fm = Entra();
            Constantes.PanelMenu.TxtOpcao.Text = "5";
            Constantes.PanelMenu.BtnOk.PerformClick();
            Constantes.PanelConfigs.BtnEditarAtalhos.PerformClick();
            var k = Constantes.PanelConfigKeys;
            Assert.True(k.Visible);

            // The same button enables editing on its first press and saves on its second.
            k.BtnEditarSalvar.PerformClick();
            Assert.True(k.TxtVoltar.Enabled);
            // F5 goes to the back key, so the same key on the advance box is refused and that box
            // is left empty.
            Tecla(k.TxtVoltar, Keys.F5);
            Tecla(k.TxtAvancarInserir, Keys.F5);
            Assert.Equal("", k.TxtAvancarInserir.Text);
            Tecla(k.TxtAvancarInserir, Keys.F6);
            Tecla(k.TxtAcao, Keys.F7);
            Tecla(k.TxtSegundaAcao, Keys.F8);
            // The second press saves the edited keys.
            k.BtnEditarSalvar.PerformClick();
            // Saved: back on the settings panel, and the buttons name the new keys.
            Assert.True(Constantes.PanelConfigs.Visible);
            // The menu's OK button now names the new advance key, F6.
            Assert.Equal("F6 Ok", Constantes.PanelMenu.BtnOk.Text);

            // The keys are cleared and then reloaded from configkeys.cfg to prove they were
            // written.
            ConfigKeys.voltar = ConfigKeys.avancar = ConfigKeys.acao = ConfigKeys.segundaAcao = Keys.None;
            ConfigKeys.carregaConfigKeys();
            Assert.Equal(Keys.F5, ConfigKeys.voltar);
            Assert.Equal(Keys.F6, ConfigKeys.avancar);
            Assert.Equal(Keys.F7, ConfigKeys.acao);
            Assert.Equal(Keys.F8, ConfigKeys.segundaAcao);

            // Editing again after a cancel keeps the keys that are not changed.
            Constantes.PanelConfigs.BtnEditarAtalhos.PerformClick();
            k.BtnEditarSalvar.PerformClick();
            k.BtnVoltarCancelar.PerformClick();
            Assert.Equal("F7", k.TxtAcao.Text);
            // Only the action key is changed; the assertions below show the other three kept their
            // saved values.
            k.BtnEditarSalvar.PerformClick();
            Tecla(k.TxtAcao, Keys.F9);
            k.BtnEditarSalvar.PerformClick();
            Assert.Equal(Keys.F5, ConfigKeys.voltar);
            Assert.Equal(Keys.F6, ConfigKeys.avancar);
            Assert.Equal(Keys.F9, ConfigKeys.acao);
            Assert.Equal(Keys.F8, ConfigKeys.segundaAcao);
            fm.Visible = false;
        }

        /// <summary>
        /// A switched-off module gets no panels, and the menu's code for it leads to the next module
        /// that is on.
        /// </summary>
        [Fact]
        public void ModuloDesligadoLevaAoSeguinte()
        {
            // Only the inventory module is on, so no notes-menu panel is built, and menu code 1
            // opens the inventory menu instead.
            Form fm = Entra("modulo_inventario=True");
            Assert.Null(Constantes.PanelMenuNotasEntrada);
            Constantes.PanelMenu.TxtOpcao.Text = "1";
            Constantes.PanelMenu.BtnOk.PerformClick();
            Assert.True(Constantes.PanelMenuInventario.Visible);
            Assert.False(Constantes.PanelMenu.Visible);
            fm.Visible = false;
        }

        /// <summary>
        /// IsOnline keeps Constantes.online in step with the service's answer to Test().
        /// </summary>
        [Fact]
        public void IsOnlineSegueARespostaDoServico()
        {
            Form fm = Entra();
            var listener = new HttpListener();
            int porta = 18733 + new Random().Next(1000);
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/ISService/");
            listener.Start();
            // GetContext blocks until the first request arrives; the thread ends after answering
            // that one request.
            var servidor = new Thread(() => {
                var ctx = listener.GetContext();
                byte[] resp = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<TestResponse xmlns=\"http://tempuri.org/\"><TestResult>200</TestResult></TestResponse></s:Body></s:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(resp, 0, resp.Length);
                ctx.Response.Close();
            });
            servidor.Start();
            try
            {
                Constantes.sv.Url = "http://127.0.0.1:" + porta + "/ISService";
                Assert.True(Constantes.IsOnline());
                Assert.True(Constantes.online);
                Assert.Equal(Statics.ONLINE, Constantes.FormPrincipal.LblOnline.Text);
            }
            finally
            {
                // Waits up to 5 s for the answering thread before stopping the listener, so the
                // call below finds nothing listening.
                servidor.Join(5000);
                listener.Stop();
            }

            // With no service answering, IsOnline returns false and clears Constantes.online.
            Assert.False(Constantes.IsOnline());
            Assert.False(Constantes.online);
            fm.Visible = false;
        }
    }
}
