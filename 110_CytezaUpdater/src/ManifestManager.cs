/*
 * Fetches the main update manifest from a URI, checks it against an embedded schema and a
 * signature, and deserializes it. It then loads each included manifest from a path relative to the
 * main manifest's directory in the same way. A manifest counts as applied when a .appliedmanifest
 * file exists for it under BaseDir\applications\<application id> or when RegistryManager knows its
 * id. Applied manifests are left out, and the main manifest is added after its included ones.
 * CommitUpdate writes that marker file by binary-serializing the manifest, so commits feed later
 * ManifestApplied checks. DownloadFile does the network read and sets the static DownloadRequested
 * flag.
 */
using System.Security.Permissions;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System;
using System.Reflection;
using System.Net;
using System.Net.Cache;
using System.Security.Principal;
using Cyteza.Updater.Utilities;
using System.Collections.Generic;
using System.Globalization;

namespace Cyteza.Updater
{
    public sealed class ManifestManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManifestManager"/> class.
        /// </summary>
        public ManifestManager()
        {}

        /// <summary>
        /// Gets the manifests of the application that are not yet applied.
        /// </summary>
        public MgmtManifestBase[] GetManifests(Uri location, string applicationId)
        {
            // A null or empty id is reported through Logger.LogAndThrowException before any
            // download is attempted.
            if (string.IsNullOrEmpty(applicationId))
            {
                Logger.LogAndThrowException(new ArgumentException(Resource.ResourceManager[Resource.MessageKey.ManifestManagerMustBeValidId], "applicationId"));
            }
 
            return GetValidManifests(location, applicationId);
        }

