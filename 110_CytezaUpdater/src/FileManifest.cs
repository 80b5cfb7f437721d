namespace Cyteza.Updater
{
    public class FileManifest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileManifest"/> class.
        /// </summary>
        /// <param name="file">The file.</param>
        public FileManifest(Xsd.Manifest.file file)
        {
            this.sourceLocation = file.source;
            Signature = file.signature;
        }

        /// <summary>
        /// Gets or sets the signature.
        /// </summary>
        /// <value>The signature.</value>
        public string Signature { get; set; }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source
        {
            get { return sourceLocation; }
        }

        /// <summary>
        /// Gets a value that indicates whether transient is affected.
        /// </summary>
        public bool Transient
        {
            get { return transient; }
        }

        /// <summary>
        /// Gets the local machine checksum hash value.
        /// </summary>
        public string Hash
        {
            get { return fileHashValue; }
        }

        /// <summary>
        /// Gets a set of XML attributes, not associated with a schema, in the element node
        /// in the file list section of the manifest.
        /// </summary>
        public System.Xml.XmlAttribute[] Attributes
        {
            get { return otherAttributes; }
        }

        #region private

        /// <summary>
        /// Member variable holds the file source location.
        /// </summary>
        string sourceLocation;

        /// <summary>
        /// Member variable holds value, whether the file is maintained based on a transient path.
        /// </summary>
        bool transient;

        /// <summary>
        /// Member variable holds value, that points to an instance of XMl attributes.
        /// </summary>
        System.Xml.XmlAttribute[] otherAttributes;

        /// <summary>
        /// Member variable holds the file checksum.
        /// </summary>
        string fileHashValue = string.Empty;

        #endregion
    }

}
