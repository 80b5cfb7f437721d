/*
 * Holds a property's sort order, which defaults to the source line number where the attribute is
 * applied when no argument is given.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cyteza.Kim.Kim.AttributeAnnotations;

[AttributeUsage(AttributeTargets.Property)]
public sealed class OrderAttribute([CallerLineNumber] int order = default) : Attribute
{
    public int Order { get; } = order;
}
