/*
 * Declares report services: one writes a report archive for an OmegaProject using a
 * caller-supplied temporary folder, and one maps an Installation's int-keyed group addresses to
 * names.
 */
using System.Collections.Generic;
using JaldeMex.Omega.Services.ProjectManagement;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Bom.Report
{
    public interface IReportCreatorHelper
    {
        void CreateReportZip(OmegaProject project, string tempFolder);
        IDictionary<int, string> GetGroupAddressNames(Installation inst);
    }
}
