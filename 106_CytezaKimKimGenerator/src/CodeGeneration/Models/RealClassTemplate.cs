/*
 * Turns one parsed ontology class into a code-generation template that supplies class and
 * interface names, a folder path, implemented interfaces, namespace dependencies and the property
 * list for the generated code. The constructor builds relation templates from the parsed object
 * restrictions and attribute templates from the parsed data restrictions, each with a type
 * template that is wrapped according to its cardinality. CalculateProperties must run before the
 * interface-level and transitive-closure members, the dependency calculations and
 * HasRecursiveRelations are read, since those depend on collections it fills. The interface and
 * dependency getters recompute their results on every access from the super class templates and
 * the parsed class kind.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    using KimParsing;
    using KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
    using KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
    using KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
    using KimParsing.ParsedOwlModel.Classes;
    using KimParsing.ParsedOwlModel.Constraints;
    using KimParsing.ParsedOwlModel.Interfaces;
    using KimParsing.ParsedOwlModel.Properties;
    using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties;
    using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.CardinalityTypes;
    using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types.Merged;
    using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types.Native;
    using KimParsing.Visitors;
    using OWL2Reasoner;
    using OWL2Reasoner.DataTypes;
    using Config;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
    using Common;
    using Common.LogicalCombinationOf;
    using Common.Rfc3987;
    using static Common.NullableHelper;

    /// <summary>
    /// A <see cref="RealClassTemplate"/> is a <see cref="ClassTemplate"/> that derives from a real class described in the kim-ontology.
    /// </summary>
    public class RealClassTemplate : ClassTemplate
    {
        /// <summary>
        /// The parsed ontology class every name, IRI and template-kind check in this class is
        /// derived from.
        /// </summary>
        private readonly IParsedClassResult parsedClass;
        /// <summary>
        /// Dotted namespace taken from the class IRI. It is used for all three namespaces of
        /// ClassName and, with dots turned into directory separators, for FolderPath.
        /// </summary>
        private readonly string extractedNameSpaceFromIri;
        private readonly string classNameFromParsedClass;
        /// <summary>
        /// Attributes in insertion order: the IRI attribute, then the additional-properties
        /// attribute, then one entry per data property. AttributesForClass returns this live list.
        /// </summary>
        private readonly List<IAttributeTemplate> attributes = new List<IAttributeTemplate>();
        private readonly List<IRelationTemplate> relations = new List<IRelationTemplate>();
        /// <summary>
        /// Keyed by data property, so two restrictions on the same property make Dictionary.Add
        /// throw during construction.
        /// </summary>
        private readonly Dictionary<IOWLDataProperty, IAttributeTemplate> dataPropertyToAttributeTemplate = new Dictionary<IOWLDataProperty, IAttributeTemplate>();
        /// <summary>
        /// Keyed by object property. A duplicate property key makes Dictionary.Add throw during
        /// construction, as it does for the data property map.
        /// </summary>
        private readonly Dictionary<IOWLObjectProperty, IRelationTemplate> objectPropertyToRelationTemplate = new Dictionary<IOWLObjectProperty, IRelationTemplate>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parsedClass">The <see cref="IParsedClassResult"/> to instantiate from.</param>
        public RealClassTemplate(IParsedClassResult parsedClass)
        {
            // A null argument throws here, before any template is built.
            parsedClass = parsedClass ?? throw new ArgumentNullException(nameof(parsedClass));
            this.parsedClass = parsedClass;
            // Object and data property templates are created first; their dictionaries are then
            // copied into the relation and attribute lists below.
            this.CreateObjectPropertyTemplates();
            this.CreateDataPropertyTemplates();

            // Add IRI Attribute.
            this.attributes.Add(new IriAttributeTemplate(this));

            // Add Additional Properties
            this.attributes.Add(new AdditionalPropertiesTemplate(this));

            // Adding all data properties as attributes.
            this.attributes.AddRange(this.dataPropertyToAttributeTemplate.Values);

            // Adding all object properties as relations.
            this.relations.AddRange(this.objectPropertyToRelationTemplate.Values);

            // The namespace and class name are read only after the property templates exist. The
            // name getters below read these fields.
            this.extractedNameSpaceFromIri = NamingExtractor.ExtractNameSpaceFromIri(this.parsedClass.ClassIri);
            this.classNameFromParsedClass = this.parsedClass.ClassName;
        }

        ///<inheritdoc/>
        public override Cyteza.Kim.Common.Rfc3987.Iri? Iri => this.parsedClass.ClassIri;

        ///<inheritdoc/>
        public override ClassName ClassName
        {
            get
            {
                // The agnostic, mutable and immutable names differ only by prefix and share one
                // namespace. For a class named Person, the names are Person, MutablePerson and
                // ImmutablePerson.
                return Models.ClassName.WithNameSpace(
                    new UnqualifiedName(
                        this.classNameFromParsedClass,
                        "Mutable" + this.classNameFromParsedClass,
                        "Immutable" + this.classNameFromParsedClass),
                    new NameSpace(this.extractedNameSpaceFromIri),
                    new NameSpace(this.extractedNameSpaceFromIri),
                    new NameSpace(this.extractedNameSpaceFromIri));
            }
        }

        ///<inheritdoc/>
        public override InterfaceName InterfaceName
        {
            get
            {
                return Models.InterfaceName.WithNameSpace(
                    new UnqualifiedName("I" + this.ClassName.UnqualifiedName.AgnosticName, "I" + this.ClassName.UnqualifiedName.MutableName, "I" + this.ClassName.UnqualifiedName.ImmutableName),
                    this.ClassName.QualifiedName.AgnosticNameSpace,
                    this.ClassName.QualifiedName.MutableNameSpace,
                    this.ClassName.QualifiedName.ImmutableNameSpace);
            }
        }

        ///<inheritdoc/>
        public override string FolderPath
        {
            get
            {
                // Each dot becomes the platform directory separator. For example, the namespace
                // A.B.C becomes A/B/C on Unix and A\B\C on Windows.
                return this.extractedNameSpaceFromIri.Replace('.', System.IO.Path.DirectorySeparatorChar);
            }
        }

        ///<inheritdoc/>
        public override ImplementedClass ImplementedClass
        {
            get
            {
                // Every real class template names the same configured base class, whatever the
                // parsed class is.
                return new ImplementedClass(NamespaceConfig.UniqueKimInstance);
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterface
        {
            get
            {
                // Rebuilt on every read, so changes to SuperClassTemplates show up in later reads.
                return this.CalculateImplementedInterfaces().AsReadOnly();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterfaceTransitiveClosure
        {
            get
            {
                return this.CalculateImplementedInterfacesForInterfaceTransitiveClosure().AsReadOnly();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClass
        {
            get
            {
                // The class always implements its own generated interface. A template container
                // also gets BakeableEntity, flagged as an interface that is required while a class
                // is expected.
                var implementedInterfaces =
                    new List<ImplementedInterface> { new ImplementedInterface(this.InterfaceName, isClassWhileInterfaceRequired: false, isInterfaceWhileClassRequired: false) };
                if (this.IsTemplateContainer)
                {
                    implementedInterfaces.Add(new ImplementedInterface(NamespaceConfig.BakeableEntity, isClassWhileInterfaceRequired: false, isInterfaceWhileClassRequired: true));
                }

                return implementedInterfaces;
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClassTransitiveClosure
        {
            get
            {
                return this.CalculateImplementedInterfacesForClassTransitiveClosure().AsReadOnly();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterface
        {
            get
            {
                return this.CalculateDependenciesForInterface();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterfaceTransitiveClosure
        {
            get
            {
                return this.CalculateDependenciesForInterfaceTransitiveClosure();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClass
        {
            get
            {
                return this.CalculateDependenciesForClass();
            }
        }

        ///<inheritdoc/>
        public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClassTransitiveClosure
        {
            get
            {
                return this.CalculateDependenciesForClassTransitiveClosure();
            }
        }

        ///<inheritdoc/>
        public sealed override ICollection<IPropertyTemplate> PropertiesForClass
        {
            get
            {
                // Builds a new list on each call, with attributes first and relations after them.
                // Adding to the returned list does not change this template.
                return this.attributes.Concat<IPropertyTemplate>(this.relations).ToList();
            }
        }

        ///<inheritdoc/>
        public sealed override ICollection<IAttributeTemplate> AttributesForClass
        {
            get
            {
                // Returns the backing list itself, so callers that add to it change the properties
                // of this template.
                return this.attributes;
            }
        }

        ///<inheritdoc/>
        public sealed override ICollection<IRelationTemplate> RelationsForClass
        {
            get
            {
                // Returns the backing list itself, as AttributesForClass does.
                return this.relations;
            }
        }

        ///<inheritdoc/>
        public override bool HasRelations => this.RelationsForClass.Any();

        ///<inheritdoc/>
        public override bool HasRecursiveRelations => this.RelationsForClassTransitiveClosure.Any();

        ///<inheritdoc/>
        public override bool HasTemplates => this.IsTemplateContainer;

        ///<inheritdoc/>
        public override bool HasIriAnnotation => true;

        ///<inheritdoc/>
        public override bool IsOnlyInterface => false;

        ///<inheritdoc/>
        public override bool IsTemplateInstance => this.parsedClass is ParsedTemplateInstance;

        ///<inheritdoc/>
        public override bool IsTemplateContainer
        {
            get
            {
                // The dependency and interface calculations below repeat this type test directly
                // on parsedClass.
                return this.parsedClass is ParsedTemplateContainer;
            }
        }

        ///<inheritdoc/>
        protected override ICollection<ClassTemplate> SuperClassTemplates { get; } = new List<ClassTemplate>();

        ///<inheritdoc/>
        public override ICollection<IPropertyTemplate> PropertiesForInterface { get; protected set; }

        ///<inheritdoc/>
        public override ICollection<IAttributeTemplate> AttributesForInterface { get; protected set; }

        ///<inheritdoc/>
        public override ICollection<IRelationTemplate> RelationsForInterface { get; protected set; }

        ///<inheritdoc/>
        public override ICollection<IPropertyTemplate> PropertiesForClassTransitiveClosure { get; protected set; }

        ///<inheritdoc/>
        public override ICollection<IAttributeTemplate> AttributesForClassTransitiveClosure { get; protected set; }

        ///<inheritdoc/>
        public override ICollection<IRelationTemplate> RelationsForClassTransitiveClosure { get; protected set; }

        ///<inheritdoc/>
        public override void CalculateProperties()
        {
            // The closure is computed first because its relations and attributes are split out and
            // sorted by name right after.
            this.PropertiesForClassTransitiveClosure = this.CalculatePropertiesTransitiveClosure().ToList();

            this.RelationsForClassTransitiveClosure =
                this.PropertiesForClassTransitiveClosure.OfType<IRelationTemplate>().OrderBy(r => r.Name).ToList<IRelationTemplate>();
            this.AttributesForClassTransitiveClosure =
                this.PropertiesForClassTransitiveClosure.OfType<IAttributeTemplate>().OrderBy(a => a.Name).ToList<IAttributeTemplate>();

            // The interface properties are computed in full before they are split.
            // AttributesForInterface and RelationsForInterface must be derived from this first
            // list before the next lines overwrite it.
            this.PropertiesForInterface = this.CalculateInterfaceProperties().ToList();

            this.AttributesForInterface =
                this.PropertiesForInterface.OfType<IAttributeTemplate>().OrderBy(a => a.Name).ToList<IAttributeTemplate>();
            this.RelationsForInterface =
                this.PropertiesForInterface.OfType<IRelationTemplate>().OrderBy(r => r.Name).ToList<IRelationTemplate>();
            // The combined interface list is rebuilt from the sorted parts, with attributes by
            // name first and relations by name after, replacing the order the calculation
            // returned.
            this.PropertiesForInterface = this.AttributesForInterface.ToList().Concat<IPropertyTemplate>(this.RelationsForInterface).ToList();

            // The closure list is rebuilt the same way, so both combined lists share the
            // attributes-then-relations, name-sorted layout.
            this.PropertiesForClassTransitiveClosure = this.AttributesForClassTransitiveClosure.ToList().Concat<IPropertyTemplate>(this.RelationsForClassTransitiveClosure).ToList();
        }

        /// <summary>
        /// Create the <see cref="NativeTypeTemplate"/> that corresponds with the given type.
        /// </summary>
        /// <param name="type">The <see cref="NativeTypes"/> to create an instance of.</param>
        /// <returns>A new <see cref="NativeTypeTemplate"/> instance of the given type.</returns>
        /// <exception cref="NotImplementedException">In case a native type has not been implemented yet.</exception>
        /// <exception cref="InvalidOperationException"> In case a native type has not been assigned properly.</exception>
        private static NativeTypeTemplate CreateNativeTypeTemplate(NativeTypes type)
        {
            // Maps each native type to its template. UnsignedInt and UnsignedShort both produce
            // UIntTemplate, and UnsignedLong and Int both produce IntTemplate.
            NativeTypeTemplate result;
            switch (type)
            {
                // None means the datatype visitor resolved no native type, so this stage refuses
                // it.
                case NativeTypes.None:
                    throw new InvalidOperationException($"Enumeration type of {type} not be none in this stage.");
                case NativeTypes.String:
                    result = new StringTemplate();
                    break;
                case NativeTypes.UnsignedInt:
                    result = new UIntTemplate();
                    break;
                case NativeTypes.UnsignedLong:
                    result = new IntTemplate();
                    break;
                case NativeTypes.Int:
                    result = new IntTemplate();
                    break;
                case NativeTypes.UnsignedShort:
                    result = new UIntTemplate();
                    break;
                case NativeTypes.Float:
                    result = new FloatTemplate();
                    break;
                case NativeTypes.Double:
                    result = new DoubleTemplate();
                    break;
                case NativeTypes.Boolean:
                    result = new BoolTemplate();
                    break;
                case NativeTypes.DateTime:
                    result = new DateTimeTemplate();
                    break;
                case NativeTypes.LangString:
                    result = new LangStringTemplate();
                    break;
                // Any enum value without a case here throws NotImplementedException.
                default:
                    throw new NotImplementedException($"The type {type} is not yet implemented.");
            }

            return result;
        }

        /// <summary>
        /// Collects the using-namespaces for the generated interface from the interface properties,
        /// then adds framework namespaces based on the class kind and its implemented interfaces.
        /// Throws if CalculateProperties has not set PropertiesForInterface.
        /// </summary>
        private IReadOnlyCollection<NameSpaceDependency> CalculateDependenciesForInterface()
        {
            var properties = this.PropertiesForInterface;
            var namespaceDepenencies = properties.SelectMany(t => t.RequiredDependenciesForInterface).Distinct().ToList();
            // Template containers need both the WithTemplateEntity and BakeableEntity namespaces.
            if (this.parsedClass is ParsedTemplateContainer)
            {
                namespaceDepenencies.Add(
                new NameSpaceDependency(
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.ImmutableNameSpace)));
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.ImmutableNameSpace)));
            }

            // The same implemented-interface list the interface declares is used, so KimEntity and
            // RootEntity imports appear only when those interfaces are added.
            var implementedInterfaces = this.CalculateImplementedInterfaces();
            if (implementedInterfaces.Any(implementedInterface => implementedInterface.Interface == NamespaceConfig.KimEntity))
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.KimEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.KimEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.KimEntity.QualifiedName.ImmutableNameSpace)));
            }

            if (implementedInterfaces.Any(implementedInterface => implementedInterface.Interface == NamespaceConfig.RootEntity))
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace)));
            }

            // The annotations namespace is imported only when at least one property exists; a
            // class without properties skips it.
            if (properties.Any())
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace));
            }

            // The marker interface namespace is added unconditionally here, unlike the
            // transitive-closure variants, which check the super classes first.
            namespaceDepenencies.Add(
                new NameSpaceDependency(
                Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace),
                Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace),
                Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace)));

            // Drops every dependency whose agnostic namespace equals the interface's own
            // namespace, so the generated file never imports itself.
            namespaceDepenencies.RemoveAll(e => e.ForAgnostic.Equals(this.InterfaceName.QualifiedName.AgnosticNameSpace));
            // Any namespace whose agnostic value contains the substring System goes first,
            // alphabetically. Every other namespace follows, also alphabetically. For example,
            // Foo, System.Linq and Bar come out as System.Linq, Bar, Foo. Distinct and Except
            // remove duplicates.
            var systemDependenciesPrelim = namespaceDepenencies.Where(r => r.ForAgnostic.Value.Contains("System")).Distinct()
                .OrderBy(r => r.ForAgnostic.Value).ToList();
            var systemDependencies = namespaceDepenencies.Distinct().Except(systemDependenciesPrelim)
                .OrderBy(r => r.ForAgnostic.Value);

            return systemDependenciesPrelim.Concat(systemDependencies).ToList();
        }

        /// <summary>
        /// Like CalculateDependenciesForInterface, but it reads the class's transitive-closure
        /// properties and the transitive-closure interface list. It checks only RootEntity, not
        /// KimEntity.
        /// </summary>
        private IReadOnlyCollection<NameSpaceDependency> CalculateDependenciesForInterfaceTransitiveClosure()
        {
            var properties = this.PropertiesForClassTransitiveClosure;
            var namespaceDepenencies = properties.SelectMany(t => t.RequiredDependenciesForInterface).Distinct().ToList();
            if (this.parsedClass is ParsedTemplateContainer)
            {
                namespaceDepenencies.Add(
                new NameSpaceDependency(
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.ImmutableNameSpace)));

                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.ImmutableNameSpace)));
            }

            // Only RootEntity is tested here. A KimEntity implementation alone adds no import in
            // this variant.
            var implementedInterfaces = this.CalculateImplementedInterfacesForInterfaceTransitiveClosure();
            if (implementedInterfaces.Any(implementedInterface => implementedInterface.Interface == NamespaceConfig.RootEntity))
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace)));
            }

            if (properties.Any())
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace));
            }

            // The marker namespace is added only if no distinct super class already lists the
            // marker interface in its own transitive-closure interfaces. With no super classes at
            // all, All returns true and the namespace is added.
            if (this.SuperClassTemplates.ToList().Distinct().All(classTemplate => classTemplate.ImplementedInterfacesForInterfaceTransitiveClosure.All(implementedInterface => implementedInterface.Interface != NamespaceConfig.MutableAndImmutableMarkerInterface)))
            {
                namespaceDepenencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace)));
            }

            // The self-namespace filter runs after every addition, so framework namespaces equal
            // to the class's own namespace are removed too.
            namespaceDepenencies.RemoveAll(e => e.ForAgnostic.Equals(this.InterfaceName.QualifiedName.AgnosticNameSpace));
            var systemDependenciesPrelim = namespaceDepenencies.Where(r => r.ForAgnostic.Value.Contains("System")).Distinct()
                .OrderBy(r => r.ForAgnostic.Value).ToList();
            var systemDependencies = namespaceDepenencies.Distinct().Except(systemDependenciesPrelim)
                .OrderBy(r => r.ForAgnostic.Value);

            return systemDependenciesPrelim.Concat(systemDependencies).ToList();
        }

        /// <summary>
        /// Collects the using-namespaces for the generated class from its own attributes and
        /// relations. Each property contributes its class-level dependencies instead of its
        /// interface ones.
        /// </summary>
        private IReadOnlyCollection<NameSpaceDependency> CalculateDependenciesForClass()
        {
            var properties = this.PropertiesForClass;
            // PropertiesForClass is a fresh combined list, so this method does not depend on
            // CalculateProperties having run.
            var namespaceDependencies = properties.Distinct().SelectMany(t => t.RequiredDependenciesForClass).Distinct().ToList();
            if (this.parsedClass is ParsedTemplateContainer)
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.ImmutableNameSpace)));
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.ImmutableNameSpace)));
            }

            var implementedInterfaces = this.CalculateImplementedInterfaces();
            // Either RootEntity or KimEntity adds the RootEntity namespace. No KimEntity namespace
            // import is added for the class.
            if (implementedInterfaces.Any(implementedInterface => implementedInterface.Interface == NamespaceConfig.RootEntity || implementedInterface.Interface == NamespaceConfig.KimEntity))
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace)));
            }

            if (properties.Any())
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace));
            }

            // The same super-class check as the transitive interface variant decides whether the
            // marker namespace is imported.
            if (this.SuperClassTemplates.ToList().Distinct().All(classTemplate => classTemplate.ImplementedInterfacesForInterfaceTransitiveClosure.All(implementedInterface => implementedInterface.Interface != NamespaceConfig.MutableAndImmutableMarkerInterface)))
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace)));
            }

            // Only the dependencies added before this point are filtered. The UniqueKimInstance
            // and NullableHelper namespaces below are added afterwards, so they stay even if they
            // match the class's own namespace.
            namespaceDependencies.RemoveAll(e => e.ForAgnostic.Equals(this.InterfaceName.QualifiedName.AgnosticNameSpace));
            namespaceDependencies.Add(
                new NameSpaceDependency(
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.AgnosticNameSpace),
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.MutableNameSpace),
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.ImmutableNameSpace)));
            namespaceDependencies.Add(
                new NameSpaceDependency(
                NamespaceConfig.NullableHelperNamespace,
                NamespaceConfig.NullableHelperNamespace,
                NamespaceConfig.NullableHelperNamespace));
            // Except returns a set difference without duplicates, so repeated non-system
            // namespaces collapse even without a separate Distinct call.
            var systemDependenciesPrelim = namespaceDependencies.Where(r => r.ForAgnostic.Value.Contains("System")).Distinct()
                .OrderBy(r => r.ForAgnostic.Value).ToList();
            var systemDependencies = namespaceDependencies.Except(systemDependenciesPrelim)
                .OrderBy(r => r.ForAgnostic.Value);

            return systemDependenciesPrelim.Concat(systemDependencies).ToList();
        }

        /// <summary>
        /// Class-level counterpart of the interface transitive closure. It uses the closure
        /// properties' class dependencies, treats RootEntity and KimEntity as in
        /// CalculateDependenciesForClass, and appends the same two namespaces after the
        /// self-filter.
        /// </summary>
        private IReadOnlyCollection<NameSpaceDependency> CalculateDependenciesForClassTransitiveClosure()
        {
            var properties = this.PropertiesForClassTransitiveClosure;
            var namespaceDependencies = properties.SelectMany(t => t.RequiredDependenciesForClass).Distinct().ToList();
            if (this.parsedClass is ParsedTemplateContainer)
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.WithTemplateEntity.QualifiedName.ImmutableNameSpace)));

                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.BakeableEntity.QualifiedName.ImmutableNameSpace)));
            }

            // The interface closure list is consulted, so a RootEntity or KimEntity inherited
            // through super classes still triggers the import.
            var implementedInterfaces = this.CalculateImplementedInterfacesForInterfaceTransitiveClosure();
            if (implementedInterfaces.Any(implementedInterface => implementedInterface.Interface == NamespaceConfig.RootEntity || implementedInterface.Interface == NamespaceConfig.KimEntity))
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace)));
            }

            if (properties.Any())
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace,
                    NamespaceConfig.AnnotationsNamespace));
            }

            if (this.SuperClassTemplates.ToList().Distinct().All(classTemplate => classTemplate.ImplementedInterfacesForInterfaceTransitiveClosure.All(implementedInterface => implementedInterface.Interface != NamespaceConfig.MutableAndImmutableMarkerInterface)))
            {
                namespaceDependencies.Add(
                    new NameSpaceDependency(
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace),
                    Required(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace)));
            }

            // The self-filter precedes the two additions below, so those two additions are never
            // removed.
            namespaceDependencies.RemoveAll(e => e.ForAgnostic.Equals(this.InterfaceName.QualifiedName.AgnosticNameSpace));
            namespaceDependencies.Add(
                new NameSpaceDependency(
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.AgnosticNameSpace),
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.MutableNameSpace),
                Required(NamespaceConfig.UniqueKimInstance.QualifiedName.ImmutableNameSpace)));
            namespaceDependencies.Add(
                new NameSpaceDependency(
                NamespaceConfig.NullableHelperNamespace,
                NamespaceConfig.NullableHelperNamespace,
                NamespaceConfig.NullableHelperNamespace));

            // Ordering follows the same rule: System-containing namespaces first, then the rest,
            // each group sorted and duplicates removed.
            var systemDependenciesPrelim = namespaceDependencies.Where(r => r.ForAgnostic.Value.Contains("System")).Distinct()
                .OrderBy(r => r.ForAgnostic.Value).ToList();
            var systemDependencies = namespaceDependencies.Except(systemDependenciesPrelim)
                .OrderBy(r => r.ForAgnostic.Value);

            return systemDependenciesPrelim.Concat(systemDependencies).ToList();
        }

        /// <summary>
        /// Builds the interface's base-interface list: one entry per distinct super class, then
        /// framework interfaces chosen by the class kind, its name and what the super classes
        /// already provide.
        /// </summary>
        private List<ImplementedInterface> CalculateImplementedInterfaces()
        {
            var superClasses = this.SuperClassTemplates.ToList().Distinct();
            List<ImplementedInterface> result;
            // If a super class has the same agnostic name as this class, or two different super
            // classes share an agnostic name, every super interface is flagged
            // isClassWhileInterfaceRequired. For example, super classes A.Person and B.Person flag
            // all entries; A.Person and B.Animal flag none.
            if (superClasses.Select(r => r.ClassName.UnqualifiedName.AgnosticName).Contains(this.ClassName.UnqualifiedName.AgnosticName) || superClasses.Any(sc => superClasses.Where(s => s != sc).Select(s => s.ClassName.UnqualifiedName.AgnosticName).Contains(sc.ClassName.UnqualifiedName.AgnosticName)))
            {
                result = superClasses.Select(e => new ImplementedInterface(e.InterfaceName, true, false)).ToList();
            }
            else
            {
                result = superClasses.Select(e => new ImplementedInterface(e.InterfaceName, false, false)).ToList();
            }

            if (this.parsedClass is ParsedTemplateContainer)
            {
                // A template container also implements WithTemplateEntity, flagged as required
                // while a class is expected.
                result.Add(new ImplementedInterface(NamespaceConfig.WithTemplateEntity, false, true));
            }

            // Only the class whose agnostic name equals the configured root-entity class name gets
            // KimEntity.
            if (this.ClassName.UnqualifiedName.AgnosticName == NamespaceConfig.RootEntityAsDefinedByKimClassName.UnqualifiedName.AgnosticName)
            {
                result.Add(new ImplementedInterface(NamespaceConfig.KimEntity, isClassWhileInterfaceRequired: false, isInterfaceWhileClassRequired: true));
            }

            // An UnparsedExternalClass gets RootEntity instead.
            if (this.parsedClass is UnparsedExternalClass)
            {
                result.Add(new ImplementedInterface(NamespaceConfig.RootEntity, isClassWhileInterfaceRequired: false, isInterfaceWhileClassRequired: true));
            }

            // The marker interface is added only where no super class already carries it in its
            // transitive closure, so it enters each hierarchy once. With no super classes, All is
            // true and the marker is added.
            if (superClasses.All(classTemplate => classTemplate.ImplementedInterfacesForInterfaceTransitiveClosure.All(implementedInterface => implementedInterface.Interface != NamespaceConfig.MutableAndImmutableMarkerInterface)))
            {
                result.Add(new ImplementedInterface(NamespaceConfig.MutableAndImmutableMarkerInterface, false, true));
            }

            return result;
        }

        private void CreateObjectPropertyTemplates()
        {
            // Each object restriction becomes one relation template holding the restriction, this
            // owner, a cardinality-wrapped type and the IRIs of its sub-properties.
            foreach (var objectProperty in this.parsedClass.ParsedObjectRestrictions(false, true))
            {
                this.objectPropertyToRelationTemplate.Add(
                    objectProperty.ForPropertyExpression,
                    new RelationTemplate(
                        objectProperty,
                        this,
                        this.CreateTypeTemplate(objectProperty),
                        objectProperty.GetSubProperties(false).Select(sp => sp.ForPropertyExpression.Iri)));
            }
        }

        private void CreateDataPropertyTemplates()
        {
            // Each data restriction becomes one attribute template in the same way, keyed by its
            // data property.
            foreach (var dataProperty in this.parsedClass.ParsedDataRestrictions(false, true))
            {
                this.dataPropertyToAttributeTemplate.Add(
                    dataProperty.ForPropertyExpression,
                    new AttributeTemplate(
                        dataProperty,
                        this,
                        this.CreateTypeTemplate(dataProperty),
                        dataProperty.GetSubProperties(false).Select(sp => sp.ForPropertyExpression.Iri)));
            }
        }

        private TypeTemplate CreateTypeTemplate<T1, T2, T3, T4, T5, T6>(IOwlRestrictionSetParseResult<T1, T2, T3, T4, T5, T6> rspr)
            where T3 : IOWLProperty
            where T4 : ITypeConstraint<T1, T2>
            where T5 : IValueConstraint
            where T6 : IOneOfConstraint
        {
            // The base type comes from the type constraint's logical combination and is then
            // wrapped by cardinality. ExtractCardinalityFrom is called twice with the same
            // arguments, taking the upper bound from one tuple and the lower bound from the other.
            return CreateCardinalityType(
                this.CreateTypeTemplate(rspr.TypeConstraint.LogicalCombinationOf, rspr.ForPropertyExpression.Iri),
                TypeCardinalityExtractor.ExtractCardinalityFrom(rspr.CardinalityConstraints, rspr.TypeConstraint).upperCardinality,
                TypeCardinalityExtractor.ExtractCardinalityFrom(rspr.CardinalityConstraints, rspr.TypeConstraint).lowerCardinality);
        }

        /// <summary>
        /// Recursively converts a logical combination into a type template. Single elements become
        /// class or native types, and And or Or combinations become merged templates over their
        /// converted operands. The property IRI is passed down only for the error message.
        /// </summary>
        private TypeTemplate CreateTypeTemplate<T>(LogicalCombinationOf<T> t, Iri propertyIri)
        {
            // Runs a DatatypeVisitor over the datatype and returns the native type it resolved.
            // That value may be None, which CreateNativeTypeTemplate then rejects.
            NativeTypes GetNativeType(IOWLDatatype owlDatatype)
            {
                var visitor = new DatatypeVisitor();
                owlDatatype.Accept(visitor);
                return visitor.NativeType;
            }

            TypeTemplate result;
            switch (t)
            {
                case SingleElement<T> singleElement:
                    {
                        result = singleElement.Element switch
                        {
                            IOWLClass element => new KimTypeTemplate(
                            element.Iri,
                            NamingExtractor.ExtractNameFromIri(element.Iri),
                            NamingExtractor.ExtractNameSpaceFromIri(element.Iri)),

                            IOWLDatatype element => CreateNativeTypeTemplate(GetNativeType(element)),

                            _ => throw new NotImplementedException()
                        };

                        break;
                    }

                case AndLogicalCombinationOf<T> andLogicalCombination:
                    // Each operand is converted by the same method, so nested combinations such as
                    // an And inside an Or become nested merged templates.
                    result = new AndMergedTypeTemplate(andLogicalCombination.Operands.Select(o => this.CreateTypeTemplate(o, propertyIri)));
                    break;
                case OrLogicalCombinationOf<T> orLogicalCombination:
                    result = new OrMergedTypeTemplate(orLogicalCombination.Operands.Select(o => this.CreateTypeTemplate(o, propertyIri)));
                    break;
                // Undefined means no type restriction could be resolved, so the whole property
                // fails with a TypeConstraintNotDefinedException that names the property IRI.
                case Undefined<T> _:
                    throw new KimParsing.Exceptions.TypeConstraintNotDefinedException("Could not deduce all type constraints for class " + propertyIri.ToString() + ": no type restrictions have been defined, and multiple cardinality restrictions to deduce from.");
                default:
                    throw new NotImplementedException();
            }

            return result;
        }

        /// <summary>
        /// Wraps the type by its cardinality bounds. Any TypeTemplate can be passed here, including
        /// merged and class types, despite the parameter name.
        /// </summary>
        private CardinalityType CreateCardinalityType(TypeTemplate nativeTypeTemplate, uint upperBound, uint lowerBound)
        {
            CardinalityType cardinalityType;
            // An upper bound above one yields a collection of non-nullable elements. For example,
            // upper 5 and lower 0 give a collection.
            if (upperBound > 1)
            {
                cardinalityType = new CollectionType(new NonNullableType(nativeTypeTemplate));
            }
            else if (upperBound == 1 && lowerBound == 1)
            {
                cardinalityType = new NonNullableType(nativeTypeTemplate);
            }
            else
            {
                // All remaining cases become nullable. For example, upper 1 with lower 0, or upper
                // 0 with lower 0.
                cardinalityType = new NullableType(nativeTypeTemplate);
            }

            return cardinalityType;
        }
    }
}
