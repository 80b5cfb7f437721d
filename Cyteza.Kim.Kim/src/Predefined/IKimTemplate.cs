/*
 * The Kim runtime's templates: a template bakes new Kim entities from a prototype instance, with
 * the child templates chosen for its relations and the choices made for its open properties.
 */
using System.Reflection;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace Cyteza.Kim.Kim.Predefined;

public interface IKimTemplate
{
    Iri Iri { get; }

    string Name { get; }

    /// <summary>The type of the entities the template bakes.</summary>
    Type Type { get; }

    string Urn { get; }

    IReadOnlyCollection<ILanguageTaggedString> Label { get; }

    IReadOnlyCollection<string> SearchTerms { get; }

    IReadOnlyCollection<IChoice> ChoicesToMake { get; }

    IKimBakeable InstanceToClone { get; }

    /// <summary>Per property IRI, the relations to child templates that a baked entity holds.</summary>
    IReadOnlyDictionary<Iri, ICollection<ITemplateRelation>> ChildTemplates { get; }

    /// <summary>Per property IRI, the templates that a baked entity refers to.</summary>
    IReadOnlyDictionary<Iri, ICollection<IKimTemplate>> ReferredTemplates { get; }

    IKimEntity Bake();

    IKimEntity Bake(
        IReadOnlyDictionary<Iri, ICollection<(ITemplateRelation templateRelationToUse, IKimTemplate templateToUseType)>> childTemplateConfiguration,
        Dictionary<IChoice, IReadOnlyCollection<object>>? choicesMade);

    /// <summary>A relation from a template to the child templates one of its properties takes.</summary>
    public interface ITemplateRelation
    {
        public enum CardinalityOptions
        {
            One,
            Many,
        }

        string Name { get; }

        CardinalityOptions? Cardinality { get; }

        CardinalityOptions? IncomingCardinality { get; }

        CardinalityOptions? OutgoingCardinality { get; }

        bool Mandatory { get; }

        ICollection<IKimTemplate> PossibleTemplates { get; }
    }
}

/// <summary>A template whose prototype and baked entities have known types.</summary>
public interface IKimTemplate<out TPrototype, out TResult> : IKimTemplate
{
    new TPrototype InstanceToClone { get; }

    new TResult Bake();

    new TResult Bake(
        IReadOnlyDictionary<Iri, ICollection<(IKimTemplate.ITemplateRelation templateRelationToUse, IKimTemplate templateToUseType)>> childTemplateConfiguration,
        Dictionary<IChoice, IReadOnlyCollection<object>>? choicesMade);
}

/// <summary>A property of a template whose value is chosen, between bounds, from options.</summary>
public interface IChoice
{
    PropertyInfo Property { get; }

    uint? Lowerbound { get; }

    uint? Upperbound { get; }

    IReadOnlyCollection<object>? Options { get; }

    Type Type { get; }
}
