// Stand-in for the outside data-access framework Telnotra.Data: connection and transaction wrappers
// over MySqlConnector.
using System;
using System.Data.Common;
using MySqlConnector;

namespace Telnotra.Data.Wrappers
{
    /// <summary>
    /// Usa la conexión del llamador y la deja abierta, o abre una propia que cierra al desecharse.
    /// </summary>
    public class ConnectionWrapper : IDisposable
    {
        private readonly bool propia;

        public ConnectionWrapper(string connectionString, DbConnection? conexion)
        {
            propia = conexion == null;
            Connection = conexion ?? Abrir(connectionString);
        }

        public DbConnection Connection { get; }

        /// <summary>
        /// Abre una conexión que admite comandos sin transacción aunque ésta tenga una abierta.
        /// </summary>
        internal static MySqlConnection Abrir(string connectionString)
        {
            MySqlConnection conexion = new(new MySqlConnectionStringBuilder(connectionString) { IgnoreCommandTransaction = true }.ConnectionString);
            conexion.Open();
            return conexion;
        }

        public void Dispose()
        {
            if (propia)
                Connection.Dispose();
        }
    }

    /// <summary>
    /// Usa la conexión o transacción del llamador sin confirmarla, o abre una conexión y una
    /// transacción propias: Commit confirma y desechar sin Commit deshace.
    /// </summary>
    public class TransactionWrapper : IDisposable
    {
        private readonly bool propia;

        public TransactionWrapper(string connectionString, DbConnection? conexion = null, DbTransaction? transaccion = null)
        {
            propia = conexion == null && transaccion == null;
            Connection = conexion ?? transaccion?.Connection ?? ConnectionWrapper.Abrir(connectionString);
            Transaction = propia ? Connection.BeginTransaction() : transaccion;
        }

        public DbConnection Connection { get; }

        public DbTransaction? Transaction { get; }

        public void Commit()
        {
            if (propia)
                Transaction!.Commit();
        }

        public void Dispose()
        {
            if (propia)
            {
                Transaction!.Dispose();
                Connection.Dispose();
            }
        }
    }
}
