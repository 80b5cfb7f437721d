/*
 * Routed event arguments that carry the clicked channel view model along with the routed event and
 * its source.
 */
namespace JaldeMex.Omega.UI.Design.Controls
{
   #region using

   using JaldeMex.Omega.UI.Design.OmegaProduct;
   using System.Windows;

   #endregion

   public class ChannelClickedEventArgs : RoutedEventArgs
   {
      #region constructor

      /// <summary>
      /// Internal, so only this assembly can raise the event with these arguments.
      /// </summary>
      internal ChannelClickedEventArgs(ChannelViewModel channel, object source, RoutedEvent routedEvent):
         base(routedEvent, source)
      {
         this.Channel = channel;
      }

      #endregion

      #region attributes

      /// <summary>
      /// Set only by the constructor.
      /// </summary>
      public ChannelViewModel Channel { get; private set; }

      #endregion
   }
}
