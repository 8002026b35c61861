using System;
using System.Collections.Generic;

namespace Dalrazo.Inyecciones.Configuraciones
{
    /// <summary>
    /// <para>
    /// PROPORCIONA LAS OPCIONES DE INYECCIÓN DE LA APLICACIÓN, UNA POR TIPO
    /// </para>
    /// </summary>
    public class ProveedorDeOpcionesDeInyeccion
    {
        #region CAMPOS

        /// <summary>
        /// CAMPO DE OPCIONES DE INYECCIÓN POR TIPO
        /// </summary>
        private readonly Dictionary<Type, IOpcionesDeInyeccion> opciones = new();

        #endregion

        #region MÉTODOS

        /// <summary>
        /// <para>
        /// DA LAS OPCIONES DE INYECCIÓN DEL TIPO INDICADO, O NULL SI NO HAY
        /// </para>
        /// </summary>
        /// <typeparam name="T">TIPO DE LAS OPCIONES</typeparam>
        public T? Dame<T>() where T : class, IOpcionesDeInyeccion
        {
            return opciones.TryGetValue(typeof(T), out IOpcionesDeInyeccion? l_opciones) ? (T)l_opciones : null;
        }

        /// <summary>
        /// <para>
        /// ASIGNA LAS OPCIONES DE INYECCIÓN BAJO SU TIPO
        /// </para>
        /// </summary>
        /// <param name="p_opciones">OPCIONES DE INYECCIÓN A ASIGNAR</param>
        public void Asigna(IOpcionesDeInyeccion p_opciones)
        {
            opciones[p_opciones.GetType()] = p_opciones;
        }

        #endregion
    }
}
