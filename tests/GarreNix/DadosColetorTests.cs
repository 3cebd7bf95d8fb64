/*
 * Tests the data transfers between the desktop database and the collector. Files that the
 * collector leaves in its program folder are pulled on connection and imported into Firebird
 * tables. Menu jobs push products, inventories and receiving orders to the collector's SQLite
 * prod.s3db, or print, list or clear its data. Each test has its own guid and numeric id, used in
 * the registration row, EAN prefixes and keys, so rows left in the shared test database by other
 * runs do not match its queries. A background thread answers the message boxes and keeps their
 * texts, and Conecta waits for the message that ends the download before the test checks tables
 * and files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarreNix.Classes;
using GarreNix.Forms.Banco;
using GarreNix.Forms.Principal;
using Utils12;
using Xunit;

namespace Tests.GarreNixTests
{
    /// <summary>
    /// The data jobs between the database and the collector, as FormPrincipal's menu and the device's
    /// connection run them (MediatorPrincipal and the Banco mediators). The collector is the RAPI
    /// stand-in's folder (RAPI_DEVICE_DIR) with its program folder \CysaVo\ registered in IS$COLETORES;
    /// the database is the Firebird test server.
    /// </summary>
    [Collection("Statics")]
    public class DadosColetorTests : IDisposable
    {
        /// <summary>
        /// Answers the message boxes the jobs show on any thread (Mono's MessageBox blocks): keeps each
        /// text and closes the box with Yes / OK.
        /// </summary>
        private sealed class Mensagens : IDisposable
        {
            /// <summary>
            /// Written by the watcher thread and read by the test thread, so every access takes
            /// this lock.
            /// </summary>
            private readonly List<string> textos = new List<string>();
            /// <summary>
            /// volatile, so the watcher loop sees the write from Dispose without a lock.
            /// </summary>
            private volatile bool ativo = true;

            public Mensagens()
            {
                var t = new Thread(() =>
                {
                    // Boxes already handled: Add returns false for a box seen before, so each box
                    // is answered once even while it is still closing.
                    var vistas = new HashSet<Form>();
                    while (ativo)
                    {
                        Thread.Sleep(30);
                        Form[] abertas;
                        try
                        {
                            // The UI thread may change OpenForms between Count and CopyTo; a
                            // failed copy skips this round and retries 30 ms later.
                            abertas = new Form[Application.OpenForms.Count];
                            ((System.Collections.ICollection)Application.OpenForms).CopyTo(abertas, 0);
                        }
                        catch { continue; }
                        foreach (Form f in abertas)
                        {
                            if (f == null || f.GetType().Name != "MessageBoxForm" || !vistas.Add(f)) continue;
                            var tipo = f.GetType();
                            string texto = (string)tipo.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                            var botoes = (MessageBoxButtons)tipo.GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                            lock (textos) textos.Add(texto);
                            // Always the affirmative answer: Yes for Yes/No boxes, OK for the
                            // rest.
                            var resposta = botoes == MessageBoxButtons.YesNo || botoes == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                            // DialogResult is set on the box's own thread through BeginInvoke; if
                            // posting fails, the box is dropped from vistas so the next round
                            // tries again.
                            try { f.BeginInvoke((MethodInvoker)(() => f.DialogResult = resposta)); } catch { vistas.Remove(f); }
                        }
                    }
                });
                t.IsBackground = true;
                t.Start();
            }

            public List<string> Textos
            {
                // Returns a copy, so callers can search it while the watcher keeps adding.
                get { lock (textos) return textos.ToList(); }
            }

            public void Dispose()
            {
                // The loop stops at its next check; the thread is a background thread, so it never
                // keeps the process alive.
                ativo = false;
            }
        }

        private readonly string local;
        private readonly string coletor;
        private readonly string pastaPrograma;
        /// <summary>
        /// This test's collector key; it goes into the device's .reg file and the registration row,
        /// and it appears in the import lines.
        /// </summary>
        private readonly string guid = Guid.NewGuid().ToString();
        /// <summary>
        /// Ticks modulo 10^9, up to nine digits; used as a row id and appended to two-digit EAN
        /// prefixes so each test's rows can be told apart.
        /// </summary>
        private readonly long id = DateTime.Now.Ticks % 1000000000L;
        private readonly Mensagens mensagens = new Mensagens();
        /// <summary>
        /// Not readonly: Conecta creates the window, and one test opens it by itself.
        /// </summary>
        private FormPrincipal principal;

        public DadosColetorTests()
        {
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            local = BancoTeste.ConfiguraSettings();
            Directory.CreateDirectory(local + "coletas");
            // Semicolons, matching the device's config.cfg below and the lines the tests write.
            Configs.separadorImportacao = ";";
            Configs.separadorExportacao = ";";
            Settings.QtdColetores = "10";
            Settings.QtdColetoresUtilizado = "0";

            // A collector with the program installed in \CysaVo\ and registered on this desktop.
            coletor = TestDirs.New();
            pastaPrograma = Path.Combine(coletor, "CysaVo");
            Directory.CreateDirectory(pastaPrograma);
            File.WriteAllText(Path.Combine(pastaPrograma, "config.cfg"), "separadorImportacao=;\nseparadorExportacao=;\n");
            // Device registry file: the key line, then GUIDIWS holding this test's guid, matching
            // REG in the row inserted next.
            File.WriteAllLines(coletor + ".reg", new[] { "RegistryCysavo", "RegistryCysavo\\GUIDIWS=" + guid });
            BancoTeste.Executa("INSERT INTO IS$COLETORES (DISPOSITIVO, PASTA, REG, APELIDO) VALUES ('PocketPC', '\\CysaVo\\', @p0, @p1)",
                guid, "COL" + id);
            // Clears the key and device path that an earlier test may have left, so the connection
            // reads them again from the device.
            Statics.chaveColetor = "";
            Statics.caminhoDispositivo = "";
            // A new controller per test, so no device state carries over.
            Constantes.ControladoraRapi = new Utils12.Classes.Coletor.ControladoraRapi();
        }

        public void Dispose()
        {
            if (principal != null) principal.Dispose();
            // Closes the collector database connection that the jobs opened through
            // Statics.bancoColetor.
            Statics.bancoColetor.FechaConexaoBanco();
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            Environment.SetEnvironmentVariable("PRINTDLL_RB_ARQUIVO", null);
            Constantes.form = null;
            Statics.dispositivoConectado = "";
            Statics.caminhoDispositivo = "";
            mensagens.Dispose();
        }

        /// <summary>The collector's own database, made the way the collector program makes it.</summary>
        private string BancoDoColetor(params string[] comandos)
        {
            string banco = Path.Combine(pastaPrograma, "prod.s3db");
            // Opening and closing through the collector library produces prod.s3db, and the extra
            // statements then run through plain SQLite.
            global::UtilsBaseCF12.CtrlBanco.ControladoraBanco.ConectaBancoUltralite(banco);
            global::UtilsBaseCF12.CtrlBanco.ControladoraBanco.FechaConexaoBanco();
            foreach (string comando in comandos)
                Sqlite(banco, comando);
            return banco;
        }

        private static List<object[]> Sqlite(string banco, string sql)
        {
            // Each call opens and disposes its own connection, so no handle stays open between
            // checks.
            using (var con = new SQLiteConnection("Data Source=" + banco))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(sql, con))
                    return BancoTeste.LinhasDe(cmd.ExecuteReader());
            }
        }

        /// <summary>
        /// Polls every 50 ms while pumping messages, for up to segundos (20 by default); on timeout
        /// it just returns and the asserts that follow fail.
        /// </summary>
        private static void Espera(Func<bool> condicao, int segundos = 20)
        {
            var fim = DateTime.Now.AddSeconds(segundos);
            while (!condicao() && DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Starts the main window, then plugs the collector in: the connection (SetaColetorConectado,
        /// as the device's connected event runs it) ends with the "received"/"nothing to download" message.
        /// With naAbertura the collector is already connected when the window starts, which looks for it on a thread.
        /// </summary>
        private void Conecta(bool naAbertura = false)
        {
            // The download ends with a box starting "Recebido" when files came in, or "Nenhum
            // arquivo" when there were none.
            Predicate<string> fim = t => t.StartsWith("Recebido") || t.StartsWith("Nenhum arquivo");
            if (naAbertura) Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", coletor);
            principal = new FormPrincipal();
            Constantes.form = principal;
            principal.Show();
            if (naAbertura)
                Espera(() => mensagens.Textos.Exists(fim), 60);
            else
            {
                // Gives the startup search 500 ms to finish while no device is set.
                Thread.Sleep(500);
                Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", coletor);
                // Runs on the test thread; the assert right below relies on the end message having
                // been shown by the time it returns.
                Constantes.ControladoraRapi.SetaColetorConectado();
            }
            Assert.Contains(mensagens.Textos, fim);
            Assert.Equal("PocketPC", Constantes.ControladoraRapi.Dispositivo);
        }

        /// <summary>The sends that run on their own thread (EnviaBanco) are over when their progress window is gone.</summary>
        private static void EsperaEnvio()
        {
            Espera(() =>
            {
                // The UI thread may change OpenForms during the enumeration; that
                // InvalidOperationException counts as "not over yet".
                try { return !Application.OpenForms.OfType<Utils12.Forms.Transferencia>().Any(f => !f.IsDisposed && f.Visible); }
                catch (InvalidOperationException) { return false; }
            }, 10);
        }

        private void Menu(string item)
        {
            var campo = typeof(FormPrincipal).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance);
            ((ToolStripMenuItem)campo.GetValue(principal)).PerformClick();
            Application.DoEvents();
        }

        private T Janela<T>() where T : Form
        {
            // Job windows open docked inside PnlDesk, so the window is found among its controls;
            // Single fails if none or several are there.
            return principal.PnlDesk.Controls.OfType<T>().Single();
        }

        [Fact]
        public void ColetorConectadoTemInventarioImportadoNoFirebird()
        {
            string ean = "77" + id;
            // Fields per line: EAN, quantity, date, user, collector key, time; the second quantity
            // uses a decimal comma and the file ends in a blank line.
            File.WriteAllLines(Path.Combine(pastaPrograma, "inv" + id + ".txt"), new[] {
                ean + "1;2;13/12/2026;5;" + guid + ";14.05",
                ean + "2;3,5;13/12/2026;5;" + guid + ";14.06",
                "" });

            Conecta();

            // The import finishes after the connection returns, so the test polls until both rows
            // exist.
            Espera(() => BancoTeste.Linhas("SELECT COUNT(*) FROM COLETA_INVENTARIO_ITENS WHERE EAN STARTING WITH @p0", ean)[0][0].ToString() == "2");
            var itens = BancoTeste.Linhas("SELECT I.EAN, I.QTDE, I.USERCOLETOR, C.COLETOR FROM COLETA_INVENTARIO_ITENS I " +
                "JOIN COLETA_INVENTARIO C ON C.ID = I.IDCOLETA WHERE I.EAN STARTING WITH @p0 ORDER BY I.EAN", ean);
            Assert.Equal(2, itens.Count);
            // "3,5" was read as 3.5.
            Assert.Equal(3.5m, (decimal)itens[1][1]);
            // The user field (5) is stored in USERCOLETOR.
            Assert.Equal(5L, (long)itens[0][2]);
            // The header's COLETOR column holds the key taken from the lines.
            Assert.Equal(guid, itens[0][3]);
            // The imported file is moved into the enviados subfolder.
            Assert.True(File.Exists(Path.Combine(pastaPrograma, "enviados", "inv" + id + ".txt")));
            Assert.False(File.Exists(Path.Combine(pastaPrograma, "inv" + id + ".txt")));
        }

        /// <summary>
        /// Files of every kind in one connection: each import waits for the one before it (they share
        /// one Firebird connection), and the label files are printed afterwards when asked.
        /// </summary>
        [Fact]
        public void ColetorComVariosArquivosTemTodosImportadosEAsEtiquetasImpressas()
        {
            string ean = "76" + id, saida = local + "impressora.txt";
            Environment.SetEnvironmentVariable("PRINTDLL_RB_ARQUIVO", saida);
            // Product for EAN suffix 3, so the label print has a description and a price.
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO) VALUES (@p0, @p1, 'CAFE 500G', 15.90)", id + 3, ean + "3");
            // Competitor 3, which the competitor price lines refer to.
            BancoTeste.Executa("UPDATE OR INSERT INTO CONCORRENTE (ID, NOME) VALUES (3, 'MERCADO X') MATCHING (ID)");
            Action<string, string[]> arquivo = (nome, linhas) => File.WriteAllLines(Path.Combine(pastaPrograma, nome), linhas);
            // Six files, each routed by its name: two inv inventory files, #E labels, #PC
            // competitor prices with a $-separated header line, #S price suggestion, and the #TR
            // file whose name contains troca.
            arquivo("inv" + id + ".txt", new[] { ean + "1;2;05/12/2026;5;" + guid + ";14.05", ean + "2;3;05/12/2026;5;" + guid + ";14.06" });
            arquivo("inv" + id + "b.txt", new[] { ean + "9;1;05/12/2026;5;" + guid + ";14.07" });
            arquivo("#E" + id + ".txt", new[] { ean + "3;2;7;13/12/2026 10:00" });
            arquivo("#PC" + id + ".txt", new[] { "13/12/2026$" + guid + "$7", ean + "4;4.99;1;3;13/12/2026;7", ean + "5;12.90;2;3;13/12/2026;7" });
            arquivo("#S" + id + ".txt", new[] { ean + "6;8.50;13.12.2026 10:00:00;" + guid + ";7" });
            arquivo("#TR20261213.100000troca" + id + ".txt", new[] { ean + "7;4;13/12/2026;5;" + guid + ";10.00" });
            // On only around the connection; the finally turns it off even if Conecta fails, so
            // other tests keep the default.
            Configs.impressora_servidor = true;
            try
            {
                Conecta();
            }
            finally
            {
                Configs.impressora_servidor = false;
            }

            // Six files received into local's coletas folder.
            Assert.Contains("Recebido: 6 arquivos em " + local + "coletas/", mensagens.Textos);
            // Both inventory files were imported; suffix 9 comes from the b file.
            Assert.Equal(new[] { ean + "1", ean + "2", ean + "9" }, BancoTeste.Linhas("SELECT EAN FROM COLETA_INVENTARIO_ITENS WHERE EAN STARTING WITH @p0 ORDER BY EAN", ean).Select(l => l[0]));
            Assert.Equal(new object[] { ean + "3", 2 }, BancoTeste.Linhas("SELECT EAN, QTDE FROM COLETA_ETIQUETAS_ITENS WHERE EAN STARTING WITH @p0", ean).Single());
            Assert.Equal(new[] { Tuple.Create(ean + "4", 4.99m), Tuple.Create(ean + "5", 12.90m) },
                BancoTeste.Linhas("SELECT EAN, PRECO FROM PRECO_CONCORRENCIA WHERE EAN STARTING WITH @p0 ORDER BY EAN", ean).Select(l => Tuple.Create((string)l[0], (decimal)l[1])));
            Assert.Equal(8.50m, BancoTeste.Valor("SELECT PRECO FROM SUGESTAO_PRECO WHERE EAN = @p0", ean + "6"));
            Assert.Equal(4m, BancoTeste.Valor("SELECT QTDE FROM COLETA_TROCA_ITENS WHERE EAN = @p0", ean + "7"));
            // The label DLL writes to the file named by PRINTDLL_RB_ARQUIVO; the price is written
            // with a point.
            Assert.Contains("PrintLabel;" + ean + "3;CAFE 500G;15.90;2;Printer;", File.ReadAllText(saida));
        }

        /// <summary>The collector is already connected when the program starts: the start's version check and the download share Firebird.</summary>
        [Fact]
        public void ColetorJaConectadoNaAberturaTemOsArquivosImportados()
        {
            string ean = "75" + id;
            File.WriteAllLines(Path.Combine(pastaPrograma, "inv" + id + ".txt"), new[] { ean + "1;2;05/12/2026;5;" + guid + ";14.05" });
            File.WriteAllLines(Path.Combine(pastaPrograma, "#S" + id + ".txt"), new[] { ean + "2;8.50;13.12.2026 10:00:00;" + guid + ";7" });

            Conecta(true);

            // The window stays up after the startup import.
            Assert.True(principal.Visible);
            Assert.Contains("Recebido: 2 arquivos em " + local + "coletas/", mensagens.Textos);
            Assert.Equal(ean + "1", BancoTeste.Valor("SELECT EAN FROM COLETA_INVENTARIO_ITENS WHERE EAN STARTING WITH @p0", ean));
            Assert.Equal(8.50m, BancoTeste.Valor("SELECT PRECO FROM SUGESTAO_PRECO WHERE EAN = @p0", ean + "2"));
        }

        [Fact]
        public void LinhaDeInventarioMalFormadaParaAImportacao()
        {
            string ean = "78" + id;
            File.WriteAllLines(Path.Combine(pastaPrograma, "inv" + id + ".txt"), new[] {
                ean + "1;2;13/12/2026;5;" + guid + ";14.05",
                ean + "2;dois;13/12/2026;5;" + guid + ";14.06",
                ean + "3;4;13/12/2026;5;" + guid + ";14.07" });

            Conecta();

            // Waits for the first line only; the sleep then gives the import time to reach the
            // later lines.
            Espera(() => BancoTeste.Linhas("SELECT COUNT(*) FROM COLETA_INVENTARIO_ITENS WHERE EAN = @p0", ean + "1")[0][0].ToString() == "1");
            Thread.Sleep(1000);
            Assert.Equal(new[] { ean + "1" }, BancoTeste.Linhas("SELECT EAN FROM COLETA_INVENTARIO_ITENS WHERE EAN STARTING WITH @p0", ean)
                .Select(l => (string)l[0]).ToArray());
        }

        [Fact]
        public void ProdutosDoBancoChegamAoProdS3dbDoColetor()
        {
            string ean = "79" + id;
            // Product with LOTE 1 and an expiry date, fields the current device layout has.
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO, QTDE, DECIMAIS, LOTE, VENCIMENTO) VALUES (@p0, @p1, 'ARROZ 5KG', 21.90, 3, 0, 1, '2026-12-13')", id, ean);
            string banco = BancoDoColetor();
            Conecta();

            Menu("edicaoToolStripMenuItem");
            var janela = Janela<FormEdicaoDados>();
            // Sends every product to the device.
            janela.BtnDbAll.PerformClick();

            // The SQLite file can be busy while the send writes it, so read errors count as "not
            // yet".
            Espera(() => { try { return Sqlite(banco, "SELECT COUNT(*) FROM produtos WHERE EAN = '" + ean + "'")[0][0].ToString() == "1"; } catch { return false; } });
            EsperaEnvio();
            var produto = Sqlite(banco, "SELECT DESCR, PRECO, LOTE, IDPROD, VALIDADE FROM produtos WHERE EAN = '" + ean + "'").Single();
            Assert.Equal("ARROZ 5KG", produto[0]);
            // PRECO is compared as a double to three decimal places.
            Assert.Equal(21.9, Convert.ToDouble(produto[1]), 3);
            Assert.Equal(1L, Convert.ToInt64(produto[2]));
            Assert.Equal(id, Convert.ToInt64(produto[3]));
            // The expiry is stored on the device as dd/MM/yyyy text.
            Assert.Equal("13/12/2026", produto[4]);

            // A collector database of the older layout (no LOTE, IDPROD): the failed sync is told and its window closed.
            Sqlite(local + "tempbd/prod.s3db", "DROP TABLE produtos");
            Sqlite(local + "tempbd/prod.s3db", "CREATE TABLE produtos (EAN VARCHAR(30) NOT NULL PRIMARY KEY, DESCR VARCHAR(30), PRECO NUMERIC, ATUALIZADO DATE, VALIDADE VARCHAR(10), QTDE NUMERIC, DECIMAIS INTEGER)");
            janela.BtnDbAll.PerformClick();
            EsperaEnvio();
            Assert.Contains(mensagens.Textos, t => t.StartsWith("Falha na transferência de dados!"));
            // No progress window stays visible after the failure.
            Assert.DoesNotContain(Application.OpenForms.OfType<Utils12.Forms.Transferencia>(), f => !f.IsDisposed && f.Visible);
        }

        [Fact]
        public void ArquivoDeProdutosComSeparadorDeImportacaoChegaAoColetor()
        {
            string ean = "80" + id;
            string arquivo = local + "produtos.txt";
            // Decimal commas; the third line has an empty price and must still be sent.
            File.WriteAllLines(arquivo, new[] { ean + ";FEIJAO 1KG;8,49", "81" + id + ";OLEO 900ML;6,10", "86" + id + ";SAL 1KG;" });
            // The import separator stays ';', matching the file, while the export separator
            // differs.
            File.WriteAllText(Path.Combine(pastaPrograma, "config.cfg"), "separadorImportacao=;\nseparadorExportacao=|\n");
            string banco = BancoDoColetor();
            Conecta();

            Menu("edicaoToolStripMenuItem");
            var janela = Janela<FormEdicaoDados>();
            janela.TxtArquivo.Text = arquivo;
            janela.BtnExecutar.PerformClick();

            Espera(() => { try { return Sqlite(banco, "SELECT COUNT(*) FROM produtos WHERE EAN IN ('" + ean + "', '81" + id + "', '86" + id + "')")[0][0].ToString() == "3"; } catch { return false; } });
            EsperaEnvio();
            Assert.Equal("FEIJAO 1KG", Sqlite(banco, "SELECT DESCR FROM produtos WHERE EAN = '" + ean + "'").Single()[0]);
            // All three lines were counted, the one without a price included.
            Assert.Contains("Registros inseridos/atualizados: 3", janela.LblQtdRegistros.Text);
        }

        [Fact]
        public void ExibirDadosListaEBuscaOsProdutosDoColetor()
        {
            // CAFE has a quantity but no expiry date.
            BancoDoColetor("INSERT INTO produtos (EAN, DESCR, PRECO, QTDE) VALUES ('111', 'CAFE 500G', 15.5, 3)",
                "INSERT INTO produtos (EAN, DESCR, PRECO) VALUES ('222', 'ACUCAR 1KG', 4.2)");
            Conecta();

            Menu("exibirDadosToolStripMenuItem");
            var janela = Janela<FormExibicaoInformacoesBanco>();
            // An empty search lists every product.
            janela.BtnBusca.PerformClick();
            Assert.Equal(2, ((DataTable)janela.dtDados.DataSource).Rows.Count);

            janela.TxtBusca.Text = "CAFE";
            janela.BtnBusca.PerformClick();
            var linhas = ((DataTable)janela.dtDados.DataSource).Rows;
            Assert.Equal(1, linhas.Count);
            Assert.Equal("111", linhas[0]["Ean"]);
            // Prices and quantities are shown as text with two decimals in the current culture, so
            // the expected values are formatted the same way.
            Assert.Equal(15.5m.ToString("0.00"), linhas[0]["Preco"]);
            // A missing expiry is shown as an empty string.
            Assert.Equal("", linhas[0]["Validade"]);
            Assert.Equal(3m.ToString("0.00"), linhas[0]["Quantidade"]);
        }

        [Fact]
        public void LimparDadosApagaProdutosENotasDoPeriodo()
        {
            // Dates stored as OLE Automation day numbers: today plus 0.5 is noon today, inside the
            // range, while ten days back lies outside it.
            double hoje = DateTime.Today.ToOADate(), antes = DateTime.Today.AddDays(-10).ToOADate();
            string banco = BancoDoColetor(
                "INSERT INTO produtos (EAN, DESCR, PRECO) VALUES ('111', 'CAFE 500G', 15.5)",
                "INSERT INTO notas (IDNFCOL, NUMERO, CNPJ, CHAVE, STATUS, DATA) VALUES ('1', '100', '11', 'CHAVEHOJE', 1, '" + (hoje + 0.5) + "')",
                "INSERT INTO produtosNota (IDNFCOL, CHAVENOTA, EAN, QUANT) VALUES ('1', 'CHAVEHOJE', '111', 2)",
                "INSERT INTO notas (IDNFCOL, NUMERO, CNPJ, CHAVE, STATUS, DATA) VALUES ('2', '200', '11', 'CHAVEANTES', 1, '" + antes + "')",
                "INSERT INTO produtosNota (IDNFCOL, CHAVENOTA, EAN, QUANT) VALUES ('2', 'CHAVEANTES', '111', 3)");
            Conecta();

            Menu("limparDadosToolStripMenuItem");
            var janela = Janela<FormLimpaDados>();
            janela.ChckNotasEntrada.Checked = true;
            janela.ChckProdutos.Checked = true;
            // The range runs from yesterday to today.
            janela.DtInicio.Value = DateTime.Today.AddDays(-1);
            janela.DtFim.Value = DateTime.Today;
            janela.BtnLimpar.PerformClick();

            // Products are all removed, whatever the period.
            Assert.Empty(Sqlite(banco, "SELECT * FROM produtos"));
            // Only the note outside the period remains, along with its item below.
            Assert.Equal(new[] { "CHAVEANTES" }, Sqlite(banco, "SELECT CHAVE FROM notas").Select(l => (string)l[0]).ToArray());
            Assert.Equal(new[] { "CHAVEANTES" }, Sqlite(banco, "SELECT CHAVENOTA FROM produtosNota").Select(l => (string)l[0]).ToArray());
        }

        [Fact]
        public void InventariosAbertosChegamAoColetorComSeusItens()
        {
            string ean = "82" + id;
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO) VALUES (@p0, @p1, 'SABAO', 2.5)", id + 1, ean);
            // STATUS 1 marks the inventory as open.
            BancoTeste.Executa("INSERT INTO INVENTARIO (ID, DESCRICAO, STATUS) VALUES (@p0, 'GONDOLA 3', 1)", id);
            BancoTeste.Executa("INSERT INTO INVENTARIO_ITENS (ID, IDINVENTARIO, EAN) VALUES (@p0, @p0, @p1)", id, ean);
            string banco = BancoDoColetor();
            Conecta();

            Menu("inventariosToolStripMenuItem");

            // The device list row uses the negated id; for example, id 123 gives -123.
            Assert.Equal("GONDOLA 3", Sqlite(banco, "SELECT NOME FROM LISTAINVENTARIO WHERE ID = " + (-id)).Single()[0]);
            var item = Sqlite(banco, "SELECT EAN, IDLISTA FROM inventario WHERE ID = " + id).Single();
            Assert.Equal(ean, item[0]);
            // The item's IDLISTA points at that negated list id.
            Assert.Equal(-id, Convert.ToInt64(item[1]));
        }

        [Fact]
        public void OrdemDeRecebimentoChegaAoColetorComNotasEItens()
        {
            string ean = "84" + id, chave = "351212" + id;
            // Order number: "OR" plus the last eight digits of id.
            BancoTeste.Executa("INSERT INTO RCB$ORDEMRECEBIMENTO (ID, NUMOR, STATUS, FORNECEDOR) VALUES (@p0, @p1, 1, 'DISTRIBUIDORA X')", id, "OR" + (id % 100000000));
            BancoTeste.Executa("INSERT INTO NF_ENTRADA (ID, CHAVE, DOC, NUMERO, SERIE, IDOR) VALUES (@p0, @p1, '11222333000144', '4567', '1', @p0)", id, chave);
            // Three invoice items with ids id to id+2 and EAN suffixes 0 to 2.
            for (int i = 0; i < 3; i++)
                BancoTeste.Executa("INSERT INTO NF_ENTRADA_ITEM (ID, IDNF, EAN, QTDE) VALUES (@p0, @p1, @p2, 12)", id + i, id, ean + i);
            // The first item already has a count from the collector.
            BancoTeste.Executa("INSERT INTO NF_COLETOR (ID, CHAVE) VALUES (@p0, @p1)", id, chave);
            BancoTeste.Executa("INSERT INTO R54_COLETOR (IDNF_COLETOR, EAN, QTDE) VALUES (@p0, @p1, 2.5)", id, ean + "0");
            string banco = BancoDoColetor();
            Conecta();

            Menu("notasToolStripMenuItem");

            Assert.Equal("DISTRIBUIDORA X", Sqlite(banco, "SELECT FORNECEDOR FROM ORDEM_RECEBIMENTO WHERE ID = " + id).Single()[0]);
            Assert.Equal(id, Convert.ToInt64(Sqlite(banco, "SELECT IDOR FROM NOTA_CEGA WHERE IDNOTA = " + id).Single()[0]));
            Assert.Equal("4567", Sqlite(banco, "SELECT NUMERO FROM notas WHERE IDNFCOL = '" + id + "'").Single()[0]);
            var item = Sqlite(banco, "SELECT CHAVENOTA, IDOR, QUANT FROM produtosNota WHERE EAN = '" + ean + "0'").Single();
            Assert.Equal(chave, item[0]);
            Assert.Equal(id, Convert.ToInt64(item[1]));
            // The 2.5 counted earlier (R54_COLETOR) reaches the device's item.
            Assert.Equal(2.5m, Convert.ToDecimal(item[2]));
            // One blind-check row per invoice item, joined to the item by its own id.
            Assert.Equal(new[] { id, id + 1, id + 2 }, Sqlite(banco, "SELECT C.IDITEM FROM PRODUTOS_NOTA_CEGA C JOIN produtosNota P ON P.ID = C.IDITEM " +
                "WHERE P.CHAVENOTA = '" + chave + "' ORDER BY C.IDITEM").Select(l => Convert.ToInt64(l[0])));
        }

        [Fact]
        public void EtiquetasColetadasSaoImpressasPelaDllDeEtiquetas()
        {
            string ean = "83" + id;
            string saida = local + "impressora.txt";
            Environment.SetEnvironmentVariable("PRINTDLL_RB_ARQUIVO", saida);
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO) VALUES (@p0, @p1, 'LEITE 1L', 4.99)", id + 2, ean);
            // A label request already waiting on the device.
            string banco = BancoDoColetor("INSERT INTO etiquetas (EAN, QTDE, USUARIO, HORA) VALUES ('" + ean + "', 2, 7, '13/12/2026 10:00')");
            Conecta();

            Menu("imprimeEtiquetasToolStripMenuItem");

            Assert.Contains("PrintLabel;" + ean + ";LEITE 1L;4.99;2;Printer;", File.ReadAllText(saida));
            // The print is logged with this collector's key and user 7.
            Assert.Single(BancoTeste.Linhas("SELECT ID FROM ETIQUETAS_IMPRESSAS WHERE DESCRICAO = 'LEITE 1L' AND COLETOR = @p0 AND USUARIO = 7", guid));
            // The device's label requests are removed after printing.
            Assert.Empty(Sqlite(banco, "SELECT * FROM etiquetas"));
        }

        [Fact]
        public void SemColetorConectadoTelaRemotaAvisaENadaInicia()
        {
            // No Conecta, so RAPI_DEVICE_DIR is unset and no collector is found.
            principal = new FormPrincipal();
            Constantes.form = principal;
            principal.Show();

            Menu("telaRemotaToolStripMenuItem");

            // The expected text has two spaces before "não"; it is matched with Contains.
            Espera(() => mensagens.Textos.Any(t => t.Contains("Coletor  não encontrado")), 5);
            Assert.Contains(mensagens.Textos, t => t.Contains("Coletor  não encontrado"));
        }

        [Fact]
        public void RestaurarGuardaOBancoDoColetorEEnviaOBancoEmBranco()
        {
            // Device database holding one product.
            string banco = BancoDoColetor("INSERT INTO produtos (EAN, DESCR, PRECO) VALUES ('111', 'CAFE 500G', 15.5)");
            // The blank collector database that GarreNix ships in its coletor folder.
            Directory.CreateDirectory(local + "coletor");
            // Blank database taken from the program's coletor folder, three levels above the test
            // output.
            File.Copy(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../003_GarreNix/coletor/prod.s3db")), local + "coletor/prod.s3db");
            Conecta();

            Menu("restauraBancoToolStripMenuItem");
            // The restore sends on its own thread; this waits for its progress window to close.
            EsperaEnvio();

            // The device database was replaced by the blank one.
            Assert.Empty(Sqlite(banco, "SELECT * FROM produtos"));
            // The previous device database is kept under tempbd/COL plus id, with a name starting
            // "prod.s3db_"; Single expects exactly one copy.
            string copia = Directory.GetFiles(Path.Combine(local + "tempbd", "COL" + id), "prod.s3db_*").Single();
            Assert.Equal("CAFE 500G", Sqlite(copia, "SELECT DESCR FROM produtos WHERE EAN = '111'").Single()[0]);
        }
    }
}
