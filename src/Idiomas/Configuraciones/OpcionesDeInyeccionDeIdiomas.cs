/*
 * Holds at most one service-registration configuration for localization. Usa installs the built-in
 * one, Quita clears it, and the internal Configura applies whichever is set, doing nothing when
 * none is. The built-in one registers localization with resources under "Recursos" and a scoped
 * IdiomaDePeticion.
 */
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Idiomas.Modelos;
using Dalrazo.Inyecciones.Configuraciones;
using System.Globalization;

namespace Dalrazo.Idiomas.Configuraciones
{
    public class OpcionesDeInyeccionDeIdiomas : IOpcionesDeInyeccion, IOpcionesConfigurablesUnicas<OpcionesDeInyeccionDeIdiomas.IConfiguracion>
    {
        IConfiguracion IOpcionesConfigurablesUnicas<IConfiguracion>.Configuracion {
            get { return configuracion; }
            set { configuracion = value; }
        }
        /// <summary>
        /// Null until Usa or the interface setter assigns one, so a fresh instance registers no
        /// services.
        /// </summary>
        private IConfiguracion? configuracion = null;

        public void Quita()
        {
            configuracion = null;
        }

        public void Usa()
        {
            configuracion = new Configuracion();
        }

        internal void Configura(IServiceCollection p_servicios)
        {
            configuracion?.Configura(p_servicios);
        }
        #region Configuraciones
        public interface IConfiguracion
        {
            void Configura(IServiceCollection p_servicios);
        }

        private class Configuracion : IConfiguracion
        {
            public Configuracion()
            {
            }

            public void Configura(IServiceCollection p_servicios)
            {
                ConfiguraIdioma(p_servicios);
                IncluyeIdiomaDePeticion(p_servicios);
            }

            private void ConfiguraIdioma(IServiceCollection p_servicios)
            {
                p_servicios.AddLocalization(p_opciones => { p_opciones.ResourcesPath = "Recursos"; });
            }

            private void IncluyeIdiomaDePeticion(IServiceCollection p_servicios)
            {
                p_servicios.AddScoped<IdiomaDePeticion>((p_proveedorDeServicios) =>
                {
                    // Read when the service is first resolved in each scope, so it carries the
                    // request's UI culture only if resolved after the localization middleware has
                    // set it.
                    return new IdiomaDePeticion(CultureInfo.CurrentUICulture);
                });
            }

        }
        #endregion
    }
}
