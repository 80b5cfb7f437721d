using System;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimGenerator.Config
{
    /// <summary>
    /// Configuring the Iri property generation of our classes
    /// </summary>
    public static class IriConfig
    {
        /// <summary>
        /// Implement in the DEB generation
        /// </summary>
        public static readonly Iri IriPropertyIri = Iris.GetOrAdd("http://iot.cyteza.org/_iri");

        /// <summary>
        /// Implement in the DEB generation
        /// </summary>
        public static readonly string IriPropertyName = "_iri";
        
        /// <summary>
        /// gets a new instance to put in defaults.
        /// </summary>
        public static Iri GenerateIriProperty => Iris.GetOrAdd(ValueBase + Guid.NewGuid().ToString());

        /// <summary>
        /// This is the base Iri we have to use because Dotnet doesn't do a proper ?=iri (a question mark directly attached to the iri)
        /// </summary>
        public static string ValueBase => "http://iot.cyteza.org/project#";
    }
}
