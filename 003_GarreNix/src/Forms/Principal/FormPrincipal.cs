/*
 * Builds the main window: a menu bar docked at the top, a status panel docked at the bottom and a
 * white work panel filling the space between them. Each clickable menu entry is wired in
 * InitializeComponent to a private handler whose only job is to call one method of
 * MediatorPrincipal. The mediator is created with a reference to this form once the controls
 * exist. Two top-level menus, the status labels, the collector icon and the work panel are exposed
 * through public properties so code outside the form can change them.
 */
using System;
using System.Windows.Forms;
using GarreNix.Forms.Principal.MediatorsForms;

namespace GarreNix.Forms.Principal
{
    /// <summary>
    /// Janela principal: menu das funções, área de trabalho (PnlDesk) onde as janelas são abertas
    /// e barra com o estado do coletor conectado e a quantidade de coletores.
    /// </summary>
    public class FormPrincipal : Form
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This is assigned once in the constructor, and every menu handler calls through it, so it
        /// must stay non-null while the form is open.
        /// </summary>
        MediatorPrincipal mediator;

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem coletoresToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem coletoresCadastroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurarColetorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem instalarColetorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configCfgToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem validarColetorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem telaRemotaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bancoDeDadosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem edicaoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exibirDadosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem limparDadosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sincronizaConcorrenciaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem atualizaEstruturaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inventariosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem notasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enderecosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restauraBancoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impressoraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imprimeEtiquetasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editaRelatorioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem servidorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem servidorWifiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configuracoesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configuracoesGeraisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ajudaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sobreToolStripMenuItem;
        /// <summary>
        /// This panel is docked Fill and added to Controls before pnlStatus and menuStrip. WinForms
        /// docks controls in reverse order of that collection, so the menu and the status panel
        /// claim their edges first and this panel gets what remains: 611 - 24 - 34 = 553 pixels
        /// high at the designer's 984x611 client size.
        /// </summary>
        private System.Windows.Forms.Panel pnlDesk;
        private System.Windows.Forms.Panel pnlStatus;
        /// <summary>
        /// Shows a background image loaded from the form's resources, stretched to fit a 28x28 box
        /// at the left end of the status panel.
        /// </summary>
        private System.Windows.Forms.PictureBox picBoxColetor;
        /// <summary>
        /// It starts with the designer text saying no collector is connected, and AutoSize is on,
        /// so longer text written later widens the label to the right.
        /// </summary>
        private System.Windows.Forms.Label lblColetor;
        private System.Windows.Forms.Label lblCadastrados;
        private System.Windows.Forms.Label lblQtdCadastrado;
        private System.Windows.Forms.Label lblMaximo;
        private System.Windows.Forms.Label lblQtdMaxima;

        public FormPrincipal()
        {
            InitializeComponent();

            // The mediator is created after InitializeComponent so it receives a form whose
            // controls and public properties are already populated rather than null.
            mediator = new MediatorPrincipal(this);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The menu handlers carry no logic: each forwards its item's Click, wired in
        /// InitializeComponent, to one mediator method, so what a menu entry does is changed in
        /// MediatorPrincipal. Parent items such as Coletores or Banco de dados have no handler and
        /// only open their submenus.
        /// </summary>
        private void ColetoresCadastroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaColetores();
        }

