/*
 * Reads, searches, saves and cancels Flete records through named stored commands fetched from
 * CommandsHelper. Single-record lookups read only the first row of the result and signal absence
 * with null or false. List queries build a Fletes collection from the whole reader, together with
 * page and row-count parameters. Writes take an optional caller connection and transaction.
 * GuardarFlete runs its save inside a TransactionWrapper, reads the new id back and reloads the
 * record through Obtener on the same connection before committing.
 */
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;
using Telnotra.Data;
using Telnotra.Data.Commands;
using System.Data.Common;
using Telnotra.Data.Wrappers;

namespace Evlatia.DataLibrary.Data
{
    public class DAFletes
    {
        /// <summary>
        /// Returns null when the command gives no row, and if several rows come back, only the
        /// first is turned into a Flete.
        /// </summary>
        public static Flete Obtener(uint id, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.ObtenerPorId");
            Comando["P_Id"] = id;
            using (ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    if (dr.Read()) return new Flete(dr);
            }
            return null;
        }

        /// <summary>
        /// Fills an existing instance instead of creating one, using registro.Id as the key. On a
        /// hit, Extract overwrites its fields from the row. On a miss, registro is left untouched
        /// and false is returned.
        /// </summary>
        public static bool Obtener(Flete registro, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.ObtenerPorId");
            Comando["P_Id"] = registro.Id;
            using(ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString,conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    if(dr.Read())
                    {
                        registro.Extract(dr);
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Looks a freight up by its origin and destination pair, with the same first-row-or-null
        /// rule as the lookup by id.
        /// </summary>
        public static Flete Obtener(uint idOrigen, uint idDestino, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.ObtenerPorOrigenDestino");
            Comando["P_IdOrigen"] = idOrigen;
            Comando["P_IdDestino"] = idDestino;
            using (ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    if (dr.Read()) return new Flete(dr);
            }
            return null;
        }

        /// <summary>
        /// Status defaults to Activo and is sent as the string from StatusHelper, while pagina and
        /// registros default to zero and are passed through unchanged.
        /// </summary>
        public static Fletes ObtenerFletes(uint idOrigen, uint idDestino, uint tiempoEntrega, decimal precio, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.Obtener");
            Comando["P_IdOrigen"] = idOrigen;
            Comando["P_IdDestino"] = idDestino;
            Comando["P_TiempoEntrega"] = tiempoEntrega;
            Comando["P_Precio"] = precio;
            Comando["P_CveStatus"] = StatusHelper.ToString(status);
            Comando["P_Pagina"] = pagina;
            Comando["P_Registros"] = registros;
            using(ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    return new Fletes(dr);
            }
        }

        /// <summary>
        /// Runs the same Fletes.Obtener command as the overload above, but takes the filter values,
        /// status included, from a Flete instead of separate arguments.
        /// </summary>
        public static Fletes ObtenerFletes(Flete parametros, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.Obtener");
            Comando["P_IdOrigen"] = parametros.IdOrigen;
            Comando["P_IdDestino"] = parametros.IdDestino;
            Comando["P_TiempoEntrega"] = parametros.TiempoEntrega;
            Comando["P_Precio"] = parametros.Precio;
            Comando["P_CveStatus"] = StatusHelper.ToString(parametros.Status);
            Comando["P_Pagina"] = pagina;
            Comando["P_Registros"] = registros;
            using (ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    return new Fletes(dr);
            }
        }

        public static Fletes BuscarFletes(Flete parametros, uint pagina = 0, uint registros = 0, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.Buscar");
            // IdOrigen and IdDestino are sent as the city ids, alongside the separate state and
            // country ids of each end.
            Comando["P_IdCiudadOrigen"] = parametros.IdOrigen;
            Comando["P_IdEstadoOrigen"] = parametros.IdEstadoOrigen;
            Comando["P_IdPaisOrigen"] = parametros.IdPaisOrigen;
            Comando["P_IdCiudadDestino"] = parametros.IdDestino;
            Comando["P_IdEstadoDestino"] = parametros.IdEstadoDestino;
            Comando["P_IdPaisDestino"] = parametros.IdPaisDestino;
            Comando["P_TiempoEntrega"] = parametros.TiempoEntrega;
            Comando["P_Precio"] = parametros.Precio;
            Comando["P_CveStatus"] = StatusHelper.ToString(parametros.Status);
            Comando["P_Pagina"] = pagina;
            Comando["P_Registros"] = registros;
            using (ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    return new Fletes(dr);
            }
        }

        public static bool GuardarFlete(Flete registro, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.Guardar");
            Comando["P_Id"] = registro.Id;
            Comando["P_IdOrigen"] = registro.IdOrigen;
            Comando["P_IdDestino"] = registro.IdDestino;
            Comando["P_TiempoEntrega"] = registro.TiempoEntrega;
            Comando["P_Precio"] = registro.Precio;
            Comando["P_CveStatus"] = StatusHelper.ToString(registro.Status);
            Comando["P_Usuario"] = registro.ModificadoPor;
            bool respuesta = false;
            using (TransactionWrapper wrapper = new TransactionWrapper(Globales.ConnectionString, conexion, transaccion))
            {
                // GetUInt runs the save and reads P_Id back into registro.Id. A result of 57
                // triggers the reload below and a true return, while 0 leaves registro.Id at 0 and
                // the method returns false.
                registro.Id = Comando.GetUInt(wrapper, "P_Id");
                if(registro.Id != 0)
                {
                    // The reload reuses the wrapper's connection instead of opening another. Its
                    // own true or false result is not checked, so respuesta becomes true whenever
                    // an id came back.
                    Obtener(registro, wrapper.Connection);
                    respuesta = true;
                }
                // Commit runs whether or not an id was returned.
                wrapper.Commit();
            }
            return respuesta;
        }

        public static bool Cancelar(uint id, uint idUsuario, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            Command Comando = CommandsHelper.GetCommand("Fletes.Cancelar");
            Comando["P_Id"] = id;
            Comando["P_Usuario"] = idUsuario;
            // Cancelar records idUsuario as P_Usuario and returns what TryCommit reports.
            return Comando.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }
    }
}
