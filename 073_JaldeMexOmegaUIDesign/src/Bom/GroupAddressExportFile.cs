/*
 * The group addresses of an installation as files the engineering program imports: one row per
 * address with the name the report gives it and the main type of its datapoint. The CSV form is
 * the three-level group address list; the ESF form is the symbol file (name, address, type).
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Bom
{
    public static class GroupAddressExportFile
    {
        /// <summary>
        /// One export per address in address order, from the first group address that has a
        /// function; names by address (an address without a name keeps its text form).
        /// </summary>
        public static List<GroupAddressExport> For(Installation installation, IDictionary<int, string> names) =>
            installation.GetGroupAddresses(false).Where(ga => ga.Function != null).GroupBy(ga => ga.Address).OrderBy(g => g.Key)
                .Select(g => new GroupAddressExport(g.First(), names.TryGetValue(g.Key, out var name) ? name : Welsaria.Omega.Core.Design.Strings.GaToString(g.Key)))
                .ToList();

        public static string ToEtsCsv(IEnumerable<GroupAddressExport> addresses)
        {
            var text = new StringBuilder();
            text.AppendLine("\"Group name\",\"Address\",\"Central\",\"Unfiltered\",\"Description\",\"DatapointType\",\"Security\"");
            foreach (var address in addresses)
                text.AppendLine($"\"{Quote(address.Name)}\",\"{address.X}/{address.Y}/{address.Z}\",\"\",\"\",\"\",\"{address.Dpts}\",\"Auto\"");
            return text.ToString();
        }

        public static string ToEsf(string projectName, IEnumerable<GroupAddressExport> addresses)
        {
            var text = new StringBuilder();
            text.AppendLine(projectName);
            foreach (var address in addresses)
                text.AppendLine($"{address.Name}\t{address.X}/{address.Y}/{address.Z}\t{address.Dpts}\tLow");
            return text.ToString();
        }

        private static string Quote(string text) => (text ?? string.Empty).Replace("\"", "\"\"");
    }
}
