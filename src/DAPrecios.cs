using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;

using Telnotra.Data;
using Telnotra.Data.Commands;
using Telnotra.Data.Wrappers;

namespace Evlatia.DataLibrary.Data
{
    /// <summary>
    /// Every method is static and stateless. Each one accepts an optional connection, and write
    /// methods also accept an optional transaction, so that a caller can group several calls. Every
    /// method also passes Globales.ConnectionString to its wrapper.
    /// </summary>
    public class DAPrecios
    {
        #region ArticulosPrecioBase

        /// <summary>
        /// Obtiene la información del Precio Requerido
        /// </summary>
        /// <param name="id">Identificador del Precio que se desea consultar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Precio si éste existe o null si no se encuentra</returns>
        public static Precio Obtener(uint id, DbConnection conexion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("Precios.ObtenerPorId");

            // Asigna los parámetros de entrada
            comando["P_Id"] = id;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // Returning from inside both using blocks still disposes the reader and then the
                // wrapper. Only the first row is used, and a missing row falls through to return
                // null.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Lee todos los registros que devuelve el comando
                    if (reader.Read())
                        return new Precio(reader);
                }
            }

            // Regresa el resultado
            return null;
        }

        /// <summary>
        /// Obtiene la colección de Precios solicitados
        /// </summary>
        /// <param name="tipo">Tipo de Lista de Precios solicitados</param>
        /// <param name="status">Status de los registros solicitados</param>
        /// <param name="pagina">Página de Resultados</param>
        /// <param name="registros">Número de Registros a Recuperar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Colección de Precios</returns>
        public static Precios Obtener(TipoPrecio tipo = TipoPrecio.Todos, Status status = Entities.Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
        {
            // Inicializa variables
            Command comando = CommandsHelper.GetCommand("Precios.Obtener");

            // Asigna los parámetros de entrada
            comando["P_CveTipo"] = TipoPrecioHelper.ToString(tipo);
            comando["P_CveStatus"] = StatusHelper.ToString(status);
            // The page number and page size are passed through unchanged. What a value of 0 means
            // is decided by the command.
            comando["P_Pagina"] = pagina;
            comando["P_Registros"] = registros;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // The collection is built straight from the open reader, so it must finish reading
                // before the using blocks dispose it.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Lee todos los registros que devuelve el comando
                    return new Precios(reader);
                }
            }
        }

        /// <summary>
        /// Obtiene la colección de Precios solicitados
        /// </summary>
        /// <param name="parametros">Defición del Registro a Obtener</param>
        /// <param name="pagina">Página de Resultados</param>
        /// <param name="registros">Número de Registros a Recuperar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Colección de Precios</returns>
        public static Precios Obtener(Precio parametros, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
        {
            // Inicializa variables
            Command comando = CommandsHelper.GetCommand("Precios.Obtener");

            // Asigna los parámetros de entrada
            comando["P_CveTipo"] = TipoPrecioHelper.ToString(parametros.Tipo);
            // Only Tipo and Status of parametros are used for the search. A null parametros throws
            // NullReferenceException before any command runs.
            comando["P_CveStatus"] = StatusHelper.ToString(parametros.Status);
            comando["P_Pagina"] = pagina;
            comando["P_Registros"] = registros;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // The collection is built from the open reader before the connection wrapper is
                // disposed.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Lee todos los registros que devuelve el comando
                    return new Precios(reader);
                }
            }
        }

        /// <summary>
        /// Ejecuta un comando para crear o modificar un Precio y regresa un objeto con la información actualizada.
        /// </summary>
        /// <param name="id">Indica el Precio a crear o 0 para crear uno nuevo</param>
        /// <param name="nombre">Indica el nombre a establecer</param>
        /// <param name="tipo">Indica el tipo de la lista a establecer</param>
        /// <param name="status">Indica el status a establecer</param>
        /// <param name="usuario">Indica el Identificador del usuario que hace la petición</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>Registro creado o modificado</returns>
        public static Precio Guardar(uint id,
                                     string nombre,
                                     TipoPrecio tipo,
                                     Status status,
                                     uint usuario,
                                     DbConnection conexion = null,
                                     DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("Precios.Guardar");

            // Asigna los parámetros de entrada
            comando["P_Id"] = id;
            comando["P_Nombre"] = nombre;
            comando["P_CveTipo"] = TipoPrecioHelper.ToString(tipo);
            comando["P_CveStatus"] = StatusHelper.ToString(status);
            comando["P_Usuario"] = usuario;

            // creacion de objeto reader para recibir retorno
            Precio registro = null;

            // The wrapper receives the shared connection string together with the optional
            // connection and transaction. The reader is disposed before Commit, because a
            // connection that still has an open reader is busy and cannot complete the
            // transaction. If an exception is thrown before Commit, the wrapper is disposed
            // without Commit being called.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                // Only the first row is read. Any further rows or result sets are ignored.
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new Precio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            // This is null when the command returns no row, even though the transaction was
            // committed.
            return registro;
        }

        /// <summary>
        /// Ejecuta un comando para crear o modificar un Precio y regresa un objeto con la información actualizada.
        /// </summary>
        /// <param name="registro">Indica el registro a guardar si existe un registro cpon el mismo id, se modifica uno nuevo se crea uno nuevo.</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>True si se guardo correctamente, false si no se guardo</returns>
        public static bool Guardar(Entities.Precio registro,
                                     DbConnection conexion = null,
                                     DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("Precios.Guardar");

            // Asigna los parámetros de entrada
            comando["P_Id"] = registro.Id;
            comando["P_Nombre"] = registro.Nombre;
            comando["P_CveTipo"] = TipoPrecioHelper.ToString(registro.Tipo);
            comando["P_CveStatus"] = StatusHelper.ToString(registro.Status);
            comando["P_Usuario"] = registro.ModificadoPor;

            // This stays false when the command returns no row. The transaction is still committed
            // in that case.
            bool valido = false;

            // The reader is closed before Commit, in the same order as the other writes in this
            // class.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                    {
                        // Extract fills the object the caller passed in, so the caller sees the
                        // stored values, including any Id assigned by the database. When no row
                        // comes back, the object is left unchanged.
                        registro.Extract(reader);
                        valido = true;
                    }
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            // A return of false means only that no row came back; it does not mean the command
            // failed. Errors surface as exceptions instead.
            return valido;
        }

        /// <summary>
        /// Cancela el Precio indicado si es posible
        /// </summary>
        /// <param name="id">Identificador del Precio que se desea cancelar</param>
        /// <param name="idUsuario">Identificador Usuario que lo solicita</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>Precio ya cancelado.</returns>
        public static Precio Cancelar(uint id, uint idUsuario, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("Precios.Cancelar");

            // Asigna los parámetros de entrada
            comando["P_Id"] = id;
            comando["P_Usuario"] = idUsuario;

            // creacion de objeto reader para recibir retorno
            Precio registro = null;

            // A cancellation that returns no row still commits, and the method then returns null.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new Precio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            // This is null when no row comes back. Callers must not read a null here as a failed
            // write, because the commit has already happened.
            return registro;
        }
        #endregion

        #region ArticulosPrecio
        /// <summary>
        /// Obtiene la información del precio de un articulo en una región
        /// </summary>
        /// <param name="idRegion">Identificador de la región</param>
        /// <param name="idArticulo">Identificador del Artículo</param>
        /// <param name="idPrecio">Identificador del Precio</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <returns>Valor del Precio según los parámetros indicados</returns>
        public static decimal ObtenerPrecio(uint idRegion, uint idArticulo, uint idPrecio, DbConnection conexion = null)
        {
            // Inicializa variables
            Command comando = CommandsHelper.GetCommand("ArticulosPrecio.Obtener");

            // Asigna los parámetros de entrada
            comando["P_IdRegion"] = idRegion;
            comando["P_IdArticulo"] = idArticulo;
            comando["P_IdPrecio"] = idPrecio;
            // The output value is set to a decimal zero so that the parameter carries a value
            // before the command runs.
            comando["O_Precio"] = decimal.Zero;

            // Obtiene el resultado
            return (decimal)comando.GetValue(Globales.ConnectionString, "O_Precio", conexion);
        }

        /// <summary>
        /// Obtiene el Precio de venta de un articulo
        /// </summary>
        /// <param name="precio">Parámetros de Búsqueda, los datos indicados se cargan con información de la búsqueda
        /// particularmente el precio object.Importe</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        public static void ObtenerPrecio(ArticuloPrecio precio, DbConnection conexion = null)
        {
            // Inicializa variables
            Command comando = CommandsHelper.GetCommand("ArticulosPrecio.Obtener");

            // Asigna los parámetros de entrada
            comando["P_IdRegion"] = precio.IdRegion;
            comando["P_IdArticulo"] = precio.IdArticulo;
            comando["P_IdPrecio"] = precio.IdPrecio;
            // This output value is seeded with an int zero. The unboxing cast below only succeeds
            // if what comes back is a decimal.
            comando["O_Precio"] = 0;

            // Obtiene el resultado
            precio.Importe = (decimal)comando.GetValue(Globales.ConnectionString, "O_Precio", conexion);
        }

        /// <summary>
        /// Obtiene la información de Precios de Articulos que coinciden con Parámetros de Búsqueda
        /// </summary>
        /// <param name="idarticulo">Identificador del Articulo</param>
        /// <param name="idmarca">Identificador de la Marca</param>
        /// <param name="idlinea">Identificador de la Linea</param>
        /// <param name="idextension">Identificador de la Extensión</param>
        /// <param name="idregion">Identificador de la Región</param>
        /// <param name="modelo">Identificador del Modelo</param>
        /// <param name="status">Status de los Artículos a obtener</param>
        /// <param name="pagina">Página de Resultados</param>
        /// <param name="registros">Número de Registros a Recuperar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Colección de Artículos según los parámetros de búsqueda indicados</returns>
        public static Articulos ObtenerPrecios(uint idarticulo,
                                                        uint idmarca,
                                                        uint idlinea,
                                                        uint idextension,
                                                        uint idregion,
                                                        string modelo,
                                                        Status status = Entities.Status.Activo,
                                                        uint pagina = 0,
                                                        uint registros = 0,
                                                        DbConnection conexion = null)
        {
            // Inicializa los objetos a regresar
            Articulos registro = new Articulos();

            // Configura el comando
            Command comando = CommandsHelper.GetCommand("ArticulosPrecio.ObtenerConsulta");

            // Asigna los parámetros de entrada
            comando["P_IdArticulo"] = idarticulo;
            comando["P_IdMarca"] = idmarca;
            comando["P_IdLinea"] = idlinea;
            comando["P_IdExtension"] = idextension;
            comando["P_Modelo"] = modelo;
            comando["P_IdRegion"] = idregion;
            comando["P_CveStatus"] = StatusHelper.ToString(status);
            comando["P_Pagina"] = pagina;
            comando["P_Registros"] = registros;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // Extract consumes the first result set. NextResult then moves on to the price
                // rows.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Carga la información obtenida
                    registro.Extract(reader);

                    // carga los precios asignados a la colección
                    if (registro.Count > 0 && reader.NextResult())
                    {
                        // creación del diccionario para localizar los artículos
                        Dictionary<uint, Articulo> uRegistros = new Dictionary<uint, Articulo>(registro.Count);
                        // The articles are indexed by Id so each price row can find its parent in
                        // constant time. If two articles share an Id, the later one replaces the
                        // earlier, and every price for that Id goes to the later one.
                        foreach (Articulo uRegistro in registro)
                            uRegistros[uRegistro.Id] = uRegistro;

                        // Price rows are added in the order the command returns them. Precios is
                        // created on the first row that matches its article, so an article with no
                        // price rows keeps whatever Precios Extract gave it.
                        while (reader.Read())
                        {
                            // obtiene el id del padre
                            uint padreId = (uint)reader["IdArticulo"];
                            // A price row whose article is not in the first result set is skipped
                            // rather than treated as an error. This happens, for example, with
                            // rows for articles that fall outside the requested page.
                            if (!uRegistros.ContainsKey(padreId))
                                continue;

                            // asigna el precio al padre correspondiente
                            Articulo padre = uRegistros[padreId];

                            // crea el objecto de precios si esta vacío
                            if (padre.Precios == null)
                                padre.Precios = new ArticuloPrecios();

                            // Inserta el nuevo precio
                            padre.Precios.Add(new ArticuloPrecio(reader));
                        }
                    }
                }
            }

            // Regresa el resultado
            return registro;
        }

        /// <summary>
        /// Obtiene la información de Precios de Artículos que coinciden con los Parámetros de Búsqueda indicados.
        /// </summary>
        /// <param name="request">Artículo Base para Búsqueda</param>
        /// <param name="idRegion">Identificador de la región requerida</param>
        /// <param name="status">Status de los Artículos a obtener</param>
        /// <param name="pagina">Página de Resultados</param>
        /// <param name="registros">Número de Registros a Recuperar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Colección de Artículos según los parámetros indicados</returns>
        public static Articulos ObtenerPrecios(Articulo request, uint idRegion,
                                                        Status status = Entities.Status.Activo,
                                                        uint pagina = 0,
                                                        uint registros = 0,
                                                        DbConnection conexion = null)
        {
            // Inicializa los objetos a regresar
            Articulos registro = new Articulos();

            // Configura el comando
            Command comando = CommandsHelper.GetCommand("ArticulosPrecio.ObtenerConsulta");

            // Asigna los parámetros de entrada
            comando["P_IdArticulo"] = request.Id;
            // A null request throws NullReferenceException here, before any connection is opened.
            comando["P_IdMarca"] = request.IdMarca;
            comando["P_IdLinea"] = request.IdLinea;
            comando["P_IdExtension"] = request.IdExtension;
            comando["P_Modelo"] = request.Modelo;
            comando["P_IdRegion"] = idRegion;
            comando["P_CveStatus"] = StatusHelper.ToString(status);
            comando["P_Pagina"] = pagina;
            comando["P_Registros"] = registros;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // Extract consumes the first result set, and NextResult moves on to the price
                // rows.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Carga la información obtenida
                    registro.Extract(reader);

                    // carga los precios asignados a la colección
                    if (registro.Count > 0 && reader.NextResult())
                    {
                        // creación del diccionario para localizar los artículos
                        Dictionary<uint, Articulo> uRegistros = new Dictionary<uint, Articulo>(registro.Count);
                        // The articles are indexed by Id. If two articles share an Id, the later
                        // one replaces the earlier, and it receives every price for that Id.
                        foreach (Articulo uRegistro in registro)
                            uRegistros[uRegistro.Id] = uRegistro;

                        // Prices are appended in the order the command returns them, and Precios
                        // is created only when the first matching row arrives.
                        while (reader.Read())
                        {
                            // obtiene el id del padre
                            uint padreId = (uint)reader["IdArticulo"];
                            // A price row for an article that is not in the first result set is
                            // skipped.
                            if (!uRegistros.ContainsKey(padreId))
                                continue;

                            // asigna el precio al padre correspondiente
                            Articulo padre = uRegistros[padreId];

                            // crea el objecto de precios si esta vacío
                            if (padre.Precios == null)
                                padre.Precios = new ArticuloPrecios();

                            // Inserta el nuevo precio
                            padre.Precios.Add(new ArticuloPrecio(reader));
                        }
                    }
                }
            }

            // Regresa el resultado
            return registro;
        }

        /// <summary>
        /// Obtiene los Precios asignados a un Artículo
        /// </summary>
        /// <param name="idArticulo">Identificador del Artículo</param>
        /// <param name="idRegion">Identificador de la Región</param>
        /// <param name="tipo">Tipo de Precios </param>
        /// <param name="status">Status de los Precios a obtener</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <returns>Colección de Precios del Artículo</returns>
        public static ArticuloPrecios ObtenerPreciosPorArticulo(uint idArticulo, uint idRegion = 0, TipoPrecio tipo = TipoPrecio.Todos, Status status = Entities.Status.Activo, DbConnection conexion = null)
        {
            // Inicializa variables
            Command comando = CommandsHelper.GetCommand("ArticulosPrecio.ObtenerPorArticulo");

            // Asigna los parámetros de entrada
            comando["P_IdArticulo"] = idArticulo;
            comando["P_IdRegion"] = idRegion;
            comando["P_CveTipo"] = TipoPrecioHelper.ToString(tipo);
            comando["P_CveStatus"] = StatusHelper.ToString(status);

            // Obtiene el resultado
            return comando.GetCollection(Globales.ConnectionString, typeof(ArticuloPrecios), conexion) as ArticuloPrecios;
        }
        #endregion

        #region ArticulosCambioPrecio
        /// <summary>
        /// Obtiene un Cambio de Precio de Artículo por el identificador suministrado
        /// </summary>
        /// <param name="id">Identificador del registro a obtener</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <returns>Información del Cambio de Precio de Artículo o Null si no existe</returns>
        public static CambioPrecio ObtenerCambioPrecio(uint id, DbConnection conexion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.ObtenerPorId");

            // Asigna los parámetros de entrada
            comando["P_Id"] = id;

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // Only the first row is used. The method returns null when there is none.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Lee todos los registros que devuelve el comando
                    if (reader.Read())
                        return new CambioPrecio(reader);
                }
            }

            // Regresa el resultado
            return null;
        }

        /// <summary>
        /// Obtiene los Cambios de Precio de un artículo particular de la región
        /// </summary>
        /// <param name="idArticulo">Identificador del Artículo</param>
        /// <param name="idRegion">Identificador de la Región</param>
        /// <param name="status">Status de los Cambios de Precio a Recuperar</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <returns>Colección de Cambios en Precio del Artículo</returns>
        public static CambiosPrecio ObtenerCambiosPrecioPorArticulo(uint idArticulo,
                                                                    uint idRegion = 0,
                                                                    StatusCambioPrecio status = StatusCambioPrecio.Pendiente,
                                                                    DbConnection conexion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.ObtenerPorArticulo");

            // Asigna los parámetros de entrada
            comando["P_IdArticulo"] = idArticulo;
            comando["P_IdRegion"] = idRegion;
            comando["P_CveStatus"] = StatusCambioPrecioHelper.ToString(status);

            // Definición de comando
            using (ConnectionWrapper conn = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                // The collection reads every row while the reader is still open.
                using (DbDataReader reader = SqlHelper.ExecuteReader(conn, comando))
                {
                    // Lee todos los registros que devuelve el comando
                    return new CambiosPrecio(reader);
                }
            }
        }

        /// <summary>
        /// Aplica un Cambio de Precio de Artículo que se encuentra pendiente
        /// registrado en la Base de Datos
        /// </summary>
        /// <param name="id">Identificador del registro a aplicar</param>
        /// <param name="idusuario">Usuario que solicita la aplicación del Cambio de Precio</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <param name="transaccion">Transacción a la Base de Datos</param>
        /// <returns>Registro Actualizado con el cambio aplicado</returns>
        public static CambioPrecio AplicarCambioPrecio(uint id, uint idusuario, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.AplicarPorId");

            // Asignación de parámetros
            comando["P_Id"] = id;
            comando["P_Usuario"] = idusuario;

            // creacion de objeto reader para recibir retorno
            CambioPrecio registro = null;

            // Applying a change is committed even when no row comes back, and in that case the
            // method returns null.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (DbDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new CambioPrecio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Aplica un Cambio de Precio de Artículo que se encuentra pendiente
        /// registrado en la Base de Datos
        /// </summary>
        /// <param name="precio">Artículo a Aplicar el Cambio de Precio de Artículo</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <param name="transaccion">Transacción a la Base de Datos</param>
        /// <returns>Registro Actualizado con el cambio aplicado</returns>
        public static CambioPrecio AplicarCambioPrecio(CambioPrecio precio, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.AplicarPorId");

            // Asignación de parámetros
            comando["P_Id"] = precio.Id;
            comando["P_IdRegion"] = precio.IdRegion;
            comando["P_IdArticulo"] = precio.IdArticulo;
            comando["P_IdPrecio"] = precio.IdPrecio;
            comando["P_Precio"] = precio.Importe;
            // Fecha is passed with its time of day, unlike the save and cancel overloads, which
            // send only the date.
            comando["P_Fecha"] = precio.Fecha;
            comando["P_Usuario"] = precio.AplicadoPor;

            // creacion de objeto reader para recibir retorno
            CambioPrecio registro = null;

            // The reader is disposed before Commit. When no row comes back, the transaction still
            // commits and the method returns null.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (DbDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new CambioPrecio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Ejecuta un comando para crear o modificar un Cambio de Precio de Artículo y regresa un objeto con la información actualizada.
        /// </summary>
        /// <param name="idregion">Indica la Región del cambio de Artículo a crear o 0 para crear uno nuevo</param>
        /// <param name="idarticulo">Indica el Artículo del Cambio de Precio de Artículo a crear o 0 para crear uno nuevo</param>
        /// <param name="tipo">Indica el Tipo de Precio Base del Cambio de Precio de Artículo a crear o 0 para crear uno nuevo</param>
        /// <param name="importe">Indica el Precio Base del Cambio de Precio de Artículo a crear o 0 para crear uno nuevo</param>
        /// <param name="fecha">Indica la Fecha de Vigencia del Cambio de Precio de Artículo a crear o 0 para crear uno nuevo</param>
        /// <param name="idusuario">Indica el Identificador del usuario que hace la petición</param>
        /// <param name="conexion">Conexión a la Base de Datos</param>
        /// <param name="transaccion">Transacción a la Base de Datos</param>
        /// <returns>Registro creado o modificado</returns>
        public static CambioPrecio GuardarCambioPrecio(uint idregion,
                                                        uint idarticulo,
                                                        TipoPrecio tipo,
                                                        decimal importe,
                                                        DateTime fecha,
                                                        uint idusuario,
                                                        DbConnection conexion = null,
                                                        DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.Guardar");

            // Asigna los parámetros de entrada
            comando["P_IdRegion"] = idregion;
            comando["P_IdArticulo"] = idarticulo;
            comando["P_CvePrecioBase"] = TipoPrecioHelper.ToString(tipo);
            comando["P_Precio"] = importe;
            // The date is sent exactly as given, including its time of day.
            comando["P_Fecha"] = fecha;
            comando["P_Usuario"] = idusuario;

            // Definición de comando
            CambioPrecio registro = null;

            // The reader is disposed before Commit, as in every write in this class.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (DbDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // The saved change is read from the second result set, so the first one is
                    // skipped here. If the command returns only one result set, Read finds no row,
                    // registro stays null and the transaction is still committed.
                    reader.NextResult();

                    if (reader.Read())
                        registro = new CambioPrecio(reader);
                }

                trans.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Ejecuta un comando para crear o modificar un CambioPrecio y regresa un objeto con la información actualizada.
        /// </summary>
        /// <param name="registro">Indica el Cambio de Precio a guardar, si existe un registro con el mismo id, se modifica uno nuevo se crea uno nuevo.</param>
        /// <param name="conexion">Conexion a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>True si se guardo correctamente, false si no se guardo</returns>
        public static bool GuardarCambioPrecio(Entities.CambioPrecio registro,
                                                DbConnection conexion = null,
                                                DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.Guardar");

            // Asigna los parámetros de entrada
            comando["P_IdRegion"] = registro.IdRegion;
            comando["P_IdArticulo"] = registro.IdArticulo;
            comando["P_IdPrecio"] = registro.IdPrecio;
            comando["P_Precio"] = registro.Importe;
            // Only the date part is sent, so any time of day on the change is dropped. For
            // example, 14:30 on a given day becomes 00:00 on that same day.
            comando["P_Fecha"] = registro.Fecha.Date;
            comando["P_Usuario"] = registro.CreadoPor;

            bool valido = false;

            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // As in the other overload, the first result set is skipped and the saved
                    // change is read from the second. If there is no second set, no row is read
                    // and the method returns false, but the transaction is still committed.
                    reader.NextResult();
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                    {
                        registro.Extract(reader);
                        valido = true;
                    }
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            return valido;
        }

        /// <summary>
        /// Cancela el Cambio de Precio de Artículo indicado si es posible
        /// </summary>
        /// <param name="id">Identificador del Cambio de Precio de Artículo que se desea cancelar</param>
        /// <param name="idUsuario">Usuario que lo realiza el cambio de Precio de Artículo</param>
        /// <param name="conexion">Conexión a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>Cambio de Precio de Artículo Cancelado.</returns>
        public static CambioPrecio CancelarCambioPrecio(uint id, uint idUsuario, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.CancelarPorId");

            // Asigna los parámetros de entrada
            comando["P_Id"] = id;
            comando["P_Usuario"] = idUsuario;

            // creacion de objeto reader para recibir retorno
            CambioPrecio registro = null;

            // Cancelling commits even when no row comes back, and the method then returns null.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new CambioPrecio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Cancela el Cambio de Precio de Artículo indicado si es posible
        /// </summary>
        /// <param name="precio">Cambio de Precio de Artículo a Cancelar</param>
        /// <param name="conexion">Conexión a la base de datos</param>
        /// <param name="transaccion">Transacción a la base de datos</param>
        /// <returns>Cambio de Precio de Artículo Cancelado.</returns>
        public static CambioPrecio CancelarCambioPrecio(CambioPrecio precio, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            // Inicializa el comando
            Command comando = CommandsHelper.GetCommand("ArticulosCambioPrecio.CancelarPorId");

            // Asigna los parámetros de entrada
            comando["P_Id"] = precio.Id;
            comando["P_IdRegion"] = precio.IdRegion;
            comando["P_IdArticulo"] = precio.IdArticulo;
            comando["P_IdPrecio"] = precio.IdPrecio;
            // Only the date part is sent to the command.
            comando["P_Fecha"] = precio.Fecha.Date;
            comando["P_Usuario"] = precio.AplicadoPor;

            // creacion de objeto reader para recibir retorno
            CambioPrecio registro = null;

            // This commits even when no row comes back, and the method then returns null.
            using (TransactionWrapper trans = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(trans, comando))
                {
                    // Agrega el registro si se encontró.
                    if (reader.Read())
                        registro = new CambioPrecio(reader);
                }

                // Realiza el commit de la transacción
                trans.Commit();
            }

            return registro;
        }
        #endregion
    }
}
