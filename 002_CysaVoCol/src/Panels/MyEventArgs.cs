/*
 * Event arguments that carry one settable text value, Info.
 */
using System;

namespace CysaVoCol.Panels
{
    class MyEventArgs : EventArgs
    {


        private string info;

        public string Info
        {
            get { return info; }
            set { info = value; }
        }

        public MyEventArgs() : base() { }
    }
}
