/*
 * Tests price lists, article prices by region, price changes and costs in BMArticulos. Articles
 * get their prices through DarPrecio, which saves a CambioPrecio and then applies it. The prices
 * are then read by region, by branch and policy, or inside article listings. Policy links,
 * discounts and costs are inserted with raw SQL. Each test uses its own region numbers, so it only
 * reads prices it gave itself.
 */
using System;
using System.Linq;
using Evlatia.DataLibrary.Data;
using Evlatia.Entities;
using Xunit;

namespace Evlatia.DataLibrary.Tests
{
    public class PreciosPruebas : PruebaBase
    {
        /// <summary>
        /// Every price change uses this date, so the dates saved and read back compare equal.
        /// </summary>
        private static readonly DateTime Fecha = new(2027, 1, 15);

        /// <summary>
        /// Each list gets a unique name and type Publico and is saved active.
        /// </summary>
        private static uint NuevaLista() => BMArticulos.GuardarPrecio(0, Unico("Lista"), TipoPrecio.Publico, Status.Activo).Id;

        /// <summary>
        /// Da precio al artículo como lo hace la biblioteca: guarda un cambio de precio y lo aplica.
        /// </summary>
        private static void DarPrecio(uint idRegion, uint idArticulo, uint idPrecio, decimal importe)
        {
            // After the save, cambio holds its new Id, which the apply call needs.
            CambioPrecio cambio = new() { IdRegion = idRegion, IdArticulo = idArticulo, IdPrecio = idPrecio, Importe = importe, Fecha = Fecha };
            Assert.True(BMArticulos.GuardarCambioPrecio(cambio));
            // A non-null result means the change was applied.
            Assert.NotNull(BMArticulos.AplicarCambioPrecio(cambio.Id));
        }

        [Fact]
        public void GuardaLeeListaYCancelaListasDePrecios()
        {
            Precio guardado = BMArticulos.GuardarPrecio(0, Unico("Lista"), TipoPrecio.Publico, Status.Activo);

            Assert.Equal(Empleado, guardado.ModificadoPor);
            Assert.Equal(guardado.Nombre, BMArticulos.ObtenerPrecio(guardado.Id).Nombre);
            Assert.Contains(BMArticulos.ObtenerPrecios(), p => p.Id == guardado.Id);
            Assert.Contains(BMArticulos.ObtenerPrecios(new Precio { Tipo = TipoPrecio.Publico, Status = Status.Activo }), p => p.Id == guardado.Id);

            guardado.Nombre = "Renombrada";
            Assert.True(BMArticulos.GuardarPrecio(guardado));
            Assert.Equal("Renombrada", BMArticulos.ObtenerPrecio(guardado.Id).Nombre);

            Assert.Equal(Status.Cancelado, BMArticulos.CancelarPrecio(guardado.Id).Status);
            Assert.DoesNotContain(BMArticulos.ObtenerPrecios(), p => p.Id == guardado.Id);
            uint otro = NuevaLista();
            // The batch cancel drops the missing id and returns only otro.
            Assert.Equal(new[] { otro }, BMArticulos.CancelarPrecios(new[] { uint.MaxValue, otro }).Select(p => p.Id));
        }

        [Fact]
        public void ObtienePrecioDeUnArticuloEnUnaRegion()
        {
            uint idArticulo = NuevoArticulo().Id, idPrecio = NuevaLista(), otraLista = NuevaLista();
            DarPrecio(1, idArticulo, idPrecio, 150m);
            DarPrecio(2, idArticulo, idPrecio, 160m);
            DarPrecio(1, idArticulo, otraLista, 170m);
            // Cancelling the other list hides its 170 price from the default status filter below.
            BMArticulos.CancelarPrecio(otraLista);

            // Region 1 with the first list gives 150, not region 2's 160.
            Assert.Equal(150m, BMArticulos.ObtenerPrecio(1, idArticulo, idPrecio));
            ArticuloPrecio precio = new() { IdRegion = 2, IdArticulo = idArticulo, IdPrecio = idPrecio };
            // The record overload writes the amount into precio.Importe.
            BMArticulos.ObtenerPrecio(precio);
            Assert.Equal(160m, precio.Importe);
            // Region 1 with the default status lists only 150, because 170 belongs to the
            // cancelled list.
            Assert.Equal(new[] { 150m }, BMArticulos.ObtenerPreciosPorArticulo(idArticulo, 1).Select(p => p.Importe));
            Assert.Equal(new[] { 150m, 170m }, BMArticulos.ObtenerPreciosPorArticulo(idArticulo, 1, status: Status.Todos).Select(p => p.Importe));
            Assert.Equal(3, BMArticulos.ObtenerPreciosPorArticulo(idArticulo, 0, TipoPrecio.Publico, Status.Todos).Count);
        }

