/*
 * Base for page view models: each page supplies a name, an icon and a title.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public abstract class PageViewModel : ObservableRecipient
{
    public abstract string Name { get; }
    public abstract ImageSource Icon { get; }
    public abstract string Title { get; }
}
