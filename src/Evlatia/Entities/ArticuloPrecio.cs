using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Precio de un artículo en una región para una lista de precios.
    /// </summary>
    public class ArticuloPrecio
    {
        public ArticuloPrecio()
        {
        }

        /// <summary>
        /// Crea el precio con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public ArticuloPrecio(IDataReader reader)
        {
            IdRegion = (uint)reader["IdRegion"];
            IdArticulo = (uint)reader["IdArticulo"];
            IdPrecio = (uint)reader["IdPrecio"];
            Importe = (decimal)reader["Importe"];
        }

        public uint IdRegion { get; set; }

        public uint IdArticulo { get; set; }

        public uint IdPrecio { get; set; }

        public decimal Importe { get; set; }
    }

    /// <summary>
    /// Colección de precios de artículos.
    /// </summary>
    public class ArticuloPrecios : List<ArticuloPrecio>
    {
        public ArticuloPrecios()
        {
        }

        public ArticuloPrecios(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public ArticuloPrecios(IDataReader reader)
        {
            while (reader.Read())
                Add(new ArticuloPrecio(reader));
        }
    }
}
