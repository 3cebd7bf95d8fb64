/*
 * Searches the product table of a local database file and shows the matches in the form's grid.
 * Pressing Enter and clicking the search button both lead to SelectDados. SelectDados runs the
 * query, turns the returned rows into Produto objects and hands them to SetProdsToDb, which
 * formats them into a DataTable and sets it as the grid's data source. The search box is emptied
 * after each search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Model;
using Utils12;

namespace GarreNix.Forms.Banco.MediatorsForms
{
    public class MediatorExibicaoInformacoesBanco
    {
        private readonly FormExibicaoInformacoesBanco form;
        private BindingSource produtoBindingSource;
        private TextBox txtBusca;
        private Button btnBusca;

        public MediatorExibicaoInformacoesBanco(FormExibicaoInformacoesBanco form)
        {
            this.form = form;
            InitComponents();
        }

        private void InitComponents()
        {
            txtBusca = form.TxtBusca;
            btnBusca = form.BtnBusca;
            produtoBindingSource = form.ProdutoBindingSource;
            btnBusca.Click += OnClickButton;
            // Both the box and the button get KeyDown, so Enter searches whether focus is in the
            // box or on the button.
            btnBusca.KeyDown += OnKeyDown;
            txtBusca.KeyDown += OnKeyDown;
        }

        public void OnKeyDown(object obj, KeyEventArgs key)
        {
            if (key.KeyCode == Keys.Return)
            {
                SelectDados();
            }
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            // The case matches the control's Name, so renaming the button in the designer stops
            // its click from searching.
            if (obj.GetType() == typeof(Button))
            {
                var btn = (Button)obj;
                switch(btn.Name)
                {
                    case "btnBusca":
                        SelectDados();
                        break;
                }
            }
        }

        private void SelectDados()
        {
            // The connection call runs on every search and points at tempbd/prod.s3db under
            // Statics.pastaDesktop.
            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");
            var prods = new List<Produto>();
            var sql = "SELECT EAN, DESCR, PRECO, VALIDADE, QTDE from produtos";

            // When the box is empty, the query has no WHERE and lists every product.
            if (txtBusca.Text != "")
            {
                var busca = txtBusca.Text.Replace("'", "''");
                // A row matches when its EAN equals the text or its description contains it
                // anywhere. For example, LEITE finds LEITE INTEGRAL. Doubled quotes keep a typed
                // apostrophe inside the literal, so D'AGUA is sent as D''AGUA.
                sql += " WHERE EAN = '" + busca + "' OR DESCR LIKE '%" + busca + "%'";
            }

            var count = new Hashtable();
            // Each Hashtable entry is read as a List<object> of column values in SELECT order:
            // EAN, DESCR, PRECO, VALIDADE, QTDE. If the query reports failure, the list stays
            // empty and the grid gets a table with no rows.
            if (Statics.bancoColetor.ExecuteQuery(sql, count))
            {
                for (int cont = 0; cont < count.Count; cont++)
                {
                    var prod = new Produto();
                    prod.ean = ((List<object>)count[cont])[0].ToString();
                    prod.descricao = ((List<object>)count[cont])[1].ToString();
                    if (((List<object>) count[cont])[1].ToString() != "" && ((List<object>) count[cont])[2].ToString() != "")
                        prod.preco = decimal.Parse(((List<object>)count[cont])[2].ToString());
                    else
                        prod.preco = decimal.Parse("0,0");
                    try
                    {
                        // When the expiry date does not parse, it is left blank and the quantity
                        // is still read.
                        DateTime vencimento;
                        if (DateTime.TryParse(((List<object>) count[cont])[3].ToString(), out vencimento))
                            prod.vencimento = vencimento;
                        if (((List<object>)count[cont])[4].ToString() != null && ((List<object>)count[cont])[4].ToString() != "")
                            prod.qtde = decimal.Parse(((List<object>)count[cont])[4].ToString());
                    } 
                    catch
                    {
                        // A quantity that decimal.Parse rejects ends up here as 0, and the product
                        // is still added.
                        prod.qtde = 0;
                    }
                    prods.Add(prod);
                }
            }

            SetProdsToDb(prods);

            txtBusca.Text = "";
        }

        private void SetProdsToDb(List<Produto> prods)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Ean");
            dataTable.Columns.Add("Descricao");
            dataTable.Columns.Add("Preco");
            dataTable.Columns.Add("Validade");
            dataTable.Columns.Add("Quantidade");
            dataTable.Columns.Add("Decimais");

            foreach (var prod in prods)
            {
                // An expiry left at DateTime.MinValue shows as a blank cell. Price and quantity
                // get two decimals, so 3.5 shows as 3.50, using the current culture's separator.
                dataTable.Rows.Add(prod.ean, prod.descricao, prod.preco.ToString("0.00"), prod.vencimento == DateTime.MinValue ? "" : prod.vencimento.ToString("dd/MM/yyyy"), prod.qtde.ToString("0.00"), prod.decimais.ToString());
            }

            form.dtDados.DataSource = dataTable;
        }
    }
}
