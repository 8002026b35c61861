/*
 * Connects localization to the host. The service-collection overloads apply the injection options'
 * configuration, taking those options from a provider when needed, and the application-builder
 * overload hands the pipeline to its options.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Idiomas.Configuraciones;

namespace Dalrazo.Inyecciones.Configuraciones
{
    public static class ConfiguracionDeIdiomas
    {
        public static void ConfiguraIdiomas(this IServiceCollection p_servicios, OpcionesDeInyeccionDeIdiomas p_opciones)
        {
            p_opciones.Configura(p_servicios);
        }

        public static void ConfiguraIdiomas(this IServiceCollection p_servicios, ProveedorDeOpcionesDeInyeccion p_opciones)
        {
            p_servicios.ConfiguraIdiomas(p_opciones.Idiomas());
        }

        /// <summary>
        /// Adds the request localization of the options at this point of the pipeline.
        /// </summary>
        public static void ConfiguraIdiomas(this IApplicationBuilder p_aplicacion, OpcionesDeConfiguracionDeIdiomas p_opciones)
        {
            p_opciones.Configura(p_aplicacion);
        }

        public static OpcionesDeInyeccionDeIdiomas Idiomas(this ProveedorDeOpcionesDeInyeccion p_proveedor)
        {
            // Returns the instance already held by the provider, or creates one and stores it with
            // Asigna so later calls can find the same object. A new instance has no configuration
            // until Usa is called.
            OpcionesDeInyeccionDeIdiomas? opciones = p_proveedor.Dame<OpcionesDeInyeccionDeIdiomas>();
            if (opciones == null)
            {
                opciones = new OpcionesDeInyeccionDeIdiomas();
                p_proveedor.Asigna(opciones);
            }
            return opciones;
        }
    }
}
