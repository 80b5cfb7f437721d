/*
 * Navigates a hierarchical input by named child elements. It reads named attributes as strings or
 * as nullable values, and the generic Element maps a child through a selector.
 */
using System;
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization
{
    public interface IDeserializerReader
    {
        IEnumerable<T> Element<T>(string elementName, Func<IDeserializerReader, IEnumerable<T>> selector);

        IDeserializerReader Element(string elementName);

        IEnumerable<IDeserializerReader> Elements(string elementName);

        string Attribute(string attributeName);

        T? Attribute<T>(string attributeName)
            where T : struct;
    }
}
