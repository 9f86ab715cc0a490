using System;
using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Línea de artículos, con sus características.
    /// </summary>
    public class Linea
    {
        public Linea()
        {
        }

        /// <summary>
        /// Crea la línea con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Linea(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public string Nombre { get; set; }

        public TipoArticulo Tipo { get; set; }

        public OrigenPrecio OrigenPrecio { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        public Caracteristicas Caracteristicas { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            Nombre = (string)reader["Nombre"];
            Tipo = TipoArticuloHelper.Parse((string)reader["CveTipo"]);
            OrigenPrecio = Enum.Parse<OrigenPrecio>((string)reader["OrigenPrecio"]);
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de líneas.
    /// </summary>
    public class Lineas : List<Linea>
    {
        public Lineas()
        {
        }

        public Lineas(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Lineas(IDataReader reader)
        {
            while (reader.Read())
                Add(new Linea(reader));
        }
    }
}
