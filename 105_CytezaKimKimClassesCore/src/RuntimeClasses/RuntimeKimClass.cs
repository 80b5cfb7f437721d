using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimClassesCore.Abstract;
using Cyteza.Kim.KimClassesCore.RuntimeAnnotations;
using Cyteza.Kim.KimParsing.ParsedOwlModel;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using static Cyteza.Kim.KimParsing.ParsedOwlModel.Properties.ObjectProperty;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.Common.Rfc3987;
using En5009062.Core;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using Cyteza.Kim.KimClassesCore.Templates;

namespace Cyteza.Kim.KimClassesCore.RuntimeClasses
{
    /// <summary>
    /// Represents a class at Runtime generated, e.g. parsed from a model.
    /// This kind of class does not inherit from System.Type
    /// </summary>
    public class RuntimeKimClass : KimThing
    {
        public RuntimeKimClass(Iri classIri, string name, Type type) :
            base(classIri, name)
        {
            Type = type;
            IndividualsWhichAreAnInstanceOf = new Dictionary<Iri, IKimEntity>();
            AnnotationsForIndividuals = new Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>>();
            PropertiesTransitiveClosure = new List<RuntimeKimProperty>();
        }

        //this one is util if we want to make a clone (e.g. for the ontology propagator)
        public RuntimeKimClass(Iri iri, string name, Type type, ICollection<RuntimeKimProperty> properties, ICollection<RuntimeKimProperty> propertiesTransitiveClosure, IReadOnlyDictionary<Iri, IKimEntity> individualsWhichAreAnInstanceOf, IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotationsForIndividuals) :
            base(iri, name)
        {
            Type = type;
            Properties = properties;
            PropertiesTransitiveClosure = propertiesTransitiveClosure;
            SuperClasses = new List<RuntimeKimClass>();
            IndividualsWhichAreAnInstanceOf = individualsWhichAreAnInstanceOf;
            AnnotationsForIndividuals = annotationsForIndividuals;
        }

        public Type Type { get; }
        public IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> AnnotationsForIndividuals { get; }
        public ICollection<RuntimeKimProperty> Properties { get; internal set; }
        public ICollection<RuntimeKimProperty> PropertiesTransitiveClosure { get; internal set; }
        public ICollection<RuntimeKimClass> SuperClasses { get; internal set; }
        public IReadOnlyDictionary<Iri, IKimEntity> IndividualsWhichAreAnInstanceOf { get; internal set; }

    }

    /// <summary>
    /// Represents a class at Runtime generated, e.g. parsed from a model.
    /// This kind of instance can be baked to RDF.
    /// This kind of class does not inherit from System.Type
    /// </summary>
    public class RuntimeKimClassWithTemplates : RuntimeKimClass
    {
        private List<KimDagNode> directChildren = new List<KimDagNode>();

        public ICollection<KimTemplate> Templates { get; } = new List<KimTemplate>();

        public RuntimeKimClassWithTemplates(Iri classIri, string name, Type type) : base(classIri, name, type)
        { }

        //this one is util if we want to make a clone (e.g. for the ontology propagator)
        public RuntimeKimClassWithTemplates(Iri classIri, string className, Type typeOfKimEntity, List<RuntimeKimProperty> properties, List<RuntimeKimProperty> transitiveProperties, IReadOnlyDictionary<Iri, IKimEntity> individuals, IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotationsForIndividuals) :
            base(classIri, className, typeOfKimEntity, properties, transitiveProperties, individuals, annotationsForIndividuals)
        { }

        public IReadOnlyCollection<KimDagNode> DirectChildren => directChildren.AsReadOnly();

        internal void AddDirectChild(KimDagNode child)
        {
            child = child ?? throw new ArgumentNullException(nameof(child));
            if (!directChildren.Contains(child))
            {
                directChildren.Add(child);
            }
        }

    }

}
