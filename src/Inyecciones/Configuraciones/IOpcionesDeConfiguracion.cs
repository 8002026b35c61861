namespace Dalrazo.Inyecciones.Configuraciones
{
    /// <summary>
    /// <para>
    /// REPRESENTA UNAS OPCIONES DE CONFIGURACIÓN DE LA APLICACIÓN
    /// </para>
    /// </summary>
    public interface IOpcionesDeConfiguracion
    {
    }
}
