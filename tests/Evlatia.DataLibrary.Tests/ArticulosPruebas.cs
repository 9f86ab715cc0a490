/*
 * Tests the article operations of BMArticulos and DAArticulos against the database, using the
 * PruebaBase helpers to make fresh articles, branches and unique names. Each test saves its own
 * records and then checks reads, filtered and paged listings, text and supplier searches, branch
 * links, web text and the classification table. Lists are compared as ordered id arrays, so they
 * are expected in creation order. Cancelling is checked by the article dropping out of default
 * listings while still being found when the cancelled status is asked for.
 */
using System.Data;
using System.Linq;
using Evlatia.DataLibrary.Data;
using Evlatia.Entities;
using Xunit;

namespace Evlatia.DataLibrary.Tests
{
    public class ArticulosPruebas : PruebaBase
    {
        [Fact]
        public void GuardaLeeListaYCancelaArticulos()
        {
            Articulo articulo = NuevoArticulo();

            // The read-back ModificadoPor is expected to be the Empleado from PruebaBase, not a
            // value the test set.
            Articulo leido = BMArticulos.ObtenerArticulo(articulo.Id);
            Assert.Equal(articulo.Modelo, leido.Modelo);
            Assert.Equal(TipoArticulo.N, leido.Tipo);
            Assert.Equal(Empleado, leido.ModificadoPor);
            // The brand was created for this article alone, so filtering by it yields exactly this
            // one id.
            Assert.Equal(new[] { articulo.Id }, BMArticulos.ObtenerArticulos(idmarca: articulo.IdMarca).Select(a => a.Id));

            articulo.Liquidacion = Logical.Si;
            articulo.ClaveGenesys = "G-" + articulo.Id;
            // Saving by ref writes the article's changes to the same row, since its Id is already
            // set.
            Assert.True(BMArticulos.GuardarArticulo(ref articulo));
            // The filter record carries only ClaveGenesys and Liquidacion, and just the updated
            // article is expected back.
            Assert.Equal(new[] { articulo.Id }, BMArticulos.ObtenerArticulos(new Articulo { ClaveGenesys = articulo.ClaveGenesys, Liquidacion = Logical.Si }).Select(a => a.Id));

            Assert.Equal(Status.Cancelado, BMArticulos.CancelarArticulo(articulo.Id).Status);
            // Once cancelled, the article drops out of the default listing even though its
            // liquidation flag is still set.
            Assert.Empty(BMArticulos.ObtenerArticulos(idmarca: articulo.IdMarca, liquidacion: Logical.Si));
            Assert.Empty(BMArticulos.Buscar(articulo.Modelo));
            // Passing Status.Cancelado to Buscar brings the cancelled article back, where the
            // default search above found nothing.
            Assert.Single(BMArticulos.Buscar(articulo.Modelo, Status.Cancelado));
            // An id with no row reads as null.
            Assert.Null(BMArticulos.ObtenerArticulo(uint.MaxValue));
        }

