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
    /// Static data access for line extensions, built the same way as the characteristic class.
    /// </summary>
    public class DAExtensiones
    {
        /// <summary>
        /// Obtiene una extensión por su identificador, con sus características.
        /// </summary>
        /// <param name="id">Identificador de la extensión.</param>
        /// <param name="conexion">Conexión.</param>
        public static Extension? ObtenerPorId(uint id, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Extensiones.ObtenerPorId");

            command["P_ID"] = id;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                // The extension row is read fully, and the reader closed, before the related
                // characteristics are loaded below.
                if (reader.Read())
                {
                    Extension registro = new(reader);
                    reader.Close();

                    // The main characteristic and the characteristic list are loaded through the
                    // caller's connection argument, not the open wrapper, so with no connection
                    // passed each call opens its own.
                    registro.Caracteristica = DACaracteristicas.ObtenerPorId(registro.IdCaracteristica, conexion);
                    // Indiferente with paging 0, 0 is passed so the list covers every linked
                    // characteristic, not only the active ones.
                    registro.Caracteristicas = DACaracteristicas.ObtenerPorExtension(id, Status.Indiferente, 0, 0, conexion);

                    return registro;
                }
            }

            return null;
        }

        /// <summary>
        /// Obtiene las extensiones de una línea.
        /// </summary>
        /// <param name="idlinea">Identificador de la Linea.</param>
        /// <param name="tipo">Tipo de Entrega.</param>
        /// <param name="status">Status</param>
        /// <param name="pagina">Número de página, empieza en 1.</param>
        /// <param name="registros">Registros por página, con 0 se obtienen todos.</param>
        /// <param name="conexion">Conexión.</param>
        public static Extensiones Obtener(uint idlinea, TipoEntrega tipo = TipoEntrega.Ninguno, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            // With the default Ninguno delivery type and Activo status, this lists the active
            // extensions of the line.
            Command command = CommandsHelper.GetCommand("Extensiones.Obtener");

            command["P_IdLinea"] = idlinea;
            command["P_CveEntrega"] = TipoEntregaHelper.ToString(tipo);
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Extensiones(reader);
            }
        }

        /// <summary>
        /// Obtiene las extensiones que cumplen los filtros.
        /// </summary>
        /// <param name="parametros">Filtros.</param>
        /// <param name="pagina">Número de página, empieza en 1.</param>
        /// <param name="registros">Registros por página, con 0 se obtienen todos.</param>
        /// <param name="conexion">Conexión.</param>
        public static Extensiones Obtener(Extension parametros, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Extensiones.Obtener");

            command["P_IdLinea"] = parametros.IdLinea;
            command["P_CveEntrega"] = TipoEntregaHelper.ToString(parametros.Tipo);
            command["P_CveStatus"] = StatusHelper.ToString(parametros.Status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Extensiones(reader);
            }
        }

        /// <summary>
        /// Guarda el registro.
        /// </summary>
        /// <param name="id">Identificador del registro.</param>
        /// <param name="idlinea">Identificador de la Línea.</param>
        /// <param name="idcaracteristica">Identificador de la Característica.</param>
        /// <param name="nombre">Nombre.</param>
        /// <param name="tipo">Tipo de Entrega.</param>
        /// <param name="status">Status.</param>
        /// <param name="usuario">Id. del Usuario</param>
        /// <param name="conexion">Conexion.</param>
        /// <param name="transaccion">Transacción.</param>
        public static Extension? Guardar(uint id, uint idlinea, uint idcaracteristica, string nombre, TipoEntrega tipo, Status status, uint usuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Extensiones.Guardar");

            command["P_Id"] = id;
            command["P_Nombre"] = nombre;
            command["P_IdLinea"] = idlinea;
            command["P_IdCaracteristica"] = idcaracteristica;
            command["P_CveEntrega"] = TipoEntregaHelper.ToString(tipo);
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Usuario"] = usuario;

            Extension? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Extension(reader);
                }

                // Commit comes after the reader is disposed, so the command has finished before
                // the transaction ends.
                transaccionwrapper.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Saves the given extension and refreshes it in place; true only when the command returned
        /// a row.
        /// </summary>
        public static bool Guardar(ref Extension registro, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Extensiones.Guardar");

            command["P_Id"] = registro.Id;
            command["P_Nombre"] = registro.Nombre;
            command["P_IdLinea"] = registro.IdLinea;
            command["P_IdCaracteristica"] = registro.IdCaracteristica;
            command["P_CveEntrega"] = TipoEntregaHelper.ToString(registro.Tipo);
            command["P_CveStatus"] = StatusHelper.ToString(registro.Status);
            command["P_Usuario"] = registro.ModificadoPor;

            bool guardado = false;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read())
                    {
                        // The object is overwritten with the stored values, including any
                        // generated id.
                        registro.Extract(reader);
                        guardado = true;
                    }
                }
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
        public static Extension? Cancelar(uint id, uint idUsuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Extensiones.Cancelar");

            command["P_Id"] = id;
            command["P_Usuario"] = idUsuario;

            Extension? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Extension(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }
    }
}
