/*
 * Carries a notification's title, message and timeout from a caller to subscribers of the
 * Notifying event. OnNotifying packs the three values into a NotifyArgs and raises the event with
 * the Notify instance as sender.
 */
using System;

namespace Utils12.Classes.Coletor
{
    public class NotifyArgs : EventArgs
    {
        private string _title, _msg;	
	    private int _timeout;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public int timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

    }

    public class Notify
    {
        public delegate void Eventhandler(object sender, NotifyArgs args);
        public event EventHandler Notifying;
        public void OnNotifying(string atitle,string amsg, int atimeout)
        {
            // With no subscribers the event field is null, so the call does nothing and builds no
            // arguments.
            if (Notifying != null)
            {
                NotifyArgs args = new NotifyArgs();
                args.title = atitle;
                args.msg = amsg;
                args.timeout = atimeout;
                Notifying(this, args);
            }
        }
    }

}
