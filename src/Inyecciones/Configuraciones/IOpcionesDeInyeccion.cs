namespace Dalrazo.Inyecciones.Configuraciones
{
    /// <summary>
    /// <para>
    /// REPRESENTA UNAS OPCIONES DE INYECCIÓN DE SERVICIOS DE LA APLICACIÓN
    /// </para>
    /// </summary>
    public interface IOpcionesDeInyeccion
    {
    }
}
