/*
 * Holds an id, a path and a flag as properties over private fields with no checks. Each setter
 * stores whatever it is given, null included.
 */
using System;

namespace Model
{
    public class PastaColetor
    {
        private String id;
        private String caminho;
        private bool caminho_padrao;

        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        public String Caminho
        {
            get { return caminho; }
            set { caminho = value; }
        }

        public bool Caminho_padrao
        {
            get { return caminho_padrao; }
            set { caminho_padrao = value; }
        }
    }
}
