using System;

namespace dalnetix.Core.Attribute
{
    /// <summary>
    /// Number of rows of a grid design.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class Rows : System.Attribute
    {
        public Rows(int value) { AsInteger = value; }

        public int AsInteger { get; private set; }

        public override string ToString() { return AsInteger.ToString(); }
    }

    /// <summary>
    /// Number of columns of a grid design.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class Columns : System.Attribute
    {
        public Columns(int value) { AsInteger = value; }

        public int AsInteger { get; private set; }

        public override string ToString() { return AsInteger.ToString(); }
    }
}
