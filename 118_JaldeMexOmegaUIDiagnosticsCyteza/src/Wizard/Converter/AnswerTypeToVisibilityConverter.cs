/*
 * Maps a step's answer type to the visibility of one answer button, whose name arrives as the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Converter
{
    public class AnswerTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fallback
            if (value == null)
                return Visibility.Collapsed;

            // Unboxing cast: a value that is not an AnswerType throws InvalidCastException rather
            // than falling back.
            AnswerType answerType = (AnswerType)value;

            // Fallback
            if (parameter == null)
                return Visibility.Collapsed;

            // The parameter must be a string; any other type throws here.
            string param = (string)parameter;

            // Names are compared case-sensitively. For example, YesNo with parameter "No" gives
            // Visible, while YesNo with "Ok" or "no" gives Collapsed; unlisted answer types always
            // collapse.
            switch (answerType)
            {
                case AnswerType.Next:
                    return  param == "Next" ? Visibility.Visible : Visibility.Collapsed;
                case AnswerType.YesNo:
                    return param == "Yes" || param == "No" ? Visibility.Visible : Visibility.Collapsed;
                case AnswerType.Ok:
                    return param == "Ok" ? Visibility.Visible : Visibility.Collapsed;
                case AnswerType.ProgBusTools:
                    return param == "Prog" || param == "Bus" ? Visibility.Visible : Visibility.Collapsed;
                case AnswerType.Triggered:
                    return param == "Triggered" ? Visibility.Visible : Visibility.Collapsed;
                default:
                    return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
