using Dalrazo.Idiomas.Configuraciones;
using Dalrazo.Idiomas.Modelos;
using Dalrazo.Inyecciones.Configuraciones;

WebApplicationBuilder l_constructor = WebApplication.CreateBuilder(args);

// Servicios de localización y el IdiomaDePeticion de cada petición.
ProveedorDeOpcionesDeInyeccion l_proveedor = new ProveedorDeOpcionesDeInyeccion();
l_proveedor.Idiomas().Usa();
l_constructor.Services.ConfiguraIdiomas(l_proveedor);

WebApplication l_aplicacion = l_constructor.Build();

// Localización de peticiones: es-ES por defecto, en-GB y fr-FR aceptadas.
OpcionesDeConfiguracionDeIdiomas l_opciones = new OpcionesDeConfiguracionDeIdiomas();
l_opciones.Usa("es-ES", "en-GB", "fr-FR");
l_aplicacion.ConfiguraIdiomas(l_opciones);

l_aplicacion.MapGet("/", (IdiomaDePeticion p_idioma) =>
    $"{p_idioma.CultureInfo.Name} {1234567.89:N2} {new DateTime(2026, 12, 14):D}\n");

l_aplicacion.Run();
