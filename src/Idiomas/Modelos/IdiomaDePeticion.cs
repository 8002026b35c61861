/*
 * Wraps a captured culture, which can only be set through the constructor.
 */
using System.Globalization;

namespace Dalrazo.Idiomas.Modelos
{
    public class IdiomaDePeticion
    {
        public CultureInfo CultureInfo { get; private set; }

        public IdiomaDePeticion(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }
    }
}
