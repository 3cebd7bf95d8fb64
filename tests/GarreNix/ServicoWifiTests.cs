/*
 * Starts the desktop program's Wi-Fi service window once for the whole class, on its own UI
 * thread. Each test then calls it as the collector does, through the SvcIs client pointed at
 * 127.0.0.1. The results are checked in the replies, in the test Firebird database, in the files
 * the server writes, and in the text the window logs. Reads and clicks on the window go through
 * Invoke because it belongs to the other thread. The fixture's Dispose closes the window and the
 * static service host, so no server is left for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarreNix.Forms.Principal;
using Xunit;
using Svc = CysaVoCol.SvcIs;

namespace Tests.GarreNix
{
    /// <summary>
    /// The Wi-Fi service as the desktop program opens it (FormServidor and its MediatorServidor,
    /// endpoints from 003's App.config, which is also this test assembly's config) on the test
    /// Firebird database, called through the collector's SvcIs client at 127.0.0.1.
    /// </summary>
    [Collection("Statics")]
    public class ServicoWifiTests : IClassFixture<ServicoWifiTests.Servidor>
    {
        /// <summary>FormServidor on its own UI thread, as the program runs it.</summary>
        public class Servidor : IDisposable
        {
            /// <summary>
            /// Created on the fixture's UI thread. Use it only through Invoke.
            /// </summary>
            public FormServidor Form;
            /// <summary>
            /// The folder returned by ConfiguraSettings. Uploaded note files are expected under it.
            /// </summary>
            public string Pasta;

            public Servidor()
            {
                Pasta = BancoTeste.ConfiguraSettings();
                // Set when the window is first shown, which releases the constructor.
                var pronto = new ManualResetEvent(false);
                var ui = new Thread(() =>
                {
                    Form = new FormServidor();
                    Form.Shown += (s, e) => pronto.Set();
                    Application.Run(Form);
                });
                // A background thread does not keep the test process alive if the window is never
                // closed.
                ui.IsBackground = true;
                ui.Start();
                // Fails the fixture if the window is not shown within 30 seconds.
                Assert.True(pronto.WaitOne(30000));
                // Waits until the window's text says the service is up.
                Espera(() => Texto().Contains("CysaVo Service"), 30000);
            }

            public string Texto()
            {
                // The text box belongs to the UI thread, so the text is read through Invoke.
                return (string)Form.Invoke(new Func<string>(() => Form.TxtServidor.Text));
            }

            public void Dispose()
            {
                Form.Invoke(new Action(Form.Close));
                // MediatorServidor's host is static and outlives the window: closed here so that the
                // collector's tests that run later find no server at 127.0.0.1.
                var host = (IDisposable)typeof(global::GarreNix.Forms.Principal.MediatorsForms.MediatorServidor)
                    .GetField("m_svcHost", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // The static host can be null, so it is checked first.
                if (host != null) host.Dispose();
            }
        }

        readonly Servidor servidor;
        readonly Svc.ISService sv;

        public ServicoWifiTests(Servidor servidor)
        {
            this.servidor = servidor;
            // What the collector's Constantes.SetConnectionInfo does with ipServidor=127.0.0.1.
            sv = new Svc.ISService();
            // The client's default address uses "localhost". The host is replaced, and the port
            // and path are kept.
            sv.Url = sv.Url.Replace("localhost", "127.0.0.1");
        }

        static void Espera(Func<bool> condicao, int ms)
        {
            // Polls every 100 ms and fails with "tempo esgotado" once the time is up.
            var fim = DateTime.Now.AddMilliseconds(ms);
            while (!condicao())
            {
                Assert.True(DateTime.Now < fim, "tempo esgotado");
                Thread.Sleep(100);
            }
        }

        static string Unico()
        {
            // Drops the first six digits of the tick count, keeping the fast-changing tail as a
            // value that differs between runs.
            return DateTime.Now.Ticks.ToString().Substring(6);
        }

        [Fact]
        public void ServicoAbertoMostraEnderecoERespondeAoColetor()
        {
            Assert.Contains("CysaVo Service Running @ http://localhost:8733/ISService", servidor.Texto());
            Assert.Equal("200", sv.Test());
            Espera(() => servidor.Texto().Contains("Test: 200"), 5000);
        }

        [Fact]
        public void GetProdutoDevolveOProdutoDoBanco()
        {
            string ean = "789" + Unico();
            long id = long.Parse(Unico());
            // Values are passed as @p0 and @p1 parameters.
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO, VENCIMENTO, QTDE, DECIMAIS, EMPRESA) " +
                "VALUES (@p0, @p1, 'CAFE TORRADO 500G', 12.34, '2027-05-06', 5, 2, 1)", id, ean);

            Svc.Produto p = sv.GetProduto(ean, 1, true);

            Assert.Equal(ean, p.ean);
            Assert.Equal("CAFE TORRADO 500G", p.descricao);
            Assert.Equal(12.34m, p.preco);
            Assert.Equal((double)id, p.idprod);
            Assert.Equal(2, p.decimais);
            Assert.Equal(new DateTime(2027, 5, 6), p.vencimento);
            // The window logs the product query with the EAN that was asked for.
            Espera(() => servidor.Texto().Contains("IS$GETPRODEAN('" + ean + "'"), 5000);
        }

        [Fact]
        public void EanDesconhecidoVoltaSemDescricaoENaoEncontrado()
        {
            // A "000" prefix gives an EAN with no product row.
            Svc.Produto p = sv.GetProduto("000" + Unico(), 1, true);

            Assert.Null(p.descricao);
            Assert.Equal(new[] { "NÃO ENCONTRADO" }, p.enderecos);
        }

        [Fact]
        public void GetNotasGravaANotaDoColetorESetItemSeuItem()
        {
            string chave = "3526" + Unico();
            // The day the invoice was entered: only this test uses it.
            BancoTeste.Executa("INSERT INTO NF_ENTRADA (CHAVE, DOC, NUMERO, SERIE, DTENTRADA) VALUES (@p0, '12345678000195', '987', '1', '2001-02-03')", chave);

            // Each value argument is followed by a true flag, as the client's signature takes
            // them. The date matches the invoice inserted above.
            Svc.Nota[] notas = sv.GetNotas(new DateTime(2001, 2, 3), true, 1, true, 7, true, "COLTESTE");

            Svc.Nota nota = notas.Single(n => n.chave == chave);
            Assert.Equal("987", nota.numero);
            // The invoice is recorded for collector COLTESTE, and the returned id is its
            // NF_COLETOR row.
            Assert.Equal(chave, BancoTeste.Valor("SELECT CHAVE FROM NF_COLETOR WHERE ID = @p0 AND COLETOR = 'COLTESTE'", long.Parse(nota.id)));

            double indice; bool indiceInformado;
            sv.SetItem(0, true, long.Parse(nota.id), true, "7891234567895", 3, true, new DateTime(2027, 5, 6), true,
                1, true, 7, true, "COLTESTE", 0, true, out indice, out indiceInformado);

            // SetItem stores the item against that id, with its quantity and expiry date.
            Assert.Equal(3m, Convert.ToDecimal(BancoTeste.Valor("SELECT QTDE FROM R54_COLETOR WHERE IDNF_COLETOR = @p0 AND EAN = '7891234567895'", long.Parse(nota.id))));
            Assert.Equal(new DateTime(2027, 5, 6), BancoTeste.Valor("SELECT VALIDADE FROM R54_COLETOR WHERE IDNF_COLETOR = @p0", long.Parse(nota.id)));
        }

        [Fact]
        public async Task ArquivoEnviadoEmBlocosChegaInteiroAoSetNotaArq()
        {
            // Builds a NUMOR of "00" plus eight characters.
            string numor = "00" + Unico().PadLeft(8, '0').Substring(0, 8);
            BancoTeste.Executa("INSERT INTO RCB$ORDEMRECEBIMENTO (NUMOR, STATUS) VALUES (@p0, 1)", numor);
            long idor = Convert.ToInt64(BancoTeste.Valor("SELECT ID FROM RCB$ORDEMRECEBIMENTO WHERE NUMOR = @p0", numor));
            string chave = "3526" + Unico();

            // The collector's note file (ArquivoXml, as EnviaNotasOnline.SincronizaDados writes it),
            // big enough to go in several blocks.
            var nota = new Svc.Nota { chave = chave, cnpj = "12345678000195", numero = "654", serie = "1", usercol = "7", coletor = "COLTESTE" };
            // Sixty distinct EANs, each tied to the receiving order and to user 7.
            nota.itens = Enumerable.Range(1, 60).Select(i => new Svc.Item { ean = "78900000" + i.ToString("00000"), qtde = 1, idor = idor, usercol = "7" }).ToArray();
            string enviados = TestDirs.New();
            var arq = new global::CysaVoCol.Classes.ArquivoXml(Path.Combine(enviados, "OR" + numor + ".xml"));
            arq.WriteXml(new List<Svc.Nota> { nota });
            byte[] original = File.ReadAllBytes(arq.NomeArquivo);
            // The Base64 text must exceed twice 8190 characters, so the file cannot be a small
            // one.
            Assert.True(Convert.ToBase64String(original).Length > 2 * 8190);

            // The registration names the server-side folder, as in Pasta/REGTESTE/Notas.
            global::UtilsBaseCF12.Statics.REGISTRO = "REGTESTE";
            // The collector's static client is the one pointed at 127.0.0.1.
            global::CysaVoCol.Classes.Constantes.sv = sv;
            // A failed upload shows a MessageBox, which would block: the wait fails the test instead.
            var envio = Task.Run(() => global::CysaVoCol.Classes.EnviaNotasOnline.enviaNotasOnline(arq));
            // Same holds only if the upload finished before the 60 second delay.
            Assert.Same(envio, await Task.WhenAny(envio, Task.Delay(60000)));
            Assert.True(await envio);

            // Compared byte for byte, so a missing or reordered block fails.
            Assert.Equal(original, File.ReadAllBytes(Path.Combine(servidor.Pasta, "REGTESTE", "Notas", "OR" + numor + ".xml")));
            Assert.Equal(60, Convert.ToInt32(BancoTeste.Valor("SELECT COUNT(*) FROM R54_COLETOR R JOIN NF_COLETOR C ON C.ID = R.IDNF_COLETOR WHERE C.CHAVE = @p0", chave)));
            // After the upload, the receiving order has status 3.
            Assert.Equal(3, Convert.ToInt32(BancoTeste.Valor("SELECT STATUS FROM RCB$ORDEMRECEBIMENTO WHERE ID = @p0", idor)));
        }

        [Fact]
        public void PingLogEscreveUmaLinhaPara127001()
        {
            // The log's folder is a private static field, so it is read by reflection.
            FieldInfo campoPasta = typeof(global::UtilsBaseCF12.LogStatic).GetField("path", BindingFlags.NonPublic | BindingFlags.Static);
            Func<string> log = () =>
            {
                string arquivo = (string)campoPasta.GetValue(null) + global::UtilsBaseCF12.LogStatic.nomeArquivo;
                return File.Exists(arquivo) ? File.ReadAllText(arquivo) : "";
            };
            // Only text written after this length is searched.
            int antes = log().Length;

            servidor.Form.Invoke(new Action(() =>
            {
                servidor.Form.txtIPping.Text = "127.0.0.1";
                // The first click starts the ping to the typed address. The click in finally stops
                // it, and Tag then reads "0".
                servidor.Form.BtnFechaJanela.PerformClick();
            }));
            try
            {
                Espera(() => { string l = log(); return l.Length > antes && l.Substring(antes).Contains("Address: 127.0.0.1"); }, 15000);
            }
            finally
            {
                servidor.Form.Invoke(new Action(() => servidor.Form.BtnFechaJanela.PerformClick()));
            }
            Assert.Equal("0", servidor.Form.BtnFechaJanela.Tag);
        }

        [Fact]
        public void ComOBancoForaOServicoRespondeComAFalha()
        {
            // Closes the connection and sets a port other than 3050, so the service's next query
            // fails.
            global::Utils12.Classes.Banco.ControladoraBancoFirebird.FechaConexao();
            global::Utils12.Statics.porta = "3059";
            try
            {
                Svc.Produto p = sv.GetProduto("7891234567895", 1, true);

                Assert.Null(p.descricao);
                // The failure comes back as the first address, while Test still answers "200".
                Assert.Equal("Falha ao realizar a consulta de coletores;", p.enderecos[0]);
                Assert.Equal("200", sv.Test());
            }
            finally
            {
                // Closes the connection again and restores port 3050, so the next call reconnects
                // normally.
                global::Utils12.Classes.Banco.ControladoraBancoFirebird.FechaConexao();
                global::Utils12.Statics.porta = "3050";
            }
        }
    }
}