        [Fact]
        public void LasConsultasDePreciosDejanCadaPrecioEnSuArticulo()
        {
            Articulo primero = NuevoArticulo();
            Articulo segundo = BMArticulos.GuardarArticulo(0, primero.IdMarca, primero.IdExtension, primero.IdCaracteristica, Unico("Modelo"), "P", null, "M", false, false, Status.Activo);
            Articulo sinPrecio = BMArticulos.GuardarArticulo(0, primero.IdMarca, primero.IdExtension, primero.IdCaracteristica, Unico("Modelo"), "P", null, "M", false, false, Status.Activo);
            uint idPrecio = NuevaLista();
            DarPrecio(3, primero.Id, idPrecio, 10m);
            DarPrecio(3, segundo.Id, idPrecio, 20m);
            DarPrecio(4, segundo.Id, idPrecio, 25m);

            // Brand and region 3 are the only non-zero filters. Region 4's price of 25 for segundo
            // must not appear in either listing.
            Articulos porMarca = BMArticulos.ObtenerPrecios(0, primero.IdMarca, 0, 0, 3, null);
            Articulos porRegistro = BMArticulos.ObtenerPrecios(new Articulo { IdMarca = primero.IdMarca }, 3);

            foreach (Articulos consulta in new[] { porMarca, porRegistro })
            {
                Assert.Equal(new[] { primero.Id, segundo.Id, sinPrecio.Id }, consulta.Select(a => a.Id));
                Assert.Equal(new[] { 10m }, consulta[0].Precios.Select(p => p.Importe));
                Assert.Equal(new[] { 20m }, consulta[1].Precios.Select(p => p.Importe));
                // An article with no price in the region keeps Precios null rather than an empty
                // list.
                Assert.Null(consulta[2].Precios);
            }
            // Filtering by the article id alone, with the last argument empty, returns just
            // segundo.
            Assert.Equal(new[] { segundo.Id }, BMArticulos.ObtenerPrecios(segundo.Id, 0, 0, 0, 0, "").Select(a => a.Id));
            // ObtenerPorRegion lists articles that have a price in region 4, and only segundo has
            // one.
            Assert.Contains(DAArticulos.ObtenerPorRegion(4), a => a.Id == segundo.Id);
            Assert.DoesNotContain(DAArticulos.ObtenerPorRegion(4), a => a.Id == primero.Id);
        }

