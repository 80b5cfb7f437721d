/*
 * Holds the agnostic, mutable and immutable spellings of one generated name as a record with value
 * equality. The constructor and Deconstruct take them in the same order, and the init accessors
 * let a with-expression replace a single spelling.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record UnqualifiedName
    {
        private readonly string agnosticName;
        private readonly string mutableName;
        private readonly string immutableName;
        public UnqualifiedName(string AgnosticName, string MutableName, string ImmutableName)
        {
            agnosticName = AgnosticName;
            mutableName = MutableName;
            immutableName = ImmutableName;
        }
        public string AgnosticName { get => agnosticName; init => agnosticName = value; }
        public string MutableName { get => mutableName; init => mutableName = value; }
        public string ImmutableName { get => immutableName; init => immutableName = value; }

        /// <summary>
        /// Positional deconstruction yields the three names in constructor order.
        /// </summary>
        public void Deconstruct(out string AgnosticName, out string MutableName, out string ImmutableName)
        {
            AgnosticName = this.AgnosticName;
            MutableName = this.MutableName;
            ImmutableName = this.ImmutableName;
        }
    }
}
