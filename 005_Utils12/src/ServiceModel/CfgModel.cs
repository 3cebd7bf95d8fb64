/*
 * Looks up one value by numeric id in the CONFIGURACAO table through the Firebird controller. Any
 * exception, or no matching row, yields an empty string.
 */
using System.ServiceModel;
using Model;
using System.Data;
using Utils12.Classes.Banco;
using System.Globalization;

namespace Utils12.ServiceModel
{
    public static class CfgModel
    {
        public static string getCfgs(double id)
        {
            string str = "";

            try
            {
                // Invariant formatting keeps a "." separator, so 3.5 becomes "3.5" on any culture.
                using (FirebirdSql.Data.FirebirdClient.FbDataReader sdr = ControladoraBancoFirebird.ExecuteQuery("SELECT VALOR FROM CONFIGURACAO WHERE ID = " + id.ToString(CultureInfo.InvariantCulture), false))
                {
                    if (sdr.HasRows)
                    {
                        // If several rows match, the last one read wins.
                        while (sdr.Read())
                            str = sdr.GetString(0);

                    }
                }
            }
            catch
            { }

            return str;
        }
    }
}
