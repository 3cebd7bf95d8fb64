/*
 * Checks ProdutoModel.Consulta against rows inserted into the test database. A full row maps field
 * by field, a row without an expiry date still reads its quantity, and an unknown EAN returns a
 * marker product instead of null.
 */
using System;
using Model;
using Utils12.ServiceModel;
using Xunit;

namespace Tests.Utils12Tests
{
    [Collection("Statics")]
    public class ProdutoModelTests
    {
        [Fact]
        public void ConsultaDevolveProdutoInserido()
        {
            BancoTeste.ConfiguraSettings();
            // Ticks modulo 10^12 give at most 12 digits, so with the '9' prefix the EAN stays
            // within 13 characters and differs from those of earlier runs.
            long id = DateTime.Now.Ticks % 1000000000000L;
            string ean = "9" + id;
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO, VENCIMENTO, QTDE, DECIMAIS, EMPRESA) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                id, ean, "FEIJÃO 1KG", 8.49m, new DateTime(2027, 3, 5), 12, 3, 1);

            Produto p = ProdutoModel.Consulta(ean, 1);

            Assert.Equal(ean, p.ean);
            Assert.Equal("FEIJÃO 1KG", p.descricao);
            Assert.Equal(8.49m, p.preco);
            Assert.Equal(new DateTime(2027, 3, 5), p.vencimento);
            Assert.Equal(12m, p.qtde);
            Assert.Equal(3, p.decimais);
            // idprod holds the id as a double, and a product that is found has no enderecos.
            Assert.Equal((double)id, p.idprod);
            Assert.Null(p.enderecos);
        }

        [Fact]
        public void ConsultaDeProdutoSemVencimentoLeAQuantidade()
        {
            BancoTeste.ConfiguraSettings();
            long id = DateTime.Now.Ticks % 1000000000000L;
            string ean = "8" + id;
            BancoTeste.Executa("INSERT INTO PRODUTO (IDPROD, EAN, DESCRICAO, PRECO, QTDE, DECIMAIS, EMPRESA) VALUES (@p0, @p1, 'ARROZ 1KG', 5.5, 12, 0, 1)", id, ean);

            Produto p = ProdutoModel.Consulta(ean, 1);

            // A missing VENCIMENTO comes back as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, p.vencimento);
            Assert.Equal(12m, p.qtde);
        }

        [Fact]
        public void ConsultaDeEanAusenteDizNaoEncontrado()
        {
            BancoTeste.ConfiguraSettings();

            Produto p = ProdutoModel.Consulta("0000000000000", 1);

            Assert.Null(p.ean);
            // Not found is shown by a null ean and an enderecos array with a single entry.
            Assert.Equal(new[] { "NÃO ENCONTRADO" }, p.enderecos);
        }
    }
}
