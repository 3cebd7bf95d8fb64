/*
 * Checks that the instance-based SQLite controller keeps nothing from a batch in which one
 * statement fails, whether the batch reports the failure by returning false or by throwing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Utils12.Classes.Banco;
using Xunit;

namespace Tests.Utils12Tests
{
    public class ControladoraBancoUltraliteTests
    {
        [Fact]
        public void LoteComUmComandoQueFalhaNaoGravaNada()
        {
            string banco = Path.Combine(TestDirs.New(), "prod.s3db");
            SQLiteConnection.CreateFile(banco);
            var db = new ControladoraBancoUltralite();
            Assert.True(db.ConectaBancoUltralite(banco));
            Assert.True(db.ExecuteNonQuery("CREATE TABLE produtos (EAN VARCHAR(30) NOT NULL PRIMARY KEY, DESCR VARCHAR(30))"));

            // Both inserts use EAN '1', the primary key, so the second one fails. The query below
            // returning false shows that the first insert was dropped too.
            Assert.False(db.ExecuteNonQuery(new List<string> {
                "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'ARROZ')", "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'FEIJAO')" }));
            Assert.False(db.ExecuteQuery("SELECT EAN FROM produtos", new Hashtable(), false));

            Assert.ThrowsAny<System.Exception>(() => db.ExecuteBlockNonQuery(new List<string> {
                "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'ARROZ')", "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'FEIJAO')" }));
            Assert.True(db.ExecuteNonQuery("INSERT INTO produtos (EAN, DESCR) VALUES ('2', 'OLEO')"));
            Hashtable linhas = new Hashtable();
            Assert.True(db.ExecuteQuery("SELECT EAN FROM produtos", linhas, false));
            // Entry 0 is the first row's list of column values. After the throwing block it holds
            // only the later '2' row.
            Assert.Equal("2", ((List<object>)linhas[0])[0]);
            Assert.Single(linhas);
            db.FechaConexaoBanco();
        }
    }
}
