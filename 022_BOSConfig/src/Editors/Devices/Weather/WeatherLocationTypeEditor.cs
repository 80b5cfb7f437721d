/*
 * Property-grid editor that opens a modal location dialog and, if the user confirms, has the node
 * host set the weather location from the chosen coordinates.
 */
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.General.Config.Forms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BOSConfig.Editors.Devices.Weather
{
    internal class WeatherLocationTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The grid object must be a SettingsInfoGridAdapter; any other instance makes this
            // cast throw.
            NodeHost host = ((SettingsInfoGridAdapter)context.Instance).Host;

            LocationForm locationForm = new LocationForm(host);

            if (locationForm.ShowDialog() == DialogResult.OK)
            {
                host.CallFunction("SetOpenWeatherLocationIdFromCoords", new object[] { locationForm.Latitude, locationForm.Longitude });
            }
            // The original value is returned unchanged because the location is stored through the
            // host call rather than through the grid value.
            return value;
        }
    }
}
