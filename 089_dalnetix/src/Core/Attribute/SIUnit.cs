/*
 * Stores the symbol and short form as given, and resolves the missing short form each time it is
 * read, so a null short form stays null internally.
 */
using System;

namespace dalnetix.Core.Attribute
{
    /// <summary>
    /// Inherited = false means a derived type's overriding property does not pick up the unit.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Struct, Inherited = false)]
    public sealed class SIUnit : System.Attribute
    {
        private string symbol;
        /// <summary>
        /// Null stands for "no short form given".
        /// </summary>
        private string abbreviation;
        // This is a positional argument
        public SIUnit(string symbol)
            : this(symbol, null)
        {

        }

        public SIUnit(string symbol, string abbreviation)
        {
            this.symbol = symbol;
            this.abbreviation = abbreviation;
        }

        public string Symbol
        {
            get
            {
                return symbol;
            }
        }

        public string Abbreviation
        {
            get
            {
                // Only null falls back; an empty short form is returned as it is.
                if (abbreviation == null)
                {
                    return symbol;
                }
                return abbreviation;
            }
        }

        public override string ToString()
        {
            return symbol;
        }
    }
}
