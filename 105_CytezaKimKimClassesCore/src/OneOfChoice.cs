/*
 * Describes one property whose value is chosen from a fixed set of options, holding its reflection
 * handle, the allowed values and their type.
 */
using Cyteza.Kim.Kim.Predefined;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cyteza.Kim.KimClassesCore
{
    internal class OneOfChoice : IChoice
    {
        internal OneOfChoice(PropertyInfo propertyInfo, IReadOnlyCollection<object> options, Type type)
        {
            Property = propertyInfo;
            Options = options;
            Type = type;
            // Every instance gets the same bounds, lower 1 and upper null, whatever the options
            // passed in.
            Lowerbound = 1;
            Upperbound = null;
        }

        public PropertyInfo Property { get; }

        public uint? Lowerbound { get; }

        public uint? Upperbound { get; }

        public IReadOnlyCollection<object> Options { get;  }

        public Type Type { get; }
    }
}
