/*
 * Runs the Firebird controller against a live database that BancoTeste.ConfiguraSettings sets up,
 * and each test calls it first. The tests write through a stored procedure and read the row back,
 * round-trip a configuration value, check that a failing block throws, and check how calls fail
 * once the connection points at a port that does not answer.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using Model;
using Utils12;
using Utils12.Classes.Banco;
using Utils12.ServiceModel;
using Xunit;

namespace Tests.Utils12Tests
{
    [Collection("Statics")]
    public class ControladoraBancoFirebirdTests
    {
        [Fact]
        public void ProcedureComParametrosGravaEConsultaLe()
        {
            BancoTeste.ConfiguraSettings();
            // A fresh key on each run keeps rows from earlier runs from matching, and it can be
            // pasted into the SELECT below because it holds only a letter and hex digits.
            string chave = "t" + Guid.NewGuid().ToString("N");

            ControladoraBancoFirebird.ExecuteProcedure("IS$INSERTCONFIGURACAOESPECIFICA",
                new[] { new FbParameter("@P_CHAVE", chave), new FbParameter("@P_VALOR", "valor 1") });

            FbDataReader dr = ControladoraBancoFirebird.ExecuteQuery("SELECT VALOR FROM CONFIGURACAO_ESPECIFICA WHERE CHAVE = '" + chave + "'", false);
            Assert.True(dr.Read());
            Assert.Equal("valor 1", dr.GetString(0));
            dr.Dispose();
        }

        [Fact]
        public void ConfiguracaoComAspasVoltaIgual()
        {
            BancoTeste.ConfiguraSettings();
            string chave = "t" + Guid.NewGuid().ToString("N");

            ControladoraBancoFirebird.SetConfigEspecifica(chave, "d'água");

            Assert.Equal("d'água", ControladoraBancoFirebird.GetConfigEspecifica(chave));
            // A key that was never written reads back as an empty string, not null.
            Assert.Equal("", ControladoraBancoFirebird.GetConfigEspecifica(chave + "x"));
        }

        [Fact]
        public void BlocoComUmComandoQueFalhaAvisaOChamador()
        {
            BancoTeste.ConfiguraSettings();

            Assert.ThrowsAny<Exception>(() => ControladoraBancoFirebird.ExecuteBlcokNonQuery(new[] { "DELETE FROM TABELA_QUE_NAO_EXISTE" }));
        }

        [Fact]
        public void SemServidorConsultasFalhamSemMensagem()
        {
            BancoTeste.ConfiguraSettings();
            try
            {
                // Closing first means the next call cannot reuse a connection opened on the
                // working port.
                ControladoraBancoFirebird.FechaConexao();
                Statics.porta = "3059";

                Assert.Null(ControladoraBancoFirebird.ExecuteQuery("SELECT 1 FROM RDB$DATABASE", false));
                Assert.Equal("", ControladoraBancoFirebird.GetConfigEspecifica("versao"));
                Produto p = ProdutoModel.Consulta("7891234567895", 1);
                Assert.Null(p.ean);
                // When the lookup fails, the product's ean stays null and its first address holds
                // the error text.
                Assert.Equal("Falha ao realizar a consulta de coletores;", p.enderecos[0]);
            }
            finally
            {
                // Restores the working settings for the tests that follow.
                BancoTeste.ConfiguraSettings();
            }
        }
    }
}
