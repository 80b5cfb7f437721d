/*
 * Merges several recordings, each in time order, into one sequence in time order. Optionally skips
 * events that a filter rejects, and events equal to one of the last N events passed on (the same
 * frame recorded twice, e.g. in overlapping files).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.Core.Serialization
{
    public sealed class MergeReader : IRecorderReader
    {
        private readonly List<IRecorderReader> _readers;
        private readonly Func<LoggerEvent, bool> _filter;
        private readonly int _duplicateWindow;

        public MergeReader(IEnumerable<IRecorderReader> readers, Func<LoggerEvent, bool> filter, int duplicateWindow)
        {
            _readers = readers.ToList();
            _filter = filter;
            _duplicateWindow = duplicateWindow;
        }

        public IEnumerable<LoggerEvent> Read()
        {
            var enumerators = _readers.Select(r => r.Read().GetEnumerator()).Where(e => e.MoveNext()).ToList();
            var recent = new Queue<string>();
            var recentSet = new HashSet<string>();
            while (enumerators.Count > 0)
            {
                var next = enumerators.OrderBy(e => e.Current.Timestamp).First();
                var ev = next.Current;
                if (!next.MoveNext())
                    enumerators.Remove(next);

                if (_filter != null && !_filter(ev))
                    continue;
                if (_duplicateWindow > 0)
                {
                    string key = ev.EventType + "|" + ev.Timestamp.Ticks + "|" + ev.Interface + "|" + ev.FormattedData;
                    if (recentSet.Contains(key))
                        continue;
                    recent.Enqueue(key);
                    recentSet.Add(key);
                    if (recent.Count > _duplicateWindow)
                        recentSet.Remove(recent.Dequeue());
                }
                yield return ev;
            }
        }

        public void Dispose()
        {
            foreach (var reader in _readers)
                reader.Dispose();
        }
    }
}
