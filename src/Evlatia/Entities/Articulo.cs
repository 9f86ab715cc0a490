using System.Collections.Generic;
using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Artículo del catálogo: su marca, su extensión y por ella su línea y su tipo.
    /// </summary>
    public class Articulo
    {
        public Articulo()
        {
        }

        /// <summary>
        /// Crea el artículo con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public Articulo(IDataReader reader)
        {
            Extract(reader);
        }

        public uint Id { get; set; }

        public uint IdMarca { get; set; }

        public uint IdLinea { get; set; }

        public uint IdExtension { get; set; }

        public uint IdCaracteristica { get; set; }

        public string Modelo { get; set; }

        public string ModeloProveedor { get; set; }

        public string ClaveGenesys { get; set; }

        /// <summary>
        /// Valor de la característica principal.
        /// </summary>
        public string Caracteristica { get; set; }

        public Logical Descontinuado { get; set; }

        public Logical Liquidacion { get; set; }

        public TipoArticulo Tipo { get; set; }

        public Status Status { get; set; }

        public uint ModificadoPor { get; set; }

        public Caracteristicas Caracteristicas { get; set; }

        public ArticuloPrecios Precios { get; set; }

        public Descuentos Descuentos { get; set; }

        /// <summary>
        /// Carga los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public void Extract(IDataReader reader)
        {
            Id = (uint)reader["Id"];
            IdMarca = (uint)reader["IdMarca"];
            IdLinea = (uint)reader["IdLinea"];
            IdExtension = (uint)reader["IdExtension"];
            IdCaracteristica = (uint)reader["IdCaracteristica"];
            Modelo = (string)reader["Modelo"];
            ModeloProveedor = (string)reader["ModeloProveedor"];
            ClaveGenesys = reader["ClaveGenesys"] as string;
            Caracteristica = (string)reader["Caracteristica"];
            Descontinuado = LogicalHelper.Parse((string)reader["CveDescontinuado"]);
            Liquidacion = LogicalHelper.Parse((string)reader["CveLiquidacion"]);
            Tipo = TipoArticuloHelper.Parse((string)reader["CveTipo"]);
            Status = StatusHelper.Parse((string)reader["CveStatus"]);
            ModificadoPor = (uint)reader["ModificadoPor"];
        }
    }

    /// <summary>
    /// Colección de artículos.
    /// </summary>
    public class Articulos : List<Articulo>
    {
        public Articulos()
        {
        }

        public Articulos(int capacidad) : base(capacidad)
        {
        }

        /// <summary>
        /// Crea la colección con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public Articulos(IDataReader reader)
        {
            Extract(reader);
        }

        /// <summary>
        /// Agrega todos los registros del resultado actual del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public void Extract(IDataReader reader)
        {
            while (reader.Read())
                Add(new Articulo(reader));
        }
    }
}
