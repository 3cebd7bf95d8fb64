/*
 * Tests the collector transfer controller against a folder that plays the connected device. Each
 * test gets the settings folder from BancoTeste.ConfiguraSettings and a fresh device folder with a
 * CysaVo subfolder. The constructor points RAPI_DEVICE_DIR and the device statics at them, and
 * Dispose clears them so later tests in the Statics collection see no device.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Utils12;
using Utils12.Classes.Coletor;
using Xunit;

namespace Tests.Utils12Tests
{
    /// <summary>The collector is the RAPI stand-in's folder (RAPI_DEVICE_DIR).</summary>
    [Collection("Statics")]
    public class ControladoraRapiTests : IDisposable
    {
        private readonly string local;
        private readonly string coletor;

        public ControladoraRapiTests()
        {
            local = BancoTeste.ConfiguraSettings();
            coletor = TestDirs.New();
            Directory.CreateDirectory(Path.Combine(coletor, "CysaVo"));
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", coletor);
            Statics.dispositivoConectado = "PocketPC";
            // This device-side path maps to the CysaVo subfolder of the device folder, where
            // EnviaBanco puts prod.s3db.
            Statics.caminhoDispositivo = "\\CysaVo\\";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", null);
            Statics.dispositivoConectado = "";
            Statics.caminhoDispositivo = "";
        }

        [Fact]
        public void EnviaERecebeBancoDoColetor()
        {
            var rapi = new ControladoraRapi { LblNotificao = new Label() };
            Directory.CreateDirectory(local + "tempbd");
            File.WriteAllText(local + "tempbd/prod.s3db", "banco do desktop");

            // Sends the local tempbd/prod.s3db to the device. The receive below then shows that
            // the copy back overwrites the local file and clears EnviaBancoNovamente.
            rapi.EnviaBanco();
            Assert.Equal("banco do desktop", File.ReadAllText(Path.Combine(coletor, "CysaVo", "prod.s3db")));

            File.WriteAllText(Path.Combine(coletor, "CysaVo", "prod.s3db"), "banco do coletor");
            Assert.True(rapi.RecebeBanco());
            Assert.Equal("banco do coletor", File.ReadAllText(local + "tempbd/prod.s3db"));
            Assert.False(rapi.EnviaBancoNovamente);
        }

        [Fact]
        public void RecebeBancoFalhaSemArquivoOuSemColetor()
        {
            var rapi = new ControladoraRapi { LblNotificao = new Label() };

            // No prod.s3db exists on the device yet, so receiving fails.
            Assert.False(rapi.RecebeBancoX("prod.s3db"));

            // A folder that does not exist stands for a disconnected collector, and the failed
            // receive leaves EnviaBancoNovamente set.
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", Path.Combine(coletor, "desligado"));
            Assert.False(rapi.RecebeBanco());
            Assert.True(rapi.EnviaBancoNovamente);
        }

        [Fact]
        public void ColetorComRegistroApagadoRecuperaChaveDoHkLib()
        {
            new ControladoraRapi { LblNotificao = new Label() }.SetaColetorConectado();
            string chave = Statics.chaveColetor;
            Assert.True(Guid.TryParse(chave, out _));
            Assert.Equal("PocketPC", Statics.dispositivoConectado);

            // Even after the .reg file beside the device folder is deleted and the key is cleared,
            // the next connection must give back the same key.
            File.Delete(coletor + ".reg");
            Statics.chaveColetor = "";
            new ControladoraRapi { LblNotificao = new Label() }.SetaColetorConectado();

            Assert.Equal(chave, Statics.chaveColetor);

            // A second collector on the same desktop keeps a key of its own, also once its registry is cleared.
            string segundo = TestDirs.New();
            Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", segundo);
            // A second device folder gets a new key, different from the first, and keeps it after
            // its own .reg file is deleted.
            new ControladoraRapi { LblNotificao = new Label() }.SetaColetorConectado();
            string chaveSegundo = Statics.chaveColetor;
            Assert.NotEqual(chave, chaveSegundo);
            File.Delete(segundo + ".reg");
            new ControladoraRapi { LblNotificao = new Label() }.SetaColetorConectado();
            Assert.Equal(chaveSegundo, Statics.chaveColetor);
        }
    }
}
