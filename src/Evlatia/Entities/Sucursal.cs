using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Sucursal ligada a un artículo.
    /// </summary>
    public class Sucursal
    {
        /// <summary>
        /// Crea la sucursal con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Sucursal(IDataReader reader)
        {
            Id = (uint)reader["Id"];
        }

        public uint Id { get; set; }
    }

    /// <summary>
    /// Colección de sucursales.
    /// </summary>
    public class Sucursales : List<Sucursal>
    {
        public Sucursales()
        {
        }

        public Sucursales(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Sucursales(IDataReader reader)
        {
            while (reader.Read())
                Add(new Sucursal(reader));
        }
    }
}
