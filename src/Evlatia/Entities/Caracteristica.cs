using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Característica de líneas, extensiones y artículos, con sus opciones de valor.
    /// </summary>
    public class Caracteristica
    {
        public Caracteristica()
        {
        }

        /// <summary>
        /// Crea la característica con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Caracteristica(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public uint Orden { get; set; }

        public string Nombre { get; set; }

        /// <summary>
        /// Valores permitidos; se guardan unidos con "|".
        /// </summary>
        public string[] Opciones { get; set; }

        public string Predeterminado { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        /// <summary>
        /// Valor que tiene en un artículo, cuando el registro lo trae.
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            Orden = (uint)reader["Orden"];
            Nombre = (string)reader["Nombre"];
            Opciones = ((string)reader["Valores"]).Split('|');
            Predeterminado = (string)reader["Predeterminado"];
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
            for (int i = 0; i < reader.FieldCount; i++)
                if (reader.GetName(i) == "Valor")
                    Valor = reader[i] as string;
        }
    }

    /// <summary>
    /// Colección de características.
    /// </summary>
    public class Caracteristicas : List<Caracteristica>
    {
        public Caracteristicas()
        {
        }

        public Caracteristicas(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Caracteristicas(IDataReader reader)
        {
            while (reader.Read())
                Add(new Caracteristica(reader));
        }
    }
}
