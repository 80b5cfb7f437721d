/*
 * Pairs an identifier with a thing in a value type whose members can be set only at
 * initialization.
 */
using En5009062.Core;

namespace Cyteza.Kim.Ext.Experimental
{
    internal readonly struct IdentifiedThing
    {
        public Identifier Identifier { get; init; }
        public IThing Thing { get; init; }
    }
}
