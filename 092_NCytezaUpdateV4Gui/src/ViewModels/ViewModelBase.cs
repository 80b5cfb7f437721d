using CommunityToolkit.Mvvm.ComponentModel;

namespace NCytezaUpdateV4Gui.ViewModels
{
    public abstract class ViewModelBase : ObservableObject
    {
    }
}
