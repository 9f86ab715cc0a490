namespace Evlatia.DataLibrary.Configuration
{
    /// <summary>
    /// Valores globales de la biblioteca que asigna el programa que la usa.
    /// </summary>
    public static class Globales
    {
        /// <summary>
        /// Cadena de conexión a la base de datos.
        /// </summary>
        public static string ConnectionString { get; set; }
    }
}
