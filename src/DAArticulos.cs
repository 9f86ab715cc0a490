/*
 * Static data-access calls for articles, their price and discount views, their web text and the
 * TablaClasificaciones table. Most methods take a named command from CommandsHelper, set its P_
 * parameters, run it through SqlHelper and build entities from the returned reader. Enum filters
 * go through the helper ToString converters first. Reads run inside a ConnectionWrapper and writes
 * inside a TransactionWrapper that is committed after the returned row is read. Both wrappers get
 * Globales.ConnectionString plus any connection or transaction the caller passes. ObtenerPorId and
 * ObtenerConPrecioPolitica make a second call to DACaracteristicas once their own reader has been
 * disposed.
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
  public class DAArticulos
  {
    public static Articulo ObtenerPorId(uint id, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerPorId");
      cmd["P_ID"] = id;
      Articulo retVal = null;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          if (dr.Read())
            retVal = new Articulo(dr);
        }
        // Runs only after the reader's using block has disposed it, so the second command is not
        // issued while the first reader is still open. The caller's conexion is passed as
        // received, which may be null.
        if (retVal != null)
          retVal.Caracteristicas = DACaracteristicas.ObtenerPorArticulo(id, Status.Todos, conexion: conexion);
      }
      return retVal;
    }

    /// <summary>
    /// Filter overload: each argument maps one-to-one onto a P_ parameter of Articulos.Obtener, and
    /// pagina and registros are forwarded unchanged, defaulting to 0. Unlike the Articulo overload
    /// below, it sets no P_ClaveGenesys value.
    /// </summary>
    public static Articulos Obtener(uint idmarca, uint idlinea, uint idextension, uint idcaracteristica, string modelo, string modeloProveedor, string caracteristica, Logical descontinuado, Logical liquidacion, TipoArticulo tipo, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Obtener");
      cmd["P_IdMarca"] = idmarca;
      cmd["P_IdLinea"] = idlinea;
      cmd["P_IdExtension"] = idextension;
      cmd["P_Modelo"] = modelo;
      cmd["P_ModeloProveedor"] = modeloProveedor;
      cmd["P_IdCaracteristica"] = idcaracteristica;
      cmd["P_Caracteristica"] = caracteristica;
      cmd["P_CveDescontinuado"] = LogicalHelper.ToString(descontinuado);
      cmd["P_CveLiquidacion"] = LogicalHelper.ToString(liquidacion);
      cmd["P_CveTipo"] = TipoArticuloHelper.ToString(tipo);
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Uses the same command as the overload above, with the filters read from the properties of
    /// opciones. opciones must not be null, since its members are read before anything else runs.
    /// </summary>
    public static Articulos Obtener(Articulo opciones, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Obtener");
      cmd["P_IdMarca"] = opciones.IdMarca;
      cmd["P_IdLinea"] = opciones.IdLinea;
      cmd["P_IdExtension"] = opciones.IdExtension;
      cmd["P_Modelo"] = opciones.Modelo;
      cmd["P_ModeloProveedor"] = opciones.ModeloProveedor;
      cmd["P_ClaveGenesys"] = opciones.ClaveGenesys;
      cmd["P_IdCaracteristica"] = opciones.IdCaracteristica;
      cmd["P_Caracteristica"] = opciones.Caracteristica;
      cmd["P_CveDescontinuado"] = LogicalHelper.ToString(opciones.Descontinuado);
      cmd["P_CveLiquidacion"] = LogicalHelper.ToString(opciones.Liquidacion);
      cmd["P_CveTipo"] = TipoArticuloHelper.ToString(opciones.Tipo);
      cmd["P_CveStatus"] = StatusHelper.ToString(opciones.Status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;

      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Builds an Articulos collection straight from the reader of Articulos.ObtenerPorPaquete for
    /// the given idDescuento.
    /// </summary>
    public static Articulos ObtenerPorPaquete(uint idDescuento, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerPorPaquete");
      cmd["P_IdDescuento"] = idDescuento;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// The status filter is sent as the code string from StatusHelper, defaulting to Status.Activo.
    /// </summary>
    public static Articulos ObtenerPorRegion(uint idRegion, Status status = Status.Activo, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerPorRegion");
      cmd["P_IdRegion"] = idRegion;
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Takes no parameters and reads only the first row; further rows are ignored and null is
    /// returned when there is none.
    /// </summary>
    public static Articulo ObtenerFlete(DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerFlete");
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          if (dr.Read())
            return new Articulo(dr);
        }
      }
      return null;
    }

    /// <summary>
    /// Expects up to three result sets in order: the article row, then its prices, then its
    /// discounts. When the first set has no row, null is returned and the later sets are never
    /// read.
    /// </summary>
    public static Articulo ObtenerConPrecios(uint idArticulo, uint idSucursal, uint idPolitica, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerConPrecios");
      cmd["P_IdArticulo"] = idArticulo;
      cmd["P_IdSucursal"] = idSucursal;
      cmd["P_IdPolitica"] = idPolitica;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          if (dr.Read())
          {
            // NextResult advances one set at a time, so prices must come before discounts. If a
            // set is missing, the matching property keeps whatever the Articulo constructor left
            // in it.
            Articulo retVal = new Articulo(dr);
            //Prices
            if (dr.NextResult())
              retVal.Precios = new ArticuloPrecios(dr);
            // Descuento
            if (dr.NextResult())
              retVal.Descuentos = new Descuentos(dr);
            return retVal;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Reads the same three-set layout as ObtenerConPrecios. When the row has no Caracteristicas,
    /// it also fills them with active ones, passing conWrapper.Connection rather than the caller's
    /// conexion.
    /// </summary>
    public static Articulo ObtenerConPrecioPolitica(uint idArticulo, uint idSucursal, uint idPolitica, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerConPrecioPolitica");
      cmd["P_IdArticulo"] = idArticulo;
      cmd["P_IdSucursal"] = idSucursal;
      cmd["P_IdPolitica"] = idPolitica;
      Articulo retVal = null;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          if (dr.Read())
          {
            retVal = new Articulo(dr);
            //Prices
            if (dr.NextResult())
              retVal.Precios = new ArticuloPrecios(dr);
            // Descuento
            if (dr.NextResult())
              retVal.Descuentos = new Descuentos(dr);
          }
        }
        if (retVal != null)
        {
          // Checked after the reader is disposed; a non-null Caracteristicas from the Articulo
          // constructor is kept as is.
          if (retVal.Caracteristicas == null)
            retVal.Caracteristicas = DACaracteristicas.ObtenerPorArticulo(idArticulo, Status.Activo, conexion: conWrapper.Connection);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Free-text search: criterio goes to P_Busqueda unaltered, with status and paging forwarded as
    /// in Obtener.
    /// </summary>
    public static Articulos Buscar(string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Buscar");
      cmd["P_Busqueda"] = criterio;
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Same as the search above, but through Articulos.BuscarPorProveedor with the extra
    /// P_IdProveedor filter.
    /// </summary>
    public static Articulos Buscar(uint idProveedor, string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.BuscarPorProveedor");
      cmd["P_IdProveedor"] = idProveedor;
      cmd["P_Busqueda"] = criterio;
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Search through Articulos.BuscarDisponibles, scoped by P_IdSucursal in addition to the text
    /// and status.
    /// </summary>
    public static Articulos BuscarDisponibles(uint idSucursal, string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.BuscarDisponibles");
      cmd["P_Busqueda"] = criterio;
      cmd["P_IdSucursal"] = idSucursal;
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Pagina"] = pagina;
      cmd["P_Registros"] = registros;
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new Articulos(dr);
        }
      }
    }

    /// <summary>
    /// Saves from loose values and returns the row the command sends back, or null when it returns
    /// none. The transaction is committed in both cases.
    /// </summary>
    public static Articulo Guardar(uint id, uint idmarca, uint idextension, uint idcaracteristica, string modelo, string modeloProveedor, string claveGenesys, string caracteristica, Boolean descontinuado, Boolean liquidacion, Status status, uint usuario, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Guardar");
      cmd["P_Id"] = id;
      cmd["P_IdMarca"] = idmarca;
      cmd["P_IdExtension"] = idextension;
      cmd["P_Modelo"] = modelo;
      cmd["P_ModeloProveedor"] = modeloProveedor;
      // Blank or whitespace-only values are sent as null; for example "  " becomes null while "A1"
      // goes through unchanged.
      cmd["P_ClaveGenesys"] = string.IsNullOrWhiteSpace(claveGenesys) ? null : claveGenesys;
      cmd["P_IdCaracteristica"] = idcaracteristica;
      cmd["P_Caracteristica"] = caracteristica;
      // The Boolean flags are written directly as "S" for true and "N" for false, whereas the ref
      // overload converts its values through LogicalHelper.
      cmd["P_CveDescontinuado"] = (descontinuado) ? "S" : "N";
      cmd["P_CveLiquidacion"] = (liquidacion) ? "S" : "N";
      cmd["P_CveStatus"] = StatusHelper.ToString(status);
      cmd["P_Usuario"] = usuario;

      Articulo retVal = null;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
            retVal = new Articulo(dr);
        }
        // Commit is reached only after the reader is disposed; an exception while executing or
        // reading skips it.
        tWrapper.Commit();
      }
      return retVal;
    }

    /// <summary>
    /// Saves the fields of registro, using ModificadoPor as the user, and on success loads the
    /// returned row back into registro. Returns true only when a row came back, while the commit
    /// happens either way.
    /// </summary>
    public static Boolean Guardar(ref Articulo registro, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Guardar");
      cmd["P_Id"] = registro.Id;
      cmd["P_IdMarca"] = registro.IdMarca;
      cmd["P_IdExtension"] = registro.IdExtension;
      cmd["P_Modelo"] = registro.Modelo;
      cmd["P_ModeloProveedor"] = registro.ModeloProveedor;
      cmd["P_ClaveGenesys"] = string.IsNullOrWhiteSpace(registro.ClaveGenesys) ? null : registro.ClaveGenesys;
      cmd["P_IdCaracteristica"] = registro.IdCaracteristica;
      cmd["P_Caracteristica"] = registro.Caracteristica;
      cmd["P_CveDescontinuado"] = LogicalHelper.ToString(registro.Descontinuado);
      cmd["P_CveLiquidacion"] = LogicalHelper.ToString(registro.Liquidacion);
      cmd["P_CveStatus"] = StatusHelper.ToString(registro.Status);
      cmd["P_Usuario"] = registro.ModificadoPor;

      Boolean retVal = false;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
          {
            // Extract loads the returned row into the caller's existing object rather than
            // creating a new one.
            registro.Extract(dr);
            retVal = true;
          }
        }
        tWrapper.Commit();
      }
      return retVal;
    }

    /// <summary>
    /// Runs Articulos.Cancelar with only the id and user and returns the row it sends back, or
    /// null. The transaction commits whether or not a row was returned.
    /// </summary>
    public static Articulo Cancelar(uint id, uint idUsuario, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.Cancelar");
      cmd["P_Id"] = id;
      cmd["P_Usuario"] = idUsuario;

      Articulo retVal = null;
      using (var tWrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
      {
        using (IDataReader dr = SqlHelper.ExecuteReader(tWrapper, cmd))
        {
          if (dr.Read())
            retVal = new Articulo(dr);
        }
        tWrapper.Commit();
      }
      return retVal;
    }

    /// <summary>
    /// Despite the method name, runs Articulos.ObtenerMarcaLineaExtension and hands the whole
    /// reader to the TablaClasificaciones constructor.
    /// </summary>
    public static TablaClasificaciones ObtenerTablaClasificaciones(DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("Articulos.ObtenerMarcaLineaExtension");
      using (var conWrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
      {
        using (DbDataReader dr = SqlHelper.ExecuteReader(conWrapper, cmd))
        {
          return new TablaClasificaciones(dr);
        }
      }
    }

    /// <summary>
    /// Uses the command's own GetEntity path instead of a reader; the as cast yields null if the
    /// returned object is not an ArticuloWeb.
    /// </summary>
    public static ArticuloWeb ObtenerParaWeb(uint idArticulo, DbConnection conexion = null)
    {
      Command cmd = CommandsHelper.GetCommand("ArticulosWeb.ObtenerPorId");
      cmd["P_IdArticulo"] = idArticulo;
      return cmd.GetEntity(Globales.ConnectionString, typeof(ArticuloWeb), conexion) as ArticuloWeb;
    }

    /// <summary>
    /// Sends only IdArticulo, Descripcion, Resumen and ModificadoPor, and returns the Boolean
    /// result of TryCommit.
    /// </summary>
    public static Boolean GuardarParaWeb(ArticuloWeb registro, DbConnection conexion = null, DbTransaction transaccion = null)
    {
      Command cmd = CommandsHelper.GetCommand("ArticulosWeb.Guardar");
      cmd["P_IdArticulo"] = registro.IdArticulo;
      cmd["P_Descripcion"] = registro.Descripcion;
      cmd["P_Resumen"] = registro.Resumen;
      cmd["P_Usuario"] = registro.ModificadoPor;
      return cmd.TryCommit(Globales.ConnectionString, conexion, transaccion);
    }

  }
}
