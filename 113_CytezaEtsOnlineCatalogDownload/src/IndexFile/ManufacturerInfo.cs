/*
 * Holds a manufacturer's name, numeric id and default language as fixed values.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class ManufacturerInfo
    {
        private readonly ushort _id;
        private readonly string _name;
        private readonly string _defaultLanguage;

        public string DefaultLanguage
        {
            get { return _defaultLanguage; }
        }

        public ManufacturerInfo(string name, ushort id, string defaultLanguage)
        {
            _name = name;
            _id = id;
            _defaultLanguage = defaultLanguage;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// IndexFileEntry uses this number as the manufacturer part of its ApplicationIdentifier.
        /// </summary>
        public ushort Id
        {
            get { return _id; }
        }
    }
}
