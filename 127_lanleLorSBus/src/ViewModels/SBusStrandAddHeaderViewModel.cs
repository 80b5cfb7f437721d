/*
 * Subclasses the shared strand header, passing both arguments unchanged to the base and overriding
 * only the label.
 */
using lanleLor.SBus.Core;

namespace lanleLor.SBus.ViewModels
{
   public class SBusStrandAddHeaderViewModel : SBusStrandHeaderViewModel
   {
      public SBusStrandAddHeaderViewModel(SBusStrandViewModel strand, ISBusManager manager)
         : base(strand, manager)
      {
      }

      /// <summary>
      /// Returns a constant, so this header's text never depends on the strand passed in.
      /// </summary>
      public override string Header => "+ add";
   }
}
