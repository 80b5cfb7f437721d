/*
 * Loads the technical-info worksheet once, at construction, into a lookup from ID to
 * TechnicalInfo, and reports rows that carry data but no ID. Products then resolve their
 * technical-info references through GetFor. There, a null or unknown ID gives null rather than an
 * error.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using OfficeOpenXml;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    public class TechnicalInfoProvider : IInfoProvider<TechnicalInfo>
    {
        private Dictionary<string, TechnicalInfo> _infos = new Dictionary<string, TechnicalInfo>();

        public TechnicalInfoProvider(ExcelPackage excel, IValidationResultReporter reporter)
        {
            Load(excel, reporter);
        }

        private void Load(ExcelPackage excel, IValidationResultReporter reporter)
        {
            var infos = Excel.Sheets.TechnicalInfos;

            var source = excel.Workbook.Worksheets[infos.Name];

            // ToList runs the row query once, so the two passes below work on the same
            // materialized rows.
            var packages = (from row in infos.DataRows
                            select new
                                       {
                                           Id = source.GetValue<string>(row, infos.ID.Cell.Col),
                                           Info = new TechnicalInfo
                                                      {
                                                          Description = source.GetValue<string>(row, infos.Description.Cell.Col),
                                                          Language = source.GetValue<string>(row, infos.Language.Cell.Col),
                                                          Location = source.GetValue<string>(row, infos.File.Cell.Col),
                                                          Version = source.GetValue<string>(row, infos.Version.Cell.Col),
                                                      }
                                       }).ToList();

            // A row without an ID is an error only if some other cell holds a value; a wholly
            // blank row is skipped without a message.
            packages.Where(arg => string.IsNullOrEmpty(arg.Id) &&
                (arg.Info.Description != null || arg.Info.Version != null || arg.Info.Location != null || arg.Info.Language != null)).
                ToList().ForEach(obj => reporter.Error("TechnicalInfo without ID found (Description='{0}'; Location='{1}'; Version={2}; Language={3})",
                                            obj.Info.Description,
                                            obj.Info.Location,
                                            obj.Info.Version,
                                            obj.Info.Language));

            // IDs match exactly and case-sensitively. A repeated ID is reported and the first row
            // with that ID is kept.
            var withId = packages.Where(arg => !string.IsNullOrEmpty(arg.Id)).GroupBy(arg => arg.Id).ToList();
            withId.Where(group => group.Count() > 1).ToList().ForEach(
                group => reporter.Error("TechnicalInfo with duplicate ID found (ID='{0}')", group.Key));
            _infos = withId.ToDictionary(group => group.Key, group => group.First().Info);
        }

        public TechnicalInfo GetFor(string id)
        {
            // TryGetValue throws on a null key, so null is answered before the lookup.
            if (id == null)
                return null;

            TechnicalInfo technicalInfo;

            if (!_infos.TryGetValue(id, out technicalInfo))
            {
                return null;
            }

            return technicalInfo;
        }
    }
}
