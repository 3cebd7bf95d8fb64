/*
 * Checks that rebuilding the collector's users table copies only active collector users from the
 * test database into a new prod.s3db, with each password stored as CODE.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Utils12;
using Utils12.Classes.Banco;
using Xunit;

namespace Tests.Utils12Tests
{
    [Collection("Statics")]
    public class MetaBancoColetorTests
    {
        [Fact]
        public void AtualizaUsersCriaTabelaECopiaUsuariosAtivos()
        {
            string dir = BancoTeste.ConfiguraSettings();
            Directory.CreateDirectory(dir + "tempbd");
            SQLiteConnection.CreateFile(dir + "tempbd/prod.s3db");
            // A tick-based id keeps these rows from clashing with rows left by earlier runs. The
            // values id and id+1 give one active user and one inactive user.
            long id = DateTime.Now.Ticks % 1000000000L;
            // The apostrophe and the accent check that the name reaches USERS unchanged.
            BancoTeste.Executa("INSERT INTO USUARIO_COLETOR (ID, NOME, PASS, ATIVO) VALUES (@p0, @p1, @p2, 1)", id, "D'Ávila", "a1b2");
            BancoTeste.Executa("INSERT INTO USUARIO_COLETOR (ID, NOME, PASS, ATIVO) VALUES (@p0, @p1, @p2, 0)", id + 1, "Inativo", "x");

            Assert.True(MetaBancoColetor.AtualizaEstrutura("users"));

            using (var con = new SQLiteConnection("Data Source=" + dir + "tempbd/prod.s3db"))
            {
                con.Open();
                var cmd = new SQLiteCommand("SELECT CODE, NOME FROM USERS WHERE ID = @id", con);
                cmd.Parameters.AddWithValue("@id", id);
                using (var r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal("a1b2", r.GetString(0));
                    Assert.Equal("D'Ávila", r.GetString(1));
                }
                cmd.Parameters["@id"].Value = id + 1;
                // The inactive user must not be copied.
                Assert.Null(cmd.ExecuteScalar());
            }
        }
    }
}
