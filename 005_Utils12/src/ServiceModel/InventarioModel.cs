/*
 * Reads open inventories, those with STATUS = 1, from Firebird and attaches each one's item list
 * from a second procedure call. Any database failure in either query makes GetAllInventarios
 * return null instead of a partial list. Each successful call is reported through Emodel.OnChanged
 * and TraceLog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using Model;
using System.Xml.Serialization;
using Utils12.Classes;
using Utils12.Classes.Banco;
using System.Net.NetworkInformation;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using Utils12.Classes.Coletor;
using System.Windows.Forms;
using System.Diagnostics;

namespace Utils12.ServiceModel
{
  public static class InventarioModel
  {
    public static List<ListaInventario> GetAllInventarios(long loja)
    {
      List<ListaInventario> lista = new List<ListaInventario>();

      try
      {

        using (FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT ID, DESCRICAO, USUARIO, EMPRESA, STATUS, DSTATUS FROM IS$GETINVENTARIOS WHERE STATUS = 1", false))
        if (reader.HasRows)
        {
          while (reader.Read())
          {
            ListaInventario inv = new ListaInventario();
            // The database id is stored negated, e.g. 42 becomes -42; Math.Abs recovers 42 for the
            // item query, and each item's idnota is set back to -42.
            inv.id = reader.GetInt64(0) * -1;
            inv.nome = reader.GetString(1);
            inv.itens = GetItensInventario(Math.Abs(inv.id));
            if (inv.itens == null)
              return null;
            inv.status = reader.GetString(4) == "1" ? false : true;
            lista.Add(inv);
          }
        }
        Emodel.OnChanged("GetAllInventarios(" + Settings.Empresa + "): ");
        TraceLog.Trace("GetAllInventarios(" + Settings.Empresa + "): ");
        
      }
      catch
      {
        return null;
      }
      return lista;
    }

    public static List<Item> GetItensInventario(long id)
    {
      List<Item> lista = new List<Item>();
      try
      {
        // The id is concatenated into the procedure call; being a long, it can only add digits and
        // a minus sign.
        using (FbDataReader reader = ControladoraBancoFirebird.ExecuteQuery("SELECT ID, EAN, DESCRICAO FROM IS$GETITENSINVENTARIO(" + id + ")", false))
        if (reader.HasRows)
        {
          while (reader.Read())
          {
            Item item = new Item();
            item.id = reader.GetDouble(0);
            item.idnota = id * -1;
            item.ean = reader.GetString(1);
            item.descricao = reader.GetString(2);
            lista.Add(item);
          }
        }

        // List ToString gives the type name, so the message records the id but not the items.
        Emodel.OnChanged("GetItensInventario(" + id + "): " + lista.ToString());
        TraceLog.Trace("GetItensInventario(" + id + "): " + lista.ToString());
      }
      catch
      {
        return null;
      }
      return lista;
    }


  }
}
