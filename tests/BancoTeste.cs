using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using Utils12;
using Utils12.Classes.Banco;

namespace Tests
{
    /// <summary>
    /// The Firebird test database made by tests/firebird-db.sh (127.0.0.1, never the code's default
    /// address): FB_TEST_DATABASE / FB_TEST_PASSWORD, else the defaults below.
    /// </summary>
    public static class BancoTeste
    {
        public static readonly string Banco = Environment.GetEnvironmentVariable("FB_TEST_DATABASE") ?? "127.0.0.1:/tmp/cysavo-test.fdb";
        public static readonly string Senha = Environment.GetEnvironmentVariable("FB_TEST_PASSWORD") ?? SenhaSysdba();

        public static string ConnectionString
        {
            get { return "User=SYSDBA;Password=" + Senha + ";Database=" + Banco + ";Port=3050;Dialect=3;Charset=WIN1252;Pooling=false"; }
        }

        /// <summary>
        /// Points 005's Settings at the test database the way the program does: writes a
        /// settings.ini in a fresh folder (also Statics.pastaDesktop), makes it Settings.Arquivo and runs Settings.loadConfigs.
        /// Returns that folder (with a trailing separator).
        /// </summary>
        public static string ConfiguraSettings()
        {
            string dir = TestDirs.New() + Path.DirectorySeparatorChar;
            Statics.pastaDesktop = dir;
            File.WriteAllLines(dir + "settings.ini", new[] {
                "banco=" + Banco, "portaBanco=3050", "userBanco=SYSDBA", "passBanco=" + Senha,
                "empresa=1", "pastaArquivo=" + dir + "coletas/" });
            Settings.Arquivo = dir + "settings.ini";
            ControladoraBancoFirebird.FechaConexao();
            Settings.loadConfigs();
            return dir;
        }

        /// <summary>Runs one statement on its own connection; values go in as @p0, @p1, ...</summary>
        public static void Executa(string sql, params object[] valores)
        {
            Comando(sql, valores, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>The first column of the first row of a query with @p0, @p1... parameters.</summary>
        public static object Valor(string sql, params object[] valores)
        {
            return Comando(sql, valores, cmd => cmd.ExecuteScalar());
        }

        /// <summary>The rows of a query with @p0, @p1... parameters, each as its column values.</summary>
        public static List<object[]> Linhas(string sql, params object[] valores)
        {
            return Comando(sql, valores, cmd => LinhasDe(cmd.ExecuteReader()));
        }

        /// <summary>Every row a reader gives (Firebird or SQLite), each as its column values.</summary>
        public static List<object[]> LinhasDe(IDataReader r)
        {
            var linhas = new List<object[]>();
            using (r)
                while (r.Read())
                {
                    var linha = new object[r.FieldCount];
                    r.GetValues(linha);
                    linhas.Add(linha);
                }
            return linhas;
        }

        private static T Comando<T>(string sql, object[] valores, Func<FbCommand, T> executa)
        {
            using (var con = new FbConnection(ConnectionString))
            {
                con.Open();
                using (var cmd = new FbCommand(sql, con))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                    return executa(cmd);
                }
            }
        }

        private static string SenhaSysdba()
        {
            foreach (string linha in File.ReadAllLines("/etc/firebird/3.0/SYSDBA.password"))
                if (linha.StartsWith("ISC_PASSWORD="))
                    return linha.Substring("ISC_PASSWORD=".Length).Trim('"');
            return "masterkey";
        }
    }
}
