/*
 * Shows the competitors stored in a local database in a list box and lets the user pick one or go
 * back, by button or keyboard. The constructor wires the panel's controls, then loads the rows.
 * Loading fills the list box and the lConc list in the same loop, so a list box index also indexes
 * lConc. Choosing stores the selected competitor's Id in Constantes.idConcorrencia and opens the
 * conference panel. Going back opens the price-control menu panel.
 */
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using CysaVoCol.Classes;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using Utils12.Classes;

namespace CysaVoCol.Panels.ControlePrecos.MediatorsPrecos
{
    class MediatorConcorrencia : Mediator
    {
        PanelConcorrencia pnConc;
        Button btnVoltar;
        Button btnEscolher;
        ListBox lbxConcorrentes;

        /// <summary>
        /// Filled in the same order as the list box items. It stays null if the table has no rows,
        /// which Escolher checks before indexing.
        /// </summary>
        List<Concorrencia> lConc;
        #region constructor
        public MediatorConcorrencia(PanelConcorrencia pc)
            : base(pc)
        {
            pnConc = pc;
            InitializeComponents();
            // The controls must be wired first, because loading writes into lbxConcorrentes. The
            // Escolher button is enabled only when loading succeeded and found at least one row.
            btnEscolher.Enabled=carregaConcorrentes();
        }

        private void InitializeComponents()
        {
            btnVoltar = pnConc.BtnVoltar;
            btnEscolher = pnConc.BtnEscolher;
            lbxConcorrentes = pnConc.LbxConcorrentes;
            //eventos
            btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            btnEscolher.Click += new System.EventHandler(this.btnEscolher_Click);
            lbxConcorrentes.KeyDown += new KeyEventHandler(OnKeyDown);
            lbxConcorrentes.KeyPress += new KeyPressEventHandler(OnKeyPress);
            lbxConcorrentes.Focus();
        }

        #endregion

        #region metodos

        //carrega as concorrentes cadastradas no banco de dados
        private bool carregaConcorrentes()
        {
            bool status = true;
            try
            {
                // If the connection fails, the method returns false right away, so
                // pnConc.Registros is not updated on that path.
                ControladoraBanco.ConectaBancoUltralite(Statics.endereco + "prod.s3db");
            }
            catch (System.Exception er)
            {
                Statics.Log.EscreveLog(er.Message + "\n" + er.StackTrace);
                return false;
            }
            // Testa se a coluna OBS existe no banco de dados

            string sql = "SELECT * FROM CONCORRENCIA";
            try
            {
                // This probe throws when the table has no OBS column. The catch then drops the
                // table so that the CREATE below rebuilds it with OBS. A rebuilt table is empty,
                // so status is set to false.
                ControladoraBanco.ExecuteNonQuery("SELECT OBS FROM CONCORRENCIA", false);
            }
            catch (System.Exception e)
            {
                Statics.Log.EscreveLog(e.Message + "\n" + e.StackTrace);
                sql = "DROP TABLE IF EXISTS CONCORRENCIA;";
                ControladoraBanco.ExecuteNonQuery(sql);
                status = false;
            }

            // IF NOT EXISTS keeps an existing table that already has OBS, and creates the table on
            // first use or after the drop above.
            sql = "CREATE TABLE IF NOT EXISTS CONCORRENCIA(ID INTEGER PRIMARY KEY, NOME VARCHAR(50), ENDERECO VARCHAR(120), ATIVO INT,OBS VARCHAR(120));";
            ControladoraBanco.ExecuteNonQuery(sql);

            sql = "SELECT * FROM CONCORRENCIA";
            Hashtable htConc = new Hashtable();
            ControladoraBanco.ExecuteQuery(sql,htConc);
            lbxConcorrentes.Items.Clear();
            if (htConc.Count > 0)
            {
                lConc = new List<Concorrencia>();
                foreach (DictionaryEntry de in htConc)
                {
                    Concorrencia c = new Concorrencia();
                    // Each row is a List<object> in column order ID, NOME, ENDERECO, ATIVO, OBS.
                    // The casts expect ID as long and ATIVO as int.
                    c.Id = (long)((List<object>)htConc[de.Key])[0];
                    c.Nome = ((List<object>)htConc[de.Key])[1].ToString();
                    c.Endereco = ((List<object>)htConc[de.Key])[2].ToString();
                    c.Ativo = (int)((List<object>)htConc[de.Key])[3];
                    c.Obs = ((List<object>)htConc[de.Key])[4].ToString();
                    // Each list item reads as Nome-Endereco(Obs), with no separator around the
                    // parentheses.
                    lbxConcorrentes.Items.Add(c.Nome + "-" + c.Endereco + "(" + c.Obs + ")");
                    lConc.Add(c);
                }
                lbxConcorrentes.SelectedIndex = 0;
            }
            else
            {
                status = false;
            }

            // The panel receives the same flag that the constructor uses for the Escolher button.
            pnConc.Registros = status;
            return status;
        }
        #endregion

