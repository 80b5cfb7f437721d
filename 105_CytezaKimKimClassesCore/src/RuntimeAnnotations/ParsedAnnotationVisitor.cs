/*
 * Turns parsed ontology annotations into runtime annotation objects by double dispatch: each
 * parsed annotation calls back the Visit overload for its own kind, and that overload builds the
 * matching runtime annotation from the subject IRI, the property IRI and the value. Results are
 * kept in a dictionary keyed by the parsed annotation, so visiting the same annotation twice
 * replaces its entry instead of adding a second one. Callers visit every annotation first and then
 * read RuntimeKimAnnotations, which gives a snapshot of whatever has been collected so far.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations
{
    public class ParsedAnnotationVisitor : IParsedAnnotationVisitor
    {
        /// <summary>
        /// Keyed by the parsed annotation object, so lookups follow that type's own equality; the
        /// value is the runtime annotation built from it.
        /// </summary>
        private readonly Dictionary<IParsedAnnotation, IRuntimeKimAnnotation> runtimeKimAnnotationsForParsedAnnotations;

        public ParsedAnnotationVisitor()
        {
            runtimeKimAnnotationsForParsedAnnotations = new Dictionary<IParsedAnnotation, IRuntimeKimAnnotation>();
        }

        /// <summary>
        /// Copies the values into a new list on every read, so later Visit calls do not change a
        /// collection that was already returned.
        /// </summary>
        public IReadOnlyCollection<IRuntimeKimAnnotation> RuntimeKimAnnotations =>
            runtimeKimAnnotationsForParsedAnnotations.Values.ToList().AsReadOnly();

        public void Visit(IBoolAnnotation annotation)
        {
            // Indexer assignment rather than Add, so revisiting the same annotation overwrites its
            // entry instead of throwing on a duplicate key.
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimBoolAnnotation(
                annotation.SubjectIri, annotation.Property.Iri, 
                annotation.ParsedLiteralValue);
        }

        public void Visit(IDateTimeAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimDateTimeAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.ParsedLiteralValue);
        }

        public void Visit(IDoubleAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimDoubleAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.ParsedLiteralValue);
        }

        public void Visit(IFloatAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimFloatAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.ParsedLiteralValue);
        }

        public void Visit(ILongAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimLongAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.ParsedLiteralValue);
        }

        public void Visit(IStringAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimStringAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.ParsedLiteralValue);
        }

        public void Visit(ITaggedStringAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimLanguageTaggedStringAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
               annotation.ParsedLiteralValue);
        }

        public void Visit(IULongAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimULongAnnotation(
               annotation.SubjectIri, annotation.Property.Iri,
               annotation.ParsedLiteralValue);
        }

        public void Visit(IUriAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimUriAnnotation(
              annotation.SubjectIri, annotation.Property.Iri,
              annotation.ParsedLiteralValue);
        }

        /// <summary>
        /// Fallback for the plain parsed annotation: it passes the raw Value, whereas every typed
        /// overload above passes ParsedLiteralValue.
        /// </summary>
        public void Visit(ParsedAnnotation annotation)
        {
            runtimeKimAnnotationsForParsedAnnotations[annotation] = new RuntimeKimAnnotation(
                annotation.SubjectIri, annotation.Property.Iri,
                annotation.Value);
        }


    }
}
