/*
 * XmlSerializer classes of an application manifest (schema Cyteza.Updater.Xsd.Manifest.xsd): the
 * files to fetch from a base location and the activation tasks to run.
 */
using System;
using System.Xml.Serialization;

namespace Cyteza.Updater.Xsd.Manifest
{
    [Serializable]
    [XmlRoot("manifest", Namespace = "", IsNullable = false)]
    public class Manifest
    {
        [XmlAttribute]
        public string manifestId;

        [XmlAttribute]
        public string applicationId;

        public files files;

        [XmlArrayItem("task", IsNullable = false)]
        public task[] tasks;
    }

    [Serializable]
    public class files
    {
        [XmlAttribute]
        public string @base;

        [XmlElement("file")]
        public @file[] file;
    }

    [Serializable]
    public class @file
    {
        [XmlAttribute]
        public string source;

        [XmlAttribute]
        public string signature;
    }

    [Serializable]
    public class task
    {
        [XmlAttribute]
        public string type;

        public taskConfig config;
    }

    [Serializable]
    public class taskConfig
    {
        public string installType;

        public string packagePath;

        public string propertyValues;

        public string uiLevel;
    }
}
