namespace Dalrazo.Inyecciones.Configuraciones
{
    /// <summary>
    /// <para>
    /// REPRESENTA UNAS OPCIONES CON UNA ÚNICA CONFIGURACIÓN REEMPLAZABLE
    /// </para>
    /// </summary>
    /// <typeparam name="T">TIPO DE LA CONFIGURACIÓN</typeparam>
    public interface IOpcionesConfigurablesUnicas<T>
    {
        #region PROPIEDADES

        /// <summary>
        /// CONFIGURACIÓN ÚNICA DE LAS OPCIONES
        /// </summary>
        T Configuracion { get; set; }

        #endregion
    }
}
