using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Descripción y resumen de un artículo para la web.
    /// </summary>
    public class ArticuloWeb
    {
        public ArticuloWeb()
        {
        }

        /// <summary>
        /// Crea el texto con los datos del registro.
        /// </summary>
        /// <param name="reader">Registro leído.</param>
        public ArticuloWeb(IDataReader reader)
        {
            IdArticulo = (uint)reader["IdArticulo"];
            Descripcion = (string)reader["Descripcion"];
            Resumen = (string)reader["Resumen"];
            ModificadoPor = (uint)reader["ModificadoPor"];
        }

        public uint IdArticulo { get; set; }

        public string Descripcion { get; set; }

        public string Resumen { get; set; }

        public uint ModificadoPor { get; set; }
    }
}
