/*
 * XmlSerializer classes of the main manifest (schema Cyteza.Updater.Xsd.MainManifest.xsd): the
 * application it updates and the application manifests it includes, each by id and location
 * relative to the main manifest.
 */
using System;
using System.Xml.Serialization;

namespace Cyteza.Updater.Xsd.MainManifest
{
    [Serializable]
    [XmlRoot("mainManifest", Namespace = "", IsNullable = false)]
    public class MainManifest
    {
        [XmlAttribute]
        public string manifestId;

        public application application;

        [XmlArrayItem("manifest", IsNullable = false)]
        public manifest[] includedManifests;
    }

    [Serializable]
    public class application
    {
        [XmlAttribute]
        public string applicationId;

        [XmlAttribute]
        public string location;
    }

    [Serializable]
    public class manifest
    {
        [XmlAttribute]
        public string manifestId;

        [XmlAttribute]
        public string location;
    }
}
