/*
 * Drives a panel that shows the shortcut keys stored in UtilsBaseCF12.ConfigKeys and lets the user
 * capture replacements for them. The constructor wires the panel's controls to shared key, click
 * and focus handlers. The edit/save button first switches to edit mode through Avancar, and then
 * OnKeyUp records each key pressed in a text box into a draft Keys field and moves focus to the
 * next box. Salvar copies the drafts into ConfigKeys, persists and reloads them, and then calls
 * Voltar. Voltar either leaves the panel or, in edit mode, restores the saved keys. The flags
 * alterouTexto and pressionouEnterBotao carry state across the KeyDown, KeyPress and KeyUp events
 * of one keystroke, so a key consumed by one handler is not processed again by the next.
 */
using System;
using UtilsBaseCF12.Classes;
using System.Windows.Forms;
using UtilsBaseCF12.Panels.MediatorPanels;
using CysaVoCol.Panels;
using CysaVoCol.Classes;
using UtilsBaseCF12;
using System.Threading;

namespace CysaVoCol.Panels.MediatorsPanels {
    /// <summary>
    /// The mode is held only in the button captions. 'Editar'/'Voltar' means viewing and
    /// 'Salvar'/'Cancelar' means editing, and every handler decides what to do by testing those
    /// captions.
    /// </summary>
    public class MediatorConfigKeys : Mediator{

        private TextBox txtVoltar;
        private TextBox txtAvancarInserir;
        private Button btnVoltarCancelar;
        private Button btnEditarSalvar;
        private Label lblVoltar;
        private Label lblAvancarInserir;
        private Label lblTeclaAcao;

        private TextBox    txtAcao;
        private Label lblSegundaTeclaAcao;
        private TextBox    txtSegundaAcao;

        /// <summary>
        /// Draft keys captured while editing. They reach ConfigKeys only in Salvar, and Keys.None
        /// marks a slot left unassigned.
        /// </summary>
        private Keys acao;
        private Keys segundaAcao;
        private Keys  voltar;
        private Keys  avancar;

        /// <summary>
        /// Set when a keystroke has already been acted on, so that the next KeyUp is swallowed and
        /// KeyDown does nothing. OnKeyUp clears it on that release, and Voltar clears it too.
        /// </summary>
        private Boolean alterouTexto = false;
        /// <summary>
        /// Set after the edit/save button is clicked, so that the Enter KeyPress from that click
        /// sets alterouTexto instead of being taken as a captured key.
        /// </summary>
        private Boolean pressionouEnterBotao = false;

