using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utils12.Classes.Banco;
using Model;
using Utils12;
using Utils12.Classes;

namespace GarreNix.Forms.Coletores.MediatorsForms
{
    public class MediatorColetores
    {
        private TextBox txtBusca;
        private Button btnBuscar = null;
        private Button btnEditar = null;
        private Button btnRemover = null;
        private Button btnAdicionar = null;
        private Button btnAssociar = null;
        private BindingSource coletorBindingSource = null;
        private readonly FormColetores form;
        private FormConfigColetor formConfigColetor = null;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="form"></param>
        public MediatorColetores(FormColetores form)
        {
            this.form = form;

            //Inicializa os componentes
            this.InitComponents();

            //Verifica se o formulário deve abrir a janela para cadastrar o coletor
            if (Classes.Constantes.ABREJANELACONFIGURACAO)
            {
                // The flag is cleared before opening so the configuration window opens
                // automatically only once, not every time this screen is built.
                Classes.Constantes.ABREJANELACONFIGURACAO = false;
                AdicionarColetor();
                // AdicionarColetor returns early when no device is connected, leaving
                // formConfigColetor null, so it is checked before use.
                if (formConfigColetor != null && formConfigColetor.CanFocus)
                    formConfigColetor.Focus();
            }

        }

        /// <summary>
        /// Evento gerado quando o foirmulário de configurar o coletor for fechado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formConfigColetor_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.BuscarColetor(true);
        }

        /// <summary>
        /// Responsável por incializar os componentes e variáveis necessárias
        /// </summary>
        private void InitComponents()
        {
            //Textbox
            this.txtBusca = this.form.TxtBusca;
            //Botões
            this.btnAdicionar = this.form.BtnAdicionar;
            this.btnBuscar = this.form.BtnBuscar;
            this.btnEditar = this.form.BtnEditar;
            this.btnRemover = this.form.BtnRemover;
            this.btnAssociar = this.form.BtnAssociar;

            this.coletorBindingSource = this.form.ColetorBindingSource;

            this.btnAdicionar.Click += new EventHandler(this.OnClickButton);
            this.btnBuscar.Click += new EventHandler(this.OnClickButton);
            this.btnEditar.Click += new EventHandler(this.OnClickButton);
            this.btnRemover.Click += new EventHandler(this.OnClickButton);
            this.btnAssociar.Click += new EventHandler(this.OnClickButton);

            // The first load passes true so opening the screen shows no result-count message.
            this.BuscarColetor(true);
        }

        /// <summary>
        /// Onclick dos botões do formulário de coletores.
        /// </summary>
        /// <param name="obj">Este parâmetro é o objeto que enviou o evento, chamou o evento. É um botão.</param>
        /// <param name="e">Evento enviado pelo objeto.</param>
        public void OnClickButton(object obj, EventArgs e)
        {
            //SE O OBJETO FOR UM BOTÃO EXECUTA A AÇÃO CORRESPONDENTE.
            if (obj.GetType() == typeof(Button))
            {
                //Classe que vai identificar qual o botão que foi clicado.
                Button myBtn = (Button)obj;
                // Dispatch relies on the designer Name of each button; renaming a button in the
                // form silently disables its action.
                switch (myBtn.Name)
                {
                    case "btnAdicionar":
                        this.AdicionarColetor();
                        break;
                    case "btnBuscar":
                        this.BuscarColetor(false);
                        break;
                    case "btnEditar":
                        this.EditarColetor();
                        break;
                    case "btnRemover":
                        this.DeletarColetor();
                        break;
                    case "btnAssociar":
                        this.AssociarColetor();
                        break;
                }
            }
        }

