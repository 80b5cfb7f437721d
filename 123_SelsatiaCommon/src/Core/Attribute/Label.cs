using System;

namespace Selsatia.Common.Core.Attribute
{
    /// <summary>
    /// Attaches a short text label to a code element (mostly enum members).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class Label : System.Attribute
    {
        public Label(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
