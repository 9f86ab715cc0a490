namespace Evlatia.Entities
{
    /// <summary>
    /// Valor lógico que se guarda como "S" o "N".
    /// </summary>
    public enum Logical
    {
        No,
        Si
    }

    /// <summary>
    /// Convierte el valor lógico en la clave que reciben los comandos y de regreso.
    /// </summary>
    public static class LogicalHelper
    {
        public static string ToString(Logical valor) => valor == Logical.Si ? "S" : "N";

        public static Logical Parse(string clave) => clave == "S" ? Logical.Si : Logical.No;
    }
}
