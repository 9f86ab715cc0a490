namespace Evlatia.Entities
{
    /// <summary>
    /// Status de un registro; Todos e Indiferente son filtros que aceptan cualquiera.
    /// </summary>
    public enum Status
    {
        Activo,
        Cancelado,
        Todos,
        Indiferente
    }

    /// <summary>
    /// Convierte el Status en la clave que reciben los comandos y de regreso.
    /// </summary>
    public static class StatusHelper
    {
        /// <summary>
        /// Clave del status; "*" para los filtros que aceptan cualquiera.
        /// </summary>
        public static string ToString(Status status) => status switch
        {
            Status.Activo => "A",
            Status.Cancelado => "C",
            _ => "*"
        };

        /// <summary>
        /// Status que corresponde a la clave de un registro.
        /// </summary>
        public static Status Parse(string clave) => clave switch
        {
            "A" => Status.Activo,
            "C" => Status.Cancelado,
            _ => Status.Todos
        };
    }
}
