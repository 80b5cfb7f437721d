namespace BOSCommon.Events
{
    /// <summary>A referenced value changed: the node (its path), the value's name and its new value.</summary>
    public delegate void ValueChangedEventHandler(string deviceName, string propertyName, object value);
}
