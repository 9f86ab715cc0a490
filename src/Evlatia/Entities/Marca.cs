using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Marca de artículos.
    /// </summary>
    public class Marca
    {
        public Marca()
        {
        }

        /// <summary>
        /// Crea la marca con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Marca(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public string Nombre { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            Nombre = (string)reader["Nombre"];
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de marcas.
    /// </summary>
    public class Marcas : List<Marca>
    {
        public Marcas()
        {
        }

        public Marcas(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Marcas(IDataReader reader)
        {
            while (reader.Read())
                Add(new Marca(reader));
        }
    }
}
