/*
 * Holds a user's id, code and name as properties over private fields with no checks. Each setter
 * stores its value unchanged.
 */
using System;

namespace Model
{
    public class User
    {
        private double id;
        private String code;
        private String nome;

        public Double Id
        {
            get { return id; }
            set { id = value; }
        }

        public String Code
        {
            get { return code; }
            set { code = value; }
        }

        public String Nome
        {
            get { return nome; }
            set { nome = value; }
        }
    }
}
