/*
 * Text box for typing a date as dd/mm/yyyy. On key-up it inserts the slashes itself and checks the
 * day against the month once both are typed. It fills Value when a four-digit year is present. Any
 * other key, apart from the edit keys, arrow keys, Enter and Shift, clears the text and resets
 * Value; parse errors are logged and do the same. CheckDayOfMonth supplies the day-range rule, and
 * ReplaceSelectionOrInsert edits Text around the caret for a typed character.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace UtilsBaseCF12.CompExt
{
    /// <summary>
    /// Classe para controle de caixa de data estilizada
    /// </summary>
    public class MaskDateBox : TextBox
    {
        /// <summary>
        /// Last parsed date, reset to new DateTime() (01/01/0001) whenever the text is cleared.
        /// </summary>
        private DateTime value;

        public DateTime Value
        {
            get { return value; }
            set { this.value = value; }
        }
        private Color isBack = Color.FromArgb(237, 237, 237);
        private Color isGreen = Color.FromArgb(0, 117, 73);
        private Color isGreenLight = Color.FromArgb(207, 250, 233);
        private Color isGray = Color.FromArgb(65, 65, 65);

        public MaskDateBox()
        {
            InitComponents();
           
            this.ForeColor = isGray;
            this.BackColor = this.BackColor = this.Focused ? isGreenLight : Color.White;           
            this.BorderStyle = BorderStyle.FixedSingle;

        }
        
        /// <summary>
        /// Called from the constructor to wire the handlers; all parsing happens in the KeyUp
        /// handler.
        /// </summary>
        private void InitComponents()
        {
            value = new DateTime();
            this.LostFocus += new EventHandler(MaskDateBox_LostFocus);
            this.KeyPress += new KeyPressEventHandler(MaskDateBox_KeyPress);
            this.KeyUp += new KeyEventHandler(MaskDateBox_KeyUp);
            
        }

        #region Eventos
        public void MaskDateBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Edit, arrow and Enter keys leave the text alone, so backspacing over a slash (e.g.
            // "12/" to "12") does not re-add it straight away.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Enter)
                return;

            TextBox txt = (TextBox)sender;
            // After the day (2 chars) and the month (5 chars) a slash is appended and the caret
            // moved to the end, so typing 1, 2, 0, 3 yields "12/03/".
            if (txt.Text.Length == 2 || txt.Text.Length == 5)
            {
                txt.Text += "/";
                txt.Select(txt.Text.Length, 0);
                txt.ScrollToCaret();               
            }

            try
            {

                // Casting KeyCode to char works for the top-row digits because Keys.D0–D9 share
                // the codes of '0'–'9'; the number pad is checked by range.
                if (char.IsDigit((char)e.KeyCode) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                {
                    string[] dateSplit = txt.Text.Split('/');
                    string dia = "";
                    string mes = "";
                    string ano = "";

                    // Length 6 means "dd/mm/" is complete; the month part is passed first and the
                    // day second, so "31/04/" gives CheckDayOfMonth(4, 31), which is false and
                    // clears the box.
                    if (txt.Text.Length == 6)
                    {
                        if (!CheckDayOfMonth(int.Parse(txt.Text.Split('/')[1]), int.Parse(txt.Text.Split('/')[0])))
                        {
                            MessageBox.Show("Data inválida!");
                            txt.Text = "";
                            value = new DateTime();
                            txt.Focus();
                        }
                       

                    }

                    // Any empty part returns early, so Value is only touched once day, month and
                    // year all exist.
                    if (dateSplit.Length >= 1 && dateSplit[0] != "")
                    {
                        dia = dateSplit[0];
                    }
                    else
                    {
                        dia = DateTime.Now.Day.ToString();
                        if (dia.Length < 2)
                            dia = "0" + dia;
                          
                        return;
                    }

                    if (dateSplit.Length >= 2 && dateSplit[1] != "")
                    {
                        mes = dateSplit[1];
                    }
                    else
                    {
                        mes = DateTime.Now.Month.ToString();

                        if (mes.Length < 2)
                            mes = "0" + mes;

                        return;
                    }

                    if (dateSplit.Length == 3 && dateSplit[2] != "")
                    {
                        ano = dateSplit[2];
                    }
                    else
                    {
                        ano = DateTime.Now.Year.ToString();

                        if (ano.Length < 2)
                            ano = "0" + ano;

                        return;
                    }
                   
                    // Value is built only for a four-digit year, e.g. "25/12/2024" gives 25
                    // December 2024; a date DateTime rejects throws and is handled in the catch.
                    if  (ano.Length == 4)
                        value = new DateTime(int.Parse(ano),int.Parse(mes),int.Parse(dia));

                    
                }
                else
                if (e.KeyCode != Keys.ShiftKey) // Tecla Shift
                {
                    // Any non-digit key other than Shift wipes the entry, so the separators cannot
                    // be typed by hand.
                    txt.Text = "";
                    value = new DateTime();
                    txt.Focus();
                }

            }
            catch (Exception ex)
            {
                // Failures from int.Parse or the DateTime constructor end here: the error is
                // logged and both the box and Value are reset.
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                txt.Text = "";
                value = new DateTime();
            }
        }
        
        public void MaskDateBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            if (e.KeyChar == (char)Keys.Back || e.KeyChar == '.')
            {
            }                                    
        }
        
        public void MaskDateBox_LostFocus(object sender, EventArgs e)
        {

        } 
        #endregion

        #region Validação        
        /// <summary>
        /// Returns false for day 0, a month outside 1–12, or a day past the month's length.
        /// February uses the current year, since no year is typed yet when this runs: 29 passes in
        /// 2024 (divisible by 4, not by 100) but fails in 2023.
        /// </summary>
        private bool CheckDayOfMonth(int mon, int day)
        {
            bool ret = true;
            if (day == 0)
                ret = false;   
            switch (mon)
            {
                case 1:
                    if (day > 31)
                        ret = false;
                    break;
                case 2:
                    int Ano = DateTime.Now.Year;
                    int Tot_Dias_Feb = (((Ano % 4 == 0) && (Ano % 100 != 0)) || (Ano % 400 == 0)) ? 29 : 28;

                    if (day > Tot_Dias_Feb)
                        ret = false;
                    break;
                case 3:
                    if (day > 31)
                        ret = false;
                    break;
                case 4:
                    if (day > 30)
                        ret = false;
                    break;
                case 5:
                    if (day > 31)
                        ret = false;
                    break;
                case 6:
                    if (day > 30)
                        ret = false;
                    break;

                case 7:
                    if (day > 31)
                        ret = false;
                    break;
                case 8:
                    if (day > 31)
                        ret = false;
                    break;
                case 9:
                    if (day > 30)
                        ret = false;
                    break;
                case 10:
                    if (day > 31)
                        ret = false;
                    break;
                case 11:
                    if (day > 30)
                        ret = false;
                    break;
                case 12:
                    if (day > 31)
                        ret = false;
                    break;
                default:
                    ret = false;
                    break;

            }


            return ret;
        }
        #endregion

        /// <summary>
        /// Applies a KeyPress character to Text. A selection is replaced by the character: "12/05"
        /// with "2/" selected and '9' typed becomes "1905", caret at 2. With no selection and the
        /// caret strictly between 0 and len, Backspace deletes before the caret and other keys
        /// insert at it. Handled stops the TextBox applying the key again; false means nothing
        /// changed.
        /// </summary>
        private bool ReplaceSelectionOrInsert(KeyPressEventArgs e, int len)
        {
            int curPos = this.SelectionStart;
            int selLen = this.SelectionLength;
            if (selLen > 0)
            {
                string text = this.Text.Remove(curPos, selLen);
                this.Text = text.Insert(curPos, e.KeyChar.ToString());
                e.Handled = true;
                this.SelectionStart = curPos + 1;
                return true;
            }
            else if ((selLen == 0) && (this.SelectionStart > 0) && (this.SelectionStart < len))
            {
                string text = this.Text;
                if (e.KeyChar == (char)Keys.Back)
                {
                    this.Text = text.Remove(curPos - 1, 1);
                    this.SelectionStart = curPos - 1;
                }
                else
                {
                    this.Text = text.Insert(curPos, e.KeyChar.ToString());
                    this.SelectionStart = curPos + 1;
                }
                e.Handled = true;
                return true;
            }
            return false;
        }
    }
}