        [Fact]
        public void ObtenerArticulosFiltraPorMarcaLineaBanderasYPagina()
        {
            Articulo primero = NuevoArticulo();
            // The two booleans after "M" are the discontinued and liquidation flags, as the
            // filters below show: descontinuado gets (true, false) and liquidacion gets (false,
            // true).
            Articulo descontinuado = BMArticulos.GuardarArticulo(0, primero.IdMarca, primero.IdExtension, primero.IdCaracteristica, Unico("Modelo"), "P", null, "M", true, false, Status.Activo);
            Articulo liquidacion = BMArticulos.GuardarArticulo(0, primero.IdMarca, primero.IdExtension, primero.IdCaracteristica, Unico("Modelo"), "P", null, "M", false, true, Status.Activo);
            Articulo segundo = BMArticulos.GuardarArticulo(0, primero.IdMarca, primero.IdExtension, primero.IdCaracteristica, Unico("Modelo"), "P", null, "M", false, false, Status.Activo);
            Articulo otro = NuevoArticulo();

            // Four articles share the brand, but a listing without flag filters leaves out the
            // discontinued and the liquidation ones, so only primero and segundo come back.
            Assert.Equal(new[] { primero.Id, segundo.Id }, BMArticulos.ObtenerArticulos(idmarca: primero.IdMarca).Select(a => a.Id));
            Assert.Equal(new[] { primero.Id, segundo.Id }, BMArticulos.ObtenerArticulos(idlinea: primero.IdLinea).Select(a => a.Id));
            // otro comes from a separate NuevoArticulo call, and its extension filter is expected
            // to return it alone.
            Assert.Equal(new[] { otro.Id }, BMArticulos.ObtenerArticulos(idextension: otro.IdExtension).Select(a => a.Id));
            Assert.Equal(new[] { descontinuado.Id }, BMArticulos.ObtenerArticulos(idmarca: primero.IdMarca, descontinuado: Logical.Si).Select(a => a.Id));
            Assert.Equal(new[] { liquidacion.Id }, BMArticulos.ObtenerArticulos(idmarca: primero.IdMarca, liquidacion: Logical.Si).Select(a => a.Id));
            // TipoArticulo.Ninguno gives the same result as the brand-only listing, so it applies
            // no type filter.
            Assert.Equal(new[] { primero.Id, segundo.Id }, BMArticulos.ObtenerArticulos(idmarca: primero.IdMarca, tipo: TipoArticulo.Ninguno).Select(a => a.Id));
            // Page 2 with one record per page skips the first of the two listed ids (primero) and
            // returns segundo.
            Assert.Equal(new[] { segundo.Id }, BMArticulos.ObtenerArticulos(idmarca: primero.IdMarca, pagina: 2, registros: 1).Select(a => a.Id));
        }

        [Fact]
        public void UnaClaveGenesysEnBlancoSeGuardaComoNinguna()
        {
            Articulo articulo = NuevoArticulo();
            // A key made only of spaces is the case under test.
            articulo.ClaveGenesys = "   ";

            Assert.True(BMArticulos.GuardarArticulo(ref articulo));

            // Saving by ref changes the caller's object too, so the blank key is already null here
            // before it is read back from the database.
            Assert.Null(articulo.ClaveGenesys);
            Assert.Null(BMArticulos.ObtenerArticulo(articulo.Id).ClaveGenesys);
        }

        [Fact]
        public void BuscaPorTextoProveedorSucursalYElArticuloDelFlete()
        {
            Articulo articulo = NuevoArticulo();
            // otro's model begins with articulo's model, it shares articulo's supplier model, and
            // its Genesys key is "GEN" plus that model. Each search below relies on one of these
            // overlaps.
            Articulo otro = BMArticulos.GuardarArticulo(0, articulo.IdMarca, articulo.IdExtension, articulo.IdCaracteristica, articulo.Modelo + "-B", articulo.ModeloProveedor, "GEN" + articulo.Modelo, "M", false, false, Status.Activo);
            uint idSucursal = NuevaSucursal();
            // A raw insert links otro to supplier 5. The supplier-scoped search below depends on
            // this row.
            Ejecutar("INSERT INTO ArticulosProveedor (IdArticulo, IdProveedor) VALUES (@p0, @p1)", otro.Id, 5);
            BMArticulos.AsociarArticuloConSucursal(articulo.Id, idSucursal);

            // Searching by model text matches both articles, because otro's model contains
            // articulo's model.
            Assert.Equal(new[] { articulo.Id, otro.Id }, BMArticulos.Buscar(articulo.Modelo).Select(a => a.Id));
            Assert.Equal(new[] { articulo.Id, otro.Id }, BMArticulos.Buscar(articulo.ModeloProveedor).Select(a => a.Id));
            Assert.Equal(new[] { otro.Id }, BMArticulos.Buscar("GEN" + articulo.Modelo).Select(a => a.Id));
            Assert.Equal(new[] { otro.Id }, BMArticulos.Buscar(5, articulo.Modelo).Select(a => a.Id));
            // Only articulo is linked to the new branch, so the search for available articles in
            // that branch leaves otro out.
            Assert.Equal(new[] { articulo.Id }, BMArticulos.BuscarDisponibles(idSucursal, articulo.Modelo).Select(a => a.Id));

            // This cancels every article ObtenerFlete still finds, so the freight article made
            // next is the only candidate. The loop only ends because cancelled articles are no
            // longer returned.
            while (DAArticulos.ObtenerFlete() is Articulo previo)
                BMArticulos.CancelarArticulo(previo.Id);
            Articulo flete = NuevoArticulo("FLETE");
            // The freight article created here is the one ObtenerFlete is expected to return.
            Assert.Equal(flete.Id, DAArticulos.ObtenerFlete().Id);
        }

