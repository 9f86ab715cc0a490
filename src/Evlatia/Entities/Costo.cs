namespace Evlatia.Entities
{
    /// <summary>
    /// Costo de un artículo.
    /// </summary>
    public class Costo
    {
        public uint IdArticulo { get; set; }

        public decimal Importe { get; set; }
    }
}
