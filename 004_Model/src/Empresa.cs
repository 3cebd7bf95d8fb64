/*
 * Holds one company record as public fields with no logic; callers set and read each field
 * directly.
 */
using System;

namespace Model
{
    public class Empresa
    {
        public double id;
        public string fantasia;
        public double cdag;
        public string nome;
        public string doc;
        public DateTime datalim;
        public int codsisctb;
        public string ipservidor;
        public string ipsupervisor;
        public int multideposito;
    }

}
