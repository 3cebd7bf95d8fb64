/*
 * Drives the collector's inventory jobs through the real screens and checks the results in the
 * local database. Every test starts from the constructor. It creates a fresh directory with its
 * config files, fills prod.s3db with four products, builds FormPrincipal and goes to the inventory
 * menu. The helpers act as the user would: Opcao types a menu option, Nomeia fills the name
 * dialog, and Conta reads a code and its quantity. Evento raises the protected Control handlers by
 * reflection when no real window event arrives. Contagem and the InventarioController queries then
 * read back what was stored. The class shares the "Statics" collection because Constantes, Statics
 * and Configs are static and are changed by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Forms;
using CysaVoCol.Models;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Forms;
using Utils12.Classes.Coletor;
using Xunit;

namespace Tests.CysaVoCol
{
    /// <summary>
    /// The collector's inventory jobs, from the inventory menu as MediatorPrincipal builds it (only
    /// the inventory module on), on a prod.s3db made by the program and filled here. The paths that
    /// ask through a MessageBox are left to the controller calls their Yes branches make, but for
    /// option 4's question, answered through NotasBase.Dialogos.
    /// </summary>
    [Collection("Statics")]
    public class InventarioTests : IDisposable
    {
        /// <summary>
        /// ARROZ and FEIJAO are plain products. LEITE is stored with LOTE = 1, so its read goes
        /// through FormLote. QUEIJO has DECIMAIS = 3, so a quantity such as "2,5" is accepted.
        /// DESCONHECIDO is never inserted, so it is the code the local table does not know.
        /// </summary>
        const string ARROZ = "7891000100103", LEITE = "7891000053508", FEIJAO = "7896006716112", QUEIJO = "2000000000015", DESCONHECIDO = "7890000000009";
        /// <summary>
        /// Ends in "/", so file names are appended directly, as in dir + "config.cfg" and dir +
        /// nome + ".txt".
        /// </summary>
        readonly string dir;
        /// <summary>
        /// Kept so that Dispose can hide it and a test can toggle its Enabled state.
        /// </summary>
        readonly Form principal;

        public InventarioTests()
        {
            // xUnit builds a new instance for each test, so each test gets its own directory,
            // config files and prod.s3db.
            dir = TestDirs.New() + "/";
            Statics.endereco = dir;
            Constantes.EnderecoPrograma = dir;
            // Only the inventory module is on, and somasubstituiInventario=1 selects the sum mode.
            // SubstituirTrocaAQuantidadeEmVezDeSomar overrides that mode through Configs.
            File.WriteAllLines(dir + "config.cfg", new[] { "ipServidor=127.0.0.1", "porta=11001", "modulo_inventario=True", "modulo_precos=False",
                "modulo_notas=False", "modulo_confere_notas=False", "somasubstituiInventario=1", "validaean13=False", "cfgean=13", "modulo_padrao=Nenhum", "empresa=1" });
            File.WriteAllText(dir + "configkeys.cfg", "");
            // The product rows below go into the database this call connects to, in the new
            // directory.
            ControladoraBanco.ConectaBancoUltralite(dir + "prod.s3db");
            ControladoraBanco.ExecuteNonQuery("INSERT INTO produtos(EAN, DESCR, DECIMAIS, LOTE) VALUES('" + ARROZ + "', 'ARROZ 5KG', 0, 0)");
            ControladoraBanco.ExecuteNonQuery("INSERT INTO produtos(EAN, DESCR, DECIMAIS, LOTE) VALUES('" + FEIJAO + "', 'FEIJAO 1KG', 0, 0)");
            // LOTE = 1 is the only flag that differs from ARROZ and FEIJAO, and it is what makes a
            // LEITE read open FormLote in the lot tests.
            ControladoraBanco.ExecuteNonQuery("INSERT INTO produtos(EAN, DESCR, DECIMAIS, LOTE) VALUES('" + LEITE + "', 'LEITE 1L', 0, 1)");
            ControladoraBanco.ExecuteNonQuery("INSERT INTO produtos(EAN, DESCR, DECIMAIS, LOTE) VALUES('" + QUEIJO + "', 'QUEIJO KG', 3, 0)");
            // This collector user id is the "5" the import test expects in USERCOLETOR.
            Statics.userid = "5";
            // The splash screen is assigned before FormPrincipal is built.
            Constantes.splashScreen = new SplashScreen();
            principal = new FormPrincipal();
            // Option 2 of the main menu opens the inventory menu. The assert makes every test
            // start from that menu, or fail here.
            Opcao(Constantes.PanelMenu, "2");
            Assert.True(Constantes.PanelMenuInventario.Visible);
        }

        public void Dispose()
        {
            // Lot tests can leave a FormLote open. ToList copies the set first, because disposing
            // a form changes Application.OpenForms during the loop.
            foreach (Form f in Application.OpenForms.OfType<FormLote>().ToList()) f.Dispose();
            // Closing FormPrincipal ends the process (its OnClosing kills it): it is only hidden.
            principal.Visible = false;
            // Closes this test's database before the next instance connects to its own file.
            ControladoraBanco.FechaConexaoBanco();
        }

        /// <summary>
        /// Types the option and clicks OK, the same path as the keypad.
        /// </summary>
        static void Opcao(global::UtilsBaseCF12.Panels.PanelMenuPai menu, string opcao)
        {
            menu.TxtOpcao.Text = opcao;
            menu.BtnOk.PerformClick();
        }

        // Raises a control's event the way the window would (focus leaving, a key typed).
        static void Evento(Control c, string metodo, EventArgs e)
        {
            // The On* methods are protected virtual on Control, so they need NonPublic | Instance.
            // Invoke dispatches to the control's override and raises the handlers subscribed to
            // the event.
            typeof(Control).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static T Aberto<T>() where T : Form
        {
            // Single fails the test when the expected window did not open, or when more than one
            // of that type is open.
            return Application.OpenForms.OfType<T>().Single();
        }

        static Control Campo(Form f, string nome)
        {
            // Searches all nested children by name. The name must match exactly one control.
            return f.Controls.Find(nome, true).Single();
        }

        /// <summary>Menu option 1: the name dialog, then the reading panel on the new list.</summary>
        static long NovoInventario(string nome)
        {
            // Inventory option 1 opens the FormGetText name dialog. After OK, the reading panel
            // holds the new list, whose id is returned.
            Opcao(Constantes.PanelMenuInventario, "1");
            Nomeia(nome);
            return Constantes.PanelLeitura.getInventario().id;
        }

        /// <summary>The name typed in the open name dialog, and OK.</summary>
        static void Nomeia(string nome)
        {
            FormGetText nomeForm = Aberto<FormGetText>();
            Campo(nomeForm, "txtTexto").Text = nome;
            ((Button)Campo(nomeForm, "btnOk")).PerformClick();
        }

        /// <summary>A scanned code leaving the code field, then a typed quantity and Enter.</summary>
        static void Conta(string ean, string qtde)
        {
            // The code goes into the field first. Losing focus is what makes the panel look the
            // code up.
            var leitura = Constantes.PanelLeitura;
            leitura.TxtCodigo.Text = ean;
            // The scanner's Enter moves the focus on; without a focused window the event is raised here.
            if (leitura.TxtCodigo.Focused) leitura.BtnLeitura.Focus();
            else Evento(leitura.TxtCodigo, "OnLostFocus", EventArgs.Empty);
            // A null quantity stops after the read. That is for unit mode, where each read counts
            // one, and for codes that open FormLote.
            if (qtde == null) return;
            leitura.TxtQtd.Text = qtde;
            // Enter typed in the quantity box stores the count. LblQtd then shows it, as the
            // second test checks with "7".
            Evento(leitura.TxtQtd, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        static Dictionary<string, decimal> Contagem(long idLista)
        {
            // ToDictionary throws on a repeated EAN, so a list with two rows for one product fails
            // here. For example, two unit reads of ARROZ must become one row with 2.
            return InventarioController.GetItensLista(idLista, false).ToDictionary(i => i.ean, i => i.qtde);
        }

        [Fact]
        public void NovoInventarioAbreALeituraNaListaComONome()
        {
            long id = NovoInventario("CONTAGEM A");

            Assert.True(Constantes.PanelLeitura.Visible);
            Assert.NotEqual(0, id);
            Assert.Equal(id, Constantes.idLista);
            // The name typed in the dialog is the one stored for the list.
            Assert.Equal("CONTAGEM A", InventarioController.GetAllList(false).Single(l => l.id == id).nome);
        }

        [Fact]
        public void ItensContadosFicamNaListaComSuasQuantidades()
        {
            long id = NovoInventario("CONTAGEM B");
            Conta(ARROZ, "3");
            Conta(FEIJAO, "7");

            Assert.Equal(new Dictionary<string, decimal> { { ARROZ, 3 }, { FEIJAO, 7 } }, Contagem(id));
            // The description comes from the products table inserted in the constructor.
            Assert.Equal("ARROZ 5KG", InventarioController.GetItensLista(id, false).First().descricao);
            Assert.Equal("7", Constantes.PanelLeitura.LblQtd.Text);
        }

        /// <summary>A read of a product found in the local table keeps its price there: 12,50, not 12.</summary>
        [Fact]
        public void LeituraMantemOPrecoGuardadoDoProduto()
        {
            // The price is set to 12.5 before the read. PrecosBancoLocal then formats it with a
            // comma and two decimals, giving "12,50".
            ControladoraBanco.ExecuteNonQuery("UPDATE produtos SET PRECO = 12.5 WHERE EAN = '" + ARROZ + "'");
            NovoInventario("PRECO");
            Conta(ARROZ, "1");

            string codigo = ARROZ, descricao = "", preco = "", data = "";
            // All four arguments are ref: the code goes in, and the description, price and date
            // come back out.
            Statics.PrecosBancoLocal(ref codigo, ref descricao, ref preco, ref data);
            Assert.Equal("12,50", preco);
        }

        [Fact]
        public void ContagemUnitariaSomaUmPorLeitura()
        {
            long id = NovoInventario("UNITARIO");
            // Option 4 sets unit mode before its question; the chosen list then reads one per scan.
            Constantes.PanelLeitura.unitario = true;
            // Refresh redraws the panel after unitario is switched on directly.
            Constantes.PanelLeitura.Refresh();
            Conta(ARROZ, null);
            Conta(ARROZ, null);
            Conta(FEIJAO, null);

            Assert.Equal(new Dictionary<string, decimal> { { ARROZ, 2 }, { FEIJAO, 1 } }, Contagem(id));
        }

        [Fact]
        public void ContagemUnitariaDepoisDeUmaTrocaNaoEhTroca()
        {
            // Option 2 on the inventory menu also asks for a name. The list it creates has a
            // non-empty DocTroca, as asserted.
            Opcao(Constantes.PanelMenuInventario, "2");
            Nomeia("TROCA A");
            Assert.NotEqual("", InventarioController.GetLista(Constantes.idLista).DocTroca);
            Constantes.PanelLeitura.BtnVoltar.PerformClick();

            // Only the question containing "nova contagem" is answered Yes. The callback returns
            // null for any other message.
            NotasBase.Dialogos(() => Opcao(Constantes.PanelMenuInventario, "4"), t => t.Contains("nova contagem") ? DialogResult.Yes : (DialogResult?)null);
            Nomeia("UNIT A");

            Assert.True(Constantes.PanelLeitura.unitario);
            ListaInventario unitaria = InventarioController.GetLista(Constantes.idLista);
            Assert.Equal("UNIT A", unitaria.nome);
            // A list made by option 4 after an exchange list has an empty DocTroca.
            Assert.Equal("", unitaria.DocTroca);
        }

        [Fact]
        public void ItemApagadoSaiDaLista()
        {
            long id = NovoInventario("APAGAR");
            Conta(ARROZ, "1");
            Conta(FEIJAO, "2");
            // DeleteProduto takes the item's row id, not its EAN, so the row is looked up first.
            Item arroz = InventarioController.GetItensLista(id, false).Single(i => i.ean == ARROZ);

            Assert.True(InventarioController.DeleteProduto(arroz.id));

            Assert.Equal(new[] { FEIJAO }, Contagem(id).Keys.ToArray());
            // After the delete, the lookup by EAN finds nothing, and only FEIJAO remains in the
            // list.
            Assert.Null(InventarioController.GetItemInvent(id.ToString(), true, ARROZ, DateTime.MinValue));
        }

        [Fact]
        public void ListaExistenteEscolhidaVoltaALeitura()
        {
            NovoInventario("PRIMEIRA");
            Constantes.PanelLeitura.BtnVoltar.PerformClick();
            long segunda = NovoInventario("SEGUNDA");
            Conta(ARROZ, "4");
            Constantes.PanelLeitura.BtnVoltar.PerformClick();

            // Option 3 opens PanelListas with the lists that are still open.
            Opcao(Constantes.PanelMenuInventario, "3");
            var listas = Constantes.PanelListas;
            Assert.True(listas.Visible);
            // A tap on the row's text chooses it; a message box over the form (which disables and
            // re-enables it under Mono) keeps the choice.
            Evento(listas.Panel1.Controls[listas.Lli.FindIndex(l => l.id == segunda)].Controls[0], "OnClick", EventArgs.Empty);
            principal.Enabled = false;
            principal.Enabled = true;
            // Escolher loads the chosen list into the reading panel. The panel's items show the
            // earlier ARROZ read of 4.
            listas.BtnEscolher.PerformClick();

            Assert.True(Constantes.PanelLeitura.Visible);
            Assert.Equal(segunda, Constantes.idLista);
            Assert.Equal(ARROZ, Constantes.PanelLeitura.getInventario().itens.Single().ean);
        }

        [Fact]
        public void EncerrarGravaOArquivoQueODesktopImportaEFechaALista()
        {
            // The list's name becomes the exported file name and the NOMEARQUIVO in the shared
            // Firebird database, so a random suffix keeps runs from finding each other's imports.
            string nome = "FECHAR" + Guid.NewGuid().ToString("N").Substring(0, 8);
            long id = NovoInventario(nome);
            Conta(ARROZ, "3");
            Conta(QUEIJO, "2,5");
            // Counted on a day whose number could also be a month.
            ControladoraBanco.ExecuteNonQuery("UPDATE inventario SET DIA = '2026-12-05' WHERE IDLISTA = " + id);
            Constantes.PanelLeitura.BtnVoltar.PerformClick();
            Opcao(Constantes.PanelMenuInventario, "3");
            // "Encerrar" as PanelListas runs it once the closing is confirmed.
            ListaInventario lista = Constantes.PanelListas.Lli.Single(l => l.id == id);
            // The items are loaded into the list object before EncerrarInventario, which writes
            // them to the file.
            lista.itens = InventarioController.GetItensLista(lista.id, false).ToArray();

            Assert.True(InventarioController.EncerrarInventario(lista));

            Assert.DoesNotContain(InventarioController.GetAllList(false), l => l.id == id);
            string arquivo = dir + nome + ".txt";
            var rapi = new ControladoraRapi();
            // The collector's file name is mapped to the desktop's "Inventarios/" folder.
            Assert.Equal("Inventarios/", rapi.GetTipoArquivo(Path.GetFileName(arquivo)));
            Assert.All(File.ReadAllLines(arquivo), l => Assert.Equal("05/12/2026", l.Split(';')[2]));
            // Points the desktop's settings at the Firebird test database before the import.
            BancoTeste.ConfiguraSettings();
            Assert.True(rapi.AddUpdtInventarioFB(arquivo));

            // Rows are ordered by item id, so they come back in counting order. Only the date part
            // of DATAHORA is compared.
            var importados = BancoTeste.Linhas("SELECT I.EAN, I.QTDE, I.USERCOLETOR, I.DATAHORA FROM COLETA_INVENTARIO_ITENS I JOIN COLETA_INVENTARIO C ON C.ID = I.IDCOLETA WHERE C.NOMEARQUIVO = @p0 ORDER BY I.ID", nome + ".txt")
                .Select(l => Tuple.Create((string)l[0], (decimal)l[1], l[2].ToString(), ((DateTime)l[3]).Date)).ToList();
            // QUEIJO's "2,5" arrives as 2.5. Both rows carry user "5" and the day set above.
            Assert.Equal(new[] { Tuple.Create(ARROZ, 3m, "5", new DateTime(2026, 12, 5)), Tuple.Create(QUEIJO, 2.5m, "5", new DateTime(2026, 12, 5)) }, importados);
        }

        [Fact]
        public void ProdutoComLotePassaPeloFormLoteEGuardaAValidade()
        {
            long id = NovoInventario("LOTES");
            Conta(LEITE, null);
            FormLote lote = Aberto<FormLote>();
            // A lot product is stored per expiry date, so the same date is used to look the item
            // up.
            DateTime validade = DateTime.Today.AddYears(1);
            Campo(lote, "dtpValidade").Text = validade.ToString("dd/MM/yyyy");
            Campo(lote, "txtQtde").Text = "6";
            ((Button)Campo(lote, "btnOk")).PerformClick();

            Item item = InventarioController.GetItemInvent(id.ToString(), false, LEITE, validade);
            Assert.NotNull(item);
            Assert.Equal(6, item.qtde);
            // After the lot dialog closes, the main form must be usable again.
            Assert.True(principal.Enabled);
        }

        [Fact]
        public void ValidadeDigitadaNoTecladoNumericoDoFormLote()
        {
            long id = NovoInventario("TECLADO");
            Conta(LEITE, null);
            FormLote lote = Aberto<FormLote>();
            // Day 15 and month 6 cannot be swapped for one another, so a wrong field order shows
            // in the text.
            DateTime validade = new DateTime(DateTime.Today.Year + 1, 6, 15);
            Control data = Campo(lote, "dtpValidade");
            // Each keypad digit lands in the box and is then released (KeyUp, as the window raises it).
            foreach (char c in validade.ToString("ddMMyyyy"))
            {
                data.Text += c;
                // Keys.NumPad0 plus the digit's offset gives the matching key; for example, '7'
                // becomes Keys.NumPad7.
                Evento(data, "OnKeyUp", new KeyEventArgs(Keys.NumPad0 + (c - '0')));
            }
            // The form inserts the slashes as the eight digits are typed, giving dd/MM/yyyy.
            Assert.Equal(validade.ToString("dd/MM/yyyy"), data.Text);
            Campo(lote, "txtQtde").Text = "2";
            // An empty list means OK raised no message.
            Assert.Empty(NotasBase.Dialogos(() => ((Button)Campo(lote, "btnOk")).PerformClick()));

            Assert.Equal(2, InventarioController.GetItemInvent(id.ToString(), false, LEITE, validade).qtde);
        }

        [Fact]
        public void EanDesconhecidoPedeOsDadosNoFormLoteComTresDecimais()
        {
            long id = NovoInventario("DESCONHECIDO");
            Conta(DESCONHECIDO, null);
            FormLote lote = Aberto<FormLote>();
            // An unknown code opens FormLote with "NÃO ENCONTRADO" as the product.
            Assert.Equal("NÃO ENCONTRADO", Campo(lote, "lblProduto").Text);
            Campo(lote, "dtpValidade").Text = DateTime.Today.AddMonths(2).ToString("dd/MM/yyyy");
            // Three decimals are kept: "1,255" is stored as 1.255.
            Campo(lote, "txtQtde").Text = "1,255";
            ((Button)Campo(lote, "btnOk")).PerformClick();

            Assert.Equal(1.255m, Contagem(id)[DESCONHECIDO]);
        }

        [Fact]
        public void SubstituirTrocaAQuantidadeEmVezDeSomar()
        {
            long id = NovoInventario("SUBSTITUIR");
            Conta(ARROZ, "5");
            // Holds the single row counted as 5.
            Item arroz = InventarioController.GetItensLista(id, false).Single();
            var produto = new Produto { ean = ARROZ, qtde = 2 };

            // Any value other than Statics.SOMA replaces the count: 5 becomes 2.
            Configs.somasubstituiInventario = Statics.SOMA + 1;
            Assert.True(InventarioController.UpdateProdutoInventario(arroz, produto));
            Assert.Equal(2, Contagem(id)[ARROZ]);

            Configs.somasubstituiInventario = Statics.SOMA;
            Assert.True(InventarioController.UpdateProdutoInventario(arroz, produto));
            // The item object is updated in place. After the replace it holds 2, so summing 2
            // gives 4, both in the object and in the table.
            Assert.Equal(4, arroz.qtde);
            Assert.Equal(4, Contagem(id)[ARROZ]);
        }
    }
}
