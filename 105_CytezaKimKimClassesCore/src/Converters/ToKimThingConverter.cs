/*
 * Turns the parser's parsed class results into runtime KIM objects: external classes, runtime
 * classes, template containers, template categories and templates.
 * ConvertToTypedInstanceOfKimThing first sends each parsed class to a kind-specific Parse
 * overload, which fills one of five dictionaries keyed by the parsed object. Template instances
 * are held back and built afterwards in CreateKimTemplates, because they need their container's
 * runtime class and individuals to exist already. After that, DAG links between categories,
 * templates and containers are wired, and superclasses are set on runtime classes. These
 * dictionaries are the state shared by every step, so the steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimClassesCore.Abstract;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimClassesCore.RuntimeAnnotations;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimClassesCore.Templates;
using Cyteza.Kim.KimParsing;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using Cyteza.Kim.OWL2Reasoner;
using Microsoft.Extensions.Logging;
using static Cyteza.Kim.Common.NullableHelper;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.KimClassesCore.Converters
{
    /// <summary>
    /// Each instance handles one parser's output and keeps its results in instance dictionaries, so
    /// a second call to ConvertToTypedInstanceOfKimThing on the same object would try to re-add
    /// existing keys.
    /// </summary>
    public class ToKimThingConverter
    {
        /// <summary>
        /// Snapshot of the parser's parsed class values, taken once in the constructor; all loops
        /// and the progress total are based on it.
        /// </summary>
        private readonly IReadOnlyCollection<IParsedClassResult> parsedClasses;
        /// <summary>
        /// Keyed by IParsedClassResult rather than a concrete type, because two kinds of entry end
        /// up here: UnparsedExternalClass results, and ParsedClass results whose IRI could not be
        /// mapped to a C# type in GetParseResult.
        /// </summary>
        private readonly Dictionary<IParsedClassResult, ExternalKimClass> parsedExternalClasses = new Dictionary<IParsedClassResult, ExternalKimClass>();
        /// <summary>
        /// Maps each converted parsed class to its runtime class.
        /// DetermineSuperClassesForParsedClass searches it by reference identity, while GetChoices
        /// searches it by ClassIri.
        /// </summary>
        private readonly Dictionary<ParsedKimClass, RuntimeKimClass> parsedKimClasses = new Dictionary<ParsedKimClass, RuntimeKimClass>();
        /// <summary>
        /// Filled in the first pass and looked up in CreateKimTemplates, so each template instance
        /// can find its container's runtime object.
        /// </summary>
        private readonly Dictionary<ParsedTemplateContainer, RuntimeKimClassWithTemplates> parsedTemplateContainers = new Dictionary<ParsedTemplateContainer, RuntimeKimClassWithTemplates>();
        private readonly Dictionary<ParsedTemplateCategory, KimTemplateCategory> parsedTemplateCategories = new Dictionary<ParsedTemplateCategory, KimTemplateCategory>();
        /// <summary>
        /// Stays empty until CreateKimTemplates runs, because template instances are skipped during
        /// the first pass.
        /// </summary>
        private readonly Dictionary<ParsedTemplateInstance, KimTemplate> parsedTemplateInstances = new Dictionary<ParsedTemplateInstance, KimTemplate>();
        
        private readonly ToKimEntityActingAsIndividualConverter toKimEntityActingAsIndividualConverter;
        /// <summary>
        /// Built around the same individual converter instance, so both converters share whatever
        /// that converter holds.
        /// </summary>
        private readonly ToKimEntityActingAsKimBakeableConverter toKimEntityActingAsKimBakeableConverter;

        private readonly Action<ParsingProgress> progressCallback;

        private static readonly ILogger Logger = LibraryLogging.CreateLogger(nameof(ToKimThingConverter));


        public ToKimThingConverter(KimParser parser, Action<ParsingProgress> progressCallback = null)
        {
            this.progressCallback = progressCallback;
            // The parser's dictionary values are copied into a list, so later changes to the
            // parser's collection do not affect this conversion.
            this.parsedClasses = parser.ParsedClasses.Select(keyValuePair => keyValuePair.Value).ToList().AsReadOnly();
            this.toKimEntityActingAsIndividualConverter = new ToKimEntityActingAsIndividualConverter();
            this.toKimEntityActingAsKimBakeableConverter = new ToKimEntityActingAsKimBakeableConverter(this.toKimEntityActingAsIndividualConverter);
        }

        /// <summary>
        /// Sum of all converted entries except external classes, used as the "done" value in
        /// progress reports. For example, with 10 parsed classes of which 2 become external, the
        /// reported count reaches at most 8 before the final report forces 10 of 10.
        /// </summary>
        private int NumberOfParsedClasses =>
            this.parsedKimClasses.Count + this.parsedTemplateContainers.Count +
            this.parsedTemplateCategories.Count() + this.parsedTemplateInstances.Count();

        /// <summary>
        /// Runs the whole conversion and returns every produced KimThing. The result lists external
        /// classes first, then runtime classes, template containers, categories and templates, in
        /// dictionary enumeration order within each group.
        /// </summary>
        public IReadOnlyCollection<KimThing> ConvertToTypedInstanceOfKimThing()
        {
            LogMessages.ParsCollectionFromParsedClassResultToKimThing(Logger);
            this.progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.ConvertingParsedClassesToRuntimeClasses, 0, this.parsedClasses.Count));
            
            foreach (IParsedClassResult parsedClass in this.parsedClasses)
            {
                // Reported before each Parse call, so the value counts the classes finished before
                // the current one.
                this.progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.ConvertingParsedClassesToRuntimeClasses, this.NumberOfParsedClasses, this.parsedClasses.Count));

                this.Parse(parsedClass);
            }

            // Must run after the loop, because each template needs its container's
            // RuntimeKimClassWithTemplates and individuals from parsedTemplateContainers.
            this.CreateKimTemplates();
            
            // The final report always uses the total as the done value, whatever
            // NumberOfParsedClasses has reached.
            this.progressCallback?.Invoke(new ParsingProgress(
                ParsingProgressPhases.ConvertingParsedClassesToRuntimeClasses, 
                this.parsedClasses.Count, 
                this.parsedClasses.Count));

            // Depends on parsedTemplateInstances, which CreateKimTemplates has just filled;
            // running it earlier would leave templates unlinked.
            this.ConfigureDagNodes();
            // Runs last, so every runtime class and container that might be a superclass is
            // already registered.
            this.DetermineSuperClassesForTypedRuntimeKimClasses();

            // A parsed class that GetParseResult routed to the external dictionary does not also
            // appear among the runtime classes, because the Parse overloads only add non-null
            // results.
            IReadOnlyCollection<KimThing> kimThings =
                Enumerable.Empty<KimThing>()
                          .Concat(
                              this.parsedExternalClasses.Select(kvp => kvp.Value)
                          )
                          .Concat(
                              this.parsedKimClasses.Select(kvp => kvp.Value)
                          )
                          .Concat(
                              this.parsedTemplateContainers.Select(kvp => kvp.Value)
                          )
                          .Concat(
                              this.parsedTemplateCategories.Select(kvp => kvp.Value)
                          )
                          .Concat(
                              this.parsedTemplateInstances.Select(kvp => kvp.Value)
                          )
                          .ToList();

            LogMessages.FinishedParsing(Logger);

            return kimThings;
        }

        /// <summary>
        /// Builds one RuntimeKimProperty per data restriction, then one per object restriction, in
        /// that order. The direct flag is passed through unchanged, and GetParseResult calls this
        /// twice to get the direct and the transitive lists.
        /// </summary>
        private static List<RuntimeKimProperty> DeterminePropertiesForTypeOfKimEntity(
            ParsedClass parsedClass, 
            Type typeOfKimEntity,
            bool direct = false)
        {
            List<RuntimeKimProperty> result = new List<RuntimeKimProperty>();
            
            result.AddRange(
                parsedClass.ParsedDataRestrictions(direct, true)
                           .Select(dataProperty => 
                               RuntimeKimPropertyConverter.DeterminePropertiesByRestrictions(
                                   dataProperty, 
                                   typeOfKimEntity)
                           ));

            result.AddRange(
                parsedClass.ParsedObjectRestrictions(direct, true)
                           .Select(objectProperty => 
                               RuntimeKimPropertyConverter.DeterminePropertiesByRestrictions(
                                   objectProperty, 
                                   typeOfKimEntity)
                            ));
            
            return result;
        }
        
        /// <summary>
        /// Sends a parsed class to the matching overload by its runtime type. Template instances
        /// are only logged here and are converted later in CreateKimTemplates. Any other kind
        /// throws ArgumentException.
        /// </summary>
        private void Parse(IParsedClassResult parsedClassResult)
        {
            LogMessages.ParsElementFromParsedClassResultToKimThing(Logger, parsedClassResult.ClassName);

            switch (parsedClassResult)
            {
                case UnparsedExternalClass unparsedExternalClass:
                    this.Parse(unparsedExternalClass);
                    break;
                case ParsedKimClass parsedKimClass:
                    this.Parse(parsedKimClass);
                    break;
                case ParsedTemplateCategory parsedTemplateCategory:
                    this.Parse(parsedTemplateCategory);
                    break;
                case ParsedTemplateContainer parsedTemplateContainer:
                    this.Parse(parsedTemplateContainer);
                    break;
                // Deferred because building a template needs its container's runtime class, which
                // may appear later in parsedClasses.
                case ParsedTemplateInstance _:
                    LogMessages.ParsingDelay(Logger, parsedClassResult.ClassName, parsedClassResult.GetType());
                    break;
                default:
                    throw new ArgumentException(string.Format(
                        "Given argument was of an unexpected type (<{0}>) - falls outside of the known kinds of KIM parsed concepts.", parsedClassResult.GetType()),
                        nameof(parsedClassResult));
            }
        }

        /// <summary>
        /// Links categories first and then templates, but each node is linked only to its direct
        /// superclasses, so the order does not change which links are made.
        /// </summary>
        private void ConfigureDagNodes()
        {
            LogMessages.ConfiguringDagHierarchy(Logger);

            foreach (KeyValuePair<ParsedTemplateCategory, KimTemplateCategory> keyValuePair in this.parsedTemplateCategories)
            {
                this.ConfigureKimDagNodeAndItsParents(keyValuePair.Value, keyValuePair.Key);
            }
            foreach (KeyValuePair<ParsedTemplateInstance, KimTemplate> keyValuePair in this.parsedTemplateInstances)
            {
                this.ConfigureKimDagNodeAndItsParents(keyValuePair.Value, keyValuePair.Key);
            }
        }

        /// <summary>
        /// Registers kimDagNode under each of its direct parents that is a template, category or
        /// container, and records the link in both directions. Parents of any other kind, such as
        /// plain runtime classes or external classes, are skipped silently.
        /// </summary>
        private void ConfigureKimDagNodeAndItsParents(KimDagNode kimDagNode, IParsedClassResult parsedClassResult)
        {
            LogMessages.ConfiguringDagHierarchyElement(Logger, parsedClassResult.ClassName);

            foreach (IParsedClassResult parsedSuperClass in parsedClassResult.ParsedSuperClasses(directProperties: true))
            {
                switch (parsedSuperClass)
                {
                    case ParsedTemplateInstance parsedTemplateInstance:
                        // Matched by ClassIri, not by reference. Single throws
                        // InvalidOperationException if no entry or more than one entry has that
                        // IRI.
                        KimTemplate superKimTemplate = this.parsedTemplateInstances
                            .Single(f => f.Key.ClassIri == parsedTemplateInstance.ClassIri)
                            .Value;
                        superKimTemplate.AddSubTemplate(kimDagNode);
                        kimDagNode.AddSuperTemplate(superKimTemplate);
                        break;
                    case ParsedTemplateCategory parsedTemplateCategory:
                        KimTemplateCategory superTemplateCategory = this.parsedTemplateCategories
                            .Single(f => f.Key.ClassIri == parsedTemplateCategory.ClassIri)
                            .Value;
                        superTemplateCategory.AddSubTemplate(kimDagNode);
                        kimDagNode.AddSuperTemplate(superTemplateCategory);
                        break;
                    case ParsedTemplateContainer parsedTemplateContainer:
                        RuntimeKimClassWithTemplates superRuntimeKimClassWithTemplates = this.parsedTemplateContainers
                            .Single(f => f.Key.ClassIri == parsedTemplateContainer.ClassIri)
                            .Value;
                        // Containers record the node as a direct child, while templates and
                        // categories use AddSubTemplate.
                        superRuntimeKimClassWithTemplates.AddDirectChild(kimDagNode);
                        kimDagNode.AddSuperTemplate(superRuntimeKimClassWithTemplates);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one KimTemplate per parsed template instance. It finds the first container among
        /// all superclasses, clones a prototype entity, gathers linked templates, annotations and
        /// choices, and then instantiates the closed generic KimTemplate type by reflection. Each
        /// template is then attached to the individuals it governs. The final loop gives every
        /// template the complete set of templates.
        /// </summary>
        private void CreateKimTemplates()
        {
            foreach (ParsedTemplateInstance parsedTemplateInstance in this.parsedClasses.OfType<ParsedTemplateInstance>())
            {
                this.progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.ConvertingParsedClassesToRuntimeClasses, this.NumberOfParsedClasses, this.parsedClasses.Count));
                
                LogMessages.CreatingKimTemplateElement(Logger, parsedTemplateInstance.ClassName);

                // Searches transitive superclasses (directProperties: false) and takes the first
                // container found. First throws InvalidOperationException when the instance has no
                // container ancestor.
                ParsedTemplateContainer parsedTemplateContainer =
                    parsedTemplateInstance.ParsedSuperClasses(directProperties: false)
                        .OfType<ParsedTemplateContainer>()
                        .First();

                // The lookup fails when the container's IRI had no C# type, because GetParseResult
                // then registered it as external instead of as a container.
                if (!this.parsedTemplateContainers.TryGetValue(parsedTemplateContainer, out RuntimeKimClassWithTemplates runtimeKimClassWithTemplates))
                {
                    throw new UnusableKimException($"Could not detect template container for template {parsedTemplateInstance.ClassIri}");
                }

                IKimBakeable kimBakeableWhichWillActAsCloneableInstance = toKimEntityActingAsKimBakeableConverter.CreatePrototype(parsedTemplateInstance, parsedTemplateContainer.ClassIri);

                // Only object restrictions that carry linked templates are included, keyed by the
                // C# property matched to the restriction's IRI. ToDictionary throws
                // ArgumentException if two restrictions resolve to the same property.
                IReadOnlyDictionary<PropertyInfo, IReadOnlyCollection<ObjectProperty.LinkedTemplate>> mandatorilyLinkedTemplates =
                    parsedTemplateInstance.ParsedObjectRestrictions(directProperties: false)
                        .Where(objectProperty => objectProperty.LinkedTemplates.Any())
                        .ToDictionary(
                            objectProperty => 
                                ReflectionHelpers.GetPropertyForUri(
                                    objectProperty.ForPropertyExpression.Iri, 
                                    kimBakeableWhichWillActAsCloneableInstance.GetType()),
                            objectProperty => 
                                objectProperty.LinkedTemplates);

                // Takes the first tagged-string DCTerms.identifier annotation. It is null when
                // there is none, which turns off the URN matching further down.
                string urn =
                    parsedTemplateInstance.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.DCTerms.identifier))
                        .OfType<ITaggedStringAnnotation>()
                        .Select(stringAnnotation => stringAnnotation.ParsedLiteralValue)
                        .FirstOrDefault()
                        ?.Value;
                
                IReadOnlyCollection<ILanguageTaggedString> labels =
                    parsedTemplateInstance.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.RDFS.label))
                                          .OfType<ITaggedStringAnnotation>()
                                          .Select(taggedStringAnnotation => taggedStringAnnotation.ParsedLiteralValue)
                                          .ToList()
                                          .AsReadOnly();

                IReadOnlyCollection<string> comments =
                    parsedTemplateInstance.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.DCTerms.identifier))
                        .OfType<ITaggedStringAnnotation>()
                        .Select(taggedStringAnnotation => taggedStringAnnotation.ParsedLiteralValue)
                        .Select(lv => lv.Value)
                        .ToList()
                        .AsReadOnly();

                // Both types come from the container's IRI, not the template's, so a template is
                // typed by the entity class of its container.
                Type tResult = ReflectionHelpers.DeriveMutableTypeOfKimEntityByIri(parsedTemplateContainer.ClassIri);
                Type immutableTResult = ReflectionHelpers.DeriveImmutableTypeOfKimEntityByIri(parsedTemplateContainer.ClassIri);
                // Closes KimTemplate<,> as <immutable, mutable>, in that argument order.
                Type runtimeTemplateExistingUntilRuntimeTermination
                    = typeof(KimTemplate<,>)
                        .MakeGenericType(new[] {immutableTResult, tResult});

                // The prototype must implement ICodeGeneratedMutableEntity; otherwise this cast
                // throws InvalidCastException.
                ICodeGeneratedImmutableEntity immutableKimEntity = ((ICodeGeneratedMutableEntity) kimBakeableWhichWillActAsCloneableInstance).CopyToImmutableEntity();

                // Activator.CreateInstance chooses the constructor from these arguments, so their
                // count and order must match a KimTemplate<,> constructor; otherwise it throws
                // MissingMethodException.
                object[] parameters = new List<object>
                {
                    parsedTemplateInstance.ClassIri,
                    parsedTemplateInstance.ClassName,
                    immutableKimEntity,
                    runtimeKimClassWithTemplates,
                    urn,
                    labels,
                    comments,
                    mandatorilyLinkedTemplates,
                    this.GetChoices(parsedTemplateInstance, tResult)
                }.ToArray();

                KimTemplate runtimeTemplate = InvalidOperationWhenNull((KimTemplate) Activator.CreateInstance(
                    type: runtimeTemplateExistingUntilRuntimeTermination,
                    args: parameters));

                runtimeKimClassWithTemplates.Templates.Add(runtimeTemplate);

                // Registering here also raises NumberOfParsedClasses for the next progress report.
                this.parsedTemplateInstances.Add(parsedTemplateInstance, runtimeTemplate);
                
                // Individuals declared on the template instance are looked up among the
                // container's individuals by IRI, and the dictionary indexer throws
                // KeyNotFoundException if one is missing.
                foreach (IOWLNamedIndividualParseResult parsedNamedIndividual in parsedTemplateInstance.Individuals)
                {
                    Required(runtimeKimClassWithTemplates.IndividualsWhichAreAnInstanceOf[parsedNamedIndividual.Iri] as IKimBakeable)
                        .Template = runtimeTemplate;
                }

                // SPECIAL CASE for use of DCTerms.identifier annotation, which maps an identifying string to an individual of a cyteza template
                if (!string.IsNullOrEmpty(urn))
                {
                    // Gives this template to container individuals that have no template yet and
                    // that carry a language-tagged DCTerms.identifier equal to the URN. Because of
                    // the null check, an individual already claimed by an earlier template, or by
                    // the explicit loop above, keeps its first template. For example, if two
                    // templates both have URN "x", only the first one processed gets the matching
                    // individuals.
                    foreach (KeyValuePair<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> keyValuePair in runtimeKimClassWithTemplates.AnnotationsForIndividuals)
                    {
                        IKimBakeable codeGeneratedMutableEntity =
                            Required(runtimeKimClassWithTemplates.IndividualsWhichAreAnInstanceOf[keyValuePair.Key] as IKimBakeable);
                        
                        if (codeGeneratedMutableEntity.Template == null &&
                            keyValuePair.Value.Any(
                                runtimeKimAnnotation => runtimeKimAnnotation is RuntimeKimLanguageTaggedStringAnnotation runtimeKimAnnotationAsLanguageTaggedString && 
                                            runtimeKimAnnotationAsLanguageTaggedString.PropertyIri.Equals(PredefinedVocabularies.Iri(PredefinedVocabularies.DCTerms.identifier)) &&
                                            runtimeKimAnnotationAsLanguageTaggedString.Value.Value.Equals(urn)))
                        {
                            codeGeneratedMutableEntity.Template = runtimeTemplate;
                        }
                    }
                }
            }
            
            // Assigned only after the loop, so each template receives the collection once every
            // template has been added.
            foreach (KimTemplate kimTemplateMemberConcreteTemplate in this.parsedTemplateInstances.Values)
            {
                kimTemplateMemberConcreteTemplate.AllTemplates = this.parsedTemplateInstances.Values;
            }
        }

        /// <summary>
        /// Builds one OneOfChoice per restriction that has a OneOf constraint, searching inherited
        /// restrictions too. Object choices list existing KIM entities and data choices list
        /// literal strings. Object choices come before data choices in the result.
        /// </summary>
        private IReadOnlyCollection<IChoice> GetChoices(ParsedTemplateInstance parsedTemplateInstance, Type tResult)
        {
            IEnumerable<ObjectProperty> objectProperties = parsedTemplateInstance.ParsedObjectRestrictions(directProperties: false).Where(objectProperty => objectProperty.OneOfConstraint.Exists);
            IEnumerable<DataProperty> dataProperties = parsedTemplateInstance.ParsedDataRestrictions(directProperties: false).Where(dataProperty => dataProperty.OneOfConstraint.Exists);

            List<IChoice> objectPropertyChoices = objectProperties.Select(objectProperty =>
            {
                LogicalCombinationOf<IOWLClass> logicalCombinationOfTargetClass = objectProperty.TypeConstraint.LogicalCombinationOf;

                // Only a single named target class is accepted; unions or intersections in the
                // type constraint throw UnsupportedFeatureException.
                if (!(logicalCombinationOfTargetClass is SingleElement<IOWLClass> targetClassCombination))
                {
                    throw new UnsupportedFeatureException("Currently we do not support choice points on properties that don't have a single clearly defined resulting type.");
                }
                
                PropertyInfo property = ReflectionHelpers.GetPropertyForUri(objectProperty.ForPropertyExpression.Iri, tResult);
                // The target class must be a converted ParsedKimClass with exactly one IRI match;
                // a template container or external target makes Single throw
                // InvalidOperationException.
                IReadOnlyDictionary<Iri, IKimEntity> iriToKimEntity =
                    this.parsedKimClasses
                        .Single(p => p.Key.ClassIri.Equals(targetClassCombination.Element.Iri))
                        .Value.IndividualsWhichAreAnInstanceOf;
                // Only named-individual values are kept; other kinds of has-value restriction are
                // dropped by OfType. An individual IRI that is missing from the target class
                // throws KeyNotFoundException.
                List<IKimEntity> availableChoices = objectProperty.OneOfConstraint.ParsedHasValueRestrictions
                                                                  .OfType<IParsedNamedIndividual>()
                                                                  .Select(parsedIndividual => iriToKimEntity[parsedIndividual.Individual.Iri])
                                                                  .ToList();
                Type targetTypeForChoiceProperty = ReflectionHelpers.DeriveMutableTypeOfKimEntityByIri(targetClassCombination.Element.Iri);

                return (IChoice) new OneOfChoice(property, availableChoices, targetTypeForChoiceProperty);
            }).ToList();

            List<IChoice> dataPropertyChoices = dataProperties.Select(dataProperty =>
            {
                PropertyInfo property = ReflectionHelpers.GetPropertyForUri(dataProperty.ForPropertyExpression.Iri, tResult);
                // Literal values are kept as their string form; the element type is given
                // separately by targetTypeForChoiceProperty.
                List<string> availableChoices = dataProperty.OneOfConstraint.ParsedHasValueRestrictions
                                                            .OfType<IParsedLiteral>()
                                                            .Select(phvr => phvr.Literal.Value)
                                                            .ToList();
                // Resolves the same property again and takes its atomic type; for a collection
                // property this gives the element type used to interpret the literals.
                Type targetTypeForChoiceProperty = ReflectionHelpers.RetrievePropertyAtomicType(ReflectionHelpers.GetPropertyForUri(dataProperty.ForPropertyExpression.Iri, tResult));

                return (IChoice) new OneOfChoice(property, availableChoices, targetTypeForChoiceProperty);
            }).ToList();

            return new ReadOnlyCollection<IChoice>(objectPropertyChoices.Union(dataPropertyChoices).ToList());
        }

        /// <summary>
        /// Sets SuperClasses on both runtime class kinds. Categories and templates get their
        /// parents through ConfigureDagNodes instead.
        /// </summary>
        private void DetermineSuperClassesForTypedRuntimeKimClasses()
        {
            foreach (KeyValuePair<ParsedKimClass, RuntimeKimClass> keyValuePair in this.parsedKimClasses)
            {
                LogMessages.SetSuperClassesElement(Logger, keyValuePair.Value.Name);
                keyValuePair.Value.SuperClasses = this.DetermineSuperClassesForParsedClass(keyValuePair.Key);
            }

            foreach (KeyValuePair<ParsedTemplateContainer, RuntimeKimClassWithTemplates> keyValuePair in this.parsedTemplateContainers)
            {
                LogMessages.SetSuperClassesElement(Logger, keyValuePair.Value.Name);
                keyValuePair.Value.SuperClasses = this.DetermineSuperClassesForParsedClass(keyValuePair.Key);
            }
        }

        /// <summary>
        /// Maps each direct superclass to its runtime counterpart by reference identity, checking
        /// both runtime classes and containers. Superclasses that became external, or that are
        /// categories or templates, add nothing, so the list can be shorter than the parsed
        /// superclass list.
        /// </summary>
        private List<RuntimeKimClass> DetermineSuperClassesForParsedClass(ParsedClass parsedClass)
        {
            List<RuntimeKimClass> result = parsedClass.ParsedSuperClasses(directProperties: true).SelectMany(parsedSuperClassResult =>
            {
                IEnumerable<RuntimeKimClass> kimClasses = this.parsedKimClasses.Where(kvp => ReferenceEquals(kvp.Key, parsedSuperClassResult)).Select(f => f.Value);
                IEnumerable<RuntimeKimClass> templateContainers = this.parsedTemplateContainers.Where(kvp => ReferenceEquals(kvp.Key, parsedSuperClassResult)).Select(f => f.Value);

                return kimClasses.Concat(templateContainers);
            }).ToList();

            return result;
        }

        /// <summary>
        /// External classes keep only their IRI and name; no properties or individuals are
        /// converted.
        /// </summary>
        private void Parse(UnparsedExternalClass unparsedExternalClass)
        {
            this.parsedExternalClasses.Add(unparsedExternalClass, 
                new ExternalKimClass(unparsedExternalClass.ClassIri, unparsedExternalClass.ClassName));
        }

        /// <summary>
        /// A null result means GetParseResult has already registered the class as external, so
        /// nothing more is added here.
        /// </summary>
        private void Parse(ParsedKimClass parsedKimClass)
        {
            RuntimeKimClass runtimeKimClass = this.GetParseResult(
                parsedClass: parsedKimClass,
                creator: (Iri iri, string name, Type t, List<RuntimeKimProperty> directProperties, List<RuntimeKimProperty> allProperties, 
                    IReadOnlyDictionary<Iri, IKimEntity> individuals, 
                    IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotationsForIndividuals) => 
                        new RuntimeKimClass(iri, name, t, directProperties, allProperties, individuals, annotationsForIndividuals));

            if (runtimeKimClass != null)
            {
                this.parsedKimClasses.Add(parsedKimClass, runtimeKimClass);
            }
        }

        private void Parse(ParsedTemplateContainer templateContainer)
        {
            RuntimeKimClassWithTemplates runtimeKimClassWithTemplates = this.GetParseResult(
                parsedClass: templateContainer,
                creator: (Iri iri, string name, Type t, List<RuntimeKimProperty> directProperties, List<RuntimeKimProperty> allProperties, 
                    IReadOnlyDictionary<Iri, IKimEntity> individuals, 
                    IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotationsForIndividuals) => 
                        new RuntimeKimClassWithTemplates(iri, name, t, directProperties, allProperties, individuals, annotationsForIndividuals));

            if (runtimeKimClassWithTemplates != null)
            {
                this.parsedTemplateContainers.Add(templateContainer, runtimeKimClassWithTemplates);
            }
        }
        
        /// <summary>
        /// Builds a category from its annotations: the first DCTerms.description string as its
        /// comment (null if none), all rdfs:label strings, and all DCTerms.identifier strings.
        /// </summary>
        private void Parse(ParsedTemplateCategory templateCategory)
        {
            string comment = templateCategory.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.DCTerms.description))
                .OfType<IStringAnnotation>().Select(stringAnnotation => stringAnnotation.ParsedLiteralValue)
                .FirstOrDefault();

            List<string> labels = templateCategory.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.RDFS.label))
                .OfType<IStringAnnotation>().Select(stringAnnotation => stringAnnotation.ParsedLiteralValue)
                .ToList();

            IReadOnlyCollection<string> identifiers = templateCategory.AnnotationsForClass(PredefinedVocabularies.Iri(PredefinedVocabularies.DCTerms.identifier))
                .OfType<IStringAnnotation>().Select(stringAnnotation => stringAnnotation.ParsedLiteralValue)
                .ToList();

            // Dictionary.Add throws ArgumentException if the same parsed category is converted
            // twice.
            this.parsedTemplateCategories.Add(templateCategory, 
                new KimTemplateCategory(templateCategory.ClassIri, templateCategory.ClassName, comment, labels, identifiers));
        }
        
        /// <summary>
        /// Attempts to retrieve a parse result from a parsed KIM class.
        /// If the KIM class cannot be traced back to a known c# type, it is registered as an external class and null is returned.
        /// </summary>
        /// <param name="parsedClass">The parsed KIM class which is to be converted to a parse result.</param>
        /// <param name="creator">Creates the meaningful result from the available information.</param>
        private TParseResult GetParseResult<TParseResult>(ParsedClass parsedClass,
            Func<Iri, string, Type, List<RuntimeKimProperty>, List<RuntimeKimProperty>, 
                 IReadOnlyDictionary<Iri, IKimEntity>, 
                 IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>>,
                 TParseResult> 
                creator) 
            where TParseResult : RuntimeKimClass
        {
            // A null type is the only signal that the IRI has no C# counterpart; in that case the
            // class is not converted further.
            Type typeOfKimEntity = ReflectionHelpers.TryDeriveKimType(parsedClass.ClassIri);

            if (typeOfKimEntity == null)
            {
                this.parsedExternalClasses.Add(parsedClass, new ExternalKimClass(parsedClass.ClassIri, parsedClass.ClassName));
                return null;
            }

            // Direct properties cover restrictions declared on this class only, while the
            // transitive list also includes inherited ones.
            List<RuntimeKimProperty> directPropertiesForType = DeterminePropertiesForTypeOfKimEntity(parsedClass, typeOfKimEntity, direct: true);
            List<RuntimeKimProperty> transitivePropertiesForTypeOfKimEntity = DeterminePropertiesForTypeOfKimEntity(parsedClass, typeOfKimEntity, direct: false);

            // Individuals are built against the transitive property list, so restrictions
            // inherited from superclasses also apply to them.
            var (individuals, annotationsForIndividuals) =
                this.CreateKimEntityForEachNamedIndividual(parsedClass, typeOfKimEntity, transitivePropertiesForTypeOfKimEntity);

            return creator(parsedClass.ClassIri, parsedClass.ClassName, typeOfKimEntity, 
                directPropertiesForType, 
                transitivePropertiesForTypeOfKimEntity, 
                individuals, 
                annotationsForIndividuals);
        }

        /// <summary>
        /// Collects only the individuals declared directly on the class and passes them to the
        /// shared individual converter. Its two dictionaries are returned unchanged, keyed by
        /// individual IRI.
        /// </summary>
        private (IReadOnlyDictionary<Iri, IKimEntity> individuals, 
            IReadOnlyDictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotationsForIndividuals) 
            CreateKimEntityForEachNamedIndividual<TParsedClass>(TParsedClass parsedClass, 
            Type typeOfKimEntity, 
            List<RuntimeKimProperty> transitivePropertiesForTypeOfKimEntity)
            where TParsedClass : ParsedClass
        {
            List<IOWLNamedIndividualParseResult> namedIndividuals = parsedClass.GetIndividuals(searchDirectDeclarations: true).ToList();
            
            var (individualsCache, annotationsForIndividualsCache) = 
                    this.toKimEntityActingAsIndividualConverter.CreateKimEntityForEachNamedIndividual(typeOfKimEntity, 
                    namedIndividuals, transitivePropertiesForTypeOfKimEntity);

            return (individualsCache, annotationsForIndividualsCache);
        }
    }
}
