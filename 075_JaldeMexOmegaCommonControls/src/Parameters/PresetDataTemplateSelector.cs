/*
 * Gives the "no preset" entry of a preset combo box its own template and every other entry the
 * ordinary preset template.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls.Products;
using JaldeMex.Omega.Common.Controls.Converters;
using Welsaria.Omega.Core.Library.ParameterTypes;
using JaldeMex.Omega.Common.Controls.Resources;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
    public class PresetDataTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        private DataTemplate presetComboBoxItem;
        private DataTemplate noPresetComboBoxItem;
        public DataTemplate PresetComboBoxItem
        {
            get { return presetComboBoxItem; }
            set { presetComboBoxItem = value; }
        }

        public DataTemplate NoPresetComboBoxItem
        {
            get { return noPresetComboBoxItem; }
            set { noPresetComboBoxItem = value; }
        }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only a ComboItem whose Value equals "NoPreset" selects NoPresetComboBoxItem. Null
            // items, non-ComboItem objects and any other value get PresetComboBoxItem.
            if (((item as ComboItem)?.Value == "NoPreset"))
            {
                return NoPresetComboBoxItem;
            }
            else
            {
                return PresetComboBoxItem;
            }
        }
    }
}
