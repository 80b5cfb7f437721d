using System;
using System.Collections.Generic;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimGenerator.Config
{
    /// <summary>
    /// Configuring the Additional properties generation of our classes
    /// </summary>
    public class AdditionalPropertiesConfig
    {
        /// <summary>
        /// The generated proxy supports properties that aren't defined in KIM.
        /// For example, the configuration applications uses _CO-required, which requires us to add a <see cref="System.Collections.Generic.Dictionary{String, T}"/>.
        /// So we use a fixed name to be able to identify this-- this it is `_additionalProperties
        /// </summary>
        public static readonly Iri AdditionalPropertiesPropertyIri = Iris.GetOrAdd("http://iot.cyteza.org/_additionalProperties");

        /// <summary>
        /// Implement in the DEB generation
        /// </summary>
        public static readonly string AdditionalPropertiesPropertyName = "_additionalProperties";
    }
}