        [Fact]
        public void LigaYBorraSucursalesDeUnArticulo()
        {
            Articulo articulo = NuevoArticulo();
            uint primera = NuevaSucursal(), segunda = NuevaSucursal();

            Assert.True(BMArticulos.AsociarArticuloConSucursal(articulo.Id, primera));
            Assert.True(BMArticulos.AsociarArticuloConSucursal(articulo.Id, segunda));
            // Linking the same article and branch a second time returns false instead of adding a
            // duplicate.
            Assert.False(BMArticulos.AsociarArticuloConSucursal(articulo.Id, segunda));
            Assert.Equal(new[] { primera, segunda }, BMArticulos.ObtenerSucursalesPorArticulo(articulo.Id).Select(s => s.Id));
            // The reverse lookup, from branch to articles, goes through DAArticulosSucursales.
            Assert.Equal(new[] { articulo.Id }, DAArticulosSucursales.ObtenerArticulosPorSucursal(segunda).Select(a => a.Id));

            Assert.True(BMArticulos.BorrarSucursalPorArticulo(articulo.Id, primera));
            Assert.Equal(new[] { segunda }, BMArticulos.ObtenerSucursalesPorArticulo(articulo.Id).Select(s => s.Id));

            Assert.True(BMArticulos.AsociarArticuloConSucursal(articulo.Id, primera));
            // BorrarSucursalesPorArticulo removes all of the article's branch links in one call,
            // including the one just re-added.
            Assert.True(BMArticulos.BorrarSucursalesPorArticulo(articulo.Id));
            Assert.Empty(BMArticulos.ObtenerSucursalesPorArticulo(articulo.Id));
        }

        [Fact]
        public void GuardaYLeeElTextoParaWeb()
        {
            uint id = NuevoArticulo().Id;
            // An article has no web text until GuardarParaWeb is called for it.
            Assert.Null(BMArticulos.ObtenerParaWeb(id));

            Assert.True(BMArticulos.GuardarParaWeb(new ArticuloWeb { IdArticulo = id, Descripcion = "Larga", Resumen = "Corta" }));
            // A second save for the same article succeeds and replaces the text, as the read below
            // shows.
            Assert.True(BMArticulos.GuardarParaWeb(new ArticuloWeb { IdArticulo = id, Descripcion = "Otra", Resumen = "Breve" }));

            ArticuloWeb web = BMArticulos.ObtenerParaWeb(id);
            Assert.Equal(("Otra", "Breve", Empleado), (web.Descripcion, web.Resumen, web.ModificadoPor));
        }

        [Fact]
        public void LaTablaDeClasificacionesTraeLaCombinacionDeCadaArticuloActivo()
        {
            Articulo articulo = NuevoArticulo();

            // DataTable.Select takes a filter expression. The brand is new, so a single row is
            // expected for it.
            DataRow[] filas = BMArticulos.ObtenerTablaClasificaciones().Select("IdMarca = " + articulo.IdMarca);

            DataRow fila = Assert.Single(filas);
            // Unboxing a DataRow value needs the exact stored type, so these casts assume the
            // columns hold uint.
            Assert.Equal((articulo.IdLinea, articulo.IdExtension), ((uint)fila["IdLinea"], (uint)fila["IdExtension"]));
            Assert.Equal(BMArticulos.ObtenerMarca(articulo.IdMarca).Nombre, fila["Marca"]);
            BMArticulos.CancelarArticulo(articulo.Id);
            // Cancelling the brand's only article removes its combination from the table.
            Assert.Empty(BMArticulos.ObtenerTablaClasificaciones().Select("IdMarca = " + articulo.IdMarca));
        }
    }
}
