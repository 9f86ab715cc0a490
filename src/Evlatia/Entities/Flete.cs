using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Flete entre dos ciudades, con el estado y el país de cada extremo.
    /// </summary>
    public class Flete
    {
        public Flete()
        {
        }

        /// <summary>
        /// Crea el flete con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Flete(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        /// <summary>
        /// Ciudad de origen.
        /// </summary>
        public uint IdOrigen { get; set; }

        public uint IdEstadoOrigen { get; set; }

        public uint IdPaisOrigen { get; set; }

        /// <summary>
        /// Ciudad de destino.
        /// </summary>
        public uint IdDestino { get; set; }

        public uint IdEstadoDestino { get; set; }

        public uint IdPaisDestino { get; set; }

        public uint TiempoEntrega { get; set; }

        public decimal Precio { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            IdOrigen = (uint)reader["IdOrigen"];
            IdEstadoOrigen = (uint)reader["IdEstadoOrigen"];
            IdPaisOrigen = (uint)reader["IdPaisOrigen"];
            IdDestino = (uint)reader["IdDestino"];
            IdEstadoDestino = (uint)reader["IdEstadoDestino"];
            IdPaisDestino = (uint)reader["IdPaisDestino"];
            TiempoEntrega = (uint)reader["TiempoEntrega"];
            Precio = (decimal)reader["Precio"];
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de fletes.
    /// </summary>
    public class Fletes : List<Flete>
    {
        public Fletes()
        {
        }

        public Fletes(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Fletes(IDataReader reader)
        {
            while (reader.Read())
                Add(new Flete(reader));
        }
    }
}
