/*
 * UI tests for the pricing menu, driven through real forms. Entra builds a fresh program folder
 * and database, logs in and opens the prices menu; each test then picks an option and checks the
 * screen, the tables or the exported files. ComDialogos answers the modal windows that a click
 * opens, using handlers built by Quantidade and Arquivo. Ouvinte and Responde stand in for the
 * socket server to check what the client sends and how it reads replies. The statics the tests
 * change are shared between tests, so Dispose restores them after each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Forms.ControlePrecos;
using CysaVoCol.Forms.MediatorsForms;
using CysaVoCol.Panels.ControlePrecos.MediatorsPrecos;
using PinterTestCol;
using SocketServer;
using Tests.Honeywell;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Panels;
using UtilsBaseCF12.Sockets;
using Xunit;

namespace Tests.CysaVoCol
{
    /// <summary>
    /// The pricing jobs from PanelMenuControlPrecos as MediatorPrincipal builds it after login:
    /// price check, labels (stored or Bluetooth), competitor prices, price suggestion, price files.
    /// </summary>
    [Collection("Statics")]
    public class PrecosTests : IDisposable
    {
        /// <summary>
        /// The product code every test scans or stores; the assertions below compare stored and
        /// exported codes against it.
        /// </summary>
        const string EAN = "7891000100103";
        // MD5 of "1234" as MediatorLogin writes it.
        const string CODE_1234 = "81DC9BDB52D04DC20036DBD8313ED055";

        /// <summary>
        /// Per-test program folder from TestDirs.New, set by Entra; ArquivoGerado searches it.
        /// </summary>
        string dir;
        /// <summary>
        /// Read when the test class is constructed, which xUnit does for each test, so these hold
        /// the socket settings from before the test changed them.
        /// </summary>
        int portaSocket = syncClientSocket.port;
        string ipSocket = syncClientSocket.ipServer;

        /// <summary>Puts back the statics these tests change, for the tests that run after.</summary>
        public void Dispose()
        {
            // Ouvinte and the send tests repoint the socket client, and Entra sets the port to 1,
            // so the captured values are written back.
            syncClientSocket.port = portaSocket;
            syncClientSocket.ipServer = ipSocket;
            Statics.SOMA = 1;
            Configs.impressora_portatil = false;
            // FormPrincipal may still be null if the test never logged in, as in
            // ConsultaDeProdutoNoServidorLeOsCamposDaResposta.
            if (Constantes.FormPrincipal != null) Constantes.FormPrincipal.Visible = false;
        }

        static void Exec(string sql, params object[] valores)
        {
            var ps = valores.Select((v, i) => (object)new SQLiteParameter("@p" + i, v)).ToArray();
            Assert.True(ControladoraBanco.ExecuteNonQuery(sql, ps));
        }

        /// <summary>
        /// Reads the Hashtable filled by ExecuteQuery as rows keyed 0 to Count-1, each a list of
        /// column values in SELECT order; no rows gives an empty list.
        /// </summary>
        static List<List<object>> Linhas(string sql)
        {
            Hashtable ht = new Hashtable();
            ControladoraBanco.ExecuteQuery(sql, ht);
            return Enumerable.Range(0, ht.Count).Select(i => (List<object>)ht[i]).ToList();
        }

        /// <summary>
        /// Program folder with the settings, prod.s3db (one user, one product, competitors if
        /// asked), login through FormLogin, then the main menu's prices option.
        /// </summary>
        void Entra(bool comConcorrente = true)
        {
            // The trailing separator matters because the database path is built by plain
            // concatenation with "prod.s3db".
            dir = TestDirs.New();
            Statics.endereco = dir + Path.DirectorySeparatorChar;
            Constantes.EnderecoPrograma = Statics.endereco;
            File.WriteAllLines(Path.Combine(dir, "config.cfg"), new[] {
                "ipServidor=127.0.0.1", "porta=11001", "exibir_validade=N", "separadorExportacao=;",
                "impressora_portatil=False", "impressora_wireless=False",
                "modulo_notas=False", "modulo_inventario=False", "modulo_precos=True", "modulo_confere_notas=False",
                "somasubstituiNota=1", "somasubstituiInventario=1", "somasubstituiPreco=1", "validaean13=False",
                "cfgean=13", "modulo_padrao=Nenhum" });
            File.WriteAllLines(Path.Combine(dir, "configkeys.cfg"), new[] { "acao=F3", "segundaAcao=F4", "voltar=F1", "avancar=F2" });
            // The module flags are cleared in memory as well, matching the values written to
            // config.cfg.
            Configs.modulo_notas = Configs.modulo_inventario = Configs.modulo_confere_notas = false;
            // Cleared first so that the NotNull assertion after login shows the login itself
            // created the main form.
            Constantes.FormPrincipal = null;
            Statics.SOMA = 1;

            Assert.True(ControladoraBanco.ConectaBancoUltralite(Statics.endereco + "prod.s3db"));
            // User id 7 is the one the tests later expect in the USUARIO, IDCOLETAGEM and user
            // fields of stored rows and exported files.
            Exec("INSERT INTO users (id, nome, code) VALUES (@p0, @p1, @p2)", 7, "ANA", CODE_1234);
            // Price 12.5 is what the screens show as "12,50" and the label prints as "R$ 12,50".
            Exec("INSERT INTO produtos (EAN, DESCR, PRECO, ATUALIZADO) VALUES (@p0, @p1, @p2, @p3)", EAN, "ARROZ 5KG", 12.5m, new DateTime(2024, 5, 1));
            if (comConcorrente)
                Exec("INSERT INTO CONCORRENCIA (ID, NOME, ENDERECO, ATIVO, OBS) VALUES (3, 'MERCADO X', 'RUA A', 1, 'CENTRO')");

            FormLogin login = new FormLogin();
            login.Show();
            // Lets the login form process its pending messages before the fields are filled and
            // after the click.
            Application.DoEvents();
            // Only the password is typed; "1234" corresponds to the stored code of user 7.
            login.TxtSenha.Text = "1234";
            login.BtnEntrar.PerformClick();
            Application.DoEvents();
            Assert.NotNull(Constantes.FormPrincipal);
            // No service or socket server answers on these ports: the checks stay local.
            Constantes.sv.Url = "http://127.0.0.1:1/ISService";
            syncClientSocket.port = 1;

            // Option 3 of the main menu opens the prices menu; the remaining tests choose from
            // that menu through Opcao.
            Constantes.PanelMenu.TxtOpcao.Text = "3";
            Constantes.PanelMenu.BtnOk.PerformClick();
            Assert.True(Constantes.PanelMenuControlPrecos.Visible);
        }

        void Opcao(string opcao)
        {
            // Typing the option and pressing OK is the same path a user takes, so Opcao switches
            // panels exactly as the menu does.
            Constantes.PanelMenuControlPrecos.TxtOpcao.Text = opcao;
            Constantes.PanelMenuControlPrecos.BtnOk.PerformClick();
        }

        /// <summary>Scans a code in the price check as Enter in the code box does.</summary>
        void LePreco(string ean)
        {
            var painel = Constantes.PanelControlePrecos;
            // The mediator is a private field of the PainelPai base class, so it is read by
            // reflection; calling its OnKeyPress with '\r' skips the need for keyboard focus on
            // the text box.
            var mediator = (MediatorControlePrecos)typeof(PainelPai).GetField("mediator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(painel);
            painel.TxtCodigo.Text = ean;
            mediator.OnKeyPress(painel.TxtCodigo, new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// Runs acao while a timer answers the modal dialogs it opens, topmost first: a dialog a
        /// handler takes is handled once (and closed if still open later); any other (a message
        /// box) is answered OK. Returns the captions of the message boxes answered.
        /// </summary>
        static List<string> ComDialogos(Action acao, params Func<Form, bool>[] tratadores)
        {
            // Captions of the forms that no handler took, in the order they were answered.
            var respondidas = new List<string>();
            var tratados = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread, so it still fires while acao is blocked
            // inside a modal dialog's message loop.
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) => {
                // The last modal form in OpenForms is taken as the topmost one; FormLogin is
                // excluded because it stays open behind the main form.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && !(x is FormLogin));
                if (f == null) return;
                // A form already handed to a handler that is still open on a later tick is closed
                // by setting its DialogResult to Cancel, which keeps the test from hanging on it.
                if (tratados.Contains(f)) { f.DialogResult = DialogResult.Cancel; return; }
                tratados.Add(f);
                // Run from the form's loop, not inside the tick: the message boxes a handler opens
                // are then answered by later ticks.
                f.BeginInvoke((Action)(() => {
                    // Handlers are tried in order and the first that returns true takes the form;
                    // when none does, the caption is recorded and the form is closed with OK.
                    if (!tratadores.Any(tr => tr(f))) { respondidas.Add(f.Text); f.DialogResult = DialogResult.OK; f.Close(); }
                }));
            };
            t.Start();
            // The timer is stopped even when acao throws, so that no tick fires into a later test.
            try { acao(); } finally { t.Stop(); t.Dispose(); }
            return respondidas;
        }

        static Func<Form, bool> Quantidade(Action<FormQuantEtiquetas> preenche)
        {
            // The handler takes only a FormQuantEtiquetas, lets the test set the quantity and then
            // confirms, so the label request goes ahead with that value.
            return f => {
                var q = f as FormQuantEtiquetas;
                if (q == null) return false;
                preenche(q);
                q.BtnOk.PerformClick();
                return true;
            };
        }

        static Func<Form, bool> Arquivo(Func<FormEscolhaArquivo, RadioButton> escolha)
        {
            // The handler takes only the file choice dialog, checks the radio button that the test
            // picked (for example RbtSugestao for "#S" or RdEstabelecimento for "#E") and
            // confirms.
            return f => {
                var a = f as FormEscolhaArquivo;
                if (a == null) return false;
                escolha(a).Checked = true;
                a.BtnOk.PerformClick();
                return true;
            };
        }

        string[] ArquivoGerado(string prefixo)
        {
            // Exactly one matching .txt file must exist in the program folder; the test fails on
            // zero or on several.
            string[] arquivos = Directory.GetFiles(dir, prefixo + "*.txt");
            Assert.Single(arquivos);
            return File.ReadAllLines(arquivos[0]);
        }

        [Fact]
        public void PrecoLocalMostraPrecoEEnderecos()
        {
            Entra();
            // The address list is a separate enderecos.s3db in the program folder, holding two
            // rows for the same code.
            using (var con = new SQLiteConnection("Data Source=" + Path.Combine(dir, "enderecos.s3db")))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "CREATE TABLE enderecos (EAN VARCHAR(30), NOME VARCHAR(50)); " +
                    "INSERT INTO enderecos VALUES ('" + EAN + "', 'CORREDOR 1'); INSERT INTO enderecos VALUES ('" + EAN + "', 'DEPOSITO 2');";
                cmd.ExecuteNonQuery();
            }
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            Assert.True(painel.Visible);
            // Local mode, so the price comes from prod.s3db rather than from the server.
            Assert.False(Constantes.PanelMenuControlPrecos.modoRede);

            LePreco(EAN);

            // The price uses a comma decimal separator: 12.5 stored gives "12,50".
            Assert.Equal("12,50", painel.LblPrc.Text);
            Assert.Equal("ARROZ 5KG", painel.LblDescricao.Text);
            Assert.Equal(EAN, painel.LblCodigo.Text);
            // The single label shows the first address; the list opened below shows both addresses
            // in insertion order.
            Assert.Equal("CORREDOR 1", painel.LblNomeEnd.Text);
            Assert.True(painel.BtnEnderecos.Visible);
            painel.BtnEnderecos.PerformClick();
            FormEnderecos ends = Application.OpenForms.OfType<FormEnderecos>().Single();
            Assert.Equal(new[] { "CORREDOR 1", "DEPOSITO 2" }, ends.LbxEnds.Items.Cast<string>());
            ends.Close();

            painel.BtnVoltar.PerformClick();
            Assert.True(Constantes.PanelMenuControlPrecos.Visible);
        }

        [Fact]
        public void CodigoDesconhecidoNaoDeixaPrecoNemEtiqueta()
        {
            Entra();
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            // A known code is scanned first so the labels hold values, which the unknown code must
            // then clear.
            LePreco(EAN);
            // Code 7890000000000 is not in produtos; at least one dialog must come up and be
            // answered.
            var msgs = ComDialogos(() => LePreco("7890000000000"));
            Assert.NotEmpty(msgs);
            Assert.Equal("", painel.LblPrc.Text);
            Assert.Equal("", painel.LblDescricao.Text);
            Assert.Equal("", painel.LblCodigo.Text);

            // With no product shown, "Valor diferente" only warns: no label dialog opens.
            bool abriu = false;
            ComDialogos(() => painel.BtnValorDiferente.PerformClick(), f => abriu |= f is FormQuantEtiquetas);
            Assert.False(abriu);
            // No row was stored, so nothing was queued for label printing.
            Assert.Empty(Linhas("SELECT * FROM etiquetas"));
        }

        [Fact]
        public void EtiquetaPedidaFicaGuardada()
        {
            Entra();
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            LePreco(EAN);

            // The quantity 3 goes through the label dialog and ends up as one stored row.
            ComDialogos(() => painel.BtnValorDiferente.PerformClick(), Quantidade(q => q.SpinQuantidades.Value = 3));

            var linhas = Linhas("SELECT EAN, QTDE, USUARIO FROM etiquetas");
            Assert.Single(linhas);
            Assert.Equal(EAN, linhas[0][0].ToString());
            Assert.Equal("3", linhas[0][1].ToString());
            // USUARIO is the id of the logged-in user, 7.
            Assert.Equal("7", linhas[0][2].ToString());
            Assert.Equal("3", painel.LblQtdEtiquetas.Text);
        }

        /// <summary>
        /// A typed 0 is raised to the minimum 1; a second request for the same product is added
        /// (somasubstituiPreco=1), also after the notes screen has left Statics.SOMA at 0.
        /// </summary>
        [Fact]
        public void QuantidadeZeroViraUmESegundoPedidoSoma()
        {
            Entra();
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            LePreco(EAN);

            // Text "0" is typed rather than Value set, so the check covers the value the dialog
            // reads from the text.
            ComDialogos(() => painel.BtnValorDiferente.PerformClick(), Quantidade(q => q.SpinQuantidades.Text = "0"));
            Assert.Equal("1", Linhas("SELECT QTDE FROM etiquetas")[0][0].ToString());

            Statics.SOMA = 0;
            // Statics.SOMA is 0 here, yet the stored 1 plus the new 2 still gives 3, so the
            // per-module setting decides; exactly one dialog besides the quantity dialog is
            // answered.
            var msgs = ComDialogos(() => painel.BtnValorDiferente.PerformClick(), Quantidade(q => q.SpinQuantidades.Value = 2));
            Assert.Single(msgs);
            Assert.Equal("3", Linhas("SELECT QTDE FROM etiquetas")[0][0].ToString());
            Assert.Equal("3", painel.LblQtdEtiquetas.Text);
        }

        [Fact]
        public void EtiquetaBluetoothChegaNaImpressoraEmDpl()
        {
            Entra();
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            LePreco(EAN);

            // Answers "ready" to the DPL status request (SOH A).
            using (FakePrinter impressora = new FakePrinter(q => q.EndsWith("\u0001A") ? "NNNNNNNN\r" : null))
            {
                // The Bluetooth serial endpoint is pointed at the fake printer's local TCP port.
                Environment.SetEnvironmentVariable("BT_SPP_ENDPOINT", "127.0.0.1:" + impressora.Port);
                // With a portable printer set, the different-price request opens the Bluetooth
                // print window rather than the quantity dialog.
                Configs.impressora_portatil = true;
                Configs.endereco_imp_bluetooth = "00:11:22:33:44:55";
                Configs.pass_imp_bluetooth = "0000";
                try
                {
                    ComDialogos(() => painel.BtnValorDiferente.PerformClick(), f => {
                        var bt = f as BluetoothPrint;
                        if (bt == null) return false;
                        ((Button)bt.Controls["btnPrint"]).PerformClick();
                        return true;
                    });
                }
                finally
                {
                    // Restored in finally so that a failing print does not leave Bluetooth
                    // printing on for later tests.
                    Configs.impressora_portatil = false;
                    Environment.SetEnvironmentVariable("BT_SPP_ENDPOINT", null);
                }
                string recebido = impressora.Received;
                // STX followed by L starts a DPL label format; the "E" on its own line ends it.
                // Between them the code, price and description must appear.
                Assert.Contains("\x02L", recebido);
                Assert.Contains(EAN, recebido);
                Assert.Contains("R$ 12,50", recebido);
                Assert.Contains("ARROZ 5KG", recebido);
                Assert.Contains("\r\nE\r\n", recebido);
            }
            // Printing directly stores no label row.
            Assert.Empty(Linhas("SELECT * FROM etiquetas"));
        }

        /// <summary>With no printer address set, printing shows the failure in the print window.</summary>
        [Fact]
        public void ImpressoraSemEnderecoMostraAFalhaNaJanela()
        {
            Entra();
            Opcao("1");
            var painel = Constantes.PanelControlePrecos;
            LePreco(EAN);
            Configs.impressora_portatil = true;
            // An empty Bluetooth address is set; Dispose turns the portable printer off again.
            Configs.endereco_imp_bluetooth = "";

            string status = null;
            ComDialogos(() => painel.BtnValorDiferente.PerformClick(), f => {
                var bt = f as BluetoothPrint;
                if (bt == null) return false;
                ((Button)bt.Controls["btnPrint"]).PerformClick();
                // The status is read inside the handler, after the click and while the window is
                // still open.
                status = bt.Controls["m_statusTextBox"].Text;
                return true;
            });
            Assert.Contains("Falhou", status);
        }

        [Fact]
        public void PrecoDaConcorrenciaFicaGuardado()
        {
            Entra();
            Opcao("3");
            var lista = Constantes.PanelConcorrencia;
            Assert.True(lista.Visible);
            // Registros reports that the competitor list has rows.
            Assert.True(lista.Registros);
            // Each item is formatted as NOME-ENDERECO(OBS), built from the competitor inserted by
            // Entra.
            Assert.Equal(new[] { "MERCADO X-RUA A(CENTRO)" }, lista.LbxConcorrentes.Items.Cast<string>());
            // The advance key (F2) on the list chooses, as the button does.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista.LbxConcorrentes, new object[] { new KeyEventArgs(Keys.F2) });

            var conf = Constantes.PanelConferenciaConcorrencia;
            Assert.True(conf.Visible);
            conf.TxtCodigo.Text = EAN;
            conf.TxtPreco.Text = "9,99";
            conf.BtnInserir.PerformClick();

            var linhas = Linhas("SELECT EAN, PRECO, IDCONCORRENCIA, IDCOLETAGEM FROM precoconc");
            Assert.Single(linhas);
            Assert.Equal(EAN, linhas[0][0].ToString());
            Assert.Equal(9.99m, Convert.ToDecimal(linhas[0][1]));
            // IDCONCORRENCIA comes from the chosen competitor (3); IDCOLETAGEM is the logged-in
            // user (7).
            Assert.Equal("3", linhas[0][2].ToString());
            Assert.Equal("7", linhas[0][3].ToString());
            Assert.Equal("9,99", conf.LblPreco.Text);
            // The screen echoes the last price and counts the rows collected, here 1.
            Assert.Equal("1", conf.LblTotalColetado.Text);
        }

        [Fact]
        public void SemConcorrentesNaoHaoQueEscolher()
        {
            Entra(comConcorrente: false);
            Opcao("3");
            var lista = Constantes.PanelConcorrencia;
            Assert.True(lista.Visible);
            // With an empty CONCORRENCIA table the list is empty and the choose button is
            // disabled, so the conference panel cannot be reached.
            Assert.False(lista.Registros);
            Assert.Empty(lista.LbxConcorrentes.Items);
            Assert.False(lista.BtnEscolher.Enabled);
            lista.BtnVoltar.PerformClick();
            Assert.True(Constantes.PanelMenuControlPrecos.Visible);
        }

        [Fact]
        public void SugestaoFicaGuardadaESaiNoArquivoS()
        {
            Entra();
            Opcao("4");
            var sug = Constantes.PanelSugestao;
            Assert.True(sug.Visible);
            sug.TxtCodigo.Text = EAN;
            sug.TxtPreco.Text = "4,50";
            // Taken before the click so the exported time can be checked against it.
            DateTime antes = DateTime.Now;
            sug.BtnSugerir.PerformClick();

            var linhas = Linhas("SELECT EAN, SUGESTAO, USUARIOCOLETOR FROM SUGESTAOPRECO");
            Assert.Single(linhas);
            Assert.Equal(4.5m, Convert.ToDecimal(linhas[0][1]));
            sug.BtnVoltar.PerformClick();

            // Option 6 generates files; choosing the suggestion radio writes the "#S" file.
            ComDialogos(() => Opcao("6"), Arquivo(a => a.RbtSugestao));
            // One line with fields EAN;price;time;machine key;user.
            string[] campos = ArquivoGerado("#S").Single().Split(';');
            Assert.Equal(EAN, campos[0]);
            // The screen took "4,50" with a comma, but the file writes the price with a dot and no
            // trailing zero: 4.5.
            Assert.Equal("4.5", campos[1]);
            DateTime data = DateTime.ParseExact(campos[2], "dd.MM.yyyy HH:mm:ss", null);
            // The time format is dd.MM.yyyy HH:mm:ss; two minutes of tolerance allow for slow
            // runs.
            Assert.True(Math.Abs((data - antes).TotalMinutes) < 2);
            Assert.Equal(RegGuid.MachineKey(), campos[3]);
            Assert.Equal("7", campos[4]);
            // The table is emptied once the file is written.
            Assert.Empty(Linhas("SELECT * FROM SUGESTAOPRECO"));
        }

        [Fact]
        public void ArquivoDeEtiquetasLevaAsGuardadasEEsvaziaATabela()
        {
            Entra();
            // Two rows are stored directly, without going through the screens.
            Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 3, 7, '13/12/2026 10:00')", EAN);
            Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES ('7890000000017', 1, 7, '13/12/2026 10:05')");

            ComDialogos(() => Opcao("6"), Arquivo(a => a.RdEstabelecimento));

            // Each line is EAN;QTDE;USUARIO;HORA, in the order the rows were inserted.
            Assert.Equal(new[] { EAN + ";3;7;13/12/2026 10:00", "7890000000017;1;7;13/12/2026 10:05" }, ArquivoGerado("#E"));
            Assert.Empty(Linhas("SELECT * FROM etiquetas"));
        }

        /// <summary>
        /// Sending with no server answering keeps the file and says it was not sent; the next send,
        /// with the server up, goes through.
        /// </summary>
        [Fact]
        public void EnvioSemServidorAvisaFalha()
        {
            Entra();
            Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 2, 7, '13/12/2026 10:00')", EAN);
            // Port 1 from Entra is kept, so nothing listens and the send fails.
            syncClientSocket.ipServer = "127.0.0.1";

            var msgs = ComDialogos(() => Opcao("5"), Arquivo(a => a.RdEstabelecimento));

            // The only dialog answered besides the file choice is the failure warning.
            Assert.Equal(new[] { "Atenção!" }, msgs);
            Assert.Single(ArquivoGerado("#E"));

            // Port 0 lets the server pick a free port, read back through Porta; the server gets
            // its own folder for received files.
            var servidor = new ServidorSocket(0, Path.Combine(dir, "prod.s3db"), TestDirs.New());
            servidor.Start();
            try
            {
                syncClientSocket.port = servidor.Porta;
                // Another label row is stored so that the second send has data.
                Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 3, 7, '13/12/2026 10:05')", EAN);
                Assert.Contains("Oba!", ComDialogos(() => Opcao("5"), Arquivo(a => a.RdEstabelecimento)));
            }
            finally
            {
                servidor.Stop();
            }
        }

        /// <summary>A send whose reply is lost (the server drops the connection) does not spoil the next one.</summary>
        [Fact]
        public void EnvioDepoisDeUmaRespostaPerdidaChegaAoServidor()
        {
            Entra();
            // The listener takes over the client's address and port.
            var ouvinte = Ouvinte();
            // Closes the connection at once, as a server whose read timed out while the user read the prompt.
            var derruba = Task.Run(() => ouvinte.AcceptSocket().Close());
            Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 2, 7, '13/12/2026 10:00')", EAN);
            Assert.Contains("Atenção!", ComDialogos(() => Opcao("5"), Arquivo(a => a.RdEstabelecimento)));
            // Checks that the client really connected, within 10 seconds.
            Assert.True(derruba.Wait(10000));
            ouvinte.Stop();

            string recebidos = TestDirs.New();
            // The real server reuses the listener's port, which syncClientSocket still points to.
            var servidor = new ServidorSocket(syncClientSocket.port, Path.Combine(dir, "prod.s3db"), recebidos);
            servidor.Start();
            try
            {
                Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 3, 7, '13/12/2026 10:05')", EAN);
                Assert.Contains("Oba!", ComDialogos(() => Opcao("5"), Arquivo(a => a.RdEstabelecimento)));
            }
            finally
            {
                servidor.Stop();
            }
            // The file that arrives starts with the row of quantity 3.
            Assert.StartsWith(EAN + ";3;", File.ReadAllText(Directory.GetFiles(recebidos, "#E*").Single()));
        }
            /// <summary>A listener on a free local port, with the socket client pointed at it.</summary>
        static TcpListener Ouvinte()
        {
            // Port 0 lets the system choose a free port; the actual port is read from
            // LocalEndpoint after Start.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            syncClientSocket.ipServer = "127.0.0.1";
            syncClientSocket.port = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            return ouvinte;
        }

        /// <summary>
        /// Answers one request on ouvinte after espera ms and reads the client's "#ck!"; gives the
        /// request received.
        /// </summary>
        static Task<string> Responde(TcpListener ouvinte, string resposta, int espera = 0)
        {
            return Task.Run(() => {
                // Accepts exactly one connection; each call to Responde answers one request.
                using (Socket s = ouvinte.AcceptSocket())
                {
                    var buf = new byte[65536];
                    string msg = "";
                    // A request can arrive in several pieces, so reads are joined until "<EOF>"
                    // appears.
                    while (!msg.Contains("<EOF>"))
                        msg += Encoding.ASCII.GetString(buf, 0, s.Receive(buf));
                    System.Threading.Thread.Sleep(espera);
                    s.Send(Encoding.ASCII.GetBytes(resposta));
                    // One more read takes the client's acknowledgement before the socket is
                    // disposed.
                    s.Receive(buf);
                    return msg;
                }
            });
        }

        /// <summary>A file sent after an online suggestion waits for a reply that takes over a second.</summary>
        [Fact]
        public void EnvioDepoisDeUmaSugestaoOnlineEsperaARespostaLenta()
        {
            Entra();
            var ouvinte = Ouvinte();
            try
            {
                // Network mode sends the suggestion to the server instead of storing it.
                Constantes.PanelMenuControlPrecos.modoRede = true;
                Opcao("4");
                var sug = Constantes.PanelSugestao;
                sug.TxtCodigo.Text = EAN;
                sug.TxtPreco.Text = "4,50";
                var sugestao = Responde(ouvinte, "SUGERIDO;");
                // With no handlers, any dialog the suggestion opens is answered OK.
                ComDialogos(() => sug.BtnSugerir.PerformClick());
                Assert.StartsWith("SUGESTAOPRECO;" + EAN, sugestao.Result);
                sug.BtnVoltar.PerformClick();

                Exec("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES (@p0, 2, 7, '13/12/2026 10:00')", EAN);
                // The reply is held back for 1500 ms, so the send must wait longer than a second.
                var envio = Responde(ouvinte, "SUCESSOARQ;", 1500);
                Assert.Contains("Oba!", ComDialogos(() => Opcao("5"), Arquivo(a => a.RdEstabelecimento)));
                // A file send starts with "RARQUIVO;".
                Assert.StartsWith("RARQUIVO;", envio.Result);
            }
            finally
            {
                Constantes.PanelMenuControlPrecos.modoRede = false;
                ouvinte.Stop();
            }
        }

        /// <summary>
        /// A product found on the server fills price, description, expiry and quantity; a reply that
        /// ends at the expiry leaves the quantity empty.
        /// </summary>
        [Fact]
        public void ConsultaDeProdutoNoServidorLeOsCamposDaResposta()
        {
            // No login is needed, because the socket client is called directly.
            var ouvinte = Ouvinte();
            try
            {
                var consulta = Responde(ouvinte, "Encontrado;" + EAN + ";ARROZ 5KG;12,50;01/05/2027;3");
                // The reply fields are status;EAN;description;price;expiry;quantity. The first
                // reply has six fields, so the quantity reads "3".
                syncClientSocket.EnviaMensagemConsultaProduto(EAN);
                Assert.StartsWith("CONSULTA_PRODUTO;" + EAN, consulta.Result);
                Assert.Equal("3", syncClientSocket.qtde);

                // This reply stops at the expiry, with five fields.
                consulta = Responde(ouvinte, "Encontrado;" + EAN + ";FEIJAO 1KG;8,90;01/06/2027");
                syncClientSocket.EnviaMensagemConsultaProduto(EAN);
                // The static fields now hold the second reply's values, and the quantity is left
                // empty rather than keeping "3".
                Assert.Equal("FEIJAO 1KG", syncClientSocket.Descricao);
                Assert.Equal("8,90", syncClientSocket.preco);
                Assert.Equal("01/06/2027", syncClientSocket.validade);
                Assert.Equal("", syncClientSocket.qtde);
            }
            finally
            {
                ouvinte.Stop();
            }
        }
    }
}
