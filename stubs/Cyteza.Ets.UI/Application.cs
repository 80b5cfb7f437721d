/*
 * Stand-in for the engineering program's UI application object (Cyteza.Ets.UI, not in the code
 * base). Only what DiagnosticLibrary calls: the languages of the manufacturer data loaded in the
 * program's database, given here by the host as culture names.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyteza.Ets.UI
{
    public class Application
    {
        private readonly string[] _databaseLanguages;

        public Application(params string[] databaseLanguages)
        {
            _databaseLanguages = databaseLanguages;
        }

        public IEnumerable<CultureInfo> GetLanguages()
        {
            return _databaseLanguages.Select(CultureInfo.GetCultureInfo);
        }
    }
}
