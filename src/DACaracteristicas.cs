/*
 * Reads and writes characteristic records by fetching a named command from CommandsHelper, filling
 * its P_ parameters and running it. Reads go through a ConnectionWrapper and turn the first reader
 * row into a Caracteristica, or the whole reader into a Caracteristicas collection. Writes that
 * return a record go through a TransactionWrapper, read back one row, then commit. Link and unlink
 * calls for lines, extensions and articles leave execution and commit to Command.TryCommit. Each
 * method takes an optional connection, which DAExtensiones.ObtenerPorId and DALineas.ObtenerPorId
 * pass on when they attach characteristics to the record they loaded.
 */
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
    /// Every member is static and no fields are shared, so each call builds its own command and
    /// wrapper and calls do not depend on one another's order.
    /// </summary>
    public class DACaracteristicas
    {
        /// <summary>
        /// Obtiene una característica por su identificador.
        /// </summary>
        /// <param name="id">Identificador de la característica.</param>
        /// <param name="conexion">Conexión.</param>
        public static Caracteristica? ObtenerPorId(uint id, DbConnection? conexion = null)
        {
            // A command is fetched afresh on every call, so parameters set here never leak into
            // another call.
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorId");

            command["P_ID"] = id;

            // The reader is declared inside the wrapper's block, so it is disposed before the
            // wrapper when the method returns from within the block.
            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                // Only the first row is used; any further rows are ignored, and an empty result
                // gives null rather than an exception.
                return reader.Read() ? new Caracteristica(reader) : null;
            }
        }

        public static Caracteristica? ObtenerPorNombre(string nombre, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorNombre");

            command["P_Nombre"] = nombre;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return reader.Read() ? new Caracteristica(reader) : null;
            }
        }

        /// <summary>
        /// Status becomes its string key through StatusHelper, and paging values go through
        /// unchanged; the Caracteristicas constructor consumes the whole reader, so this method
        /// never returns null.
        /// </summary>
        public static Caracteristicas Obtener(Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.Obtener");

            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Caracteristicas(reader);
            }
        }

        /// <summary>
        /// DALineas.ObtenerPorId calls this with Status.Indiferente and paging 0, 0 after closing
        /// its own reader, to fill Linea.Caracteristicas.
        /// </summary>
        public static Caracteristicas ObtenerPorLinea(uint idlinea, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorLinea");

            command["P_IdLinea"] = idlinea;
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Caracteristicas(reader);
            }
        }

        /// <summary>
        /// DAExtensiones.ObtenerPorId calls this with Status.Indiferente and paging 0, 0 after
        /// closing its own reader, using the extension id it was given.
        /// </summary>
        public static Caracteristicas ObtenerPorExtension(uint idextension, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorExtension");

            command["P_IdExtension"] = idextension;
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Caracteristicas(reader);
            }
        }

        /// <summary>
        /// Same shape as ObtenerPorLinea, keyed by P_IdArticulo instead of P_IdLinea.
        /// </summary>
        public static Caracteristicas ObtenerPorArticulo(uint idarticulo, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorArticulo");

            command["P_IdArticulo"] = idarticulo;
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Caracteristicas(reader);
            }
        }

        /// <summary>
        /// The article id comes first and the characteristic id second; both are uint, so swapped
        /// arguments still compile.
        /// </summary>
        public static Caracteristica? ObtenerPorIdPorArticulo(uint idarticulo, uint idcaracteristica, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.ObtenerPorIdPorArticulo");

            command["P_IdArticulo"] = idarticulo;
            command["P_IdCaracteristica"] = idcaracteristica;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return reader.Read() ? new Caracteristica(reader) : null;
            }
        }


        /// <summary>
        /// The criterio text goes into P_Busqueda exactly as given, with no trimming or null check
        /// here.
        /// </summary>
        public static Caracteristicas Buscar(string criterio, Status status = Status.Activo, uint pagina = 0, uint registros = 0, DbConnection? conexion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.Buscar");

            command["P_Busqueda"] = criterio;
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Pagina"] = pagina;
            command["P_Registros"] = registros;

            using (ConnectionWrapper connection = new(Globales.ConnectionString, conexion))
            {
                using DbDataReader reader = SqlHelper.ExecuteReader(connection, command);

                return new Caracteristicas(reader);
            }
        }

        /// <summary>
        /// Joins the values with a pipe before delegating; for example { "Rojo", "Azul" } becomes
        /// "Rojo|Azul", an empty array becomes an empty string, and a null array makes string.Join
        /// throw ArgumentNullException.
        /// </summary>
        public static Caracteristica? Guardar(uint id, uint orden, string nombre, string[] valores, string predeterminado, Status status, uint usuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            return Guardar(id, orden, nombre, string.Join("|", valores), predeterminado, status, usuario, conexion, transaccion);
        }

        public static Caracteristica? Guardar(uint id, uint orden, string nombre, string valores, string predeterminado, Status status, uint usuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.Guardar");

            command["P_Id"] = id;
            command["P_Orden"] = orden;
            command["P_Nombre"] = nombre;
            command["P_Valores"] = valores;
            command["P_Predeterminado"] = predeterminado;
            command["P_CveStatus"] = StatusHelper.ToString(status);
            command["P_Usuario"] = usuario;

            // Stays null when the command returns no row, and the transaction is still committed
            // in that case.
            Caracteristica? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                // Commit runs only after this reader block ends; if ExecuteReader or the
                // Caracteristica constructor throws, Commit is skipped and the exception leaves
                // through the wrapper's dispose.
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Caracteristica(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Sends the same parameters as the other overloads but takes them from the record; a null
        /// registro throws on the first property read.
        /// </summary>
        public static bool Guardar(ref Caracteristica registro, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.Guardar");

            command["P_Id"] = registro.Id;
            command["P_Orden"] = registro.Orden;
            command["P_Nombre"] = registro.Nombre;
            // Opciones is joined with a pipe just as in the array overload, so both overloads send
            // P_Valores in the same form.
            command["P_Valores"] = string.Join("|", registro.Opciones);
            command["P_Predeterminado"] = registro.Predeterminado;
            command["P_CveStatus"] = StatusHelper.ToString(registro.Status);
            // ModificadoPor supplies the user id that the other overloads take as a separate
            // argument.
            command["P_Usuario"] = registro.ModificadoPor;

            bool guardado = false;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read())
                    {
                        // Extract overwrites the caller's own instance with the row read back, so
                        // the object holds what the command returned; with no row the record is
                        // left as it was and false is returned.
                        registro.Extract(reader);
                        guardado = true;
                    }
                }
                // Reached only if reading did not throw, and, as in the other write methods, it
                // commits whether or not a row came back.
                transaccionwrapper.Commit();
            }

            return guardado;
        }

        /// <summary>
        /// Returns the record read back after cancelling, or null when the command gives no row;
        /// the transaction is committed either way.
        /// </summary>
        public static Caracteristica? Cancelar(uint id, uint idUsuario, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.Cancelar");

            command["P_Id"] = id;
            command["P_Usuario"] = idUsuario;

            Caracteristica? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    if (reader.Read()) registro = new Caracteristica(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }

        public static bool AgregarLinea(uint idlinea, uint idcaracteristica, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.AgregarLinea");

            command["P_IdLinea"] = idlinea;
            command["P_IdCaracteristica"] = idcaracteristica;

            // The boolean comes straight from TryCommit, which receives the connection string, the
            // optional connection and the optional transaction unchanged.
            return command.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        public static bool RemoverLinea(uint idlinea, uint idcaracteristica, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.RemoverLinea");

            command["P_IdLinea"] = idlinea;
            command["P_IdCaracteristica"] = idcaracteristica;

            return command.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        /// <summary>
        /// Mirrors AgregarLinea with P_IdExtension in place of P_IdLinea.
        /// </summary>
        public static bool AgregarExtension(uint idextension, uint idcaracteristica, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.AgregarExtension");

            command["P_IdExtension"] = idextension;
            command["P_IdCaracteristica"] = idcaracteristica;

            return command.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        public static bool RemoverExtension(uint idextension, uint idcaracteristica, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.RemoverExtension");

            command["P_IdExtension"] = idextension;
            command["P_IdCaracteristica"] = idcaracteristica;

            return command.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }

        /// <summary>
        /// Unlike the other link methods, this one also sends a value and reads back a
        /// Caracteristica through a TransactionWrapper instead of calling TryCommit.
        /// </summary>
        public static Caracteristica? AgregarArticulo(uint idarticulo, uint idcaracteristica, string valor, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.AgregarArticulo");

            command["P_IdArticulo"] = idarticulo;
            command["P_IdCaracteristica"] = idcaracteristica;
            command["P_Valor"] = valor;

            Caracteristica? registro = null;

            using (TransactionWrapper transaccionwrapper = new(Globales.ConnectionString, conexion, transaccion))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(transaccionwrapper, command))
                {
                    // Only the first row is turned into a record; with no row the result stays
                    // null while the commit still runs.
                    if (reader.Read()) registro = new Caracteristica(reader);
                }

                transaccionwrapper.Commit();
            }

            return registro;
        }

        /// <summary>
        /// Unlike AgregarArticulo, removal sends no value and reports only the boolean from
        /// TryCommit.
        /// </summary>
        public static bool RemoverArticulo(uint idarticulo, uint idcaracteristica, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            Command command = CommandsHelper.GetCommand("Caracteristicas.RemoverArticulo");

            command["P_IdArticulo"] = idarticulo;
            command["P_IdCaracteristica"] = idcaracteristica;

            return command.TryCommit(Globales.ConnectionString, conexion, transaccion);
        }
    }
}
