using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// An open inventory list sent to the collector: id (negated for lists from the database),
    /// name, items and status. isCustom marks a list made on the collector; DocTroca holds the
    /// exchange document of an exchange (#TR) list, empty otherwise.
    /// </summary>
    public class ListaInventario
    {
        public long id;
        public string nome;
        public List<Item> itens;
        public bool status;
        public bool isCustom;
        public string DocTroca = "";
    }
}
