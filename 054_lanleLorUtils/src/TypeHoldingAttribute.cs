/*
 * Attribute that stores a Type passed to its constructor, which can be reassigned later.
 */
using System;

namespace lanleLor.Utils
{
    public class TypeHoldingAttribute : Attribute
    {
        public Type Type { get; set; }

        public TypeHoldingAttribute(Type type)
        {
            Type = type;
        }
    }
}
