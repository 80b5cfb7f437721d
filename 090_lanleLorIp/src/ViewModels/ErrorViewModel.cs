/*
 * Holds the text of an error; Message raises no property-change notification.
 */
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
  public class ErrorViewModel : ViewModelBase
  {
    public string Message { get; set; }
  }
}
