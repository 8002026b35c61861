/*
 * Adds request localization to the ASP.NET Core pipeline as a pluggable middleware configuration.
 * IncluyeIdiomas registers a positioned Configuracion in the middleware options, and QuitaIdiomas
 * removes every entry of that type. When the options run it, Configura reads OpcionesDeIdiomas
 * from the service container and calls UseRequestLocalization with its cultures.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Mvc.Configuraciones;
using System.Collections.Generic;

namespace Dalrazo.Idiomas.Configuraciones
{
    public static class ConfiguracionDeMiddlewares
    {
        public static void IncluyeIdiomas(this OpcionesDeConfiguracionDeMiddlewares p_opciones, int posicion)
        {
            ((IOpcionesConfigurables<OpcionesDeConfiguracionDeMiddlewares.IConfiguracion>)p_opciones).IncluyeConfiguracion(new Configuracion(posicion));
        }

        public static void QuitaIdiomas(this OpcionesDeConfiguracionDeMiddlewares p_opciones)
        {
            ((IOpcionesConfigurables<OpcionesDeConfiguracionDeMiddlewares.IConfiguracion>)p_opciones).QuitaConfiguraciones<Configuracion>();
        }

        private class Configuracion : OpcionesDeConfiguracionDeMiddlewares.IConfiguracion
        {
            /// <summary>
            /// Stored as given and exposed to the middleware options; this class never reads it
            /// itself.
            /// </summary>
            public int Posicion { get; set; }

            public Configuracion(int posicion) { 
                Posicion = posicion;
            }

            public void Configura(IApplicationBuilder p_aplicacion)
            {
                // Resolved when Configura runs while the pipeline is built, not on each request.
                OpcionesDeIdiomas idiomas = p_aplicacion.ApplicationServices.GetRequiredService<IOptions<OpcionesDeIdiomas>>().Value;

                // The same accepted list feeds both formatting cultures and UI cultures, and the
                // selected culture is echoed in the response's Content-Language header.
                var localizationOptions =
                       new RequestLocalizationOptions { ApplyCurrentCultureToResponseHeaders = true}
                                .SetDefaultCulture(idiomas.PorDefecto)
                                .AddSupportedCultures(idiomas.Aceptados.ToArray())
                                .AddSupportedUICultures(idiomas.Aceptados.ToArray());
                p_aplicacion.UseRequestLocalization(localizationOptions);
            }
        }
    }

    public class OpcionesDeIdiomas
    {
        /// <summary>
        /// Mixes region-specific and neutral cultures, so a bare "en" request can still match.
        /// </summary>
        public List<string> Aceptados { get; set; } = new() { "es-ES", "en-GB", "fr-FR", "de-DE", "es", "en", "fr", "de" };
        public string PorDefecto { get; set; } = "es-ES";
    }
}
