/*
 * The broker of datapoints and things: Kim entities associated with identifiers of the project,
 * written to and read from Turtle.
 */
using En5009062.Core;
using Ontology.Cyteza;

namespace Cyteza.Kim.Ext.KimBroker
{
    public interface IKimBroker
    {
        /// <summary>Associates the channel with the identifier.</summary>
        void Associate(Identifier identifier, IChannel channel);

        /// <summary>Associates the datapoint with the identifier.</summary>
        void Associate(Identifier identifier, IDatapoint datapoint);

        /// <summary>Associates the functional block with the identifier.</summary>
        void Associate(Identifier identifier, IFunctionalBlock functionalBlock);

        /// <summary>Writes the associations and the associated entities as Turtle, with a version header.</summary>
        void ToTurtle(TextWriter writer);

        /// <summary>Reads associations written by <see cref="ToTurtle"/>.</summary>
        void LoadTurtle(TextReader reader);

        /// <summary>A builder whose datapoint is associated with the identifier when it is built.</summary>
        DatapointBuilder CreateDatapointBuilder(Identifier identifier);
    }
}

namespace Cyteza.Kim.Ext.KimBroker.Serialization
{
    /// <summary>One version of the broker's Turtle format.</summary>
    internal interface IKimBrokerSerializer
    {
        bool CanParse(string header);

        void Write(KimBroker broker, TextWriter writer);

        void Load(KimBroker broker, TextReader reader);
    }
}
