using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Lista de precios.
    /// </summary>
    public class Precio
    {
        public Precio()
        {
        }

        /// <summary>
        /// Crea la lista de precios con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Precio(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public string Nombre { get; set; }

        public TipoPrecio Tipo { get; set; }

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
            Tipo = TipoPrecioHelper.Parse((string)reader["CveTipo"]);
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de listas de precios.
    /// </summary>
    public class Precios : List<Precio>
    {
        public Precios()
        {
        }

        public Precios(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Precios(IDataReader reader)
        {
            while (reader.Read())
                Add(new Precio(reader));
        }
    }
}
