using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    /// <summary>
    /// Published with the view model the shell shows over its screen while a long action runs (a dialog or a
    /// progress view); published with null when that view closes.
    /// </summary>
    public class BusyIndicatorViewModelEvent : CompositePresentationEvent<NotifyPropertyChanged>
    {
    }
}
