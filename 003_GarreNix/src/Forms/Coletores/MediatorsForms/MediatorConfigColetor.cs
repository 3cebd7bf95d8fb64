/*
 * Drives the collector setup window: it takes the form's controls, routes the save button and the
 * other-folder checkbox to one handler, and saves a collector through a stored procedure. The
 * two-argument constructor opens the window for editing and pre-fills the fields from an existing
 * collector. Saving first resolves the install folder into caminho, taken either from the
 * free-text box or from the chosen list item. It then calls IS$ADDUPDTCOLETORES, raises the
 * used-collector count for a new collector, updates the main form's label and closes the window. A
 * failed call leaves the window open.
 */
using System;
using System.Windows.Forms;
using Utils12;
using Utils12.Classes;
using GarreNix.Forms.Principal;
using GarreNix.Classes;
using Utils12.Classes.Banco;
using static GarreNix.Classes.Constantes;

namespace GarreNix.Forms.Coletores.MediatorsForms
{
    public class MediatorConfigColetor
    {
        Button btnSalvar;

        TextBox
            txtPastaOutro,
            txtDispositivo,
            txtRegistro,
            txtApelido;

        ComboBox cmbPastas;

        CheckBox chckOutro;

        private readonly FormConfigColetor form;

        private string caminho = "";

        private Model.Coletor col = null; //USADO QUANDO A JANELA É ABERTA PARA EDIÇÃO

        public MediatorConfigColetor(FormConfigColetor form)
        {
            this.form = form;
            this.InitComponents();
        }

        /// <summary>
        /// SetaValores must run after InitComponents, because it writes into the control fields
        /// that InitComponents assigns.
        /// </summary>
        public MediatorConfigColetor(FormConfigColetor form, Model.Coletor col)
        {
            this.form = form;
            this.col = col;
            this.InitComponents();

            this.SetaValores();
        }

        private void InitComponents()
        {
            this.btnSalvar = this.form.BtnSalvar;
            this.txtPastaOutro = this.form.TxtPastaOutro;
            this.txtDispositivo = form.TxtDispositivo;
            this.txtRegistro = form.TxtRegistro;
            this.txtApelido = form.TxtApelido;
            this.caminho = form.Caminho;

            // Focus has no effect while the window isn't yet visible, so it is asked for again in
            // form_Shown.
            this.txtApelido.Focus();

            this.cmbPastas = this.form.CmbPastas;
            this.chckOutro = this.form.ChckOutro;

            // Both controls share OnClickButton, which tells them apart by exact runtime type and
            // then by control Name, so renaming a control in the designer stops its case from
            // matching.
            this.btnSalvar.Click += new EventHandler(OnClickButton);
            this.chckOutro.Click += new EventHandler(OnClickButton);
            this.form.Shown += new EventHandler(form_Shown);
        }

        void form_Shown(object sender, EventArgs e)
        {
            txtApelido.Focus();
        }

        public void OnClickButton(object obj, EventArgs e)
        {
            if (obj.GetType() == typeof(Button))
            {
                Button btnOpen = (Button)obj;

                switch (btnOpen.Name)
                {
                    case "btnSalvar":
                        // A list item is read as a label, a hyphen and the path, split at the
                        // first hyphen only: "Main - D:\App-2" gives "D:\App-2", keeping later
                        // hyphens. A null or empty item yields an empty path, and an item with no
                        // hyphen throws on the [1] index.
                        if (chckOutro.Checked)
                        {
                            caminho = txtPastaOutro.Text;
                        }
                        else
                            caminho = cmbPastas.SelectedItem != null ? cmbPastas.SelectedItem.ToString() == "" ? "" : cmbPastas.SelectedItem.ToString().Split(new char[] { '-' }, 2)[1].TrimStart(' ') : "";

                        this.Salvar();
                        break;
                }
            }
            else if (obj.GetType() == typeof(CheckBox))
            {
                CheckBox ckb = (CheckBox)obj;

                switch (ckb.Name)
                {
                    case "chckOutro":
                        if (ckb.Checked)
                        {
                            this.cmbPastas.Enabled = false;
                            this.txtPastaOutro.Enabled = true;
                        }
                        else
                        {
                            this.cmbPastas.Enabled = true;
                            this.txtPastaOutro.Enabled = false;
                        }
                        break;
                }
            }
        }

