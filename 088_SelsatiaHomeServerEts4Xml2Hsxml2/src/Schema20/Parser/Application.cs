/*
 * Holds one application program's identity and version data plus two lookup tables, one for com
 * objects and one for com object references, each keyed by its Id. The Add methods must run before
 * any lookup or before ComObjectReferences is read, because both dictionaries stay null until
 * then. Calling an Add method again replaces that table instead of merging into it, and lookups
 * return null for unknown ids.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System.Collections.Generic;
    using System.Linq;

    internal class Application
    {
        private Dictionary<string, ComObject> _comObjectDictionary;
        private Dictionary<string, ComObjectRef> comObjectRefDictionary;

        public string Id { get; set; }

        public IEnumerable<ComObjectRef> ComObjectReferences => this.comObjectRefDictionary.Values;

        public ushort AppPrgVersion { get; set; }

        public ushort AppPrgDeviceType { get; set; }

        public string AppPrgName { get; set; }

        public void AddComObjects(IEnumerable<ComObject> comObjects)
        {
            // ToDictionary throws ArgumentException if two com objects share an Id.
            this._comObjectDictionary = comObjects.ToDictionary(co => co.Id);
        }

        public void AddComObjectRefs(IEnumerable<ComObjectRef> comObjectRefs)
        {
            this.comObjectRefDictionary = comObjectRefs.ToDictionary(cor => cor.Id);
        }

        public ComObjectRef GetComObjectRef(string comObjectRefId)
        {
            if (this.comObjectRefDictionary.ContainsKey(comObjectRefId))
            {
                return this.comObjectRefDictionary[comObjectRefId];
            }

            return null;
        }

        public ComObject GetComObject(string id)
        {
            if (this._comObjectDictionary.ContainsKey(id))
            {
                return this._comObjectDictionary[id];
            }

            return null;
        }
    }
}
