namespace Evlatia.Entities
{
    /// <summary>
    /// Tipo de lista de precios; Todos y Ninguno son filtros que aceptan cualquiera.
    /// </summary>
    public enum TipoPrecio
    {
        Todos,
        Ninguno,
        Publico
    }

    /// <summary>
    /// Convierte el tipo de lista de precios en la clave que reciben los comandos y de regreso.
    /// </summary>
    public static class TipoPrecioHelper
    {
        public static string ToString(TipoPrecio tipo) => tipo == TipoPrecio.Publico ? "P" : "*";

        public static TipoPrecio Parse(string clave) => clave == "P" ? TipoPrecio.Publico : TipoPrecio.Todos;
    }
}
