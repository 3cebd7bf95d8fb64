/*
 * Lets the operator pick which outgoing invoice to count, then opens the item-separation panel for
 * it. AtualizaTabela must run before the search and selection handlers, because it creates the
 * `notas` list and fills it from the local SQLite tables `notas_saida` and `itens_notas_saida`.
 * Button, Enter and configured keys all lead to Buscar. In network mode Buscar asks the server
 * over `syncClientSocket` and stores any new invoices locally; otherwise it highlights a matching
 * grid row. Avancar publishes the chosen invoice through `ConstantesConfereNota` and
 * `Constantes.PanelSepararItensNota`, and Voltar drops the list and returns to the menu panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Collections;
using System.Data.SQLite;

using UtilsBaseCF12;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Sockets;
using CysaVoCol.Classes.ConfereNotas;
using CysaVoCol.Classes;
using CysaVoCol.SvcIs;

namespace CysaVoCol.Panels.ControleConfereNotas.MediatorConfereNotas
{
    /// <summary>
    /// Mediator for PanelEscolherNotaSeparacao; `obj` from the base class holds that panel, and
    /// every control field is taken from it.
    /// </summary>
    public class MediatorEscolherNotaSeparacao : Mediator
    {
        private TextBox txtCnpj;
        private TextBox txtNumero;
        private TextBox txtPedido;
        private DataGrid dtGridNotas;
        private Button btnBuscar;
        private Button btnSelecionar;
        private Button btnVoltar;
        
        private DataTable dtTable;
        private DataRow dtRow;
        private DataGridTextBoxColumn dtGridTextNumero;
        private DataGridTextBoxColumn dtGridTextCnpj;
        private DataGridTableStyle dtTablStyle;

        /// <summary>
        /// Invoices shown in the grid, in row order, so grid row i is notas[i]; it stays null until
        /// AtualizaTabela runs and is set back to null by Voltar.
        /// </summary>
        private List<Nota> notas = null;

        /// <summary>
        /// Set to false only after a server search finds exactly one invoice and already published
        /// it, so the next Avancar skips reading the grid; Avancar then sets it back to true.
        /// </summary>
        private bool SelecionaNota = true;

        public MediatorEscolherNotaSeparacao(PanelEscolherNotaSeparacao painel)
            : base(painel) 
        {
            init();
        }

        /// <summary>
        /// Binds the panel's controls, builds a two-column grid style and hooks every handler; runs
        /// once, from the constructor.
        /// </summary>
        private void init()
        {
            dtTablStyle = new DataGridTableStyle();
            dtGridTextNumero = new DataGridTextBoxColumn();
            dtGridTextCnpj = new DataGridTextBoxColumn();

            txtCnpj = ((PanelEscolherNotaSeparacao)obj).TxtCnpj;
            txtNumero = ((PanelEscolherNotaSeparacao)obj).TxtNumero;
            txtPedido = ((PanelEscolherNotaSeparacao)obj).TxtPedido;

            dtGridNotas = ((PanelEscolherNotaSeparacao)obj).DtGridNotas;

            btnBuscar = ((PanelEscolherNotaSeparacao)obj).BtnBuscar;
            btnSelecionar = ((PanelEscolherNotaSeparacao)obj).BtnSelecionar;
            btnVoltar = ((PanelEscolherNotaSeparacao)obj).BtnVoltar;

            dtGridTextCnpj.MappingName = "CNPJ";
            dtGridTextCnpj.HeaderText = "CNPJ";
            dtGridTextCnpj.Width = 140;

            dtGridTextNumero.MappingName = "Numero";
            dtGridTextNumero.HeaderText = "Número";
            dtGridTextNumero.Width = 100;

            // The column names must equal the MappingName of the two column styles, and the
            // style's MappingName must equal this table name, or the grid ignores the style.
            dtTable = new DataTable("Notas");
            dtTable.Columns.Add("CNPJ", typeof(string));
            dtTable.Columns.Add("Numero", typeof(string));

            dtTablStyle.MappingName = dtTable.TableName;

            dtTablStyle.GridColumnStyles.Add(this.dtGridTextCnpj);
            dtTablStyle.GridColumnStyles.Add(this.dtGridTextNumero);

            dtGridNotas.TableStyles.Add(this.dtTablStyle);
            dtGridNotas.ColumnHeadersVisible = true;

            // All three buttons share one handler, which tells them apart by the control's Name
            // property.
            btnBuscar.Click += new EventHandler(OnClickButton);
            btnSelecionar.Click += new EventHandler(OnClickButton);
            btnVoltar.Click += new EventHandler(OnClickButton);
            dtGridNotas.DoubleClick += new EventHandler(OnDoubleClickGrid);
            txtCnpj.KeyDown += new KeyEventHandler(OnKeyDown);
            txtNumero.KeyDown += new KeyEventHandler(OnKeyDown);
            txtPedido.KeyDown += new KeyEventHandler(OnKeyDown);
            dtGridNotas.KeyDown += new KeyEventHandler(OnKeyDown);
            txtCnpj.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtNumero.KeyPress += new KeyPressEventHandler(OnKeyPress);
            dtGridNotas.KeyPress += new KeyPressEventHandler(OnKeyPress);
            txtPedido.KeyPress += new KeyPressEventHandler(OnKeyPress);
        }

        /// <summary>
        /// For Buscar, a filled order field wins over CNPJ and number. With only CNPJ and number,
        /// both are sent, and with one of them, just that one is sent. With nothing filled, Buscar
        /// runs with no values and only clears the grid selection.
        /// </summary>
        public void OnClickButton(Object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                Button b = (Button)obj;
                switch (b.Name)
                {
                    case "btnVoltar":
                        this.Voltar();
                        break;

                    case "btnBuscar":
                        if (this.txtPedido.Text != "")
                        {
                            Buscar(new String[] { this.txtPedido.Text });
                        }
                        else
                        {
                            if (this.txtCnpj.Text != "")
                            {
                                if (this.txtNumero.Text != "")
                                {
                                    Buscar(new String[] { this.txtCnpj.Text, this.txtNumero.Text });
                                }
                                else
                                {
                                    Buscar(new String[] { this.txtCnpj.Text });
                                }
                            }
                            else // cnpj=="" 
                            {
                                if (this.txtNumero.Text != "")
                                {
                                    Buscar(new String[] { this.txtNumero.Text });
                                }
                                else
                                {
                                    Buscar();
                                }
                            }
                        }
                        break;

                    case "btnSelecionar":
                        this.Avancar();
                        break;
                }               
            }
        }

        /// <summary>
        /// Only warns when the list is empty; selecting a row is left to Avancar.
        /// </summary>
        public void OnDoubleClickGrid(Object obj, EventArgs eventArgs)
        {
            if (notas.Count < 1)
            {
                MessageBox.Show("Não existe nenhuma nota para conferência!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        /// <summary>
        /// The action key is handled here only when it is not Enter, because Enter is handled by
        /// OnKeyPress. The voltar and avancar keys are checked independently, so one key mapped to
        /// both would trigger both.
        /// </summary>
        public void OnKeyDown(Object obj, KeyEventArgs ke)
        {
            if (ConfigKeys.voltar != Keys.None)
                if (ke.KeyCode == ConfigKeys.voltar)
                    this.Voltar();
            if (ConfigKeys.avancar != Keys.None)
                if (ke.KeyCode == ConfigKeys.avancar)
                    Avancar();

            if (ConfigKeys.acao != Keys.Enter)
                if (ke.KeyCode == ConfigKeys.acao)
                {
                    if (obj.GetType() == typeof(TextBox))
                    {
                        TextBox tx = (TextBox)obj;
                        switch (tx.Name)
                        {
                            case "txtPedido":
                                if (this.txtPedido.Text == "")
                                {
                                    this.txtNumero.Enabled = true;
                                    this.txtCnpj.Enabled = true;
                                    this.txtNumero.Focus();
                                }
                                else
                                {
                                    Buscar(new String[] { txtPedido.Text });
                                }
                                break;

                            case "txtCnpj":
                                if (this.txtCnpj.Text != "")
                                {
                                    if (this.txtNumero.Text != "")
                                        Buscar(new String[] { this.txtCnpj.Text, this.txtNumero.Text });
                                    else
                                        Buscar(new String[] { this.txtCnpj.Text });
                                }
                                else
                                {
                                    this.txtCnpj.Focus();
                                }
                                break;
                            
                        }
                    }

                }

            // Arrow keys leaving an empty order field enable the CNPJ and number fields and move
            // focus to the number field.
            if (ke.KeyCode == Keys.Down || ke.KeyCode == Keys.Up)
                if (obj.Equals(txtPedido))
                {
                    if (this.txtPedido.Text == "")
                    {
                        this.txtNumero.Enabled = true;
                        this.txtCnpj.Enabled = true;
                        this.txtNumero.Focus();
                    }
                }
        }

        /// <summary>
        /// Same logic as the action-key branch of OnKeyDown, but always on Enter. An empty order
        /// field opens the CNPJ and number fields, and a filled CNPJ field starts a search with or
        /// without the number.
        /// </summary>
        public void OnKeyPress(Object obj, KeyPressEventArgs key)
        {            
            if (key.KeyChar == (char)Keys.Enter)
            {
                if (obj.GetType() == typeof(TextBox))
                {
                    TextBox tx = (TextBox)obj; //Nome do campo que está sendo informado.
                    switch (tx.Name)
                    {
                        case "txtPedido":
                            if (this.txtPedido.Text == "")
                            {
                                this.txtNumero.Enabled = true;
                                this.txtCnpj.Enabled = true;
                                this.txtNumero.Focus();
                            }
                            else
                            {
                                Buscar(new String[] { txtPedido.Text });
                            }
                            break;

                        case "txtCnpj":
                            if (this.txtCnpj.Text != "")
                            {
                                if (this.txtNumero.Text != "")
                                    Buscar(new String[] { this.txtCnpj.Text, this.txtNumero.Text });
                                else
                                    Buscar(new String[] { this.txtCnpj.Text });
                            }
                            else
                            {
                                // parte adicionada para mover o focu para o txtCnpj
                                this.txtCnpj.Focus();
                            }
                            break;
                        
                      
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-empty list and a current grid row, and otherwise returns without changing
        /// panels.
        /// </summary>
        public override void Avancar()
        {
            if (SelecionaNota)
            {                
                if (notas.Count < 1) return;
                if (dtGridNotas.CurrentRowIndex < 0) return;

                ConstantesConfereNota.notas = notas;
                // The grid row index picks the invoice directly, which relies on the table rows
                // being in the same order as `notas`.
                ConstantesConfereNota.notaAtual = notas[dtGridNotas.CurrentRowIndex];
                Constantes.PanelSepararItensNota.SetaNotaAtual(notas[dtGridNotas.CurrentRowIndex]);
            }
            else
                SelecionaNota = true;

            // Runs in both branches, so the search fields are empty when this panel is shown
            // again.
            LimparCamposText();
            base.TrocaPanel((System.Windows.Forms.Panel)((PanelEscolherNotaSeparacao)obj), Constantes.PanelSepararItensNota, Constantes.PanelSepararItensNota.TxtCodigo);
        }

        /// <summary>
        /// Clearing `notas` forces AtualizaTabela to build a fresh list the next time the panel is
        /// opened.
        /// </summary>
        public override void Voltar()
        {
            base.Voltar();
            notas = null;
            base.TrocaPanel((System.Windows.Forms.Panel)((PanelEscolherNotaSeparacao)obj), Constantes.PanelMenuConfereNotas, Constantes.PanelMenuConfereNotas.TxtOpcao);
        }

        /// <summary>
        /// Takes 0, 1 or 2 values. With 0 it stops after unselecting rows. In network mode the
        /// values go to the server. Locally, one value matches a row's CNPJ or number, and two
        /// values must match CNPJ and number in that order. Only the first match is selected.
        /// </summary>
        private void Buscar(params String[] consultas )
        {
            // caso haja itens na grid desmarca-os
            for (int i = 0; i < notas.Count; i++)
                this.dtGridNotas.UnSelect(i);
            if (consultas.Length == 0) return;
            // caso os bancos de dados para busca do pedido forem no servidor
            if (Configs.modulo_rede) {
                // One value is sent alone and two are sent as a pair; any values past the second
                // are ignored.
                if (consultas.Length == 1) { 
                    this.BuscaNotasServidor(consultas[0]);
                }
                else
                { 
                    this.BuscaNotasServidor(consultas[0], consultas[1]);
                }
                // aguarda 0,3 segundos para a resposta das threads, quanto menos tempo mais arriscado é-- mas quanto mais tempo mais lento
                Thread.Sleep(300); 
            }
            else {
                // Example: ("111", "42") selects the first row whose CNPJ column is "111" and
                // number column is "42"; a row with "111" and "43" is skipped.
                if (consultas.Length > 1)
                {
                    // no caso de haver NF e CNPJ
                    for (int i = 0; i < notas.Count; i++)
                    {
                        // With two values a row matches only if both columns match.
                        if ((consultas[0] == this.dtGridNotas[i, 0].ToString() && consultas[1] == this.dtGridNotas[i, 1].ToString()))
                        {
                            this.dtGridNotas.Select(i);
                            this.dtGridNotas.CurrentRowIndex = i;
                            break;
                        }
                    }
                }
                else // no caso de apenas um dado pesquisado cnpj ou nf ou pedido
                {                     
                    for (int i = 0; i < notas.Count; i++)
                    {
                        // Example: "42" selects the first row whose CNPJ or number column equals
                        // "42"; if no row matches, nothing stays selected.
                        if ((consultas[0] == this.dtGridNotas[i, 0].ToString() || consultas[0] == this.dtGridNotas[i, 1].ToString()))
                        {
                            this.dtGridNotas.Select(i);
                            this.dtGridNotas.CurrentRowIndex = i;
                            break;
                        }
                    }
                }            
            }            
            // The fields are cleared whether or not a row was found, and focus moves to the grid
            // so the selection can be confirmed.
            this.txtCnpj.Text = "";
            this.txtNumero.Text = "";
            this.txtPedido.Text = "";
            this.dtGridNotas.Focus();
        }

        /// <summary>
        /// Rebuilds the grid from the local database. New rows are appended to the existing `notas`
        /// list, which is not emptied here; only Voltar resets it to null.
        /// </summary>
        public void AtualizaTabela()
        {
            // Clear removes the rows' data and Rows.Clear removes the rows themselves, so the
            // table starts empty before being refilled.
            this.dtTable.Clear();
            this.dtTable.Rows.Clear();

            // caso mão haja nenhum elemento na lista
            // e feita uma nova busca
            // efeito reinicia a lista onder guarda os dados
            if(this.notas == null)
                this.notas = new List<Nota>();
            
            // Appends the non-temporary local invoices, each with its items, to `notas`.
            BuscarNotas(); // seleciona a nota que sera vista

            // coloca na tabela notas e itens
            for (int i=0; i < notas.Count; i++)
            {
                // A blank row is added first and then overwritten through ItemArray; `dtRow` is
                // only a scratch row that is never added. Example: two invoices yield rows 0 and 1
                // holding their CNPJ and number.
                dtTable.Rows.Add();
                dtRow = dtTable.NewRow();
                dtRow["CNPJ"] = notas[i].cnpj;
                dtRow["Numero"] = notas[i].numero;

                dtTable.Rows[i].ItemArray = dtRow.ItemArray;
            }

            // Assigning DataSource after filling binds the grid to the table through the table
            // style registered in init.
            this.dtGridNotas.DataSource = this.dtTable;
            this.txtCnpj.Focus();
        }

        private void BuscarNotas()
        {
            BuscaNotasBancoLocal();
        }

        /// <summary>
        /// Sends the query and waits a fixed 400 ms, then reads whatever `syncClientSocket` has
        /// gathered in `arrayNotas` and `hashNotas`. With values the message is TIPO_JANELA + "_" +
        /// value, and with two values they are joined by ':'.
        /// </summary>
        private void BuscaNotasServidor(params String[] consultas)
        {
            // as chaves da janela e chaves do hash devem ser iguais

            if (consultas.Length == 0) {
                MessageBox.Show("Digite pelo menos um dado para consulta!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                this.LimparCamposTextSetaFoco(this.txtPedido); 
                return;
            }

            if (consultas.Length == 1)
                syncClientSocket.EnviaGeral("CONSULTA_NOTA", ConstantesConfereNota.TIPO_JANELA + "_" + consultas[0]);
            else
                syncClientSocket.EnviaGeral("CONSULTA_NOTA", ConstantesConfereNota.TIPO_JANELA + "_" + consultas[0] + ':' + consultas[1] );
            Thread.Sleep(400); // espera para haver tempo de mandar as mensagens
            
            // When no entries have arrived yet, the method returns without changing the list or
            // the grid.
            if (syncClientSocket.hashNotas != null && syncClientSocket.hashNotas.Count != 0)
            {
                List<Nota> notasWeb = new List<Nota>();

                // Each entry of `arrayNotas` becomes one Nota, and each `hashNotas` string is
                // split into item fields.
                foreach (string s in syncClientSocket.arrayNotas)
                {

                    Nota nota = new Nota();
                    List<Item> itensListNota = new List<Item>();
                    // itens nota
                    foreach (string item in syncClientSocket.hashNotas) {
                        // Item strings are read as "ean,descricao,qtde". Example: "789,Caneta,3"
                        // gives ean "789", description "Caneta" and quantity 3; decimal.Parse
                        // throws on a quantity it cannot read.
                        string[] itemNota = item.Split(',');
                        Item itemProd = new Item();

                        itemProd.ean = itemNota[0];
                        itemProd.descricao = itemNota[1];
                        itemProd.qtde = decimal.Parse(itemNota[2]);

                        itensListNota.Add(itemProd);
                    }
                    // Invoice strings are split on '{', with index 1 as the number and index 2 as
                    // the CNPJ. Example: "x{123{456" gives number "123" and CNPJ "456".
                    string[] notaAux = s.Split('{');
                    nota.numero = notaAux[1];
                    nota.cnpj = notaAux[2];
                    nota.itens = itensListNota.ToArray();

                    notasWeb.Add(nota);
                }

                // Stores the invoices locally before use; for invoices already stored, the items
                // are replaced with the local ones, keeping their counted quantities.
                InsertNotasBuscaServidor(notasWeb);
                // caso retorne somente uma nota
                if (notasWeb.Count == 1)
                {
                    // A single result skips the grid. It is published directly and Avancar is
                    // called with SelecionaNota false, so Avancar does not read the grid row.
                    ConstantesConfereNota.notaAtual = notasWeb[0];
                    Constantes.PanelSepararItensNota.SetaNotaAtual(notasWeb[0]);
                    this.SelecionaNota = false;
                    this.Avancar();
                }
                else
                {
                    // Several invoices are listed in the grid for the user to pick one.
                    notas = notasWeb;
                    // With several results, the grid shows only the server's invoices, replacing
                    // the local list.
                    dtTable.Clear();
                    foreach (Nota n in notas)
                        dtTable.Rows.Add(n.cnpj, n.numero);
                }
            }
        }

        /// <summary>
        /// Reads the invoices whose temporaria column is 'FALSE' for the current window type. Each
        /// result row arrives as table[i] cast to List&lt;object&gt;, indexed from 0 to Count-1.
        /// </summary>
        private void BuscaNotasBancoLocal()
        {
            string sql;

            sql = "SELECT * FROM notas_saida WHERE temporaria = 'FALSE' AND tipo_registro = " + ConstantesConfereNota.TIPO_JANELA;

            Hashtable table = new Hashtable();

            // When the query fails, nothing is added and `notas` stays as it was.
            if (ControladoraBanco.ExecuteQuery(sql, table))
            {
                for (int i = 0; i < table.Count; i++)
                {
                    Nota nota = new Nota();
                    // SELECT * reads notas_saida's columns in order: numero, cnpj, ...
                    nota.numero = ((List<object>)table[i])[0].ToString();
                    nota.cnpj = ((List<object>)table[i])[1].ToString();
                    this.BuscaItensNotaLocal(nota);
                    notas.Add(nota);
                }
            }
        }

        /// <summary>
        /// Fills nota.itens with that invoice's items in insertion order (by id), with descriptions
        /// joined from `produtos`. A failed query leaves an empty array.
        /// </summary>
        private void BuscaItensNotaLocal(Nota nota)
        {
            string sql;
            // The invoice number is escaped by EscapaSql before it is placed in the quoted
            // literal.
            sql = "SELECT I.ean, I.qtde, I.QTDE_lida, P.DESCR FROM itens_notas_saida I LEFT JOIN produtos P ON P.EAN = I.ean WHERE I.numeronota = '" + EscapaSql(nota.numero) + "' ORDER BY I.id";

            Hashtable table = new Hashtable();
            List<Item> itens = new List<Item>();
            if (ControladoraBanco.ExecuteQuery(sql, table))
            {
                for (int i = 0; i < table.Count; i++)
                {
                    Item itensNota = new Item();
                    itensNota.ean = ((List<object>)table[i])[0].ToString();
                    // Columns are read by position as selected: 0 ean, 1 qtde, 2 QTDE_lida, 3
                    // DESCR.
                    itensNota.qtde = decimal.Parse(((List<object>)table[i])[1].ToString());
                    // The quantity already read (NULL before the first count) carries on.
                    if (((List<object>)table[i])[2].ToString() != "")
                        itensNota.qtdeConferida = decimal.Parse(((List<object>)table[i])[2].ToString());
                    itensNota.descricao = ((List<object>)table[i])[3].ToString();
                    itens.Add(itensNota);
                }
            }
            // Always replaces the item array, so items brought from the server are discarded for
            // invoices already stored locally.
            nota.itens = itens.ToArray();
        }

        /// <summary>
        /// Invoices from the server are inserted with temporaria 'TRUE', so BuscaNotasBancoLocal,
        /// which reads only 'FALSE' rows, does not list them.
        /// </summary>
        private void InsertNotasBuscaServidor(List<Nota> notas)
        {
            string sql;
            
            foreach (Nota nota in notas)
            {
                // An invoice stored by an earlier search carries on with the counts kept for it.
                if (ControladoraBanco.ExecuteQuery("SELECT numero FROM notas_saida WHERE numero = @numero", new Hashtable(), new SQLiteParameter("@numero", nota.numero)))
                {
                    BuscaItensNotaLocal(nota);
                    continue;
                }
                // Item rows are inserted only when the invoice row was inserted successfully.
                sql = "INSERT INTO notas_saida (cnpj, numero, temporaria,tipo_registro) VALUES ('" + EscapaSql(nota.cnpj) + "','" + EscapaSql(nota.numero) + "','TRUE','" + ConstantesConfereNota.TIPO_JANELA + "')";
                if (ControladoraBanco.ExecuteNonQuery(sql))
                {
                    // Item inserts use SQLite parameters; the quantity already read is not set
                    // here.
                    foreach (Item item in nota.itens)
                        ControladoraBanco.ExecuteNonQuery("INSERT INTO itens_notas_saida (numeronota, ean, qtde) VALUES (@numero, @ean, @qtde)",
                            new object[] { new SQLiteParameter("@numero", nota.numero), new SQLiteParameter("@ean", item.ean), new SQLiteParameter("@qtde", item.qtde) });
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// "D'Ávila" becomes "D''Ávila"; null stays null.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }
    }
}
