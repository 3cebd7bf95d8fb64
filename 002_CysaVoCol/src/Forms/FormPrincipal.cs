/*
 * Main window of the program. The constructor passes itself to MediatorPrincipal, which loads
 * settings, opens the database, builds and attaches the panels and reports splash progress. Only
 * then does InitializeComponent set the window properties, and the form is shown at
 * PerformStep(100). Closing the window closes the database connection and ends the process.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using GarreNix.Forms;
using UtilsBaseCF12.Forms;
using System.Windows.Forms;
using System.Drawing;
using UtilsBaseCF12.Classes;
using CysaVoCol.Classes;
using CysaVoCol.Forms.MediatorsForms;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Forms {
  public class FormPrincipal:FenvozoForm {

    private System.Windows.Forms.Timer timerConexao;

    /// <summary>
    /// All panels are built before InitializeComponent. The form stays hidden until the final
    /// PerformStep(100).
    /// </summary>
    public FormPrincipal() {
      MediatorPrincipal mp = new MediatorPrincipal(this);



      mp.InitComponents();
      mp.PerformStep(0);



      InitializeComponent();



      // When the primary screen's bounds start below the origin, the window is moved to the
      // screen's top at x = 0, so it is not placed above the visible area.
      if(Screen.PrimaryScreen.Bounds.Top>0) {
        Location = new System.Drawing.Point(0, Screen.PrimaryScreen.Bounds.Top);
      }


      mp.PerformStep(100);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPrincipal));
      SuspendLayout();
      AutoScaleDimensions = new SizeF(96F,96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      BackColor = Color.White;
      ClientSize = new Size(238,295);
      ControlBox = false;
      ForeColor = Color.Navy;
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      MaximizeBox = false;
      Name = "FormPrincipal";
      TopMost = true;
      ResumeLayout(false);

    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

    }

    protected override void OnClosed(EventArgs e) {

      base.OnClosed(e);
    }



    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {

      ControladoraBanco.FechaConexaoBanco();
      base.OnClosing(e);
      // After the connection is closed and the base closing logic runs, the current process is
      // killed outright, so the program ends here.
      Process currentProcess = Process.GetCurrentProcess();
      currentProcess.Kill();
    }

    private void timerConexao_Tick(object sender, EventArgs e) {

    }
  }
}
