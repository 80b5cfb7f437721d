using En5009062.Core;

namespace Cyteza.Kim.Ext.Experimental
{
    /// <summary>The Kim things of a project, each assigned to an identifier of the project.</summary>
    internal class KimProject
    {
        private readonly List<IdentifiedThing> things = new();

        public IReadOnlyCollection<IdentifiedThing> Things => things.AsReadOnly();

        /// <returns>The value, now assigned to the identifier.</returns>
        public TValue Assign<TValue>(Identifier identifier, TValue value)
            where TValue : IThing
        {
            things.Add(new IdentifiedThing { Identifier = identifier, Thing = value });
            return value;
        }
    }
}