        private void ConfigurarColetorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaConfigColetor();
        }

        private void InstalarColetorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.InstalarColetor();
        }

        private void ConfigCfgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaConfiguracoesConfigCfg();
        }

        private void ValidarColetorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaValidarColetor();
        }

        private void TelaRemotaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.RemoteScreen();
        }

        private void EdicaoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaEdicao();
        }

        private void ExibirDadosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaExibirDados();
        }

        private void LimparDadosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.LimpaDados();
        }

        private void SincronizaConcorrenciaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaSincronizaConcorrencia();
        }

        private void AtualizaEstruturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.AtualizaEstruct("");
        }

        private void InventariosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.Inventarios();
        }

        private void NotasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.Notas();
        }

        private void EnderecosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.AtualizaEnderecos("");
        }

        private void RestauraBancoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.RestauraBanco();
        }

        private void ImprimeEtiquetasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.ImprimeEtiquetasColetor();
        }

        private void EditaRelatorioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.EditaRelatorioEtiqueta();
        }

        /// <summary>
        /// Servidor Wi-Fi, the single entry under the Servidor menu, maps to the mediator's
        /// Servidor method.
        /// </summary>
        private void ServidorWifiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.Servidor();
        }

        private void ConfiguracoesGeraisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaConfiguracoesGerais();
        }

        private void SobreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediator.JanelaSobre();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarreNix.Forms.Principal.FormPrincipal));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.coletoresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.coletoresCadastroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurarColetorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.instalarColetorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configCfgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.validarColetorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.telaRemotaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bancoDeDadosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.edicaoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exibirDadosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.limparDadosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sincronizaConcorrenciaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.atualizaEstruturaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inventariosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enderecosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restauraBancoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impressoraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imprimeEtiquetasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editaRelatorioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.servidorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.servidorWifiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configuracoesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configuracoesGeraisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ajudaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sobreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlDesk = new System.Windows.Forms.Panel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.picBoxColetor = new System.Windows.Forms.PictureBox();
            this.lblColetor = new System.Windows.Forms.Label();
            this.lblCadastrados = new System.Windows.Forms.Label();
            this.lblQtdCadastrado = new System.Windows.Forms.Label();
            this.lblMaximo = new System.Windows.Forms.Label();
            this.lblQtdMaxima = new System.Windows.Forms.Label();
            this.menuStrip.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxColetor)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.coletoresToolStripMenuItem, this.bancoDeDadosToolStripMenuItem, this.impressoraToolStripMenuItem, this.servidorToolStripMenuItem, this.configuracoesToolStripMenuItem, this.ajudaToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(984, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // coletoresToolStripMenuItem
            // 
            this.coletoresToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.coletoresCadastroToolStripMenuItem, this.configurarColetorToolStripMenuItem, this.instalarColetorToolStripMenuItem, this.configCfgToolStripMenuItem, this.validarColetorToolStripMenuItem, this.telaRemotaToolStripMenuItem});
            this.coletoresToolStripMenuItem.Name = "coletoresToolStripMenuItem";
            this.coletoresToolStripMenuItem.Text = "Coletores";
            // 
            // coletoresCadastroToolStripMenuItem
            // 
            this.coletoresCadastroToolStripMenuItem.Name = "coletoresCadastroToolStripMenuItem";
            this.coletoresCadastroToolStripMenuItem.Text = "Coletores";
            this.coletoresCadastroToolStripMenuItem.Click += new System.EventHandler(this.ColetoresCadastroToolStripMenuItem_Click);
            // 
            // configurarColetorToolStripMenuItem
            // 
            this.configurarColetorToolStripMenuItem.Name = "configurarColetorToolStripMenuItem";
            this.configurarColetorToolStripMenuItem.Text = "Configurar coletor";
            this.configurarColetorToolStripMenuItem.Click += new System.EventHandler(this.ConfigurarColetorToolStripMenuItem_Click);
            // 
            // instalarColetorToolStripMenuItem
            // 
            this.instalarColetorToolStripMenuItem.Name = "instalarColetorToolStripMenuItem";
            this.instalarColetorToolStripMenuItem.Text = "Instalar programa no coletor";
            this.instalarColetorToolStripMenuItem.Click += new System.EventHandler(this.InstalarColetorToolStripMenuItem_Click);
            // 
            // configCfgToolStripMenuItem
            // 
            this.configCfgToolStripMenuItem.Name = "configCfgToolStripMenuItem";
            this.configCfgToolStripMenuItem.Text = "Configurações do coletor (config.cfg)";
            this.configCfgToolStripMenuItem.Click += new System.EventHandler(this.ConfigCfgToolStripMenuItem_Click);
            // 
            // validarColetorToolStripMenuItem
            // 
            this.validarColetorToolStripMenuItem.Name = "validarColetorToolStripMenuItem";
            this.validarColetorToolStripMenuItem.Text = "Validar coletor";
            this.validarColetorToolStripMenuItem.Click += new System.EventHandler(this.ValidarColetorToolStripMenuItem_Click);
            // 
            // telaRemotaToolStripMenuItem
            // 
            this.telaRemotaToolStripMenuItem.Name = "telaRemotaToolStripMenuItem";
            this.telaRemotaToolStripMenuItem.Text = "Tela remota";
            this.telaRemotaToolStripMenuItem.Click += new System.EventHandler(this.TelaRemotaToolStripMenuItem_Click);
            // 
            // bancoDeDadosToolStripMenuItem
            // 
            this.bancoDeDadosToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.edicaoToolStripMenuItem, this.exibirDadosToolStripMenuItem, this.limparDadosToolStripMenuItem, this.sincronizaConcorrenciaToolStripMenuItem, this.atualizaEstruturaToolStripMenuItem, this.inventariosToolStripMenuItem, this.notasToolStripMenuItem, this.enderecosToolStripMenuItem, this.restauraBancoToolStripMenuItem});
            this.bancoDeDadosToolStripMenuItem.Name = "bancoDeDadosToolStripMenuItem";
            this.bancoDeDadosToolStripMenuItem.Text = "Banco de dados";
            // 
            // edicaoToolStripMenuItem
            // 
            this.edicaoToolStripMenuItem.Name = "edicaoToolStripMenuItem";
            this.edicaoToolStripMenuItem.Text = "Edição de dados";
            this.edicaoToolStripMenuItem.Click += new System.EventHandler(this.EdicaoToolStripMenuItem_Click);
            // 
            // exibirDadosToolStripMenuItem
            // 
            this.exibirDadosToolStripMenuItem.Name = "exibirDadosToolStripMenuItem";
            this.exibirDadosToolStripMenuItem.Text = "Exibir dados";
            this.exibirDadosToolStripMenuItem.Click += new System.EventHandler(this.ExibirDadosToolStripMenuItem_Click);
            // 
            // limparDadosToolStripMenuItem
            // 
            this.limparDadosToolStripMenuItem.Name = "limparDadosToolStripMenuItem";
            this.limparDadosToolStripMenuItem.Text = "Limpar dados";
            this.limparDadosToolStripMenuItem.Click += new System.EventHandler(this.LimparDadosToolStripMenuItem_Click);
            // 
            // sincronizaConcorrenciaToolStripMenuItem
            // 
            this.sincronizaConcorrenciaToolStripMenuItem.Name = "sincronizaConcorrenciaToolStripMenuItem";
            this.sincronizaConcorrenciaToolStripMenuItem.Text = "Sincronizar concorrência";
            this.sincronizaConcorrenciaToolStripMenuItem.Click += new System.EventHandler(this.SincronizaConcorrenciaToolStripMenuItem_Click);
            // 
            // atualizaEstruturaToolStripMenuItem
            // 
            this.atualizaEstruturaToolStripMenuItem.Name = "atualizaEstruturaToolStripMenuItem";
            this.atualizaEstruturaToolStripMenuItem.Text = "Atualizar estrutura";
            this.atualizaEstruturaToolStripMenuItem.Click += new System.EventHandler(this.AtualizaEstruturaToolStripMenuItem_Click);
            // 
            // inventariosToolStripMenuItem
            // 
            this.inventariosToolStripMenuItem.Name = "inventariosToolStripMenuItem";
            this.inventariosToolStripMenuItem.Text = "Enviar inventários";
            this.inventariosToolStripMenuItem.Click += new System.EventHandler(this.InventariosToolStripMenuItem_Click);
            // 
            // notasToolStripMenuItem
            // 
            this.notasToolStripMenuItem.Name = "notasToolStripMenuItem";
            this.notasToolStripMenuItem.Text = "Enviar notas";
            this.notasToolStripMenuItem.Click += new System.EventHandler(this.NotasToolStripMenuItem_Click);
            // 
            // enderecosToolStripMenuItem
            // 
            this.enderecosToolStripMenuItem.Name = "enderecosToolStripMenuItem";
            this.enderecosToolStripMenuItem.Text = "Atualizar endereços";
            this.enderecosToolStripMenuItem.Click += new System.EventHandler(this.EnderecosToolStripMenuItem_Click);
            // 
            // restauraBancoToolStripMenuItem
            // 
            this.restauraBancoToolStripMenuItem.Name = "restauraBancoToolStripMenuItem";
            this.restauraBancoToolStripMenuItem.Text = "Restaurar banco do coletor";
            this.restauraBancoToolStripMenuItem.Click += new System.EventHandler(this.RestauraBancoToolStripMenuItem_Click);
            // 
            // impressoraToolStripMenuItem
            // 
            this.impressoraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imprimeEtiquetasToolStripMenuItem, this.editaRelatorioToolStripMenuItem});
            this.impressoraToolStripMenuItem.Name = "impressoraToolStripMenuItem";
            this.impressoraToolStripMenuItem.Text = "Impressora";
            // 
            // imprimeEtiquetasToolStripMenuItem
            // 
            this.imprimeEtiquetasToolStripMenuItem.Name = "imprimeEtiquetasToolStripMenuItem";
            this.imprimeEtiquetasToolStripMenuItem.Text = "Imprimir etiquetas do coletor";
            this.imprimeEtiquetasToolStripMenuItem.Click += new System.EventHandler(this.ImprimeEtiquetasToolStripMenuItem_Click);
            // 
            // editaRelatorioToolStripMenuItem
            // 
            this.editaRelatorioToolStripMenuItem.Name = "editaRelatorioToolStripMenuItem";
            this.editaRelatorioToolStripMenuItem.Text = "Editar relatório de etiqueta";
            this.editaRelatorioToolStripMenuItem.Click += new System.EventHandler(this.EditaRelatorioToolStripMenuItem_Click);
            // 
            // servidorToolStripMenuItem
            // 
            this.servidorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.servidorWifiToolStripMenuItem});
            this.servidorToolStripMenuItem.Name = "servidorToolStripMenuItem";
            this.servidorToolStripMenuItem.Text = "Servidor";
            // 
            // servidorWifiToolStripMenuItem
            // 
            this.servidorWifiToolStripMenuItem.Name = "servidorWifiToolStripMenuItem";
            this.servidorWifiToolStripMenuItem.Text = "Servidor Wi-Fi";
            this.servidorWifiToolStripMenuItem.Click += new System.EventHandler(this.ServidorWifiToolStripMenuItem_Click);
            // 
            // configuracoesToolStripMenuItem
            // 
            this.configuracoesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configuracoesGeraisToolStripMenuItem});
            this.configuracoesToolStripMenuItem.Name = "configuracoesToolStripMenuItem";
            this.configuracoesToolStripMenuItem.Text = "Configurações";
            // 
            // configuracoesGeraisToolStripMenuItem
            // 
            this.configuracoesGeraisToolStripMenuItem.Name = "configuracoesGeraisToolStripMenuItem";
            this.configuracoesGeraisToolStripMenuItem.Text = "Configurações gerais";
            this.configuracoesGeraisToolStripMenuItem.Click += new System.EventHandler(this.ConfiguracoesGeraisToolStripMenuItem_Click);
            // 
            // ajudaToolStripMenuItem
            // 
            this.ajudaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sobreToolStripMenuItem});
            this.ajudaToolStripMenuItem.Name = "ajudaToolStripMenuItem";
            this.ajudaToolStripMenuItem.Text = "Ajuda";
            // 
            // sobreToolStripMenuItem
            // 
            this.sobreToolStripMenuItem.Name = "sobreToolStripMenuItem";
            this.sobreToolStripMenuItem.Text = "Sobre";
            this.sobreToolStripMenuItem.Click += new System.EventHandler(this.SobreToolStripMenuItem_Click);
            // 
            // pnlDesk
            // 
            this.pnlDesk.BackColor = System.Drawing.Color.White;
            this.pnlDesk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesk.Location = new System.Drawing.Point(0, 24);
            this.pnlDesk.Name = "pnlDesk";
            this.pnlDesk.Size = new System.Drawing.Size(984, 553);
            this.pnlDesk.TabIndex = 1;
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.picBoxColetor);
            this.pnlStatus.Controls.Add(this.lblColetor);
            this.pnlStatus.Controls.Add(this.lblCadastrados);
            this.pnlStatus.Controls.Add(this.lblQtdCadastrado);
            this.pnlStatus.Controls.Add(this.lblMaximo);
            this.pnlStatus.Controls.Add(this.lblQtdMaxima);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatus.Location = new System.Drawing.Point(0, 577);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(984, 34);
            this.pnlStatus.TabIndex = 2;
            // 
            // picBoxColetor
            // 
            this.picBoxColetor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBoxColetor.BackgroundImage")));
            this.picBoxColetor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picBoxColetor.Location = new System.Drawing.Point(6, 3);
            this.picBoxColetor.Name = "picBoxColetor";
            this.picBoxColetor.Size = new System.Drawing.Size(28, 28);
            this.picBoxColetor.TabIndex = 0;
            this.picBoxColetor.TabStop = false;
            // 
            // lblColetor
            // 
            this.lblColetor.AutoSize = true;
            this.lblColetor.Location = new System.Drawing.Point(40, 8);
            this.lblColetor.Name = "lblColetor";
            this.lblColetor.Size = new System.Drawing.Size(170, 18);
            this.lblColetor.TabIndex = 1;
            this.lblColetor.Text = "Coletor não conectado!";
            // 
            // lblCadastrados
            // 
            this.lblCadastrados.AutoSize = true;
            this.lblCadastrados.Location = new System.Drawing.Point(600, 8);
            this.lblCadastrados.Name = "lblCadastrados";
            this.lblCadastrados.Size = new System.Drawing.Size(150, 18);
            this.lblCadastrados.TabIndex = 2;
            this.lblCadastrados.Text = "Coletores cadastrados:";
            // 
            // lblQtdCadastrado
            // 
            this.lblQtdCadastrado.AutoSize = true;
            this.lblQtdCadastrado.Location = new System.Drawing.Point(760, 8);
            this.lblQtdCadastrado.Name = "lblQtdCadastrado";
            this.lblQtdCadastrado.Size = new System.Drawing.Size(16, 18);
            this.lblQtdCadastrado.TabIndex = 3;
            this.lblQtdCadastrado.Text = "0";
            // 
            // lblMaximo
            // 
            this.lblMaximo.AutoSize = true;
            this.lblMaximo.Location = new System.Drawing.Point(800, 8);
            this.lblMaximo.Name = "lblMaximo";
            this.lblMaximo.Size = new System.Drawing.Size(60, 18);
            this.lblMaximo.TabIndex = 4;
            this.lblMaximo.Text = "Máximo:";
            // 
            // lblQtdMaxima
            // 
            this.lblQtdMaxima.AutoSize = true;
            this.lblQtdMaxima.Location = new System.Drawing.Point(870, 8);
            this.lblQtdMaxima.Name = "lblQtdMaxima";
            this.lblQtdMaxima.Size = new System.Drawing.Size(16, 18);
            this.lblQtdMaxima.TabIndex = 5;
            this.lblQtdMaxima.Text = "0";
            // 
            // FormPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(984, 611);
            this.Controls.Add(this.pnlDesk);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CysaVo";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxColetor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //get controles
        public ToolStripMenuItem BancoDeDadosToolStripMenuItem
        {
            // These are the top-level menus holding the database and printing entries. WinForms
            // does not open the dropdown of a disabled item, so changing Enabled on them gates all
            // of those entries at once. The setter replaces only the field, not the item inside
            // menuStrip.
            get { return bancoDeDadosToolStripMenuItem; }
            set { bancoDeDadosToolStripMenuItem = value; }
        }

        public ToolStripMenuItem ImpressoraToolStripMenuItem
        {
            get { return impressoraToolStripMenuItem; }
            set { impressoraToolStripMenuItem = value; }
        }

        public Label LblColetor
        {
            get { return lblColetor; }
            set { lblColetor = value; }
        }

        /// <summary>
        /// The counts in the status panel start as the designer text 0. Outside code writes them as
        /// strings through Text, and AutoSize lets longer numbers widen the label.
        /// </summary>
        public Label LblQtdCadastrado
        {
            get { return lblQtdCadastrado; }
            set { lblQtdCadastrado = value; }
        }

        public Label LblQtdMaxima
        {
            get { return lblQtdMaxima; }
            set { lblQtdMaxima = value; }
        }

        public PictureBox PicBoxColetor
        {
            get { return picBoxColetor; }
            set { picBoxColetor = value; }
        }

        /// <summary>
        /// Child controls added to this panel's Controls are laid out in the area between the menu
        /// and the status bar. Because of the Fill dock, that area grows and shrinks with the
        /// window.
        /// </summary>
        public Panel PnlDesk
        {
            get { return pnlDesk; }
            set { pnlDesk = value; }
        }
    }
}
