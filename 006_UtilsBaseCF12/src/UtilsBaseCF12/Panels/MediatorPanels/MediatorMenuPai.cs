/*
 * Routes a PanelMenuPai's controls to one validation entry point. The OK button, Enter in any
 * direct child while txtOpcao has text, and the configured advance key all call ValidaCodigo,
 * which subclasses override. The base constructor styles the panel first; then the buttons and
 * text box are taken from the panel, handlers are attached, and the panel's own background is set
 * to white.
 */
using System;
using System.Windows.Forms;
using UtilsBaseCF12.Classes;


namespace UtilsBaseCF12.Panels.MediatorPanels
{
    public class MediatorMenuPai : Mediator
    {
        protected Button btnOk;
        protected TextBox txtOpcao;
        protected Button btnSobre;
        public MediatorMenuPai(PanelMenuPai panel)
            : base(panel)
        {
            InitComponents();
            panel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
        }

        private void InitComponents()
        {
            this.btnOk = ((PanelMenuPai)this.obj).BtnOk;
            this.txtOpcao = ((PanelMenuPai)this.obj).TxtOpcao;
            this.btnSobre = ((PanelMenuPai)this.obj).btnSobre;
            this.btnSobre.Click += new EventHandler(btnSobre_Click);
            this.btnOk.Click += new EventHandler(OnClickButton);
            // Only direct children get the key handlers; controls inside nested containers do not.
            foreach (Control c in ((Panel)this.obj).Controls)
            {
                c.KeyPress += new KeyPressEventHandler(OnKeyPressEnter);
                c.KeyDown += new KeyEventHandler(OnKeyDown);
            }
        }

        public void OnKeyDown(Object obj, KeyEventArgs key)
        {
            // Enter is excluded because OnKeyPressEnter already handles it; letting both run would
            // validate twice for one press.
            if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter)
                if (key.KeyCode == ConfigKeys.avancar)
                    ValidaCodigo();
        }

        public void OnKeyPressEnter(Object obj, KeyPressEventArgs key)
        {
            // Character 13 is the carriage return sent by Enter; an empty txtOpcao does not
            // trigger validation.
            if (key.KeyChar == 13)
            {
                if (txtOpcao.Text != "")
                    ValidaCodigo();
            }
        }

        public void OnClickButton(Object obj, EventArgs e)
        {
            ValidaCodigo();
        }

        public virtual void ValidaCodigo() { }
        public virtual void btnSobre_Click(object sender, EventArgs e) { }

    }
}
