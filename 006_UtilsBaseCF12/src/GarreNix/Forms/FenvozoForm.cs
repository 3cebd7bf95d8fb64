/*
 * A base form with a logo strip, a thin green line and a hidden online-status label. It applies a
 * shared theme from Statics to every control the first time it paints. OnLoad moves each top-level
 * child named "Painel…" or "Panel…" to (0, 25). The first OnPaint walks the whole control tree,
 * sets colours and fonts by exact type name and then by a few control names, and hooks focus and
 * enabled handlers that keep colours current afterwards. The initialized flag limits that pass to
 * one run, and base.OnPaint is called only on that pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static UtilsBaseCF12.Statics;

namespace GarreNix.Forms
{
    public class FenvozoForm : Form
    {
        /// <summary>
        /// Holds the moved panels after OnLoad, then is replaced by the full control tree on the
        /// first paint.
        /// </summary>
        private List<Control> list;
        private Panel pnlGreen;
        private PictureBox imgLogo;
        private Label lblOnline;
        private bool initialized;

        public Label LblOnline
        {
            get { return lblOnline; }
            set { lblOnline = value; }
        }
        public PictureBox ImgLogo
        {
            get { return imgLogo; }
            set { imgLogo = value; }
        }

        public FenvozoForm()
        {
            InitializeComponent();
            initialized = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only direct children of the form are considered; nested panels keep their positions.
            list = getAllPanels();
            foreach (Control p in list)
            {
                // Each panel is moved in its own try, so one failure is logged and the rest still
                // move.
                try
                {
                    p.Location = new Point(0, 25);
                }
                catch (Exception ex)
                {
                    Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!initialized)
            {
                BackColor = ISBACK;
                Font = IWFONT;
                list = new List<Control>();
                // The tree is collected once, so controls added after the first paint are never
                // themed and have no focus handlers.
                GetAllControl(this, list);
                foreach (Control c in list)
                {
                    // Exceptions from the generic styling are silently dropped, and type-specific
                    // styling continues.
                    try
                    {
                        c.BackColor = ISBACK;
                        c.Font = IWFONT;
                        c.ForeColor = ISGRAY;
                    }
                    catch (Exception)
                    { }
                    // The match is on the exact runtime type name, so a subclass such as a custom
                    // Button falls to default and keeps only the generic styling.
                    switch (c.GetType().Name)
                    {
                        case "Button":
                            ((Button)c).ForeColor = (!((Button)c).Enabled) ? ISGRAY : Color.White;
                            ((Button)c).BackColor = (((Button)c).Enabled) ? ISGREEN : ISBACK;
                            ((Button)c).Font = IWFONTBOLD;
                            ((Button)c).EnabledChanged += new EventHandler(FenvozoForm_EnabledChanged);
                            break;
                        case "Label":
                            ((Label)c).ForeColor = ISGRAY;
                            ((Label)c).Font = IWFONTBOLD;
                            break;
                        case "TextBox":
                            ((TextBox)c).ForeColor = ISGRAY;
                            ((TextBox)c).BackColor = (((TextBox)c).Focused) ? ISGREENLIGHT : Color.White;
                            ((TextBox)c).BorderStyle = BorderStyle.None;
                            ((TextBox)c).GotFocus += new EventHandler(txtFocused);
                            ((TextBox)c).LostFocus += new EventHandler(txtLostFocus);
                            break;
                        case "ListBox":
                            ((ListBox)c).ForeColor = ISGRAY;
                            ((ListBox)c).BackColor = (((ListBox)c).Focused) ? ISGREENLIGHT : Color.White;
                            ((ListBox)c).Font = IWFONTBOLD;
                            break;
                        default: break;
                    }
                    // Name-based overrides run after the type styling. For example, lblPreco ends
                    // up in red Arial 18 bold instead of the bold font set for labels.
                    if (c.Name == "pnlGreen")
                        ((Panel)c).BackColor = ISGREEN;
                    if (c.Name == "lblPrc" || c.Name == "lblPreco")
                    {
                        ((Label)c).Font = new Font("Arial", 18, FontStyle.Bold);
                        ((Label)c).ForeColor = Color.Red;
                    }
                    if (c.Name == "pnlSuperior")
                        ((Panel)c).BackColor = Color.FromArgb(249, 249, 249);
                    if (c.Name == "pnlDesk")
                        ((Panel)c).BackColor = Color.White;
                    if (c.Name == "imgLogo")
                        ((PictureBox)c).BackColor = Color.FromArgb(249, 249, 249);
                }

                // On later paints nothing here runs, base.OnPaint included.
                base.OnPaint(e);
                initialized = true;
            }
        }

        private void txtLostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
        }

        private void txtFocused(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = ISGREENLIGHT;
        }

        private void FenvozoForm_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = ((TextBox)sender).Focused ? ISGREENLIGHT : Color.White;
        }
        /// <summary>
        /// Re-applies the same enabled/disabled colours used on the first paint whenever a button's
        /// Enabled changes.
        /// </summary>
        private void FenvozoForm_EnabledChanged(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            b.ForeColor = (b.Enabled) ? Color.White : ISGRAY;
            b.BackColor = (b.Enabled) ? ISGREEN : ISBACK;
        }

        /// <summary>
        /// Depth-first and pre-order: each control is added before its children.
        /// </summary>
        private void GetAllControl(Control c, List<Control> list)
        {
            foreach (Control control in c.Controls)
            {
                list.Add(control);
                GetAllControl(control, list);
            }
        }
        /// <summary>
        /// The name tests are case-sensitive and only look at the form's direct children.
        /// </summary>
        private List<Control> getAllPanels()
        {
            List<Control> retorno = new List<Control>();
            foreach (Control c in Controls)
            {
                if (c.Name != "pnlGreen" && c.Name != "imgLogo")
                {
                    if (c.Name.StartsWith("Painel") || c.Name.StartsWith("Panel"))
                        retorno.Add(c);
                }
            }
            return retorno;
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FenvozoForm));
            this.pnlGreen = new System.Windows.Forms.Panel();
            this.imgLogo = new System.Windows.Forms.PictureBox();
            this.lblOnline = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pnlGreen
            // 
            this.pnlGreen.BackColor = System.Drawing.Color.Green;
            this.pnlGreen.Location = new System.Drawing.Point(0, 33);
            this.pnlGreen.Name = "pnlGreen";
            this.pnlGreen.Size = new System.Drawing.Size(240, 1);
            // 
            // imgLogo
            // 
            this.imgLogo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.imgLogo.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.imgLogo.Image = ((System.Drawing.Image)(resources.GetObject("imgLogo.Image")));
            this.imgLogo.Location = new System.Drawing.Point(0, 0);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new System.Drawing.Size(238, 33);
            // 
            // lblOnline
            // 
            this.lblOnline.BackColor = System.Drawing.Color.White;
            this.lblOnline.Location = new System.Drawing.Point(118, 9);
            this.lblOnline.Name = "lblOnline";
            this.lblOnline.Size = new System.Drawing.Size(71, 18);
            this.lblOnline.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblOnline.Visible = false;
            this.lblOnline.TextChanged += new System.EventHandler(this.lblOnline_TextChanged);
            // 
            // FenvozoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.lblOnline);
            this.Controls.Add(this.pnlGreen);
            this.Controls.Add(this.imgLogo);
            this.Name = "FenvozoForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The label is made visible first and then hidden again only for empty text. Text equal to
        /// ONLINE turns green, and any other text turns red.
        /// </summary>
        private void lblOnline_TextChanged(object sender, EventArgs e)
        {
            this.lblOnline.Visible = true;
            if (this.lblOnline.Text == "")
                this.lblOnline.Visible = false;
            else if (this.lblOnline.Text == ONLINE)
                this.lblOnline.ForeColor = ISGREEN;
            else
                this.lblOnline.ForeColor = Color.Red;
        }
    }
}
