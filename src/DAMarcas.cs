/*
 * Static data-access calls for Marca records, following the same command, reader and wrapper
 * pattern as the article calls. Reads run in a ConnectionWrapper and writes in a
 * TransactionWrapper committed after the returned row is read, each optionally joined to a
 * caller's connection or transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;
using Telnotra.Data;
using Telnotra.Data.Commands;
using Telnotra.Data.Wrappers;

namespace Evlatia.DataLibrary.Data
{
  public class DAMarcas
  {
    /// <summary>
    /// Reads only the first row of Marcas.ObtenerPorId and returns null when there is none.
    /// </summary>
    public static Marca ObtenerPorId(uint id, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Marcas.ObtenerPorId");
      cmd["P_ID"] = id;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          if (dr.Read())
            return new Marca(dr);
        }
      }
      return null;
    }

    /// <summary>
    /// Status goes through StatusHelper, and pagina and registros are forwarded unchanged, both
    /// defaulting to 0.
    /// </summary>
    public static Marcas Obtener(Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Marcas.Obtener");
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Marcas(dr);
        }
      }
    }

    /// <summary>
    /// Returns the row sent back by Marcas.Guardar, or null when none comes back; the commit runs
    /// in both cases.
    /// </summary>
    public static Marca Guardar(uint id, String nombre, Status status, uint usuario, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Marcas.Guardar");
      cmd["P_Id"] = id;
      cmd["P_Nombre"] = nombre;
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Usuario"] = usuario;

      Marca retVal = null;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
            retVal = new Marca(dr);
        }
        tWrapper.Commit();
      }
      return retVal;
    }

    /// <summary>
    /// Uses the same command as the overload above, fed from registro with ModificadoPor as the
    /// user, and returns true only when a row came back.
    /// </summary>
    public static Boolean Guardar(ref Marca registro, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Marcas.Guardar");
      cmd["P_Id"] = registro.Id;
      cmd["P_Nombre"] = registro.Nombre;
      cmd["P_CveStatus"] = StatusHelper.ToString(registro.Status);
      cmd["P_Usuario"] = registro.ModificadoPor;

      Boolean retVal = false;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
          {
            // Loads the returned row into the caller's existing object.
            registro.Extract(dr);
            retVal = true;
          }
        }
        tWrapper.Commit();
      }
      return retVal;
    }

    /// <summary>
    /// Passes only the id and user to Marcas.Cancelar; like Guardar, it commits whether or not a
    /// row is returned.
    /// </summary>
    public static Marca Cancelar(uint id, uint idUsuario, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Marcas.Cancelar");
      cmd["P_Id"] = id;
      cmd["P_Usuario"] = idUsuario;

      Marca retVal = null;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
            retVal = new Marca(dr);
        }
        tWrapper.Commit();
      }
      return retVal;
    }

  }
}
