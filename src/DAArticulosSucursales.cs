/*
 * Reads and changes the pairing of article ids with sucursal ids. Each method fetches one named
 * command from CommandsHelper, fills its P_ parameters and runs it. The two readers run through a
 * ConnectionWrapper built from Globales.ConnectionString and the caller's optional connection, and
 * pass the open reader to a collection constructor. The three writers go through TryCommit with
 * the optional connection and transaction, so a caller can group several of these calls under one
 * transaction. No state is kept between calls.
 */
using System.Data.Common;
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;
using Telnotra.Data;
using Telnotra.Data.Commands;
using Telnotra.Data.Wrappers;

namespace Evlatia.DataLibrary.Data
{
    public class DAArticulosSucursales
    {
        /// <summary>
        /// The Sucursales collection is constructed while the reader is still open. The nested
        /// using blocks then dispose the reader, and after it the wrapper, as soon as that
        /// constructor returns.
        /// </summary>
        public static Sucursales ObtenerPorArticulo(uint idArticulo, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("ArticulosSucursales.ObtenerPorArticulo");
            Comando["P_IdArticulo"] = idArticulo;
            using(ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString,conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    return new Sucursales(dr);
            }
        }

        public static Articulos ObtenerArticulosPorSucursal(uint idSucursal, DbConnection conexion = null)
        {
            Command Comando = CommandsHelper.GetCommand("ArticulosSucursales.ObtenerPorSucursal");
            Comando["P_IdSucursal"] = idSucursal;
            using(ConnectionWrapper Wrapper = new ConnectionWrapper(Globales.ConnectionString, conexion))
            {
                using (DbDataReader dr = SqlHelper.ExecuteReader(Wrapper, Comando))
                    return new Articulos(dr);
            }
        }

        /// <summary>
        /// Returns the result TryCommit reports, and both delete methods below follow the same
        /// pattern.
        /// </summary>
        public static bool Guardar(uint idArticulo, uint idSucursal, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            Command Comando = CommandsHelper.GetCommand("ArticulosSucursales.Guardar");
            Comando["P_IdArticulo"] = idArticulo;
            Comando["P_IdSucursal"] = idSucursal;
            return Comando.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        public static bool BorrarPorId(uint idArticulo, uint idSucursal, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            Command Comando = CommandsHelper.GetCommand("ArticulosSucursales.Borrar");
            Comando["P_IdArticulo"] = idArticulo;
            Comando["P_IdSucursal"] = idSucursal;
            return Comando.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        public static bool BorrarPorArticulo(uint idArticulo, DbConnection conexion = null, DbTransaction transaccion = null)
        {
            Command Comando = CommandsHelper.GetCommand("ArticulosSucursales.BorrarPorArticulo");
            Comando["P_IdArticulo"] = idArticulo;
            return Comando.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }
    }
}
