// Stand-in for the outside data-access framework Telnotra.Data, which no registry serves: only the
// members that the data library calls, handing the real work to MySqlConnector against MariaDB.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using Telnotra.Data.Wrappers;

namespace Telnotra.Data.Commands
{
    /// <summary>
    /// Procedimiento almacenado con nombre y los valores que el llamador asigna a sus parámetros.
    /// </summary>
    public class Command
    {
        private readonly Dictionary<string, object?> valores = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Crea el comando del procedimiento indicado.
        /// </summary>
        /// <param name="nombre">Nombre del procedimiento almacenado.</param>
        public Command(string nombre)
        {
            Nombre = nombre;
        }

        /// <summary>
        /// Nombre del procedimiento almacenado.
        /// </summary>
        public string Nombre { get; }

        /// <summary>
        /// Valor de un parámetro por su nombre; tras ejecutar, los de salida traen lo que devolvió
        /// el procedimiento.
        /// </summary>
        /// <param name="parametro">Nombre del parámetro.</param>
        public object? this[string parametro]
        {
            get => valores.TryGetValue(parametro, out object? valor) ? valor : null;
            set => valores[parametro] = value;
        }

        /// <summary>
        /// Ejecuta el comando y regresa el valor de salida indicado.
        /// </summary>
        public object? GetValue(string connectionString, string salida, DbConnection? conexion)
        {
            using ConnectionWrapper wrapper = new(connectionString, conexion);
            Ejecutar(wrapper.Connection, null);
            return this[salida];
        }

        /// <summary>
        /// Ejecuta el comando en la transacción y regresa el parámetro indicado como entero sin
        /// signo, 0 cuando es nulo.
        /// </summary>
        public uint GetUInt(TransactionWrapper wrapper, string nombre)
        {
            Ejecutar(wrapper.Connection, wrapper.Transaction);
            return this[nombre] is null or DBNull ? 0 : Convert.ToUInt32(this[nombre]);
        }

        /// <summary>
        /// Ejecuta el comando y lo confirma; false cuando la base de datos lo rechaza.
        /// </summary>
        public bool TryCommit(string connectionString, DbConnection? conexion, DbTransaction? transaccion)
        {
            using TransactionWrapper wrapper = new(connectionString, conexion, transaccion);
            try
            {
                Ejecutar(wrapper.Connection, wrapper.Transaction);
            }
            catch (MySqlException)
            {
                return false;
            }
            wrapper.Commit();
            return true;
        }

        /// <summary>
        /// Construye un objeto del tipo indicado con el primer registro, o null si no hay ninguno.
        /// </summary>
        public object? GetEntity(string connectionString, Type tipo, DbConnection? conexion)
        {
            using ConnectionWrapper wrapper = new(connectionString, conexion);
            using DbDataReader reader = SqlHelper.ExecuteReader(wrapper, this);
            return reader.Read() ? Activator.CreateInstance(tipo, reader) : null;
        }

        /// <summary>
        /// Construye la colección del tipo indicado con todos los registros.
        /// </summary>
        public object? GetCollection(string connectionString, Type tipo, DbConnection? conexion)
        {
            using ConnectionWrapper wrapper = new(connectionString, conexion);
            using DbDataReader reader = SqlHelper.ExecuteReader(wrapper, this);
            return Activator.CreateInstance(tipo, reader);
        }

        /// <summary>
        /// Prepara la llamada: la lista de parámetros del procedimiento decide nombres, tipos y
        /// direcciones, y el parámetro que no se asignó va como NULL.
        /// </summary>
        internal MySqlCommand Crear(DbConnection conexion, DbTransaction? transaccion)
        {
            MySqlCommand comando = new("`" + Nombre.Replace("`", "``") + "`", (MySqlConnection)conexion, (MySqlTransaction?)transaccion)
            {
                CommandType = CommandType.StoredProcedure
            };
            MySqlCommandBuilder.DeriveParameters(comando);
            foreach (MySqlParameter parametro in comando.Parameters)
                parametro.Value = this[parametro.ParameterName.TrimStart('@')] ?? DBNull.Value;
            return comando;
        }

        private void Ejecutar(DbConnection conexion, DbTransaction? transaccion)
        {
            using MySqlCommand comando = Crear(conexion, transaccion);
            comando.ExecuteNonQuery();
            foreach (MySqlParameter parametro in comando.Parameters)
                if (parametro.Direction != ParameterDirection.Input)
                    this[parametro.ParameterName.TrimStart('@')] = parametro.Value;
        }
    }

    /// <summary>
    /// Entrega los comandos por su nombre.
    /// </summary>
    public static class CommandsHelper
    {
        /// <summary>
        /// Regresa un comando nuevo para el procedimiento almacenado indicado.
        /// </summary>
        public static Command GetCommand(string nombre) => new(nombre);
    }
}
