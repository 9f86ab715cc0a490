using System.Data;

namespace Evlatia.Entities
{
    /// <summary>
    /// Tabla de las combinaciones de marca, línea y extensión en uso.
    /// </summary>
    public class TablaClasificaciones : DataTable
    {
        /// <summary>
        /// Carga la tabla con todos los registros del reader.
        /// </summary>
        /// <param name="reader">Registros leídos.</param>
        public TablaClasificaciones(IDataReader reader)
        {
            Load(reader);
        }
    }
}
