namespace Evlatia.Entities
{
    /// <summary>
    /// Origen de los precios de una línea; los comandos reciben el nombre del miembro.
    /// </summary>
    public enum OrigenPrecio
    {
        Articulo
    }
}
