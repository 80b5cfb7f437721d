using System.Collections.ObjectModel;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.GUI
{
    /// <summary>
    /// The entries of the main window's menu; extensions add theirs while a device is connected.
    /// </summary>
    public class MenuItemsManager : IMenuItemsManager
    {
        public ObservableCollection<MenuViewModel> MenuItems { get; } = new ObservableCollection<MenuViewModel>();

        public void Add(MenuViewModel menuViewModel)
        {
            if (!MenuItems.Contains(menuViewModel))
                MenuItems.Add(menuViewModel);
        }

        public void Remove(MenuViewModel menuViewModel)
        {
            MenuItems.Remove(menuViewModel);
        }
    }
}
