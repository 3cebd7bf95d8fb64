/*
 * A test form that collects a printer address, password, EAN, description and price. It sends a
 * label built from the last three to the printer object and logs each attempt in a scrolling
 * status box. Enter walks focus from address to price and then to the print button. The printer's
 * cfg, not the text boxes, supplies the address and password used when printing: on form focus,
 * empty settings are filled from the boxes, otherwise the boxes are overwritten from the settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PinterTestCol
{
	public class BluetoothPrint : GarreNix.Forms.FenvozoForm
	{
		private System.Windows.Forms.Button btnSair;
		private System.Windows.Forms.Button btnConfig;
		private System.Windows.Forms.Button btnPrint;
		public System.Windows.Forms.TextBox txtMac;
		public System.Windows.Forms.TextBox txtPass;
		public System.Windows.Forms.TextBox txtEan;
		public System.Windows.Forms.TextBox txtDesc;
		public System.Windows.Forms.TextBox txtPreco;
		private System.Windows.Forms.Label lblMac;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox m_statusTextBox;

		/// <summary>
		/// Created in the constructor; its cfg holds the address, password and _ct values read on
		/// focus and when printing.
		/// </summary>
		public RL4col.PrintBluetooth printer ;

		public BluetoothPrint()
		{
			this.InitializeComponent();

			try
			{
				printer = new RL4col.PrintBluetooth();
			}
			catch(System.Exception e)
			{
				UtilsBaseCF12.Statics.Log.EscreveLog("in BluetoothPrint\n"+e.Message+"\n"+e.StackTrace);
				// Only the message is rethrown, with the stack trace going to the log, so the form
				// cannot be built without a working printer object.
				throw new System.Exception(e.Message);
			}

			txtPreco.TextAlign = HorizontalAlignment.Right;
		}

		private void txt_GotFocus(object sender, System.EventArgs e)
		{
			((TextBox) sender).SelectAll();
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// The logged address and password come from cfg, which is also what PrintIt receives,
			// not from the text boxes.
			m_statusTextBox.Text = m_statusTextBox.Text + "mac = " + printer.cfg._mac + " pass = " + printer.cfg._pass + "\r\n";
			m_statusTextBox.Text = m_statusTextBox.Text + "a imprimir (" + txtEan.Text + ", " + txtDesc.Text + ", " + txtPreco.Text + ")\r\n";

			try
			{
				// On failure the status box gets the message and the handler returns.
				printer.PrintIt(printer.PrintJob(txtEan.Text,txtDesc.Text,txtPreco.Text), printer.cfg._mac, printer.cfg._pass);
			}
			catch(System.Exception er)
			{
				UtilsBaseCF12.Statics.Log.EscreveLog("in btnPrint_Click\n"+er.Message+"\n"+er.StackTrace);
				m_statusTextBox.Text = m_statusTextBox.Text + "Falhou: " + er.Message + "\r\n";
				return;
			}
			txtEan.Focus();
		}

		private void btnSair_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btnConfig_Click(object sender, EventArgs e)
		{
			printer.cfg.ShowDialog();
		}

		private void m_statusTextBox_TextChanged(object sender, EventArgs e)
		{
			// Keeps the caret at the end so the newest status line stays visible.
			m_statusTextBox.SelectionStart = m_statusTextBox.TextLength;
			m_statusTextBox.ScrollToCaret();
		}

		private void txtPreco_TextChanged(object sender, EventArgs e)
		{

		}

		private void txtPreco_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits, backspace, LF and CR get through; every other key is swallowed, so no
			// decimal separator can be typed.
			if (!(Char.IsDigit(e.KeyChar) || (e.KeyChar == (char)Keys.Back) || e.KeyChar == (char)10 || e.KeyChar == (char)13))
			{
				e.Handled = true;
			}
			if(e.KeyChar == (char)10 || e.KeyChar == (char)13)
				btnPrint.Focus();
		}

		private void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			// txtPreco is absent from the switch because its own KeyPress handler moves focus to
			// the print button.
			if(e.KeyChar == (char)13)
			{
				switch(((TextBox)sender).Name)
				{
					case "txtMac":
						txtPass.Focus();
						break;
					case "txtPass":
						txtEan.Focus();
						break;
					case "txtEan":
						txtDesc.Focus();
						break;
					case "txtDesc":
						txtPreco.Focus();
						break;
				}
			}
		}

		private void txtPreco_LostFocus(object sender, EventArgs e)
		{
			txtPreco.TextChanged -=new EventHandler(txtPreco_TextChanged) ;
			// Stripping and then re-adding keeps a single prefix across repeated focus losses: "R$
			// 12" becomes "12", then "R$ 12" again.
			this.txtPreco.Text = this.txtPreco.Text.Replace("R$ ","");
			this.txtPreco.Text = "R$ "+this.txtPreco.Text;
			txtPreco.TextChanged +=new EventHandler(txtPreco_TextChanged) ;
		}

		private void txtMac_TextChanged(object sender, EventArgs e)
		{
			// Replacing Text moves the caret, so it is put back at the end and typing continues
			// after the last character.
			this.txtMac.Text = txtMac.Text.ToUpper();
			txtMac.Select(txtMac.Text.Length,0);
		}

		private void txtDesc_TextChanged(object sender, EventArgs e)
		{
			txtDesc.Text = txtDesc.Text.ToUpper();
			txtDesc.Select(txtDesc.Text.Length,0);
		}

		private void txtPass_TextChanged(object sender, EventArgs e)
		{
			this.txtPass.Text = this.txtPass.Text.ToUpper();
			txtPass.Select(txtPass.Text.Length,0);
		}

		private void InitializeComponent()
		{
			this.btnSair = new System.Windows.Forms.Button();
			this.btnConfig = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.txtMac = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.txtEan = new System.Windows.Forms.TextBox();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.txtPreco = new System.Windows.Forms.TextBox();
			this.lblMac = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_statusTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnSair
			// 
			this.btnSair.Location = new System.Drawing.Point(4, 194);
			this.btnSair.Name = "btnSair";
			this.btnSair.Size = new System.Drawing.Size(72, 32);
			this.btnSair.TabIndex = 0;
			this.btnSair.Text = "Sair";
			this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
			// 
			// btnConfig
			// 
			this.btnConfig.Location = new System.Drawing.Point(82, 194);
			this.btnConfig.Name = "btnConfig";
			this.btnConfig.Size = new System.Drawing.Size(72, 32);
			this.btnConfig.TabIndex = 1;
			this.btnConfig.Text = "Config.";
			this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(160, 194);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(72, 32);
			this.btnPrint.TabIndex = 2;
			this.btnPrint.Text = "Imprimir";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// txtMac
			// 
			this.txtMac.Location = new System.Drawing.Point(82, 49);
			this.txtMac.Name = "txtMac";
			this.txtMac.Size = new System.Drawing.Size(150, 23);
			this.txtMac.TabIndex = 3;
			this.txtMac.TextChanged += new System.EventHandler(this.txtMac_TextChanged);
			this.txtMac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(82, 78);
			this.txtPass.Name = "txtPass";
			this.txtPass.Size = new System.Drawing.Size(150, 23);
			this.txtPass.TabIndex = 4;
			this.txtPass.TextChanged += new System.EventHandler(this.txtPass_TextChanged);
			this.txtPass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtEan
			// 
			this.txtEan.Location = new System.Drawing.Point(82, 107);
			this.txtEan.Name = "txtEan";
			this.txtEan.Size = new System.Drawing.Size(150, 23);
			this.txtEan.TabIndex = 5;
			this.txtEan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(82, 136);
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(150, 23);
			this.txtDesc.TabIndex = 6;
			this.txtDesc.TextChanged += new System.EventHandler(this.txtDesc_TextChanged);
			this.txtDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txtPreco
			// 
			this.txtPreco.Location = new System.Drawing.Point(82, 165);
			this.txtPreco.Name = "txtPreco";
			this.txtPreco.Size = new System.Drawing.Size(150, 23);
			this.txtPreco.TabIndex = 7;
			this.txtPreco.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPreco_KeyPress);
			this.txtPreco.LostFocus += new System.EventHandler(this.txtPreco_LostFocus);
			// 
			// lblMac
			// 
			this.lblMac.Location = new System.Drawing.Point(4, 52);
			this.lblMac.Name = "lblMac";
			this.lblMac.Size = new System.Drawing.Size(75, 20);
			this.lblMac.Text = "Mac:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 81);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 20);
			this.label2.Text = "Password:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 110);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 20);
			this.label3.Text = "Ean:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(4, 139);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(75, 20);
			this.label4.Text = "Descrição:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 168);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 20);
			this.label5.Text = "Preço:";
			// 
			// m_statusTextBox
			// 
			this.m_statusTextBox.Location = new System.Drawing.Point(4, 238);
			this.m_statusTextBox.Multiline = true;
			this.m_statusTextBox.Name = "m_statusTextBox";
			this.m_statusTextBox.Size = new System.Drawing.Size(228, 49);
			this.m_statusTextBox.TabIndex = 13;
			this.m_statusTextBox.TextChanged += new System.EventHandler(this.m_statusTextBox_TextChanged);
			// 
			// BluetoothPrint
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(238, 294);
			this.Controls.Add(this.m_statusTextBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblMac);
			this.Controls.Add(this.txtPreco);
			this.Controls.Add(this.txtDesc);
			this.Controls.Add(this.txtEan);
			this.Controls.Add(this.txtPass);
			this.Controls.Add(this.txtMac);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnConfig);
			this.Controls.Add(this.btnSair);
			this.Name = "BluetoothPrint";
			this.GotFocus += new System.EventHandler(this.BluetoothPrint_GotFocus);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runs on every form focus, so values changed through the Config dialog overwrite the
		/// boxes the next time. A zero _ct is set to 4.
		/// </summary>
		private void BluetoothPrint_GotFocus(object sender, EventArgs e)
		{
			if(printer.cfg._mac==null || printer.cfg._mac == "")
				printer.cfg._mac = txtMac.Text;
			else
				txtMac.Text = printer.cfg._mac;
			
			if(printer.cfg._pass == null || printer.cfg._pass == "")
				printer.cfg._pass = txtPass.Text;
			else
				txtPass.Text = printer.cfg._pass;
			
			if(printer.cfg._ct==0)
				printer.cfg._ct = 4;
		}
	}
}
