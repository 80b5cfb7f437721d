/*
 * Base view model: subclasses implement CleanUp and call OnPropertyChanged with a property name so
 * bound UI refreshes.
 */
using System.ComponentModel;

namespace Welsaria.Omega.Core.Configuration.Ets.App.Ui {
    public abstract class AbstractVM : INotifyPropertyChanged {
        public abstract void CleanUp();
        protected void OnPropertyChanged(string name){
            // The null-conditional call raises nothing when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
