/*
 * Tests lines, extensions and characteristics in BMArticulos, along with the links between
 * characteristics and lines, extensions and articles. Each test builds fresh records with Unico
 * names, saves them, reads them back by id or through a filter record, then cancels them and
 * expects default listings to drop them. One test also reads the same links through DALineas and
 * DAExtensiones on a connection it opens itself and compares them with the BMArticulos reads.
 * Batch cancels are checked to skip ids that have no row.
 */
using System.Linq;
using Evlatia.DataLibrary.Configuration;
using Evlatia.DataLibrary.Data;
using Evlatia.Entities;
using MySqlConnector;
using Xunit;

namespace Evlatia.DataLibrary.Tests
{
    public class CaracteristicasPruebas : PruebaBase
    {
        [Fact]
        public void GuardaLeeListaYCancelaLineas()
        {
            // Id 0 creates a new line, and the returned object carries the id used by the reads
            // below.
            Linea linea = BMArticulos.GuardarLinea(0, Unico("Linea"), TipoArticulo.N, OrigenPrecio.Articulo, Status.Activo);

            Assert.Equal(Empleado, linea.ModificadoPor);
            Assert.Equal(OrigenPrecio.Articulo, BMArticulos.ObtenerLinea(linea.Id).OrigenPrecio);
            Assert.Contains(BMArticulos.ObtenerLineas(), l => l.Id == linea.Id);
            // A filter record with type N and status Activo must still include the new line.
            Assert.Contains(BMArticulos.ObtenerLineas(new Linea { Tipo = TipoArticulo.N, Status = Status.Activo }), l => l.Id == linea.Id);

            linea.Nombre = "Renombrada";
            // Saving by ref with the id set renames the same row instead of creating another.
            Assert.True(BMArticulos.GuardarLinea(ref linea));
            Assert.Equal("Renombrada", BMArticulos.ObtenerLinea(linea.Id).Nombre);

            Assert.Equal(Status.Cancelado, BMArticulos.CancelarLinea(linea.Id).Status);
            Assert.DoesNotContain(BMArticulos.ObtenerLineas(), l => l.Id == linea.Id);
        }

        [Fact]
        public void GuardaLeeListaYCancelaExtensiones()
        {
            uint idLinea = NuevaLinea();
            Caracteristica principal = NuevaCaracteristica();
            // The characteristic passed here becomes the extension's main Caracteristica, which is
            // compared by name below.
            Extension extension = BMArticulos.GuardarExtension(0, idLinea, principal.Id, Unico("Ext"), TipoEntrega.Domicilio, Status.Activo);

            Extension leida = BMArticulos.ObtenerExtension(extension.Id);
            Assert.Equal(idLinea, leida.IdLinea);
            Assert.Equal(principal.Nombre, leida.Caracteristica.Nombre);
            Assert.Equal(new[] { extension.Id }, BMArticulos.ObtenerExtensiones(idLinea).Select(e => e.Id));
            Assert.Single(BMArticulos.ObtenerExtensiones(new Extension { IdLinea = idLinea, Tipo = TipoEntrega.Domicilio }));

            extension.Nombre = "Renombrada";
            Assert.True(BMArticulos.GuardarExtension(ref extension));
            Assert.Equal("Renombrada", BMArticulos.ObtenerExtension(extension.Id).Nombre);

            Assert.Equal(Status.Cancelado, BMArticulos.CancelarExtension(extension.Id).Status);
            // After cancelling, the line has no extensions left in the default listing.
            Assert.Empty(BMArticulos.ObtenerExtensiones(idLinea));
        }

        [Fact]
        public void GuardaLeeBuscaYCancelaCaracteristicas()
        {
            string nombre = Unico("Talla");
            // Options given as an array are stored and come back in the same order.
            Caracteristica guardada = BMArticulos.GuardarCaracteristica(0, 1, nombre, new[] { "S", "M" }, "M", Status.Activo);

            Assert.Equal(new[] { "S", "M" }, BMArticulos.ObtenerCaracteristica(guardada.Id).Opciones);
            Assert.Equal(guardada.Id, DACaracteristicas.ObtenerPorNombre(nombre).Id);
            Assert.Contains(BMArticulos.ObtenerCaracteristicas(), c => c.Id == guardada.Id);
            // The search uses the name without its first six characters, so a partial name still
            // finds the record.
            Assert.Equal(new[] { guardada.Id }, BMArticulos.BuscarCaracteristicas(nombre[6..]).Select(c => c.Id));

            Assert.Equal(Status.Cancelado, BMArticulos.CancelarCaracteristica(guardada.Id).Status);
            Assert.DoesNotContain(BMArticulos.ObtenerCaracteristicas(), c => c.Id == guardada.Id);
        }

        [Fact]
        public void LasOpcionesUnidasConBarraVanYVuelvenPorElRegistro()
        {
            // Options passed as one string joined by '|' come back split into separate values.
            Caracteristica registro = BMArticulos.GuardarCaracteristica(0, 2, Unico("Color"), "Rojo|Azul", "Rojo", Status.Activo);

            Assert.Equal(new[] { "Rojo", "Azul" }, registro.Opciones);
            registro.Opciones = new[] { "Rojo", "Azul", "Verde" };
            // Saving by ref stores the enlarged option set, and all three options read back in
            // order.
            Assert.True(BMArticulos.GuardarCaracteristica(ref registro));
            Assert.Equal(new[] { "Rojo", "Azul", "Verde" }, BMArticulos.ObtenerCaracteristica(registro.Id).Opciones);
            // After the save, the record's ModificadoPor holds the Empleado from PruebaBase.
            Assert.Equal(Empleado, registro.ModificadoPor);
        }

