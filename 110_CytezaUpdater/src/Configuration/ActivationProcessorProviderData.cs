/*
 * Wraps a manifest task object and exposes its type name and its config's install type, package
 * path, property values and UI level as read-only strings, each read from the wrapped task on
 * every access. Nothing is copied at construction, so the properties reflect the task as it stands
 * when read.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyteza.Updater.Configuration
{
    public class ActivationProcessorProviderData
    {
        private Cyteza.Updater.Xsd.Manifest.task data;

        public ActivationProcessorProviderData(Cyteza.Updater.Xsd.Manifest.task data)
        {
            this.data = data;
        }

        /// <summary>
        /// The name argument is not stored; this constructor keeps only the task, as the other one
        /// does.
        /// </summary>
        public ActivationProcessorProviderData(string name, Cyteza.Updater.Xsd.Manifest.task data)
        {
            this.data = data;
        }

        #region Properties

        /// <summary>
        /// The type attribute of the activationprocessor element.
        /// </summary>
        [XmlAttribute("type")]
        public string TypeName
        {
            get { return data.type; }
        }

        public string InstallType
        {
            // Reading data.config throws a NullReferenceException if the task or its config is
            // null; the next three properties share this rule.
            get { return data.config.installType.ToString(); }
        }

        public string PackagePath
        {
            get { return data.config.packagePath.ToString(); }
        }

        public string PropertyValues
        {
            get { return data.config.propertyValues.ToString(); }
        }

        public string UiLevel
        {
            get { return data.config.uiLevel.ToString(); }
        }

        /// <summary>
        /// Returns the wrapped task itself, letting callers reach fields these string properties
        /// don't surface.
        /// </summary>
        public Cyteza.Updater.Xsd.Manifest.task Data
        {
            get { return data; }
        }


        /// <summary>
        /// Any additional attributes that may be defined on the element
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttributes
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
