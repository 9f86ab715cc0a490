namespace Evlatia.Entities
{
    /// <summary>
    /// Status de un cambio de precio: pendiente, activo una vez aplicado, o cancelado.
    /// </summary>
    public enum StatusCambioPrecio
    {
        Pendiente,
        Activo,
        Cancelado
    }

    /// <summary>
    /// Convierte el status del cambio de precio en la clave que reciben los comandos.
    /// </summary>
    public static class StatusCambioPrecioHelper
    {
        public static string ToString(StatusCambioPrecio status) => status switch
        {
            StatusCambioPrecio.Activo => "A",
            StatusCambioPrecio.Cancelado => "C",
            _ => "P"
        };
    }
}