        /// <summary>
        /// Focus starts on the edit button, so the panel opens in view mode and waits for Enter or
        /// a click.
        /// </summary>
        public MediatorConfigKeys(PanelConfigKeys panel):base(panel) {
            initComponents();
            this.btnEditarSalvar.Focus();
        }
        private void initComponents() {
          
            // Each cast assumes obj is the PanelConfigKeys passed to the constructor.
            txtVoltar = ((PanelConfigKeys)this.obj).TxtVoltar;
            txtAvancarInserir = ((PanelConfigKeys)this.obj).TxtAvancarInserir;
            btnVoltarCancelar = ((PanelConfigKeys)this.obj).BtnVoltarCancelar;
            btnEditarSalvar = ((PanelConfigKeys)this.obj).BtnEditarSalvar;
            lblVoltar = ((PanelConfigKeys)this.obj).LblVoltar;
            lblAvancarInserir = ((PanelConfigKeys)this.obj).LblAvancarInserir;
            lblTeclaAcao = ((PanelConfigKeys)this.obj).LblTeclaAcao;

            txtAcao = ((PanelConfigKeys)this.obj).TxtAcao;
            lblSegundaTeclaAcao = ((PanelConfigKeys)this.obj).LblSegundaTeclaAcao;
            txtSegundaAcao = ((PanelConfigKeys)this.obj).TxtSegundaAcao;
         
            Statics.AlteraNomeTecla(btnVoltarCancelar,UtilsBaseCF12.ConfigKeys.voltar);
            Statics.AlteraNomeTecla(btnEditarSalvar, UtilsBaseCF12.ConfigKeys.avancar);

            // Both buttons share one click handler, which dispatches on the control's Name.
            btnVoltarCancelar.Click += new EventHandler(OnClickButton);
            btnEditarSalvar.Click += new EventHandler(OnClickButton);

            // All six controls share these key handlers, so the handlers tell controls apart by
            // type and Name.
            txtVoltar.KeyDown += new KeyEventHandler(OnKeyDown);
            txtAvancarInserir.KeyDown += new KeyEventHandler(OnKeyDown);
            txtAcao.KeyDown += new KeyEventHandler(OnKeyDown);
            txtSegundaAcao.KeyDown += new KeyEventHandler(OnKeyDown);
            btnVoltarCancelar.KeyDown += new KeyEventHandler(OnKeyDown);
            btnEditarSalvar.KeyDown += new KeyEventHandler(OnKeyDown);
        

            txtVoltar.KeyUp += new KeyEventHandler(OnKeyUp);
            txtAvancarInserir.KeyUp += new KeyEventHandler(OnKeyUp);
            txtAcao.KeyUp += new KeyEventHandler(OnKeyUp);
            txtSegundaAcao.KeyUp += new KeyEventHandler(OnKeyUp);
            btnVoltarCancelar.KeyUp += new KeyEventHandler(OnKeyUp);
            btnEditarSalvar.KeyUp += new KeyEventHandler(OnKeyUp);

            txtVoltar.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtAvancarInserir.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtAcao.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtSegundaAcao.KeyPress += new KeyPressEventHandler(OnKeyPress);
            btnVoltarCancelar.KeyPress += new KeyPressEventHandler(OnKeyPress);
            btnEditarSalvar.KeyPress += new KeyPressEventHandler(OnKeyPress);
            btnEditarSalvar.LostFocus += new EventHandler(this.OnLostFocusButton);

            // Labels show the saved keys, with Keys.None shown as blank. For example, Keys.F1
            // shows "F1".
            this.lblVoltar.Text = UtilsBaseCF12.ConfigKeys.voltar.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.voltar.ToString();
            this.lblAvancarInserir.Text = UtilsBaseCF12.ConfigKeys.avancar.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.avancar.ToString();
            this.lblTeclaAcao.Text = UtilsBaseCF12.ConfigKeys.acao.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.acao.ToString();
            this.lblSegundaTeclaAcao.Text = UtilsBaseCF12.ConfigKeys.segundaAcao.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.segundaAcao.ToString();
        }

        public void OnLostFocusButton(object obj, EventArgs e)
        {
            // Once the button loses focus, a later Enter KeyPress no longer counts as the click's
            // own keystroke.
            this.pressionouEnterBotao = false;
        }

        public void OnClickButton(object obj, EventArgs e) {
            // The exact type comparison means only a plain Button is dispatched.
            if (obj.GetType() == typeof(Button)) {
                Button btn = (Button)obj;
                switch (btn.Name) {
                    case "btnVoltarCancelar":
                        this.Voltar();
                        break;
                    case "btnEditarSalvar":
                        // In view mode the button enters edit mode; in edit mode it saves.
                        if(Statics.VerificaNomeTeclaIgual(btn.Text,"Editar", UtilsBaseCF12.ConfigKeys.avancar))
                            this.Avancar();
                        else
                            this.Salvar();
                        // Set only for this button, after Avancar or Salvar has run, so the Enter
                        // KeyPress that produced the click is marked as handled.
                        this.pressionouEnterBotao = true;
                        break;
                }
                // Focus ends on the first key box after either button's action.
                this.txtVoltar.Focus();
            }
        }

