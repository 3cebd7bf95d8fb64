/*
 * Raises the static Changed event with a WcfServiceEvent whose Info holds the given text, and does
 * nothing when no handler is subscribed.
 */
using System;
using System.ServiceModel;

namespace Utils12.Classes
{
  public class Emodel
  {
    public delegate void Eventhandler(object sender, EventArgs args);

    public static event EventHandler Changed;

    public static void OnChanged(string str)
    {
      if (Changed != null)
      {
        WcfServiceEvent o = new WcfServiceEvent();
        o.Info = str;
        Changed(new object(), o);
      }
    }
    

  }
}