        #region eventos

        private void btnEscolher_Click(object sender, System.EventArgs e)
        {
            Escolher();
        }


        private void btnVoltar_Click(object sender, System.EventArgs e)
        {
            Voltar();
        }

        private void OnKeyDown(object obj, KeyEventArgs ke)
        {
            // A configured key of 0 means no shortcut is set, so that comparison is skipped.
            if (ConfigKeys.voltar != 0)
            {
                if (ke.KeyCode == ConfigKeys.voltar)
                    Voltar();
            }
            if (ConfigKeys.avancar != 0 && ke.KeyCode == ConfigKeys.avancar)
                Escolher();
            if (ke.KeyCode == Keys.Down)
            {
                lbxConcorrentes.Focus();
            }
            else if (ke.KeyCode == Keys.Up)
            {
                lbxConcorrentes.Focus();
            }
        }
        private void Previous()
        {
            int maxvalue = 0;
            int newvalue;
            int valor;


            maxvalue = (lbxConcorrentes.Items.Count - 1);

            valor = lbxConcorrentes.SelectedIndex;

            // Wraps around: with 3 items and index 0, maxvalue is 2, so the selection moves to 2.
            // With index 2 it moves to 1.
            newvalue = (valor > 0 ? valor - 1 : maxvalue);

            lbxConcorrentes.SelectedIndex = newvalue;

        }

        private void Next()
        {
            int maxvalue = 0;
            int newvalue;
            int valor;



            maxvalue = (lbxConcorrentes.Items.Count - 1);

            valor = lbxConcorrentes.SelectedIndex;

            // Wraps around: with 3 items and index 2, maxvalue 2 is not greater than 2, so the
            // selection goes back to 0.
            newvalue = (maxvalue > valor ? valor + 1 : 0);

            lbxConcorrentes.SelectedIndex = newvalue;
        }

        /// <summary>
        /// Esta função verifica se a tecla pressionada é o enter, caso positivo avança para o próximo panel
        /// </summary>
        private void OnKeyPress(object obj, KeyPressEventArgs key)
        {
            if (key.KeyChar == (char)13)
            {

                // Enter chooses the highlighted competitor unless the back button has focus, in
                // which case it goes back.
                if (!btnVoltar.Focused)
                    Escolher();
                else
                    if (btnVoltar.Focused)
                        Voltar();
                    else
                        if (lbxConcorrentes.Focused)
                            Escolher();
            }
            else
                if (key.KeyChar == (char)38)
                {
                    lbxConcorrentes.Focus();
                }
                else
                    if (key.KeyChar == (char)40)
                        lbxConcorrentes.Focus();
        }

        private void Escolher()
        {
            if (lConc == null || lConc.Count == 0)
                return;
            // A negative SelectedIndex is treated as the first item before indexing lConc.
            lbxConcorrentes.SelectedIndex = lbxConcorrentes.SelectedIndex < 0 ? 0 : lbxConcorrentes.SelectedIndex;
            // This works because lConc and the list box items share the same order.
            Constantes.idConcorrencia = lConc[lbxConcorrentes.SelectedIndex].Id.ToString();
            TrocaPanel((Panel)obj, Constantes.PanelConferenciaConcorrencia, Constantes.PanelConferenciaConcorrencia.TxtCodigo);
        }

        private void Voltar()
        {
            TrocaPanel((Panel)obj, Constantes.PanelMenuControlPrecos, Constantes.PanelMenuControlPrecos.TxtOpcao);
        }
        #endregion

    }
}
