/*
 * Sets the library's global connection string and session principal, saves two brands through
 * BMArticulos, prints the listed brands, cancels the first brand and prints the list again.
 */
using System;
using System.Security.Principal;
using System.Threading;
using Evlatia.DataLibrary;
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;

// Ejemplo: guarda dos marcas, las lista, cancela una y lista de nuevo las activas.
// La base de datos la arranca db/iniciar.sh.
Globales.ConnectionString = Environment.GetEnvironmentVariable("EVLATIA_CONEXION")
    ?? "Server=127.0.0.1;Port=3307;Database=evlatia;User ID=evlatia;Password=evlatia";
// BMPersonal.ObtenerIdEmpleadoEnSesion reads this identity name with uint.Parse, so it must be a
// non-negative integer such as "1".
Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("1"), null);

Marca primera = BMArticulos.GuardarMarca(0, "Primera marca", Status.Activo);
Marca segunda = BMArticulos.GuardarMarca(0, "Segunda marca", Status.Activo);
Console.WriteLine($"Guardadas: {primera.Id} {primera.Nombre}, {segunda.Id} {segunda.Nombre}");

Imprimir("Marcas activas", BMArticulos.ObtenerMarcas());
Marca cancelada = BMArticulos.CancelarMarca(primera.Id);
Console.WriteLine($"Cancelada: {cancelada.Id} {cancelada.Nombre} ({cancelada.Status})");
Imprimir("Marcas activas", BMArticulos.ObtenerMarcas());

static void Imprimir(string titulo, Marcas marcas)
{
    Console.WriteLine(titulo + ":");
    // Marcas is a List<Marca>, so an empty result prints only the title line.
    foreach (Marca marca in marcas)
        Console.WriteLine($"  {marca.Id} {marca.Nombre} ({marca.Status}, por {marca.ModificadoPor})");
}
