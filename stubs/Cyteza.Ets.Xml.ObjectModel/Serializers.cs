/*
 * STAND-IN for the pre-generated XML serializers of the XML object model (the sgen output,
 * Microsoft.Xml.Serialization.GeneratedAssembly): writes and reads a load procedure through the
 * framework's XmlSerializer.
 */
using System.Xml;
using System.Xml.Serialization;
using Cyteza.Ets.Xml.ObjectModel;

namespace Microsoft.Xml.Serialization.GeneratedAssembly
{
    public sealed class LoadProcedureSerializer : XmlSerializer
    {
        public LoadProcedureSerializer() : base(typeof(LoadProcedure))
        {
        }
    }
}
