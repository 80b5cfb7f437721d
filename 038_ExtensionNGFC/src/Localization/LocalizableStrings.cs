using System;
using System.Windows;

namespace Extension.NGFC.Localization
{
    internal static class LocalizableStrings
    {
        #region Internal

        internal static readonly ResourceDictionary Messages = new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/Extension.NGFC;component/Localization/LocalizableStrings.xaml", UriKind.RelativeOrAbsolute)
        };

        #endregion
    }
}
