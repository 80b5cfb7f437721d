/*
 * Holds the toast collection that the toaster window binds to. RemoveToast drops the first entry
 * and does nothing when the collection is empty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Toaster
{
    public class ToasterWindowViewModel : NotifyPropertyChangedBase
    {
        private readonly ObservableCollection<Toast> toasts;

        public ObservableCollection<Toast> Toasts => toasts;

        public ToasterWindowViewModel()
        {
            if (toasts == null)
                toasts = new ObservableCollection<Toast>();
        }

        public void AddToast(Criticity criticity, string description, string title = null)
        {
            var toast = new Toast(criticity, description, title);
            // Removing the first entry before adding keeps at most one toast in the collection, so
            // a new toast replaces the shown one instead of stacking.
            if (toasts.Any())
            {
                toasts.RemoveAt(0);
            }
            toasts.Add(toast);
        }

        public void RemoveToast()
        {
            if (toasts.Any())
            {
                toasts.RemoveAt(0);
            }
        }
    }
}
