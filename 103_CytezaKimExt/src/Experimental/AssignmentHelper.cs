/*
 * Binds one project and one identifier so that each value passed to Assign goes to Project.Assign
 * under that fixed identifier, and returns whatever Assign gives back.
 */
using En5009062.Core;

namespace Cyteza.Kim.Ext.Experimental
{
    internal class AssignmentHelper
    {
        public AssignmentHelper(KimProject project, Identifier identifier)
        {
            this.Project = project;
            this.Identifier = identifier;
        }

        public KimProject Project { get; }
        public Identifier Identifier { get; }

        public TValue Assign<TValue>(TValue value)
            where TValue : IThing
        {
            return this.Project.Assign(this.Identifier, value);
        }
    }
}
