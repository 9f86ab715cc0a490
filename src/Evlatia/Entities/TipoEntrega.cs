namespace Evlatia.Entities
{
    /// <summary>
    /// Tipo de entrega de una extensión; Ninguno es el filtro que acepta cualquiera.
    /// </summary>
    public enum TipoEntrega
    {
        Ninguno,
        Domicilio
    }

    /// <summary>
    /// Convierte el tipo de entrega en la clave que reciben los comandos y de regreso.
    /// </summary>
    public static class TipoEntregaHelper
    {
        public static string ToString(TipoEntrega tipo) => tipo == TipoEntrega.Domicilio ? "D" : "*";

        public static TipoEntrega Parse(string clave) => clave == "D" ? TipoEntrega.Domicilio : TipoEntrega.Ninguno;
    }
}
