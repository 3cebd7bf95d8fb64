/*
 * Wires the separation panel to the checking flow. Enter in the code box runs LeCodigo and moves
 * to the quantity box; Enter in the quantity box, or Inserir, runs Avancar; the configured keys
 * map to Voltar, Avancar and Itens. notaAtual and itemAtual are the shared state: Avancar and
 * Itens do nothing until NotaAtual is set, and SetaCamposParaEdicao acts only once ItemAtual is
 * set. Each accepted quantity updates the in-memory item and the database row, then refreshes the
 * item labels and the totals.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

using CysaVoCol.Classes;
using CysaVoCol.Classes.ConfereNotas;
using CysaVoCol.SvcIs;
using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;

namespace CysaVoCol.Panels.ControleConfereNotas.MediatorConfereNotas
{
    /// <summary>
    /// Checks (separates) the items of the chosen outgoing invoice: each code read must belong to
    /// the invoice and the quantity read may not go beyond the invoice's. The count is kept in the
    /// item's qtdeConferida and in itens_notas_saida.QTDE_lida.
    /// </summary>
    public class MediatorSepararItensNota : Mediator
    {
        private readonly PanelSepararItensNota painel;
        private TextBox txtCodigo;
        private TextBox txtQtd;
        private Label lblCodigo, lblQtd, lblItensConferidos, lblTotal;
        private Button btnVoltar, btnItensNota, btnInserir;

        private Nota notaAtual;
        private Item itemAtual;
        /// <summary>
        /// True while the item came from the item list: the quantity typed then replaces the count
        /// instead of adding to it.
        /// </summary>
        private bool edicao = false;

        public Nota NotaAtual
        {
            get { return notaAtual; }
            set
            {
                notaAtual = value;
                // A null item array becomes an empty one, so LeCodigo, Avancar and AtualizaTotais
                // can loop over it without checking for null.
                if (notaAtual != null && notaAtual.itens == null)
                    notaAtual.itens = new Item[0];
                // A new invoice drops the item and the edit mode left from the previous one.
                itemAtual = null;
                edicao = false;
                LimparLabels(lblCodigo, lblQtd);
                AtualizaTotais();
            }
        }

        public Item ItemAtual
        {
            get { return itemAtual; }
            set { itemAtual = value; }
        }

        public MediatorSepararItensNota(PanelSepararItensNota painel)
            : base(painel)
        {
            this.painel = painel;
            InitComponents();
        }

        private void InitComponents()
        {
            txtCodigo = painel.TxtCodigo;
            txtQtd = painel.TxtQtd;
            lblCodigo = painel.LblCodigo;
            lblQtd = painel.LblQtd;
            lblItensConferidos = painel.LblItensConferidos;
            lblTotal = painel.LblTotal;
            btnVoltar = painel.BtnVoltar;
            btnItensNota = painel.BtnItensNota;
            btnInserir = painel.BtnInserir;

            btnVoltar.Click += OnClickButton;
            btnItensNota.Click += OnClickButton;
            btnInserir.Click += OnClickButton;

            // KeyDown is attached to each direct child of the panel, so the shortcuts work
            // whichever of them has focus. Controls nested deeper are not reached.
            foreach (Control c in painel.Controls)
                c.KeyDown += OnKeyDown;
            txtCodigo.KeyPress += OnKeyPress;
            txtQtd.KeyPress += OnKeyPress;
        }

        public void OnClickButton(Object obj, EventArgs e)
        {
            if (obj.Equals(btnVoltar))
                Voltar();
            else if (obj.Equals(btnItensNota))
                Itens();
            else if (obj.Equals(btnInserir))
                Avancar();
        }

        public void OnKeyDown(Object obj, KeyEventArgs key)
        {
            // A shortcut is ignored when it is unset (None) or set to Enter, because Enter belongs
            // to OnKeyPress in the two boxes. If two actions share a key, Voltar wins over
            // Avancar, and Avancar wins over Itens.
            if (ConfigKeys.voltar != Keys.None && ConfigKeys.voltar != Keys.Enter && key.KeyCode == ConfigKeys.voltar)
                Voltar();
            else if (ConfigKeys.avancar != Keys.None && ConfigKeys.avancar != Keys.Enter && key.KeyCode == ConfigKeys.avancar)
                Avancar();
            else if (ConfigKeys.acao != Keys.None && ConfigKeys.acao != Keys.Enter && key.KeyCode == ConfigKeys.acao)
                Itens();
        }

        public void OnKeyPress(Object obj, KeyPressEventArgs key)
        {
            if (key.KeyChar != (char)Keys.Enter)
                return;
            if (obj.Equals(txtCodigo))
            {
                // Focus moves to the quantity box only when the code was accepted.
                if (LeCodigo())
                    txtQtd.Focus();
            }
            else if (obj.Equals(txtQtd))
                Avancar();
        }

        /// <summary>
        /// Finds the code typed among the invoice's items. A code that is not on the invoice is
        /// refused and the box cleared.
        /// </summary>
        private bool LeCodigo()
        {
            if (!Statics.ValidaCampo(txtCodigo, "Código")) return false;
            // GetEanConfig converts the typed code before the lookup. When it returns an empty
            // string, the code box keeps focus and no item is searched.
            txtCodigo.Text = Statics.GetEanConfig(txtCodigo.Text);
            if (txtCodigo.Text == "")
            {
                txtCodigo.Focus();
                return false;
            }
            Item item = null;
            // This is a linear search. If the invoice lists the same EAN twice, the first matching
            // item wins.
            foreach (Item i in notaAtual.itens)
            {
                if (i.ean == txtCodigo.Text)
                {
                    item = i;
                    break;
                }
            }
            if (item == null)
            {
                MessageBox.Show("Produto não pertence à nota!\nCódigo: " + txtCodigo.Text, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                itemAtual = null;
                LimpaSetaFocoText(txtCodigo);
                return false;
            }
            // Reading another code ends the edit of the item chosen in the list.
            if (item != itemAtual)
                edicao = false;
            itemAtual = item;
            MostraItem();
            return true;
        }

        /// <summary>
        /// Adds the quantity typed to the item's count (or replaces it when editing). A count
        /// beyond the invoice's quantity is refused. When every item is complete the check ends.
        /// </summary>
        public override void Avancar()
        {
            if (notaAtual == null) return;
            // The code is read again when no item is selected or the box changed after the last
            // read. This way the quantity always goes to the item whose code is in the box.
            if (itemAtual == null || itemAtual.ean != Statics.GetEanConfig(txtCodigo.Text))
            {
                if (!LeCodigo()) return;
            }
            decimal qtde;
            try
            {
                // Text that fails to parse is logged and treated as 0, which the range check below
                // then refuses.
                qtde = Statics.ParseQtde(txtQtd.Text, 3);
            }
            catch (Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                qtde = 0;
            }
            // Accepted quantities lie above 0 and at most 999999.
            if (qtde <= 0 || qtde > 999999)
            {
                MessageBox.Show("Quantidade não permitida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                LimpaSetaFocoText(txtQtd);
                return;
            }
            // Example: for an invoice quantity of 10 with 6 already counted, typing 3 gives 9,
            // while in edit mode it gives 3. Typing 5 without edit mode gives 11, which the check
            // below refuses.
            decimal conferida = edicao ? qtde : itemAtual.qtdeConferida + qtde;
            if (conferida > itemAtual.qtde)
            {
                MessageBox.Show("Quantidade maior que a da nota!\nNota: " + itemAtual.qtde + "\nConferido: " + conferida, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                LimpaSetaFocoText(txtQtd);
                return;
            }
            itemAtual.qtdeConferida = conferida;
            // The row is matched by invoice number and EAN, so every row of that invoice with this
            // EAN receives the same count.
            ControladoraBanco.ExecuteNonQuery("UPDATE itens_notas_saida SET QTDE_lida = @qtde WHERE numeronota = @numero AND ean = @ean",
                new object[] { new SQLiteParameter("@qtde", conferida), new SQLiteParameter("@numero", notaAtual.numero), new SQLiteParameter("@ean", itemAtual.ean) });
            // Edit mode covers a single quantity; the next one adds again.
            edicao = false;
            MostraItem();
            AtualizaTotais();
            txtQtd.Text = "";
            LimpaSetaFocoText(txtCodigo);

            // The check ends only when each item has reached its invoice quantity. A single item
            // still short returns here and leaves the panel open.
            foreach (Item i in notaAtual.itens)
                if (i.qtdeConferida < i.qtde)
                    return;
            MessageBox.Show("Nota " + notaAtual.numero + " conferida!", "Conferência", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            Voltar();
        }

        public override void Voltar()
        {
            itemAtual = null;
            edicao = false;
            LimparCamposText();
            // Returns to the invoice choice panel, with focus on its order box.
            TrocaPanel(painel, Constantes.PanelEscolherNotasSeparacao, Constantes.PanelEscolherNotasSeparacao.TxtPedido);
        }

        private void Itens()
        {
            if (notaAtual == null) return;
            Constantes.PanelListarProdutosSeparacao.AtualizaTabela();
            TrocaPanel(painel, Constantes.PanelListarProdutosSeparacao, Constantes.PanelListarProdutosSeparacao.TxtBusca);
        }

        /// <summary>
        /// The item chosen in the item list: its code is filled in and the quantity typed next
        /// replaces its count.
        /// </summary>
        public void SetaCamposParaEdicao()
        {
            if (itemAtual == null) return;
            edicao = true;
            txtCodigo.Text = itemAtual.ean;
            // The current count fills the quantity box. Accepting it unchanged keeps the count,
            // because in edit mode the typed value replaces it.
            txtQtd.Text = itemAtual.qtdeConferida.ToString();
            MostraItem();
        }

        private void MostraItem()
        {
            lblCodigo.Text = itemAtual.ean;
            // Shown as counted / invoice quantity, for example "6 / 10".
            lblQtd.Text = itemAtual.qtdeConferida + " / " + itemAtual.qtde;
        }

        private void AtualizaTotais()
        {
            // The totals add quantities, not items: two items of 3 and 4 with 1 and 4 counted show
            // 5 checked of 7.
            decimal conferido = 0, total = 0;
            if (notaAtual != null)
            {
                foreach (Item i in notaAtual.itens)
                {
                    conferido += i.qtdeConferida;
                    total += i.qtde;
                }
            }
            lblItensConferidos.Text = conferido.ToString();
            lblTotal.Text = total.ToString();
        }
    }
}