        [Fact]
        public void LineaYExtensionTraenSusCaracteristicasEnCualquierStatusYLasRemovidasNo()
        {
            uint idLinea = NuevaLinea();
            uint idExtension = BMArticulos.GuardarExtension(0, idLinea, NuevaCaracteristica().Id, Unico("Ext"), TipoEntrega.Domicilio, Status.Activo).Id;
            uint activa = NuevaCaracteristica().Id;
            // This characteristic is already cancelled before it is linked, and linking it still
            // succeeds.
            uint cancelada = BMArticulos.CancelarCaracteristica(NuevaCaracteristica().Id).Id;
            foreach (uint id in new[] { activa, cancelada })
            {
                Assert.True(BMArticulos.AgregarCaracteristicaPorLinea(idLinea, id));
                Assert.True(BMArticulos.AgregarCaracteristicaPorExtension(idExtension, id));
            }

            // Linking the same characteristic to the line again returns false.
            Assert.False(BMArticulos.AgregarCaracteristicaPorLinea(idLinea, activa));
            // Reading the line or the extension includes linked characteristics of any status,
            // cancelled ones too, in the order they were linked.
            Assert.Equal(new[] { activa, cancelada }, BMArticulos.ObtenerLinea(idLinea).Caracteristicas.Select(c => c.Id));
            Assert.Equal(new[] { activa, cancelada }, BMArticulos.ObtenerExtension(idExtension).Caracteristicas.Select(c => c.Id));
            // A separate connection is opened here for the DA calls, which take the caller's
            // connection. The using block closes it afterwards.
            using (MySqlConnection conexion = new(Globales.ConnectionString))
            {
                conexion.Open();
                Assert.Equal(new[] { activa, cancelada }, DALineas.ObtenerPorId(idLinea, conexion).Caracteristicas.Select(c => c.Id));
                Assert.Equal(new[] { activa, cancelada }, DAExtensiones.ObtenerPorId(idExtension, conexion).Caracteristicas.Select(c => c.Id));
            }
            // By default ObtenerCaracteristicasPorLinea returns active links only, so the
            // cancelled one is missing here.
            Assert.Equal(new[] { activa }, BMArticulos.ObtenerCaracteristicasPorLinea(idLinea).Select(c => c.Id));

            Assert.True(BMArticulos.RemoverCaracteristicaPorLinea(idLinea, activa));
            Assert.True(BMArticulos.RemoverCaracteristicaPorExtension(idExtension, cancelada));
            Assert.Equal(new[] { cancelada }, BMArticulos.ObtenerCaracteristicasPorLinea(idLinea, Status.Todos).Select(c => c.Id));
            // Links are removed per owner: the extension keeps activa even though the line lost
            // it.
            Assert.Equal(new[] { activa }, BMArticulos.ObtenerCaracteristicasPorExtension(idExtension).Select(c => c.Id));
        }

        [Fact]
        public void LaCaracteristicaDeUnArticuloTraeSuValor()
        {
            uint idArticulo = NuevoArticulo().Id;
            uint idCaracteristica = NuevaCaracteristica().Id;

            // Adding the same characteristic again overwrites its value, and the single results
            // below show no second row was added.
            Assert.Equal("M", BMArticulos.AgregarCaracteristicaPorArticulo(idArticulo, idCaracteristica, "M").Valor);
            Assert.Equal("L", BMArticulos.AgregarCaracteristicaPorArticulo(idArticulo, idCaracteristica, "L").Valor);
            Assert.Equal("L", BMArticulos.ObtenerCaracteristicaPorArticulo(idArticulo, idCaracteristica).Valor);
            Assert.Equal("L", Assert.Single(BMArticulos.ObtenerCaracteristicasPorArticulo(idArticulo)).Valor);
            Assert.Equal("L", Assert.Single(BMArticulos.ObtenerArticulo(idArticulo).Caracteristicas).Valor);

            Assert.True(BMArticulos.RemoverCaracteristicaPorArticulo(idArticulo, idCaracteristica));
            // After removal, the lookup for that pair returns null.
            Assert.Null(BMArticulos.ObtenerCaracteristicaPorArticulo(idArticulo, idCaracteristica));
        }

        [Fact]
        public void LasCancelacionesEnLoteDejanFueraLosIdsSinRegistro()
        {
            uint idLinea = NuevaLinea();
            uint idCaracteristica = NuevaCaracteristica().Id;
            uint idExtension = BMArticulos.GuardarExtension(0, idLinea, idCaracteristica, Unico("Ext"), TipoEntrega.Domicilio, Status.Activo).Id;
            // uint.MaxValue is an id with no record, mixed into each batch.
            uint[] ninguno = { uint.MaxValue };

            // Ids with no row are skipped wherever they sit in the batch, before the real id here
            // and after it below. Only the real id comes back.
            Assert.Equal(new[] { idLinea }, BMArticulos.CancelarLineas(ninguno.Prepend(idLinea).ToArray()).Select(l => l.Id));
            Assert.Equal(new[] { idExtension }, BMArticulos.CancelarExtensiones(ninguno.Append(idExtension).ToArray()).Select(e => e.Id));
            Assert.Equal(new[] { idCaracteristica }, BMArticulos.CancelarCaracteristicas(ninguno.Append(idCaracteristica).ToArray()).Select(c => c.Id));
            // A null batch returns null rather than an empty list.
            Assert.Null(BMArticulos.CancelarLineas(null));
        }
    }
}
