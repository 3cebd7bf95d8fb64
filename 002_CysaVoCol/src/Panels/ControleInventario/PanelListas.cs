/*
 * Lets the user pick an inventory list (ListaInventario) on a list-box panel and either open it
 * for reading or close it out as a file for upload. When the panel is enabled, the cached lists
 * are taken from InventarioController and shown as names with item counts. Choosing a list loads
 * its items and hands it to PanelLeitura. "Encerrar" closes the selected inventory, optionally
 * uploads the generated file and moves it to the "enviados" folder, then offers to upload every
 * pending .txt in the program folder. "Atualizar" fetches the lists again. Lli holds the loaded
 * lists between these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CysaVoCol.Classes;
using System.Windows.Forms;
using Utils12.Classes;
using UtilsBaseCF12;
using System.IO;
using CysaVoCol.Models;
using CysaVoCol.SvcIs;

namespace CysaVoCol.Panels.ControleInventario
{
    public class PanelListas : PanelListBox
    {
        private MainMenu mainMenu1;
        private System.Windows.Forms.Button btnUpdt;
        private System.Windows.Forms.Button btnItens;

        private List<ListaInventario> lli;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two buttons sit 32 pixels above BtnVoltar and BtnEscolher, so those base controls
        /// must already exist when this runs.
        /// </summary>
        private void InitializeComponent() 
        {
            mainMenu1 = new MainMenu();
            btnUpdt = new Button();
            btnItens = new Button();
            this.SuspendLayout();
            // 
            // btnUpdt
            // 
            this.btnUpdt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnUpdt.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnUpdt.Location = new System.Drawing.Point(BtnVoltar.Location.X, BtnVoltar.Location.Y - 32);
            this.btnUpdt.Name = "btnUpdt";
            this.btnUpdt.Size = new System.Drawing.Size(111, 28);
            this.btnUpdt.TabIndex = 8;
            this.btnUpdt.Text = "Atualizar";
            // 
            // btnItens
            // 
            this.btnItens.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnItens.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnItens.Location = new System.Drawing.Point(BtnEscolher.Location.X, BtnEscolher.Location.Y - 32);
            this.btnItens.Name = "btnItens";
            this.btnItens.Size = new System.Drawing.Size(111, 28);
            this.btnItens.TabIndex = 8;
            this.btnItens.Text = "Encerrar";
            // 
            // PanelListas
            // 
            this.Controls.Add(btnUpdt);
            this.Controls.Add(btnItens);
            this.AutoScroll = true;
            this.Size = new System.Drawing.Size(238, 295);
            this.ResumeLayout(false);
        }

        public Button BtnUpdt
        {
            get { return btnUpdt; }
            set { btnUpdt = value; }
        }

        public Button BtnItens
        {
            get { return btnItens; }
            set { btnItens = value; }
        }

        /// <summary>
        /// Identity converter that UpdateList passes to ConvertAll to turn the lists into objects
        /// for PopulateList.
        /// </summary>
        public object ListToObj(ListaInventario li)
        {
            return li;
        }

        public List<ListaInventario> Lli
        {
            get { return lli; }
            set { lli = value; }
        }

        /// <summary>
        /// Nothing assigns it, so Dispose only passes the call on to the base class.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        public PanelListas()
        {
            InitializeComponent();

            LblTitulo.Text = "Selecione o Inventário:";

            // Sets this panel's previous and next panels with the reading panel's code box;
            // BtnVoltar_Click sets them again with the menu's TxtOpcao before going back.
            SetPnls(this, Constantes.PanelMenuInventario, Constantes.PanelLeitura, Constantes.PanelLeitura.TxtCodigo);


            this.EnabledChanged += PanelListas_EnabledChanged;
            this.Panel1.KeyDown += LbxItens_KeyDown;
            BtnEscolher.Click += BtnEscolher_Click;
            BtnVoltar.Click += BtnVoltar_Click;
            btnItens.Click += btnItens_Click;
            btnUpdt.Click += btnUpdt_Click;
        }

        /// <summary>
        /// Set when the panel went disabled with its whole form (a modal message box does that under
        /// Mono): the form coming back is not the panel being opened, and the list keeps its selection.
        /// </summary>
        private bool desabilitadoComOForm;

        /// <summary>
        /// On disable it records whether the whole form went disabled too. The next enable after
        /// such a form-wide disable is skipped once. Any other enable resets Constantes.idLista to
        /// 0 and redraws the list from lli, which GetLli fetches only when it is still null.
        /// </summary>
        void PanelListas_EnabledChanged(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (!Enabled) { desabilitadoComOForm = form != null && !form.Enabled; return; }
            if (desabilitadoComOForm) { desabilitadoComOForm = false; return; }
            if (Enabled)
            {
                Constantes.idLista = 0;
                GetLli();
                UpdateList();
            }
        }

        /// <summary>
        /// A configured key value of 0 means the key is not assigned.
        /// </summary>
        void LbxItens_KeyDown(object sender, KeyEventArgs e)
        {
            if (ConfigKeys.voltar != 0) if (e.KeyCode == ConfigKeys.voltar) Voltar();
            // Enter always chooses; the configured forward key also chooses when it is a different
            // key. If forward is itself Enter, the first clause is false and Escolher still runs
            // only once.
            if ((ConfigKeys.avancar != 0 && e.KeyCode == ConfigKeys.avancar) && ConfigKeys.avancar != Keys.Enter || e.KeyCode == Keys.Enter) Escolher();
            if (ConfigKeys.acao != 0 && e.KeyCode == ConfigKeys.acao) btnItens_Click(btnItens, new EventArgs());
            if (ConfigKeys.segundaAcao != 0 && e.KeyCode == ConfigKeys.segundaAcao) btnUpdt_Click(btnUpdt, new EventArgs());
        }

        /// <summary>
        /// Update() repaints the title before the blocking fetch so the wait message is seen; the
        /// fetched lists replace lli entirely.
        /// </summary>
        private void btnUpdt_Click(object sender, EventArgs e)
        {
            String antesDoUpdt = LblTitulo.Text;
            LblTitulo.Text = "Atualizando, aguarde...";
            Update();
            lli = InventarioController.GetAllList(false);
            UpdateList();
            LblTitulo.Text = antesDoUpdt;
            Update();
        }

        /// <summary>
        /// With no lists loaded, a warning is shown and the method moves straight on to the
        /// pending-files question.
        /// </summary>
        private void btnItens_Click(object sender, EventArgs e)
        {
            if (lli == null || lli.Count == 0) MessageBox.Show("Nenhum inventário disponível...", "Ops...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (lli != null && lli.Count > 0 && MessageBox.Show("Deseja fechar o inventário atual e gerar um arquivo?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                int i = GetSelectedIndex();
                if (i < 0) // não há item selecionado, voltar pro primeiro
                {
                    SelectIndex(0);
                    i = 0;
                }

                // The items are loaded before EncerrarInventario so the closed inventory carries
                // its full item list.
                lli[i].itens = InventarioController.GetItensLista(lli[i].id, false).ToArray();
                if (InventarioController.EncerrarInventario(lli[i]))
                {
                    if (MessageBox.Show("Arquivo gerado!\nDeseja enviar ao servidor?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // Name of the generated file: "#TR" plus DocTroca in front when DocTroca
                        // is set, the absolute id and "_id_" in front for custom lists, and ".txt"
                        // at the end. E.g. a custom list with id -7, name "Loja" and no DocTroca
                        // gives "7_id_Loja.txt".
                        String docTroca = (lli[i].DocTroca!="" ? "#TR" + lli[i].DocTroca : "");
                        String nomeArquivo = docTroca + lli[i].nome;
                        if (lli[i].isCustom)
                        {
                            nomeArquivo = Math.Abs(lli[i].id) + "_id_" + nomeArquivo;
                        }
                        if (!nomeArquivo.EndsWith(".txt"))
                        {
                            nomeArquivo = nomeArquivo + ".txt";
                        }
                        if (UploadFile.EnviaArquivo(nomeArquivo))
                        {
                            try
                            {
                                // File.Move throws if the name already exists in "enviados"; that
                                // lands in the catch, which reports it and logs it.
                                File.Move(Path.Combine(Constantes.EnderecoPrograma, nomeArquivo), Path.Combine(Path.Combine(Constantes.EnderecoPrograma, "enviados"), nomeArquivo));
                                MessageBox.Show("Arquivo enviado com sucesso!", "Uhu! :D", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            }
                            catch (Exception fex)
                            {
                                MessageBox.Show("Falha ao mover arquivo para a pasta 'enviados'.\n.", "Ops :(", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                Statics.Log.EscreveLog("Falha ao mover arquivo para a pasta 'enviados':\n" + fex.StackTrace);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Falha ao enviar arquivo.\nDescarregue via USB.", "Ops :(", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        }
                    }
                    // Once closing succeeds the list is dropped from the screen, whether or not
                    // the upload was chosen or worked.
                    lli.Remove(lli[i]); //remove inventario atual
                    UpdateList();
                }
                else
                    MessageBox.Show("Falha ao gerar Arquivo!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

            if (MessageBox.Show("Verificar arquivos pendentes?", "Ei...", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                int enviados = 0;
                int total = 0;

                // Only the top level of the program folder is scanned, and each .txt there counts
                // as pending.
                String[] arquivos = Directory.GetFiles(Constantes.EnderecoPrograma);
                foreach (String arquivo in arquivos)
                {
                    if (arquivo.EndsWith(".txt"))
                    {
                        total++;
                        if (UploadFile.EnviaArquivo(arquivo))
                        {
                            enviados++;
                            try
                            {
                                String newDest = Path.Combine(Path.Combine(Constantes.EnderecoPrograma, "enviados"), Path.GetFileName(arquivo));
                                //Verificar se arquivo já existe na pasta "enviados"
                                int subIndice = -1;
                                // Suffixes are added until a free name is found: if "x.txt" is
                                // taken, it tries "x.txt_0", then "x.txt_1", and so on.
                                String newDestAux = newDest;
                                while (File.Exists(newDestAux))
                                {
                                    subIndice++;
                                    newDestAux = newDest + "_" + subIndice;
                                }
                                if (subIndice > -1) newDest = newDestAux;
                                File.Move(arquivo, newDest);
                            }
                            catch (Exception fex)
                            {
                                Statics.Log.EscreveLog("Falha ao mover arquivo para a pasta 'enviados':\n" + fex.StackTrace);
                            }
                        }
                    }
                }
                // Reports uploaded over found, e.g. "3/5" when three of five .txt files went up.
                if (enviados > 0) MessageBox.Show("" + enviados + "/" + total + " arquivos enviados com sucesso", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                else MessageBox.Show("Nenhum arquivo encontrado.", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Fills the box only when the first element is a ListaInventario, and then casts every
        /// element to that type. An empty list returns false, which UpdateList uses to disable
        /// BtnEscolher. Each list is marked status = true as it is shown.
        /// </summary>
        public bool PopulateList(List<object> llo)
        {
            bool add = false;
            if (llo.Count > 0)
            {
                if (llo[0].GetType() == typeof(ListaInventario))
                {
                    Clear();
                    foreach (Object o in llo)
                    {
                        ListaInventario li = (ListaInventario)o;
                        List<Item> lit;
                        if (li.itens != null) lit = new List<Item>(li.itens); else lit = new List<Item>();
                        li.status = true;
                        string nomeComQtd;
                        if (li.isCustom)
                        {
                            // Custom lists show how many items have a quantity above zero over the
                            // total, e.g. 3 of 10 gives "Loja (3 / 10)".
                            int cQtd = 0;
                            for (int i = 0; i < lit.Count; i++)
                            {
                                if (lit[i].qtde > 0) cQtd++;
                            }
                            nomeComQtd = li.nome + " (" + cQtd + " / " + lit.Count + ")";
                        }
                        else if (li.DocTroca!="")
                        {
                            // DocTroca is expected to contain a '.'; the text after the first one
                            // is the prefix, e.g. "TR.123" with 4 items gives "123-Loja (4)".
                            nomeComQtd = li.DocTroca.Split('.')[1] + "-" + li.nome + " (" + lit.Count + ")";
                        }
                        else
                        {
                            nomeComQtd = li.nome + " (" + lit.Count + ")";
                        }
                        Add(nomeComQtd, Color.LightGreen);
                    }
                    add = true;
                }
            }

            return add;
        }

        private void UpdateList()
        {
            // lli must be set before this is called; BtnEscolher is enabled only when entries were
            // added.
            List<object> ltxt = lli.ConvertAll(new Converter<ListaInventario, object>(ListToObj));
            Clear();
            BtnEscolher.Enabled = PopulateList(ltxt);
        }

        /// <summary>
        /// Fetches only on first use; later calls return the cached lists until "Atualizar"
        /// replaces them.
        /// </summary>
        public List<ListaInventario> GetLli()
        {
            if (lli == null) lli = InventarioController.GetAllList(false);
            return lli;
        }

        /// <summary>
        /// Hides the base handlers of the same name; these are the ones the constructor attaches to
        /// the buttons.
        /// </summary>
        new private void BtnVoltar_Click(object sender, EventArgs e)
        {
            SetPnls(this, Constantes.PanelMenuInventario, Constantes.PanelLeitura, Constantes.PanelMenuInventario.TxtOpcao);
            Voltar();
        }

        new private void BtnEscolher_Click(object sender, EventArgs e)
        {
            Escolher();
        }

        /// <summary>
        /// With no selection the first entry is used. An empty lli makes the indexing throw, which
        /// the catch logs and reports.
        /// </summary>
        public override void Escolher()
        {
            try
            {
                int index = GetSelectedIndex();
                if (index < 0)
                {
                    SelectIndex(0);
                    index = 0;
                }
                if (lli != null) Constantes.idLista = lli[index].id;
                else
                {
                    lli = InventarioController.GetAllList(false);
                    Escolher();
                }
                // A custom list with no items loaded stops here, before any items are fetched.
                if ((lli[index].itens == null || lli[index].itens.Length == 0) && lli[index].isCustom)
                {
                    MessageBox.Show("Lista sem itens para conferir!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    return;
                }
                string antesDoUpdt = LblTitulo.Text;
                LblTitulo.Text = "Carregando, aguarde...";
                Update();
                // The items are fetched again with the id just stored in Constantes.idLista before
                // the list is handed to the reading panel; base.Escolher runs only after that.
                lli[index].itens = InventarioController.GetItensLista(Constantes.idLista, true).ToArray();
                Constantes.PanelLeitura.setInventario(lli[index]);
                LblTitulo.Text = antesDoUpdt;
                base.Escolher();
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                MessageBox.Show("Escolher falhou...", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
