using System;
using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Cambio programado del precio de un artículo en una región para una lista de precios.
    /// </summary>
    public class CambioPrecio
    {
        public CambioPrecio()
        {
        }

        /// <summary>
        /// Crea el cambio de precio con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public CambioPrecio(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public uint IdRegion { get; set; }

        public uint IdArticulo { get; set; }

        public uint IdPrecio { get; set; }

        public decimal Importe { get; set; }

        /// <summary>
        /// Fecha de vigencia.
        /// </summary>
        public DateTime Fecha { get; set; }

        public uint CreadoPor { get; set; }

        public uint AplicadoPor { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            IdRegion = (uint)reader["IdRegion"];
            IdArticulo = (uint)reader["IdArticulo"];
            IdPrecio = (uint)reader["IdPrecio"];
            Importe = (decimal)reader["Importe"];
            Fecha = (DateTime)reader["Fecha"];
            CreadoPor = (uint)reader["CreadoPor"];
            AplicadoPor = reader["AplicadoPor"] as uint? ?? 0;
        }
    }

    /// <summary>
    /// Colección de cambios de precio.
    /// </summary>
    public class CambiosPrecio : List<CambioPrecio>
    {
        public CambiosPrecio()
        {
        }

        public CambiosPrecio(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public CambiosPrecio(IDataReader reader)
        {
            while (reader.Read())
                Add(new CambioPrecio(reader));
        }
    }
}
