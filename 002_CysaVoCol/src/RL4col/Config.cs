/*
 * Edits the printer address, PIN and eleven numeric layout values kept in public fields. The
 * caller assigns the fields and shows the form. Load copies them into the boxes. Ok writes every
 * box back once all eleven numeric boxes parse as int, and Cancel leaves the fields untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RL4col {
  /// <summary>
  /// Settings of the portable label printer read by PrintBluetooth: the printer's Bluetooth address
  /// and PIN, and the label layout (code on/off, symbology, positions and sizes of code, price
  /// and description; positions are DPL rows and columns). Ok copies the boxes into the fields.
  /// </summary>
  public class Config : GarreNix.Forms.FenvozoForm {
    /// <summary>
    /// _mac and _pass take the box text as typed, with no check, so an empty box stores an empty
    /// string.
    /// </summary>
    public String _mac = "";
    public String _pass = "";
    /// <summary>
    /// These defaults appear in the boxes unless the caller assigns other values. After Ok each
    /// holds whatever int was typed, negatives included, since no range is checked.
    /// </summary>
    public int _cb = 1;
    public int _ct = 4;
    public int _cx = 10;
    public int _cy = 10;
    public int _cs = 2;
    public int _ps = 14;
    public int _py = 70;
    public int _px = 10;
    public int _ds = 8;
    public int _dy = 110;
    public int _dx = 10;

    private System.Windows.Forms.Label lblMac;
    private System.Windows.Forms.TextBox txtMac;
    private System.Windows.Forms.Label lblPass;
    private System.Windows.Forms.TextBox txtPass;
    private System.Windows.Forms.Label lblCb;
    private System.Windows.Forms.TextBox txtCb;
    private System.Windows.Forms.Label lblCt;
    private System.Windows.Forms.TextBox txtCt;
    private System.Windows.Forms.Label lblCx;
    private System.Windows.Forms.TextBox txtCx;
    private System.Windows.Forms.Label lblCy;
    private System.Windows.Forms.TextBox txtCy;
    private System.Windows.Forms.Label lblCs;
    private System.Windows.Forms.TextBox txtCs;
    private System.Windows.Forms.Label lblPs;
    private System.Windows.Forms.TextBox txtPs;
    private System.Windows.Forms.Label lblPy;
    private System.Windows.Forms.TextBox txtPy;
    private System.Windows.Forms.Label lblPx;
    private System.Windows.Forms.TextBox txtPx;
    private System.Windows.Forms.Label lblDs;
    private System.Windows.Forms.TextBox txtDs;
    private System.Windows.Forms.Label lblDy;
    private System.Windows.Forms.TextBox txtDy;
    private System.Windows.Forms.Label lblDx;
    private System.Windows.Forms.TextBox txtDx;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;

    public Config() {
      this.InitializeComponent();
      this.btnOk.Click += new EventHandler(btnOk_Click);
      this.btnCancel.Click += new EventHandler(btnCancel_Click);
      this.Load += new EventHandler(Config_Load);
    }

    /// <summary>
    /// Runs when the form is first shown, so fields assigned after that point never reach the
    /// boxes.
    /// </summary>
    private void Config_Load(object sender, EventArgs e) {
      txtMac.Text = _mac;
      txtPass.Text = _pass;
      txtCb.Text = _cb.ToString();
      txtCt.Text = _ct.ToString();
      txtCx.Text = _cx.ToString();
      txtCy.Text = _cy.ToString();
      txtCs.Text = _cs.ToString();
      txtPs.Text = _ps.ToString();
      txtPy.Text = _py.ToString();
      txtPx.Text = _px.ToString();
      txtDs.Text = _ds.ToString();
      txtDy.Text = _dy.ToString();
      txtDx.Text = _dx.ToString();
    }

    /// <summary>
    /// A box that is not a whole number keeps the dialog open with focus on it.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e) {
      int valor;
      // int.TryParse with default styles accepts a sign and surrounding spaces, so " -3" passes.
      // Text beyond int's range, such as 99999999999, fails and stops here before any field is
      // touched.
      foreach(TextBox t in new TextBox[] {txtCb, txtCt, txtCx, txtCy, txtCs, txtPs, txtPy, txtPx, txtDs, txtDy, txtDx}) {
        if(!int.TryParse(t.Text, out valor)) {
          t.Focus();
          return;
        }
      }
      _mac = txtMac.Text;
      _pass = txtPass.Text;
      // Each Parse sees the same text TryParse already accepted, so none of these can throw.
      _cb = int.Parse(txtCb.Text);
      _ct = int.Parse(txtCt.Text);
      _cx = int.Parse(txtCx.Text);
      _cy = int.Parse(txtCy.Text);
      _cs = int.Parse(txtCs.Text);
      _ps = int.Parse(txtPs.Text);
      _py = int.Parse(txtPy.Text);
      _px = int.Parse(txtPx.Text);
      _ds = int.Parse(txtDs.Text);
      _dy = int.Parse(txtDy.Text);
      _dx = int.Parse(txtDx.Text);
      // Set last, so a caller that sees OK reads fields that are already all updated.
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      // The fields stay as they were, so the caller keeps its previous settings.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Rows sit 25 pixels apart from y 30. Tab order runs top to bottom, from txtMac at 0 to
    /// btnCancel at 14. AutoScroll lets the 395-pixel-high client area scroll when the window is
    /// smaller.
    /// </summary>
    private void InitializeComponent() {
      this.lblMac = new System.Windows.Forms.Label();
      this.txtMac = new System.Windows.Forms.TextBox();
      this.lblPass = new System.Windows.Forms.Label();
      this.txtPass = new System.Windows.Forms.TextBox();
      this.lblCb = new System.Windows.Forms.Label();
      this.txtCb = new System.Windows.Forms.TextBox();
      this.lblCt = new System.Windows.Forms.Label();
      this.txtCt = new System.Windows.Forms.TextBox();
      this.lblCx = new System.Windows.Forms.Label();
      this.txtCx = new System.Windows.Forms.TextBox();
      this.lblCy = new System.Windows.Forms.Label();
      this.txtCy = new System.Windows.Forms.TextBox();
      this.lblCs = new System.Windows.Forms.Label();
      this.txtCs = new System.Windows.Forms.TextBox();
      this.lblPs = new System.Windows.Forms.Label();
      this.txtPs = new System.Windows.Forms.TextBox();
      this.lblPy = new System.Windows.Forms.Label();
      this.txtPy = new System.Windows.Forms.TextBox();
      this.lblPx = new System.Windows.Forms.Label();
      this.txtPx = new System.Windows.Forms.TextBox();
      this.lblDs = new System.Windows.Forms.Label();
      this.txtDs = new System.Windows.Forms.TextBox();
      this.lblDy = new System.Windows.Forms.Label();
      this.txtDy = new System.Windows.Forms.TextBox();
      this.lblDx = new System.Windows.Forms.Label();
      this.txtDx = new System.Windows.Forms.TextBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblMac
      // 
      this.lblMac.Location = new System.Drawing.Point(4, 33);
      this.lblMac.Name = "lblMac";
      this.lblMac.Size = new System.Drawing.Size(120, 20);
      this.lblMac.Text = "Mac:";
      // 
      // txtMac
      // 
      this.txtMac.Location = new System.Drawing.Point(128, 30);
      this.txtMac.Name = "txtMac";
      this.txtMac.Size = new System.Drawing.Size(104, 23);
      this.txtMac.TabIndex = 0;
      // 
      // lblPass
      // 
      this.lblPass.Location = new System.Drawing.Point(4, 58);
      this.lblPass.Name = "lblPass";
      this.lblPass.Size = new System.Drawing.Size(120, 20);
      this.lblPass.Text = "Senha:";
      // 
      // txtPass
      // 
      this.txtPass.Location = new System.Drawing.Point(128, 55);
      this.txtPass.Name = "txtPass";
      this.txtPass.Size = new System.Drawing.Size(104, 23);
      this.txtPass.TabIndex = 1;
      // 
      // lblCb
      // 
      this.lblCb.Location = new System.Drawing.Point(4, 83);
      this.lblCb.Name = "lblCb";
      this.lblCb.Size = new System.Drawing.Size(120, 20);
      this.lblCb.Text = "Cód. barras (1=sim):";
      // 
      // txtCb
      // 
      this.txtCb.Location = new System.Drawing.Point(128, 80);
      this.txtCb.Name = "txtCb";
      this.txtCb.Size = new System.Drawing.Size(104, 23);
      this.txtCb.TabIndex = 2;
      // 
      // lblCt
      // 
      this.lblCt.Location = new System.Drawing.Point(4, 108);
      this.lblCt.Name = "lblCt";
      this.lblCt.Size = new System.Drawing.Size(120, 20);
      this.lblCt.Text = "Tipo código:";
      // 
      // txtCt
      // 
      this.txtCt.Location = new System.Drawing.Point(128, 105);
      this.txtCt.Name = "txtCt";
      this.txtCt.Size = new System.Drawing.Size(104, 23);
      this.txtCt.TabIndex = 3;
      // 
      // lblCx
      // 
      this.lblCx.Location = new System.Drawing.Point(4, 133);
      this.lblCx.Name = "lblCx";
      this.lblCx.Size = new System.Drawing.Size(120, 20);
      this.lblCx.Text = "Código X:";
      // 
      // txtCx
      // 
      this.txtCx.Location = new System.Drawing.Point(128, 130);
      this.txtCx.Name = "txtCx";
      this.txtCx.Size = new System.Drawing.Size(104, 23);
      this.txtCx.TabIndex = 4;
      // 
      // lblCy
      // 
      this.lblCy.Location = new System.Drawing.Point(4, 158);
      this.lblCy.Name = "lblCy";
      this.lblCy.Size = new System.Drawing.Size(120, 20);
      this.lblCy.Text = "Código Y:";
      // 
      // txtCy
      // 
      this.txtCy.Location = new System.Drawing.Point(128, 155);
      this.txtCy.Name = "txtCy";
      this.txtCy.Size = new System.Drawing.Size(104, 23);
      this.txtCy.TabIndex = 5;
      // 
      // lblCs
      // 
      this.lblCs.Location = new System.Drawing.Point(4, 183);
      this.lblCs.Name = "lblCs";
      this.lblCs.Size = new System.Drawing.Size(120, 20);
      this.lblCs.Text = "Código larg.:";
      // 
      // txtCs
      // 
      this.txtCs.Location = new System.Drawing.Point(128, 180);
      this.txtCs.Name = "txtCs";
      this.txtCs.Size = new System.Drawing.Size(104, 23);
      this.txtCs.TabIndex = 6;
      // 
      // lblPs
      // 
      this.lblPs.Location = new System.Drawing.Point(4, 208);
      this.lblPs.Name = "lblPs";
      this.lblPs.Size = new System.Drawing.Size(120, 20);
      this.lblPs.Text = "Preço fonte:";
      // 
      // txtPs
      // 
      this.txtPs.Location = new System.Drawing.Point(128, 205);
      this.txtPs.Name = "txtPs";
      this.txtPs.Size = new System.Drawing.Size(104, 23);
      this.txtPs.TabIndex = 7;
      // 
      // lblPy
      // 
      this.lblPy.Location = new System.Drawing.Point(4, 233);
      this.lblPy.Name = "lblPy";
      this.lblPy.Size = new System.Drawing.Size(120, 20);
      this.lblPy.Text = "Preço Y:";
      // 
      // txtPy
      // 
      this.txtPy.Location = new System.Drawing.Point(128, 230);
      this.txtPy.Name = "txtPy";
      this.txtPy.Size = new System.Drawing.Size(104, 23);
      this.txtPy.TabIndex = 8;
      // 
      // lblPx
      // 
      this.lblPx.Location = new System.Drawing.Point(4, 258);
      this.lblPx.Name = "lblPx";
      this.lblPx.Size = new System.Drawing.Size(120, 20);
      this.lblPx.Text = "Preço X:";
      // 
      // txtPx
      // 
      this.txtPx.Location = new System.Drawing.Point(128, 255);
      this.txtPx.Name = "txtPx";
      this.txtPx.Size = new System.Drawing.Size(104, 23);
      this.txtPx.TabIndex = 9;
      // 
      // lblDs
      // 
      this.lblDs.Location = new System.Drawing.Point(4, 283);
      this.lblDs.Name = "lblDs";
      this.lblDs.Size = new System.Drawing.Size(120, 20);
      this.lblDs.Text = "Descr. fonte:";
      // 
      // txtDs
      // 
      this.txtDs.Location = new System.Drawing.Point(128, 280);
      this.txtDs.Name = "txtDs";
      this.txtDs.Size = new System.Drawing.Size(104, 23);
      this.txtDs.TabIndex = 10;
      // 
      // lblDy
      // 
      this.lblDy.Location = new System.Drawing.Point(4, 308);
      this.lblDy.Name = "lblDy";
      this.lblDy.Size = new System.Drawing.Size(120, 20);
      this.lblDy.Text = "Descr. Y:";
      // 
      // txtDy
      // 
      this.txtDy.Location = new System.Drawing.Point(128, 305);
      this.txtDy.Name = "txtDy";
      this.txtDy.Size = new System.Drawing.Size(104, 23);
      this.txtDy.TabIndex = 11;
      // 
      // lblDx
      // 
      this.lblDx.Location = new System.Drawing.Point(4, 333);
      this.lblDx.Name = "lblDx";
      this.lblDx.Size = new System.Drawing.Size(120, 20);
      this.lblDx.Text = "Descr. X:";
      // 
      // txtDx
      // 
      this.txtDx.Location = new System.Drawing.Point(128, 330);
      this.txtDx.Name = "txtDx";
      this.txtDx.Size = new System.Drawing.Size(104, 23);
      this.txtDx.TabIndex = 12;
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(4, 359);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(110, 28);
      this.btnOk.TabIndex = 13;
      this.btnOk.Text = "Ok";
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(122, 359);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(110, 28);
      this.btnCancel.TabIndex = 14;
      this.btnCancel.Text = "Cancelar";
      // 
      // Config
      // 
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(238, 395);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.txtDx);
      this.Controls.Add(this.lblDx);
      this.Controls.Add(this.txtDy);
      this.Controls.Add(this.lblDy);
      this.Controls.Add(this.txtDs);
      this.Controls.Add(this.lblDs);
      this.Controls.Add(this.txtPx);
      this.Controls.Add(this.lblPx);
      this.Controls.Add(this.txtPy);
      this.Controls.Add(this.lblPy);
      this.Controls.Add(this.txtPs);
      this.Controls.Add(this.lblPs);
      this.Controls.Add(this.txtCs);
      this.Controls.Add(this.lblCs);
      this.Controls.Add(this.txtCy);
      this.Controls.Add(this.lblCy);
      this.Controls.Add(this.txtCx);
      this.Controls.Add(this.lblCx);
      this.Controls.Add(this.txtCt);
      this.Controls.Add(this.lblCt);
      this.Controls.Add(this.txtCb);
      this.Controls.Add(this.lblCb);
      this.Controls.Add(this.txtPass);
      this.Controls.Add(this.lblPass);
      this.Controls.Add(this.txtMac);
      this.Controls.Add(this.lblMac);
      this.Name = "Config";
      this.Text = "Config.";
      this.ResumeLayout(false);
    }
  }
}
