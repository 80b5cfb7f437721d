using System.Collections.Generic;
using System.Windows;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    /// <summary>
    /// Defines the interface inherited by ETS integrated plugins.
    /// This interface contains IEts4AddIn methods list and Version 2 methods list.
    /// </summary>
    [Properties.PublicAPI]
    public interface IEts4AddInV2 : IEts4AddIn
    {
        /// <summary>
        /// Gets sidebar properties control.
        /// </summary>
        /// <param name="selectedObjects">Selected objects.</param>
        /// <returns>Sidebar control.</returns>
        FrameworkElement GetSidebarProperties(IEnumerable<object> selectedObjects);
    }
}
