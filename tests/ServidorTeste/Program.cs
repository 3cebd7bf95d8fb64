using System;
using System.Windows.Forms;
using GarreNix.Forms.Principal;

namespace Tests.ServidorTeste
{
    /// <summary>
    /// GarreNix's Wi-Fi service window (FormServidor) on its own, for the collector's online tests:
    /// the collector's windows and this one each have a process of their own, as on the real
    /// machines (two window threads in one Mono process crash it now and then). The argument is the
    /// folder of the settings.ini it reads (BancoTeste.ConfiguraSettings).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Utils12.Statics.pastaDesktop = args[0];
            Utils12.Settings.Arquivo = args[0] + "settings.ini";
            Utils12.Settings.loadConfigs();
            Application.Run(new FormServidor());
        }
    }
}
