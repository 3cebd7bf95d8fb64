/*
 * Shows a small always-on-top dialog with a label, a progress bar and an OK button that reports
 * file-transfer progress. Callers either set the bar's value directly (PerformStep,
 * PerformStepPercent) or animate fixed runs of steps (PerformStep60, PerformStepAB). Each step
 * sleeps on the calling thread and calls Update to repaint at once. Most methods swallow
 * exceptions, so an out-of-range value just leaves the bar unchanged.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Utils12.Forms
{
    public class Transferencia : System.Windows.Forms.Form
    {

		private ProgressBar pgBar;
		public ProgressBar PgBar
		{
			get
			{
				return pgBar;
			}
			set
			{
				pgBar = value;
			}
		}

		private System.Windows.Forms.Button btnOk;
		public System.Windows.Forms.Button BtnOk 
		{
			get
			{
				return btnOk;
			}
			set
			{
				btnOk = value;
			}
		}


		private System.Windows.Forms.Label lblTransferencia;
		public System.Windows.Forms.Label LblTransferencia
		{
			get
			{
				return lblTransferencia;
			}
			set
			{
				lblTransferencia = value;
			}
		}

        private System.ComponentModel.IContainer components = null;

        public Transferencia(int size)
        {
			// Replaces the designer's maximum of 1001 with the caller's size; any exception here
			// is swallowed, leaving the designer values.
			try
			{
				InitializeComponent();
				pgBar.Minimum = 1;
				pgBar.Maximum = size;
				pgBar.Step = 1;
			}
			catch (Exception)
			{
			}
        }

		public Transferencia()
		{
			try
			{
				InitializeComponent();
				pgBar.Minimum = 1;
				pgBar.Maximum = 100;
				pgBar.Step = 1;
			}
			catch 
			{
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transferencia));
            this.pgBar = new System.Windows.Forms.ProgressBar();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblTransferencia = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pgBar
            // 
            this.pgBar.ForeColor = System.Drawing.Color.Lime;
            this.pgBar.Location = new System.Drawing.Point(12, 37);
            this.pgBar.Maximum = 1001;
            this.pgBar.Name = "pgBar";
            this.pgBar.Size = new System.Drawing.Size(266, 23);
            this.pgBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pgBar.TabIndex = 0;
            this.pgBar.UseWaitCursor = true;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(117)))), ((int)(((byte)(73)))));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnOk.Location = new System.Drawing.Point(108, 66);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 29);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.UseWaitCursor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblTransferencia
            // 
            this.lblTransferencia.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransferencia.ForeColor = System.Drawing.Color.Navy;
            this.lblTransferencia.Location = new System.Drawing.Point(12, 9);
            this.lblTransferencia.Name = "lblTransferencia";
            this.lblTransferencia.Size = new System.Drawing.Size(266, 25);
            this.lblTransferencia.TabIndex = 2;
            this.lblTransferencia.Text = "Transferindo arquivos... Aguarde...";
            this.lblTransferencia.UseWaitCursor = true;
            // 
            // Transferencia
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.ClientSize = new System.Drawing.Size(290, 97);
            this.Controls.Add(this.lblTransferencia);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pgBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Transferencia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Transferência";
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

		private delegate void ModificaStep(float value);

		/// <summary>
		/// Avança a progress bar determinada
		/// </summary>
		public void PerformStep(int step)
		{
			try
			{
				// The value must lie within Minimum and Maximum. For example, 0 on a bar with
				// Minimum 1 throws and is ignored, so the bar keeps its old value.
				pgBar.Value = step;
				this.Update();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Avança a progress bar determinada
		/// </summary>
		public void PerformStep(int step, string description)
		{
			try
			{
				lblTransferencia.Text = description;
				this.Update();
				PerformStep(step);
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Avança a progress bar de 0 a 60%
		/// </summary>
		public void PerformStep60()
		{
			try
			{
				this.Invalidate();

				// Forces a 0–100 scale, so a bar created with a different size is rescaled before
				// stepping.
				if (pgBar.Maximum != 100) pgBar.Maximum = 100;

				// Sixty 1-unit steps about 15 ms apart block the caller for roughly 0.9 s. They
				// continue from the current value; a fresh bar at 1 ends at 61, and PerformStep
				// stops at Maximum.
				for (int i = 0; i < 60; i++)
				{
					Thread.Sleep(15);
					pgBar.PerformStep();
				}
				this.Update();
			}
			catch (Exception)
			{
			}
			
		}

		/// <summary>
		/// Avança a progress bar de 0 a 60%
		/// e modifica o label.
		/// </summary>
		public void PerformStep60(string description)
		{
			try
			{
				lblTransferencia.Text = description;
				this.Update();
				PerformStep60();
			}
			catch (Exception)
			{
			}			
		}


		/// <summary>
		/// Avança a progress bar de A a B.
		/// </summary>
		public void PerformStepAB(int a, int b)
		{
			this.Invalidate();

			if (pgBar.Maximum != 100) pgBar.Maximum = 100;

			// Only the difference b − a matters: (20, 50) adds 30 steps from wherever the bar is,
			// and b ≤ a does nothing. Errors are not caught here.
			for (int i = a; i < b; i++)
			{
				Thread.Sleep(15);
				pgBar.PerformStep();
			}
			this.Update();
		}


		/// <summary>
		/// Avança a progress bar de A a B
		/// e modifica o label.
		/// </summary>
		public void PerformStepAB(int a, int b, string description)
		{
			try
			{
				lblTransferencia.Text = description;
				this.Update();
				PerformStepAB(a, b);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Avança a progress bar X porcento.
		/// </summary>
		public void PerformStepPercent(decimal percentage)
		{
			try
			{
				if (pgBar.Maximum != 100) pgBar.Maximum = 100;
				// Rounds via the "0" format, e.g. 42.6 becomes 43. Values above 100 or below
				// Minimum throw and are ignored.
				pgBar.Value = int.Parse(percentage.ToString("0"));
				this.Update();
			}
			catch
			{
			}
		}


		/// <summary>
		/// Avança a progress bar X porcento
		/// e modifica o label.
		/// </summary>
		public void PerformStepPercent(decimal percentage, string description)
		{
			try
			{
				lblTransferencia.Text = description;
				PerformStepPercent(percentage);
				this.Update();
			}
			catch
			{
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
		   // Closing is the only action of the OK button; nothing else in this form closes the
		   // dialog.
		   Close();
		}
	}

}
