/*
 * Base view model for the UI: subclasses implement CleanUp and call OnPropertyChanged with a
 * property name after changing a bound value.
 */
using System.ComponentModel;

namespace Welsaria.Omega.Core.Configuration.Ets.App.Ui
{
  public abstract class AbstractVM : INotifyPropertyChanged
  {
    public abstract void CleanUp();

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string name)
    {
      // Copying the delegate to a local keeps the null check and the call on the same value, even
      // if a handler unsubscribes in between.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
  }
}
