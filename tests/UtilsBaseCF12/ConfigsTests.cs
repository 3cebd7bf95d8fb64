/*
 * Round-trips config.cfg in a fresh folder set as Statics.endereco, first reading its key=value
 * lines, then saving and reloading them.
 */
using System.IO;
using UtilsBaseCF12;
using Xunit;

namespace Tests.UtilsBaseCF12
{
    [Collection("Statics")]
    public class ConfigsTests
    {
        [Fact]
        public void ReadsConfigCfgAndWritesItBack()
        {
            string dir = TestDirs.New();
            Statics.endereco = dir + Path.DirectorySeparatorChar;
            File.WriteAllLines(Path.Combine(dir, "config.cfg"), new[] {
                "ipServidor=127.0.0.1", "porta=8085", "", "separadorExportacao=;", "modulo_precos=True", "empresa=3", "porta=x" });

            Configs.CarregaConfigs();
            Assert.Equal("127.0.0.1", Configs.ipServidor);
            Assert.Equal(8085, Configs.porta);
            Assert.True(Configs.modulo_precos);

            Configs.ipServidor = "localhost";
            Configs.SalvaConfigs();
            // Clearing the value shows that the reload takes it from the saved file. porta,
            // separadorExportacao and empresa must survive the rewrite.
            Configs.ipServidor = null;
            Configs.CarregaConfigs();
            Assert.Equal("localhost", Configs.ipServidor);
            Assert.Equal(8085, Configs.porta);
            Assert.Equal(";", Configs.separadorExportacao);
            Assert.Equal(3, Configs.empresa);
        }
    }
}
