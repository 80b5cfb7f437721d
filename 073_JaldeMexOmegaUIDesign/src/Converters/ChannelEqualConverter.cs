/*
 * Multi-value binding converter that tells whether two bound values are the same channel view
 * model; converting back is not supported.
 */
namespace JaldeMex.Omega.UI.Design.Converters
{
   #region using

   using System;
   using System.Globalization;
   using System.Windows.Data;
   using JaldeMex.Omega.UI.Design.OmegaProduct;

   #endregion

   public class ChannelEqualConverter : IMultiValueConverter
   {
      #region Interface IMultiValueConverter

      public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // Anything other than exactly two non-null values gives false.
         if (value == null || value.Length != 2 || value[0] == null || value[1] == null)
         {
            return false;
         }

         // A value that is not a ChannelViewModel gives false.
         var v0 = value[0] as ChannelViewModel;
         var v1 = value[1] as ChannelViewModel;
         if (v0 == null || v1 == null)
         {
            return false;
         }

         // For class instances, == compares references unless ChannelViewModel overloads it.
         return v0 == v1;
      }

      public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      #endregion
   }
}
