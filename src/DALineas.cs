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
    /// Static data access for product lines, built the same way as the other catalogue classes.
    /// </summary>
    public class DALineas
    {
        /// <summary>
        /// Obtiene una línea por su identificador, con sus características.
        /// </summary>
        /// <param name="id">Identificador de la línea.</param>
        /// <param name="conexion">Conexión.</param>
        public static Linea? ObtenerPorId(uint id, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.ObtenerPorId");

            command["P_ID"] = id;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                // Characteristics are attached only on a hit, with Indiferente status and paging
                // 0, 0 so every linked characteristic is included; the reader is closed first, so
                // this second query can also run on the caller's connection.
                Linea? registro = reader.Read() ? new Linea(reader) : null;
                reader.Close();
                if (registro != null)
                    registro.Caracteristicas = DACaracteristicas.ObtenerPorLinea(id, Status.Indiferente, 0, 0, conexion);
                return registro;
            }
        }

        /// <summary>
        /// Obtiene las líneas.
        /// </summary>
        /// <param name="tipo">Tipo de Artículo.</param>
        /// <param name="status">Status</param>
        /// <param name="pagina">Número de página, empieza en 1.</param>
        /// <param name="registros">Registros por página, con 0 se obtienen todos.</param>
        /// <param name="conexion">Conexión.</param>
        public static Lineas Obtener(TipoArticulo tipo = TipoArticulo.Ninguno, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.Obtener");

            command["P_CveTipo"] = TipoArticuloHelper.ToString(tipo);
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Lineas(reader);
            }
        }

        /// <summary>
        /// Obtiene las líneas que cumplen los filtros.
        /// </summary>
        /// <param name="parametros">Filtros.</param>
        /// <param name="pagina">Número de página, empieza en 1.</param>
        /// <param name="registros">Registros por página, con 0 se obtienen todos.</param>
        /// <param name="conexion">Conexión.</param>
        public static Lineas Obtener(Linea parametros, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.Obtener");

            command["P_CveTipo"] = TipoArticuloHelper.ToString(parametros.Tipo);
            command["P_CveStatus"] = StatusHelper.ToString(parametros.Status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Lineas(reader);
            }
        }

        /// <summary>
        /// Guarda el registro.
        /// </summary>
        /// <param name="id">Identificador del registro.</param>
        /// <param name="nombre">Nombre.</param>
        /// <param name="tipo">Tipo de Artículo.</param>
        /// <param name="precios">Jerarquía de precios.</param>
        /// <param name="status">Status.</param>
        /// <param name="usuario">Id. del Usuario</param>
        /// <param name="conexion">Conexion.</param>
        /// <param name="transaccion">Transacción.</param>
        public static Linea? Guardar(uint id, string nombre, TipoArticulo tipo, OrigenPrecio precios, Status status, uint usuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.Guardar");

            command["P_Id"] = id;
            command["P_Nombre"] = nombre;
            command["P_CveTipo"] = TipoArticuloHelper.ToString(tipo);
            // The price origin goes through ToString, so the command receives the enum name, not a
            // helper code as the other enums do.
            command["P_OrigenPrecio"] = precios.ToString();
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Usuario"] = usuario;

            Linea? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Linea(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Saves an existing line and refreshes it in place; true only when a row came back.
        /// </summary>
        public static bool GuardarLinea(ref Linea registro, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.Guardar");

            command["P_Id"] = registro.Id;
            command["P_Nombre"] = registro.Nombre;
            command["P_CveTipo"] = TipoArticuloHelper.ToString(registro.Tipo);
            command["P_OrigenPrecio"] = registro.OrigenPrecio.ToString();
            command["P_CveStatus"] = StatusHelper.ToString(registro.Status);
            command["P_Usuario"] = registro.ModificadoPor;

            bool guardado = false;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read())
                    {
                        // Extract replaces the caller's values with the stored row, so the object
                        // matches the database after saving.
                        registro.Extract(reader);
                        guardado = true;
                    }
                }
                // Commit also runs when no row is returned, so a false result does not undo any
                // change the command made.
                transaccionwrapper.Commit();
            }

            return guardado;
        }

        /// <summary>
        /// Cancela el registro.
        /// </summary>
        /// <param name="id">Identificador del registro.</param>
        /// <param name="idUsuario">Id. del Usuario</param>
        /// <param name="conexion">Conexion.</param>
        /// <param name="transaccion">Transacción.</param>
        public static Linea? Cancelar(uint id, uint idUsuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Lineas.Cancelar");

            command["P_Id"] = id;
            command["P_Usuario"] = idUsuario;

            Linea? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Linea(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }
    }
}
