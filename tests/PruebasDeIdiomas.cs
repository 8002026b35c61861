/*
 * Checks the language setup end to end. Each test builds an in-memory app the same way the example
 * does: a provider whose language injection options are switched on, plus configuration options
 * that list the accepted cultures. The app answers "/" with the IdiomaDePeticion culture and the
 * middleware's UI culture, joined by a bar. The tests send Accept-Language and compare that pair.
 * They also check what Quita and a repeated Usa do, and that a replacing configuration runs
 * instead of the built-in one.
 */
using Dalrazo.Idiomas.Configuraciones;
using Dalrazo.Idiomas.Modelos;
using Dalrazo.Inyecciones.Configuraciones;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Xunit;

namespace Dalrazo.Idiomas.Pruebas
{
    public class PruebasDeIdiomas
    {
        #region PRUEBAS

        [Theory]
        [InlineData("en-GB", "en-GB")]
        [InlineData("it-IT", "es-ES")]
        public async Task LaTuberiaUnidaDaElIdiomaDePeticion(string p_pedido, string p_esperado)
        {
            await using WebApplication l_aplicacion = await Inicia(Opciones("es-ES", "en-GB", "fr-FR"));

            // Both halves must match, which shows that IdiomaDePeticion follows the culture picked
            // by the localization middleware.
            Assert.Equal($"{p_esperado}|{p_esperado}", await Pide(l_aplicacion, p_pedido));
            Assert.Equal("Recursos", l_aplicacion.Services.GetRequiredService<IOptions<LocalizationOptions>>().Value.ResourcesPath);
            Assert.NotNull(l_aplicacion.Services.GetService<IStringLocalizerFactory>());
        }

        [Fact]
        public async Task QuitaNoRegistraNadaYUsaReemplazaLasCulturas()
        {
            OpcionesDeInyeccionDeIdiomas l_inyeccion = new OpcionesDeInyeccionDeIdiomas();
            l_inyeccion.Usa();
            l_inyeccion.Quita();
            ServiceCollection l_servicios = new ServiceCollection();
            l_servicios.ConfiguraIdiomas(l_inyeccion);
            // Quita undoes the earlier Usa, so ConfiguraIdiomas adds no service at all.
            Assert.Empty(l_servicios);

            OpcionesDeConfiguracionDeIdiomas l_opciones = Opciones("es-ES", "en-GB");
            l_opciones.Quita();
            await using (WebApplication l_aplicacion = await Inicia(l_opciones))
            {
                // With the configuration removed, the request carries no IRequestCultureFeature,
                // so the second half of the answer is a dash.
                Assert.EndsWith("|-", await Pide(l_aplicacion, "en-GB"));
            }

            l_opciones.Usa("es-ES", "en-GB");
            // A second Usa replaces the cultures instead of adding to them: only fr-FR remains, so
            // an en-GB request falls back to it.
            l_opciones.Usa("fr-FR");
            await using (WebApplication l_aplicacion = await Inicia(l_opciones))
            {
                Assert.Equal("fr-FR|fr-FR", await Pide(l_aplicacion, "en-GB"));
            }
        }

        [Fact]
        public void IdiomasEsUnicoYConfiguraIdiomasEjecutaLaConfiguracionPropia()
        {
            ProveedorDeOpcionesDeInyeccion l_proveedor = new ProveedorDeOpcionesDeInyeccion();
            // Idiomas() returns the same options instance on each call, so settings made through
            // one call are seen by later ones.
            Assert.Same(l_proveedor.Idiomas(), l_proveedor.Idiomas());

            ConfiguracionPropia l_propia = new ConfiguracionPropia();
            l_proveedor.Idiomas().Usa();
            ((IOpcionesConfigurablesUnicas<OpcionesDeInyeccionDeIdiomas.IConfiguracion>)l_proveedor.Idiomas()).Configuracion = l_propia;
            ServiceCollection l_servicios = new ServiceCollection();
            l_servicios.ConfiguraIdiomas(l_proveedor);

            OpcionesDeConfiguracionDeIdiomas l_opciones = Opciones("es-ES");
            ((IOpcionesConfigurablesUnicas<OpcionesDeConfiguracionDeIdiomas.IConfiguracion>)l_opciones).Configuracion = l_propia;
            new ApplicationBuilder(l_servicios.BuildServiceProvider()).ConfiguraIdiomas(l_opciones);

            Assert.Empty(l_servicios);
            // One call comes from the service side and one from the application side. The empty
            // collection shows that the built-in registration did not run alongside the
            // replacement.
            Assert.Equal(2, l_propia.Llamadas);
        }

