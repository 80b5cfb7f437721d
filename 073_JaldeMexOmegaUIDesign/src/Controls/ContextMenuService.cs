/*
 * Returns a context menu for a channel view model, with one item bound to its connection-codes
 * command and a localized header; any other source gets no menu.
 */
namespace JaldeMex.Omega.UI.Design.Controls
{
   #region using

   using System.Windows;
   using System.Windows.Controls;
   using JaldeMex.Omega.UI.Design.OmegaProduct;
   using JaldeMex.Omega.UI.Design.Resources;

   #endregion

   public static class ContextMenuService
   {
      public static ContextMenu GetContextMenu(object source)
      {
         if (source is ChannelViewModel channel)
         {
            // A new menu is built on every call, so menus are never shared between sources.
            ContextMenu contextMenu = new ContextMenu();
            var item = new MenuItem
            {
               Command = channel.DisplayConnectionCodesCommand,
               Header = Resources_Design.txtMenuConnectionCode
            };

            contextMenu.Items.Add(item);

            return contextMenu;
         }

         // Null is returned for sources that are not channels.
         return null;
      }
   }
}