        /// <summary>
        /// Responsável por associar o coletor conectado ao registro do coletor selecionado na base de dados
        /// </summary>
        private void AssociarColetor()
        {
            // Caso o equipamento conectado não seja reconhecido, o usuário não poderá
            // seguir nesse processo
            Model.Coletor coletor = (Model.Coletor)this.coletorBindingSource.Current;
            // An empty Dispositivo means no device is connected; associating or adding needs the
            // connected device's identity.
            if (Classes.Constantes.ControladoraRapi.Dispositivo == "")
            {
                MessageBox.Show("Desculpe, isso não será possível. \n\rColetor  não encontrado. Por favor, conecte um dispositivo.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Checked after the device test, so with no device the user sees the connection
            // message even when nothing is selected.
            if (coletor == null)
            {
                MessageBox.Show("Nenhum coletor selecionado!");
                return;
            }

            // No is the default button so pressing Enter does not rebind the device by accident.
            if (MessageBox.Show("Prosseguir com esta operação passará a identificar o coletor conectado como " + coletor.ApelidoDispositivo + "\r\nDeseja continuar?", "CUIDADO!",
                MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    FirebirdSql.Data.FirebirdClient.FbParameter fb1 = new FirebirdSql.Data.FirebirdClient.FbParameter("@OLDREG", coletor.Registro);
                    // The new registration key comes from the connected device and replaces the
                    // selected record's key inside the procedure.
                    FirebirdSql.Data.FirebirdClient.FbParameter fb2 = new FirebirdSql.Data.FirebirdClient.FbParameter("@NEWREG", Utils12.Statics.chaveColetor);
                    FirebirdSql.Data.FirebirdClient.FbParameter fb3 = new FirebirdSql.Data.FirebirdClient.FbParameter("@LOCAL", Environment.MachineName);

                    FirebirdSql.Data.FirebirdClient.FbParameter[] fbpm = { fb1, fb2, fb3 };

                    ControladoraBancoFirebird.ExecuteProcedure("IS$ASSOCIARCOLETOR", fbpm);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Ops!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                    {
                    // Atualizando número de coletores utilizado em Settings.
                    Settings.QtdColetoresUtilizado = (int.Parse(Settings.QtdColetoresUtilizado) + 1).ToString();

                    Classes.Constantes.ControladoraRapi.SetaColetorConectado();
                    // The finally block runs even when the procedure threw, so after a failed
                    // association the in-use count is still raised by one, the connected-device
                    // state is refreshed and the list is reloaded.
                    this.BuscarColetor(true);
                }
                
                // Only reached if the finally block finished without throwing; the label shows the
                // count already incremented above.
                Classes.Constantes.form.LblQtdCadastrado.Text = Settings.QtdColetoresUtilizado.ToString();
            }
        }

        /// <summary>
        /// Método responsável por chamar a caixa de configuração para que seja possível cadastrar o coletor
        /// que está conectado.
        /// </summary>
        private void AdicionarColetor()
        {
            // Caso o equipamento conectado não seja reconhecido, o usuário não poderá
            // cadastrar o mesmo
            if (Classes.Constantes.ControladoraRapi.Dispositivo == "")
            {
                MessageBox.Show("Desculpe, isso não será possível. \n\rColetor  não encontrado. Por favor, conecte um dispositivo.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The window is recreated only after it has been disposed; an open instance is reused
            // and just refilled.
            if (this.formConfigColetor == null || this.formConfigColetor.IsDisposed)
                this.formConfigColetor = new FormConfigColetor();
            else
                formConfigColetor.Show();

            this.formConfigColetor.TxtDispositivo.Text = Classes.Constantes.ControladoraRapi.Dispositivo;
            this.formConfigColetor.TxtRegistro.Text = Statics.chaveColetor;

            this.formConfigColetor.MdiParent = this.form.MdiParent;
            this.formConfigColetor.TopMost = true;
            this.formConfigColetor.Show();
            // The handler is attached on every call, so reusing an open window adds another
            // subscription and the list is reloaded once per call made when it closes.
            this.formConfigColetor.FormClosed += new FormClosedEventHandler(formConfigColetor_FormClosed);
        }

        /// <summary>
        /// Responsável por fazer a buscada dos coletores cadastrados na base de dados.
        /// </summary>
        /// <param name="inicial">Responsável por informar se é a pesquisa inicial. Como a pesquisa inicial vai ser quando abrir
        /// a janela, este parâmetro vai entrar como verdadeiro para que não apareça a mensagem informando a qtd de registros localizados.</param>
        private void BuscarColetor(bool inicial)
        {
            // Single quotes are doubled so the search text stays inside the string literal passed
            // to IS$GETCOLETORES; the text is upper-cased before being sent.
            string sql = "SELECT ID, DISPOSITIVO, VERSAOWIN, PASTA, REG, APELIDO FROM IS$GETCOLETORES('" + txtBusca.Text.ToUpper().Replace("'", "''") + "')";

            try
            {
                var dr = ControladoraBancoFirebird.ExecuteQuery(sql, false);
                if (dr == null)
                {
                    Utils12.Classes.TraceLog.Trace("Fala ao realizar a consulta de coletores: " + sql);
                    return;
                }

                if (dr.HasRows)
                {
                    List<Model.Coletor> lstColetor = new List<Model.Coletor>();
                    try
                    {
                        while (dr.Read())
                        {
                            Model.Coletor coletor = new Model.Coletor();
                            coletor.Id = dr.GetString(0);
                            coletor.NomeDispositivo = dr.GetString(1);
                            coletor.PlataformaDispositivo = dr.GetString(2);
                            coletor.Pasta = new Model.PastaColetor();
                            coletor.Pasta.Caminho = dr.GetString(3);
                            coletor.Registro = dr.GetString(4);
                            coletor.ApelidoDispositivo = dr.GetString(5);
                            lstColetor.Add(coletor);
                        }
                    }
                    catch { }

                    // Replacing the DataSource resets the grid position, so Current afterwards
                    // refers to the first row.
                    coletorBindingSource.DataSource = lstColetor;
                    if (!inicial)
                    {
                        if (lstColetor.Count == 0)
                            MessageBox.Show("Nenhum resultado foi encontrado!");
                        else
                            MessageBox.Show(@"Foram encontrado " + lstColetor.Count + " registros!");
                    }
                }
                else
                {
                    if (!inicial)
                        MessageBox.Show("Nenhum resultado foi encontrado!");
                    // With no rows the list is emptied, so Edit, Delete and Associate then hit
                    // their null-selection checks.
                    coletorBindingSource.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Responsável por abrir a caixa de configuração para editar o coletor selecionado na grade.
        /// </summary>
        private void EditarColetor()
        {
            if (this.coletorBindingSource.Current == null)
            {
                MessageBox.Show("Nenhum coletor selecionado!");
                return;
            }
            // An open window is closed and recreated so it edits the currently selected row.
            if (this.formConfigColetor != null && !this.formConfigColetor.IsDisposed)
                formConfigColetor.Close();
            this.formConfigColetor = new FormConfigColetor((Model.Coletor)this.coletorBindingSource.Current);

            this.formConfigColetor.MaximizeBox = false;
            this.formConfigColetor.MinimizeBox = false;
            this.formConfigColetor.StartPosition = FormStartPosition.CenterScreen;
            this.formConfigColetor.WindowState = FormWindowState.Normal;
            this.formConfigColetor.Show();
            // Deactivate fires whenever the window loses focus, so the list is reloaded each time
            // the user leaves it, and each call adds one more handler.
            this.formConfigColetor.Deactivate += new EventHandler(this.formConfigColetor_Deactivate);
        }

        /// <summary>
        /// Evento gerado quando o formConfigColetor for desativado; atualiza a lista de coletores.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formConfigColetor_Deactivate(object sender, EventArgs e)
        {
            this.BuscarColetor(true);
        }

        /// <summary>
        /// Responsável por executar a instrução SQL e remover o coletor que foi selecionado
        /// </summary>
        private void DeletarColetor()
        {
            if (this.coletorBindingSource.Current == null)
            {
                MessageBox.Show("Nenhum coletor selecionado!");
                return;
            }

            // Cancel or closing the dialog aborts; only OK continues to the delete.
            if (MessageBox.Show("Deseja excluir o caminho selecionado?", "Excluir", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            // An empty Id means the record was never saved, so there is nothing to delete in the
            // database.
            if (((Model.Coletor)this.coletorBindingSource.Current).Id != "")
            {
                // The Id is concatenated straight into the statement without quotes, so it must be
                // a bare numeric literal for the procedure call to parse.
                string sql = "EXECUTE PROCEDURE IS$DELETEFROMCOETORES(" + ((Model.Coletor)this.coletorBindingSource.Current).Id + ")";
                Utils12.Classes.TraceLog.Trace(sql);
                try
                {
                    ControladoraBancoFirebird.ExecuteNonQuery(sql);
                    // Atualizando o numero de coletores utilizados na base.
                    Settings.QtdColetoresUtilizado = (int.Parse(Settings.QtdColetoresUtilizado) - 1).ToString();
                    Classes.Constantes.form.LblQtdCadastrado.Text = Settings.QtdColetoresUtilizado.ToString();

                    MessageBox.Show("Registro excluído!");
                    Utils12.Classes.TraceLog.Trace("Registro coletor excluído!");
                    // Removing the item locally avoids a full reload; the grid stays in sync only
                    // while the database delete and this list agree.
                    this.coletorBindingSource.RemoveCurrent();
                }
                catch
                {
                    // Current is read again here; it still points at the same item because
                    // RemoveCurrent is the last call in the try and is skipped when anything
                    // before it throws.
                    MessageBox.Show("Erro ao tentar excluir o coletor: " + ((Model.Coletor)this.coletorBindingSource.Current).NomeDispositivo + "\nVerifique o Log para mais detalhes.");
                    Utils12.Classes.TraceLog.Trace("Erro ao tentar excluir o coletor: " + ((Model.Coletor)this.coletorBindingSource.Current).NomeDispositivo);
                }
            }
        }
    }
}
