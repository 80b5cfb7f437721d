/*
 * Gives each core RDF and RDF Schema term a fixed integer, counting from zero in each vocabulary.
 * Member names keep the vocabulary's own spelling and case, so ToString returns the term's local
 * name, such as "subClassOf".
 */
namespace Cyteza.Kim.Vocabularies.Predefined
{
    public static partial class Vocabularies
    {
        /// <summary>
        /// Values run 0 to 21 with no gaps, with the terms in case-insensitive alphabetical order.
        /// </summary>
        public enum RDF
        {
            Alt = 0,
            Bag = 1,
            CompoundLiteral = 2,
            /// <summary>
            /// Lowercase members are properties or, like nil, individuals; capitalized members are
            /// classes or datatypes.
            /// </summary>
            direction = 3,
            // Used for implementing RDF lists, see also rdf-list, below.
            first = 4,
            //  The object of the RDF statement defining an RDF literal whose value follows the rules laid out in the data model for an HTML literal.
            HTML = 5,
            // The object of the RDF statement defining an RDF literal whose value follows the rules laid out in the data model for a JSON literal.
            JSON = 6,
            // The datatype of language-tagged string values
            langString = 7,
            // The object of the RDF statement defining a language-tagged string; see rdf-plain-literal, below
            language = 8,
            // An instance of rdf:List or of a subclass of rdf:List.
            List = 9,
            // Used as the object of the statement cutting off the end of an rdf:List, see also rdf-list, below.
            nil = 10,
            /// <summary>
            /// The @ lets the C# keyword be a member name, which stays "object".
            /// </summary>
            @object = 11,
            // An instance of rdf:PlainLiteral or of any subclass of rdf:PlainLiteral.
            PlainLiteral = 12,
            // The predicate of the RDF statements, the object of rdf:predicate.
            predicate = 13,
            // A resource which is a property.
            Property = 14,
            // Links the rdf:List or subclass node to the rest of the list, see also rdf-list, below.
            rest = 15,
            // The class of open ended sequences.
            Seq = 16,
            // THe class of RDF statements.
            Statement = 17,
            // the subject RDF resource of the statements.
            subject = 18,
            //  A property indicating the relation between a resource and its type, in the context of RDF data. In the RDF data model an object with the predicate rdf:type indicates that the subject, an RDF resource, is a member of the class that is identified by the object node.
            type = 19,
            // The value of the RDF resource represented as a string
            value = 20,
            XMLLiteral = 21,
            [System.ComponentModel.Description("subject")]
            Eli_Subject = 22,
        }

        /// <summary>
        /// These numbers are separate from RDF's, so 1 is Bag in RDF but Class in RDFS.
        /// </summary>
        public enum RDFS
        {
            /// <summary>
            /// Resource is 0, so default(RDFS) and an unset RDFS field read as Resource.
            /// </summary>
            Resource = 0,
            Class = 1,
            comment = 2,
            subClassOf = 3,
            subPropertyOf = 4,
            label = 5,
            domain = 6,
            range = 7,
            seeAlso = 8,
            isDefinedBy = 9,
            Literal = 10,
            Container = 11,
            ContainerMembershipProperty = 12,
            member = 13,
            /// <summary>
            /// Highest value, 14; a cast from a larger int compiles but names no member, and
            /// Enum.IsDefined returns false for it.
            /// </summary>
            Datatype = 14,
            /// <summary>
            /// The same terms under the capitalised names that the Kim parser uses.
            /// </summary>
            [System.ComponentModel.Description("label")]
            Label = 15,
            [System.ComponentModel.Description("comment")]
            Comment = 16,
            /// <summary>The same terms under the names the datapoint filter uses.</summary>
            [System.ComponentModel.Description("label")]
            LabelClass = 17,
            [System.ComponentModel.Description("comment")]
            CommentClass = 18,
        }
    }
}
