/*
 * Looks up an article's cost by running the ArticulosCosto.Obtener command and reading its O_Costo
 * output, which is seeded with zero before the call.
 */
using System;
using System.Data.Common;
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;
using Telnotra.Data.Commands;

namespace Evlatia.DataLibrary.Data
{
    public class DACostos
    {
        public static decimal ObtenerCosto(uint idArticulo, DbConnection conexion = null)
        {
            Command comando = CommandsHelper.GetCommand("ArticulosCosto.Obtener");
            comando["P_IdArticulo"] = idArticulo;
            comando["O_Costo"] = Decimal.Zero;
            object value = comando.GetValue(Globales.ConnectionString, "O_Costo", conexion);
            // A database NULL yields zero rather than an exception. Otherwise the unboxing cast
            // needs a boxed decimal, so any other numeric type in the output would throw
            // InvalidCastException.
            if (!Convert.IsDBNull(value)) return (decimal)value;
            return Decimal.Zero;
        }

        /// <summary>
        /// This overload runs ArticulosCosto.Obtener, as its twin does, and writes the result into
        /// costo.Importe.
        /// </summary>
        public static void ObtenerCosto(Costo costo, DbConnection conexion = null)
        {
            Command comando = CommandsHelper.GetCommand("ArticulosCosto.Obtener");
            comando["P_IdArticulo"] = costo.IdArticulo;
            comando["O_Costo"] = Decimal.Zero;
            object value = comando.GetValue(Globales.ConnectionString, "O_Costo",conexion);
            // Importe is always overwritten, so a value already on costo is lost even when the
            // database has none.
            if (!Convert.IsDBNull(value)) costo.Importe = (decimal)value;
            else
                costo.Importe = Decimal.Zero;
        }
    }
}
