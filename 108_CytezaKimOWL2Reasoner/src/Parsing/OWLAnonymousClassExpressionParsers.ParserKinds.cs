/*
 * The rest of OWLAnonymousClassExpressionParsers: the kinds of list-valued class expression parsers.
 */
namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal partial class OWLAnonymousClassExpressionParsers
    {
        /// <summary>Parses an enumeration of individuals or literals (owl:oneOf).</summary>
        private interface IOneOfClassExpressionParser : IAnonymousClassExpressionParser
        {
        }

        /// <summary>Parses an intersection or union of class expressions.</summary>
        private interface IBooleanClassExpressionParser : IAnonymousClassExpressionParser
        {
        }
    }
}
