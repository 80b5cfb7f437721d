/*
 * Helpers that flatten a bulk upload into flat lists for later processing: products with a
 * picture, the picture paths, the extra and technical documents, and their locations. Results keep
 * product order and are not deduplicated, so a path shared by two products appears twice.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public static class BulkUploadJsonExtensions {
        /// <summary>
        /// Keeps only products whose Picture is non-null; an empty string still counts as a
        /// picture.
        /// </summary>
        public static List<Product> GetAllProductsWithPicture(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.Products.Where(product => product.Picture != null).ToList();
        }
        public static List<string> GetAllPicturePaths(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.GetAllProductsWithPicture().Select(product => product.Picture).ToList();
        }
        /// <summary>
        /// Each product contributes at most one ExtraInfo, so the list is never longer than
        /// Products.
        /// </summary>
        public static List<string> GetAllExtraInfoPaths(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.GetAllExtraInfos().Select(extraInfo => extraInfo.Location).ToList();
        }
        public static List<ExtraInfo> GetAllExtraInfos(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.Products.Select(product => product.ExtraInfo).Where(extraInfo => extraInfo != null).ToList();
        }
        public static List<string> GetAllTechnicalInfoPaths(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.GetAllTechnicalInfos().Select(technicalInfo => technicalInfo.Location).ToList();
        }
        /// <summary>
        /// Product.TechnicalInfos returns an empty array instead of null, so SelectMany is safe for
        /// products without documents.
        /// </summary>
        public static List<TechnicalInfo> GetAllTechnicalInfos(this BulkUploadJson bulkUploadJson) {
            return bulkUploadJson.Products.SelectMany(product => product.TechnicalInfos).Where(info => info != null).ToList();
        }
    }
}
