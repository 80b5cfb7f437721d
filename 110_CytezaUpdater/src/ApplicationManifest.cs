/*
 * Wraps an application element from the main manifest. The constructor only stores that element.
 * ApplicationId returns a private field, and Location gets or sets a private field. The start
 * command and parameters return empty strings, and Any and Attributes return null.
 */
namespace Cyteza.Updater
{

    public class ApplicationManifest
    {
        public ApplicationManifest(Cyteza.Updater.Xsd.MainManifest.application application)
        {
            manifestOfApplicationToUpdate = application;
        }

        public string ApplicationId { get { return applicationId; } }

        public string StartCommand { get { return string.Empty; } }

        public string StartParameters { get { return string.Empty; } }

        public string Location { get { return applicationUpdateLocation; } set { applicationUpdateLocation = value; } }

        public System.Xml.XmlElement Any { get { return null; } }

        public System.Xml.XmlAttribute[] Attributes { get { return null; } }

        private Cyteza.Updater.Xsd.MainManifest.application manifestOfApplicationToUpdate = null;

        private string applicationId;

        private string applicationUpdateLocation;
    }

}
