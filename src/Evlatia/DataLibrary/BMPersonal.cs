using System.Threading;

namespace Evlatia.DataLibrary
{
    /// <summary>
    /// Entidad de acceso al Personal
    /// </summary>
    public class BMPersonal
    {
        /// <summary>
        /// Obtiene el identificador del empleado de la sesión: el nombre de la identidad del
        /// principal del hilo actual, que asigna el programa que usa la biblioteca.
        /// </summary>
        /// <returns>Identificador del empleado</returns>
        public static uint ObtenerIdEmpleadoEnSesion()
        {
            return uint.Parse(Thread.CurrentPrincipal.Identity.Name);
        }
    }
}