        [Fact]
        public void ArticuloConSusPreciosDeLaPoliticaEnLaSucursalYSusDescuentos()
        {
            Articulo articulo = NuevoArticulo();
            BMArticulos.AgregarCaracteristicaPorArticulo(articulo.Id, articulo.IdCaracteristica, "M");
            // The branch is made with 5, the same region as the prices expected below, while
            // region 6's price of 50 must not appear.
            uint idSucursal = NuevaSucursal(5), enPolitica = NuevaLista(), fuera = NuevaLista();
            DarPrecio(5, articulo.Id, enPolitica, 30m);
            DarPrecio(5, articulo.Id, fuera, 40m);
            DarPrecio(6, articulo.Id, enPolitica, 50m);
            // La política lleva el id de la única lista que abarca.
            Ejecutar("INSERT INTO PoliticasPrecio (IdPolitica, IdPrecio) VALUES (@p0, @p0)", enPolitica);
            // A discount named "Paquete" is tied to the article through raw inserts, so both reads
            // below should report it.
            uint idDescuento = Convert.ToUInt32(Ejecutar("INSERT INTO Descuentos (Nombre) VALUES (@p0); SELECT LAST_INSERT_ID()", "Paquete"));
            Ejecutar("INSERT INTO DescuentosArticulo (IdDescuento, IdArticulo) VALUES (@p0, @p1)", idDescuento, articulo.Id);

            // Both reads are expected to return only the 30 price: it is in the branch's region
            // and in the policy's list, so fuera's 40 is left out.
            Articulo conPrecios = BMArticulos.ObtenerArticuloConPrecios(articulo.Id, idSucursal, enPolitica);
            Articulo conPolitica = BMArticulos.ObtenerArticuloConPrecioPolitica(articulo.Id, idSucursal, enPolitica);

            foreach (Articulo leido in new[] { conPrecios, conPolitica })
            {
                Assert.Equal(new[] { 30m }, leido.Precios.Select(p => p.Importe));
                Assert.Equal(new[] { idDescuento }, leido.Descuentos.Select(d => d.Id));
            }
            // Only the policy read is checked for the characteristic value set earlier.
            Assert.Equal("M", Assert.Single(conPolitica.Caracteristicas).Valor);
            // An article id with no row gives null.
            Assert.Null(BMArticulos.ObtenerArticuloConPrecios(uint.MaxValue, idSucursal, enPolitica));
            // Looking up by discount id finds the article that was linked to it.
            Assert.Equal(new[] { articulo.Id }, BMArticulos.ObtenerArticulosPorPaquete(idDescuento).Select(a => a.Id));
        }

        [Fact]
        public void GuardaAplicaYCancelaCambiosDePrecio()
        {
            uint idArticulo = NuevoArticulo().Id;
            NuevaLista();
            // Saving by TipoPrecio.Publico resolves to a list of that type, as the check on
            // guardado.IdPrecio below shows. NuevaLista made an active Publico list just before.
            CambioPrecio guardado = BMArticulos.GuardarCambioPrecio(7, idArticulo, TipoPrecio.Publico, 99.5m, Fecha.AddHours(14));

            // The 14-hour offset is dropped: the saved Fecha equals the bare date, and CreadoPor
            // is the Empleado.
            Assert.Equal((Fecha, Empleado), (guardado.Fecha, guardado.CreadoPor));
            Assert.Equal(TipoPrecio.Publico, BMArticulos.ObtenerPrecio(guardado.IdPrecio).Tipo);
            Assert.Equal(99.5m, BMArticulos.ObtenerCambioPrecio(guardado.Id).Importe);
            Assert.Equal(new[] { guardado.Id }, BMArticulos.ObtenerCambiosPrecioPorArticulo(idArticulo, 7, StatusCambioPrecio.Pendiente).Select(c => c.Id));

            // Applying by record stamps AplicadoPor with the Empleado.
            Assert.Equal(Empleado, BMArticulos.AplicarCambioPrecio(guardado).AplicadoPor);
            // Without a status filter, the applied change is still listed.
            Assert.Equal(new[] { guardado.Id }, BMArticulos.ObtenerCambiosPrecioPorArticulo(idArticulo, 7).Select(c => c.Id));

            uint[] ids = { BMArticulos.GuardarCambioPrecio(7, idArticulo, TipoPrecio.Publico, 2m, Fecha).Id, BMArticulos.GuardarCambioPrecio(7, idArticulo, TipoPrecio.Publico, 3m, Fecha).Id };
            CambioPrecio porRegistro = new() { IdRegion = 7, IdArticulo = idArticulo, IdPrecio = guardado.IdPrecio, Importe = 1m, Fecha = Fecha };
            Assert.True(BMArticulos.GuardarCambioPrecio(porRegistro));
            // Cancelling by record returns the cancelled change with its Id.
            Assert.Equal(porRegistro.Id, BMArticulos.CancelarCambioPrecio(porRegistro).Id);
            // The missing id at the end is skipped, and the two real ids come back in order.
            Assert.Equal(ids, BMArticulos.CancelarCambiosPrecio(ids.Append(uint.MaxValue).ToArray()).Select(c => c.Id));
            // Every region 7 change is now applied or cancelled, so none is pending.
            Assert.Empty(BMArticulos.ObtenerCambiosPrecioPorArticulo(idArticulo, 7, StatusCambioPrecio.Pendiente));
        }

