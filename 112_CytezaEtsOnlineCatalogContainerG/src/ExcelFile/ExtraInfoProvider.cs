/*
 * Reads the extra-info sheet once, at construction, into a lookup from ID to ExtraInfo
 * (description, file location, version). Product rows then resolve their extra-info reference
 * through GetFor. Rows that hold data but no ID are reported and left out of the lookup. Rows that
 * are entirely blank are ignored without a message.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using OfficeOpenXml;

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Provides extra information for products based on a key, example extra info: product manual
    /// </summary>
    public class ExtraInfoProvider : IInfoProvider<ExtraInfo>
    {
        #region  Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="ExtraInfoProvider" /> class.
        /// </summary>
        /// <param name="excel"> The excel object that contains the sheet that is worked with. </param>
        /// <param name="reporter">Result reporter used to collect errors when validation is executed. </param>
        public ExtraInfoProvider(ExcelPackage excel, IValidationResultReporter reporter)
        {
            // Loading happens in the constructor, so every GetFor call works on a lookup that is
            // already complete.
            Load(excel, reporter);
        }

        #endregion

        #region Fields

        /// <summary>
        ///   Contains all loaded extra info
        /// </summary>
        private Dictionary<string, ExtraInfo> _infos = new Dictionary<string, ExtraInfo>();

        #endregion

        #region IInfoProvider<ExtraInfo> Members

        /// <summary>
        ///   Gets the ExtraInfo data for the given ID.
        /// </summary>
        /// <param name="id">The ID of the info.</param>
        /// <returns>The ExtraInfo, <c>null</c> if no ExtraInfo object with the given ID could be found.</returns>
        public ExtraInfo GetFor(string id)
        {
            // A null id is answered directly, because Dictionary lookups throw
            // ArgumentNullException on a null key.
            if (id == null)
                return null;

            ExtraInfo info;
            // An ID that is not on the sheet gives null; the caller decides whether that is an
            // error.
            if (!_infos.TryGetValue(id, out info)) return null;
            
            return info;
        }

        #endregion

        #region Implementation

        private void Load(ExcelPackage excel, IValidationResultReporter reporter)
        {
            ExtraInfoSheet sheet = Excel.Sheets.ExtraInfos;
            ExcelWorksheet worksheet = excel.Workbook.Worksheets[sheet.Name];

            // Every row in the fixed data-row range is read, including blank ones, and filtered
            // afterwards.
            var infos = (from row in sheet.DataRows
                         select
                             new
                             {
                                 Id = worksheet.GetValue<string>(row, sheet.ID.Cell.Col),
                                 Info =
                                     new ExtraInfo
                                     {
                                         Description = worksheet.GetValue<string>(row, sheet.Description.Cell.Col),
                                         Location = worksheet.GetValue<string>(row, sheet.File.Cell.Col),
                                         Version = worksheet.GetValue<string>(row, sheet.Version.Cell.Col)
                                     }
                             }).ToList();

            // A row counts as data when any of the three fields is non-null. Such a row with an
            // empty ID is reported, using its field values so the user can find it.
            infos.Where(arg => string.IsNullOrEmpty(arg.Id) &&
                               (arg.Info.Description != null || arg.Info.Version != null || arg.Info.Location != null))
                .ToList().ForEach(
                    obj => reporter.Error("ExtraInfo without ID found (Description='{0}'; Location='{1}'; Version={2})",
                                          obj.Info.Description, obj.Info.Location, obj.Info.Version));
            // Only rows with an ID enter the lookup. A repeated ID is reported and the first row
            // with that ID is kept.
            var withId = infos.Where(arg => !string.IsNullOrEmpty(arg.Id)).GroupBy(arg => arg.Id).ToList();
            withId.Where(group => group.Count() > 1).ToList().ForEach(
                group => reporter.Error("ExtraInfo with duplicate ID found (ID='{0}')", group.Key));
            _infos = withId
                .ToDictionary(group => group.Key, group => group.First().Info);
        }

        #endregion

    }
}
