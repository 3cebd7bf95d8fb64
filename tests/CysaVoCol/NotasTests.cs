/*
 * Exercises the collector's invoice work through its real forms. NotasBase.Entra writes a
 * config.cfg with the notes and invoice-check modules on, opens a fresh SQLite prod.s3db, and
 * builds FormPrincipal, which fills the panels in Constantes. Offline tests then point the service
 * client at a dead port. Helpers press menu options, raise protected control events by reflection,
 * and read and write SQLite through positional @p0, @p1 parameters. Dialogos answers modal windows
 * from a timer and collects their texts. NotasLocaisTests runs offline. NotasOnlineTests shares
 * one ServidorTeste process per class, seeds the Firebird test database through BancoTeste and
 * reads the files the service writes. ConfereNotasTests checks outgoing invoices, locally and
 * through a ServidorSocket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Classes.ConfereNotas;
using CysaVoCol.Forms;
using CysaVoCol.Panels.ControleNotas.Models;
using FirebirdSql.Data.FirebirdClient;
using SocketServer;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Forms;
using UtilsBaseCF12.Panels;
using UtilsBaseCF12.Sockets;
using Xunit;

namespace Tests.CysaVoCol
{
    /// <summary>
    /// The collector's invoice jobs from the notes menu (1) and the invoice check menu (4) as
    /// MediatorPrincipal builds them, on a prod.s3db the program makes and the test fills. Message
    /// boxes are answered by a timer while the job runs.
    /// </summary>
    public abstract class NotasBase : IDisposable
    {
        /// <summary>
        /// The tax ID used inside every access key built by Chave and in the seeded outgoing
        /// invoices and NF_ENTRADA rows.
        /// </summary>
        protected const string CNPJ = "11222333000181";
        protected string dir;
        protected Form principal;

        protected void Entra(bool online)
        {
            // Ends in "/" because the file paths below are built by concatenation.
            dir = TestDirs.New() + "/";
            Statics.endereco = dir;
            Constantes.EnderecoPrograma = dir;
            // Notes and invoice check are on, and the network module is off; the socket test turns
            // it on only for its own run.
            File.WriteAllLines(dir + "config.cfg", new[] { "ipServidor=127.0.0.1", "porta=11001", "exibir_validade=N", "modulo_inventario=False",
                "modulo_precos=False", "modulo_notas=True", "modulo_confere_notas=True", "modulo_rede=False", "somasubstituiNota=1",
                "validaean13=False", "cfgean=13", "modulo_padrao=Nenhum", "empresa=1" });
            File.WriteAllText(dir + "configkeys.cfg", "");
            Assert.True(ControladoraBanco.ConectaBancoUltralite(dir + "prod.s3db"));
            // User 7 is what the notas table records as USERCOL, as the first local test asserts.
            Statics.userid = "7";
            Statics.REGISTRO = "REGNOTAS";
            // A static that the order-of-receipt test sets and then clears, so it is reset for
            // each test.
            Constantes.Nota_cega = false;
            Constantes.splashScreen = new SplashScreen();
            // The previous test's item panel, losing the focus to the new window, may report its
            // code box blank (answered OK).
            Dialogos(() => principal = new FormPrincipal());
            // Nothing in these tests listens on port 1 of the loopback address, so service calls
            // fail and the program works offline.
            if (!online)
                Constantes.sv.Url = "http://127.0.0.1:1/ISService";
            // ModelNota keeps the invoice panel it first saw; each test builds a new main form.
            typeof(ModelNota).GetField("painel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Constantes.PanelInsercaoNF);
        }

        public void Dispose()
        {
            // The order list reloads whenever it is enabled again (under Mono each modal window
            // disables and re-enables the others): the hidden form's list is switched off.
            if (Constantes.PanelORsNFs != null)
                Constantes.PanelORsNFs.Enabled = false;
            // Closing FormPrincipal ends the process: it is hidden and disposed (the item panel's
            // code box, losing the focus, may report itself blank; disposed, it cannot do so later).
            Dialogos(() => { principal.Visible = false; principal.Dispose(); });
            // Closes the SQLite connection so the next test's Entra opens its own prod.s3db in a
            // new folder.
            ControladoraBanco.FechaConexaoBanco();
        }

        protected static void Opcao(PanelMenuPai menu, string opcao)
        {
            // Types the option and presses OK, the way a user picks from a menu panel.
            menu.TxtOpcao.Text = opcao;
            menu.BtnOk.PerformClick();
        }

        protected static void Evento(Control c, string metodo, EventArgs e)
        {
            // On* methods of Control are protected, so they are invoked by reflection; this runs
            // every handler attached to the event.
            typeof(Control).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        protected static void Enter(Control c)
        {
            // A carriage-return key press, which the panels treat as Enter.
            Evento(c, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        protected static List<List<object>> Linhas(string sql, params object[] valores)
        {
            // ExecuteQuery fills the table with row index keys 0 to n-1, each holding a
            // List<object> of column values; rows are read back in index order.
            Hashtable ht = new Hashtable();
            ControladoraBanco.ExecuteQuery(sql, ht, valores.Select((v, i) => (object)new SQLiteParameter("@p" + i, v)).ToArray());
            return Enumerable.Range(0, ht.Count).Select(i => (List<object>)ht[i]).ToList();
        }

        protected static void Exec(string sql, params object[] valores)
        {
            // The assertion stops the test at once if a seed or update statement fails.
            Assert.True(ControladoraBanco.ExecuteNonQuery(sql, valores.Select((v, i) => (object)new SQLiteParameter("@p" + i, v)).ToArray()));
        }

        /// <summary>
        /// Runs acao while a timer answers the modal windows it opens: a message box gets the
        /// answer responde gives for its text (OK when null), a window the handler trata takes is
        /// handled once and closed when it is topmost again. Returns the texts of the message boxes.
        /// </summary>
        internal static List<string> Dialogos(Action acao, Func<string, DialogResult?> responde = null, Func<Form, bool> trata = null)
        {
            var textos = new List<string>();
            var tratados = new HashSet<Form>();
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) => {
                // The last open modal form is taken as the topmost one, the window currently
                // blocking the code.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null) return;
                // A window that trata already handled is closed once it is topmost again, that is,
                // after the boxes it opened have been answered.
                if (tratados.Contains(f)) { f.Close(); return; }
                // The timer is paused while one window is handled so a tick cannot re-enter while
                // responde or trata runs; the finally block restarts it.
                t.Stop();
                try {
                    if (trata != null && trata(f)) { tratados.Add(f); return; }
                    // The collected text is the title plus every non-empty private string field of
                    // the form, so tests can match the message whichever field holds it.
                    string texto = f.Text + "|" + string.Join("|", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(c => c.FieldType == typeof(string)).Select(c => (string)c.GetValue(f)).Where(v => !string.IsNullOrEmpty(v)));
                    textos.Add(texto);
                    // Setting DialogResult closes the modal form; a null from responde, or no
                    // responde at all, means OK.
                    f.DialogResult = (responde == null ? null : responde(texto)) ?? DialogResult.OK;
                } finally { t.Start(); }
            };
            t.Start();
            try { acao(); } finally { t.Stop(); t.Dispose(); }
            return textos;
        }

        /// <summary>A valid 44-digit access key with the test CNPJ and the given number.</summary>
        protected static string Chave(string numero)
        {
            // 6 + 14 + 5 + 9 + 1 + 8 = 43 digits go to Statics.ValidaChaveNfe; for example, numero
            // "1234" becomes 000001234, the number the first local test expects in the notas row.
            return Statics.ValidaChaveNfe("352401" + CNPJ + "55001" + numero.PadLeft(9, '0') + "1" + "12345678");
        }

        /// <summary>Menu 1, option 1: the invoice header by access key.</summary>
        protected void NovaNota(string chave)
        {
            // Main menu option 1, then notes menu option 1, reaches the invoice panel. Enter on
            // the key fills the header, and Avancar stores the invoice and opens the item panel.
            Opcao(Constantes.PanelMenu, "1");
            Opcao(Constantes.PanelMenuNotasEntrada, "1");
            var nf = Constantes.PanelInsercaoNF;
            Assert.True(nf.Visible);
            nf.TxtCodBarras.Text = chave;
            Enter(nf.TxtCodBarras);
            nf.BtnAvancar.PerformClick();
        }

        /// <summary>A code read in the item panel (leaving the code box) and a quantity with Enter.</summary>
        protected static void Conta(string ean, string qtde)
        {
            var p = Constantes.PanelInsercaoProduto;
            p.TxtCodigo.Text = ean;
            // Losing the focus makes the item panel look the code up; with a null quantity, the
            // helper stops after the lookup.
            Evento(p.TxtCodigo, "OnLostFocus", EventArgs.Empty);
            if (qtde == null) return;
            p.TxtQuant.Text = qtde;
            Enter(p.TxtQuant);
        }

        protected static string Unico()
        {
            // The tail of the current tick count, after its first eight digits; callers cut or pad
            // it into numbers, EANs and keys that differ from earlier runs' rows.
            return DateTime.Now.Ticks.ToString().Substring(8);
        }
    }

    /// <summary>The invoice jobs that run without the service (the program is offline).</summary>
    [Collection("Statics")]
    public class NotasLocaisTests : NotasBase
    {
        /// <summary>
        /// Both products are seeded into the local produtos table by the constructor, so they are
        /// known offline.
        /// </summary>
        const string ARROZ = "7891000100103", FEIJAO = "7896006716112";

        public NotasLocaisTests()
        {
            Entra(false);
            Exec("INSERT INTO produtos (EAN, DESCR, DECIMAIS) VALUES (@p0, 'ARROZ 5KG', 0)", ARROZ);
            Exec("INSERT INTO produtos (EAN, DESCR, DECIMAIS) VALUES (@p0, 'FEIJAO 1KG', 0)", FEIJAO);
        }

        [Fact]
        public void NotaPelaChaveDeAcessoFicaGravadaEAbreOsItens()
        {
            string chave = Chave("1234");
            NovaNota(chave);

            // Exactly one stored invoice row is expected: the key, the tax ID, the number padded
            // to 9 digits and user 7.
            var nota = Linhas("SELECT CHAVE, CNPJ, NUMERO, USERCOL FROM notas").Single();
            Assert.Equal(new object[] { chave, CNPJ, "000001234", "7" }, nota.Select(c => c.ToString()).ToArray());
            Assert.True(Constantes.PanelInsercaoProduto.Visible);
            Assert.Equal("Nota: 000001234", Constantes.FormPrincipal.Text);
        }

        [Fact]
        public void ChaveDeTamanhoErradoEhRecusadaENadaEhGravado()
        {
            Opcao(Constantes.PanelMenu, "1");
            Opcao(Constantes.PanelMenuNotasEntrada, "1");
            var nf = Constantes.PanelInsercaoNF;
            // Dropping the first digit leaves a key one digit short, which the panel rejects on
            // Enter.
            nf.TxtCodBarras.Text = Chave("55").Substring(1);

            var textos = Dialogos(() => Enter(nf.TxtCodBarras));

            Assert.Contains(textos, t => t.Contains("tamanho incorreto"));
            // The header's tax ID stays empty and no invoice is stored.
            Assert.Equal("", nf.TxtCnpj.Text);
            Assert.Empty(Linhas("SELECT * FROM notas"));
            Assert.True(nf.Visible);
        }

        [Fact]
        public void ItemSubstituidoEItemApagadoNaListaDaNota()
        {
            NovaNota(Chave("77"));
            Conta(ARROZ, "5");
            Conta(FEIJAO, "2");
            // One row per counted product.
            Assert.Equal(2, Linhas("SELECT * FROM produtosNota").Count);

            // Under Mono the empty code box, losing the focus, still reports itself blank (answered OK).
            Dialogos(() => Constantes.PanelInsercaoProduto.BtnProdutosNota.PerformClick());
            var lista = Constantes.PanelListaProdutosNota;
            Assert.True(lista.Visible);
            Assert.Equal(2, lista.Nota.itens.Length);

            // Replace the rice's 5 by 3: the item panel opens in edit mode and saving goes back to the list.
            lista.DtProdutos.CurrentRowIndex = 0;
            lista.BtnSubstituir.PerformClick();
            var p = Constantes.PanelInsercaoProduto;
            Assert.Equal("Substituir", p.BtnAvancar.Text);
            p.TxtQuant.Text = "3";
            Enter(p.TxtQuant);
            Assert.True(lista.Visible);
            // The stored quantity becomes 3, replacing the 5 rather than adding to it.
            Assert.Equal(3m, Convert.ToDecimal(Linhas("SELECT QUANT FROM produtosNota WHERE EAN = @p0", ARROZ).Single()[0]));

            // Delete the beans, confirming the question.
            lista.DtProdutos.CurrentRowIndex = 1;
            // Yes answers only the delete question, whose text names the EAN; any other box gets
            // OK.
            var textos = Dialogos(() => lista.BtnCancelar.PerformClick(), t => t.Contains("excluir") ? DialogResult.Yes : (DialogResult?)null);
            Assert.Contains(textos, t => t.Contains("excluir") && t.Contains(FEIJAO));

            Assert.Equal(new[] { ARROZ }, Linhas("SELECT EAN FROM produtosNota").Select(l => l[0].ToString()).ToArray());
            // The in-memory invoice shown by the list loses the item too.
            Assert.Equal(new[] { ARROZ }, lista.Nota.itens.Select(i => i.ean).ToArray());
        }

        /// <summary>Updating an invoice's items rewrites the ones already stored and stores the new ones.</summary>
        [Fact]
        public void NotaAtualizadaSubstituiOsItensGuardadosEGuardaOsNovos()
        {
            string chave = Chave("66");
            NovaNota(chave);
            Conta(ARROZ, "5");
            // Loads the stored invoice with its items; one item is then changed and a new one is
            // appended in memory only.
            var nota = ModelNota.BuscaNota(chave, "000000066", CNPJ);
            nota.itens[0].qtde = 7;
            nota.itens = nota.itens.Concat(new[] { new global::CysaVoCol.SvcIs.Item { ean = FEIJAO, qtde = 2 } }).ToArray();

            Assert.True(ModelNota.UpdtItensNota(nota));

            // Ordered by ID: the rice row is rewritten to 7, and the beans come after it as a new
            // row.
            Assert.Equal(new[] { ARROZ + "=7", FEIJAO + "=2" },
                Linhas("SELECT EAN, QUANT FROM produtosNota ORDER BY ID").Select(l => l[0] + "=" + Convert.ToDecimal(l[1]).ToString("0")).ToArray());
        }

        [Fact]
        public void CodigoNaoCadastradoPedeNovaLeituraENaoContaONovo()
        {
            NovaNota(Chave("88"));
            var p = Constantes.PanelInsercaoProduto;

            // A null quantity makes Conta only read the code, so the unknown-code path runs alone.
            var textos = Dialogos(() => Conta("7890000000009", null));

            Assert.Contains(textos, t => t.Contains("não cadastrado"));
            // The code box is cleared for a new read, the description shows the message, and
            // nothing is counted.
            Assert.Equal("", p.TxtCodigo.Text);
            Assert.Equal("não cadastrado", p.LblDescricao.Text);
            Assert.Empty(Linhas("SELECT * FROM produtosNota"));
        }
    }

    /// <summary>
    /// The jobs that talk to GarreNix's service (its FormServidor, on the test Firebird database) at
    /// 127.0.0.1.
    /// </summary>
    [Collection("Statics")]
    public class NotasOnlineTests : NotasBase, IClassFixture<NotasOnlineTests.Servidor>
    {
        /// <summary>The service window in a process of its own (tests/ServidorTeste), up when it answers Test().</summary>
        public class Servidor : IDisposable
        {
            /// <summary>
            /// Writes settings.ini pointing at the test Firebird database; the folder is passed to
            /// ServidorTeste and is where the received files are looked for.
            /// </summary>
            public readonly string Pasta = BancoTeste.ConfiguraSettings();
            readonly Process processo;

            public Servidor()
            {
                string programa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServidorTeste.exe");
                // Started under mono, with the program path and the folder quoted as two
                // arguments.
                processo = Process.Start(new ProcessStartInfo("mono", "\"" + programa + "\" \"" + Pasta + "\"") { UseShellExecute = false });
                // A separate service client with a 3 s timeout, its default address changed from
                // localhost to 127.0.0.1.
                var sv = new global::CysaVoCol.SvcIs.ISService { Timeout = 3000 };
                sv.Url = sv.Url.Replace("localhost", "127.0.0.1");
                // Polls every 500 ms. A WebException means the service is not answering yet. The
                // assertion fails once 60 s pass or the process has exited.
                for (DateTime fim = DateTime.Now.AddSeconds(60); ; System.Threading.Thread.Sleep(500))
                {
                    try { if (sv.Test() == "200") break; } catch (System.Net.WebException) { }
                    Assert.True(DateTime.Now < fim && !processo.HasExited, "o serviço não abriu");
                }
            }

            public void Dispose()
            {
                // The process is killed and awaited so it is gone before the fixture's next user
                // starts.
                processo.Kill();
                processo.WaitForExit();
            }
        }

        readonly Servidor servidor;

        public NotasOnlineTests(Servidor servidor)
        {
            this.servidor = servidor;
            // Entra(true) keeps the default service address, so the program must find the service
            // online.
            Entra(true);
            Assert.True(Constantes.online);
        }

        string Produto(string descricao)
        {
            // "789" plus ten digits makes a 13-digit EAN.
            string ean = "789" + Unico().PadLeft(10, '0');
            // The product exists only in Firebird's PRODUTO table, with its IDPROD taken from a
            // second Unico call.
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO, QTDE, DECIMAIS, EMPRESA) VALUES (@p0, @p1, @p2, 1, 1, 0, 1)",
                long.Parse(Unico()), ean, descricao);
            return ean;
        }

        string Recebido(string nome)
        {
            // The service stores received files under its folder, then the REGISTRO name, then
            // Notas.
            return Path.Combine(servidor.Pasta, Statics.REGISTRO, "Notas", nome);
        }

        [Fact]
        public void DoisItensContadosEFinalizadosChegamAoServicoNumXml()
        {
            string arroz = Produto("ARROZ ONLINE"), feijao = Produto("FEIJAO ONLINE");
            string chave = Chave(Unico().Substring(1));
            NovaNota(chave);
            // An empty list means counting showed no message box.
            Assert.Empty(Dialogos(() => Conta(arroz, "4")));
            Assert.Empty(Dialogos(() => Conta(feijao, "6")));
            // The rice's lot has an expiry date, which the file carries as venc.
            Exec("UPDATE LOTES SET VALIDADE = @p0 WHERE ID_PROD_NF = (SELECT ID FROM produtosNota WHERE EAN = @p1)", new DateTime(2027, 3, 5).ToOADate(), arroz);

            // Yes answers the send question; the last box must report success.
            var textos = Dialogos(() => Constantes.PanelInsercaoProduto.BtnVoltar.PerformClick(),
                t => t.Contains("enviar a nota") ? DialogResult.Yes : (DialogResult?)null);

            Assert.Contains("Enviado com sucesso", textos.Last());
            // The received file is deserialized as a List<Model.Nota> to compare the key, items
            // and expiry date.
            List<Model.Nota> notas = (List<Model.Nota>)new System.Xml.Serialization.XmlSerializer(typeof(List<Model.Nota>))
                .Deserialize(new StringReader(File.ReadAllText(Recebido(chave + ".xml"))));
            Assert.Equal(chave, notas.Single().chave);
            // Sorted, so the order of the items in the file does not matter.
            Assert.Equal(new[] { arroz + "=4", feijao + "=6" }, notas.Single().itens.Select(i => i.ean + "=" + (int)i.qtde).OrderBy(x => x).ToArray());
            Assert.Equal(new DateTime(2027, 3, 5), notas.Single().itens.Single(i => i.ean == arroz).validade);
            Assert.True(Constantes.PanelInsercaoNF.Visible);
        }

        [Fact]
        public void ProdutoQueSoOColetorTemEhContadoComSeuCodigo()
        {
            string ean = "789" + Unico().PadLeft(10, '0');
            // This product exists only in the collector's SQLite table, not in Firebird.
            Exec("INSERT INTO produtos (EAN, DESCR, DECIMAIS) VALUES (@p0, 'SO NO COLETOR', 0)", ean);
            NovaNota(Chave(Unico().Substring(1)));

            Assert.Empty(Dialogos(() => Conta(ean, "3")));

            Assert.Equal(3m, Convert.ToDecimal(Linhas("SELECT QUANT FROM produtosNota WHERE EAN = @p0", ean).Single()[0]));
        }

        [Fact]
        public void OrdemDeRecebimentoListadaEscolhidaContadaEEncerrada()
        {
            string ean = Produto("OLEO OR");
            string numor = Unico().Substring(2);
            // A receiving order with status 0, an entry invoice linked to it by IDOR, and one item
            // with quantity 10.
            BancoTeste.Executa("INSERT INTO RCB$ORDEMRECEBIMENTO (NUMOR, STATUS, FORNECEDOR) VALUES (@p0, 0, 'FORNECEDOR OR')", numor);
            long idor = Convert.ToInt64(BancoTeste.Valor("SELECT ID FROM RCB$ORDEMRECEBIMENTO WHERE NUMOR = @p0", numor));
            string chave = Chave(numor);
            BancoTeste.Executa("INSERT INTO NF_ENTRADA (CHAVE, DOC, NUMERO, SERIE, DTENTRADA, IDOR) VALUES (@p0, @p1, @p2, '1', CURRENT_DATE, @p3)", chave, CNPJ, numor, idor);
            long idnf = Convert.ToInt64(BancoTeste.Valor("SELECT ID FROM NF_ENTRADA WHERE CHAVE = @p0", chave));
            BancoTeste.Executa("INSERT INTO NF_ENTRADA_ITEM (IDNF, EAN, QTDE) VALUES (@p0, @p1, 10)", idnf, ean);

            Opcao(Constantes.PanelMenu, "1");
            Opcao(Constantes.PanelMenuNotasEntrada, "2");
            var ors = Constantes.PanelORsNFs;
            Assert.True(ors.Visible);
            // Opening the order list copied the order into the collector's ORDEM_RECEBIMENTO
            // table.
            Assert.Equal(numor, Linhas("SELECT NUMERO FROM ORDEM_RECEBIMENTO WHERE ID = @p0", idor).Single()[0].ToString());
            // Matched on the number followed by a space, so an order whose number merely starts
            // with these digits is not taken.
            int indice = ors.Panel1.Controls.Cast<Control>().ToList().FindIndex(c => ((global::CysaVoCol.Panels.ItemListPanel)c).Text1.StartsWith(numor + " "));
            ors.SelectIndex(indice);

            ors.BtnEscolher.PerformClick();

            Assert.True(Constantes.PanelInsercaoProduto.Visible);
            // Choosing the order starts a blind count, moves the order to status 1, and copies the
            // invoice quantity 10 into PRODUTOS_NOTA_CEGA.
            Assert.True(Constantes.Nota_cega);
            Assert.Equal(1, Convert.ToInt32(BancoTeste.Valor("SELECT STATUS FROM RCB$ORDEMRECEBIMENTO WHERE ID = @p0", idor)));
            Assert.Equal("10", Linhas("SELECT QTDE_NF FROM PRODUTOS_NOTA_CEGA WHERE IDOR = @p0 AND EAN_NF = @p1", idor, ean).Single()[0].ToString());

            Assert.Empty(Dialogos(() => Conta(ean, "10")));
            Assert.Equal(10m, Convert.ToDecimal(Linhas("SELECT QUANT FROM produtosNota WHERE IDOR = @p0 AND EAN = @p1", idor, ean).Single()[0]));

            // Yes answers the question about closing the order; the order ends with status 2 and
            // the blind-count flag cleared.
            var textos = Dialogos(() => Constantes.PanelInsercaoProduto.BtnVoltar.PerformClick(),
                t => t.Contains("encerrar") ? DialogResult.Yes : (DialogResult?)null);

            Assert.Contains(textos, t => t.Contains("O.R. Finalizada"));
            Assert.Equal(2, Convert.ToInt32(BancoTeste.Valor("SELECT STATUS FROM RCB$ORDEMRECEBIMENTO WHERE ID = @p0", idor)));
            // The order's counts go up as OR<number>(n).xml.
            Assert.Contains(Directory.GetFiles(Recebido("")), f => Path.GetFileName(f).StartsWith("OR" + numor));
            Assert.False(Constantes.Nota_cega);
        }

        [Fact]
        public void NotasDoDiaEnviadasPeloFormularioDeData()
        {
            string ean = Produto("CAFE DIA");
            var chaves = new List<string>();
            // Two invoices with the same product, counted 1 and 2, each finished without sending.
            foreach (string qtde in new[] { "1", "2" })
            {
                string chave = Chave(Unico().Substring(1));
                chaves.Add(chave);
                NovaNota(chave);
                Assert.Empty(Dialogos(() => Conta(ean, qtde)));
                // Finished without sending, back to the notes menu.
                Dialogos(() => Constantes.PanelInsercaoProduto.BtnVoltar.PerformClick(), t => t.Contains("enviar a nota") ? DialogResult.No : (DialogResult?)null);
                Constantes.PanelInsercaoNF.BtnVoltar.PerformClick();
                Assert.True(Constantes.PanelMenuNotasEntrada.Visible);
            }

            // Option 3 opens FormDataSelecao, which trata handles by pressing Enviar from inside
            // that window.
            var textos = Dialogos(() => Opcao(Constantes.PanelMenuNotasEntrada, "3"), null, f => {
                var data = f as FormDataSelecao;
                if (data == null) return false;
                // Clicked from the window's own loop, so its message boxes are answered too.
                data.BeginInvoke(new Action(data.BtnEnviar.PerformClick));
                return true;
            });

            Assert.Contains(textos, t => t.Contains("2 Notas Enviadas"));
            // The day's file is named after today's date as yyyyMMdd.xml.
            Assert.Contains(ean, File.ReadAllText(Recebido(DateTime.Now.ToString("yyyyMMdd") + ".xml")));
            // Each invoice of the day's file is imported with its item.
            var importadas = BancoTeste.Linhas("SELECT N.CHAVE, R.EAN, R.QTDE FROM NF_COLETOR N JOIN R54_COLETOR R ON R.IDNF_COLETOR = N.ID WHERE N.CHAVE IN (@p0, @p1) ORDER BY R.QTDE", chaves[0], chaves[1]);
            Assert.Equal(new[] { chaves[0] + ";" + ean + ";1", chaves[1] + ";" + ean + ";2" },
                importadas.Select(l => l[0] + ";" + l[1] + ";" + (int)(decimal)l[2]).ToArray());
        }
    }

    /// <summary>The outgoing invoice check (menu 4): choosing the invoice locally or through the socket server, and checking its items.</summary>
    [Collection("Statics")]
    public class ConfereNotasTests : NotasBase
    {
        const string ARROZ = "7891000100103", FEIJAO = "7896006716112";

        /// <summary>
        /// Seeds invoice 500, with rice 2 and beans 1 (the beans are not in produtos), and invoice
        /// 501 with no items, both of type TIPO_JANELA. It then opens menu 4, option 1.
        /// </summary>
        public ConfereNotasTests()
        {
            Entra(false);
            Exec("INSERT INTO produtos (EAN, DESCR, DECIMAIS) VALUES (@p0, 'ARROZ 5KG', 0)", ARROZ);
            Exec("INSERT INTO notas_saida (numero, cnpj, temporaria, tipo_registro) VALUES ('500', @p0, 'FALSE', @p1)", CNPJ, ConstantesConfereNota.TIPO_JANELA);
            Exec("INSERT INTO itens_notas_saida (numeronota, ean, qtde) VALUES ('500', @p0, 2)", ARROZ);
            Exec("INSERT INTO itens_notas_saida (numeronota, ean, qtde) VALUES ('500', @p0, 1)", FEIJAO);
            Exec("INSERT INTO notas_saida (numero, cnpj, temporaria, tipo_registro) VALUES ('501', @p0, 'FALSE', @p1)", CNPJ, ConstantesConfereNota.TIPO_JANELA);
            Opcao(Constantes.PanelMenu, "4");
            Opcao(Constantes.PanelMenuConfereNotas, "1");
            Assert.True(Constantes.PanelEscolherNotasSeparacao.Visible);
        }

        void Escolhe500()
        {
            var escolhe = Constantes.PanelEscolherNotasSeparacao;
            escolhe.TxtNumero.Text = "500";
            escolhe.BtnBuscar.PerformClick();
            escolhe.BtnSelecionar.PerformClick();
            Assert.True(Constantes.PanelSepararItensNota.Visible);
        }

        static List<string> Separa(string ean, string qtde)
        {
            var p = Constantes.PanelSepararItensNota;
            p.TxtCodigo.Text = ean;
            p.TxtQtd.Text = qtde;
            return Dialogos(() => Enter(p.TxtQtd));
        }

        [Fact]
        public void NotaDeSaidaLocalEscolhidaComSeusItens()
        {
            Escolhe500();

            Assert.Equal("500", ConstantesConfereNota.notaAtual.numero);
            Assert.Equal(CNPJ, ConstantesConfereNota.notaAtual.cnpj);
            // The beans have no description because they are missing from produtos. The total 3 is
            // 2 + 1.
            Assert.Equal(new[] { ARROZ + ":ARROZ 5KG:2", FEIJAO + "::1" },
                ConstantesConfereNota.notaAtual.itens.Select(i => i.ean + ":" + i.descricao + ":" + i.qtde).ToArray());
            Assert.Equal("3", Constantes.PanelSepararItensNota.LblTotal.Text);

            // With the tax ID as well, the number still decides which of its invoices is chosen.
            Constantes.PanelSepararItensNota.BtnVoltar.PerformClick();
            var escolhe = Constantes.PanelEscolherNotasSeparacao;
            escolhe.TxtCnpj.Text = CNPJ;
            escolhe.TxtNumero.Text = "501";
            escolhe.BtnBuscar.PerformClick();
            escolhe.BtnSelecionar.PerformClick();
            Assert.Equal("501", ConstantesConfereNota.notaAtual.numero);
        }

        [Fact]
        public void NotaDeSaidaAchadaPeloServidorDeSocket()
        {
            // A separate SQLite file is the socket server's database, built with the table
            // statements from Statics.
            string dados = TestDirs.New() + "/servidor.s3db";
            using (var con = new SQLiteConnection("Data Source=" + dados + ";Version=3;"))
            {
                con.Open();
                foreach (string sql in new[] { Statics.TBL_PRODUTOS, Statics.TBL_NOTAS_SAIDA, Statics.TBL_ITENS_NOTAS_SAIDA,
                    "INSERT INTO produtos (EAN, DESCR) VALUES ('" + FEIJAO + "', 'FEIJAO 1KG')",
                    "INSERT INTO notas_saida (numero, cnpj, temporaria, tipo_registro) VALUES ('900', '" + CNPJ + "', 'FALSE', " + ConstantesConfereNota.TIPO_JANELA + ")",
                    "INSERT INTO itens_notas_saida (numeronota, ean, qtde) VALUES ('900', '" + FEIJAO + "', 4)",
                    "INSERT INTO notas_saida (numero, cnpj, temporaria, tipo_registro) VALUES ('901', '" + CNPJ + "', 'FALSE', " + ConstantesConfereNota.TIPO_JANELA + ")" })
                    new SQLiteCommand(sql, con).ExecuteNonQuery();
            }
            // Given port 0, the server's actual Porta is read back for the client.
            var servidorSocket = new ServidorSocket(0, dados, TestDirs.New());
            servidorSocket.Start();
            // With the network module on, the search goes through the socket server; the finally
            // block turns it off again.
            Configs.modulo_rede = true;
            syncClientSocket.ipServer = "127.0.0.1";
            syncClientSocket.port = servidorSocket.Porta;
            var escolhe = Constantes.PanelEscolherNotasSeparacao;
            try
            {
                escolhe.TxtPedido.Text = "900";
                escolhe.BtnBuscar.PerformClick();

                Assert.True(Constantes.PanelSepararItensNota.Visible);
                Assert.Equal("900", ConstantesConfereNota.notaAtual.numero);
                Assert.Equal(CNPJ, ConstantesConfereNota.notaAtual.cnpj);
                Assert.Equal(FEIJAO + ":FEIJAO 1KG:4", string.Join(";", ConstantesConfereNota.notaAtual.itens.Select(i => i.ean + ":" + i.descricao + ":" + i.qtde)));
                // The invoice copied from the server is stored locally with temporaria true.
                Assert.True(Convert.ToBoolean(Linhas("SELECT temporaria FROM notas_saida WHERE numero = '900'").Single()[0]));

                // The count is kept with the invoice, and a second search carries on with it.
                Assert.Empty(Separa(FEIJAO, "1"));
                // The count is kept in QTDE_lida, and a second search of 900 comes back with 1
                // already checked.
                Assert.Equal(1m, Convert.ToDecimal(Linhas("SELECT QTDE_lida FROM itens_notas_saida WHERE numeronota = '900' AND ean = @p0", FEIJAO).Single()[0]));
                Constantes.PanelSepararItensNota.BtnVoltar.PerformClick();
                escolhe.TxtPedido.Text = "900";
                Assert.Empty(Dialogos(() => escolhe.BtnBuscar.PerformClick()));
                Assert.True(Constantes.PanelSepararItensNota.Visible);
                Assert.Equal(1m, ConstantesConfereNota.notaAtual.itens.Single().qtdeConferida);

                // A tax ID with two invoices on the server lists both to choose from.
                Constantes.PanelSepararItensNota.BtnVoltar.PerformClick();
                escolhe.TxtCnpj.Text = CNPJ;
                escolhe.BtnBuscar.PerformClick();
                // Row 1, column 1 of the grid holds 901, the second invoice with that tax ID.
                Assert.Equal("901", escolhe.DtGridNotas[1, 1].ToString());
                escolhe.DtGridNotas.CurrentRowIndex = 1;
                escolhe.BtnSelecionar.PerformClick();
                Assert.Equal("901", ConstantesConfereNota.notaAtual.numero);
            }
            finally
            {
                Configs.modulo_rede = false;
                servidorSocket.Stop();
            }
        }

        [Fact]
        public void ItensConferidosAteCompletarANota()
        {
            Escolhe500();

            // Two reads of 1 bring the rice to its 2 without a completion or excess message.
            Assert.DoesNotContain(Separa(ARROZ, "1").Concat(Separa(ARROZ, "1")), t => t.Contains("conferida") || t.Contains("maior"));
            // The last missing item completes the invoice, which returns to the choose panel.
            var textos = Separa(FEIJAO, "1");

            Assert.Contains(textos, t => t.Contains("Nota 500 conferida"));
            // Ordered by id: rice 2, beans 1.
            Assert.Equal(new[] { "2", "1" }, Linhas("SELECT QTDE_lida FROM itens_notas_saida ORDER BY id").Select(l => Convert.ToDecimal(l[0]).ToString()).ToArray());
            Assert.True(Constantes.PanelEscolherNotasSeparacao.Visible);
        }

        [Fact]
        public void ItemEditadoPelaListaTemAContagemSubstituida()
        {
            Escolhe500();
            Separa(ARROZ, "1");

            Constantes.PanelSepararItensNota.BtnItensNota.PerformClick();
            var lista = Constantes.PanelListarProdutosSeparacao;
            Assert.True(lista.Visible);
            // Column 2 of the first row shows the rice's count of 1.
            Assert.Equal("1", lista.DtProdutos[0, 2].ToString());
            lista.DtProdutos.CurrentRowIndex = 0;
            lista.BtnEditar.PerformClick();
            Assert.True(Constantes.PanelSepararItensNota.Visible);
            Assert.Equal(ARROZ, Constantes.PanelSepararItensNota.TxtCodigo.Text);

            // The new 2 replaces the earlier 1 rather than adding to it, so 2 is stored, not 3.
            Constantes.PanelSepararItensNota.TxtQtd.Text = "2";
            Enter(Constantes.PanelSepararItensNota.TxtQtd);

            Assert.Equal(2m, Convert.ToDecimal(Linhas("SELECT QTDE_lida FROM itens_notas_saida WHERE ean = @p0", ARROZ).Single()[0]));
        }

        [Fact]
        public void QuantidadeAlemDaNotaEhRecusada()
        {
            Escolhe500();

            // 3 is more than the invoice's 2, so the count is refused.
            var textos = Separa(ARROZ, "3");

            Assert.Contains(textos, t => t.Contains("maior que a da nota"));
            Assert.Equal(0m, ConstantesConfereNota.notaAtual.itens[0].qtdeConferida);
            // QTDE_lida was never written, so it reads back as an empty string.
            Assert.Equal("", Linhas("SELECT QTDE_lida FROM itens_notas_saida WHERE ean = @p0", ARROZ).Single()[0].ToString());
            Assert.True(Constantes.PanelSepararItensNota.Visible);
        }
    }
}
