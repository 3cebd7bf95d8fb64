/*
 * Windows Forms panel where an operator scans a product code, types a quantity and, when
 * configured, an expiry date, and records the item against the current invoice, or against the
 * current receiving order when Constantes.Nota_cega is set. Leaving the code box looks the product
 * up on the server or locally, and an unregistered code must be read a second, identical time; the
 * Enter key then moves through quantity, date and insertion. btnAvancar_Click either inserts a new
 * item or updates an existing one with the same EAN by summing or replacing its quantity, and
 * writes a lot row keyed by an expiry date. Tipo becomes 1 once the item list has been opened from
 * here, which changes the quantity rules and where Finalizar leads; in plain entry Finalizar
 * writes the items to an XML file, sends it and leaves the panel. The field it is built up across
 * these handlers and is replaced by a fresh Item at the end of btnAvancar_Click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Panels.ControleNotas.Models;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.CompExt;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Panels;



namespace CysaVoCol.Panels.ControleNotas
{
    public class PainelInsercaoProduto : PainelPai
    {
        private TextBox txtCodigo;
        private TextBox txtQuant;
        private Label label1;
        private Label label2;
        private Button btnVoltar;
        private Button btnAvancar;
        private Label lblQuant;
        private Label lblCodigo;
        private Label label5;
        private Label label6;
        private Label label8;
        private Label lblDescricao;
        private Button btnProdutosNota;
        private MaskDateBox dataValidade;
        private Label lblValidadeIns;
        private Label lblValidade;
        private Label lblDataValidade;
        /// <summary>
        /// Set from outside this class; when true in blind mode the Itens button lists only the
        /// differences for the receiving order, and insertion from the list (Tipo 1) looks for
        /// existing items among the full order items instead of nota.itens.
        /// </summary>
        public bool checkOR;
        private PictureBox pictureBox1;
        /// <summary>
        /// Code from the first read, kept while releitura is true so the next read can be compared
        /// with it.
        /// </summary>
        private string leitura1;
        /// <summary>
        /// Item being assembled across the lookup, the checks and the insert; btnAvancar_Click
        /// replaces it with a new Item when it finishes.
        /// </summary>
        public SvcIs.Item it;


        /// <summary>
        /// These properties expose the controls to code outside the class, as btnProdutosNota_Click
        /// does through Constantes.PanelInsercaoProduto.TxtCodigo.
        /// </summary>
        public TextBox TxtCodigo
        {
            get { return txtCodigo; }
            set { txtCodigo = value; }
        }

        public TextBox TxtQuant
        {
            get { return txtQuant; }
            set { txtQuant = value; }
        }

        public Button BtnVoltar
        {
            get { return btnVoltar; }
            set { btnVoltar = value; }
        }

        public Button BtnAvancar
        {
            get { return btnAvancar; }
            set { btnAvancar = value; }
        }

        public Label LblQuant
        {
            get { return lblQuant; }
            set { lblQuant = value; }
        }

        public Label LblCodigo
        {
            get { return lblCodigo; }
            set { lblCodigo = value; }
        }

        public Label LblDescricao
        {
            get { return lblDescricao; }
            set { lblDescricao = value; }
        }

        public Button BtnProdutosNota
        {
            get { return btnProdutosNota; }
            set { btnProdutosNota = value; }
        }

        public MaskDateBox DataValidade
        {
            get { return dataValidade; }
            set { dataValidade = value; }
        }

        public Label LblValidadeIns
        {
            get { return lblValidadeIns; }
            set { lblValidadeIns = value; }
        }

        public Label LblValidade
        {
            get { return lblValidade; }
            set { lblValidade = value; }
        }

        public Label LblDataValidade
        {
            get { return lblDataValidade; }
            set { lblDataValidade = value; }
        }

        /// <summary>
        /// Invoice whose items are shown and edited; GetLastItem creates one when none is set, and
        /// after that method nota.itens is not null.
        /// </summary>
        public Nota nota { get; set; }

        /// <summary>
        /// 0 during plain entry; btnProdutosNota_Click sets it to 1, after which inserting returns
        /// to the item list, the quantity rules in TestQtde and btnAvancar_Click change, and
        /// Finalizar goes back to the list instead of closing the note.
        /// </summary>
        public int Tipo { get; set; }

        public PictureBox PictureBox1
        {
            get { return pictureBox1; }
            set { pictureBox1 = value; }
        }

        /// <summary>
        /// Expiry date that selects which lot row of an existing item is written; DateTime.MinValue
        /// means none, and btnAvancar_Click resets it to that at the end.
        /// </summary>
        public DateTime Validadelote { get; set; }

        /// <summary>
        /// True while waiting for the confirming second read of a code that was not found.
        /// </summary>
        private bool releitura = false;

        public PainelInsercaoProduto()
        {
            InitializeComponent();
            it = new SvcIs.Item();
            Paint += PainelInsercaoProduto_Paint;
            Mediator = new MediatorsNotas.MediatorInsercaoProduto(this);
            // Outside blind mode the current receiving order is replaced by one with id 0, so
            // ordemAtual.id reads 0 for a plain invoice.
            if (!Constantes.Nota_cega)
            {
                Constantes.ordemAtual = new RcbOR {id = 0};
            }
            // Runs after InitializeComponent because it writes to the summary labels and the date
            // box.
            GetLastItem();
        }

        /// <summary>
        /// Reloads nota.itens without validity data (an error keeps the old array), clears the date
        /// box and shows the last item's code, description, quantity and expiry. With no items the
        /// array becomes an empty one, so later code can read nota.itens.Length directly; for a new
        /// Nota the reload is skipped.
        /// </summary>
        public void GetLastItem()
        {
            if (nota == null)
                nota = new Nota();
            else{
                try{
                    nota.itens = getItens(false).ToArray();
                } catch { 
                }
            }
            dataValidade.Text = "";
            if ((nota.itens != null) && (nota.itens.Length > 0))
            {
                int index = nota.itens.Length - 1;
                lblDescricao.Text = nota.itens[index].descricao;
                lblQuant.Text = nota.itens[index].qtde.ToString();
                lblDataValidade.Text = Statics.GetDataStr(nota.itens[index].validade);
                lblCodigo.Text = nota.itens[index].ean;
            }
            else
            {
                nota.itens = new List<SvcIs.Item>().ToArray();
            }
        }

        private void PainelInsercaoProduto_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds the fixed layout. The expiry box and its caption are shown, and the box enabled,
        /// only when Configs.exibir_validade is "S", which also picks its TabIndex (3 or 36). The
        /// code box has LostFocus wired, which is where the product lookup happens, and the inputs
        /// and buttons share OnKeyDown for the configured shortcut keys.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysaVoCol.Forms.Form1));
            this.txtCodigo = new System.Windows.Forms.TextBox();
            this.txtQuant = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.btnAvancar = new System.Windows.Forms.Button();
            this.lblQuant = new System.Windows.Forms.Label();
            this.lblCodigo = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblDescricao = new System.Windows.Forms.Label();
            this.btnProdutosNota = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dataValidade = new UtilsBaseCF12.CompExt.MaskDateBox();
            this.lblValidadeIns = new System.Windows.Forms.Label();
            this.lblValidade = new System.Windows.Forms.Label();
            this.lblDataValidade = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(180, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 20);
            this.label5.Text = "Qtde:";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(3, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "Código:";

            // 
            // lblQuant
            // 
            this.lblQuant.BackColor = System.Drawing.Color.White;
            this.lblQuant.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblQuant.Location = new System.Drawing.Point(180, 45);
            this.lblQuant.Name = "lblQuant";
            this.lblQuant.Size = new System.Drawing.Size(57, 20);
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = System.Drawing.Color.White;
            this.lblCodigo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCodigo.Location = new System.Drawing.Point(3, 45);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(161, 20);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(3, 69);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 20);
            this.label8.Text = "Descrição:";
            // 
            // lblDescricao
            // 
            this.lblDescricao.BackColor = System.Drawing.Color.White;
            this.lblDescricao.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDescricao.Location = new System.Drawing.Point(3, 69);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new System.Drawing.Size(234, 35);

            // 
            //lblValidade
            // 
            this.lblValidade.BackColor = System.Drawing.Color.White;
            this.lblValidade.Location = new System.Drawing.Point(3, 105);
            this.lblValidade.Name = "lblValidade";
            this.lblValidade.Size = new System.Drawing.Size(70, 20);
            this.lblValidade.Text = "Validade:";
            // 
            // lblDataValidade
            // 
            this.lblDataValidade.BackColor = System.Drawing.Color.White;
            this.lblDataValidade.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDataValidade.Location = new System.Drawing.Point(76, 105);
            this.lblDataValidade.Name = "lblDataValidade";
            this.lblDataValidade.Size = new System.Drawing.Size(161, 20);

            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Código:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(180, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.Text = "Qtde:";
            // 
            // txtCodigo
            // 
            this.txtCodigo.BackColor = System.Drawing.Color.White;
            this.txtCodigo.Location = new System.Drawing.Point(3, 144);
            this.txtCodigo.MaxLength = 14;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new System.Drawing.Size(161, 23);
            this.txtCodigo.TabIndex = 1;
            this.txtCodigo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodigo_KeyPress);
            this.txtCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.txtCodigo.LostFocus += new System.EventHandler(this.txtCodigo_LostFocus);

            // 
            // txtQuant
            // 
            this.txtQuant.BackColor = System.Drawing.Color.White;
            this.txtQuant.Location = new System.Drawing.Point(180, 144);
            this.txtQuant.Name = "txtQuant";
            this.txtQuant.Size = new System.Drawing.Size(57, 23);
            this.txtQuant.TabIndex = 2;
            this.txtQuant.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuant_KeyPress);
            this.txtQuant.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // dataValidade
            // 
            this.dataValidade.Location = new System.Drawing.Point(126, 168);
            this.dataValidade.Name = "dataValidade";
            this.dataValidade.Size = new System.Drawing.Size(111, 24);
            if (Configs.exibir_validade == "S") { this.dataValidade.TabIndex = 3; } else { this.dataValidade.TabIndex = 36; }
            this.dataValidade.Enabled = Configs.exibir_validade == "S";
            this.dataValidade.Visible = Configs.exibir_validade == "S";
            this.dataValidade.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataValidade_KeyPress);
            this.dataValidade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);

            //
            //lblValidadeIns
            //
            this.lblValidadeIns.BackColor = System.Drawing.Color.White;
            this.lblValidadeIns.Location = new System.Drawing.Point(3, 168);
            this.lblValidadeIns.Name = "lblValidadeIns";
            this.lblValidadeIns.Size = new System.Drawing.Size(120, 15);
            this.lblValidadeIns.Text = "Validade:";
            this.lblValidadeIns.Visible = Configs.exibir_validade == "S";

            // 
            // btnProdutosNota
            // 
            this.btnProdutosNota.BackColor = System.Drawing.Color.White;
            this.btnProdutosNota.Location = new System.Drawing.Point(126, 200);
            this.btnProdutosNota.Name = "btnProdutosNota";
            this.btnProdutosNota.Size = new System.Drawing.Size(111, 28);
            this.btnProdutosNota.TabIndex = 26;
            this.btnProdutosNota.Text = "Itens";
            this.btnProdutosNota.Click += new System.EventHandler(this.btnProdutosNota_Click);
            this.btnProdutosNota.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // btnVoltar
            // 
            this.btnVoltar.BackColor = System.Drawing.Color.White;
            this.btnVoltar.Location = new System.Drawing.Point(1, 232);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(111, 28);
            this.btnVoltar.TabIndex = 11;
            this.btnVoltar.Text = "Finalizar";
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            this.btnVoltar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // btnAvancar
            // 
            this.btnAvancar.BackColor = System.Drawing.Color.White;
            this.btnAvancar.Location = new System.Drawing.Point(126, 232);
            this.btnAvancar.Name = "btnAvancar";
            this.btnAvancar.Size = new System.Drawing.Size(111, 28);
            this.btnAvancar.TabIndex = 10;
            this.btnAvancar.Text = "Inserir";
            this.btnAvancar.Click += new System.EventHandler(this.btnAvancar_Click);
            this.btnAvancar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Lime;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(15, 200);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(29, 29);
            this.pictureBox1.Visible = false;
            // 
            // PainelInsercaoProduto
            // 
            this.ClientSize = new System.Drawing.Size(244, 309);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblValidadeIns);
            this.Controls.Add(this.lblDataValidade);
            this.Controls.Add(this.dataValidade);
            this.Controls.Add(this.btnProdutosNota);
            this.Controls.Add(this.lblDescricao);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblQuant);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.btnAvancar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtQuant);
            this.Controls.Add(this.txtCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblValidade);
            this.Name = "PainelInsercaoProduto";
            this.ResumeLayout(false);
        }
       
        /// <summary>
        /// Skipped when focus went to one of the three buttons, so clicking Itens, Finalizar or
        /// Inserir does not trigger a lookup first.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, EventArgs e)
        {
            if (btnProdutosNota.Focused || btnAvancar.Focused || btnVoltar.Focused)
                return;
            // TestEan normalises the text; an invalid code pulls focus back to the code box.
            if (!TestEan())
            {
                txtCodigo.Focus();
                return;
            }
            
            // First read: look the code up; a code not found sets releitura so the next read must
            // match it.
            if (!releitura)
            {
                leitura1 = txtCodigo.Text;
                Produto p = new Produto();

                // Online, the server is asked first; when it returns nothing or no description,
                // the local product table is tried with the first-read code and its result is kept
                // only if it passes the check below.
                if (Constantes.IsOnline())
                {
                    try
                    {
                        p = Constantes.sv.GetProduto(txtCodigo.Text, 1, true);
                        if (p == null || p.descricao == null)
                        {
                            Produto pd = CysaVoCol.Models.ProdutoModel.BuscaDescricaoProd(leitura1);
                            if (pd != null && pd.ean != null && pd.ean != "0000000000000")
                                p = pd;
                        }
                        lblDescricao.Text = p.descricao;

                        // The box is rewritten with the EAN found (by the server, else locally), so an
                        // internal code typed by the operator becomes the EAN that gets stored.
                        txtCodigo.Text = p.ean;
                    }
                    catch (Exception exc)
                    {
                        // Any server error is logged, falls back to the local lookup and switches
                        // the connection state to Statics.LOCAL.
                        Statics.Log.EscreveLog(exc.Message + "\n" + exc.StackTrace);
                        p = CysaVoCol.Models.ProdutoModel.BuscaDescricaoProd(txtCodigo.Text);
                        lblDescricao.Text = p.descricao;
                        Constantes.SetOnline(Statics.LOCAL);
                    }
                }
                else
                {
                    p = CysaVoCol.Models.ProdutoModel.BuscaDescricaoProd(txtCodigo.Text);
                    lblDescricao.Text = p.descricao;
                }

                // A found product copies its description, decimals, EAN and id into it and moves
                // to the quantity box.
                if (p.descricao != null)
                {
                    it.descricao = p.descricao;
                    it.decimais = p.decimais;
                    it.ean = p.ean;
                    it.idprod = p.idprod;
                    releitura = false;
                    leitura1 = "";
                    txtQuant.Focus();
                }
                else
                {
                    
                    // Not found: the code is kept in it.ean with 3 decimals for quantity, the box
                    // is cleared and releitura is set, so the item can only proceed after the same
                    // code is read again.
                    lblDescricao.Text = "não cadastrado";
                    MessageBox.Show("Produto não cadastrado!\nLeia novamente o código!\nCódigo: " + leitura1, "ATENÇÃO!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);                    
                    it.ean = leitura1;
                    it.decimais = 3;
                    txtCodigo.Text = "";
                    releitura = true;
                    txtCodigo.Focus();
                    return;
                }
            }
            else
            {
                // Second read that differs: answering Yes makes the new code the one to confirm
                // (releitura stays true); No restores the first code in the box and clears
                // releitura.
                if (txtCodigo.Text != leitura1)
                {
                    if (MessageBox.Show("Descartar o código anterior?\nCódigo anterior: " + leitura1 + "\nCódigo lido: " + txtCodigo.Text, "ATENÇÃO!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        MessageBox.Show("Leia novamente o código para confirmar a troca!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        leitura1 = txtCodigo.Text;
                        LimpaSetaFocoText(txtCodigo);                        
                        return;
                    }
                    releitura = false;
                    txtCodigo.Text = leitura1;
                    return;
                }
                // Second read matches: the unregistered code is accepted with the EAN and decimals
                // set on the first read, and focus moves to quantity.
                releitura = false;
                txtQuant.Focus();
            }
            // In blind mode, an item the receiving order flags for return is cleared with a
            // warning, and the picture box shows whether the item is flagged as divergent.
            if (Constantes.Nota_cega)
            {
                if (ModelNota.GetStatusDevolucaoItemOR(it.ean, Constantes.ordemAtual.id))
                {
                    MessageBox.Show("DEVOLVER ESTE ITEM", "ATENÇÃO", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    it.qtde = 0;
                    txtCodigo.Text = "";
                    txtCodigo.Focus();
                    lblDescricao.Text = "";
                }
                pictureBox1.Visible = ModelNota.GetProdDivergente(it.ean, Constantes.ordemAtual.id);
            }
        }

        /// <summary>
        /// Returns the first column of the first row as an int, or 0 when the query returns no
        /// rows; the item id is concatenated into the SQL text.
        /// </summary>
        private int GetStatusItemNotaCega(double iditem)
        {
            string sql = "select STATUS_NF FROM PRODUTOS_NOTA_CEGA WHERE IDITEM = " + iditem;
            Hashtable retorno = new Hashtable();
            ControladoraBanco.ExecuteQuery(sql, retorno);
            for (int currentRow = 0; currentRow < retorno.Count; currentRow++)
            {
                List<object> result = (List<object>)retorno[currentRow];
                return int.Parse(result[0].ToString());
            }

            return 0;
        }

        /// <summary>
        /// Maps the configured shortcut keys to the three buttons. A key set to None or Enter is
        /// ignored here, leaving Enter to the KeyPress handlers; if two shortcuts share a key,
        /// voltar wins, then avancar, then acao.
        /// </summary>
        public void OnKeyDown(object obj, KeyEventArgs key)
        {
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
            {
                btnVoltar_Click(btnVoltar, new EventArgs());
            }
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
            {
                btnAvancar_Click(btnAvancar, new EventArgs());
            }
            else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao)
            {
                btnProdutosNota_Click(BtnProdutosNota, new EventArgs());
            }
        }

        /// <summary>
        /// Enter only moves focus; the lookup then runs in txtCodigo_LostFocus.
        /// </summary>
        private void txtCodigo_KeyPress(object sender, KeyPressEventArgs key)
        {
            if (key.KeyChar == '\r')
            {
                txtQuant.Focus();
            }
        }

        /// <summary>
        /// Enter checks the quantity, then goes to the expiry box when it is shown, or inserts
        /// straight away.
        /// </summary>
        private void txtQuant_KeyPress(object sender, KeyPressEventArgs key)
        {
            if (key.KeyChar == '\r')
            {
                if (TestQtde())
                {
                    if (Configs.exibir_validade == "S")
                        dataValidade.Focus();
                    else
                        btnAvancar_Click(BtnAvancar, new EventArgs());
                }                    
            }            
        }

        private void dataValidade_KeyPress(object sender, KeyPressEventArgs key)
        {
            if (key.KeyChar == '\r')
            {
                btnAvancar_Click(btnAvancar, new EventArgs());
            }
        }

        /// <summary>
        /// Loads the list the item panel will show: in blind mode the order's missing items when
        /// checkOR is set, else the order's items; otherwise the invoice items with validity data.
        /// It then disables the code box of Constantes.PanelInsercaoProduto, switches panels and
        /// sets Tipo to 1, so the next insert or Finalizar returns to the list.
        /// </summary>
        private void btnProdutosNota_Click(object sender, EventArgs e)
        {
            if (Constantes.Nota_cega)
            {
                if (checkOR)
                {
                   // gets registro faltante na ordem de recebimento
                   nota.itens = Models.ModelNota.GetDiferencaItensOR(Constantes.ordemAtual.id).ToArray();   
                }
                else
                    nota.itens = Models.ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "", true);
            }
            else
            {
                nota.itens = Models.ModelNota.GetItensNota(nota, true, "").ToArray();
            }
            Constantes.PanelListaProdutosNota.Nota = nota;
            Constantes.PanelListaProdutosNota.AtualizaTabela();
            Constantes.PanelInsercaoProduto.TxtCodigo.Enabled = false;
            Mediator.TrocaPanel(this, Constantes.PanelListaProdutosNota, Constantes.PanelListaProdutosNota.TxtBusca);
            Tipo = 1;
        }

        /// <summary>
        /// In plain entry (Tipo 0) clears the form, sends the collected items when online and
        /// leaves for the order list or the invoice entry panel; from the item list (Tipo 1) it
        /// only refreshes and returns to that list.
        /// </summary>
        private void btnVoltar_Click(object sender, EventArgs e)
        {
            // The connection state is reset before IsOnline is checked below.
            Constantes.SetOnline("");
            if (Tipo == 0)
            {
                LimparCamposText();
                LimparLabels(new [] { lblCodigo, lblDescricao, lblQuant });
                dataValidade.Value = DateTime.MinValue;
                dataValidade.Text = "";
                // Envia coletados
                if (Constantes.IsOnline())
                {
                    if (nota.itens.Length > 0)
                    {
                        string msgNota = "Deseja enviar a nota?";
                        // Blind mode sends without asking; otherwise the user must confirm.
                        if (Constantes.Nota_cega || MessageBox.Show(msgNota, "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            List<Nota> listaNotas = new List<Nota>();
                            nota.itens = Models.ModelNota.GetItensNota(nota, true, "").ToArray();
                            listaNotas.Add(nota);
                            // The file name comes from the key, or numero plus cnpj when the key
                            // is empty; blind mode uses "OR" plus the order number instead.
                            string chaveNota = nota.chave != "" ? nota.chave : nota.numero + nota.cnpj;
                            if (Constantes.Nota_cega)
                                chaveNota = "OR" + Constantes.ordemAtual.numOR;
                            string nomeArquivo = Constantes.EnderecoPrograma + "enviados\\" + chaveNota + ".xml";

                            try
                            {
                                ArquivoXml XML = new ArquivoXml(nomeArquivo);
                                XML.WriteXml(listaNotas);
                                // Plain invoices are uploaded from the written file; blind mode
                                // calls EncerrarOR instead.
                                if (!Constantes.Nota_cega)
                                {
                                    if (!Classes.EnviaNotasOnline.enviaNotasOnline(XML))
                                    {
                                        MessageBox.Show("Falha no envio...");
                                    }
                                    else
                                    {
                                        MessageBox.Show("Arquivo: " + chaveNota + ".xml Enviado com sucesso!");
                                    }
                                }
                                else
                                {
                                    Classes.EnviaNotasOnline.EncerrarOR();
                                }

                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Falha no envio...");
                                Statics.Log.EscreveLog(exc.Message);
                            }
                        }
                    }
                }

                // Both branches clear Nota_cega before leaving, so the next panel starts outside
                // blind mode.
                if (Constantes.Nota_cega)
                {
                    Constantes.Nota_cega = false;
                    Mediator.TrocaPanel(this, Constantes.PanelORsNFs, Constantes.PanelORsNFs.Panel1);
                }
                else
                {
                    Constantes.Nota_cega = false;
                    Mediator.TrocaPanel(this, Constantes.PanelInsercaoNF, Constantes.PanelInsercaoNF.TxtCodBarras);
                }
            }
            else
            {
                Constantes.PanelListaProdutosNota.AtualizaTabela();
                Mediator.TrocaPanel(this, Constantes.PanelListaProdutosNota, Constantes.PanelListaProdutosNota.TxtBusca);
            }
        }

        /// <summary>
        /// soma decides between adding the typed quantity to what is stored and replacing it: from
        /// the item list it follows Statics.SOMA, otherwise Configs.somasubstituiNota. Each
        /// accepted reading updates the item total and also writes a lot row with an expiry date.
        /// </summary>
        private void btnAvancar_Click(object sender, EventArgs e)
        {
            bool soma = (Tipo == 1 && Statics.SOMA == 1) || (Tipo != 1 && Configs.somasubstituiNota == 1);
            // TestFields also sets it.qtde from the box unless Tipo is 1 and Statics.SOMA is not
            // 0.
            if (!TestFields())
                return;
            it.descricao = lblDescricao.Text;
            it.ean = txtCodigo.Text;
            it.recebido = 0;
            DateTime validade = DateTime.MinValue;
            // Without a shown or filled date the item gets DateTime.MinValue as expiry.
            if (Configs.exibir_validade == "S" && dataValidade.Text != "")
                validade = DateTime.ParseExact(dataValidade.Text, "dd/MM/yyyy", new System.Globalization.CultureInfo("pt-BR"));
            it.validade = validade;
            var itensLoc = new List<Item>(nota.itens);
            // From the item list with checkOR, nota.itens holds only the differences, so existing
            // items are searched among the full order items.
            if(checkOR && Tipo == 1)
                itensLoc = new List<Item>(Models.ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "", false));
            Item produtoJaInserido = itensLoc.Find(x => x.ean == it.ean);
            double idor = 0;
            if (Constantes.Nota_cega)
                idor = Constantes.ordemAtual.id;
            // quantAtualColetor and quantAtualBanco both start as the typed quantity; quantAtual
            // is the total already stored for this EAN.
            decimal quantAtualColetor = it.qtde; //quantidade lida atualmente
            decimal quantAtual = Models.ModelNota.getItemEan(nota, it.ean,idor).qtde; // inicia quantidade anterior com quantidade atual
            decimal quantAtualBanco = it.qtde; //quantidade atual no banco
            decimal quantAntiga = 0;
            decimal quantNova = 0;
            //logica para descobrir se o produto ja foi inserido
            if ((Tipo == 1 || nota.itens.Length > 0) && ( produtoJaInserido != null && produtoJaInserido.id > 0))
            {
                // Existing item: its id is reused so UpdtProd changes that row.
                it.id = produtoJaInserido.id;
                bool flag = false;
                if (Tipo == 1)
                {
                    // Lote diferente ou não descritos
                    if (Validadelote != DateTime.MinValue)
                    {
                        // A chosen lot is replaced: its old quantity leaves the total and the
                        // typed one enters. Example: total 10, lot 4, typed 6 gives it.qtde 12 and
                        // quantNova 6.
                        quantAntiga = Models.ModelNota.getQtdeItemLote(it.id, Validadelote);
                        quantNova = quantAtualBanco;
                        it.qtde = quantAtual - quantAntiga + quantAtualBanco;
                    }
                    else if (soma)
                    {
                        // Summing from the list: TestQtde left it.qtde alone, so the typed
                        // quantity is parsed here with the item's decimals. Example: total 10, lot
                        // for this expiry 4, typed 3 gives it.qtde 13 and quantNova 7.
                        quantAtualBanco = Statics.ParseQtde(txtQuant.Text, it.decimais);
                        string data = Validadelote.ToString("yyyyMMdd", new System.Globalization.CultureInfo("pt-BR"));
                        quantAntiga = ModelNota.getQtdeItemLote(it.id, it.validade); //quantidade antiga
                        quantNova = quantAntiga + quantAtualBanco; //nova quantidade
                        it.qtde = quantAtual + quantAtualBanco;
                    }
                    // In Tipo 1 the update always proceeds, even when neither branch above changed
                    // the quantities.
                    flag = true;
                }
                else
                {
                    //pergunta ao usuario se ele quer soma (se produto existir e o tipo for igual a 0)
                    string msgProduto = "O código: " + TxtCodigo.Text + " já foi inserido\n" + "Qtde:" + produtoJaInserido.qtde + "\nDeseja" + (soma ? " SOMAR o registro?" : " SUBSTITUIR seus dados?");
                    lblValidade.Text = "";
                    // Yes proceeds with the update and takes this reading's expiry as the lot
                    // date; No clears the boxes and returns without saving, leaving it as it is.
                    if (MessageBox.Show(msgProduto, "ATENÇÃO!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        flag = true;
                        Validadelote = it.validade;
                        if (soma)
                        {
                            // Sum example: total 10, lot 4, typed 3 gives it.qtde 13 and quantNova
                            // 7; replace leaves it.qtde as typed and uses it as quantNova.
                            quantAntiga = Models.ModelNota.getQtdeItemLote(it.id, it.validade);
                            quantNova = quantAtualBanco + quantAntiga;
                            it.qtde = quantAtualColetor + quantAtual;
                        }
                        else
                        {
                            quantNova = quantAtualBanco;
                        }
                    }
                    else
                    {
                        LimparCamposText();
                        TxtCodigo.Focus();
                        return;
                    }
                }
                if (flag)
                { 
                    try
                    {
                        // Lot and manufacture data are carried over from the stored item; recebido
                        // is set to 1 here and back to 0 if saving fails.
                        it.lote = produtoJaInserido.lote;
                        it.recebido = 1;
                        it.status = 0;
                        it.fabricacao = produtoJaInserido.fabricacao;
                        TxtQuant.Text = "";
                        TxtQuant.Focus();
                        //UPDATE
                        if (Models.ModelNota.UpdtProd(it))
                        {
                            // After a successful update the items are reloaded and the lot row is
                            // written with quantNova; it.qtde is switched to quantNova during that
                            // call only when an old lot amount existed, then restored so the
                            // labels below show the total.
                            nota.itens = getItens(false).ToArray();
                            decimal quantItem = it.qtde;
                            if(quantAntiga > 0)
                                it.qtde = quantNova;
                            Models.ModelNota.InsertLoteProdNF(it, quantNova, Validadelote, "", DateTime.MinValue);
                            it.qtde = quantItem;
                        }                                                
                    }
                    catch (Exception exc)
                    {
                        // On failure the change is kept only in the in-memory array, with recebido
                        // 0.
                        Statics.Log.EscreveLog(exc.Message + "\n" + exc.StackTrace);
                        it.recebido = 0;
                        nota.itens = Models.ModelNota.UpdtArrayItem(nota.itens, it);
                    }
                }
            }
            else
            {
                // A new item from the item list in add mode takes its quantity from the text box
                // with 3 decimals, because TestQtde skipped setting it.
                if (Tipo == 1 && soma != false)
                    it.qtde = Statics.ParseQtde(txtQuant.Text, 3);
                InsereItemNota(it);
            }
            // Shared ending: the summary labels show this reading, the boxes are cleared, and from
            // the item list the list is reloaded and shown again.
            Validadelote = DateTime.MinValue;
            lblCodigo.Text = it.ean;
            lblDataValidade.Text = Statics.GetDataStr(it.validade);
            lblQuant.Text = Statics.QtdeParse(it.qtde, it.decimais);
            LimparCamposText();
            TxtCodigo.Focus();
            if (Tipo == 1)
                btnProdutosNota_Click(BtnProdutosNota, new EventArgs());

            // Blind mode also reports the reading to the service with the typed quantity
            // (quantAtualBanco), not the new total; a WebException is ignored, other exceptions
            // propagate.
            if (Constantes.Nota_cega)
            {
                try
                {
                    double DS_INDEX;
                    bool RETURN;
                    Constantes.sv.SetItem(0, 
                        true,
                        long.Parse(nota.id), 
                        true,
                        it.ean, quantAtualBanco,
                        true, 
                        it.validade, 
                        true, 
                        1, 
                        true,
                        long.Parse(Statics.userid),
                        true,
                        Statics.REGISTRO,
                        long.Parse(it.idor.ToString()), 
                        true, 
                        out DS_INDEX, 
                        out RETURN);
                }
                catch (System.Net.WebException) {
                }
            }
            // A fresh item for the next reading.
            it = new Item();            
        }

        /// <summary>
        /// validade is passed through to the item query; blind mode reads the current order's
        /// items, otherwise the invoice's.
        /// </summary>
        private List<Item> getItens(bool validade)
        {
            if (Constantes.Nota_cega)
            {
                return new List<Item>(Models.ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "", validade));
            }
            return Models.ModelNota.GetItensNota(nota, validade, "");
        }

        /// <summary>
        /// On a successful insert the new row id, when reported, becomes the item id before the lot
        /// row is written with the full quantity and expiry; the parameter hides the field of the
        /// same name.
        /// </summary>
        private void InsereItemNota(Item it)
        {
            if (Models.ModelNota.SetItemNota(it, nota))
            {
                if (ControladoraBanco.lastrowid > 0)
                    it.id = ControladoraBanco.lastrowid;
                Models.ModelNota.InsertLoteProdNF(it, it.qtde, it.validade, "", DateTime.MinValue);                
                nota.itens = getItens(false).ToArray();
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so a bad code never reaches the
        /// quantity or date checks.
        /// </summary>
        private bool TestFields()
        {
            return TestEan() && TestQtde() && TestValidade();
        }

        /// <summary>
        /// The box text is replaced by the result of Statics.GetEanConfig; an empty result clears
        /// the fields and refocuses the code box.
        /// </summary>
        private bool TestEan()
        {
            if (Statics.ValidaCampo(TxtCodigo, "Código"))
            {
                TxtCodigo.Text = Statics.GetEanConfig(TxtCodigo.Text);
                if (TxtCodigo.Text == "")
                {
                    LimparCamposTextSetaFoco(TxtCodigo);
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empty text counts as 0. Zero and values above 999999 are refused with a warning; a parse
        /// error is logged and returns false without a message. it.qtde is set except when Tipo is
        /// 1 and Statics.SOMA is not 0, where btnAvancar_Click parses the box itself.
        /// </summary>
        private bool TestQtde()
        {
            try
            {
                decimal quant;
                if (TxtQuant.Text != "")
                    quant = Statics.ParseQtde(TxtQuant.Text, it.decimais);
                else
                    quant = 0;
                if (quant > 999999 || quant == 0)
                {
                    MessageBox.Show("Quantidade não permitida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1);
                    TxtQuant.Text = "";
                    TxtQuant.Focus();
                    return false;
                }
                if (Tipo != 1 || Statics.SOMA == 0)
                {
                    it.qtde = quant;
                }
            }
            catch (Exception exc)
            {
                Statics.Log.EscreveLog(exc.Message + "_" + exc.Message + "\n" +
                                       exc.StackTrace);
                TxtQuant.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only when the date box is shown: the date must be filled, parse as dd/MM/yyyy
        /// and be later than today, so tomorrow passes while today or earlier is refused with a
        /// warning.
        /// </summary>
        private bool TestValidade()
        {
            if (Configs.exibir_validade == "S")
            {
                if (dataValidade.Text == "")
                {
                    dataValidade.Focus();
                    return false;
                }
                if (dataValidade.Text != "" || dataValidade.Text.Length > 7)
                {
                    try
                    {
                        DateTime dta = DateTime.ParseExact(dataValidade.Text, "dd/MM/yyyy",
                                                           new System.Globalization.CultureInfo("pt-BR"));
                        dataValidade.Value = dta;
                        if (dataValidade.Value.Date < DateTime.Now.Date)
                        {
                            MessageBox.Show("Data menor que à data atual!", "Atenção!", MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            dataValidade.Focus();
                            return false;
                        }
                        if (dataValidade.Value.Date == DateTime.Now.Date)
                        {
                            MessageBox.Show("Data inserida é igual a data atual!", "Atenção!", MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            dataValidade.Focus();
                            return false;
                        }
                    }
                    catch (Exception exc)
                    {
                        Statics.Log.EscreveLog(exc.Message + "\n" + exc.StackTrace);
                        dataValidade.Focus();
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
