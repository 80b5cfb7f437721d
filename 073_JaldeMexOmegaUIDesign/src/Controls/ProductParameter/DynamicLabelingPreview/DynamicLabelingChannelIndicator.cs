/*
 * Builds the display state of one line of the device preview from the product's parameters. It
 * picks the parameter keys for the given row number, then fills text, an icon, or a pair of sample
 * temperature readings according to the line's indication type. Everything except the two
 * temperature properties is fixed once the constructor returns. A repeating two-second timer swaps
 * TemperatureValue and TemperatureDescription between the Value1/Description1 and
 * Value2/Description2 pairs, and raises property-change notifications so bound views refresh. The
 * timer keeps firing until Dispose stops it.
 */
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Timers;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingChannelIndicator : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Backing fields for the two properties the timer alternates; they start from the
        /// Value1/Description1 pair set at the end of the constructor.
        /// </summary>
        private string _temperatureValue;
        private string _temperatureDescription;

        /// <summary>
        /// False while the first pair (Value1, Description1) is shown, so the next tick switches to
        /// the second pair; each tick inverts it.
        /// </summary>
        private bool _temperatureAlternationFlag;
        /// <summary>
        /// Raises Elapsed every 2000 ms once started in the constructor; Dispose sets it to null.
        /// </summary>
        private System.Timers.Timer _temperatureAlternationTimer;
        private IDynamicLabelingHelpers dynamicLabelingHelpers;

        /// <summary>
        /// Row height is the total of 320 divided by the row count, using integer division.
        /// </summary>
        public int Height { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Raises PropertyChanged only when the string changes, so a tick that sets an equal value,
        /// such as when Value1 and Value2 are both null, sends no notification.
        /// </summary>
        public string TemperatureValue {
            get { return _temperatureValue; }
            set
            {
                if (_temperatureValue != value)
                {
                    _temperatureValue = value;
                    OnPropertyChanged(nameof(TemperatureValue));
                }
            }
        }

        public string TemperatureDescription
        {
            get { return _temperatureDescription; }
            set
            {
                if (_temperatureDescription != value)
                {
                    _temperatureDescription = value;
                    OnPropertyChanged(nameof(TemperatureDescription));
                }
            }
        }

        /// <summary>
        /// The values are set for TemperatureOnly and TemperatureAndText lines, the descriptions
        /// only for TemperatureAndText; otherwise all four stay null.
        /// </summary>
        public string Description1 { get; private set; }
        public string Description2 { get; private set; }
        public string Value1 { get; private set; }
        public string Value2 { get; private set; }

        public DynamicLabeling.IndicationType IndicationType { get; private set; }
        /// <summary>
        /// Icon, IconColor and IconContentTransform are set only for IconOnly and IconAndText
        /// lines; otherwise they keep null, null and the default point (0, 0).
        /// </summary>
        public byte[] Icon { get; private set; }
        public System.Drawing.Brush IconColor { get; private set; }

        public System.Drawing.Point IconContentTransform { get; private set; }


        /// <summary>
        /// Requires rowCount above zero because Height divides by it: for example, 4 rows give
        /// 320/4 = 80, and 3 rows give 106 after integer division. Row chooses which line's
        /// parameters are read, from 1 to 4.
        /// </summary>
        public DynamicLabelingChannelIndicator(int rowCount, int row, List<BusParameter> parameters, IDynamicLabelingHelpers dynamicLabelingHelpers)
        {
            this.dynamicLabelingHelpers = dynamicLabelingHelpers;
            // Equalize the height of each indicator.
            Height = 320/rowCount;
            Text = null;

            int iconId = 0;
            byte[] icon = new byte[] { };
            DynamicLabeling.IconColor iconColor = DynamicLabeling.IconColor.White;
            string description = string.Empty;
            string description2 = string.Empty;
            DynamicLabeling.TemperatureSource actual_temperature_from = DynamicLabeling.TemperatureSource.Internal;
            string description_of_internal_sensor = string.Empty;
            string description_of_external_sensor = string.Empty;
            // The display unit is shared by all lines, so it is read once outside the row switch;
            // a missing parameter gives 0 from the helper, and that value is cast as is.
            DynamicLabeling.TemperatureDisplayUnits display_unit = (DynamicLabeling.TemperatureDisplayUnits)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Temperature_display_units");

            // Row 1 reads keys without a suffix (its icon id key is plain Icon), while rows 2 to 4
            // add a -lineN suffix; any other row leaves IndicationType at its enum default and all
            // locals at their initial values.
            switch (row)
            {
                case 1:
                    IndicationType = (DynamicLabeling.IndicationType)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Indication_type_of_line_1");
                    iconId = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon");
                    // The icon image comes from the parameter definition found by prefix match on
                    // this key, while iconId above is the parameter's numeric value, used only for
                    // the offset lookup.
                    icon = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "Icon-Line1");
                    iconColor = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_icon_status");
                    description = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_(max_10char.)");
                    description2 = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_setpoint_(max_10char.)");
                    actual_temperature_from = (DynamicLabeling.TemperatureSource)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Actual_temperature_from");
                    description_of_internal_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_internal_sensor_(max_10char.)");
                    description_of_external_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_external_sensor_(max_10char.)");
                    break;
                case 2:
                    IndicationType = (DynamicLabeling.IndicationType)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Indication_type_of_line_2");
                    iconId = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon-line2");
                    icon = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "Icon-Line2");
                    iconColor = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_icon_status-line2");
                    description = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_(max_10char.)-line2");
                    description2 = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_setpoint_(max_10char.)-line2");
                    actual_temperature_from = (DynamicLabeling.TemperatureSource)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Actual_temperature_from-line2");
                    description_of_internal_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_internal_sensor_(max_10char.)-line2");
                    description_of_external_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_external_sensor_(max_10char.)-line2");
                    break;
                case 3:
                    IndicationType = (DynamicLabeling.IndicationType)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Indication_type_of_line_3");
                    iconId = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon-line3");
                    icon = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "Icon-Line3");
                    iconColor = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_icon_status-line3");
                    description = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_(max_10char.)-line3");
                    description2 = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_setpoint_(max_10char.)-line3");
                    actual_temperature_from = (DynamicLabeling.TemperatureSource)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Actual_temperature_from-line3");
                    description_of_internal_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_internal_sensor_(max_10char.)-line3");
                    description_of_external_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_external_sensor_(max_10char.)-line3");
                    break;
                case 4:
                    IndicationType = (DynamicLabeling.IndicationType)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Indication_type_of_line_4");
                    iconId = dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Icon-line4");
                    icon = dynamicLabelingHelpers.GetParamaterIconValue(parameters, "Icon-Line4");
                    iconColor = dynamicLabelingHelpers.GetParamaterIconColorValue(parameters, "Colour_for_icon_status-line4");
                    description = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_(max_10char.)-line4");
                    description2 = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_setpoint_(max_10char.)-line4");
                    actual_temperature_from = (DynamicLabeling.TemperatureSource)dynamicLabelingHelpers.GetParamaterIntValue(parameters, "Actual_temperature_from-line4");
                    description_of_internal_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_internal_sensor_(max_10char.)-line4");
                    description_of_external_sensor = dynamicLabelingHelpers.GetParamaterStringValue(parameters, "Description_of_external_sensor_(max_10char.)-line4");
                    break;
            }

            // For any other indication type, Text stays null from the reset above.
            if (IndicationType == DynamicLabeling.IndicationType.TextOnly || IndicationType == DynamicLabeling.IndicationType.IconAndText)
            {
                Text = description;
            }

            // Fixed sample readings; for a unit other than these two, Value1 and Value2 stay null
            // and no temperature is shown.
            if (IndicationType == DynamicLabeling.IndicationType.TemperatureOnly || IndicationType == DynamicLabeling.IndicationType.TemperatureAndText)
            {
                switch(display_unit)
                {
                    case DynamicLabeling.TemperatureDisplayUnits.Celsius:
                        Value1 = "23.9 °C";
                        Value2 = "25.2 °C";
                        break;
                    case DynamicLabeling.TemperatureDisplayUnits.Fahrenheit:
                       Value1 = "75.0 °F";
                       Value2 = "77.4 °F";
                        break;
                }             
            }

            // Pairs the setpoint description with Value1 and the sensor description with Value2,
            // so a Celsius line alternates between the setpoint text with 23.9 °C and the chosen
            // sensor's text with 25.2 °C. A source other than Internal or External leaves
            // Description2 null.
            if (IndicationType == DynamicLabeling.IndicationType.TemperatureAndText)
            {
                Description1 = description2;

                switch(actual_temperature_from)
                {
                    case DynamicLabeling.TemperatureSource.Internal:
                        Description2 = description_of_internal_sensor;
                        break;
                    case DynamicLabeling.TemperatureSource.External:
                        Description2 = description_of_external_sensor;
                        break;
                }
            }

            
            // The helper turns the colour enum into a brush and the icon id into a fixed offset
            // point.
            if(IndicationType == DynamicLabeling.IndicationType.IconOnly || IndicationType == DynamicLabeling.IndicationType.IconAndText)
            {
                Icon = icon;
                IconColor = dynamicLabelingHelpers.IconColorToBrush(iconColor);
                IconContentTransform = dynamicLabelingHelpers.GetIconContentTransform(iconId);
            }

            // AutoReset keeps the timer firing every 2000 ms until Dispose. No SynchronizingObject
            // is set, so Elapsed is raised on a thread-pool thread, and the property changes in
            // Timer_Elapsed come from that thread.
            _temperatureAlternationTimer = new System.Timers.Timer();
            _temperatureAlternationTimer.Interval = 2000;
            _temperatureAlternationTimer.AutoReset = true;
            _temperatureAlternationTimer.Elapsed += Timer_Elapsed;
            _temperatureAlternationTimer.Start();
            _temperatureAlternationFlag = false;

            // Shows the first pair at once; because the flag is false, the first tick, two seconds
            // after Start, switches to the second pair.
            TemperatureValue = Value1;
            TemperatureDescription = Description1;
        }
        
        /// <summary>
        /// Stops and releases the timer so the ticks end; it must run only once, because a second
        /// call finds the field null and throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            _temperatureAlternationTimer.Stop();
            _temperatureAlternationTimer.Dispose();
            _temperatureAlternationTimer = null;
        }

        /// <summary>
        /// Shows the first pair when the flag is set and the second pair otherwise, then inverts
        /// the flag, which gives the cycle first pair, second pair, first pair in two-second steps.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if(_temperatureAlternationFlag)
            {
                TemperatureValue = Value1;
                TemperatureDescription = Description1;
            }
            else
            {
                TemperatureValue = Value2;
                TemperatureDescription = Description2;
            }

            _temperatureAlternationFlag = !_temperatureAlternationFlag;
        }
    }
}