        [Fact]
        public void UnCambioAplicadoFijaElPrecioYUnoCanceladoNo()
        {
            uint idArticulo = NuevoArticulo().Id, idPrecio = NuevaLista();
            CambioPrecio[] cambios = new[] { 10m, 20m, 30m }
                .Select(importe => new CambioPrecio { IdRegion = 8, IdArticulo = idArticulo, IdPrecio = idPrecio, Importe = importe, Fecha = Fecha })
                .ToArray();
            foreach (CambioPrecio cambio in cambios)
                BMArticulos.GuardarCambioPrecio(cambio);

            // The two changes are applied in order, so the later one (20) becomes the price. The
            // missing id is left out of the result.
            Assert.Equal(new[] { cambios[0].Id, cambios[1].Id }, BMArticulos.AplicarCambiosPrecio(new[] { cambios[0].Id, cambios[1].Id, uint.MaxValue }).Select(c => c.Id));
            Assert.Equal(20m, BMArticulos.ObtenerPrecio(8, idArticulo, idPrecio));

            Assert.NotNull(BMArticulos.CancelarCambioPrecio(cambios[2].Id));
            // A cancelled change cannot be applied: the call returns null and the price stays 20.
            Assert.Null(BMArticulos.AplicarCambioPrecio(cambios[2].Id));
            Assert.Equal(20m, BMArticulos.ObtenerPrecio(8, idArticulo, idPrecio));
        }

        [Fact]
        public void GuardarCambiosPrecioNoGuardaNingunoSiUnoFalla()
        {
            uint idArticulo = NuevoArticulo().Id, idPrecio = NuevaLista(), cancelada = BMArticulos.CancelarPrecio(NuevaLista()).Id;
            CambiosPrecio cambios = new()
            {
                new CambioPrecio { IdRegion = 9, IdArticulo = idArticulo, IdPrecio = idPrecio, Importe = 5m, Fecha = Fecha },
                new CambioPrecio { IdRegion = 9, IdArticulo = idArticulo, IdPrecio = cancelada, Importe = 6m, Fecha = Fecha }
            };

            // The second change points at a cancelled list, so the batch fails and the first
            // change is not kept either.
            Assert.False(BMArticulos.GuardarCambiosPrecio(cambios));
            Assert.Empty(BMArticulos.ObtenerCambiosPrecioPorArticulo(idArticulo, 9, StatusCambioPrecio.Pendiente));

            // With the bad change removed, the batch saves and stamps CreadoPor with the Empleado.
            cambios.RemoveAt(1);
            Assert.True(BMArticulos.GuardarCambiosPrecio(cambios));
            Assert.Equal(Empleado, Assert.Single(BMArticulos.ObtenerCambiosPrecioPorArticulo(idArticulo, 9, StatusCambioPrecio.Pendiente)).CreadoPor);
        }

        [Fact]
        public void ObtieneElCostoYUnoQueFaltaValeCero()
        {
            uint idArticulo = NuevoArticulo().Id;
            // With no cost row the cost reads as 0, and the record overload overwrites its Importe
            // of 1 with 0.
            Assert.Equal(0m, BMArticulos.ObtenerCosto(idArticulo));
            Assert.Equal(0m, BMArticulos.ObtenerCosto(new Costo { IdArticulo = idArticulo, Importe = 1m }).Importe);

            // A raw insert adds the cost row that both overloads read below.
            Ejecutar("INSERT INTO ArticulosCosto (IdArticulo, Costo) VALUES (@p0, @p1)", idArticulo, 12.5m);

            Assert.Equal(12.5m, BMArticulos.ObtenerCosto(idArticulo));
            Assert.Equal(12.5m, BMArticulos.ObtenerCosto(new Costo { IdArticulo = idArticulo }).Importe);
        }
    }
}
