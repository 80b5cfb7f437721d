/*
 * Collects validation messages in memory in the order they are reported. Entries exposes the live
 * list, so entries added later are visible through the same reference.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public class MemoryValidationResultReporter : IValidationResultReporter
    {
        /// <summary>
        /// 200 is only the starting capacity; the list grows past it.
        /// </summary>
        private readonly List<ValidationResultEntry> _entries = new List<ValidationResultEntry>(200);

        public void Error(string format, params object[] args)
        {
            _entries.Add(ValidationResultEntry.AsError(format, args));
        }

        public void Warning(string format, params object[] args)
        {
            _entries.Add(ValidationResultEntry.AsWarning(format, args));
        }

        public void Info(string format, params object[] args)
        {
            _entries.Add(ValidationResultEntry.AsInfo(format, args));
        }

        public IEnumerable<ValidationResultEntry> Entries
        {
            get { return _entries; }
        }

        public bool HasErrors
        {
            // Only Error entries count; warnings and infos never make this true.
            get { return _entries.Any(entry => entry.Type == ValidationResultErrorType.Error); }
        }
    }
}
