using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Extensión de una línea, con su característica principal y sus características.
    /// </summary>
    public class Extension
    {
        public Extension()
        {
        }

        /// <summary>
        /// Crea la extensión con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Extension(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public uint IdLinea { get; set; }

        public uint IdCaracteristica { get; set; }

        public string Nombre { get; set; }

        public TipoEntrega Tipo { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        public Caracteristica Caracteristica { get; set; }

        public Caracteristicas Caracteristicas { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            IdLinea = (uint)reader["IdLinea"];
            IdCaracteristica = (uint)reader["IdCaracteristica"];
            Nombre = (string)reader["Nombre"];
            Tipo = TipoEntregaHelper.Parse((string)reader["CveEntrega"]);
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de extensiones.
    /// </summary>
    public class Extensiones : List<Extension>
    {
        public Extensiones()
        {
        }

        public Extensiones(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Extensiones(IDataReader reader)
        {
            while (reader.Read())
                Add(new Extension(reader));
        }
    }
}
