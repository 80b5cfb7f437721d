/*
 * Builds a runtime type model by turning the output of a KimParser into RuntimeKimClass objects
 * through a ToKimThingConverter, then answers queries over that model. The factories differ only
 * in how the parser is built: from the lazily loaded default ontology, from a given stream, or
 * from the default ontology merged with an extension stream. All of them end in the
 * CreateFromOntology overload that takes a parser. Each manager keeps the class sequence and the
 * annotation manager from that same parser. GetTemplates, GetInstances and Validate only read that
 * state, so a manager has no setup order beyond construction.
 */
namespace Cyteza.Kim.KimClassesCore
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using Abstract;
  using Common;
  using Common.Interned;
  using Common.LoggingMicrosoftExtension;
  using Common.ProgressReporting;
  using Common.Rfc3987;
  using Helpers;
  using Kim.Predefined;
  using KimContentProvider;
  using KimParsing;
  using KimParsing.InformationExtractors.OntologyInformation;
  using Microsoft.Extensions.Logging;
  using OWL2Reasoner;
  using RuntimeClasses;
  using Vocabularies.Predefined;

  /// <summary>
  /// This class represents the type system, which can be constructed based on the
  /// <see cref="KimThing" /> and related classes and which can be constructed from
  /// the KIM ontology using a <see cref="KimParser" />. The class is designed in a
  /// way that it can subsequently be outfitted to have knowledge about concrete
  /// output routines which would generate code or whatever from the generic object
  /// model.
  /// </summary>
  public class RuntimeKimClassManager
  {
    /// <summary>
    /// Gets the default set of KIM root classes. This will be used, if not supplied
    /// explicitly, by <see cref="RuntimeKimClassManager.CreateFromOntology" />.
    /// </summary>
    public static readonly IReadOnlyCollection<Iri> KimRootClasses = new List<Iri>
    {
      Vocabularies.Iri(Vocabularies.OWL2.owl_Thing),
      Vocabularies.Iri(Vocabularies.KNXv2Core.kim_Named),
      Vocabularies.Iri(Vocabularies.QUDT.qudt_Unit),
      Iris.GetOrAdd("http://www.w3.org/2006/vcard/ns#Address")
    };

    private static readonly ILogger Logger = LibraryLogging.CreateLogger(nameof(RuntimeKimClassManager));

    /// <summary>
    /// The ontology and reasoner are parsed from the built-in Turtle content only on the first read
    /// of Value and are then reused by every later default or project-extension call. Lazy with a
    /// factory uses ExecutionAndPublication mode, so concurrent first calls load it only once, and
    /// an exception from loading is cached and thrown again on later reads.
    /// </summary>
    private static readonly Lazy<(ImmutableOntology immutableOntology, BasicKimLibReasoner reasoner)>
      DefaultOntology =
        new Lazy<(ImmutableOntology immutableOntology, BasicKimLibReasoner reasoner)>(
          () => OntologyLoader.LoadOntologyAndReasonerFromTurtle(
            KimContentProvider.Default.OntologyContent));

    /// <summary>
    /// OfType is deferred, so this sequence is filtered again each time a query enumerates it, and
    /// it keeps only the RuntimeKimClass items among the converted things.
    /// </summary>
    private IEnumerable<RuntimeClasses.RuntimeKimClass> runtimeClasses;

    private RuntimeKimClassManager(
      IEnumerable<KimThing> things,
      IKimPropertyAnnotationInformationManager propertyAnnotationInformationManager)
    {
      this.runtimeClasses = things.OfType<RuntimeClasses.RuntimeKimClass>();
      this.KimPropertyAnnotationInformationManager = propertyAnnotationInformationManager;
      LogMessages.RuntimeKimClassManagerCreated(Logger);
    }

    /// <summary>
    /// Gets the information manager with all kinds of information that were derived
    /// while parsing the KIM model, like terse documentation, alternative names,
    /// CLR-specific stuff and more. It contains KIM property related annotations and
    /// information.
    /// </summary>
    public IKimPropertyAnnotationInformationManager KimPropertyAnnotationInformationManager { get; }

    /// <summary>
    /// Creates the KIM type system of <see cref="RuntimeKimClass" /> instances from
    /// the <see cref="DefaultOntology" />.
    /// </summary>
    /// <param name="progressCallback">An optional progress reporting function.</param>
    /// <returns>The <see cref="RuntimeKimClassManager" /> which contains the kim type
    /// system.</returns>
    public static RuntimeKimClassManager CreateFromOntology(Action<ParsingProgress> progressCallback = null)
    {
      LogMessages.RuntimeKimClassManagerFromOntology(Logger);
      // Both values come from the same cached pair, so the parser's ontology and reasoner always
      // belong together. The default root classes are used here.
      var kimParser = new KimParser(
        DefaultOntology.Value.immutableOntology, DefaultOntology.Value.reasoner, KimRootClasses, progressCallback);
      return CreateFromOntology(kimParser, progressCallback);
    }

    /// <summary>
    /// Creates the KIM type system of <see cref="RuntimeKimClass" /> instances from
    /// the given ontology stream.
    /// </summary>
    /// <param name="ontologyStream">
    /// The ontology stream which contains an ontology to be parsed, which extends the base or default cyteza ontology.</param>
    /// <param name="progressCallback">An optional progress reporting function.</param>
    /// <returns>The <see cref="RuntimeKimClassManager" /> which contains the kim type
    /// system.</returns>
    public static RuntimeKimClassManager CreateFromOntology(
      Stream ontologyStream,
      Action<ParsingProgress> progressCallback = null)
    {
      LogMessages.RuntimeKimClassManagerFromProjectOntology(Logger);
      // The parser reads only the given stream and gets the callback, but null is passed on to the
      // converter. Progress is therefore reported during parsing and not during conversion.
      var kimParser = new KimParser(ontologyStream, KimRootClasses, progressCallback);
      return CreateFromOntology(kimParser, null);
    }

    /// <summary>
    /// Create a runtime KimClass manager from project ontology.
    /// </summary>
    /// <param name="additionalOntology">The additional project specific ontology</param>
    /// <param name="kimRootClasses">The kim root classes</param>
    /// <param name="progressCallback">The progress callback function</param>
    /// <returns>A new runtime KimClass object</returns>
    public static RuntimeKimClassManager CreateFromProjectOntology(
      Stream additionalOntology,
      IReadOnlyCollection<Iri> kimRootClasses,
      Action<ParsingProgress> progressCallback = null)
    {
      LogMessages.RuntimeKimClassManagerFromProjectOntology(Logger);
      // The extension stream is merged with the cached default ontology into a new ontology and
      // reasoner, and the cached default pair itself is reused as the base.
      var (immutableOntology, reasoner) = OntologyLoader.LoadAdditionalOntologyData(
        DefaultOntology.Value.immutableOntology,
        additionalOntology);
      var kimParser = new KimParser(immutableOntology, reasoner, kimRootClasses, progressCallback);
      return CreateFromOntology(kimParser, progressCallback);
    }

    /// <summary>
    /// Like the public stream overload, but the caller picks the root classes and the callback also
    /// reaches the converter.
    /// </summary>
    internal static RuntimeKimClassManager CreateFromOntology(
      Stream ontologyStream,
      IReadOnlyCollection<Iri> kimRootClasses,
      Action<ParsingProgress> progressCallback = null)
    {
      LogMessages.RuntimeKimClassManagerFromProjectOntology(Logger);
      var kimParser = new KimParser(ontologyStream, kimRootClasses, progressCallback);
      return CreateFromOntology(kimParser, progressCallback);
    }

    /// <summary>
    /// Create a runtime KimClass manager from ontology.
    /// </summary>
    /// <param name="kimParser">The KIM parser</param>
    /// <param name="progressCallback">The progress callback function</param>
    /// <returns>A new runtime KimClass object</returns>
    public static RuntimeKimClassManager CreateFromOntology(
      KimParser kimParser,
      Action<ParsingProgress> progressCallback = null)
    {
      var converter = new Converters.ToKimThingConverter(kimParser, progressCallback);
      // C# evaluates arguments left to right, so conversion finishes before the annotation manager
      // is fetched from the same parser.
      return new RuntimeKimClassManager(converter.ConvertToTypedInstanceOfKimThing(), kimParser.GetKimPropertyAnnotationInformationManager());
    }

    /// <summary>
    /// Gets all the kim templates that are defined in this model.
    /// </summary>
    /// <returns>A collection of KIM template classes.</returns>
    public ICollection<Templates.KimTemplate> GetTemplates()
    {
      // Only classes that carry templates contribute, and their templates are flattened into a new
      // list. If no class has templates, the result is an empty list.
      return this.runtimeClasses.OfType<RuntimeClasses.RuntimeKimClassWithTemplates>()
        .SelectMany(ct => ct.Templates).ToList();
    }

    /// <summary>
    /// Gets all the kim instances that are defined in this model.
    /// </summary>
    /// <typeparam name="TInstanceType">The type of the instance.</typeparam>
    /// <returns>A collection of KIM things that extend from a
    /// KimClass"TInstanceType", containing instances defined in the
    /// model.</returns>
    public ICollection<TInstanceType> GetInstances<TInstanceType>()
    {
      // This selects every class whose CLR type is TInstanceType or derives from it or implements
      // it, and gathers the values of its individuals. For example, GetInstances<object>() matches
      // every class, because any type is assignable to object. Cast throws InvalidCastException on
      // the first value that is not a TInstanceType.
      return this.runtimeClasses.Where(c => typeof(TInstanceType).IsAssignableFrom(c.Type))
        .SelectMany(el => el.IndividualsWhichAreAnInstanceOf.Select(v => v.Value)).Cast<TInstanceType>().ToList();
    }

    /// <summary>
    /// Validate a kim entity instance model.
    /// </summary>
    /// <param name="kimEntity">The kim entity</param>
    /// <returns>True, if the kim entity is valid.</returns>
    public bool Validate(IKimEntity kimEntity)
    {
      if (kimEntity is null)
      {
        throw new ArgumentNullException(nameof(kimEntity));
      }

      // These names only silence the warning below, because a property with no runtime equivalent
      // is ignored either way.
      var propertiesToSkip = new List<string>
      {
        "_iri", "UniqueId"
      };
      // The match is on the exact type, so an entity whose class is a subclass of a modeled type
      // does not match. First throws InvalidOperationException when no runtime class has that
      // type.
      var currentRuntimeKimClass = this.runtimeClasses.First(r => r.Type == kimEntity.GetType());
      var type = kimEntity.GetType();

      // Inherited public instance properties are included, so each one is checked against the
      // class's full property set.
      foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
      {
        var propInfo = type.GetProperty(p.Name);
        if (propInfo != null)
        {
          var name = propInfo.Name;
          // The lookup uses the transitive closure, so KIM properties declared on ancestor classes
          // also match by name, and the first one with that name wins.
          var runtimeProperty =
            currentRuntimeKimClass.PropertiesTransitiveClosure.FirstOrDefault(property => property.Name == name);
          if (runtimeProperty == null)
          {
            if (!propertiesToSkip.Contains(name))
            {
              // This warning goes to the console, not to Logger.
              Console.WriteLine("!!! Warning\nA property with name " + name
                                                                     + " did not have a runtime equivalent"
                                                                     + $"on type {type}, we ignored it.");
            }
          }
          else
          {
            var value = propInfo.GetValue(kimEntity);
            // A null collection is validated as empty. A value that is not an IEnumerable
            // is also validated as empty, and value-type items, as in a List<int>, are boxed
            // to objects.
            if (propInfo.IsCollection())
            {
              var result = runtimeProperty.ValidateList(
                value == null
                  ? new Collection<object>()
                  : new Collection<object>(((value as System.Collections.IEnumerable)?.Cast<object>() ?? Array.Empty<object>()).ToList()));
              // Validation stops at the first failing property, so properties later in reflection
              // order are not checked.
              if (!result)
              {
                return result;
              }
            }
            else
            {
              var result = runtimeProperty.ValidateSingle(value);
              if (!result)
              {
                return result;
              }
            }
          }
        }
      }

      // The result is true when every matched property passed, and also when none matched.
      return true;
    }
  }
}