        #endregion

        #region AUXILIARES

        /// <summary>
        /// OPCIONES DE CONFIGURACIÓN CON LAS CULTURAS DADAS
        /// </summary>
        private static OpcionesDeConfiguracionDeIdiomas Opciones(string p_culturaPorDefecto, params string[] p_otrasCulturas)
        {
            OpcionesDeConfiguracionDeIdiomas l_opciones = new OpcionesDeConfiguracionDeIdiomas();
            l_opciones.Usa(p_culturaPorDefecto, p_otrasCulturas);
            return l_opciones;
        }

        /// <summary>
        /// INICIA EN MEMORIA UNA APLICACIÓN UNIDA COMO EN EL EJEMPLO; "/" RESPONDE IdiomaDePeticion|CULTURA DEL MIDDLEWARE
        /// </summary>
        private static async Task<WebApplication> Inicia(OpcionesDeConfiguracionDeIdiomas p_opciones)
        {
            ProveedorDeOpcionesDeInyeccion l_proveedor = new ProveedorDeOpcionesDeInyeccion();
            l_proveedor.Idiomas().Usa();
            WebApplicationBuilder l_constructor = WebApplication.CreateBuilder();
            // Runs the app on the in-memory test server, so requests need no network port.
            l_constructor.WebHost.UseTestServer();
            l_constructor.Services.ConfiguraIdiomas(l_proveedor);

            WebApplication l_aplicacion = l_constructor.Build();
            l_aplicacion.ConfiguraIdiomas(p_opciones);
            // Reports the middleware's UI culture, or a dash when no culture feature was set on
            // the request.
            l_aplicacion.MapGet("/", (HttpContext p_contexto, IdiomaDePeticion p_idioma) =>
                $"{p_idioma.CultureInfo.Name}|{p_contexto.Features.Get<IRequestCultureFeature>()?.RequestCulture.UICulture.Name ?? "-"}");
            // The app must be started before GetTestClient can send requests to it.
            await l_aplicacion.StartAsync();
            return l_aplicacion;
        }

        /// <summary>
        /// PIDE "/" CON LA CULTURA DADA EN Accept-Language
        /// </summary>
        private static async Task<string> Pide(WebApplication p_aplicacion, string p_cultura)
        {
            HttpClient l_cliente = p_aplicacion.GetTestClient();
            // Each call creates its own client, so this header does not pile up across requests.
            l_cliente.DefaultRequestHeaders.Add("Accept-Language", p_cultura);
            return await l_cliente.GetStringAsync("/");
        }

        /// <summary>
        /// CONFIGURACIÓN PROPIA QUE CUENTA SUS EJECUCIONES SIN REGISTRAR NADA
        /// </summary>
        private class ConfiguracionPropia : OpcionesDeInyeccionDeIdiomas.IConfiguracion, OpcionesDeConfiguracionDeIdiomas.IConfiguracion
        {
            /// <summary>
            /// Both Configura overloads add to this one count; neither of them touches the services
            /// or the pipeline.
            /// </summary>
            public int Llamadas { get; private set; }

            public void Configura(IServiceCollection p_servicios) => Llamadas++;

            public void Configura(IApplicationBuilder p_aplicacion) => Llamadas++;
        }

        #endregion
    }
}
