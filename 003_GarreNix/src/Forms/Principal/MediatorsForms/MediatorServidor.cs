/*
 * Hosts a WCF service on a background thread and shows its status, along with change messages from
 * Emodel and EtiquetaModel, in the form's server text box. Every status line goes through
 * setaTextoText, which traces it and moves it onto the UI thread before appending it. The form's
 * close button also starts and stops a 5-second timer that pings the address typed in txtIPping.
 * FechaThreadServidor aborts the thread that InitComponents started.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Windows.Forms;
using GarreNix.Classes;
using ISService;
using Utils12.Classes;
using Utils12.ServiceModel;
using UtilsBaseCF12.Sockets;

namespace GarreNix.Forms.Principal.MediatorsForms {
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall, 
        ConcurrencyMode = ConcurrencyMode.Multiple, 
        IncludeExceptionDetailInFaults = true,
        MaxItemsInObjectGraph = Int32.MaxValue)
    ]

    public class MediatorServidor {
        #region Variaveis Globais

        private TextBox txtServidor;
        private Button btnFechaJanela;
        /// <summary>
        /// The interval is 5000 ms. Elapsed runs on a thread-pool thread, so timer_Elapsed runs off
        /// the UI thread.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer(5000); 
        private FormServidor form;
        /// <summary>
        /// The host is static, so it is shared across instances; InicializaServidor closes any
        /// earlier host before it builds a new one.
        /// </summary>
        static ServiceHost m_svcHost = null;
        #endregion

        public MediatorServidor(FormServidor form) {
            this.form = form;

            InitComponents();

            // Model change messages reach the text box through the same thread-marshalling path as
            // the server's own status lines.
            Emodel.Changed += WcfService_Changed;
            EtiquetaModel.Changed += WcfService_Changed;
        }

        private void WcfService_Changed(object sender, EventArgs e) {
            setaTextoText((e as WcfServiceEvent).Info);
        }

        private void InitComponents() {
            txtServidor = form.TxtServidor;
            btnFechaJanela = form.BtnFechaJanela;
            // Opening the host runs on a background thread, so the form is not blocked and the
            // thread does not keep the process alive. The thread is stored in Constantes so that
            // FechaThreadServidor can abort it.
            Constantes.ThreadServidor = new Thread(InicializaServidor);
            Constantes.ThreadServidor.IsBackground = true;
            Constantes.ThreadServidor.Start();

            btnFechaJanela.Click += OnClickFechar;
            // The Tag marks the ping state: "0" means idle and "1" means pinging. OnClickFechar
            // reads and flips it.
            btnFechaJanela.Tag = "0";
        }

        private void InicializaServidor() {
            try {
                #region Open a service
                int minWorkerThreads;
                int minIocpThreads;

                ThreadPool.GetMinThreads(out minWorkerThreads, out minIocpThreads);
                // This raises the minimum number of worker threads to the processor count (for
                // example, 8 on an 8-core machine) and keeps the IOCP minimum. The result of the
                // call does not change what happens next.
                if(ThreadPool.SetMinThreads(Environment.ProcessorCount, minIocpThreads)) {
                } else {
                }

                ThreadPool.SetMaxThreads(16, 32);
                ServicePointManager.DefaultConnectionLimit = 10000;

                // define the CysaVo service contract.
				ContractDescription cd = new ContractDescription("CysaVo");
                cd.ProtectionLevel = ProtectionLevel.None;
                cd.SessionMode = SessionMode.Allowed;

                if(m_svcHost != null) m_svcHost.Close();

                // No base addresses are passed here, so addresses and endpoints come from the
                // application configuration. The status message below reads the first base
                // address; if there is none, the exception is reported by the catch.
                m_svcHost = new ServiceHost(typeof(ISService.ISService), new Uri[0]);
                var serviceBehavior = m_svcHost.Description.Behaviors[0] as ServiceBehaviorAttribute;
                
                // This reuses a throttling behavior that is already present, or adds one, and then
                // allows up to 1000 concurrent sessions, calls and instances.
                var throttle = m_svcHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                if(throttle == null) {
                    throttle = new ServiceThrottlingBehavior();
                    m_svcHost.Description.Behaviors.Add(throttle);
                }
                throttle.MaxConcurrentSessions = 1000;
                throttle.MaxConcurrentCalls = 1000;
                throttle.MaxConcurrentInstances = 1000;

                // The behavior is set on the host's description, so these settings apply to
                // ISService.ISService whatever its own attribute says.
                var serviceBihaviorAttribute = m_svcHost.Description.Behaviors.Find<ServiceBehaviorAttribute>();
                if(serviceBihaviorAttribute == null) {
                    serviceBihaviorAttribute = new ServiceBehaviorAttribute();
                    m_svcHost.Description.Behaviors.Add(serviceBihaviorAttribute);
                }
                serviceBihaviorAttribute.MaxItemsInObjectGraph = Int32.MaxValue;
                serviceBihaviorAttribute.InstanceContextMode = InstanceContextMode.PerCall;
                serviceBihaviorAttribute.ConcurrencyMode = ConcurrencyMode.Multiple;  
                
                // The relative address "mex" is resolved against a net.tcp base address, so the
                // configuration must provide one for Open to succeed.
                m_svcHost.AddServiceEndpoint(
                    typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexTcpBinding(), "mex");
                
                
                m_svcHost.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.None;
                
                // Open the ServiceHost to start listening for messages.
                
                m_svcHost.Open();

                #endregion
                                
				setaTextoText("CysaVo Service Running @ " + m_svcHost.BaseAddresses[0].ToString());
            } catch (Exception ex) {
                setaTextoText("CysaVo Service Error " + ex.Message);
            }

        }

        public void FechaThreadServidor() {
            // Join blocks until the aborted thread has actually ended.
            Constantes.ThreadServidor.Abort();
            Constantes.ThreadServidor.Join();
        }

        public void IniciaThreadServidor() {
        }

        public void OnClickFechar(object obj, EventArgs e) {
            // Pinging starts only when an IP is typed. Elapsed is attached on start and detached
            // on stop, so repeated toggles never leave two handlers attached.
            if(btnFechaJanela.Tag.ToString() == "0") {
                if(form.txtIPping.Text != "") {
                    btnFechaJanela.Tag = "1";
                    btnFechaJanela.Text = "Stop";
                    timer.Elapsed += timer_Elapsed;
                    timer.AutoReset = true;
                    timer.Enabled = true;
                }
			} else {
                btnFechaJanela.Tag = "0";
                btnFechaJanela.Text = "Ping Log";
                timer.Elapsed -= timer_Elapsed;
                timer.AutoReset = false;
                timer.Enabled = false;
            };
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            try {
                // The current text box value is read on every tick, so a new IP takes effect on
                // the next ping.
                PingExample.Main(new List<string>() { form.txtIPping.Text }.ToArray());
            } catch(Exception ex) {
                // Exceptions are traced here rather than left to escape the timer callback.
                TraceLog.Trace(ex.Message + "\n\r" + ex.StackTrace);
            }
        }

        void host_Closed(object sender, EventArgs e) {
            setaTextoText("CysaVo Service Closed: " + e.ToString());
        }

        void host_Faulted(object sender, EventArgs e) {
            setaTextoText("CysaVo Service Faulted: " + e.ToString());
        }

        void host_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e) {
            setaTextoText("CysaVo Service communication: " + e.Message);
        }

        void host_Opened(object sender, EventArgs e) {
            setaTextoText("CysaVo Service Running..." + e.ToString());
        }

        /// <summary>
        /// When called off the UI thread, the method traces the text, adds the short time in front,
        /// and re-invokes itself on the UI thread, where the stamped text is traced again and
        /// appended. For example, "X" from the server thread becomes "hh:mm : X" followed by a
        /// blank line, and then the box scrolls to the end.
        /// </summary>
        private void setaTextoText(string tex) {
            try {
                TraceLog.Trace(tex);
                if(txtServidor.InvokeRequired) {
                    tex = DateTime.Now.ToShortTimeString() + " : " + tex;
                    txtServidor.Invoke(new SetaTextBox(setaTextoText), new object[] { tex });
                } else {
                    txtServidor.Text += tex + "\r\n\r\n";
                    txtServidor.Select(txtServidor.Text.Length, 0);
                    txtServidor.ScrollToCaret();
                }
            } catch(Exception err) {
                TraceLog.Trace(err.Message);
            }
        }

        public void AddBindingParameters(ServiceDescription serviceDescription,
            ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints,
            BindingParameterCollection bindingParameters) {
                
		}

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
        }

        public object AfterReceiveRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel, InstanceContext instanceContext) {
            Console.WriteLine("IDispatchMessageInspector.AfterReceiveRequest called.");
            // Returning null means BeforeSendReply receives no correlation state.
            return null;
        }

        public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState) {
            Console.WriteLine("IDispatchMessageInspector.BeforeSendReply called.");
        }
    }   
}
