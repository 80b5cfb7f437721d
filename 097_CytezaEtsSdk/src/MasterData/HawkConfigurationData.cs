/*
 * Exposes the configuration data of one mask version read-only: as the raw string, as an
 * XmlDocument, and with its legacy version number. Every property reads straight from the wrapped
 * ObjectModel object through TypedDeagleObject, so nothing is cached here.
 */
using System.Xml;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Sdk.MasterData
    {
    /// <summary>
    /// Stores HAWK specific configuration data.
    /// </summary>
    public sealed class HawkConfigurationData : DomObject
        {
        internal HawkConfigurationData (ObjectModel.MasterData.HawkConfigurationData deagleObject, 
            DomObject parent, DomCollection parentCollection) : base (deagleObject, parent, parentCollection)
            {
            }

        internal ObjectModel.MasterData.HawkConfigurationData TypedDeagleObject
            {
            // Casts on each call and throws InvalidCastException if the wrapped object is of
            // another type.
            get { return (ObjectModel.MasterData.HawkConfigurationData)DeagleObject; }
            }

        /// <summary>
        /// Gets the raw configuration data.
        /// </summary>
        public string ConfigurationData
            {
            get { return TypedDeagleObject.ConfigurationData; }
            }

        /// <summary>
        /// Gets the configuration data.
        /// </summary>
        public XmlDocument ConfigurationDataXml
            {
            get { return TypedDeagleObject.ConfigurationDataXml; }
            }

        /// <summary>
        /// Gets the legacy version.
        /// </summary>
        public uint LegacyVersion
            {
            get { return TypedDeagleObject.LegacyVersion; }
            }

        /// <summary>
        /// Gets the parent mask version.
        /// </summary>
        public MasterData.MaskVersion Parent
            {
            // Throws InvalidCastException when the parent passed at construction is not a
            // MaskVersion.
            get { return (MasterData.MaskVersion) ParentInternal; }
            }
        }
    }
