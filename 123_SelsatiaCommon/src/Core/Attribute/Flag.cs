using System;

namespace Selsatia.Common.Core.Attribute
{
    /// <summary>
    /// Attaches a boolean flag to a code element (mostly enum members).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class Flag : System.Attribute
    {
        public Flag(bool value)
        {
            this.AsBoolean = value;
        }

        public bool AsBoolean { get; private set; }

        public override string ToString()
        {
            return this.AsBoolean.ToString();
        }
    }
}
