/*
 * Turns a KIM ontology into ClassTemplate objects and writes them out as C# source.
 * GenerateClassTemplates opens a copy of the ontology, parses it from the given root classes and
 * passes the parsed classes to GenerateClassTemplatesFromParsedClassResults, which links templates
 * to their superclasses, derives shared union templates and only then calculates properties.
 * WriteClasses empties both output folders and writes three interfaces per template, plus two
 * classes and a builder for templates that are not interface-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties;
using Cyteza.Kim.KimParsing;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;
using Microsoft.Extensions.Logging;

namespace Cyteza.Kim.KimGenerator
{
    /// <summary>
    /// Cyteza class generator for dotnet
    /// </summary>
    public static class KimClassGenerator
    {
        private static readonly ILogger Logger = LibraryLogging.CreateLogger(nameof(KimClassGenerator));
        
        /// <summary>
        /// Gets called from Python tooling
        /// </summary>
        /// <param name="relativeOntologyPath">relative path to the location of the ontology</param>
        /// <param name="kimRootClasses">Root classes we are interested in</param>
        /// <param name="pathToSaveOntologyCopy">path to the location where we would like to save the ontology copy for debug purposes</param>
        /// <returns></returns>
        public static IEnumerable<ClassTemplate> GenerateClassTemplates(string relativeOntologyPath, IReadOnlyCollection<Iri> kimRootClasses, string pathToSaveOntologyCopy)
        {
            var ontology = CodeGenerator.CreateAndOpenOntologyCopy(relativeOntologyPath, pathToSaveOntologyCopy);
            // Parsing is limited to kimRootClasses, and ToList snapshots the parsed values into
            // the ICollection the next step takes.
            var parsedClassResults = new KimParser(ontology, kimRootClasses);
            return GenerateClassTemplatesFromParsedClassResults(parsedClassResults.ParsedClasses.Values.ToList());
        }

        /// <summary>
        /// Gets called from Python tooling
        /// </summary>
        /// <param name="classes">class templates </param>
        /// <param name="generatedClassesPath">The path for the generated data classes</param>
        /// <param name="generatedBuilderPath">The path for the generated builder classes</param>
        public static void WriteClasses(IEnumerable<ClassTemplate> classes, string generatedClassesPath, string generatedBuilderPath)
        {
            // Both folders are emptied before anything is written, so files from templates that
            // are no longer produced do not remain.
            CodeGenerator.ClearDirectory(generatedClassesPath);
            CodeGenerator.ClearDirectory(generatedBuilderPath);
            // ToList enumerates the templates once up front, so a lazy sequence is not re-run
            // during writing.
            foreach (var c in classes.ToList())
            {
                LogMessages.Writing(Logger,"interface", c.ClassName.QualifiedName.AgnosticName, c.ClassName.UnqualifiedName.AgnosticName);
                CodeGenerator.WriteAgnosticInterface(c, generatedClassesPath);
                LogMessages.Writing(Logger, "interface", c.ClassName.QualifiedName.MutableName, c.ClassName.UnqualifiedName.MutableName);
                CodeGenerator.WriteMutableInterface(c, generatedClassesPath);
                LogMessages.Writing(Logger, "interface", c.ClassName.QualifiedName.ImmutableName, c.ClassName.UnqualifiedName.ImmutableName);
                CodeGenerator.WriteImmutableInterface(c, generatedClassesPath);
                // Interface-only templates stop at the interfaces; the others also get a mutable
                // class, an immutable class and a builder, the builder going to
                // generatedBuilderPath.
                if (!c.IsOnlyInterface)
                {
                    LogMessages.Writing(Logger, "class", c.ClassName.QualifiedName.MutableName, c.ClassName.UnqualifiedName.MutableName);
                    CodeGenerator.WriteMutableClass(c, generatedClassesPath);
                    LogMessages.Writing(Logger, "class", c.ClassName.QualifiedName.ImmutableName, c.ClassName.UnqualifiedName.ImmutableName);
                    CodeGenerator.WriteImmutableClass(c, generatedClassesPath);
                    LogMessages.Writing(Logger, "builder", c.ClassName.QualifiedName.MutableName, c.ClassName.UnqualifiedName.MutableName);
                    CodeGenerator.WriteBuilderForMutable(c, generatedBuilderPath);
                }
            }
        }
        
        /// <summary>
        /// All superclass and union links are attached before CalculateProperties runs on any
        /// template, so each template has its complete set of supertypes when its properties are
        /// calculated.
        /// </summary>
        internal static IEnumerable<ClassTemplate> GenerateClassTemplatesFromParsedClassResults(ICollection<IParsedClassResult> parsedClassResultsList)
        {
            // Template instances, template categories and every Iri in ClassesToExclude are
            // dropped; each remaining parsed class is paired with a new RealClassTemplate so later
            // steps can match on parse data.
            LogMessages.StartGeneration(Logger);
            //Generation
            var tuplesOfRealClasses = parsedClassResultsList
                .Where(c => c is not ParsedTemplateInstance and not ParsedTemplateCategory)
                .Where(c => !ClassesToExclude.Contains(c.ClassIri))
                .Select(c => (cInfo: c, realClass: new RealClassTemplate(c))).ToList();

            foreach (var (cInfo, realClass) in tuplesOfRealClasses)
            {
                // Picks every kept template whose OWL class appears in this class's SuperClasses
                // and registers it through AddSuperClassTemplates; superclasses that were filtered
                // out, such as owl:Thing, are not linked. The full list is scanned per class.
                var subClasses = tuplesOfRealClasses.Where(c => cInfo.SuperClasses.Contains(c.cInfo.OWLClass))
                    .Select(c=>c.realClass);
                foreach (var subClass in subClasses)
                {
                    realClass.AddSuperClassTemplates(subClass);
                }
            }
            
            // Keyed by agnostic unqualified name, so properties on different classes yielding the
            // same union name share one entry.
            var classesToMakeUnionsOf = new Dictionary<string, ClassTemplate>();
            foreach (var (_, realClass) in tuplesOfRealClasses)
            {
                foreach (var property in realClass.PropertiesForClass)
                {
                    var unionedKimInterfacesTypes = property.UnionKimInterfaces.ToList();
                    if (unionedKimInterfacesTypes.Any())
                    {
                        //Generated union classes overlap!!!! => we need a map here, select on the string-property-type?
                        var generated = new GeneratedUnionClassTemplate(unionedKimInterfacesTypes, property.InterfacePropertyType, property.ConcretePropertyType);
                        // If the name was seen before, every kept class that does not yet
                        // implement the union interface and whose Iri is among the members gets
                        // the new union as a supertype; on a name's first appearance this scan
                        // does not run.
                        if (classesToMakeUnionsOf.ContainsKey(generated.ClassName.UnqualifiedName.AgnosticName))
                        {
                            //We have memory of this union, attach it to all classes
                            foreach (var (_, innerRealClass) in tuplesOfRealClasses)
                            {
                                if (!innerRealClass.ImplementedInterfacesForInterface.Any(implementedInterface => implementedInterface.Interface == generated.InterfaceName))
                                {
                                    var declaredIri = innerRealClass.Iri;
                                    // Classes without an Iri are skipped.
                                    if (declaredIri != null && unionedKimInterfacesTypes.Select(t=>t.Iri).Contains(declaredIri.Value))
                                    {
                                        //we found a class that should have participated in the union but did not, let's add this.
                                        innerRealClass.AddSuperClassTemplates(generated);
                                    }
                                }
                            }
                        }
                        // The entry is always replaced, so each name ends up holding the instance
                        // from the last property that produced it.
                        classesToMakeUnionsOf[generated.ClassName.UnqualifiedName.AgnosticName] = generated;
                    }
                }
            }

            // Union templates come after the real classes in the returned list.
            var combinedClasses = tuplesOfRealClasses.Select(c => c.realClass)
                .Concat(classesToMakeUnionsOf.Values).ToList();
            foreach (var c in combinedClasses)
            {
                c.CalculateProperties();
            }

            return combinedClasses;
        }

        /// <summary>
        /// Holds only the OWL 2 Thing Iri, built through the predefined vocabulary and interned
        /// with Iris.GetOrAdd.
        /// </summary>
        private static readonly List<Iri> ClassesToExclude = new List<Iri>
        {
            //We can't overwrite Thing in dotnet! It's already there!
            Iris.GetOrAdd(Vocabularies.Predefined.Vocabularies.Iri<Vocabularies.Predefined.Vocabularies.OWL2>(Vocabularies.Predefined.Vocabularies.OWL2.Thing).ToString())
        };
    }
}
