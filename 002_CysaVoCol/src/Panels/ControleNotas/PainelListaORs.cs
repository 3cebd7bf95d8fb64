/*
 * Lists receiving orders (O.R.s) fetched from the service and lets the operator refresh the list,
 * close an order or open one for blind checking. Loading runs when the panel becomes enabled or on
 * demand. The fetched orders are stored in lli, replace the local ORDEM_RECEBIMENTO rows, and are
 * shown one row per order with a status marker and colour. Every selection-based handler reads lli
 * at the list's selected index, so the rows and lli must stay in the same order. Choosing an order
 * records it in Constantes.ordemAtual and switches to the product insertion panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using CysaVoCol.Classes;
using CysaVoCol.Panels.ControleNotas.Models;
using CysaVoCol.SvcIs;
using UtilsBaseCF12.CtrlBanco;
using static UtilsBaseCF12.Statics;
using UtilsBaseCF12;

namespace CysaVoCol.Panels.ControleNotas
{
    public class PainelListaORs : PanelListBox
    {
        private Button btnUpdt;
        private Button btnItens;
        private List<Item> itensColetados;
        private List<Item> itensOR;
        private IContainer components = null;
        string s = "";
        /// <summary>
        /// Read once when the panel is built, then passed both to GetORs and to SetStatusRcb.
        /// </summary>
        readonly string coletor = RegGuid.MachineKey();
        private bool loading = true;
        /// <summary>
        /// Set only around the load started from the enabled handler; loads started by the buttons
        /// do not set it.
        /// </summary>
        private bool carregando = false;
        /// <summary>
        /// Orders from the last load, in the same order as the list rows, so row i is lli[i]. It is
        /// set to null before each fetch and stays null if the fetch fails.
        /// </summary>
        private List<RcbOR> lli = null;

        //---------------------------------------------------------------------
        public PainelListaORs()
        {
            // InitializeComponent places the new buttons relative to BtnVoltar and BtnEscolher,
            // which the base constructor has already created.
            InitializeComponent();
            BtnEscolher.Click += BtnEscolher_Click;
            BtnVoltar.Click += BtnVoltar_Click;
            btnItens.Click += btnEncerrar_Click;
            btnUpdt.Click += btnUpdt_Click;
            // Keys are read on Panel1 rather than on the list box itself.
            Panel1.KeyDown += LbxItens_KeyDown;
            EnabledChanged += PainelListaORs_EnabledChanged;
        }

        //---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //---------------------------------------------------------------------
        void PainelListaORs_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // The matching -= when the panel is disabled keeps repeated enable/disable cycles
                // from attaching the handler more than once.
                changedEvent += PainelListaORs_changedEvent;
                // Under Mono a message box disables and re-enables the window: a box shown by the
                // load itself must not start another load (it would show the box again forever).
                if (carregando) return;
                carregando = true;
                try { LoadOrs(); } finally { carregando = false; }
            }
            else
            {
                changedEvent -= PainelListaORs_changedEvent;
            }
        }

        //---------------------------------------------------------------------
        void PainelListaORs_changedEvent()
        {
            // Status codes follow the markers in FillItem: 3 " !! ", 4 " ok ", 5 " <- ", 6 " rc ".
            int status = lli[GetSelectedIndex()].status;

            // Closing is blocked for statuses 3 and 6, and choosing for 3, 4 and 5. For example,
            // status 6 allows Escolher but not Encerrar, and status 4 allows Encerrar but not
            // Escolher.
            btnItens.Enabled = status != 3 && status != 6;
            BtnEscolher.Enabled = status != 4 && status != 5 && status != 3;
        }

        //---------------------------------------------------------------------
        private void InsereItensNF(List<Item> itensOR, bool isLoading)
        {
            // Builds one INSERT per item, and all are tagged with the id of the order selected in
            // the list.
            List<String> sqlsItens = new List<String>();
            List<String> eans = new List<String>();
            RcbOR mor = lli[GetSelectedIndex()];
            foreach (var item in itensOR)
            {
                try
                {
                    // Single quotes in the EAN are doubled, and a decimal comma in the quantity
                    // becomes a dot, so 2,5 is written as 2.5 in the SQL.
                    String tmp = "insert into produtos_nota_cega(EAN_NF, QTDE_NF, IDOR, STATUS_COMP) values ('" + item.eannf.ToString().Replace("'", "''") + "'," + item.qtdeConferida.ToString().Replace(',', '.') + "," + mor.id + "," + item.status + ")";
                    sqlsItens.Add(tmp);
                }
                catch(Exception ex)
                {
                    // An item whose text cannot be built is logged and skipped; the others are
                    // still inserted.
                    Log.EscreveLog(ex.Message + "\n\r" + ex.StackTrace);
                }
            }
            // All inserts go to the database in a single call.
            ControladoraBanco.ExecuteNonQuery(sqlsItens);
        }
        
        //---------------------------------------------------------------------
        private void RessetButton()
        {
            // Restores the refresh button after a load and returns focus to the list. Update
            // repaints at once, because the UI thread may still be busy.
            btnUpdt.BackColor = BtnVoltar.BackColor;
            btnUpdt.Text = "Atualiza";
            LbxItens.Focus();
            Update();
            Cursor.Current = Cursors.Default;
        }

        //---------------------------------------------------------------------
        private void LoadOrs()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The list is emptied before the fetch, so rows from the previous load never
                // remain next to a failure message.
                Clear();
                btnUpdt.Text = "Aguarde";
                btnUpdt.BackColor = Color.Orange;
                // Forces the "Aguarde" state to paint before the blocking network call.
                Update();

                // When offline, nothing is fetched and the list stays empty.
                if ((Constantes.IsOnline()))
                {
                    lli = null;
                    try
                    {
                        var timeout = Constantes.sv.Timeout;
                        // Allows this call up to 120000 ms (two minutes), then puts the previous
                        // timeout back.
                        Constantes.sv.Timeout = 120000;
                        lli = new List<RcbOR>(Constantes.sv.GetORs(coletor));
                        Constantes.sv.Timeout = timeout;
                    }
                    catch (WebException exw)
                    {
                        Log.EscreveLog(exw.Message + "\n" + exw.StackTrace);
                        MessageBox.Show(exw.Message);
                    }
                    // A non-empty result replaces the whole local order table: every row is
                    // deleted, then each order's insertString runs in one batch.
                    if (lli != null && lli.Count > 0)
                    {
                        try
                        {
                            List<string> sqls = new List<string>();
                            ControladoraBanco.ExecuteNonQuery("DELETE FROM ORDEM_RECEBIMENTO");
                            foreach (var ni in lli)
                            {
                                sqls.Add(ni.insertString);
                            }
                            ControladoraBanco.ExecuteNonQuery(sqls);
                        }
                        catch (Exception ex)
                        {
                            // A database failure is only logged, and the list is still filled from
                            // lli below.
                            Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                    else
                    {
                        // Reached for an empty result and for a failed fetch; after a network
                        // error the operator sees that error's box and then this one.
                        MessageBox.Show("Nenhum dado encontrado!", "Falhou", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        RessetButton();
                        return;
                    }
                    // The button is restored before the rows are added.
                    RessetButton();
                }
                else
                {
                    MessageBox.Show("Falha na conexão...", "Ops... :(");
                    RessetButton();
                    return;
                }

                try
                {
                    if (lli != null)
                    {
                        foreach (var ni in lli)
                        {
                            // Rows are added in lli order, which keeps list index and lli index
                            // aligned.
                            FillItem(ni);
                        }
                        // Selects the first order so the handlers that read the selection have a
                        // row to use.
                        SelectIndex(0);
                    }
                    else
                    {
                        MessageBox.Show("O.R.s não encontradas...", "Ops... :(");
                        RessetButton();
                    }
                }
                catch (Exception ex)
                {
                    // A failure while building rows leaves the list partly filled.
                    Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    MessageBox.Show("Falha ao gerar a lista...", "Ops... :(");
                    RessetButton();
                }
            }
            catch (Exception ex)
            {
                Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Falha desconhecida...\nVerifique se o Servidor está operante.", "Ops... :(");
                RessetButton();
            }
            // The cursor is reset on every path that does not return early.
            Cursor.Current = Cursors.Default;
        }
        //---------------------------------------------------------------------
        private void FillItem(RcbOR mor)
        {
            Color c = Color.Black;
            String tmp = " - ";

            // Chooses the marker and colour for the row. Status -7 looks the same as 4, and any
            // unlisted code shows " ?? " in light blue.
            switch (mor.status)
            {
                case 0:
                    tmp = " -- ";
                    c = Color.LightGreen;
                    break;
                case 1:
                    tmp = " -> ";
                    c = Color.LightBlue;
                    break;
                case 2:
                    tmp = " xx ";
                    c = Color.LightGray;
                    break;
                case 3:
                    tmp = " !! ";
                    c = Color.Salmon;
                    break;
                case 4:
                    tmp = " ok ";
                    c = Color.LightGreen;
                    break;
                case -7:
                    tmp = " ok ";
                    c = Color.LightGreen;
                    break;
                case 5:
                    tmp = " <- ";
                    c = Color.Orange;
                    break;
                case 6:
                    tmp = " rc ";
                    c = Color.Yellow;
                    break;
                default:
                    tmp = " ?? ";
                    c = Color.LightBlue;
                    break;
            }

            // Row text is number, marker, supplier; for example status 1, order 123 and supplier
            // ACME give "123 -> ACME" in light blue.
            Add(mor.numOR + tmp + mor.fornecedor, c);
        }
        //---------------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
        }
        //---------------------------------------------------------------------
        private void LbxItens_KeyDown(object sender, KeyEventArgs e)
        {

            // Keys.None means the action has no key assigned. The checks are separate ifs, so a
            // key bound to two actions runs both, in this order.
            if (ConfigKeys.voltar != Keys.None)
                if (e.KeyCode == ConfigKeys.voltar)
                    Voltar();

            // Enter always chooses; the configured forward key also chooses.
            if ((ConfigKeys.avancar != Keys.None
                        && e.KeyCode == ConfigKeys.avancar
                        && ConfigKeys.avancar != Keys.Enter)
                || e.KeyCode == Keys.Enter)
                Escolher();

            if (ConfigKeys.acao != Keys.None)
                if (e.KeyCode == ConfigKeys.acao)
                    btnEncerrar_Click(btnItens, new EventArgs());

            if (ConfigKeys.segundaAcao != Keys.None)
                if (e.KeyCode == ConfigKeys.segundaAcao)
                    btnUpdt_Click(btnUpdt, new EventArgs());
        }

        //---------------------------------------------------------------------
        private void btnEncerrar_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            if (GetSelectedIndex() > -1)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.btnItens.Text = "Aguarde";
                this.btnItens.BackColor = Color.Orange;
                Update();

                // EncerrarOR takes no arguments, so the selected order is handed over through
                // Constantes.ordemAtual first.
                Constantes.ordemAtual = lli[GetSelectedIndex()];
                EnviaNotasOnline.EncerrarOR();

                // Reloads the list so the closed order shows its new status.
                LoadOrs();
                RessetFocus();

                this.btnItens.Text = "Encerrar";
                this.btnItens.BackColor = BtnVoltar.BackColor;
                Cursor.Current = Cursors.Default;
                Update();
            }
        }

        //---------------------------------------------------------------------
        private bool Verificadivergencias()
        {
            try
            {
                // Asks only for items whose counted quantity differs from the note quantity; for
                // example, counted 5 against 6 on the note is returned.
                List<Item> itens = new List<Item>(ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "C.QUANT <> N.QTDE_NF", false));
                // Returns true only when at least one such item exists; a query error is logged
                // and counts as no divergence.
                if (itens == null || itens.Count == 0)
                    return false;
            }
            catch (Exception ex)
            {
                Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            return true;
        }
        //---------------------------------------------------------------------
        void btnUpdt_Click(object sender, EventArgs e)
        {
            // Manual refresh; it runs even while another load is in progress, because it does not
            // check carregando.
            LoadOrs();
            RessetFocus();
        }
        //---------------------------------------------------------------------
        public new Button BtnUpdt
        {
            // Hides a base member with the same name. Assigning a new button replaces only this
            // field, not the control in Controls or its Click wiring.
            get { return btnUpdt; }
            set { btnUpdt = value; }
        }

        //---------------------------------------------------------------------
        public new Button BtnItens
        {
            // Same as BtnUpdt: the setter swaps only the field.
            get { return btnItens; }
            set { btnItens = value; }
        }
        //---------------------------------------------------------------------
        void BtnEscolher_Click(object sender, EventArgs e)
        {
            Escolher();
            RessetFocus();
        }

        //---------------------------------------------------------------------
        public override void Escolher()
        {
            // Shows "Aguarde" while the order's notes load; every exit path restores the button.
            Cursor.Current = Cursors.WaitCursor;
            BtnEscolher.Text = "Aguarde";
            BtnEscolher.BackColor = Color.Orange;
            Update();
            try
            {
                // With no selection, the first row is used.
                if (GetSelectedIndex() < 0) SelectIndex(0);
                int idx = GetSelectedIndex();
                // The id goes through its string form and is parsed as a long.
                if (lli != null) Constantes.idLista = long.Parse(lli[idx].id.ToString());
                try
                {
                    // Set before LoadNfsOR, which receives the same order. If that load fails, the
                    // panel stays on the list.
                    Constantes.ordemAtual = lli[idx];
                    ModelNota.LoadNfsOR(Constantes.ordemAtual, true);
                }
                catch (Exception ex)
                {
                    Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                    MessageBox.Show("Falha no carregamento de dados", "Atenção!", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Cursor.Current = Cursors.Default;
                    BtnEscolher.Text = "Escolher";
                    BtnEscolher.BackColor = BtnVoltar.BackColor;
                    Update();
                    return;
                }
                // An order with no notes cannot be checked, so the panel stays on the list.
                if (lli[idx].notas == null || lli[idx].notas.Length == 0)
                {
                    MessageBox.Show("Lista sem itens para conferir!", "Atenção!", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Cursor.Current = Cursors.Default;
                    BtnEscolher.Text = "Escolher";
                    BtnEscolher.BackColor = BtnVoltar.BackColor;
                    Update();
                    return;
                }
                // Turned off again by BtnVoltar_Click.
                Constantes.Nota_cega = true;
                Constantes.ordemAtual = lli[idx];
                // Orders with status 6 (" rc ") open the insertion panel with checkOR set.
                Constantes.PanelInsercaoProduto.checkOR = Constantes.ordemAtual.status == 6;

                // Only the order's first note is given to the insertion panel. Its items are
                // loaded with an empty filter if they are not loaded yet.
                Constantes.PanelInsercaoProduto.nota = Constantes.ordemAtual.notas[0];
                if (Constantes.PanelInsercaoProduto.nota.itens == null)
                    Constantes.PanelInsercaoProduto.nota.itens =
                        ModelNota.GetItensNotaOR(Constantes.ordemAtual.id, "", false);

                // The server is told the order is now status 1 only when online and the order is
                // new (0) or marked 6.
                if (Constantes.IsOnline()
                    && (Constantes.ordemAtual.status == 0
                    || Constantes.ordemAtual.status == 6))
                {
                    Constantes.sv.SetStatusRcb(Constantes.ordemAtual.id, true, 1, true, double.Parse(UtilsBaseCF12.Statics.userid),true, coletor);
                }

                try
                {
                    // The local status becomes 1 in every case, and any error from the local
                    // UPDATE is ignored.
                    Constantes.ordemAtual.status = 1;
                    string sql = "UPDATE ORDEM_RECEBIMENTO SET STATUS = " + 1 + " WHERE ID = " +
                                 Constantes.ordemAtual.id;
                    ControladoraBanco.ExecuteNonQuery(sql);
                }
                catch (Exception) { }

                Constantes.FormPrincipal.Text = "O.R. " + Constantes.ordemAtual.numOR;
                // Switches to the insertion panel with focus on its code field.
                TrocaPanel(this, Constantes.PanelInsercaoProduto, Constantes.PanelInsercaoProduto.TxtCodigo);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown, and the panel stays on the list.
                Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Escolher falhou...", "Atenção!", MessageBoxButtons.OK,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                Cursor.Current = Cursors.Default;
                BtnEscolher.Text = "Escolher";
                BtnEscolher.BackColor = BtnVoltar.BackColor;
                Update();
            }
            // Reached after both success and the outer catch, so the button is always restored
            // here.
            Cursor.Current = Cursors.Default;
            BtnEscolher.Text = "Escolher";
            BtnEscolher.BackColor = BtnVoltar.BackColor;
            Update();
        }

        //---------------------------------------------------------------------
        void BtnVoltar_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Clears the blind-check flag before returning to the incoming-notes menu.
            Constantes.Nota_cega = false;
            Voltar();
            RessetFocus();
            Cursor.Current = Cursors.Default;
            TrocaPanel(this, Constantes.PanelMenuNotasEntrada, Constantes.PanelMenuNotasEntrada.TxtOpcao);
        }
        //---------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.btnUpdt = new System.Windows.Forms.Button();
            this.btnItens = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnUpdt
            // 
            this.btnUpdt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(103)))), ((int)(((byte)(133)))));
            this.btnUpdt.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnUpdt.Location = new System.Drawing.Point(this.BtnVoltar.Location.X, BtnVoltar.Location.Y - 32);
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
            // PainelListaORs
            // 
            this.Controls.Add(this.btnUpdt);
            this.Controls.Add(this.btnItens);
            this.BackColor = System.Drawing.Color.Snow;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(278, 335);
            this.Name = "PainelListaORs";
            this.Text = "PainelListaORs";
            this.ResumeLayout(false);
        }
    }
}
