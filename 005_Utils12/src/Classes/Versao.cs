/*
 * Carries two strings, Data and Vers, as plain properties over private fields.
 */
namespace Utils12.Classes{
    public class Versao{
        private string data;
        public string Data {
            get { return data; }
            set { data = value; }
        }
        private string versao;
        public string Vers {
            get { return versao; }
            set { versao = value; }
        }
    }
}