        public void OnKeyUp(object obj, KeyEventArgs key)
        {
            // A keystroke already handled on KeyDown or KeyPress is skipped here once, and the
            // flag is reset.
            if (this.alterouTexto)
            {
                this.alterouTexto = false;
                return;
            }

            // Keys are captured only in edit mode, which is recognised by the back button reading
            // 'Cancelar'.
            if (Statics.VerificaNomeTeclaIgual(this.btnVoltarCancelar.Text, "Cancelar", UtilsBaseCF12.ConfigKeys.voltar))
            {
                // Arrow, editing, Tab, Enter, Alt and Shift keys are never captured; they fall to
                // the else branch.
                if (key.KeyCode != Keys.Up && key.KeyCode != Keys.Down && key.KeyCode != Keys.Enter
                        && key.KeyCode != Keys.Delete && key.KeyCode != Keys.Back && key.KeyCode != Keys.Tab
                        && key.KeyCode != Keys.Alt && key.KeyCode != Keys.ShiftKey)
                {
                    if (obj.GetType() == typeof(TextBox))
                    {
                        TextBox txt = (TextBox)obj;
                        // The box shows the key's enum name; for example, pressing F5 writes "F5".
                        txt.Text = "";
                        txt.Text = key.KeyCode.ToString();
                        switch (txt.Name)
                        {
                            case "txtVoltar":
                                // A key already held by another draft slot is rejected, and the
                                // box is cleared but keeps focus. For example, with avancar = F2,
                                // pressing F2 in txtVoltar leaves voltar unchanged.
                                if (key.KeyCode == avancar || key.KeyCode == acao || key.KeyCode ==segundaAcao)
                                {
                                    txt.Text = "";
                                    txt.Focus();
                                    break;
                                }
                                // Accepted keys move focus in a fixed order: voltar, avancar,
                                // acao, segundaAcao, then the save button.
                                this.voltar = key.KeyCode;
                                this.txtAvancarInserir.Focus();
                                break;
                            case "txtAvancarInserir":
                                if (key.KeyCode == voltar || key.KeyCode == acao || key.KeyCode == segundaAcao)
                                {
                                    txt.Text = "";
                                    txt.Focus();
                                    break;
                                }
                                this.avancar = key.KeyCode;
                                this.txtAcao.Focus();
                                break;
                            case "txtAcao":
                                if (key.KeyCode == avancar || key.KeyCode == voltar || key.KeyCode == segundaAcao)
                                {
                                    txt.Text = "";
                                    txt.Focus();
                                    break;
                                }
                                this.acao = key.KeyCode;
                                this.txtSegundaAcao.Focus();
                                break;
                            case "txtSegundaAcao":
                                if (key.KeyCode == avancar || key.KeyCode == voltar || key.KeyCode == acao)
                                {
                                    txt.Text = "";
                                    txt.Focus();
                                    break;
                                }
                                this.segundaAcao = key.KeyCode;
                                this.btnEditarSalvar.Focus();
                                break;
                        }

                    }
                }
                else
                {
                    // Only Enter, Alt and Shift reach this test. Enter and Alt raise the warning,
                    // and Shift is ignored silently.
                    if (key.KeyCode != Keys.Up && key.KeyCode != Keys.Down 
                        && key.KeyCode != Keys.Delete && key.KeyCode != Keys.Back && key.KeyCode != Keys.Tab)
                    {
                        if (key.KeyCode != Keys.ShiftKey)
                        {
                            MessageBox.Show("A tecla pressionada é utilizada pelo sistema!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            // The message box interrupts the keystroke, so the flag makes the next
                            // key event be skipped.
                            this.alterouTexto = true;
                        }
                    }
                    else
                    {
                        // Delete or Backspace clears the box and resets that slot's draft to
                        // Keys.None.
                        if (key.KeyCode == Keys.Delete || key.KeyCode == Keys.Back)
                        {
                            if (obj.GetType() == typeof(TextBox))
                            {
                                ((TextBox)obj).Text = "";
                                switch (((TextBox)obj).Name)
                                {
                                    case "txtVoltar":
                                        this.voltar = Keys.None;
                                        break;
                                    case "txtAvancarInserir":
                                        this.avancar = Keys.None;
                                        break;
                                    case "txtAcao":
                                        this.acao = Keys.None;
                                        break;
                                    case "txtSegundaAcao":
                                        this.segundaAcao = Keys.None;
                                        break;
                                }
                            }

                        }
                    }
                }
            }
        }

        public void OnKeyDown(Object obj, KeyEventArgs key) {

            // While a handled keystroke is pending, KeyDown does nothing.
            if (this.alterouTexto) {
                return;
            }

            if(Statics.VerificaNomeTeclaIgual(this.btnEditarSalvar.Text, "Salvar", UtilsBaseCF12.ConfigKeys.avancar))
                if(!(this.btnEditarSalvar.Focused && this.btnVoltarCancelar.Focused))
                    return;

            // Saved shortcuts act like the buttons from any wired control. A slot holding None or
            // Enter is skipped, so Enter is left to the buttons' own click. For example, with
            // voltar = Escape, pressing Escape calls Voltar.
            if(UtilsBaseCF12.ConfigKeys.voltar != Keys.None && UtilsBaseCF12.ConfigKeys.voltar != Keys.Enter)
                if (key.KeyCode == UtilsBaseCF12.ConfigKeys.voltar) {
                    this.Voltar();
                    return;
                }
            if (UtilsBaseCF12.ConfigKeys.avancar != Keys.None && UtilsBaseCF12.ConfigKeys.avancar != Keys.Enter)
                if(key.KeyCode == UtilsBaseCF12.ConfigKeys.avancar) {
                    this.Avancar();
                    // Marks the keystroke so that its KeyUp is not captured into the key box that
                    // Avancar has just focused.
                    this.alterouTexto = true;
                }
        }

        public void OnKeyPress(Object obj, KeyPressEventArgs key)
        {
            // '\r' is the KeyPress character for Enter.
            if (key.KeyChar =='\r' && this.pressionouEnterBotao)
            {
                this.pressionouEnterBotao = false;
                this.alterouTexto = true;
            }
        }

        public override void Avancar() {
            // Changing the captions is what puts the screen into edit mode, because the key
            // handlers test them.
            this.btnEditarSalvar.Text = "Salvar";
            this.btnVoltarCancelar.Text = "Cancelar";
            Statics.AlteraNomeTecla(btnVoltarCancelar, UtilsBaseCF12.ConfigKeys.voltar);
            Statics.AlteraNomeTecla(btnEditarSalvar, UtilsBaseCF12.ConfigKeys.avancar);
            // The boxes are enabled only while editing, and Salvar and cancel disable them again.
            this.txtAcao.Enabled = true;
            this.txtAvancarInserir.Enabled = true;
            this.txtVoltar.Enabled = true;
            this.txtSegundaAcao.Enabled = true;
            this.txtVoltar.Focus();
        }

        public override void Salvar() {
            // Each slot not captured since the drafts were last reset is saved as Keys.None.
            UtilsBaseCF12.ConfigKeys.acao = this.acao;
            UtilsBaseCF12.ConfigKeys.avancar = this.avancar;
            UtilsBaseCF12.ConfigKeys.voltar = this.voltar;
            UtilsBaseCF12.ConfigKeys.segundaAcao = this.segundaAcao;

            // The labels are refreshed from the new values, with None shown as blank.
            this.lblVoltar.Text = UtilsBaseCF12.ConfigKeys.voltar.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.voltar.ToString();
            this.lblAvancarInserir.Text = UtilsBaseCF12.ConfigKeys.avancar.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.avancar.ToString();
            this.lblTeclaAcao.Text = UtilsBaseCF12.ConfigKeys.acao.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.acao.ToString();
            this.lblSegundaTeclaAcao.Text = UtilsBaseCF12.ConfigKeys.segundaAcao.ToString() == "None" ? "" : UtilsBaseCF12.ConfigKeys.segundaAcao.ToString();

            // Restoring the 'Voltar' caption is what makes the Voltar call at the end leave the
            // panel instead of cancelling.
            this.btnEditarSalvar.Text = "Editar";
            this.btnVoltarCancelar.Text = "Voltar";
            Statics.AlteraNomeTecla(btnVoltarCancelar, UtilsBaseCF12.ConfigKeys.voltar);
            Statics.AlteraNomeTecla(btnEditarSalvar, UtilsBaseCF12.ConfigKeys.avancar);

            // The boxes are emptied and locked, so the next edit starts from blank boxes.
            this.txtAcao.Text = "";
            this.txtAvancarInserir.Text = "";
            this.txtVoltar.Text = "";
            this.txtSegundaAcao.Text = "";
            this.txtAcao.Enabled = false;
            this.txtAvancarInserir.Enabled = false;
            this.txtVoltar.Enabled = false;
            this.txtSegundaAcao.Enabled = false;

            //Salvando...
            UtilsBaseCF12.ConfigKeys.SalvaConfigs();
            //Dando tempo de acessar o arquivo de configs...
            Thread.Sleep(150);

            // Reloading re-reads the persisted keys into ConfigKeys before the panel is left.
            UtilsBaseCF12.ConfigKeys.carregaConfigKeys();
            this.Voltar();
        }

        public override void Voltar() {

            // Drafts restart from Keys.None; a cancel below then copies the saved keys back into
            // them.
            acao=voltar = avancar = segundaAcao=Keys.None;

            // The 'Voltar' caption means view mode, so the panel notifies onChanged and returns to
            // the screen that opened it.
            if(Statics.VerificaNomeTeclaIgual(this.btnVoltarCancelar.Text, "Voltar", UtilsBaseCF12.ConfigKeys.voltar)) {

                Control proximoPanel = null;
                ((PanelConfigKeys)this.obj).onChanged();
                // The origin is identified by its type name. PanelMenu gets focus on its option
                // box, and any other origin goes to the configs panel's checkbox.
                if (((PanelConfigKeys)this.obj).Janelaorigem.ToString() == "CysaVoCol.Panels.PanelMenu")
                    proximoPanel = Constantes.PanelMenu.TxtOpcao;
                else
                    proximoPanel = Constantes.PanelConfigs.ChckModuloNotas;

                // Janelaorigem is cleared after use, so the next entry into this panel must set it
                // again.
                this.TrocaPanel((Panel)obj, ((PanelConfigKeys)this.obj).Janelaorigem, proximoPanel);
                ((PanelConfigKeys)this.obj).Janelaorigem = null;
            }else {

                // Otherwise this is a cancel: the edits are dropped and view mode is restored.
                this.btnEditarSalvar.Text = "Editar";
                this.btnVoltarCancelar.Text = "Voltar";
                Statics.AlteraNomeTecla(btnVoltarCancelar, UtilsBaseCF12.ConfigKeys.voltar);
                Statics.AlteraNomeTecla(btnEditarSalvar, UtilsBaseCF12.ConfigKeys.avancar);
                // The saved keys go back into the draft and the text boxes alike.
                setaTeclasCampos();
                this.txtAcao.Enabled = false;
                this.txtAvancarInserir.Enabled = false;
                this.txtVoltar.Enabled = false;
                this.txtSegundaAcao.Enabled = false;
            }
            

            // Clears any pending handled-keystroke mark, so the next key event is processed
            // normally.
            this.alterouTexto = false;
        }

        /// <summary>
        /// Seta as Teclas de Configuração atuais nos campos.
        /// É usado ao cancelar e ao voltar sem salvar.
        /// </summary>
        public void setaTeclasCampos() {
            // The drafts are rebuilt from the saved config, so saving right after a cancel keeps
            // the current keys.
            acao = UtilsBaseCF12.ConfigKeys.acao;
            voltar = UtilsBaseCF12.ConfigKeys.voltar;
            avancar = UtilsBaseCF12.ConfigKeys.avancar;
            segundaAcao = UtilsBaseCF12.ConfigKeys.segundaAcao;

            // The box for an unset key keeps whatever text it already had.
            if(UtilsBaseCF12.ConfigKeys.acao!= Keys.None)
                this.txtAcao.Text = UtilsBaseCF12.ConfigKeys.acao.ToString();
            if(UtilsBaseCF12.ConfigKeys.voltar!=Keys.None)
                this.txtVoltar.Text = UtilsBaseCF12.ConfigKeys.voltar.ToString();
            if(UtilsBaseCF12.ConfigKeys.avancar!=Keys.None)
                this.txtAvancarInserir.Text = UtilsBaseCF12.ConfigKeys.avancar.ToString();
            if(UtilsBaseCF12.ConfigKeys.segundaAcao!=Keys.None)
                this.txtSegundaAcao.Text = UtilsBaseCF12.ConfigKeys.segundaAcao.ToString();


        }
    }
}
