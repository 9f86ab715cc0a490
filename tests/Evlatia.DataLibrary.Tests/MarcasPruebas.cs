using System.Linq;
using Evlatia.Entities;
using Xunit;

namespace Evlatia.DataLibrary.Tests
{
    public class MarcasPruebas : PruebaBase
    {
        [Fact]
        public void GuardaLeeListaYCancelaUnaMarca()
        {
            // Id 0 creates a new brand and returns it with its assigned id.
            Marca guardada = BMArticulos.GuardarMarca(0, "Acme", Status.Activo);

            Assert.NotEqual(0u, guardada.Id);
            Assert.Equal(Empleado, guardada.ModificadoPor);
            Marca leida = BMArticulos.ObtenerMarca(guardada.Id);
            Assert.Equal("Acme", leida.Nombre);
            Assert.Equal(Status.Activo, leida.Status);
            Assert.Contains(BMArticulos.ObtenerMarcas(), m => m.Id == guardada.Id);

            Marca cancelada = BMArticulos.CancelarMarca(guardada.Id);

            Assert.Equal(Status.Cancelado, cancelada.Status);
            Assert.DoesNotContain(BMArticulos.ObtenerMarcas(), m => m.Id == guardada.Id);
            Assert.Null(BMArticulos.ObtenerMarca(uint.MaxValue));
        }

        [Fact]
        public void GuardarMarcaActualizaConElIdYRefrescaElRegistroConElEmpleadoDeLaSesion()
        {
            // ModificadoPor 999 is expected to be replaced by the save.
            Marca registro = new() { Nombre = Unico("Marca"), Status = Status.Activo, ModificadoPor = 999 };

            Assert.True(BMArticulos.GuardarMarca(ref registro));
            Assert.NotEqual(0u, registro.Id);
            Assert.Equal(Empleado, registro.ModificadoPor);

            uint id = registro.Id;
            registro.Nombre = "Renombrada";
            // The second save has the id set, so it updates the same row and keeps the id.
            Assert.True(BMArticulos.GuardarMarca(ref registro));
            Assert.Equal(id, registro.Id);
            Assert.Equal("Renombrada", BMArticulos.ObtenerMarca(id).Nombre);
        }

        [Fact]
        public void CancelarMarcasDejaFueraLosIdsSinRegistroYConfirmaElLote()
        {
            // A null batch returns null.
            Assert.Null(BMArticulos.CancelarMarcas(null));
            uint a = BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo).Id;
            uint b = BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo).Id;

            // uint.MaxValue has no row and is left out of the returned list.
            Marcas canceladas = BMArticulos.CancelarMarcas(new[] { a, uint.MaxValue, b });

            Assert.Equal(new[] { a, b }, canceladas.Select(m => m.Id));
            Assert.Equal(Status.Cancelado, BMArticulos.ObtenerMarca(a).Status);
            Assert.Equal(Status.Cancelado, BMArticulos.ObtenerMarca(b).Status);
        }

        [Fact]
        public void ObtenerMarcasFiltraPorStatusYPagina()
        {
            uint activa = BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo).Id;
            uint cancelada = BMArticulos.CancelarMarca(BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo).Id).Id;
            BMArticulos.GuardarMarca(0, Unico("Marca"), Status.Activo);

            // Assert.All fails if any active brand appears in the cancelled listing.
            Assert.All(BMArticulos.ObtenerMarcas(Status.Cancelado), m => Assert.Equal(Status.Cancelado, m.Status));
            Assert.Contains(BMArticulos.ObtenerMarcas(Status.Cancelado), m => m.Id == cancelada);
            Assert.DoesNotContain(BMArticulos.ObtenerMarcas(Status.Activo), m => m.Id == cancelada);
            Marcas todas = BMArticulos.ObtenerMarcas(Status.Todos);
            Assert.Contains(todas, m => m.Id == activa);
            Assert.Contains(todas, m => m.Id == cancelada);

            Marcas pagina = BMArticulos.ObtenerMarcas(Status.Todos, 2, 2);

            // Page 2 with size 2 should match skipping the first two brands of the full list and
            // taking the next two, that is, its third and fourth entries.
            Assert.Equal(todas.Skip(2).Take(2).Select(m => m.Id), pagina.Select(m => m.Id));
        }
    }
}
