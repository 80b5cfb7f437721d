/*
 * Chooses the template for a product parameter entry from the runtime type of its InputParam. The
 * four candidate templates are set through the public properties, usually from XAML. Check inputs
 * get the check-box template and combo inputs get the combo template. Text inputs in image format
 * get the image template, and everything else falls back to the range template. A property left
 * unset makes SelectTemplate return null for that case.
 */
using JaldeMex.Omega.Common.Controls.Converters;
using Welsaria.Omega.Core.Library.ParameterTypes;
using System;
using System.Windows;
using System.Windows.Controls;
using DataFormat = Welsaria.Omega.Core.Library.ParameterTypes.DataFormat;


namespace JaldeMex.Omega.Common.Controls.Parameters
{
    public class ParametreDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate deviceParametersComboTemplate;
        private DataTemplate deviceParametersCheckBoxTemplate;
        private DataTemplate deviceParametersRangeTemplate;
        private DataTemplate deviceParametersImageTemplate;

        public DataTemplate DeviceParametersComboTemplate
        {
            get { return deviceParametersComboTemplate; }
            set { deviceParametersComboTemplate = value; }
        }

        public DataTemplate DeviceParametersCheckBoxTemplate
        {
            get { return deviceParametersCheckBoxTemplate; }
            set { deviceParametersCheckBoxTemplate = value; }
        }

        public DataTemplate DeviceParametersRangeTemplate
        {
            get { return deviceParametersRangeTemplate; }
            set { deviceParametersRangeTemplate = value; }
        }

        public DataTemplate DeviceParametersImageTemplate
        {
            get { return deviceParametersImageTemplate; }
            set { deviceParametersImageTemplate = value; }
        }

        /// <summary>
        /// The checks run in order: CheckInput, then ComboInput, then TextInput. Because "is" also
        /// matches derived types, a subclass of CheckInput always gets the check-box template. A
        /// null InputParam fails every type test and gets the range template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ProductParameters p = item as ProductParameters;

            // Any item that is not a ProductParameters, including null, throws instead of falling
            // back to a default template.
            if (p == null)
            {
                throw new ArgumentException("item");
            }
            if (p.InputParam is CheckInput)
            {
                return DeviceParametersCheckBoxTemplate;
            }
            else if (p.InputParam is ComboInput)
            {
                return DeviceParametersComboTemplate;
            }
            else
            {
                TextInput inputParam = p.InputParam as TextInput;
                if (inputParam != null)
                {
                    if (inputParam.Format == DataFormat.Image)
                    {
                        return DeviceParametersImageTemplate;
                    }
                    else
                    {
                        return DeviceParametersRangeTemplate;
                    }
                }
                else
                {
                    return DeviceParametersRangeTemplate;
                }

            }
        }
    }
}
