/*
 * Event argument types: MyEventArgs carries one text value in Info, and NotaEventArgs carries a
 * list of Model.Nota together with a date field.
 */
using System;
using System.Collections.Generic;

namespace Utils12.Classes.Coletor
{
    class MyEventArgs:EventArgs
    {
        string i;

        public string Info
        {
            get { return i; }
            set { i = value; }
        }
    }

    public class NotaEventArgs:EventArgs
    {
        public DateTime data;

        private List<Model.Nota> __notas;

        public List<Model.Nota> notas
        {
            get { return __notas; }
            set { __notas = value; }
        }
    }
}
