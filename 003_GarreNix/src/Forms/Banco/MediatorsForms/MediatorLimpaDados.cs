/*
 * Deletes collector data from a local database file. It can remove entry notes, together with
 * their products, for a chosen range of days, or empty the products table, or both. After
 * deleting, it asks ControladoraRapi to send the database. Limpar walks the range one day at a
 * time. For each day, GetNotas finds the notes and loads every note through BuscaNota, and Limpar
 * then deletes each note's products before the note row itself. BuscaNota and GetNotas are public
 * and static, and they query Statics.bancoColetor as it is currently connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Model;
using Utils12;

namespace GarreNix.Forms.Banco.MediatorsForms
{
    public class MediatorLimpaDados
    {
        private readonly FormLimpaDados form;
        private Button btnLimpar;
        private CheckBox chckNotasEntrada;
        private CheckBox chckProdutos;
        private DateTimePicker dtInicio;
        private DateTimePicker dtFim;

        public MediatorLimpaDados(FormLimpaDados form)
        {
            this.form = form;
            InitComponents();
        }

        private void InitComponents()
        {
            btnLimpar = form.BtnLimpar;
            chckNotasEntrada = form.ChckNotasEntrada;
            chckProdutos = form.ChckProdutos;
            dtFim = form.DtFim;
            dtInicio = form.DtInicio;
            btnLimpar.Click += OnClickButton;
            chckNotasEntrada.Click += OnClickButton;
            // Clicks on chckProdutos reach the handler but match no case, so its state matters
            // only when Limpar runs.
            chckProdutos.Click += OnClickButton;
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                var button = (Button)obj;
                switch (button.Name)
                {
                    case "btnLimpar":
                        // The question is asked only when at least one box is checked. With
                        // neither checked, the button does nothing.
                        if((chckNotasEntrada.Checked || chckProdutos.Checked) && MessageBox.Show("Deseja apagar os dados selecionados?",
                                "Atenção", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            Limpar();
                        }
                        break;
                }
            }
            else if (obj.GetType() == typeof(CheckBox))
            {
                var chck = (CheckBox)obj;
                switch (chck.Name)
                {
                    case "chckNotasEntrada":
                        // The date pickers are usable only while the notes box is checked, because
                        // the range applies only to notes.
                        if (chck.Checked)
                        {
                            dtInicio.Enabled = true;
                            dtFim.Enabled = true;
                        }
                        else
                        {
                            dtInicio.Enabled = false;
                            dtFim.Enabled = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal, for example A'B
        /// becomes A''B. A null value passes through as null.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        private void Limpar()
        {
            var sql = "DELETE FROM ";
            Statics.bancoColetor.ConectaBancoUltralite(Statics.pastaDesktop + "tempbd/prod.s3db");

            if (chckNotasEntrada.Checked)
            {
                var produtosNota = sql + "produtosNota";
                var notas = sql + "notas";
                // The loop starts at dtInicio.Value, including its time of day, and compares by
                // date only. A range ending two days after its start runs three times. A start
                // later than the end runs zero times.
                for (var i = dtInicio.Value; i.Date <= dtFim.Value.Date; i = i.AddDays(1))
                {
                    var lstNotas = GetNotas(i);
                    // GetNotas returns null when its query fails, and that day is skipped.
                    if (lstNotas == null)
                        continue;
                    foreach (var nota in lstNotas)
                    {
                        // Items are linked to a note by CHAVENOTA. It holds the note's key or,
                        // when the key is empty, the number followed by the CNPJ, so number 123
                        // and CNPJ 456 give 123456. BuscaNota uses the same rule.
                        var comando = produtosNota + " WHERE produtosNota.CHAVENOTA = '" + EscapaSql(nota.chave != "" ? nota.chave : (nota.numero + nota.cnpj)) + "'";
                        // The note row is deleted only after its items were deleted. It is matched
                        // by key, or by CNPJ and number when the key is empty. A failed item
                        // delete leaves both in place.
                        if(Statics.bancoColetor.ExecuteNonQuery(comando))
                        {
                            comando = notas + " WHERE"  + (nota.chave != "" ? " CHAVE = '" + EscapaSql(nota.chave) + "'" : " (CNPJ = '" + EscapaSql(nota.cnpj) + "' AND NUMERO = '" + EscapaSql(nota.numero) + "')");
                            if (!Statics.bancoColetor.ExecuteNonQuery(comando))
                            {
                                MessageBox.Show("Não foi possível excluir as notas cadastradas!");
                            }
                        }
                        else
                            MessageBox.Show("Erro ao tentar excluir produtos das notas!\nContate o suporte.");
                    }   
                }   
            }
            // The whole products table is emptied, without any date filter.
            if (chckProdutos.Checked)
                if (!Statics.bancoColetor.ExecuteNonQuery(sql + "produtos"))
                    MessageBox.Show("Não foi possível excluir os produtos cadastrados!");
            // This message and EnviaBanco run even when a delete above reported failure.
            MessageBox.Show("Processo de Limpeza Concluída.\n Em seguida enviaremos as Alterações.");
            Classes.Constantes.ControladoraRapi.EnviaBanco();
        }

        /// <summary>
        /// Loads one note with its items. The first query finds the note by key, or by number and
        /// CNPJ. When no row is found or that query fails, it returns null without running the item
        /// query. The second query fills itens.
        /// </summary>
        public static Nota BuscaNota(string chave, string numero, string cnpj)
        {
            Nota nota = null;
            var lstItens = new List<Item>();
            var sql = "";
            try
            {
                // The second condition stops an empty key from matching notes stored with an empty
                // CHAVE. Those notes are found through number and CNPJ instead.
                sql = "SELECT CHAVE, CNPJ, NUMERO, STATUS, DATA, IDNFCOL, USERCOL, COLETOR from notas WHERE (CHAVE = '" + EscapaSql(chave) + "' and '" + EscapaSql(chave) + "' != '') or (NUMERO = '" + EscapaSql(numero) + "' AND CNPJ = '" + EscapaSql(cnpj) + "')";
                var registros = new Hashtable();
                if (Statics.bancoColetor.ExecuteQuery(sql, registros))
                {
                    if (registros.Count > 0)
                    {
                        // When several notes match, only the first row is used.
                        var row = (List<object>)registros[0];

                        nota = new Nota();
                        nota.chave = (string)row[0];
                        // For keys longer than 33 characters, serie takes the three characters
                        // starting at index 22. Shorter keys leave serie unset.
                        if (((string)row[0]).Length > 33) nota.serie = ((string)row[0]).Substring(22, 3);
                        nota.cnpj = (string)row[1];
                        nota.numero = (string)row[2];
                        // status is set only for values above zero. char.Parse needs exactly one
                        // character, so a value such as 12 throws. The note built so far is then
                        // kept and still gets its items.
                        if (int.Parse(row[3].ToString()) > 0) nota.status = char.Parse(row[3].ToString());
                        // DATA may arrive as a DateTime or as a number that is read as an OLE
                        // Automation date, so 45000.5 becomes noon of that day.
                        if (row[4].ToString() != "") nota.data = row[4] is DateTime ? (DateTime)row[4] : DateTime.FromOADate(double.Parse(row[4].ToString()));
                        if (row[5].ToString() != "") nota.id = row[5].ToString();
                        nota.itens = new List<Item>();
                        if (row[6].ToString() != "") nota.usercol = row[6].ToString();
                        if (row[7].ToString() != "") nota.coletor = row[7].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao realizar a busca em: " + sql);
            }
            
            if (nota == null)
                return nota;
            try
            {
                // The left join keeps items whose EAN has no product and gives them the
                // description NÃO CADASTRADO.
                sql = "SELECT pn.EAN, COALESCE(p.DESCR, 'NÃO CADASTRADO'), pn.QUANT, pn.VALIDADE, COALESCE(p.DECIMAIS, 3), pn.IDNFCOL, pn.IDPRODCOL from produtosNota pn left join produtos p on pn.ean = p.ean WHERE pn.chavenota = '" + EscapaSql(nota.chave != "" ? nota.chave : (nota.numero + nota.cnpj)) + "'";
                var registros = new Hashtable();
                if (Statics.bancoColetor.ExecuteQuery(sql, registros))
                {
                    for (int cont = 0; cont < registros.Count; cont++)
                    {
                        var item = new Item();
                        var row = (List<object>)registros[cont];
                        item.ean = row[0].ToString();
                        item.descricao = row[1].ToString();
                        item.qtde = decimal.Parse(row[2].ToString());
                        // Validity is read only when exibir_validade is S. Otherwise it is not
                        // assigned here.
                        if (Configs.exibir_validade == "S")
                        {
                            try
                            {
                                if (row[3].ToString() == "")
                                    item.validade = DateTime.MinValue;
                                else
                                {
                                    // A value that is not a DateTime fails this cast and is stored
                                    // as DateTime.MinValue by the catch.
                                    item.validade = (DateTime)row[3];
                                }
                            }
                            catch
                            {
                                item.validade = DateTime.MinValue;
                            }
                        }
                        // Empty ids become 0.
                        item.idnota = row[5].ToString() != "" ? double.Parse(row[5].ToString()) : 0;
                        item.idprodcol = row[6].ToString() != "" ? double.Parse(row[6].ToString()) : 0;
                        lstItens.Add(item);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao realizar a busca em: " + sql);
            }
            // itens gets the rows read before any failure, or an empty list.
            nota.itens = lstItens;
            return nota;
        }

        /// <summary>
        /// Returns null when the query fails or throws, an empty list when the day has no notes,
        /// and otherwise one BuscaNota result per row.
        /// </summary>
        public static List<Nota> GetNotas(DateTime data)
        {
            List<Nota> lstNotas = null;
            // The collector stores DATA as an OLE Automation date; its whole part is the day.
            var sql = "SELECT CHAVE, NUMERO, CNPJ, DATA from notas WHERE CAST(DATA AS INTEGER) = " + (long)data.Date.ToOADate();
            try
            {
                var registros = new Hashtable();
                if (Statics.bancoColetor.ExecuteQuery(sql, registros))
                {
                    lstNotas = new List<Nota>();
                    for (int i = 0; i < registros.Count; i++)
                    {
                        var row = (List<object>)registros[i];
                        // Each note runs up to two more queries through BuscaNota, so a day with 5
                        // notes costs up to 11 queries.
                        var nota = BuscaNota(row[0].ToString(), row[1].ToString(), row[2].ToString());
                        lstNotas.Add(nota);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao realizar a busca em: " + sql);
            }
            return lstNotas;
        }
    }
}
