using System;
using System.Security.Principal;
using Evlatia.DataLibrary.Configuration;
using Evlatia.Entities;
using MySqlConnector;
using Xunit;

// Las pruebas comparten una base de datos, así que corren una tras otra.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evlatia.DataLibrary.Tests
{
    /// <summary>
    /// Conexión y empleado de la sesión para las pruebas, como los asigna el programa que usa la
    /// biblioteca; la base de datos la arranca db/iniciar.sh.
    /// </summary>
    public abstract class PruebaBase
    {
        protected const uint Empleado = 7;

        static PruebaBase()
        {
            Globales.ConnectionString = Environment.GetEnvironmentVariable("EVLATIA_CONEXION")
                ?? "Server=127.0.0.1;Port=3307;Database=evlatia;User ID=evlatia;Password=evlatia";
            AppDomain.CurrentDomain.SetThreadPrincipal(new GenericPrincipal(new GenericIdentity(Empleado.ToString()), null));
        }

        /// <summary>
        /// Nombre que no se repite entre pruebas.
        /// </summary>
        protected static string Unico(string prefijo) => prefijo + "-" + Guid.NewGuid().ToString("N")[..8];

        protected static uint NuevaLinea() =>
            BMArticulos.GuardarLinea(0, Unico("Linea"), TipoArticulo.N, OrigenPrecio.Articulo, Status.Activo).Id;

        protected static Caracteristica NuevaCaracteristica() =>
            BMArticulos.GuardarCaracteristica(0, 1, Unico("Caracteristica"), "S|M|L", "M", Status.Activo);

        /// <summary>
        /// Guarda un artículo activo con una marca, una línea y una extensión nuevas.
        /// </summary>
        protected static Articulo NuevoArticulo(string modelo = null)
        {
            uint idMarca = BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo).Id;
            Caracteristica caracteristica = NuevaCaracteristica();
            uint idExtension = BMArticulos.GuardarExtension(0, NuevaLinea(), caracteristica.Id, Unico("Ext"), TipoEntrega.Domicilio, Status.Activo).Id;
            return BMArticulos.GuardarArticulo(0, idMarca, idExtension, caracteristica.Id, modelo ?? Unico("Modelo"), Unico("Prov"), "", "M", false, false, Status.Activo);
        }

        protected static uint NuevaSucursal(uint idRegion = 1) =>
            Convert.ToUInt32(Ejecutar("INSERT INTO Sucursales (Nombre, IdRegion) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", Unico("Sucursal"), idRegion));

        /// <summary>
        /// Ejecuta SQL de datos que ninguna llamada de la biblioteca escribe; los valores van como
        /// parámetros @p0, @p1...
        /// </summary>
        protected static object Ejecutar(string sql, params object[] valores)
        {
            using MySqlConnection conexion = new(Globales.ConnectionString);
            conexion.Open();
            using MySqlCommand comando = new(sql, conexion);
            for (int i = 0; i < valores.Length; i++)
                comando.Parameters.AddWithValue("@p" + i, valores[i]);
            return comando.ExecuteScalar();
        }
    }
}
