/*
 * A view model that adds no state or behaviour to ViewModelBase.
 */
namespace lanleLor.Base.ViewModels
{
  public class UpdatesLegendViewModel : ViewModelBase
  {
    public UpdatesLegendViewModel()
    {

    }
  }
}
