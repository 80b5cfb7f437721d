namespace Velvalin.Datatypes
{
    /// <summary>
    /// Kind of state display of a menu entry (the "state" attribute of a menu in project.xml).
    /// </summary>
    public static class StateType
    {
        public const int None = 0;
        /// <summary>On/off colours (color_on, color_off).</summary>
        public const int Onoff = 1;
        /// <summary>Colour by value ranges (value_red ... value_orange).</summary>
        public const int Value = 2;
        /// <summary>Counter (counter_type, counter_color).</summary>
        public const int Int = 3;
        /// <summary>Text of the state object.</summary>
        public const int String = 4;
        /// <summary>Counter with a colour object (color_tag).</summary>
        public const int Color = 5;
    }
}
