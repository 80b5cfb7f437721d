/*
 * Collects formatted errors, warnings and infos as entries. HasErrors tells callers whether any
 * error was reported; the validators report only errors.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public interface IValidationResultReporter
    {
        void Error(string format, params object[] args);

        void Warning(string format, params object[] args);

        void Info(string format, params object[] args);

        IEnumerable<ValidationResultEntry> Entries { get; }

        bool HasErrors { get; }
    }
}
