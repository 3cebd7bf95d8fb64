/*
 * Holds a user record: a numeric Id stored as a double, a text Code and a Nome, each a plain
 * property over its own private field.
 */
using System.Xml.Serialization;

namespace Utils12.Classes
{
    public class User
    {
        private double id;
        public double Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string nome;
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
    }
  
}
