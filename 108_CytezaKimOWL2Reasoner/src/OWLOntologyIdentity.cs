/*
 * Represents an OWL ontology's identity as an optional ontology IRI and an optional version IRI,
 * both fixed at construction. The constructor rejects a version without an ontology IRI, so an
 * anonymous identity always has both IRIs null. Three matchers compare a candidate IRI against the
 * ontology IRI, the version IRI, or the document IRI derived from them, and each treats two nulls
 * as a match. Equality and hashing use both IRIs together.
 */
using System;
using System.Collections.Generic;

using Rfc3987 = Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner
{
    public class OWLOntologyIdentity 
        : IOWLOntologyIdentity
    {
        /// <summary>
        /// Throws ArgumentException naming versionIri when only the version is given; (null, null)
        /// and (O, null) are accepted.
        /// </summary>
        public OWLOntologyIdentity( Rfc3987.Iri? ontologyIri, Rfc3987.Iri? versionIri )
        {
            if( ontologyIri is null
                && versionIri != null ) {
                throw new ArgumentException(
                    paramName: nameof( versionIri ),
                    message: "A version IRI can not be specified when the ontology IRI is null."
                    );
            }

            OntologyIRI = ontologyIri;
            VersionIRI = versionIri;
        }
        

        public Rfc3987.Iri? OntologyIRI { get; }

        public Rfc3987.Iri? VersionIRI { get; }


        /// <summary>
        /// Prefers the version: (O, V) gives V, (O, null) gives O, and an anonymous identity gives
        /// null.
        /// </summary>
        public Rfc3987.Iri? DefaultDocumentIRI =>
            VersionIRI ?? OntologyIRI;

        public bool IsAnonymous =>
            OntologyIRI is null;

        public bool IsNamed => !IsAnonymous;


        /// <summary>
        /// Because a null IRI matches a null field, Matches(null) is true for (O, null) through
        /// MatchesVersion but false for (O, V).
        /// </summary>
        public bool Matches( Rfc3987.Iri? iri ) =>
            MatchesOntology( iri )
            || MatchesVersion( iri );
        

        /// <summary>
        /// Compares against DefaultDocumentIRI, so for (O, V) only V matches and O does not.
        /// </summary>
        public bool MatchesDocument( Rfc3987.Iri? iri )
        {
            var a = iri;
            var b = DefaultDocumentIRI;

            if( !( a is null ) ^ !( b is null ) ) return false; // A and B are both non-null or both null

            if( a is null ) return true; // A and B are both null

            return a == b;
        }

        public bool MatchesOntology( Rfc3987.Iri? iri )
        {
            var a = iri;
            var b = OntologyIRI;

            if( !( a is null ) ^ !( b is null ) ) return false; // A and B are both non-null or both null

            if( a is null ) return true; // A and B are both null

            return a == b;
        }

        public bool MatchesVersion( Rfc3987.Iri? iri )
        {
            var a = iri;
            var b = VersionIRI;

            if( !( a is null ) ^ !( b is null ) ) return false; // A and B are both non-null or both null

            if( a is null ) return true; // A and B are both null

            return a == b;
        }


        public bool Equals( IOWLOntologyIdentity other ) =>
            other != null
            && other.OntologyIRI == OntologyIRI
            && other.VersionIRI == VersionIRI;

        public override bool Equals( object obj ) =>
            Equals( obj as IOWLOntologyIdentity );
        
        public override int GetHashCode()
        {
            int hashCode = -1218938680;

            hashCode =
                hashCode * -1521134295
                + EqualityComparer< Rfc3987.Iri? >.Default.GetHashCode( OntologyIRI );

            return hashCode * -1521134295
                + EqualityComparer< Rfc3987.Iri? >.Default.GetHashCode( VersionIRI );
        }

        public override string ToString() =>
            string.Format( "Ontology Identity: {0} {1}", OntologyIRI, VersionIRI );
    }
}
