/*
 * GetEmpresaPadrao returns Settings.Empresa cast to long. GetEmpresas runs one Firebird query
 * through ControladoraBancoFirebird and maps each row to an Empresa by column position. On any
 * exception it logs the message through TraceLog and returns the rows read up to that point.
 */
using System;
using System.Collections.Generic;
using Model;
using Utils12.Classes;
using Utils12.Classes.Banco;
using FirebirdSql.Data.FirebirdClient;

namespace Utils12.ServiceModel
{
    /// <summary>
    /// Reads the companies from Firebird (GETEMPRESAS) and gives the company this desktop works
    /// for.
    /// </summary>
    public static class EmpresaModel
    {
        /// <summary>
        /// The company set in the settings file (empresa=).
        /// </summary>
        public static long GetEmpresaPadrao()
        {
            return (long)Settings.Empresa;
        }

        public static List<Empresa> GetEmpresas()
        {
            List<Empresa> lista = new List<Empresa>();
            try
            {
                // The column order in this SELECT must match the indexes 0–9 read below.
                FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT ID, FANTASIA, CDAG, NOME, DOC, DATALIM, CODSISCTB, IPSERVIDOR, IPSUPERVISOR, MULTIDEPOSITO FROM GETEMPRESAS", false);
                while (reader.Read())
                {
                    Empresa e = new Empresa();
                    // ID is read without a NULL check; a NULL or non-numeric ID throws and ends
                    // the loop through the catch.
                    e.id = reader.GetDouble(0);
                    // NULL columns become "", 0 or DateTime.MinValue, so callers cannot tell NULL
                    // from a real empty or zero value.
                    e.fantasia = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    e.cdag = reader.IsDBNull(2) ? 0 : reader.GetDouble(2);
                    e.nome = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    e.doc = reader.IsDBNull(4) ? "" : reader.GetString(4);
                    e.datalim = reader.IsDBNull(5) ? DateTime.MinValue : reader.GetDateTime(5);
                    e.codsisctb = reader.IsDBNull(6) ? 0 : reader.GetInt32(6);
                    e.ipservidor = reader.IsDBNull(7) ? "" : reader.GetString(7);
                    e.ipsupervisor = reader.IsDBNull(8) ? "" : reader.GetString(8);
                    e.multideposito = reader.IsDBNull(9) ? 0 : reader.GetInt32(9);
                    lista.Add(e);
                }
                reader.Dispose();
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown; if the third row fails, the
                // caller gets a list with the first two.
                TraceLog.Trace("GetEmpresas: " + ex.Message);
            }
            return lista;
        }
    }
}