        private void Salvar()
        {
            Cursor.Current = Cursors.WaitCursor;

            string registro = "";

            string versaoWin = "";

            // An empty device name ends the save with no message, while an empty folder is
            // reported to the user.
            if (txtDispositivo.Text == "" ) return;

            if (caminho == "")
            {
                MessageBox.Show("Defina uma pasta de instalação para o coletor!");
                return;
            }

            object query = null;

            try
            {

                var idCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@ID", FirebirdSql.Data.FirebirdClient.FbDbType.Array);
                var caminhoCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@CAMINHO", caminho);
                var apelidoCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@APELIDO", txtApelido.Text);
                var regCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@REG", txtRegistro.Text);
                var dispCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@DISPOSITIVO", txtDispositivo.Text);
                var versWinCol = new FirebirdSql.Data.FirebirdClient.FbParameter("@VERSAOWIN", versaoWin);

                FirebirdSql.Data.FirebirdClient.FbParameter[] parms =
                {
                    idCol,
                    caminhoCol,
                    apelidoCol,
                    regCol,
                    dispCol,
                    versWinCol,
                };

                // The six parameters are passed in this fixed order, and versaoWin is always sent
                // as an empty string.
                query = ControladoraBancoFirebird.ExecuteProcedure("IS$ADDUPDTCOLETORES", parms);
            }
            catch
            { }

            if (query == null)
            {
                TraceLog.Trace("Fala ao realizar a consulta de coletores: " + registro);
                // ExecuteProcedure swallows the database error and gives null, so the window stays
                // open and the user is told the collector was not stored.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Não foi possível salvar o coletor!");
                return;
            }
            else
            {
                // Only a new collector adds to the count; saving an edited one updates it in place.
                if (col == null)
                    Settings.QtdColetoresUtilizado = (int.Parse(Settings.QtdColetoresUtilizado) + 1).ToString();
                // Runs only after a successful call, whether the collector was new or edited.
                ControladoraRapi.SetaColetorConectado();
            }

            // The main form's label is refreshed from the stored count before the window closes.
            Constantes.form.LblQtdCadastrado.Text = Settings.QtdColetoresUtilizado.ToString();

            Cursor.Current = Cursors.Default;
            form.Close();
        }
        
        private void SetaValores()
        {
            // Without a collector there is nothing to pre-fill, and the controls keep their
            // designer state.
            if(col != null)
            {
                //REGISTRO
                this.txtRegistro.Text = col.Registro;

                //DISPOSITIVO
                this.txtDispositivo.Text = col.NomeDispositivo;

                //APELIDO
                this.txtApelido.Text = col.ApelidoDispositivo;

                //CAMINHO
                bool indexado = false;
                foreach (object item in cmbPastas.Items)
                {
                    // Contains is a cheap filter. The exact check below splits at every hyphen, so
                    // for "Main - D:\App-2" it compares "D:\App", and a path that holds a hyphen
                    // never matches a list item.
                    if (item.ToString().Contains(col.Pasta.Caminho))
                    {
                        if (item.ToString().Split('-')[1].TrimStart(' ').TrimEnd(' ') == col.Pasta.Caminho)
                        {
                            this.chckOutro.Checked = false;
                            this.txtPastaOutro.Enabled = false;
                            cmbPastas.SelectedItem = item;
                            indexado = true;
                            break;
                        }
                    }
                }
                // With no matching list item, the saved path goes to the free-text box and
                // other-folder mode is switched on, so a later save reads it back from
                // txtPastaOutro.
                if (!indexado)
                {
                    this.chckOutro.Checked = true;
                    this.txtPastaOutro.Enabled = true;
                    this.cmbPastas.Enabled = false;
                    this.txtPastaOutro.Text = col.Pasta.Caminho;
                }
            }
        }

        /// <summary>
        /// Only writes the text box; it neither ticks chckOutro nor changes caminho, which is set
        /// again at save time.
        /// </summary>
        private void DefinePastaColetor(string caminho)
        {
            this.txtPastaOutro.Text = caminho;
        }
    }
}
