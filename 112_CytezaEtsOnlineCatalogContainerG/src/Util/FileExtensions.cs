/*
 * Gives one spelling for each file extension the generator handles, each lowercase and without a
 * leading dot. FileInfoExtensions matches against these names after stripping the dot or
 * lowercasing.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util
{
    public static class FileExtensions
    {
        public static string Json
        {
            get { return "json"; }
        }

        public static string Xlsx
        {
            get { return "xlsx"; }
        }

        public static string Xml
        {
            get { return "xml"; }
        }

        public static string Zip
        {
            get { return "zip"; }
        }

        public static string Knxprod
        {
            get { return "knxprod"; }
        }

        public static string Jpg
        {
            get { return "jpg"; }
        }

        public static string Pdf
        {
            get { return "pdf"; }
        }
    }
}
