using System.ComponentModel;

namespace Cyteza
{
    /// <summary>
    /// Base of the setup view models: raises PropertyChanged for a property name.
    /// (Built by 034's setup; 035's references it.)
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
