/*
 * Runs the tray-icon host form that starts the application. Its constructor builds the tray menu
 * and subscribes to coletor notifications. It then checks the license through Constantes.qbch. If
 * the check passes, ExibeFormNotify creates the hidden FormServidor and FormPrincipal and stores
 * them in Constantes. If it fails, a key error may be shown, followed by the FormConfig dialog.
 * The menu, double-click and balloon handlers then act on those shared Constantes forms, so they
 * rely on ExibeFormNotify having run first. StartClient separately asks a license server over TCP
 * for the number of allowed collectors and stores the answer in Settings.QtdColetores.
 */
using FirebirdSql.Data.FirebirdClient;
using GarreNix.Classes;
using GarreNix.Forms.Coletores;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Utils12;

namespace GarreNix.Forms.Principal
{
    public partial class FormNotify : Form
    {
        /// <summary>
        /// All setup happens here in a fixed order: designer controls, notification hook, desktop
        /// folder, tray menu, then the license check that decides whether the other forms are
        /// created.
        /// </summary>
        public FormNotify()
        {
            InitializeComponent();
            Utils12.Classes.TraceLog.Trace("notify initialized");

            // Notifications raised through Statics.notify reach this form from now on and are
            // shown as tray balloons by notify_Notifying.
            Statics.notify.Notifying += notify_Notifying;

            //
            // Configura pasta desktop
            //
            try
            {
                // A failure here is logged and shown, but construction continues.
                Statics.pegaPastaDesktop();
                Utils12.Classes.TraceLog.Trace("pegou pasta desktop");
            }
            catch (Exception ex)
            {
                Utils12.Classes.TraceLog.Trace("Falha em pegaPastaDesktop()!\n" + ex.Message);
                MessageBox.Show("Falha em pegaPastaDesktop()!\n" + ex.Message);
            }

            //
            // Configura menu do notify
            //
            try
            {
                // The menu objects are created in code. Their fields are declared in the Designer
                // file, but InitializeComponent never assigns them.
                this.menuPrincipal = new ContextMenu();
                this.itemMenuSair = new MenuItem();
                this.itemMenuAbrirJanela = new System.Windows.Forms.MenuItem();
                this.itemMenuServidor = new System.Windows.Forms.MenuItem();
                Utils12.Classes.TraceLog.Trace("menu do notify configurado");

            }
            catch (Exception er)
            {
                Utils12.Classes.TraceLog.Trace("Falha em criar menuPrincipal!\n" + er.Message);
                MessageBox.Show("Falha em criar menuPrincipal!\n" + er.Message);
            }

            // The array order gives the menu order; the Index values set below (0, 1, 2) match it.
            this.menuPrincipal.MenuItems.AddRange(new MenuItem[] {
            this.itemMenuAbrirJanela,
            this.itemMenuServidor,
            this.itemMenuSair});
            Utils12.Classes.TraceLog.Trace("itens incluidos no menu");

            // 
            // itemMenuAbrirJanela
            // 
            this.itemMenuAbrirJanela.Index = 0;
            this.itemMenuAbrirJanela.Text = "&Abrir sistema";
            this.itemMenuAbrirJanela.Click += new EventHandler(OnClickAbrirJanela);

            // 
            // itemMenuServidor
            // 
            this.itemMenuServidor.Index = 1;
            this.itemMenuServidor.Text = "&Servidor";
            this.itemMenuServidor.Click += new EventHandler(OnClickServidor);

            // 
            // itemMenuSair
            // 
            this.itemMenuSair.Index = 2;
            this.itemMenuSair.Text = "Sair";
            this.itemMenuSair.Click += new EventHandler(OnClickSair);

            // Right-clicking the tray icon now opens this menu.
            this.notifyDesktop.ContextMenu = this.menuPrincipal;
            Utils12.Classes.TraceLog.Trace("contextMenu em notify");

            //
            // Configuração inicial
            //
            Constantes.formNotify = this;

            // The motherboard ID is only written to the trace log here.
            string hardwareKey = Constantes.qbch.GetMotherBoardID();
            Utils12.Classes.TraceLog.Trace("hardware key encontrado: " + hardwareKey);

            Utils12.Classes.TraceLog.Trace("teste de liberação");

            // The result chooses the path: true creates and hides the working forms via
            // ExibeFormNotify; false leads to the key error and configuration dialog.
            bool lib = Constantes.qbch.BuscaDoBanco();


            if (!lib)
            {
                string TrialKeyUnprotected = "";

                // With an empty Statics.Key no error message is shown, and the code goes straight
                // to FormConfig.
                if (Statics.Key != "")
                {
                    try
                    {
                        // A decryption exception is swallowed and leaves TrialKeyUnprotected
                        // empty, so the else branch runs and shows the raw key together with
                        // qbch.msg.
                        TrialKeyUnprotected = Constantes.qbch.DecryptData(Statics.Key);
                    }
                    catch
                    {
                    }
                    if (TrialKeyUnprotected != "")
                    {
                        // Array to store encoded Unicode  
                        // data after conversion  
                        byte[] bytes = Encoding.Default.GetBytes(TrialKeyUnprotected);
                        // The decrypted text is turned into bytes with the system default encoding
                        // and read back as UTF-8. Only the message below is shown after that.
                        TrialKeyUnprotected = Encoding.UTF8.GetString(bytes);

                        string msgLicenca = "Chave inválida!\n" + Constantes.qbch.msg;

                        MessageBox.Show(msgLicenca, "OPS!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    else
                        MessageBox.Show("Chave inválida!\n" + Statics.Key + Constantes.qbch.msg, "OPS!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

                // Opened modally with the reconnect button enabled. On this path ExibeFormNotify
                // is not called, so Constantes.form and Constantes.formServidor are not created
                // here.
                FormConfig conn = new FormConfig();
                conn.BtnReconectar.Enabled = true;
                conn.ShowDialog();
            }
            else
            {
                ExibeFormNotify();
            }
            Utils12.Classes.TraceLog.Trace("Fim Liberação");
        }

        /// <summary>
        /// Expects the EventArgs to be a Coletor.NotifyArgs. Any other type throws
        /// InvalidCastException, which is caught and shown in a message box. The balloon requests a
        /// 20000 ms display with a warning icon.
        /// </summary>
        void notify_Notifying(object sender, EventArgs e)
        {
            try
            {
                Utils12.Classes.Coletor.NotifyArgs notifyArgs = (Utils12.Classes.Coletor.NotifyArgs)e;
                this.notifyDesktop.ShowBalloonTip(20000, notifyArgs.title, notifyArgs.msg, ToolTipIcon.Warning);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Runs only after the user confirms with Yes.
        /// </summary>
        public void OnClickSair(object obj, EventArgs e)
        {
            if (MessageBox.Show("Deseja finalizar o programa?", "ATENÇÃO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The icon is hidden and stripped of its menu and image before being disposed, so
                // the tray entry goes away before the process ends.
                this.notifyDesktop.Visible = false;
                this.notifyDesktop.ContextMenu = null;
                this.notifyDesktop.Icon = null;
                this.notifyDesktop.Dispose();
                // Pending window messages are processed before the message loops are told to exit.
                Application.DoEvents();
                Application.Exit();

                Constantes.form.Dispose();
                // Ends the process with exit code 0 after the main form has been disposed.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Creates the two working forms hidden, disabled and out of the taskbar, and stores them
        /// in Constantes so the menu and double-click handlers can reach them. It then hides this
        /// host form and shows the tray balloon, whose text (product name plus Statics.Vers) comes
        /// from the Designer.
        /// </summary>
        public void ExibeFormNotify()
        {
            Constantes.formServidor = new FormServidor();
            Constantes.formServidor.WindowState = FormWindowState.Minimized;
            Constantes.formServidor.Visible = false;
            Constantes.formServidor.Enabled = false;
            Constantes.formServidor.ShowInTaskbar = false;
            Constantes.formServidor.Hide();

            Constantes.form = new FormPrincipal();
            Constantes.form.WindowState = FormWindowState.Minimized;
            Constantes.form.Visible = false;
            Constantes.form.Enabled = false;
            Constantes.form.ShowInTaskbar = false;
            Constantes.form.Hide();

            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.WindowState = FormWindowState.Minimized;
            this.Visible = false;
            this.Enabled = false;
            this.ShowInTaskbar = false;
            this.Hide();
            this.notifyDesktop.ShowBalloonTip(0);

            // When ABREJANELACONFIGURACAO is set, the main form is brought up at once and a
            // FormColetores is opened through Constantes.OpenForm.
            if (Constantes.ABREJANELACONFIGURACAO)
            {
                Constantes.form.ShowInTaskbar = true;
                Constantes.form.Visible = true;
                Constantes.form.Enabled = true;
                Constantes.form.Show();
                Constantes.form.Validate();
                Constantes.form.WindowState = FormWindowState.Normal;

                FormColetores frmColetor = new FormColetores();
                Constantes.OpenForm(frmColetor);
            }
        }

        /// <summary>
        /// Restores the main form created by ExibeFormNotify: normal state, visible, enabled and in
        /// the taskbar.
        /// </summary>
        public void OnClickAbrirJanela(object obj, EventArgs e)
        {
            Constantes.form.WindowState = FormWindowState.Normal;
            Constantes.form.Visible = true;
            Constantes.form.Enabled = true;
            Constantes.form.ShowInTaskbar = true;
            Constantes.form.Show();
        }

        /// <summary>
        /// Shows the server form and also makes the main form visible and enabled, without changing
        /// its window state or taskbar setting.
        /// </summary>
        public void OnClickServidor(object obj, EventArgs e)
        {
            Constantes.formServidor.WindowState = FormWindowState.Normal;
            Constantes.formServidor.Visible = true;
            Constantes.formServidor.Enabled = true;
            Constantes.formServidor.ShowInTaskbar = true;
            Constantes.formServidor.Show();

            Constantes.form.Visible = true;
            Constantes.form.Enabled = true;
        }

        /// <summary>
        /// Does the same as "Abrir sistema" and then activates the window. Any exception, for
        /// example when Constantes.form was never created, is swallowed.
        /// </summary>
        private void NotifyDesktop_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                Constantes.form.WindowState = FormWindowState.Normal;
                Constantes.form.Visible = true;
                Constantes.form.Enabled = true;
                Constantes.form.ShowInTaskbar = true;
                Constantes.form.Show();
                Constantes.form.Activate();
            }
            catch
            {

            }
        }

        // Client app is the one sending messages to a Server/listener.
        // Both listener and client can send and receive messages.
        // The client creates a socket and then begins attempts to connect.
        public bool StartClient(string message)
        {
            // Data buffer for incoming data.
            byte[] bytes = new byte[256];
            // Connect to a remote device.
            try
            {
                // The message is written to the trace log before any connection attempt.
                Utils12.Classes.TraceLog.Trace("StartClient " + message);

                // A malformed IP or port string throws outside the inner try. It is handled by the
                // outer catch, which only logs and returns false.
                IPAddress ipaddr = IPAddress.Parse(Settings.IpServidorLicencas);
                IPEndPoint remoteEP = new IPEndPoint(ipaddr, int.Parse(Settings.PortaServidorLicencas));

                // Create a TCP/IP  socket.
                Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Connect the socket to the remote endpoint. Catch any errors.
                try
                {
                    // A refused or unreachable connection raises SocketException, which leads to
                    // the settings prompt below.
                    sender.Connect(remoteEP);

                    // Encode the data string into a byte array.
                    byte[] msg = Encoding.UTF8.GetBytes(message + "<EOF>");

                    // Send the data through the socket.
                    int bytesSent = sender.Send(msg);

                    // Receive the response from the remote device.
                    int bytesRec = sender.Receive(bytes);
                    string retorno;
                    retorno = Encoding.UTF8.GetString(bytes, 0, bytesRec);
                    // Only the first ';'-separated field is used.
                    string[] splitStr_RetornoServidor = retorno.Split(';');
                    Utils12.Classes.TraceLog.Trace("resutlado: " + retorno);

                    // For example, the reply "NAOLIBERADO2;x" stores "0". The reply "5;x" stores
                    // "5" unchanged, without checking that it is numeric.
                    switch (splitStr_RetornoServidor[0])
                    {
                        case "NAOLIBERADO1":
                        case "NAOLIBERADO2":
                            Settings.QtdColetores = "0";
                            break;
                        default:
                        {
                            Settings.QtdColetores = splitStr_RetornoServidor[0];
                            break;
                        }
                    }
                            
                    // Release the socket.
                    sender.Shutdown(SocketShutdown.Receive);
                    sender.Close();
                    // True means the whole send/receive exchange completed, whatever count the
                    // server returned.
                    return true;

                }
                catch (ArgumentNullException ane)
                {
                    Utils12.Classes.TraceLog.Trace("ArgumentNullException : {0}" + ane.ToString());
                    Console.WriteLine("ArgumentNullException : {0}", ane.ToString());
                }
                catch (SocketException se)
                {
                    // OK opens the license-server settings dialog. In either case the exception is
                    // then logged and the method returns false.
                    if (MessageBox.Show(this, "Erro ao se conectar no servidor!\nDeseja alterar as configurações de conexão?", "Erro", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        FormConfiguraInformacoesServidorLicencas conf = new FormConfiguraInformacoesServidorLicencas();
                        conf.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("O programa será finalizado!");
                    }

                    Utils12.Classes.TraceLog.Trace("SocketException : {0}" + se.ToString());
                    Console.WriteLine("SocketException : {0}", se.ToString());
                }
                catch (Exception e)
                {
                    Utils12.Classes.TraceLog.Trace("Unexpected exception : {0}" + e.ToString());
                    Console.WriteLine("Unexpected exception : {0}", e.ToString());
                }
            }
            catch (Exception e)
            {
                Utils12.Classes.TraceLog.Trace(e.Message);
                Console.WriteLine(e.ToString());
            }
            // Reached after any caught exception.
            return false;
        }
    }
}
