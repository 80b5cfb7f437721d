using System.ComponentModel;

namespace Cyteza
{
    /// <summary>
    /// Base of the setup view models: raises PropertyChanged for a property name.
    /// (Built into both setup programs, 035's and 034's.)
    /// </summary>
    public abstract class PropertyNotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
