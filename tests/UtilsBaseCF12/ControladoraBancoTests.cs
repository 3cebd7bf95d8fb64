/*
 * Exercises the static SQLite controller, which holds its connection in static state and so runs
 * in the Statics collection. Connecting to a missing path creates the file with a produtos table.
 * Parameterized inserts and queries round-trip, a DATE value comes back intact under a month-first
 * culture, and failed batches and empty queries answer false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;
using UtilsBaseCF12.CtrlBanco;
using Xunit;

namespace Tests.UtilsBaseCF12
{
    [Collection("Statics")]
    public class ControladoraBancoTests
    {
        [Fact]
        public void FirstRunCreatesProdDbThenInsertsAndReadsBack()
        {
            string banco = Path.Combine(TestDirs.New(), "prod.s3db");

            Assert.True(ControladoraBanco.ConectaBancoUltralite(banco));
            Assert.True(File.Exists(banco));

            Assert.True(ControladoraBanco.ExecuteNonQuery("INSERT INTO produtos (EAN, DESCR, PRECO) VALUES (@ean, @descr, @preco)",
                new object[] { new SQLiteParameter("@ean", "7891234567895"), new SQLiteParameter("@descr", "ARROZ"), new SQLiteParameter("@preco", 12.5m) }));

            Hashtable rows = new Hashtable();
            // The Hashtable gets one entry per row, with rows[0] as the first, and each entry is a
            // list of that row's column values in SELECT order.
            Assert.True(ControladoraBanco.ExecuteQuery("SELECT EAN, DESCR FROM produtos", rows));
            List<object> row = (List<object>)rows[0];
            Assert.Equal("7891234567895", row[0]);
            Assert.Equal("ARROZ", row[1]);

            // A DATE column reads back as the same day under a month-first culture.
            Assert.True(ControladoraBanco.ExecuteNonQuery("UPDATE produtos SET ATUALIZADO = '2023-05-07 14:30:00'"));
            // Culture is set per thread, so the old one is saved and put back in finally to keep
            // en-US from leaking into later tests.
            CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            rows.Clear();
            try { Assert.True(ControladoraBanco.ExecuteQuery("SELECT ATUALIZADO FROM produtos", rows)); }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
            // The stored 14:30 does not come back: the value must equal midnight of 7 May 2023.
            Assert.Equal(new DateTime(2023, 5, 7), ((List<object>)rows[0])[0]);
        }

        [Fact]
        public void BatchWithAFailingStatementWritesNothing()
        {
            Assert.True(ControladoraBanco.ConectaBancoUltralite(Path.Combine(TestDirs.New(), "prod.s3db")));
            Assert.False(ControladoraBanco.ExecuteNonQuery(new List<string> {
                "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'ARROZ')", "INSERT INTO produtos (EAN, DESCR) VALUES ('1', 'FEIJAO')" }));
            // The duplicate EAN '1' fails the second insert and the first is discarded with it, so
            // the table has no rows.
            Assert.False(ControladoraBanco.ExecuteQuery("SELECT EAN FROM produtos", new Hashtable()));
        }

        [Fact]
        public void QueryWithNoRowsAnswersFalse()
        {
            Assert.True(ControladoraBanco.ConectaBancoUltralite(Path.Combine(TestDirs.New(), "prod.s3db")));
            Hashtable rows = new Hashtable();
            // On a fresh database this SELECT answers false and adds nothing to rows.
            Assert.False(ControladoraBanco.ExecuteQuery("SELECT * FROM USERS", rows));
            Assert.Empty(rows);
        }
    }
}
