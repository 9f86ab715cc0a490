/*
 * Tests freight routes in BMArticulos. Each test inserts its own cities through raw SQL with
 * random state and country ids, saves routes between them and checks reading, listing, searching
 * by either end, updating and cancelling. Random ids make it unlikely that state or country
 * filters match rows left by other tests. Routes are saved through NuevoFlete, which gets the new
 * Id back in the object it passes.
 */
using System;
using System.Linq;
using Evlatia.Entities;
using Xunit;

namespace Evlatia.DataLibrary.Tests
{
    public class FletesPruebas : PruebaBase
    {
        /// <summary>
        /// Random.Next(1, int.MaxValue) returns 1 to int.MaxValue - 1, so the id is never 0 and
        /// fits in both int and uint.
        /// </summary>
        private static uint NuevoId() => (uint)Random.Shared.Next(1, int.MaxValue);

        /// <summary>
        /// LAST_INSERT_ID returns the new city's id in the same call. Convert.ToUInt32 turns
        /// whatever numeric type comes back into uint.
        /// </summary>
        private static uint NuevaCiudad(uint idEstado, uint idPais) =>
            Convert.ToUInt32(Ejecutar("INSERT INTO Ciudades (Nombre, IdEstado, IdPais) VALUES (@p0, @p1, @p2); SELECT LAST_INSERT_ID()", Unico("Ciudad"), idEstado, idPais));

        private static Flete NuevoFlete(uint idOrigen, uint idDestino, decimal precio = 100m)
        {
            Flete flete = new() { IdOrigen = idOrigen, IdDestino = idDestino, TiempoEntrega = 3, Precio = precio, Status = Status.Activo };
            // The save fills flete.Id in the passed object, and every caller reads it from there.
            Assert.True(BMArticulos.GuardarFlete(flete));
            return flete;
        }

        [Fact]
        public void GuardaLeeListaYCancelaFletes()
        {
            uint estado = NuevoId(), pais = NuevoId();
            uint origen = NuevaCiudad(estado, pais), destino = NuevaCiudad(NuevoId(), pais);

            Flete flete = NuevoFlete(origen, destino, 250m);

            Assert.NotEqual(0u, flete.Id);
            // The save also fills derived fields: the origin city's state, the destination city's
            // country and the Empleado from PruebaBase.
            Assert.Equal((estado, pais, Empleado), (flete.IdEstadoOrigen, flete.IdPaisDestino, flete.ModificadoPor));
            Assert.Equal(250m, BMArticulos.ObtenerFlete(flete.Id).Precio);
            Assert.Equal(flete.Id, BMArticulos.ObtenerFlete(origen, destino).Id);
            Flete registro = new() { Id = flete.Id };
            // This overload fills the passed object in place and returns whether a row was found.
            Assert.True(BMArticulos.ObtenerFlete(registro));
            Assert.Equal(destino, registro.IdDestino);
            Flete ninguno = new() { Id = uint.MaxValue, Precio = 1m };
            Assert.False(BMArticulos.ObtenerFlete(ninguno));
            // When no row matches, the object is left untouched, so Precio is still 1.
            Assert.Equal(1m, ninguno.Precio);
            // A destination and price of 0 are ignored, which leaves only the origin filter.
            Assert.Equal(new[] { flete.Id }, BMArticulos.ObtenerFletes(origen, 0, 0, 0).Select(f => f.Id));
            Assert.Equal(new[] { flete.Id }, BMArticulos.ObtenerFletes(new Flete { IdDestino = destino, Precio = 250m }).Select(f => f.Id));
            // A price filter of 1 excludes the route, which costs 250.
            Assert.Empty(BMArticulos.ObtenerFletes(origen, 0, 0, 1m));

            Flete cancelado = BMArticulos.CancelarFlete(flete.Id);

            Assert.Equal(Status.Cancelado, cancelado.Status);
            Assert.Empty(BMArticulos.ObtenerFletes(origen, 0, 0, 0));
        }

        [Fact]
        public void BuscaPorCiudadEstadoOPaisDeCadaExtremo()
        {
            uint estado = NuevoId(), pais = NuevoId(), paisDestino = NuevoId();
            uint primera = NuevaCiudad(estado, pais), segunda = NuevaCiudad(NuevoId(), pais);
            uint destino = NuevaCiudad(NuevoId(), paisDestino);
            uint deLaPrimera = NuevoFlete(primera, destino).Id, deLaSegunda = NuevoFlete(segunda, destino).Id;

            // Only the first city is in the random origin state, so this filter returns one route.
            Assert.Equal(new[] { deLaPrimera }, BMArticulos.BuscarFletes(new Flete { IdEstadoOrigen = estado }).Select(f => f.Id));
            // Both origin cities share the country, so the country filter returns both routes in
            // creation order.
            Assert.Equal(new[] { deLaPrimera, deLaSegunda }, BMArticulos.BuscarFletes(new Flete { IdPaisOrigen = pais }).Select(f => f.Id));
            Assert.Equal(new[] { deLaPrimera, deLaSegunda }, BMArticulos.BuscarFletes(new Flete { IdPaisDestino = paisDestino }).Select(f => f.Id));
            Assert.Equal(new[] { deLaSegunda }, BMArticulos.BuscarFletes(new Flete { IdOrigen = segunda, IdDestino = destino }).Select(f => f.Id));
            // Page 2 with one record per page returns the second of the two routes.
            Assert.Equal(new[] { deLaSegunda }, BMArticulos.BuscarFletes(new Flete { IdPaisOrigen = pais }, 2, 1).Select(f => f.Id));
        }

        [Fact]
        public void GuardarUnIdExistenteLoActualizaYUnoQueNoExisteNoGuardaNada()
        {
            uint pais = NuevoId();
            Flete flete = NuevoFlete(NuevaCiudad(NuevoId(), pais), NuevaCiudad(NuevoId(), pais));
            uint id = flete.Id;

            flete.Precio = 300m;
            Assert.True(BMArticulos.GuardarFlete(flete));
            // Saving an existing id updates the price and keeps the same Id.
            Assert.Equal((id, 300m), (flete.Id, BMArticulos.ObtenerFlete(id).Precio));

            Flete inexistente = new() { Id = uint.MaxValue, IdOrigen = flete.IdOrigen, IdDestino = flete.IdDestino, Precio = 1m };
            Assert.False(BMArticulos.GuardarFlete(inexistente));
            // Saving an id with no row returns false and resets the object's Id to 0.
            Assert.Equal(0u, inexistente.Id);
        }

        [Fact]
        public void CancelarFletesRegresaLosCanceladosYYaNoSeListanComoActivos()
        {
            uint pais = NuevoId();
            uint origen = NuevaCiudad(NuevoId(), pais), destino = NuevaCiudad(NuevoId(), pais);
            uint[] ids = { NuevoFlete(origen, destino).Id, NuevoFlete(origen, destino).Id };

            // The missing id in the middle is dropped, and the result keeps the order of the real
            // ids.
            Fletes cancelados = BMArticulos.CancelarFletes(new[] { ids[0], uint.MaxValue, ids[1] });

            Assert.Equal(ids, cancelados.Select(f => f.Id));
            Assert.All(cancelados, f => Assert.Equal(Status.Cancelado, f.Status));
            Assert.Empty(BMArticulos.ObtenerFletes(origen, destino, 0, 0));
            // Cancelled routes still appear when Status.Cancelado is asked for.
            Assert.Equal(ids, BMArticulos.ObtenerFletes(origen, destino, 0, 0, Status.Cancelado).Select(f => f.Id));
            Assert.Null(BMArticulos.CancelarFletes(null));
        }
    }
}
