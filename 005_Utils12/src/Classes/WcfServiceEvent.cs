using System;

namespace Utils12.Classes
{
    /// <summary>
    /// Carries the text of one service event (Emodel.OnChanged, EtiquetaModel.OnChanged) to the
    /// server window.
    /// </summary>
    public class WcfServiceEvent : EventArgs
    {
        string i;

        public string Info
        {
            get { return i; }
            set { i = value; }
        }
    }
}
