/*
 * Shows a configuration dialog over two XML documents, using the dialog service passed in.
 */
using System.Xml;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IEditAddInConfiguration
    {
        bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration, IDialogService dialogService);
    }
}
