/*
 * Wraps the host's initialization context as a contract for the add-in, and reads each property
 * from the host view when it is accessed.
 */
using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using System.Xml;

namespace Cyteza.Ets.Sdk.AddIns.HostSideAdapters
{
    public class InitializationContextAdapter : ContractBase, IInitializationContext
    {
        private readonly HostViews.IInitializationContext _view;

        public InitializationContextAdapter(HostViews.IInitializationContext view)
        {
            _view = view;
        }

        public object Project => _view.Project;

        public Common.Resources.IEtsResources Resources => _view.Resources;

        public XmlDocument Configuration => _view.Configuration;

        public XmlDocument UserConfiguration => _view.UserConfiguration;

        /// <summary>
        /// Each read builds a new HostNotificationAdapter over the same view, so two reads never
        /// return the same instance.
        /// </summary>
        public IHostNotification HostNotification => new HostNotificationAdapter(_view);

        public string AddinId => _view.AddinId;
    }
}
