/*
 * Carries a reporter and builds its Message on each read. It joins every entry's text, warnings
 * and infos included, one per line, so entries added after the throw appear too.
 */
using System;
using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public class ValidationException : Exception
    {
        private readonly IValidationResultReporter _reporter;

        public ValidationException(IValidationResultReporter reporter)
        {
            _reporter = reporter;
        }

        public IValidationResultReporter Reporter { get { return _reporter; } }

        public override string Message
        {
            get { return String.Join(Environment.NewLine, Reporter.Entries.Select(entry => entry.Message)); }
        }
    }
}
