/*
 * Drives a login form from a mediator. On construction it wires the form's buttons and password
 * box, loads every user from the local database into a list, and shows one user name at a time.
 * The field i is the shared cursor into that list: next and prior move it, TesteIndex keeps the
 * arrow buttons in step with it, and login checks the typed password against the user at i. The
 * password is MD5-hashed into uppercase hex and compared with the stored code. On a match the user
 * id goes to Statics and the main form starts behind a splash screen.
 */
using System;
using System.Windows.Forms;
using UtilsBaseCF12.Classes;
using UtilsBaseCF12;
using UtilsBaseCF12.CtrlBanco;
using UtilsBaseCF12.Forms;
using System.Threading;
using CysaVoCol.Classes;
using Utils12.Classes;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using System.Text;


namespace CysaVoCol.Forms.MediatorsForms
{
    public class MediatorLogin : Mediator
    {
        FormLogin form;
        List<User> users;
        /// <summary>
        /// Index of the user currently shown; it starts at 0, so the first loaded user is displayed
        /// first.
        /// </summary>
        int i = 0;
        public MediatorLogin(FormLogin f) : base(f)
        {
            this.form = f;
            InitializeComponents();
        }

        private void InitializeComponents()

        {
            // Enter in the password box submits, and the same handler drops any non-digit
            // keystroke.
            form.TxtSenha.KeyPress += new KeyPressEventHandler(BtnEntrar_KeyPress);
            //Testa o Entery antes de entrar
            form.TxtSenha.Focus();
            //Pega os usuários do banco de dados
            GetUsers();
            //Botão de entrar
            form.BtnEntrar.Click += new EventHandler(BtnEntrar_Click);
            //Teste do entra pelo botão
            form.BtnEntrar.KeyPress += new KeyPressEventHandler(BtnEntrar_KeyPress);
            //cliques nos botões de next e prior de users
            form.BtnPrior.Click += new EventHandler(BtnPrior_Click);
            form.BtnNext.Click += new EventHandler(BtnNext_Click);
            //Botão de Sair
            form.BtnSair.Click += new EventHandler(BtnSair_Click);
        }

        private void BtnSair_Click(object sender, EventArgs e)
        {
            // Kill ends the process at once, skipping the normal form closing that
            // Application.Exit would run.
            System.Diagnostics.Process.GetCurrentProcess().Kill(); 
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            // The null check covers a failed or empty load; with 3 users the cursor stops at index
            // 2.
            if (users != null && i < users.Count - 1)
            {
                i++;
                form.LblUser.Text = users[i].Nome;
                TesteIndex();
            }
        }

        private void BtnPrior_Click(object sender, EventArgs e)
        {
            // No null check is needed here because i only rises above 0 after users has been
            // filled.
            if (i > 0)
            {
                i--;
                form.LblUser.Text = users[i].Nome;

                TesteIndex();
            }
        }

        private void GetUsers()
        {
            Hashtable result = new Hashtable();
            try
            {
                // Each result entry's value is read as a list whose positions 0, 1 and 2 follow
                // the selected columns id, nome and code.
                ControladoraBanco.ExecuteQuery("Select id,nome,code from users", result);
                if (result.Count > 0)
                {
                    users = new List<User>();

                    // Users are added in Hashtable enumeration order, which need not match query
                    // row order; this sets the order that next and prior walk through.
                    foreach (DictionaryEntry d in result)
                    {
                        User u = new User();
                        u.Id = (long)((List<Object>)result[d.Key])[0];
                        u.Nome = ((List<Object>)result[d.Key])[1].ToString();
                        u.Code = ((List<Object>)result[d.Key])[2].ToString();
                        users.Add(u);
                    }
                    form.LblUser.Text = users[i].Nome;

                    TesteIndex();
                }
                else
                {
                    form.LblUser.Text = "Sem usuários...";

                }
            }
            catch (Exception ex)
            {
                Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);
                form.LblUser.Text = "Sem usuários...";
                // Any failure while loading disables login and navigation, leaving only the exit
                // button usable.
                form.BtnEntrar.Enabled = form.BtnNext.Enabled = form.BtnPrior.Enabled = false;
                MessageBox.Show("É precisso atualizar o banco do coletor no desktop!", "Atualize!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

        }

        private void TesteIndex()
        {
            form.BtnPrior.Enabled = i > 0;
            // Example: with 3 users and i at 2, 2 > 2 is false, so next is disabled while prior
            // stays enabled.
            form.BtnNext.Enabled = users.Count - 1 > i;
            form.TxtSenha.Focus();
        }

        private void BtnEntrar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is carriage return (Enter). Other keys pass only if numeric or control,
            // so backspace still works and letters never reach the text box.
            if (e.KeyChar == (char)13)
                BtnEntrar_Click(form.BtnEntrar, new EventArgs());
            else
                if (char.IsNumber(e.KeyChar) || char.IsControl(e.KeyChar))
                {
                }
                else
                {
                    e.Handled = true;
                }
        }

        private void BtnEntrar_Click(object sender, EventArgs e)
        {
            MD5 md5Hash = MD5.Create();
            if (form.TxtSenha.Text != "")
            {
                byte[] bytes = Encoding.ASCII.GetBytes(form.TxtSenha.Text);
                byte[] hash = md5Hash.ComputeHash(bytes);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // Each hash byte becomes two uppercase hex digits, so the 16-byte MD5 hash
                    // gives a 32-character string; for example, byte 0x0A becomes "0A".
                    sb.Append(hash[i].ToString("X2"));
                }
                try
                {
                    // Here i is the field again, because the loop variable of the same name is
                    // scoped to the for loop, so the check is against the user currently shown.
                    if (users!= null && users[i].Code == sb.ToString())
                    {
                        Statics.userid = users[i].Id.ToString();
                        form.Visible = false;
                        form.Enabled = false;
                        Constantes.splashScreen = new SplashScreen();
                        Constantes.splashScreen.Show();
                        Constantes.splashScreen.ShowProgress(0);
                        // DoEvents lets the splash screen paint before the main form is built on
                        // this same thread.
                        Application.DoEvents();
                        Thread.Sleep(150);
                        new FormPrincipal();
                    }
                    else
                    {
                        MessageBox.Show("Senha incorreta ou banco de dados desatualizado.\nConsulte o gestor de dados!", "OPA!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        form.TxtSenha.Text = "";
                        form.TxtSenha.Focus();
                    }
                }
                catch (Exception ex)
                {
                    Statics.Log.EscreveLog(ex.Message + "\n" + ex.StackTrace);

                    MessageBox.Show("Ocorreu um erro Inesperado!\nContate o suporte!" + ex.Message, "ERRO!", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    // An unexpected error during login ends the application after it is logged and
                    // shown.
                    Application.Exit();
                }
            }
            else
            {
                // An empty password does nothing beyond returning focus to the box.
                form.TxtSenha.Focus();
            }

        }
    }
}
