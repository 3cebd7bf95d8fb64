/*
 * Runs the collector menu jobs of the main window end to end, with Windows Forms driven by hand.
 * Each test builds a fresh main window over the test database and an empty device folder. It
 * connects the collector by pointing RAPI_DEVICE_DIR at that folder and calling
 * SetaColetorConectado, then clicks menu items and buttons through reflection. It checks the
 * binding lists, the Settings counters and the files that land on the device. Message boxes are
 * closed by a timer that pops queued answers, so a test must queue its answers before the action
 * that shows the box. The constructor resets the static state that tests in the "Statics"
 * collection share, and Dispose clears it again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarreNix.Classes;
using GarreNix.Forms.Coletores;
using GarreNix.Forms.Principal;
using Utils12;
using Xunit;

namespace Tests.GarreNixTests
{
    /// <summary>
    /// The collector jobs as FormPrincipal's menu opens them (through MediatorPrincipal). The connected collector is
    /// the RAPI stand-in's folder (RAPI_DEVICE_DIR), the database the Firebird test server.
    /// </summary>
    [Collection("Statics")]
    public class ColetoresTests : IDisposable
    {
        /// <summary>
        /// Answers the message boxes the collector jobs show (Mono's MessageBox blocks a test): a timer on the
        /// test's thread finds the open box, keeps its text and closes it with the next queued answer (else No, Cancel
        /// or OK).
        /// </summary>
        private sealed class CaixasDeMensagem : IDisposable
        {
            /// <summary>
            /// Text of each box answered, in the order the boxes were seen; the tests search it
            /// with Contains.
            /// </summary>
            public readonly List<string> Textos = new List<string>();
            /// <summary>
            /// Consumed first in, first out, one answer per box; once it is empty the default
            /// chosen below applies.
            /// </summary>
            public readonly Queue<DialogResult> Respostas = new Queue<DialogResult>();
            /// <summary>
            /// A Windows Forms timer ticks on the thread that created it, so boxes are handled
            /// while the test pumps messages or while a modal box runs its own message loop.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };

            public CaixasDeMensagem()
            {
                timer.Tick += (s, e) =>
                {
                    // Copied to a list first because closing a box changes OpenForms during the
                    // loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Only Mono's internal box type, matched by name; a box whose DialogResult
                        // is already set is closing and is skipped so it is not answered twice.
                        if (f.GetType().Name != "MessageBoxForm" || !f.Visible || f.DialogResult != DialogResult.None) continue;
                        // Private fields of Mono's box read by reflection; if the field is not
                        // found, GetField returns null and this line throws.
                        Textos.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        var botoes = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        // Setting DialogResult ends the box's modal loop. For example,
                        // Conecta(DialogResult.No) queues No for the first box, and a later Yes/No
                        // box with the queue empty also gets No.
                        f.DialogResult = Respostas.Count > 0 ? Respostas.Dequeue()
                            : botoes == MessageBoxButtons.YesNo || botoes == MessageBoxButtons.YesNoCancel ? DialogResult.No
                            : botoes == MessageBoxButtons.OKCancel ? DialogResult.Cancel : DialogResult.OK;
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // After this, boxes shown during teardown are no longer answered.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Test root returned by ConfiguraSettings; the paths below are built by plain
        /// concatenation onto it.
        /// </summary>
        private readonly string local;
        /// <summary>
        /// Folder that plays the connected device's file system.
        /// </summary>
        private readonly string coletor;
        /// <summary>
        /// A field initializer, so it runs before the constructor body and the timer is already
        /// running when the window first shows.
        /// </summary>
        private readonly CaixasDeMensagem caixas = new CaixasDeMensagem();
        private readonly FormPrincipal principal;

        public ColetoresTests()
        {
            // Cleared first so that the window's startup search finds no collector.
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            local = BancoTeste.ConfiguraSettings();
            // Empty registration table, so each Single() and count in the tests starts from
            // nothing.
            BancoTeste.Executa("DELETE FROM IS$COLETORES");
            // Ten licensed and none in use, which leaves room to register.
            Settings.QtdColetores = "10";
            Settings.QtdColetoresUtilizado = "0";
            // Reset because the connection sets this flag and the limit test reads it.
            Constantes.ABREJANELACONFIGURACAO = false;

            // GarreNix's coletor folder (template config.cfg, prod.s3db and the built collector program).
            Directory.CreateDirectory(local + "coletor");
            // The install job sends these files to the device, and the install test checks each of
            // them there.
            foreach (string arquivo in Directory.GetFiles(PastaColetorDoPrograma()))
                File.Copy(arquivo, local + "coletor/" + Path.GetFileName(arquivo));

            // A collector as it comes: \Windows with its menus, nothing of the program yet.
            coletor = TestDirs.New();
            // Only \Windows and its Start Menu\Programs exist, so the install test can see the
            // shortcut and cerdisp2.exe land in them.
            Directory.CreateDirectory(Path.Combine(coletor, "Windows", "Start Menu", "Programs"));

            principal = new FormPrincipal();
            Constantes.form = principal;
            principal.Show();
            // MediatorPrincipal looks for a collector on a thread of its own when it starts; none is connected yet.
            Thread.Sleep(300);
            Application.DoEvents();
        }

        public void Dispose()
        {
            caixas.Dispose();
            principal.Dispose();
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            Constantes.ABREJANELACONFIGURACAO = false;
            // Connection statics cleared so that the next test in the collection starts
            // disconnected.
            Statics.dispositivoConectado = "";
            Statics.caminhoDispositivo = "";
        }

        private static string PastaColetorDoPrograma()
        {
            // Prefers the coletor folder of the program's Debug build, three levels above the test
            // output; otherwise it uses a coletor folder beside the tests.
            string garrenix = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../003_GarreNix/bin/Debug/coletor"));
            return Directory.Exists(garrenix) ? garrenix : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "coletor");
        }

        /// <summary>Plugs the collector in: the stand-in raises no event, so the connection routine runs here.</summary>
        private void Conecta(params DialogResult[] respostas)
        {
            // Queued before connecting, so the first boxes the connection raises take these
            // answers in order.
            foreach (var r in respostas) caixas.Respostas.Enqueue(r);
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", coletor);
            // Runs the connection routine directly; it reads RAPI_DEVICE_DIR, so the variable has
            // to be set on the line before.
            Constantes.ControladoraRapi.SetaColetorConectado();
            Espera();
        }

        /// <summary>Registers the connected collector (installed in /CysaVoCol/) straight in the database.</summary>
        private void Cadastra(string apelido)
        {
            // Uses the key the connection stored in Statics.chaveColetor, so the row matches the
            // connected device; @p0 and @p1 bind in argument order.
            BancoTeste.Executa("INSERT INTO IS$COLETORES (DISPOSITIVO, VERSAOWIN, PASTA, REG, APELIDO) VALUES ('PocketPC', '', '/CysaVoCol/', @p0, @p1)",
                Statics.chaveColetor, apelido);
            // The row bypasses the registration form, so the in-use counter is set by hand to
            // match.
            Settings.QtdColetoresUtilizado = "1";
        }

        /// <summary>Chooses an item of FormPrincipal's menu.</summary>
        private void Menu(string item)
        {
            ((ToolStripMenuItem)typeof(FormPrincipal).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(principal)).PerformClick();
            // PerformClick raises Click at once; Espera then lets the windows and boxes it opened
            // settle.
            Espera();
        }

        private static void Clica(Control c)
        {
            // Calls the protected OnClick by reflection, which works on any Control, including
            // ones with no public PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            Espera();
        }

        private static void Espera()
        {
            // Five rounds of DoEvents and 10 ms sleeps, about 50 ms in all; work on other threads
            // that takes longer is not waited for.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        private static T Aberta<T>() where T : Form
        {
            // Takes the most recently opened live form of that type; throws if none is open.
            return Application.OpenForms.OfType<T>().Last(f => !f.IsDisposed);
        }

        private string NoColetor(string arquivo)
        {
            // Device path of a file in the CysaVoCol folder that the tests register and install
            // into.
            return Path.Combine(coletor, "CysaVoCol", arquivo);
        }

        [Fact]
        public void ColetorConectadoEhCadastradoEListado()
        {
            // No declines the offer shown for an unknown collector, so registration happens
            // through the list instead.
            Conecta(DialogResult.No);
            Assert.Contains(caixas.Textos, t => t.StartsWith("Não foi encontrado nenhuma configuração para este coletor."));

            Menu("coletoresCadastroToolStripMenuItem");
            var lista = Aberta<FormColetores>();
            Clica(lista.BtnAdicionar);
            var cadastro = Aberta<FormConfigColetor>();
            // The registration form is filled from the connected device's name.
            Assert.Equal("PocketPC", cadastro.TxtDispositivo.Text);
            cadastro.TxtApelido.Text = "Balcao";
            cadastro.CmbPastas.SelectedIndex = 0;
            Clica(cadastro.BtnSalvar);

            // Single asserts that exactly one row was saved.
            var salvo = lista.ColetorBindingSource.List.Cast<Model.Coletor>().Single();
            Assert.Equal("Balcao", salvo.ApelidoDispositivo);
            Assert.Equal(Statics.chaveColetor, salvo.Registro);
            // The first folder choice (index 0) maps to this Program Files path.
            Assert.Equal("/Program Files/CysaVoCol/", salvo.Pasta.Caminho);
            // Saving a new collector raised the in-use count from 0 to 1.
            Assert.Equal("1", Settings.QtdColetoresUtilizado);
            Assert.Equal("Coletor Balcao conectado!", principal.LblColetor.Text);
        }

        [Fact]
        public void InstalacaoGravaConfigBancoEProgramaNoColetor()
        {
            Conecta(DialogResult.No);
            Cadastra("Balcao");

            Menu("instalarColetorToolStripMenuItem");
            var instalacao = Aberta<FormInstalacaoColetor>();
            // The form shows the folder from the registration row.
            Assert.Equal("/CysaVoCol/", instalacao.TxtCaminhoInstalacao.Text);
            // A port that is not a number is refused before anything is installed.
            instalacao.TxtPortaServidor.Text = "11OO2";
            // Yes answers the confirmation that the install shows.
            caixas.Respostas.Enqueue(DialogResult.Yes);
            Clica(instalacao.BtnInstalar);
            Assert.Contains("Porta inválida.", caixas.Textos);
            // The refused attempt wrote nothing to the device.
            Assert.False(File.Exists(NoColetor("config.cfg")));
            instalacao.TxtPortaServidor.Text = "11002";
            instalacao.TxtIpServidor.Text = "127.0.0.1";
            instalacao.TxtSeparadorImportacao.Text = "|";
            caixas.Respostas.Enqueue(DialogResult.Yes);
            Clica(instalacao.BtnInstalar);

            Assert.Contains("Instalação concluída!", caixas.Textos);
            // The device half of the remote display goes to \Windows, everything else to the program folder.
            foreach (string arquivo in Directory.GetFiles(local + "coletor").Select(Path.GetFileName))
                Assert.True(File.Exists(arquivo == "cerdisp2.exe" ? Path.Combine(coletor, "Windows", arquivo) : NoColetor(arquivo)), arquivo);
            string[] config = File.ReadAllLines(NoColetor("config.cfg"));
            Assert.Contains("ipServidor=127.0.0.1", config);
            Assert.Contains("porta=11002", config);
            Assert.Contains("separadorImportacao=|", config);
            Assert.True(File.Exists(NoColetor("CysaVoCol.exe")));
            Assert.True(File.Exists(Path.Combine(coletor, "Windows", "Start Menu", "Programs", "Cysavo.lnk")));
            // The device registry is read from a text file named after the device folder plus
            // ".reg"; the install must write the collector's key there.
            Assert.Contains("RegistryCysavo\\GUIDIWS=" + Statics.chaveColetor, File.ReadAllLines(coletor + ".reg"));
        }

        [Fact]
        public void ConfigCfgEditadoChegaAoColetorComOsNovosValores()
        {
            Conecta(DialogResult.No);
            Cadastra("Balcao");
            Directory.CreateDirectory(Path.Combine(coletor, "CysaVoCol"));
            // config.cfg is seeded from the template, so the form has values to load.
            File.Copy(local + "coletor/config.cfg", NoColetor("config.cfg"));

            Menu("configCfgToolStripMenuItem");
            var config = Aberta<FormConfiguracoesConfigCfg>();
            Assert.Equal("127.0.0.1", config.TxtIpServidor.Text);
            config.TxtIpServidor.Text = "127.0.0.2";
            config.TxtPortaServidor.Text = "11OO2";
            Clica(config.BtnSalvar);
            Assert.Contains("Porta inválida.", caixas.Textos);
            config.TxtPortaServidor.Text = "11002";
            // Ends as True in the file below, so the option starts unset and this click turns it
            // on.
            Clica(config.ChckImpressoraServidor);
            // OK answers the box shown after a successful save.
            caixas.Respostas.Enqueue(DialogResult.OK);
            Clica(config.BtnSalvar);

            string[] enviado = File.ReadAllLines(NoColetor("config.cfg"));
            Assert.Contains("ipServidor=127.0.0.2", enviado);
            Assert.Contains("porta=11002", enviado);
            Assert.Contains("impressora_servidor=True", enviado);
        }

        [Fact]
        public void ChaveDeLiberacaoErradaEhRecusada()
        {
            Conecta(DialogResult.No);
            Cadastra("Balcao");
            Directory.CreateDirectory(Path.Combine(coletor, "CysaVoCol"));
            // A known collector key is written where the validation form reads it.
            File.WriteAllText(NoColetor("kpwd.kpwd"), "5D41402ABC4B2A76");

            Menu("validarColetorToolStripMenuItem");
            var valida = Aberta<FormValidaColetor>();
            // One more pump lets the form finish loading the key.
            Espera();
            Assert.Equal("5D41402ABC4B2A76", valida.TxtChaveColetor.Text);
            // A release key that does not match the collector key.
            valida.TxtChaveLiberacao.Text = "0000000000000000";
            // The check runs on the KeyUp of the release key box, so the test raises that event by
            // hand after setting the text.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(valida.TxtChaveLiberacao, new object[] { new KeyEventArgs(Keys.D0) });

            // The answer is drawn on PicValidacao: "Error" in red, "OK" in blue.
            Rectangle area = valida.PicValidacao.RectangleToScreen(valida.PicValidacao.ClientRectangle);
            int vermelhos = 0, azuis = 0;
            using (var tela = new Bitmap(area.Width, area.Height))
            {
                using (Graphics g = Graphics.FromImage(tela))
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                for (int x = 0; x < tela.Width; x++)
                    for (int y = 0; y < tela.Height; y++)
                    {
                        Color c = tela.GetPixel(x, y);
                        // Rough thresholds: strong red with low green and blue counts as red, and
                        // the mirrored test counts blue.
                        if (c.R > 150 && c.G < 80 && c.B < 80) vermelhos++;
                        if (c.B > 150 && c.R < 80 && c.G < 80) azuis++;
                    }
            }
            // Some red and no blue means "Error" was drawn and "OK" was not.
            Assert.True(vermelhos > 0);
            Assert.Equal(0, azuis);
            valida.Dispose();
        }

        [Fact]
        public void LimiteDeColetoresImpedeNovoCadastro()
        {
            // Limit already reached: one collector allowed, one in use.
            Settings.QtdColetores = "1";
            Settings.QtdColetoresUtilizado = "1";
            // Nothing queued, so the limit box takes the default answer.
            Conecta();
            Assert.Contains(caixas.Textos, t => t.StartsWith("A quantidade máxima ( 1 ) de coletores foi atingida."));
            Assert.False(Constantes.ABREJANELACONFIGURACAO);

            // Back to the disconnected state, with the variable unset and the status label reset,
            // before connecting again.
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            principal.LblColetor.Text = "Coletor não conectado!";
            Settings.QtdColetoresUtilizado = "0";
            // With a slot free, Yes accepts the offer to configure, and the flag is raised.
            Conecta(DialogResult.Yes);
            Assert.True(Constantes.ABREJANELACONFIGURACAO);
        }

        [Fact]
        public void EditarNaoContaDeNovoERemoverTiraDoBanco()
        {
            Conecta(DialogResult.No);
            Cadastra("Balcao");
            Menu("coletoresCadastroToolStripMenuItem");
            var lista = Aberta<FormColetores>();
            // The lower-case search still finds "Balcao".
            lista.TxtBusca.Text = "balcao";
            Clica(lista.BtnBuscar);

            Clica(lista.BtnEditar);
            var edicao = Aberta<FormConfigColetor>();
            Assert.Equal("Balcao", edicao.TxtApelido.Text);
            edicao.TxtApelido.Text = "Deposito";
            Clica(edicao.BtnSalvar);
            lista.TxtBusca.Text = "deposito";
            Clica(lista.BtnBuscar);
            Assert.Equal("Deposito", lista.ColetorBindingSource.List.Cast<Model.Coletor>().Single().ApelidoDispositivo);
            // Editing an existing collector leaves the count at 1.
            Assert.Equal("1", Settings.QtdColetoresUtilizado);

            // OK is queued for the first box that the removal shows.
            caixas.Respostas.Enqueue(DialogResult.OK);
            Clica(lista.BtnRemover);
            Assert.Contains("Registro excluído!", caixas.Textos);
            Assert.Equal(0, lista.ColetorBindingSource.Count);
            // Removal lowered the count from 1 to 0.
            Assert.Equal("0", Settings.QtdColetoresUtilizado);

            // Nothing left to remove: the count stays.
            Clica(lista.BtnRemover);
            Assert.Contains("Nenhum coletor selecionado!", caixas.Textos);
            Assert.Equal("0", Settings.QtdColetoresUtilizado);
        }
    }
}
