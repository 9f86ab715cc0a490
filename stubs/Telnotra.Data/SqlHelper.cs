// Stand-in for the outside data-access framework Telnotra.Data: runs a command for its rows.
using System.Data.Common;
using Telnotra.Data.Commands;
using Telnotra.Data.Wrappers;

namespace Telnotra.Data
{
    /// <summary>
    /// Ejecuta comandos y regresa sus registros.
    /// </summary>
    public static class SqlHelper
    {
        public static DbDataReader ExecuteReader(ConnectionWrapper wrapper, Command command)
        {
            return command.Crear(wrapper.Connection, null).ExecuteReader();
        }

        public static DbDataReader ExecuteReader(TransactionWrapper wrapper, Command command)
        {
            return command.Crear(wrapper.Connection, wrapper.Transaction).ExecuteReader();
        }
    }
}
