using Evlatia.DataLibrary.Configuration;
using Evlatia.DataLibrary.Data;
using Evlatia.Entities;
using System;
using Telnotra.Data.Wrappers;

namespace Evlatia.DataLibrary
{
    /// <summary>
    /// Entidad de acceso a Artículos
    /// </summary>
    public class BMArticulos
    {
        /// <summary>
        /// Obtiene una marca específica
        /// </summary>
        /// <param name="id">Identificador de la marca</param>
        /// <returns></returns>
        public static Marca ObtenerMarca(uint id)
        {
            return DAMarcas.ObtenerPorId(id);
        }

        /// <summary>
        /// Obtiene un listado de marcas
        /// </summary>
        /// <param name="status">Estado de las marcas</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de marcas</returns>
        public static Marcas ObtenerMarcas(Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            // The defaults pagina = 0 and registros = 0 are passed straight through; how zero is
            // read is decided by the data layer.
            return DAMarcas.Obtener(status, pagina, registros);
        }

        /// <summary>
        /// Guarda una marca
        /// </summary>
        /// <param name="id">Identificador de la marca</param>
        /// <param name="nombre">Nombre de la marca</param>
        /// <param name="status">Status de la marca</param>
        /// <returns>Objeto de la marca</returns>
        public static Marca GuardarMarca(uint id, string nombre, Status status)
        {
            // Creation and edit share this call; the session employee is passed as the author.
            return DAMarcas.Guardar(id, nombre, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda una marca
        /// </summary>
        /// <param name="registro">Objeto de la marca</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarMarca(ref Marca registro)
        {
            // ModificadoPor is always overwritten with the session employee, so the caller cannot
            // set the author. The record is passed by ref, so the data layer can replace it, for
            // example with generated values.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAMarcas.Guardar(ref registro);
        }

        /// <summary>
        /// Cancela una marca
        /// </summary>
        /// <param name="id">Identificador de la marca</param>
        /// <returns>Objeto de la marca</returns>
        public static Marca CancelarMarca(uint id)
        {
            // The session employee is recorded as the one who cancelled.
            return DAMarcas.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela una o varias marcas
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de cada marca</param>
        /// <returns></returns>
        public static Marcas CancelarMarcas(uint[] ids)
        {
            // A null array returns null, not an empty list, so callers must tell "nothing
            // requested" apart from "nothing cancelled".
            if (ids == null)
                return null;

            // The employee id is read once and reused for every cancel in the batch, so all
            // records carry the same author.
            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Marcas items = new Marcas(ids.Length);
            Marca marca;

            // Every cancel runs on the wrapper's connection and transaction, so the whole batch
            // commits as one unit at the end.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    marca = DAMarcas.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Ids the data layer returns null for are skipped silently, and the result
                    // holds only the records actually cancelled. An empty input array yields an
                    // empty list.
                    if (marca != null)
                        items.Add(marca);
                }

                // Commit is reached only if no cancel throws; an exception leaves the using block
                // without committing.
                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene una línea específica
        /// </summary>
        /// <param name="id">Identificador de la línea</param>
        /// <returns></returns>
        public static Linea ObtenerLinea(uint id)
        {
            return DALineas.ObtenerPorId(id);
        }

        /// <summary>
        /// Obtiene un listado de líneas
        /// </summary>
        /// <param name="tipo">Tipo de artículo</param>
        /// <param name="status">Estado de las líneas</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de líneas</returns>
        public static Lineas ObtenerLineas(TipoArticulo tipo = TipoArticulo.N, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            // TipoArticulo.N is the default type filter, passed through unchanged.
            return DALineas.Obtener(tipo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de líneas
        /// </summary>
        /// <param name="parametros">Objeto que contiene las opciones de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de líneas</returns>
        public static Lineas ObtenerLineas(Linea parametros, uint pagina = 0, uint registros = 0)
        {
            return DALineas.Obtener(parametros, pagina, registros);
        }

        /// <summary>
        /// Guarda una línea
        /// </summary>
        /// <param name="id">Identificador de la línea</param>
        /// <param name="nombre">Nombre de la línea</param>
        /// <param name="tipo">Tipo de artículo</param>
        /// <param name="precios">Origen de los precios</param>
        /// <param name="status">Status de la línea</param>
        /// <returns>Objeto de la línea</returns>
        public static Linea GuardarLinea(uint id, string nombre, TipoArticulo tipo, OrigenPrecio precios, Status status)
        {
            // The session employee is passed as the author of the save.
            return DALineas.Guardar(id, nombre, tipo, precios, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda una línea
        /// </summary>
        /// <param name="registro">Objeto de la línea</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarLinea(ref Linea registro)
        {
            // The author is taken from the session, not from the caller's record, before saving by
            // reference.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DALineas.GuardarLinea(ref registro);
        }

        /// <summary>
        /// Cancela una línea
        /// </summary>
        /// <param name="id">Identificador de la línea</param>
        /// <returns>Objeto de la línea</returns>
        public static Linea CancelarLinea(uint id)
        {
            return DALineas.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela una o varias líneas
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de cada línea</param>
        /// <returns></returns>
        public static Lineas CancelarLineas(uint[] ids)
        {
            // Same contract as the other batch cancels: null input returns null, and an empty
            // array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Lineas items = new Lineas(ids.Length);
            Linea linea;

            // One shared transaction is used for all lines, and it is committed after the loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    linea = DALineas.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Lines the data layer did not return are left out of the result, so its count
                    // can be below ids.Length.
                    if (linea != null)
                        items.Add(linea);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene una extensión específica
        /// </summary>
        /// <param name="id">Identificador de la extensión</param>
        /// <returns></returns>
        public static Extension ObtenerExtension(uint id)
        {
            return DAExtensiones.ObtenerPorId(id);
        }

        /// <summary>
        /// Obtiene un listado de extensiones
        /// </summary>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="tipo">Tipo de entrega</param>
        /// <param name="status">Estado de las extensiones</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de extensiones</returns>
        public static Extensiones ObtenerExtensiones(uint idlinea, TipoEntrega tipo = TipoEntrega.Ninguno, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            // TipoEntrega.Ninguno is the default delivery-type filter, passed through unchanged.
            return DAExtensiones.Obtener(idlinea, tipo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de extensiones
        /// </summary>
        /// <param name="parametros">Objeto que contiene las opciones de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de extensiones</returns>
        public static Extensiones ObtenerExtensiones(Extension parametros, uint pagina = 0, uint registros = 0)
        {
            return DAExtensiones.Obtener(parametros, pagina, registros);
        }

        /// <summary>
        /// Guarda una extensión
        /// </summary>
        /// <param name="id">Identificador de la extensión</param>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <param name="nombre">Nombre de la extensión</param>
        /// <param name="tipo">Tipo de entrega</param>
        /// <param name="status">Status de la extensión</param>
        /// <returns>Objeto de la extensión</returns>
        public static Extension GuardarExtension(uint id, uint idlinea, uint idcaracteristica, string nombre, TipoEntrega tipo, Status status)
        {
            // The session employee is passed as the author of the save.
            return DAExtensiones.Guardar(id, idlinea, idcaracteristica, nombre, tipo, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda una extensión
        /// </summary>
        /// <param name="registro">Objeto de la extensión</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarExtension(ref Extension registro)
        {
            // The session employee overrides any ModificadoPor set by the caller.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAExtensiones.Guardar(ref registro);
        }

        /// <summary>
        /// Cancela una extensión
        /// </summary>
        /// <param name="id">Identificador de la extensión</param>
        /// <returns>Objeto de la extensión</returns>
        public static Extension CancelarExtension(uint id)
        {
            return DAExtensiones.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela una o varias extensiones
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de cada extensión</param>
        /// <returns></returns>
        public static Extensiones CancelarExtensiones(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Extensiones items = new Extensiones(ids.Length);
            Extension extension;

            // All extensions are cancelled inside one transaction that is committed after the
            // loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    extension = DAExtensiones.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Only extensions the data layer returned are collected.
                    if (extension != null)
                        items.Add(extension);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene un artículo específico
        /// </summary>
        /// <param name="id">Identificador del artículo</param>
        /// <returns></returns>
        public static Articulo ObtenerArticulo(uint id)
        {
            return DAArticulos.ObtenerPorId(id);
        }

        /// <summary>
        /// Obtener el resultado detallado del artículo que incluye los precios según la política
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <param name="idSucursal">Identificador de la sucursal</param>
        /// <param name="idPolitica">Identificador de la política de precio</param>
        /// <returns>Artículo</returns>
        public static Articulo ObtenerArticuloConPrecios(uint idArticulo, uint idSucursal, uint idPolitica)
        {
            return DAArticulos.ObtenerConPrecios(idArticulo, idSucursal, idPolitica);
        }

        /// <summary>
        /// Obtener el resultado detallado del artículo que incluye los precios según la política
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <param name="idSucursal">Identificador de la sucursal</param>
        /// <param name="idPolitica">Identificador de la política de precio</param>
        /// <returns>Artículo</returns>
        public static Articulo ObtenerArticuloConPrecioPolitica(uint idArticulo, uint idSucursal, uint idPolitica)
        {
            return DAArticulos.ObtenerConPrecioPolitica(idArticulo, idSucursal, idPolitica);
        }

        /// <summary>
        /// Obtiene un listado de artículos
        /// </summary>
        /// <param name="idmarca">Identificador de la marca</param>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="idextension">Identificador de la extensión</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <param name="modelo">Modelo del artículo</param>
        /// <param name="modeloProveedor">Modelo del proveedor</param>
        /// <param name="caracteristica">Nombre de la característica</param>
        /// <param name="descontinuado">Indica si está descontinuado</param>
        /// <param name="liquidacion">Indica si es un ítem de liquidación</param>
        /// <param name="tipo">Tipo de artículo</param>
        /// <param name="status">Estado del artículo</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de artículos</returns>
        public static Articulos ObtenerArticulos(uint idmarca = 0, uint idlinea = 0, uint idextension = 0, uint idcaracteristica = 0, string modelo = "", string modeloProveedor = "", string caracteristica = "", Logical descontinuado = Logical.No, Logical liquidacion = Logical.No, TipoArticulo tipo = TipoArticulo.N, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAArticulos.Obtener(idmarca, idlinea, idextension, idcaracteristica, modelo, modeloProveedor, caracteristica, descontinuado, liquidacion, tipo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de artículos
        /// </summary>
        /// <param name="opciones">Objeto que contiene las opciones de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de artículos</returns>
        public static Articulos ObtenerArticulos(Articulo opciones, uint pagina = 0, uint registros = 0)
        {
            return DAArticulos.Obtener(opciones, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de artículos
        /// </summary>
        /// <param name="idDescuento">Identificador del descuento</param>
        /// <returns>Lista de artículos</returns>
        public static Articulos ObtenerArticulosPorPaquete(uint idDescuento)
        {
            return DAArticulos.ObtenerPorPaquete(idDescuento);
        }
        /// <summary>
        /// Busca artículos
        /// </summary>
        /// <param name="criterio">Criterio de búsqueda</param>
        /// <param name="status">Estado de los artículos</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de items que coinciden con el criterio de búsqueda</returns>
        public static Articulos Buscar(string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAArticulos.Buscar(criterio, status, pagina, registros);
        }

        /// <summary>
        /// Busca artículos
        /// </summary>
        /// <param name="idProveedor">Identificador de proveedor</param>
        /// <param name="criterio">Criterio de búsqueda</param>
        /// <param name="status">Estado de los artículos</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de items que coinciden con el criterio de búsqueda</returns>
        public static Articulos Buscar(uint idProveedor, string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAArticulos.Buscar(idProveedor, criterio, status, pagina, registros);
        }

        /// <summary>
        /// Busca artículos que están disponibles en una sucursal específica y sus distintas posiciones
        /// </summary>
        /// <param name="idSucursal">Identificador de la sucursal</param>
        /// <param name="criterio">Criterio de búsqueda</param>
        /// <param name="status">Estado de los artículos</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de items que coinciden con el criterio de búsqueda</returns>
        public static Articulos BuscarDisponibles(uint idSucursal, string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAArticulos.BuscarDisponibles(idSucursal, criterio, status, pagina, registros);
        }

        /// <summary>
        /// Guarda un artículo
        /// </summary>
        /// <param name="id">Identificador</param>
        /// <param name="idmarca">Identificador de la marca</param>
        /// <param name="idextension">Identificador de la extensión</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <param name="modelo">Modelo</param>
        /// <param name="modeloProveedor">Modelo del proveedor</param>
        /// <param name="claveGenesys">Clave Genesys</param>
        /// <param name="caracteristica">Nombre de la característica que agrupa el artículo</param>
        /// <param name="descontinuado">Indica si el artículo está descontinuado</param>
        /// <param name="liquidacion">Identifica si el artículo es para liquidación</param>
        /// <param name="status">Status del artículo</param>
        /// <returns>Objeto del artículo guardado</returns>
        public static Articulo GuardarArticulo(uint id, uint idmarca, uint idextension, uint idcaracteristica, string modelo, string modeloProveedor, string claveGenesys, string caracteristica, bool descontinuado, bool liquidacion, Status status)
        {
            // The session employee is passed as the author of the save.
            return DAArticulos.Guardar(id, idmarca, idextension, idcaracteristica, modelo, modeloProveedor, claveGenesys, caracteristica, descontinuado, liquidacion, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda un artículo
        /// </summary>
        /// <param name="registro">Objeto del artículo</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarArticulo(ref Articulo registro)
        {
            // The session employee overrides any ModificadoPor set by the caller before the
            // by-reference save.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAArticulos.Guardar(ref registro);
        }

        /// <summary>
        /// Cancela un artículo
        /// </summary>
        /// <param name="id">Identificador del artículo</param>
        /// <returns>Objeto del artículo cancelado</returns>
        public static Articulo CancelarArticulo(uint id)
        {
            return DAArticulos.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela uno o varios artículos
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de los artículos</param>
        /// <returns>Lista de artículos cancelados</returns>
        public static Articulos CancelarArticulos(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Articulos items = new Articulos(ids.Length);
            Articulo articulo;

            // All articles are cancelled inside one transaction that is committed after the loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    articulo = DAArticulos.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Ids the data layer returned null for are omitted from the result.
                    if (articulo != null)
                        items.Add(articulo);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene la tabla de marcas, líneas y extensiones
        /// </summary>
        /// <returns>Tabla de clasificaciones</returns>
        public static TablaClasificaciones ObtenerTablaClasificaciones()
        {
            return DAArticulos.ObtenerTablaClasificaciones();
        }

        /// <summary>
        /// Obtiene las sucursales por artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <returns>Lista de sucursales</returns>
        public static Sucursales ObtenerSucursalesPorArticulo(uint idArticulo)
        {
            return DAArticulosSucursales.ObtenerPorArticulo(idArticulo);
        }

        /// <summary>
        /// Asocia un artículo a una sucursal
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <param name="idSucursal">Identificador de la sucursal</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool AsociarArticuloConSucursal(uint idArticulo, uint idSucursal)
        {
            // Only the link row between the article and the branch is written; no employee is
            // recorded for it.
            return DAArticulosSucursales.Guardar(idArticulo, idSucursal);
        }

        /// <summary>
        /// Elimina una sucursal incluida en un artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <param name="idSucursal">Identificador de la sucursal</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool BorrarSucursalPorArticulo(uint idArticulo, uint idSucursal)
        {
            // Removes a single article–branch link.
            return DAArticulosSucursales.BorrarPorId(idArticulo, idSucursal);
        }

        /// <summary>
        /// Elimina todas las sucursales incluidas en un artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool BorrarSucursalesPorArticulo(uint idArticulo)
        {
            // Removes every branch link of the article in one call.
            return DAArticulosSucursales.BorrarPorArticulo(idArticulo);
        }

        /// <summary>
        /// Obtiene una característica específica
        /// </summary>
        /// <param name="id">Identificador de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica ObtenerCaracteristica(uint id)
        {
            return DACaracteristicas.ObtenerPorId(id);
        }

        /// <summary>
        /// Obtiene un listado de características
        /// </summary>
        /// <param name="status">Estado de las características</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de características</returns>
        public static Caracteristicas ObtenerCaracteristicas(Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DACaracteristicas.Obtener(status, pagina, registros);
        }

        /// <summary>
        /// Busca características
        /// </summary>
        /// <param name="criterio">Criterio de búsqueda</param>
        /// <param name="status">Estado de las características</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de características que coinciden con el criterio de búsqueda</returns>
        public static Caracteristicas BuscarCaracteristicas(string criterio, Status status = Status.Todos, uint pagina = 0, uint registros = 0)
        {
            return DACaracteristicas.Buscar(criterio, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene las características por línea
        /// </summary>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="status">Estado de las características</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de características</returns>
        public static Caracteristicas ObtenerCaracteristicasPorLinea(uint idlinea, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DACaracteristicas.ObtenerPorLinea(idlinea, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene las características por extensión
        /// </summary>
        /// <param name="idextension">Identificador de la extensión</param>
        /// <param name="status">Estado de las características</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de características</returns>
        public static Caracteristicas ObtenerCaracteristicasPorExtension(uint idextension, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DACaracteristicas.ObtenerPorExtension(idextension, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene las características por artículo
        /// </summary>
        /// <param name="idarticulo">Identificador del artículo</param>
        /// <param name="status">Estado de las características</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de características</returns>
        public static Caracteristicas ObtenerCaracteristicasPorArticulo(uint idarticulo, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DACaracteristicas.ObtenerPorArticulo(idarticulo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene una característica por su identificador y que esté asociada a un artículo
        /// </summary>
        /// <param name="idarticulo">Identificador del artículo</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica ObtenerCaracteristicaPorArticulo(uint idarticulo, uint idcaracteristica)
        {
            return DACaracteristicas.ObtenerPorIdPorArticulo(idarticulo, idcaracteristica);
        }

        /// <summary>
        /// Guarda una característica
        /// </summary>
        /// <param name="id">Identificador de la característica</param>
        /// <param name="orden">Orden de la característica</param>
        /// <param name="nombre">Nombre de la característica</param>
        /// <param name="valores">Valores posibles de la característica (arreglo)</param>
        /// <param name="predeterminado">Valor predeterminado de la característica</param>
        /// <param name="status">Status de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica GuardarCaracteristica(uint id, uint orden, string nombre, string[] valores, string predeterminado, Status status)
        {
            // This overload takes the allowed values as an array; the string overload below passes
            // them as a single string.
            return DACaracteristicas.Guardar(id, orden, nombre, valores, predeterminado, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda una característica
        /// </summary>
        /// <param name="id">Identificador de la característica</param>
        /// <param name="orden">Orden de la característica</param>
        /// <param name="nombre">Nombre de la característica</param>
        /// <param name="valores">Valores posibles de la característica</param>
        /// <param name="predeterminado">Valor predeterminado de la característica</param>
        /// <param name="status">Status de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica GuardarCaracteristica(uint id, uint orden, string nombre, string valores, string predeterminado, Status status)
        {
            return DACaracteristicas.Guardar(id, orden, nombre, valores, predeterminado, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda una característica
        /// </summary>
        /// <param name="registro">Objeto de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarCaracteristica(ref Caracteristica registro)
        {
            // The session employee overrides any ModificadoPor set by the caller.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DACaracteristicas.Guardar(ref registro);
        }

        /// <summary>
        /// Cancela una característica
        /// </summary>
        /// <param name="id">Identificador de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica CancelarCaracteristica(uint id)
        {
            return DACaracteristicas.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela una o varias características
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de cada característica</param>
        /// <returns></returns>
        public static Caracteristicas CancelarCaracteristicas(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Caracteristicas items = new Caracteristicas(ids.Length);
            Caracteristica caracteristica;

            // All characteristics are cancelled inside one transaction that is committed after the
            // loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    caracteristica = DACaracteristicas.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Only characteristics the data layer returned are collected.
                    if (caracteristica != null)
                        items.Add(caracteristica);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Asocia una línea con una característica
        /// </summary>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool AgregarCaracteristicaPorLinea(uint idlinea, uint idcaracteristica)
        {
            return DACaracteristicas.AgregarLinea(idlinea, idcaracteristica);
        }

        /// <summary>
        /// Quita la asociación de una línea con una característica
        /// </summary>
        /// <param name="idlinea">Identificador de la línea</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool RemoverCaracteristicaPorLinea(uint idlinea, uint idcaracteristica)
        {
            return DACaracteristicas.RemoverLinea(idlinea, idcaracteristica);
        }

        /// <summary>
        /// Asocia una extensión con una característica
        /// </summary>
        /// <param name="idextension">Identificador de la extensión</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool AgregarCaracteristicaPorExtension(uint idextension, uint idcaracteristica)
        {
            return DACaracteristicas.AgregarExtension(idextension, idcaracteristica);
        }

        /// <summary>
        /// Quita la asociación de una extensión con una característica
        /// </summary>
        /// <param name="idextension">Identificador de la extensión</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool RemoverCaracteristicaPorExtension(uint idextension, uint idcaracteristica)
        {
            return DACaracteristicas.RemoverExtension(idextension, idcaracteristica);
        }

        /// <summary>
        /// Asocia un artículo con una característica
        /// </summary>
        /// <param name="idarticulo">Identificador del artículo</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <param name="valor">Valor de la característica</param>
        /// <returns>Objeto de la característica</returns>
        public static Caracteristica AgregarCaracteristicaPorArticulo(uint idarticulo, uint idcaracteristica, string valor)
        {
            // Unlike the other association methods, this one returns the characteristic with its
            // value rather than a boolean.
            return DACaracteristicas.AgregarArticulo(idarticulo, idcaracteristica, valor);
        }

        /// <summary>
        /// Quita la asociación de un artículo con una característica
        /// </summary>
        /// <param name="idarticulo">Identificador del artículo</param>
        /// <param name="idcaracteristica">Identificador de la característica</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool RemoverCaracteristicaPorArticulo(uint idarticulo, uint idcaracteristica)
        {
            return DACaracteristicas.RemoverArticulo(idarticulo, idcaracteristica);
        }

        /// <summary>
        /// Obtiene un precio específico
        /// </summary>
        /// <param name="id">Identificador del precio</param>
        /// <returns></returns>
        public static Precio ObtenerPrecio(uint id)
        {
            return DAPrecios.Obtener(id);
        }

        /// <summary>
        /// Obtiene un listado de precios
        /// </summary>
        /// <param name="tipo">Tipo de precio</param>
        /// <param name="status">Estado de los precios</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de precios</returns>
        public static Precios ObtenerPrecios(TipoPrecio tipo = TipoPrecio.Ninguno, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAPrecios.Obtener(tipo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de precios
        /// </summary>
        /// <param name="parametros">Objeto que contiene las opciones de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de precios</returns>
        public static Precios ObtenerPrecios(Precio parametros, uint pagina = 0, uint registros = 0)
        {
            return DAPrecios.Obtener(parametros, pagina, registros);
        }

        /// <summary>
        /// Guarda un precio
        /// </summary>
        /// <param name="id">Identificador del precio</param>
        /// <param name="nombre">Nombre del precio</param>
        /// <param name="tipo">Tipo de precio</param>
        /// <param name="status">Status del precio</param>
        /// <returns>Objeto del precio</returns>
        public static Precio GuardarPrecio(uint id, string nombre, TipoPrecio tipo, Status status)
        {
            // The session employee is passed as the author of the save.
            return DAPrecios.Guardar(id, nombre, tipo, status, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guarda un precio
        /// </summary>
        /// <param name="registro">Objeto del precio</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarPrecio(Precio registro)
        {
            // The session employee is written into the caller's object before saving.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAPrecios.Guardar(registro);
        }

        /// <summary>
        /// Cancela un precio
        /// </summary>
        /// <param name="id">Identificador del precio</param>
        /// <returns>Objeto del precio</returns>
        public static Precio CancelarPrecio(uint id)
        {
            return DAPrecios.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancela uno o varios precios
        /// </summary>
        /// <param name="ids">Arreglo que contiene los precios</param>
        /// <returns>Lista de precios</returns>
        public static Precios CancelarPrecios(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            Precios items = new Precios(ids.Length);
            Precio precio;

            // All prices are cancelled inside one transaction that is committed after the loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    precio = DAPrecios.Cancelar(id, idempleado, tw.Connection, tw.Transaction);
                    // Only prices the data layer returned are collected.
                    if (precio != null)
                        items.Add(precio);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtener el precio actual de un artículo en una línea de producto, región y ciclo determinados.
        /// </summary>
        /// <param name="idRegion">Región</param>
        /// <param name="idArticulo">Artículo</param>
        /// <param name="idPrecio">Ciclo de precio</param>
        /// <returns>Precio del artículo</returns>
        public static Decimal ObtenerPrecio(uint idRegion, uint idArticulo, uint idPrecio)
        {
            return DAPrecios.ObtenerPrecio(idRegion, idArticulo, idPrecio);
        }

        /// <summary>
        /// Obtener el precio actual de un artículo en una línea de producto, región y ciclo determinados.
        /// </summary>
        /// <param name="precio">Precio a consultar</param>
        public static void ObtenerPrecio(ArticuloPrecio precio)
        {
            // The data layer fills the ArticuloPrecio passed in; nothing is returned.
            DAPrecios.ObtenerPrecio(precio);
        }

        /// <summary>
        /// Obtiene un listado de artículos con sus precios
        /// </summary>
        /// <returns>Lista de artículos con su precio</returns>
        public static Articulos ObtenerPrecios(uint idarticulo, uint idmarca, uint idlinea, uint idextension, uint idregion, string modelo, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAPrecios.ObtenerPrecios(idarticulo, idmarca, idlinea, idextension, idregion, modelo, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de artículos con sus precios
        /// </summary>
        /// <returns>Lista de artículos con su precio</returns>
        public static Articulos ObtenerPrecios(Articulo request, uint idRegion, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAPrecios.ObtenerPrecios(request, idRegion, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene los precios disponibles por artículo
        /// </summary>
        /// <param name="idArticulo">Artículo a consultar</param>
        /// <param name="idRegion">Región a consultar</param>
        /// <param name="tipo">Tipo de precio a consultar</param>
        /// <param name="status">Estado de los precios</param>
        /// <returns>Lista de precios</returns>
        public static ArticuloPrecios ObtenerPreciosPorArticulo(uint idArticulo, uint idRegion = 0, TipoPrecio tipo = TipoPrecio.Ninguno, Status status = Status.Activo)
        {
            // The defaults idRegion = 0 and TipoPrecio.Ninguno are passed through to the data
            // layer as filters.
            return DAPrecios.ObtenerPreciosPorArticulo(idArticulo, idRegion, tipo, status);
        }

        /// <summary>
        /// Obtener un cambio de precio
        /// </summary>
        /// <param name="id">Identificador del cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio ObtenerCambioPrecio(uint id)
        {
            return DAPrecios.ObtenerCambioPrecio(id);
        }

        /// <summary>
        /// Obtener los cambios de precios programados por artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <param name="idRegion">Identificador de la región</param>
        /// <param name="status">Estado de los cambios de precios</param>
        /// <returns>Objeto de artículo con sus cambios de precios</returns>
        public static CambiosPrecio ObtenerCambiosPrecioPorArticulo(uint idArticulo, uint idRegion = 0, StatusCambioPrecio status = StatusCambioPrecio.Activo)
        {
            // The default status filter is StatusCambioPrecio.Activo.
            return DAPrecios.ObtenerCambiosPrecioPorArticulo(idArticulo, idRegion, status);
        }

        /// <summary>
        /// Aplicar un cambio de precio
        /// </summary>
        /// <param name="id">Identificador del cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio AplicarCambioPrecio(uint id)
        {
            // The session employee is recorded as the one who applied the change.
            return DAPrecios.AplicarCambioPrecio(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Aplicar un cambio de precio
        /// </summary>
        /// <param name="precio">Objeto del cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio AplicarCambioPrecio(CambioPrecio precio)
        {
            // The caller's object is stamped with the session employee as applier before being
            // passed to the data layer.
            precio.AplicadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAPrecios.AplicarCambioPrecio(precio);
        }

        /// <summary>
        /// Aplicar varios cambios de precio
        /// </summary>
        /// <param name="ids">Arreglo con los cambios de precios</param>
        /// <returns>Colección de cambios de precios</returns>
        public static CambiosPrecio AplicarCambiosPrecio(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            // The same employee is recorded as applier for every change in the batch.
            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            CambiosPrecio items = new CambiosPrecio(ids.Length);
            CambioPrecio precio;

            // All price changes are applied in one transaction that is committed after the loop; a
            // thrown exception skips the commit.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    precio = DAPrecios.AplicarCambioPrecio(id, idempleado, tw.Connection, tw.Transaction);
                    // Changes the data layer did not return are left out, so the result may be
                    // shorter than the ids given.
                    if (precio != null)
                        items.Add(precio);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Guardar un cambio de precio
        /// </summary>
        /// <param name="idregion">Identificador de la región</param>
        /// <param name="idarticulo">Identificador del artículo</param>
        /// <param name="tipo">Tipo de precio</param>
        /// <param name="importe">Nuevo precio</param>
        /// <param name="fecha">Fecha de cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio GuardarCambioPrecio(uint idregion, uint idarticulo, TipoPrecio tipo, Decimal importe, DateTime fecha)
        {
            // The session employee is recorded as creator of the scheduled change.
            return DAPrecios.GuardarCambioPrecio(idregion, idarticulo, tipo, importe, fecha, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Guardar un cambio de precio
        /// </summary>
        /// <param name="registro">Objeto del cambio de precio</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarCambioPrecio(CambioPrecio registro)
        {
            // CreadoPor is set from the session, overwriting any value the caller put there.
            registro.CreadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAPrecios.GuardarCambioPrecio(registro);
        }

        /// <summary>
        /// Guardar el listado de cambios de precios
        /// </summary>
        /// <param name="registros">Objeto de cambios de precios</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarCambiosPrecio(CambiosPrecio registros)
        {
            bool proceso = true;
            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();

            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                // A null collection is not checked here, unlike the id-array batch methods, and
                // the foreach would throw on it. An empty collection commits an empty transaction
                // and returns true.
                foreach (var registro in registros)
                {
                    // Each entry in the caller's collection is stamped with the session employee
                    // before saving, so the caller sees CreadoPor changed on its own objects.
                    registro.CreadoPor = idempleado;
                    // The result is ANDed rather than assigned, so one failed save keeps the total
                    // false even if later saves succeed. Every entry is still attempted after a
                    // failure; the loop does not stop early.
                    proceso &= DAPrecios.GuardarCambioPrecio(registro, null, tw.Transaction);
                }

                // Commit happens only when every entry reported success. Otherwise the wrapper is
                // disposed without Commit, and the caller receives false.
                if (proceso)
                    tw.Commit();
            }

            return proceso;
        }

        /// <summary>
        /// Cancelar un cambio de precio
        /// </summary>
        /// <param name="id">Identificador del cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio CancelarCambioPrecio(uint id)
        {
            // The session employee is recorded as the one who cancelled the change.
            return DAPrecios.CancelarCambioPrecio(id, BMPersonal.ObtenerIdEmpleadoEnSesion());
        }

        /// <summary>
        /// Cancelar un cambio de precio
        /// </summary>
        /// <param name="precio">Objeto del cambio de precio</param>
        /// <returns>Objeto del cambio de precio</returns>
        public static CambioPrecio CancelarCambioPrecio(CambioPrecio precio)
        {
            // The session employee is written to AplicadoPor on the caller's object before it is
            // passed on.
            precio.AplicadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAPrecios.CancelarCambioPrecio(precio);
        }

        /// <summary>
        /// Cancelar cambios de precios
        /// </summary>
        /// <param name="ids">Arreglo con los cambios de precios</param>
        /// <returns>Colección de cambios de precios</returns>
        public static CambiosPrecio CancelarCambiosPrecio(uint[] ids)
        {
            // Null input returns null, and an empty array returns an empty list.
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            CambiosPrecio items = new CambiosPrecio(ids.Length);
            CambioPrecio precio;

            // All price-change cancellations share one transaction that is committed after the
            // loop.
            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    precio = DAPrecios.CancelarCambioPrecio(id, idempleado, tw.Connection, tw.Transaction);
                    // Only changes the data layer returned are collected.
                    if (precio != null)
                        items.Add(precio);
                }

                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene el costo de un artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <returns>Costo del artículo</returns>
        public static Decimal ObtenerCosto(uint idArticulo)
        {
            return DACostos.ObtenerCosto(idArticulo);
        }

        /// <summary>
        /// Obtiene el costo del artículo de acuerdo al moneda determinada
        /// </summary>
        /// <param name="costo">Costo a determinar</param>
        /// <returns>Costo del artículo</returns>
        public static Costo ObtenerCosto(Costo costo)
        {
            // The data layer fills the passed object in place; the same instance is returned for
            // convenience.
            DACostos.ObtenerCosto(costo);
            return costo;
        }

        /// <summary>
        /// Obtiene un flete específico
        /// </summary>
        /// <param name="id">Identificador del flete</param>
        /// <returns>Objeto del flete</returns>
        public static Flete ObtenerFlete(uint id)
        {
            return DAFletes.Obtener(id);
        }

        /// <summary>
        /// Obtiene un flete específico
        /// </summary>
        /// <param name="registro">Objeto del flete</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool ObtenerFlete(Flete registro)
        {
            // The passed object is filled in place, and the boolean reports whether that
            // succeeded.
            return DAFletes.Obtener(registro);
        }

        /// <summary>
        /// Obtiene un flete específico
        /// </summary>
        /// <param name="idOrigen">Identificador de la sucursal de origen</param>
        /// <param name="idDestino">Identificador de la sucursal de destino</param>
        /// <returns></returns>
        public static Flete ObtenerFlete(uint idOrigen, uint idDestino)
        {
            return DAFletes.Obtener(idOrigen, idDestino);
        }

        /// <summary>
        /// Obtiene un listado de los fletes registrados
        /// </summary>
        /// <param name="idOrigen">Identificador de la sucursal de origen</param>
        /// <param name="idDestino">Identificador de la sucursal de destino</param>
        /// <param name="tiempoEntrega">Tiempo de entrega (en días)</param>
        /// <param name="precio">Precio del flete</param>
        /// <param name="status">Estado de los fletes</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de fletes</returns>
        public static Fletes ObtenerFletes(uint idOrigen, uint idDestino, uint tiempoEntrega, decimal precio, Status status = Status.Activo, uint pagina = 0, uint registros = 0)
        {
            return DAFletes.ObtenerFletes(idOrigen, idDestino, tiempoEntrega, precio, status, pagina, registros);
        }

        /// <summary>
        /// Obtiene un listado de los fletes registrados
        /// </summary>
        /// <param name="parametros">Objeto que contiene los criterios de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de fletes</returns>
        public static Fletes ObtenerFletes(Flete parametros, uint pagina = 0, uint registros = 0)
        {
            return DAFletes.ObtenerFletes(parametros, pagina, registros);
        }

        /// <summary>
        /// Realiza una búsqueda de fletes
        /// </summary>
        /// <param name="parametros">Objeto que contiene los criterios de búsqueda</param>
        /// <param name="pagina">Página de los resultados</param>
        /// <param name="registros">Registros por página</param>
        /// <returns>Lista de fletes</returns>
        public static Fletes BuscarFletes(Flete parametros, uint pagina = 0, uint registros = 0)
        {
            return DAFletes.BuscarFletes(parametros, pagina, registros);
        }

        /// <summary>
        /// Guarda un flete
        /// </summary>
        /// <param name="registro">Objeto del flete</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarFlete(Flete registro)
        {
            // The session employee is written into the caller's object before saving.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAFletes.GuardarFlete(registro);
        }

        /// <summary>
        /// Cancela un flete
        /// </summary>
        /// <param name="id">Identificador del flete</param>
        /// <returns>Objeto del flete</returns>
        public static Flete CancelarFlete(uint id)
        {
            // Fletes.Cancelar reports only success or failure, so the record is read again after a
            // successful cancel to return its updated state. On failure the result is null.
            if (DAFletes.Cancelar(id, BMPersonal.ObtenerIdEmpleadoEnSesion()))
                return DAFletes.Obtener(id);

            return null;
        }

        /// <summary>
        /// Cancela uno o varios fletes
        /// </summary>
        /// <param name="ids">Arreglo que contiene los identificadores de cada flete</param>
        /// <returns></returns>
        public static Fletes CancelarFletes(uint[] ids)
        {
            if (ids == null)
                return null;

            uint idempleado = BMPersonal.ObtenerIdEmpleadoEnSesion();
            // Capacity is sized to ids.Length, but only fletes whose cancel succeeded are added,
            // so the result can be shorter than the input.
            Fletes items = new Fletes(ids.Length);

            using (var tw = new TransactionWrapper(Globales.ConnectionString))
            {
                foreach (var id in ids)
                {
                    // The re-read after a successful cancel passes the connection but not the
                    // transaction.
                    if (DAFletes.Cancelar(id, idempleado, tw.Connection, tw.Transaction))
                        items.Add(DAFletes.Obtener(id, tw.Connection));
                }

                // All cancels in the loop share one connection and transaction and are committed
                // together once the loop completes. If any call throws, Commit is never reached.
                tw.Commit();
            }

            return items;
        }

        /// <summary>
        /// Obtiene los datos de un artículo para el sitio web
        /// </summary>
        /// <param name="idArticulo">Identificador del artículo</param>
        /// <returns>Objeto del artículo para el sitio web</returns>
        public static ArticuloWeb ObtenerParaWeb(uint idArticulo)
        {
            return DAArticulos.ObtenerParaWeb(idArticulo);
        }

        /// <summary>
        /// Guarda los datos de un artículo para el sitio web
        /// </summary>
        /// <param name="registro">Objeto del artículo para el sitio web</param>
        /// <returns>Valor booleano que indica si el proceso fue correcto</returns>
        public static bool GuardarParaWeb(ArticuloWeb registro)
        {
            // The session employee is written into the caller's object before saving.
            registro.ModificadoPor = BMPersonal.ObtenerIdEmpleadoEnSesion();
            return DAArticulos.GuardarParaWeb(registro);
        }
    }
}
