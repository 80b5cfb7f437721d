/*
 * XmlSerializer classes of AppConfiguration.xml: the updater settings of one application (its id,
 * the local base and temp directories, the server path and main manifest file, polling and
 * downloader).
 */
using System;
using System.Xml.Serialization;

namespace Cyteza.Updater.Xsd.AppConfiguration
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class configuration
    {
        public appUpdater appUpdater;
    }

    [Serializable]
    public class appUpdater
    {
        public UpdaterConfiguration UpdaterConfiguration;
    }

    [Serializable]
    public class UpdaterConfiguration
    {
        public polling polling;

        public downloader downloader;

        public application application;
    }

    [Serializable]
    public class polling
    {
        [XmlAttribute]
        public string value;
    }

    [Serializable]
    public class downloader
    {
        [XmlAttribute]
        public string type;
    }

    [Serializable]
    public class application
    {
        [XmlAttribute]
        public string applicationId;

        public client client;

        public server server;
    }

    [Serializable]
    public class client
    {
        [XmlAttribute]
        public string baseDir;

        [XmlAttribute]
        public string tempDir;
    }

    [Serializable]
    public class server
    {
        [XmlAttribute]
        public string xmlServerPath;

        [XmlAttribute]
        public string xmlFileDir;
    }
}
