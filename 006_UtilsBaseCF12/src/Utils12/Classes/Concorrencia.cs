/*
 * Plain data holder for a record with an id, name, address, an integer active flag and notes; each
 * property reads and writes its backing field directly, with no checks.
 */
namespace Utils12.Classes
{
    public class Concorrencia
    {
        private long id;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        private string nome;

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
        private string endereco;

        public string Endereco
        {
            get { return endereco; }
            set { endereco = value; }
        }

        /// <summary>
        /// Ativo is an int rather than a bool, so any integer can be stored.
        /// </summary>
        private int ativo;

        public int Ativo
        {
            get { return ativo; }
            set { ativo = value; }
        }
        private string obs;

        public string Obs
        {
            get { return obs; }
            set { obs = value; }
        }
    }
}
