/*
 * Builds the main form's contents at startup and drives the splash screen's progress. The
 * constructor registers the form in Constantes and hides and disables it. InitComponents then
 * loads the configuration and key settings, opens the database, and creates the panels for each
 * enabled module. Each panel is stored in a static field of Constantes so other code can reach it,
 * and is added to the form hidden and disabled. Finally InitComponents may switch to a default
 * module or ask the user to define shortcut keys. PerformStep(100) must come after InitComponents:
 * it resumes the layout suspended there, shows and enables the form, and closes the splash screen.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using CysaVoCol.Panels.ControleNotas;
using GarreNix.Forms;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.Forms;
namespace CysaVoCol.Forms.MediatorsForms{
  public class MediatorPrincipal:Mediator{


    /// <summary>
    /// Splash screen taken from Constantes in the constructor; PerformStep reports to it and closes
    /// it at 100.
    /// </summary>
    private SplashScreen sp;
    /// <summary>
    /// Becomes true only when the user agrees to define shortcut keys, right before InitComponents
    /// returns early. While it is true, the default module switch and the shortcut prompt are
    /// skipped.
    /// </summary>
    private Boolean configurandoTeclas = false;
    /// <summary>
    /// Registers the form globally and keeps it hidden and disabled until PerformStep(100) shows it.
    /// </summary>
    public MediatorPrincipal(FormPrincipal form):base(form) {
      CysaVoCol.Classes.Constantes.FormPrincipal = form;
      sp = CysaVoCol.Classes.Constantes.splashScreen;
      form.Enabled = false;
      form.Visible = false;


    }




    /// <summary>
    /// Shows the key configuration panel with PanelMenu as the panel to return to, and puts focus
    /// on its edit/save button. It then subscribes to Changed so that button setup is redone
    /// whenever keys are edited.
    /// </summary>
    public void DefinirAtalhos() {
      CysaVoCol.Classes.Constantes.PanelConfigKeys.Janelaorigem = CysaVoCol.Classes.Constantes.PanelMenu;
      CysaVoCol.Classes.Constantes.PanelConfigKeys.Visible = true;
      CysaVoCol.Classes.Constantes.PanelConfigKeys.Enabled = true;
      CysaVoCol.Classes.Constantes.PanelConfigKeys.BtnEditarSalvar.Focus();
      CysaVoCol.Classes.Constantes.PanelConfigKeys.Changed += new EventHandler(PanelConfigKeys_Changed);
    }

    /// <summary>
    /// Re-applies the button setup in Constantes after the key configuration panel reports a
    /// change.
    /// </summary>
    public void PanelConfigKeys_Changed(object sender, EventArgs e) {
      CysaVoCol.Classes.Constantes.SetButton();
    }

    /// <summary>
    /// obj is the form handed to the base Mediator constructor. Steps run in a fixed order:
    /// settings, database, module panels, common panels, default module, shortcut check.
    /// </summary>
    public void InitComponents() {
      Form fm = (Form)obj;

      // Configs must be loaded first, because SetConnectionInfo and every module flag read below
      // depend on it.
      Configs.CarregaConfigs();
      CysaVoCol.Classes.Constantes.SetConnectionInfo();
      ConfigKeys.carregaConfigKeys();






      // The menu, about and configs panels are created now but added to the form only at the end.
      // The key configuration panel is added straight away.
      CysaVoCol.Classes.Constantes.PanelMenu = new CysaVoCol.Panels.PanelMenu();

      CysaVoCol.Classes.Constantes.PanelSobre = new CysaVoCol.Panels.PanelSobre();


      CysaVoCol.Classes.Constantes.PanelConfigs = new CysaVoCol.Panels.PanelConfigs();


      CysaVoCol.Classes.Constantes.PanelConfigKeys = new CysaVoCol.Panels.PanelConfigKeys();
      fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelConfigKeys);

      fm.Text = "CysaVo 3.1.4.017";
      // Paired with ResumeLayout in PerformStep(100), so layout runs once after every panel has
      // been added.
      fm.SuspendLayout();




      // Progress values reported to the splash screen rise through 15, 30, 40, 60, 85 and 95; the
      // constructor later sends 100.
      PerformStep(15);
      String endereco = Statics.endereco;


      // Opens prod.s3db inside the folder in Statics.endereco. If that fails, it shows a message,
      // lets pending window messages run, and asks the registered main form to close.
      if(!UtilsBaseCF12.CtrlBanco.ControladoraBanco.ConectaBancoUltralite(endereco + "prod.s3db")){
        MessageBox.Show("Erro ao tentar abrir o banco!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        Application.DoEvents();
        CysaVoCol.Classes.Constantes.FormPrincipal.Close();
      }
      // counter counts only the inventory, notes and prices modules; conference of notes is not
      // included. With inventory and prices enabled, counter is 2, so TemMenuPrincipal is set to
      // true. With a single module enabled, the flag is left unchanged.
      Int32 counter = 0;
      PerformStep(30);

      if(Configs.modulo_inventario)counter++;
      if(Configs.modulo_notas)counter++;
      if(Configs.modulo_precos)counter++;

      if(counter > 1)CysaVoCol.Classes.Constantes.TemMenuPrincipal = true;



      // Each module block creates its panels hidden and disabled, then adds them to the form. A
      // module's panels exist in Constantes only when its flag is on, which is why the default
      // module switch below checks the flag before using them.
      if(Configs.modulo_inventario){
        CysaVoCol.Classes.Constantes.PanelMenuInventario = new CysaVoCol.Panels.PanelMenuInventario();
        CysaVoCol.Classes.Constantes.PanelMenuInventario.Visible = false;
        CysaVoCol.Classes.Constantes.PanelMenuInventario.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelLeitura = new InventarioCynoro.Paneis.PanelLeitura();
        CysaVoCol.Classes.Constantes.PanelLeitura.Visible = false;
        CysaVoCol.Classes.Constantes.PanelLeitura.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelListas = new CysaVoCol.Panels.ControleInventario.PanelListas();
        CysaVoCol.Classes.Constantes.PanelListas.Visible = false;
        CysaVoCol.Classes.Constantes.PanelListas.Enabled = false;

        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelMenuInventario);

        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelLeitura);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelListas);

      }

      PerformStep(40);

      // Panels for the notes module.
      if(Configs.modulo_notas){

        CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada = new CysaVoCol.Panels.PanelMenuNotasEntrada();
        CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada.Visible = false;
        CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelInsercaoNF = new CysaVoCol.Panels.ControleNotas.PainelInsercaoNF();
        CysaVoCol.Classes.Constantes.PanelInsercaoNF.Visible = false;
        CysaVoCol.Classes.Constantes.PanelInsercaoNF.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelInsercaoProduto = new CysaVoCol.Panels.ControleNotas.PainelInsercaoProduto();
        CysaVoCol.Classes.Constantes.PanelInsercaoProduto.Visible = false;
        CysaVoCol.Classes.Constantes.PanelInsercaoProduto.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelListaProdutosNota = new CysaVoCol.Panels.ControleNotas.PainelListaProdutosNota();
        CysaVoCol.Classes.Constantes.PanelListaProdutosNota.Visible = false;
        CysaVoCol.Classes.Constantes.PanelListaProdutosNota.Enabled = false;




        CysaVoCol.Classes.Constantes.PanelORsNFs = new CysaVoCol.Panels.ControleNotas.PainelListaORs();
        CysaVoCol.Classes.Constantes.PanelORsNFs.Visible = false;
        CysaVoCol.Classes.Constantes.PanelORsNFs.Enabled = false;

        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelListaProdutosNota);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelInsercaoProduto);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelInsercaoNF);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelORsNFs);
      }

      PerformStep(60);

      // Panels for the prices module.
      if(Configs.modulo_precos){

        CysaVoCol.Classes.Constantes.PanelMenuControlPrecos = new CysaVoCol.Panels.PanelMenuControlPrecos();
        CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.Visible = false;
        CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelConfigPrecos = new CysaVoCol.Panels.ControlePrecos.PanelConfigPrecos();
        CysaVoCol.Classes.Constantes.PanelConfigPrecos.Visible = false;
        CysaVoCol.Classes.Constantes.PanelConfigPrecos.Enabled = false;



        CysaVoCol.Classes.Constantes.PanelControlePrecos = new CysaVoCol.Panels.ControlePrecos.PainelControlePrecos();
        CysaVoCol.Classes.Constantes.PanelControlePrecos.Visible = false;
        CysaVoCol.Classes.Constantes.PanelControlePrecos.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelConferenciaConcorrencia = new CysaVoCol.Panels.ControlePrecos.PanelConferenciaConcorrencia();
        CysaVoCol.Classes.Constantes.PanelConferenciaConcorrencia.Visible = false;
        CysaVoCol.Classes.Constantes.PanelConferenciaConcorrencia.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelConcorrencia = new CysaVoCol.Panels.ControlePrecos.PanelConcorrencia();
        CysaVoCol.Classes.Constantes.PanelConcorrencia.Visible = false;
        CysaVoCol.Classes.Constantes.PanelConcorrencia.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelSugestao = new CysaVoCol.Panels.ControlePrecos.PanelSugestaoPreco();
        CysaVoCol.Classes.Constantes.PanelSugestao.Visible = false;
        CysaVoCol.Classes.Constantes.PanelSugestao.Enabled = false;

        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelControlePrecos);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelConfigPrecos);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelMenuControlPrecos);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelConferenciaConcorrencia);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelConcorrencia);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelSugestao);
      }

      PerformStep(85);
      // Panels for the note conference module. This module does not count toward TemMenuPrincipal
      // and has no case in the default module switch.
      if(Configs.modulo_confere_notas) {
        CysaVoCol.Classes.Constantes.PanelMenuConfereNotas = new CysaVoCol.Panels.PanelMenuConfereNotas();
        CysaVoCol.Classes.Constantes.PanelMenuConfereNotas.Visible = false;
        CysaVoCol.Classes.Constantes.PanelMenuConfereNotas.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelEscolherNotasSeparacao = new CysaVoCol.Panels.ControleConfereNotas.PanelEscolherNotaSeparacao();
        CysaVoCol.Classes.Constantes.PanelEscolherNotasSeparacao.Visible = false;
        CysaVoCol.Classes.Constantes.PanelEscolherNotasSeparacao.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelSepararItensNota = new CysaVoCol.Panels.ControleConfereNotas.PanelSepararItensNota();
        CysaVoCol.Classes.Constantes.PanelSepararItensNota.Visible = false;
        CysaVoCol.Classes.Constantes.PanelSepararItensNota.Enabled = false;

        CysaVoCol.Classes.Constantes.PanelListarProdutosSeparacao = new CysaVoCol.Panels.ControleConfereNotas.PanelListarProdutosSeparacao();
        CysaVoCol.Classes.Constantes.PanelListarProdutosSeparacao.Visible = false;
        CysaVoCol.Classes.Constantes.PanelListarProdutosSeparacao.Enabled = false;

        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelMenuConfereNotas);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelEscolherNotasSeparacao);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelSepararItensNota);
        fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelListarProdutosSeparacao);
      }
      PerformStep(95);
      // The configs, key and about panels are hidden here. PanelMenu is not hidden, so it stays
      // the starting panel unless TrocaPanel switches away below.
      CysaVoCol.Classes.Constantes.PanelConfigs.Visible = false;
      CysaVoCol.Classes.Constantes.PanelConfigs.Enabled = false;


      CysaVoCol.Classes.Constantes.PanelConfigKeys.Visible = false;
      CysaVoCol.Classes.Constantes.PanelConfigKeys.Enabled = false;


      CysaVoCol.Classes.Constantes.PanelSobre.Visible = false;
      CysaVoCol.Classes.Constantes.PanelSobre.Enabled = false;
      fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelConfigs);
      fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelSobre);
      fm.Controls.Add(CysaVoCol.Classes.Constantes.PanelMenu);


      // modulo_padrao must match one of these labels exactly, including accents, and the module
      // must be enabled. For example, "Módulo de Preços" with modulo_precos on goes from PanelMenu
      // to the prices menu and passes that menu's TxtOpcao. Any other text leaves PanelMenu in
      // place.
      if(!configurandoTeclas && Configs.modulo_padrao != "") {
        System.String moduloPadrao = Configs.modulo_padrao;
        switch(moduloPadrao) {
        case "Módulo de Inventário":
          if(Configs.modulo_inventario) {
            TrocaPanel(CysaVoCol.Classes.Constantes.PanelMenu,CysaVoCol.Classes.Constantes.PanelMenuInventario,CysaVoCol.Classes.Constantes.PanelMenuInventario.TxtOpcao);
          }
          break;
        case "Módulo de Preços":
          if(Configs.modulo_precos) {
            TrocaPanel(CysaVoCol.Classes.Constantes.PanelMenu,CysaVoCol.Classes.Constantes.PanelMenuControlPrecos,CysaVoCol.Classes.Constantes.PanelMenuControlPrecos.TxtOpcao);
          }
          break;
        case "Módulo de Notas":
          if(Configs.modulo_notas) {
            TrocaPanel(CysaVoCol.Classes.Constantes.PanelMenu,CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada,CysaVoCol.Classes.Constantes.PanelMenuNotasEntrada.TxtOpcao);
          }
          break;
        }
      }
      // FormPrincipal derives from FenvozoForm, so this cast always holds for the form built
      // here.
      CysaVoCol.Classes.Constantes.FormPrincipal = (FenvozoForm)fm;

      // Closing the main form ends the application's message loop.
      fm.Closed += new EventHandler(MediatorPrincipal_Closed);

      // The prompt appears only when all four keys are Keys.None, keys are not already being
      // configured, and configkeys.cfg does not exist yet.
      if(ConfigKeys.acao == Keys.None && ConfigKeys.avancar == Keys.None && ConfigKeys.voltar == Keys.None && ConfigKeys.segundaAcao == Keys.None && !configurandoTeclas && !System.IO.File.Exists(Statics.endereco+"/configkeys.cfg")){
        // The empty file is created before asking, so the prompt does not return on a later start
        // even if the user cancels.
        System.IO.File.Create(Statics.endereco+"/configkeys.cfg").Close();
        // On OK, the key panel opens and InitComponents returns without calling SetButton. On
        // Cancel, execution falls through to SetButton.
        if(MessageBox.Show("Nenhuma tecla de atalho foi definida!\nDeseja criar os atalhos agora?", "Atenção!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK){
          DefinirAtalhos();
          configurandoTeclas = true;
          return;
        }
      }

      CysaVoCol.Classes.Constantes.SetButton();
    }




    private void MediatorPrincipal_Closed(Object sender, EventArgs e) {
      System.Windows.Forms.Application.Exit();
    }

    /// <summary>
    /// Forwards every percentage to the splash screen. Only the exact value 100 finishes startup:
    /// it resumes the layout suspended in InitComponents, enables and shows the form, and closes
    /// the splash screen.
    /// </summary>
    public void PerformStep(int percentage) {
      sp.ShowProgress(percentage);
      if(percentage == 100) {
        Form fm = (Form)obj;
        fm.ResumeLayout(false);
        fm.Enabled = true;
        fm.Visible = true;
        sp.Close();
      }
    }
  }
}
