using Microsoft.AspNetCore.Builder;

using System.Linq;

namespace Dalrazo.Idiomas.Configuraciones
{
    using Inyecciones.Configuraciones;


    /// <summary>
    /// <para>
    /// REPRESENTA LAS OPCIONES DE CONFIGURACION DE IDIOMAS INTERNACIONALIZADAS DE LA APLICACIÓN
    /// </para>
    /// </summary>
    public class OpcionesDeConfiguracionDeIdiomas : IOpcionesDeConfiguracion, IOpcionesConfigurablesUnicas<OpcionesDeConfiguracionDeIdiomas.IConfiguracion>
    {
        #region IMPLEMENTACIÓN IOpcionesConfigurablesUnicas<IConfiguracion>

        /// <summary>
        /// INSTANCIA DE OPCIONES DE CONFIGURACIÓN DE IDIOMA INTERNACIONALIZADOS
        /// </summary>
        IConfiguracion IOpcionesConfigurablesUnicas<IConfiguracion>.Configuracion
        {
            /// <summary>
            /// OBTIENE LAS OPCIONES SI HAY
            /// </summary>
            get => configuracion;

            /// <summary>
            /// CONFIGURA LAS OPCIONES
            /// </summary>
            set => configuracion = value;
        }

        #endregion

        #region CAMPOS

        /// <summary>
        /// CAMPO DE OPCIONES DE CONFIGURACIÓN DE IDIOMA INTERNACIONALIZADOS
        /// </summary>
        private IConfiguracion configuracion;

        #endregion

        #region MÉTODOS

        /// <summary>
        /// <para>
        /// QUITA LAS OPCIONES DE CONFIGURACIÓN DE IDIOMAS INTERNACIONALIZADOS
        /// </para>
        /// </summary>
        public void Quita()
        {
            // Clearing takes effect only if it happens before Configura runs at startup; once the
            // middleware is registered, clearing changes nothing.
            configuracion = null;
        }

        /// <summary>
        /// <para>
        /// CONFIGURA LOS IDIOMAS A UTILIZAR EN LA LOCALIZACIÓN DE LA APLICACIÓN
        /// </para>
        /// </summary>
        /// <param name="p_culturaPorDefecto">PRIMERA CULTURA DE IDIOMA A UTILIZAR</param>
        /// <param name="p_otrasCulturas">OTRAS CULTURAS DE IDIOMAS A UTILIZAR</param>
        public void Usa(string p_culturaPorDefecto, params string[] p_otrasCulturas)
        {
            // The default culture is put first so the array always holds at least one entry and
            // index 0 is the default. For example, Usa("es-ES", "en-US") stores ["es-ES",
            // "en-US"]. Each call replaces the earlier setting instead of adding to it.
            configuracion = new Configuracion(p_otrasCulturas.Prepend(p_culturaPorDefecto).ToArray());
        }

        #endregion

        #region INTERNOS

        /// <summary>
        /// <para>
        /// CONFIGURA LAS OPCIONES DE IDIOMAS INTERNACIONALIZADOS
        /// </para>
        /// </summary>
        /// <param name="p_aplicacion">INTERFAZ DE APLICACIÓN A CONFIGURAR</param>
        internal void Configura(IApplicationBuilder p_aplicacion)
        {
            // When Quita has cleared the setting, or Usa was never called, nothing is registered
            // and requests keep the server's own culture.
            configuracion?.Configura(p_aplicacion);
        }

        #endregion

        #region ANIDADOS PRIVADOS

        /// <summary>
        /// <para>
        /// REPRESENTA LAS OPCIONES DE CONFIGURACION DE IDIOMAS INTERNACIONALIZADAS DE LA APLICACIÓN
        /// </para>
        /// </summary>
        private class Configuracion : IConfiguracion
        {
            #region CAMPOS

            /// <summary>
            /// CAMPO DE CULTURAS DE LOS IDIOMAS A UTILIZAR EN LA LOCALIZACIÓN DE LA APLICACIÓN
            /// </summary>
            private readonly string[] culturas;

            #endregion

            #region CONSTRUCTORES

            /// <summary>
            /// <para>
            /// INICIALIZA UNA NUEVA INSTANCIA DE LA CLASE Configuracion
            /// </para>
            /// </summary>
            /// <param name="p_culturas">CULTURAS DE LOS IDIOMAS A UTILIZAR EN LA LOCALIZACIÓN DE LA APLICACIÓN</param>
            public Configuracion(string[] p_culturas)
            {
                // The array is kept as passed, with no copy and no check; the same list serves as
                // both the supported cultures and the supported UI cultures.
                culturas = p_culturas;
            }

            #endregion

            #region MÉTODOS

            /// <summary>
            /// <para>
            /// CONFIGURA LAS OPCIONES DE IDIOMAS INTERNACIONALIZADOS DE LA APLICACIÓN
            /// </para>
            /// </summary>
            /// <param name="p_aplicacion">INTERFAZ DE APLICACIÓN A CONFIGURAR</param>
            public void Configura(IApplicationBuilder p_aplicacion)
            {
                // The cultures are read only here, when the application is being built, so text,
                // dates and numbers follow them for every request after startup.
                UsaIdiomas(p_aplicacion, culturas);
            }

            #endregion

            #region PRIVADOS

            /// <summary>
            /// <para>
            /// INDICA QUE LA APLICACIÓN USARÁ LAS CULTURAS DE IDIOMAS PROPORCIONADAS
            /// </para>
            /// </summary>
            /// <param name="p_aplicacion">INTERFAZ DE APLICACIÓN A CONFIGURAR</param>
            /// <param name="p_culturas">CULTURAS DE LOS IDIOMAS A UTILIZAR EN LA LOCALIZACIÓN DE LA APLICACIÓN</param>
            private void UsaIdiomas(IApplicationBuilder p_aplicacion, string[] p_culturas)
            {
                // Index 0 must be the default culture, which Usa guarantees by prepending it; the
                // same array also feeds the supported cultures, so the default is always among
                // them. An empty array would fail here with an index error, but Usa never builds
                // one.
                RequestLocalizationOptions l_localizacion
                    = new RequestLocalizationOptions()
                                    .SetDefaultCulture(p_culturas[0])
                                    .AddSupportedCultures(p_culturas)
                                    .AddSupportedUICultures(p_culturas);

                // This adds the localization middleware at the point in the pipeline where
                // Configura is called, so only middleware registered after it sees the chosen
                // culture.
                p_aplicacion.UseRequestLocalization(l_localizacion);
            }

            #endregion
        }

        /// <summary>
        /// <para>
        /// REPRESENTA LAS OPCIONES DE CONFIGURACION DE IDIOMAS INTERNACIONALIZADAS DE LA APLICACIÓN
        /// </para>
        /// </summary>
        public interface IConfiguracion
        {
            #region MÉTODOS

            /// <summary>
            /// <para>
            /// CONFIGURA LAS OPCIONES DE IDIOMAS INTERNACIONALIZADOS DE LA APLICACIÓN
            /// </para>
            /// </summary>
            /// <param name="p_aplicacion">INTERFAZ DE APLICACIÓN A CONFIGURAR</param>
            void Configura(IApplicationBuilder p_aplicacion);

            #endregion
        }

        #endregion
    }
}
