// Stand-in for ASRDisp.exe, the program that shows the collector's screen on the desktop
// (MediatorPrincipal.RemoteScreen starts it from the program folder and docks its window). The
// device's screen cannot be had here: this small window program opens a window titled
// "ASRDisp.exe" that names the collector folder (RAPI_DEVICE_DIR, see stubs/System.Devices) and
// stays open until closed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ASRDisp
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            var janela = new Form
            {
                Text = "ASRDisp.exe",
                ClientSize = new Size(240, 320),
                StartPosition = FormStartPosition.Manual,
                Location = new Point(0, 0)
            };
            var tela = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.Black,
                ForeColor = Color.White,
                Text = "Tela do coletor\n" + (Environment.GetEnvironmentVariable("RAPI_DEVICE_DIR") ?? "")
            };
            janela.Controls.Add(tela);
            Application.Run(janela);
        }
    }
}
