using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Paquete de descuento que incluye a un artículo.
    /// </summary>
    public class Descuento
    {
        /// <summary>
        /// Crea el descuento con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Descuento(IDataReader reader)
        {
            Id = (uint)reader["Id"];
        }

        public uint Id { get; set; }
    }

    /// <summary>
    /// Colección de descuentos.
    /// </summary>
    public class Descuentos : List<Descuento>
    {
        public Descuentos()
        {
        }

        public Descuentos(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Descuentos(IDataReader reader)
        {
            while (reader.Read())
                Add(new Descuento(reader));
        }
    }
}
