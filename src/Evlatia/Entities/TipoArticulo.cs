namespace Evlatia.Entities
{
    /// <summary>
    /// Tipo de artículo de una línea; Ninguno es el filtro que acepta cualquiera.
    /// </summary>
    public enum TipoArticulo
    {
        Ninguno,
        N
    }

    /// <summary>
    /// Convierte el tipo de artículo en la clave que reciben los comandos y de regreso.
    /// </summary>
    public static class TipoArticuloHelper
    {
        public static string ToString(TipoArticulo tipo) => tipo == TipoArticulo.N ? "N" : "*";

        public static TipoArticulo Parse(string clave) => clave == "N" ? TipoArticulo.N : TipoArticulo.Ninguno;
    }
}