        /// <summary>
        /// Commits the update.
        /// </summary>
        /// <param name="manifest">The manifest.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void CommitUpdate(MgmtManifestBase manifest)
        {
            // The marker path is BaseDir\applications\<configured
            // ApplicationId>\<ManifestId>.appliedmanifest. It uses the configured id, not one
            // carried by the manifest, and ManifestApplied rebuilds the same path to detect the
            // commit.
            string path = Path.Combine(MgmtFactory.MgmtAppConfiguration.BaseDir, "applications");
            path = Path.Combine(path, MgmtFactory.MgmtAppConfiguration.ApplicationId);
            if (!Directory.Exists(path))
            {
                // The directory is created first because FileStream cannot create missing parent
                // directories and would throw DirectoryNotFoundException.
                Directory.CreateDirectory(path);
            }

            path = Path.Combine(path, manifest.ManifestId.ToString() + ".appliedmanifest");
            try
            {
                using (Stream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    // BinaryFormatter needs the runtime type of the manifest, and everything it
                    // references, to be marked serializable; otherwise Serialize throws
                    // SerializationException, which is passed to the logger below.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(stream, manifest);
                }
            }
            catch (Exception ex)
            {
                Logger.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Gets a value that indicates, whether download was requested.
        /// </summary>
        public static bool DownloadRequested
        {
            // Static and process-wide: DownloadFile sets it to true on every call, and nothing in
            // ManifestManager sets it back to false.
            get;
            set;
        }

        #region Private
        /// <summary>
        /// Validates the manifests, and if they're valid will return an array of valid manifests for the application
        /// identified in the <paramref name="applicationId"/> parameter.
        /// </summary>
        private MgmtManifestBase[] GetValidManifests(Uri location, string applicationId)
        {
            if (location == null)
                Logger.LogAndThrowException(new ArgumentNullException(Resource.ResourceManager[Resource.MessageKey.ManifestManagerGetValidManifestsNullArgumentException, "location"]));

            // Validate and get the master manifest
            Xsd.MainManifest.MainManifest mainXMLManifestInstance = (Xsd.MainManifest.MainManifest)ValidateAndDeserialize(typeof(Xsd.MainManifest.MainManifest), location, "Cyteza.Updater.Xsd.MainManifest.xsd");

            // includedManifests can be null when the main manifest lists none, so the count falls
            // back to 0; the list capacity adds one slot for the main manifest.
            int includedManifestsCount = ( mainXMLManifestInstance.includedManifests != null ) ? mainXMLManifestInstance.includedManifests.Length : 0;

            // put the manifests in a list
            List<MgmtManifestBase> manifests = new List<MgmtManifestBase>(includedManifestsCount + 1);

            // Add the manifest of the master manifest
            MgmtMainManifest mainManifest = new MgmtMainManifest(mainXMLManifestInstance);

            // Check whether master manifest is already applied
            if (mainManifest.ApplicationId.CompareTo(applicationId) == 0 && !ManifestApplied(applicationId, mainManifest.ManifestId) && !IsMainManifestApplied(mainManifest.ManifestId))
            {
                System.Collections.ObjectModel.ReadOnlyCollection<Xsd.MainManifest.manifest> localManifests = mainManifest.IncludedManifests;

                foreach (Xsd.MainManifest.manifest mainManifestLocalManifest in localManifests)
                {
                    try
                    {
                        UriBuilder manifestLocation = new UriBuilder(location);

                        manifestLocation.Path = System.Web.VirtualPathUtility.Combine(
                            System.Web.VirtualPathUtility.GetDirectory(manifestLocation.Path), mainManifestLocalManifest.location);

                        // Validate and retrieve the application manifest
                        Xsd.Manifest.Manifest manifestXMLInstance = (Xsd.Manifest.Manifest)ValidateAndDeserialize(typeof(Xsd.Manifest.Manifest), manifestLocation.Uri, "Cyteza.Updater.Xsd.Manifest.xsd");

                        MgmtManifest manifest = new MgmtManifest(manifestXMLInstance);

                        // check whether manifest is already applied
                        if (String.Compare(mainManifestLocalManifest.manifestId, manifest.ManifestId, true, CultureInfo.InvariantCulture) == 0 && 
                            !ManifestApplied(applicationId, manifest.ManifestId))
                        {
                            manifests.Add(manifest);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on any single included manifest goes to LogAndThrowException,
                        // rather than being skipped so the remaining manifests could still be
                        // processed.
                        Logger.LogAndThrowException(ex);
                    }
                }
                // Add Master manifest
                manifests.Add(mainManifest);
            }

            return manifests.ToArray();
        }

        /// <summary>
        /// The order is download, schema validation, signature check, then deserialization. Only
        /// text that passes both checks reaches the XmlSerializer.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private object ValidateAndDeserialize(Type type, Uri location, string schemaResource)
        {
            object retval = null;

            try
            {
                // Download the file content
                string requestString = DownloadFile(location);

                // Validate the local file to the widest degree
                // 1. Local well-formed XML
                // 2. Local valid to internally set schema
                using (Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(schemaResource))
                {
                    // The downloaded text is validated directly as a string. The resource name
                    // passed in must match an embedded resource exactly, since
                    // GetManifestResourceStream returns null for an unknown name.
                    string xmlInstanceFile = requestString;
                    SchemaValidator customerValidator = new SchemaValidator(xmlInstanceFile, new Stream[] { resourceStream });
                    if (!customerValidator.Validate())
                    {
                        // A schema failure is tagged UpdateState.XMLFileSchemaNotValid, so callers
                        // can tell it apart from a signature failure.
                        Logger.LogAndThrowException(new ApplicationUpdaterException(UpdateState.XMLFileSchemaNotValid, Resource.ResourceManager[Resource.MessageKey.ManifestManagerValidationOfAssemblyManifestFailed, location, schemaResource]));
                    }
                    // Verify signature of the manifest
                    if (!Utility.ValidateSignature(requestString))
                    {
                        // The signature is checked over the same string that is deserialized
                        // below, so the checked text and the parsed text are the same.
                        Logger.LogAndThrowException(new ApplicationUpdaterException(UpdateState.SignatureOfFileNotValid, Resource.ResourceManager[Resource.MessageKey.ManifestManagerFileSignatureFailed, location.AbsolutePath]));
                    }
                    XmlDocument document = new XmlDocument();
                    // A null XmlResolver stops the parser from fetching external DTDs or entities
                    // named in the downloaded text; LoadXml throws XmlException on malformed text.
                    document.XmlResolver = null;
                    document.LoadXml(requestString);

                    XmlSerializer serializer = new XmlSerializer(type);

                    // This XmlTextReader constructor parses the string itself as document content
                    // rather than treating it as a URL, and its resolver is also cleared.
                    XmlTextReader xmlReader = new XmlTextReader(requestString, XmlNodeType.Document, null);
                    xmlReader.XmlResolver = null;
                    retval = serializer.Deserialize(xmlReader);
                }
            }
            // Catch any exceptions raised by the file download, ...
            catch (Exception ex)
            {
                // Failures from every step, including the exceptions raised for schema and
                // signature, end up here and are passed to the logger again.
                Logger.LogAndThrowException(ex);
            }
            return retval;
        }

        /// <summary>
        /// Determines whether the manifest is already applied.
        /// </summary>
        /// <param name="applicationID">The application ID.</param>
        /// <param name="manifestID">The manifest ID.</param>
        private bool ManifestApplied(string applicationID, string manifestID)
        {
            string path = Path.Combine(MgmtFactory.MgmtAppConfiguration.BaseDir, "applications");
            path = Path.Combine(path, applicationID);
            path = Path.Combine(path, manifestID + ".appliedmanifest");

            // The file check is scoped to the application, but the RegistryManager lookup uses
            // only the manifest id, so a registry entry marks the manifest applied for any
            // application.
            bool manifestApplied = (File.Exists(path) || RegistryManager.Current.GetByManifestID(manifestID) != null);

            if (manifestApplied)
            {
                Logger.LogInformation(string.Format("Manifest already applied. ID: {0}", manifestID));
            }
            else 
            {
                Logger.LogInformation(string.Format("Manifest is not yet applied. ID: {0}", manifestID));
            }
            
            return manifestApplied;
        }

        /// <summary>
        /// Determines whether [is main manifest applied] [the specified manifest id].
        /// </summary>
        /// <param name="manifestId">The manifest id.</param>
        /// <returns>
        /// 	<c>true</c> if [is main manifest applied] [the specified manifest id]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsMainManifestApplied(string manifestId)
        {
            // Only the first line of ActualMainManifestId.txt in BaseDir is read. A missing file
            // or an empty first line means the main manifest is not considered applied.
            string actualMainManifestIdStorePath = Path.Combine(MgmtFactory.MgmtAppConfiguration.BaseDir, "ActualMainManifestId.txt");
            if (!File.Exists(actualMainManifestIdStorePath))
                return false;

            // Compare the manifestId with the actualMainManifestId file content  
            using (StreamReader reader = new StreamReader(actualMainManifestIdStorePath))
            {
                string actualMainManifestId = reader.ReadLine();
                // CompareTo is culture-sensitive and case-sensitive, unlike the case-insensitive
                // id comparison used for included manifests.
                if (!string.IsNullOrEmpty(actualMainManifestId) && actualMainManifestId.CompareTo(manifestId) == 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns>The content of the file.</returns>
        public static string DownloadFile(Uri uri)
        {
            // The flag is set before the request is made, so it is true even when the download
            // fails.
            DownloadRequested = true;

            // Instance a web request
            WebRequest webRequest = WebRequest.Create(uri);
            // NoCacheNoStore makes every call go to the server, so a changed manifest is never
            // served from a local cache.
            webRequest.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);

            // The switch value is the local Anonymous constant, so the Anonymous branch runs and
            // the process's default credentials are sent.
            Configuration.AuthenticationType authenticationType = Configuration.AuthenticationType.Anonymous;
            switch (authenticationType)
            {
                case Configuration.AuthenticationType.Integrated:
                    // For integrated authentication, grouping connections by the Windows identity
                    // name keeps authenticated connections from being reused across different
                    // users.
                    webRequest.ConnectionGroupName = WindowsIdentity.GetCurrent().Name;
                    webRequest.Credentials = CredentialCache.DefaultCredentials;
                    break;
                case Configuration.AuthenticationType.Basic:
                    string authType = "Basic";
                    CredentialCache cache = new CredentialCache();
                    // Basic credentials are registered only for this exact URI, and
                    // PreAuthenticate sends the header on the first request instead of waiting for
                    // a 401 challenge.
                    cache.Add(uri, authType, new NetworkCredential(new Configuration.UpdaterConfigurationView().ManifestManager.UserName, new Configuration.UpdaterConfigurationView().ManifestManager.Password));
                    webRequest.Credentials = cache;
                    webRequest.PreAuthenticate = true;
                    break;
                case Configuration.AuthenticationType.Anonymous:
                    webRequest.Credentials = CredentialCache.DefaultCredentials;
                    break;
            }

            string requestString = string.Empty;

            // Perform the network communication.
            using (WebResponse webResponse = webRequest.GetResponse())
            {
                // With byte-order-mark detection on, a BOM in the response picks the encoding;
                // without one the reader uses UTF-8.
                using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), true))
                {
                    requestString = reader.ReadToEnd();
                }
            }
            return requestString;
        }
        #endregion
    }

}
