/*
 * Keeps a most-recent-first list of strings in a StringCollection setting on Settings.Default,
 * reached through delegates or by reflection on a property name. Enumeration and Count read the
 * live collection each time, treating a null collection as empty. Add moves or inserts a value at
 * the front, trims the list to ten entries and saves the settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Lorvinor.Recorder.RecorderUI.Properties;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class MruList : IEnumerable<string>
{
    private readonly Func<Settings, StringCollection> _get;
    private readonly Action<Settings, StringCollection> _set;
    private const int MaxMru = 10;

    internal MruList(Func<Settings,StringCollection> get, Action<Settings, StringCollection> set)
    {
        _get = get;
        _set = set;
    }

    internal MruList(string propertyName)
    {
        var prop = typeof(Settings).GetProperty(propertyName)!;
        _get = s => (StringCollection)prop.GetValue(s, null)!;
        _set = (s, v) => prop.SetValue(s, v);
    }

    public IEnumerator<string> GetEnumerator()
    {
        StringCollection mru = _get(Settings.Default);
        return mru == null ? Enumerable.Empty<string>().GetEnumerator() : mru.Cast<string>().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int Count => _get(Settings.Default)?.Count ?? 0;

    public bool Add(string value)
    {
        var mru = _get(Settings.Default);
        if (mru == null)
        {
            mru = new StringCollection();
            _set(Settings.Default, mru);
        }

        // Returns false without saving when the value is already first. Re-adding the third of ten
        // entries removes it, so nothing is trimmed, then puts it at index 0.
        if (mru.Count == 0 || mru[0] != value)
        {
            mru.Remove(value);
            while (mru.Count >= MaxMru)
            {
                mru.RemoveAt(mru.Count - 1);
            }

            mru.Insert(0, value);

            Settings.Default.Save();
            return true;
        }

        return false;
    }
}
