/*
 * Carries one product's data as public fields with no logic. enderecos starts as null because no
 * list is assigned to it.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class Produto
    {
        public string descricao;
        public decimal preco;
        public decimal qtde;
        public DateTime vencimento;
        public List<string> enderecos;
        public string ean;
        public double loja;
        public int decimais;
        public double idprod;
        public int isLote;
        public string lote;
        public DateTime fabricacao;
    }    
}
