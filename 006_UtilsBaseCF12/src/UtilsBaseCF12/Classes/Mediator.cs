/*
 * Styles a panel's controls and gives shared behavior to screens built on PanelMenuPai or
 * PainelPai: arrow-key focus movement, swapping which panel is visible, and clearing text fields
 * and labels. The constructor keeps the panel in obj and, when its direct base type is one of
 * those two, walks every nested control once to apply a grey background, Arial 9 font and
 * type-specific colors. OnKeyDownMediator casts obj to Panel without checking, while the clearing
 * methods check the base type first. Voltar, Avancar and Salvar are empty virtual methods that
 * subclasses may override.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UtilsBaseCF12.CompExt;
using UtilsBaseCF12.Panels;

namespace UtilsBaseCF12.Classes
{
    public class Mediator
    {
        /// <summary>
        /// The panel this mediator serves; subclasses such as MediatorMenuPai cast it back to their
        /// own panel type.
        /// </summary>
        protected Object obj;
        /// <summary>
        /// Shared style values: regular and bold Arial 9, a light grey background, green for
        /// enabled buttons, pale green for a focused field and dark grey for text.
        /// </summary>
        Font iwFont = new Font("Arial", 9, FontStyle.Regular);
        Font iwFontBold = new Font("Arial", 9, FontStyle.Bold);
        Color isBack = Color.FromArgb(237, 237, 237);
        Color isGreen = Color.FromArgb(0, 117, 73);
        Color isGreenLight = Color.FromArgb(207, 250, 233);
        Color isGray = Color.FromArgb(65, 65, 65);
        /// <summary>
        /// Flattened list of every descendant control, rebuilt on each ConfigComtrols call.
        /// </summary>
        private List<Control> list;
        /**
        * obj pode ser do tipo PainelPai para paineis simples e PanelMenuPai para paines com menus de opcoes
        */

        public Mediator(object obj)
        {
            this.obj = obj;

            // Only the direct base type is compared, so a panel that derives from a subclass of
            // PanelMenuPai or PainelPai is not styled; any other object is only stored.
            if (this.obj.GetType().BaseType == typeof(PanelMenuPai) || this.obj.GetType().BaseType == typeof(PainelPai))
            {
                Panel panel = (Panel)obj;
                ConfigComtrols(panel);
            }

        }

        /// <summary>
        /// Each control first gets the common background, font and text color. The switch then
        /// overrides these by exact type name, so a subclass of Button or TextBox with its own name
        /// keeps only the common style.
        /// </summary>
        private void ConfigComtrols(Panel sender)
        {
            list = new List<Control>();
            GetAllControl(sender, list);
            foreach (Control c in list)
            {
                // A failure on one control is logged, and the type-specific style is still applied
                // to it.
                try
                {
                    c.BackColor = isBack;
                    c.Font = iwFont;
                    c.ForeColor = isGray;
                }
                catch (Exception e)
                {
                    Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                }
                switch (c.GetType().Name)
                {
                    // Enabled buttons get white bold text on green, and disabled ones stay grey on
                    // the background color. Enabled is read only once, so a later change does not
                    // restyle the button.
                    case "Button":
                        Button btn = (Button)c;
                        ((Button)c).ForeColor = ((Button)c).Enabled ? Color.White : isGray;
                        ((Button)c).BackColor = ((Button)c).Enabled ? isGreen : isBack;
                        ((Button)c).Font = iwFontBold;
                        break;
                    case "Label":
                        ((Label)c).ForeColor = isGray;
                        ((Label)c).Font = iwFontBold;
                        break;
                    case "TextBox":
                        ((TextBox)c).ForeColor = isGray;
                        TextBox txt = (TextBox)c;
                        TextBox txtB = (TextBox)c;
                        // Focus is read only at this moment: a field focused during construction
                        // gets pale green, and the rest get white.
                        Color cont = ((TextBox)c).Focused ? isGreenLight : Color.White;
                        ((TextBox)c).BackColor = cont;
                        txt.BackColor = cont;
                        ((TextBox)c).BorderStyle = BorderStyle.FixedSingle;
                        break;
                    case "MaskDateBox":
                        ((MaskDateBox)c).ForeColor = isGray;
                        MaskDateBox msk = (MaskDateBox)c;
                        MaskDateBox mskB = (MaskDateBox)c;
                        Color contB = ((MaskDateBox)c).Focused ? isGreenLight : Color.White;
                        ((MaskDateBox)c).BackColor = contB;
                        msk.BackColor = contB;
                        ((MaskDateBox)c).BorderStyle = BorderStyle.FixedSingle;
                        break;
                    default:

                        break;
                }
            }
        }

        /// <summary>
        /// Depth-first: each child is added before its own children. For a panel holding a GroupBox
        /// with two TextBoxes, the list is GroupBox, TextBox, TextBox.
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
        /// Up moves focus to the previous tab stop inside the panel and Down to the next one, both
        /// entering nested containers and wrapping at the ends; other keys are ignored.
        /// </summary>
        public void OnKeyDownMediator(Object obj, KeyEventArgs key)
        {
            // Date pickers use the arrow keys to change their value, so they are left alone.
            if (obj.GetType() == typeof(DateTimePicker) || obj.GetType() == typeof(DateTimePickerUti)) return;
            switch (key.KeyCode)
            {
                case Keys.Up:
                    ((Panel)this.obj).SelectNextControl((Control)obj, false, true, true, true);
                    break;
                case Keys.Down:
                    ((Panel)this.obj).SelectNextControl((Control)obj, true, true, true, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Swaps the panels, then focuses componentFocus if one is given.
        /// </summary>
        public void TrocaPanel(Panel p1, Panel p2, Control componentFocus)
        {
            TrocaPanel(p1, p2);
            if (componentFocus != null)
                componentFocus.Focus();
        }

        /// <summary>
        /// Either panel may be null: with p1 null only p2 is shown, and with p2 null only p1 is
        /// hidden.
        /// </summary>
        public void TrocaPanel(Panel p1, Panel p2)
        {
            if (p1 != null)
            {
                p1.Visible = false;
                p1.Enabled = false;
            }
            if (p2 != null)
            {
                p2.Visible = true;
                p2.Enabled = true;
            }

        }

        public virtual void Voltar() { }
        public virtual void Avancar() { }
        public virtual void Salvar() { }
        /// <summary>
        /// Only the panel's direct children are visited, unlike the recursive styling, so fields
        /// inside a nested container keep their text.
        /// </summary>
        public virtual void LimparCamposText()
        {
            if (obj.GetType().BaseType == typeof(Panels.PanelMenuPai) || obj.GetType().BaseType == typeof(Panels.PainelPai))
            {
                foreach (Control c in ((Panel)obj).Controls)
                {
                    if (c.GetType() == typeof(TextBox) || c.GetType() == typeof(MaskDateBox))
                    {
                        ((TextBox)c).Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Same clearing pass as LimparCamposText; the control equal to txt also gets focus, and
        /// nothing is focused if txt is not a direct child.
        /// </summary>
        public virtual void LimparCamposTextSetaFoco(TextBox txt)
        {
            if (obj.GetType().BaseType == typeof(Panels.PanelMenuPai) || obj.GetType().BaseType == typeof(Panels.PainelPai))
            {
                foreach (Control c in ((Panel)obj).Controls)
                {
                    if (c.GetType() == typeof(TextBox) || c.GetType() == typeof(MaskDateBox))
                    {
                        ((TextBox)c).Text = "";

                        if (((TextBox)c).Equals(txt))
                            c.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Accepts any number of labels; with none it does nothing.
        /// </summary>
        public virtual void LimparLabels(params Label[] labels)
        {
            foreach (Label lbl in labels)
                lbl.Text = "";
        }

        /// <summary>
        /// A null txt is ignored.
        /// </summary>
        public virtual void LimpaSetaFocoText(TextBox txt)
        {
            if (txt == null)
                return;
            txt.Text = "";
            txt.Focus();
        }
    }
}
