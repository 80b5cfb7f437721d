using Cyteza.Kim.Kim.Predefined;

namespace Cyteza.Kim.Ext.KimTemplateBroker
{
    /// <summary>The templates associated with identifiers of the project, written to and read from JSON.</summary>
    public interface IKimTemplateBroker
    {
        IReadOnlyDictionary<Identifier, IReadOnlyCollection<IKimTemplate>> Associations { get; }

        void Associate(Identifier identifier, IKimTemplate kimTemplate);

        void Write(TextWriter textWriter);

        void Load(TextReader textReader);
    }
}

namespace Cyteza.Kim.Ext.KimTemplateBroker.Serialization
{
    /// <summary>One version of the template broker's format.</summary>
    public interface IKimTemplateBrokerSerializer
    {
        bool CanParse(string rawString);

        void Write(IKimTemplateBroker broker, TextWriter writer);

        void Load(IKimTemplateBroker broker, string rawString);
    }
}
