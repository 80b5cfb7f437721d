/*
 * Collects the attributes and relations of one datapoint through chainable setters, then turns
 * them into a MutableDatapoint and hands it to a callback given at construction. Each With method
 * either overwrites a single nullable value or appends to a list, and returns the same builder.
 * Build passes each list as a fresh ToList copy, except AdditionalProperties, which goes in as the
 * builder's own list. The callback runs before Build returns, so the datapoint is passed on even
 * if the caller ignores the return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using En5009062.Core;
using En5009062.Tag;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Ontology.Cyteza;
using Unions;
using VDS.RDF;

namespace Cyteza.Kim.Ext.KimBroker
{
    public class DatapointBuilder
    {
        /// <summary>
        /// Called with each datapoint Build produces; the builder KimBroker creates uses it to
        /// associate the datapoint with that builder's identifier.
        /// </summary>
        private readonly Action<MutableDatapoint> handleResult;

        /// <summary>
        /// Only code in this assembly can create builders; the IRI is kept as its absolute string,
        /// and Uri.AbsoluteUri throws for a relative Uri.
        /// </summary>
        internal DatapointBuilder(Action<MutableDatapoint> handleResult, Uri iri)
        {
            this.handleResult = handleResult;
            Iri = iri.AbsoluteUri;
        }

        /// <summary>
        /// Starts empty and grows through WithNonCYTEZAMappingAddress; unlike the init-only lists
        /// below, the setter lets callers swap the whole collection later.
        /// </summary>
        public ICollection<long> NonCYTEZAMappingAddress { get; set; } = new List<long>();

        public ICollection<string> PointName { get; set; } = new List<string>();

        /// <summary>
        /// Nullable flags: null means not set and is passed to the datapoint unchanged.
        /// </summary>
        public bool? Readable { get; set; }

        public bool? Writable { get; set; }

        /// <summary>
        /// Either bound may stay null, and the builder does not compare the two.
        /// </summary>
        public double? Maximum { get; set; }
        public double? Minimum { get; set; }

        public long? InterfaceObjectType { get; set; }

        public long? PropertyIdentifier { get; set; }

        public string Iri { get; }
        /// <summary>
        /// The init-only collections below can be replaced only in an object initializer. Those
        /// without a With method, such as IsChangedValueOf, HasStatus or the quality-kind lists,
        /// are filled by adding to the collection directly.
        /// </summary>
        public ICollection<string> Comment { get; init; } = new List<string>();
        /// <summary>
        /// Predicate and node pairs beyond the typed properties; Build hands this list itself, not
        /// a copy, to the datapoint.
        /// </summary>
        public List<(string predicate, INode @object)> AdditionalProperties { get; init; } = new();
        public ICollection<ILanguageTaggedString> Description { get; init; } = new List<ILanguageTaggedString>();
        public ICollection<ILanguageTaggedString> Title { get; init; } = new List<ILanguageTaggedString>();
        public ICollection<IDatapoint> Influences { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> IsChangedValueOf { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> IsDescriptionOf { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> IsHeartBeatOf { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> IsMinimalRepetitionTimeOf { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> IsMetaDataOf { get; init; } = new List<IDatapoint>();
        public ICollection<IPointInterface> HasPointInterface { get; init; } = new List<IPointInterface>();
        /// <summary>
        /// The one relation held as a single value, so WithOperatesOnProtocol overwrites it and the
        /// last protocol set wins.
        /// </summary>
        public IProtocol? OperatesOnProtocol { get; set; }
        public ICollection<ITrade> OperatesForTrade { get; init; } = new List<ITrade>();
        public ICollection<IFunctionalBlock> Composes { get; init; } = new List<IFunctionalBlock>();
        public ICollection<IFunctionalBlock> ComposesInput { get; init; } = new List<IFunctionalBlock>();
        public ICollection<IFunctionalBlock> ComposesOutput { get; init; } = new List<IFunctionalBlock>();
        public ICollection<IDatapointType> DatapointType { get; init; } = new List<IDatapointType>();
        public ICollection<IOperationKindOrIQualityKind> HasTagSet { get; init; } = new List<IOperationKindOrIQualityKind>();
        public ICollection<IOperationKind> HasOperationKind { get; init; } = new List<IOperationKind>();
        public ICollection<IQualityKind> HasQualityKind { get; init; } = new List<IQualityKind>();
        public ICollection<IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; init; } = new List<IPhenomenonQualityKind>();
        public ICollection<IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; init; } = new List<IEquipmentQualityKind>();
        public ICollection<IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; init; } = new List<IEquipmentQualityKind>();
        public ICollection<IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; init; } = new List<IPhenomenonQualityKind>();
        public ICollection<IDatapoint> Overrides { get; init; } = new List<IDatapoint>();
        public ICollection<IDatapoint> HasStatus { get; init; } = new List<IDatapoint>();

        /// <summary>
        /// Setter-style With methods overwrite the value, so a second call keeps only the last
        /// value and passing null clears it.
        /// </summary>
        public DatapointBuilder WithReadable(bool? readable)
        {
            Readable = readable;
            return this;
        }

        public DatapointBuilder WithWritable(bool? writable)
        {
            Writable = writable;
            return this;
        }

        public DatapointBuilder WithMaximum(double? maximum)
        {
            Maximum = maximum;
            return this;
        }

        public DatapointBuilder WithMinimum(double? minimum)
        {
            Minimum = minimum;
            return this;
        }

        /// <summary>
        /// Appending With methods keep duplicates: calling this twice with 5 leaves two entries of
        /// 5.
        /// </summary>
        public DatapointBuilder WithNonCYTEZAMappingAddress(long nonCYTEZAMappingAddress)
        {
            NonCYTEZAMappingAddress.Add(nonCYTEZAMappingAddress);
            return this;
        }

        /// <summary>
        /// Appends to PointName, the same list exposed through the PointName property.
        /// </summary>
        public DatapointBuilder WithNonPointName(string pointName)
        {
            PointName.Add(pointName);
            return this;
        }

        public DatapointBuilder WithInterfaceObjectType(long? interfaceObjectType)
        {
            InterfaceObjectType = interfaceObjectType;
            return this;
        }

        public DatapointBuilder WithPropertyIdentifier(long? propertyIdentifier)
        {
            PropertyIdentifier = propertyIdentifier;
            return this;
        }

        public DatapointBuilder WithComment(string comment)
        {
            Comment.Add(comment);
            return this;
        }

        public DatapointBuilder WithAdditionalProperty(string predicate, INode @object)
        {
            AdditionalProperties.Add(new ValueTuple<string, INode>(predicate, @object));
            return this;
        }

        public DatapointBuilder WithDescription(ILanguageTaggedString description)
        {
            Description.Add(description);
            return this;
        }

        public DatapointBuilder WithTitle(ILanguageTaggedString title)
        {
            Title.Add(title);
            return this;
        }

        public DatapointBuilder WithInfluences(IDatapoint influences)
        {
            Influences.Add(influences);
            return this;
        }

        public DatapointBuilder WithIsMetaDataOf(IDatapoint isMetaDataOf)
        {
            IsMetaDataOf.Add(isMetaDataOf);
            return this;
        }

        public DatapointBuilder WithHasPointInterface(IPointInterface hasPointInterface)
        {
            HasPointInterface.Add(hasPointInterface);
            return this;
        }

        public DatapointBuilder WithOperatesOnProtocol(IProtocol operatesOnProtocol)
        {
            OperatesOnProtocol = operatesOnProtocol;
            return this;
        }

        public DatapointBuilder WithOperatesForTrade(ITrade operatesForTrade)
        {
            OperatesForTrade.Add(operatesForTrade);
            return this;
        }

        public DatapointBuilder WithComposes(IFunctionalBlock composes)
        {
            Composes.Add(composes);
            return this;
        }

        public DatapointBuilder WithDatapointType(IDatapointType datapointType)
        {
            DatapointType.Add(datapointType);
            return this;
        }

        public DatapointBuilder WithHasTagSet(IOperationKindOrIQualityKind hasTagSet)
        {
            HasTagSet.Add(hasTagSet);
            return this;
        }

        /// <summary>
        /// Can be called more than once. Each call builds a new datapoint from the current state
        /// and calls handleResult again, so with a KimBroker builder a second call adds a second
        /// datapoint under the same identifier.
        /// </summary>
        public MutableDatapoint Build()
        {
            // Arguments are positional, so their order must match the MutableDatapoint
            // constructor; swapping Maximum and Minimum, both double?, or two lists of the same
            // type would still compile.
            var mdp = new MutableDatapoint(
                 AdditionalProperties,
                 Iri,
                 Comment.ToList(),
                 Description.ToList(),
                 InterfaceObjectType,
                 Maximum,
                 Minimum,
                 NonCYTEZAMappingAddress.ToList(),
                 PointName.ToList(),
                 PropertyIdentifier,
                 Readable,
                 Title.ToList(),
                 Writable,
                 ActsOnPhenomenonQualityKind.ToList(),
                 AdjustsEquipmentQualityKind.ToList(),
                 Composes.ToList(),
                 ComposesInput.ToList(),
                 ComposesOutput.ToList(),
                 DatapointType.ToList(),
                 HasOperationKind.ToList(),
                 HasPointInterface.ToList(),
                 HasQualityKind.ToList(),
                 HasStatus.ToList(),
                 HasTagSet.ToList(),
                 Influences.ToList(),
                 IsChangedValueOf.ToList(),
                 IsDescriptionOf.ToList(),
                 IsHeartBeatOf.ToList(),
                 IsMetaDataOf.ToList(),
                 IsMinimalRepetitionTimeOf.ToList(),
                 MeasuresEquipmentQualityKind.ToList(),
                 ObservesPhenomenonQualityKind.ToList(),
                 OperatesForTrade.ToList(),
                 OperatesOnProtocol,
                 Overrides.ToList()
);
            // Passing the datapoint on before returning means the broker already holds it when the
            // caller gets it back.
            handleResult(mdp);
            return mdp;
        }
    }
}
