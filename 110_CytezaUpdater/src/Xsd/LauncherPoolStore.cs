/*
 * XmlSerializer classes of LauncherPoolStore.xml: the running launchers with their life stamps
 * and the post-processing flag.
 */
using System;
using System.Xml.Serialization;

namespace Cyteza.Updater.Xsd.LauncherPoolStore
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class launcherPoolStore
    {
        [XmlElement("launcherInfo")]
        public launcherInfo[] launcherInfo;

        public postProcessing postProcessing;
    }

    [Serializable]
    public class launcherInfo
    {
        [XmlAttribute]
        public string launcherId;

        [XmlAttribute]
        public string lifeStamp;
    }

    [Serializable]
    public class postProcessing
    {
        [XmlAttribute]
        public bool activated;

        [XmlAttribute]
        public string lifeStamp;
    }
}
