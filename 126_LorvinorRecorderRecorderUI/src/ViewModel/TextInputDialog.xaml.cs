/*
 * View model that holds a password dialog's entry as an observable SecureString.
 */
using System.Windows;
using System.Security;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class PasswordDialogViewModel : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
{
    [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty] private SecureString _password;
}
