/*
 * STAND-IN for the property-grid attributes of Extended.Wpf.Toolkit (Xceed), which no registry here
 * serves: a property names the type that lists its choices (IItemsSource), and the list pairs each
 * value with its display name.
 */
using System;
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    public interface IItemsSource
    {
        ItemCollection GetValues();
    }

    public class Item
    {
        public object Value { get; set; }
        public string DisplayName { get; set; }
    }

    public class ItemCollection : List<Item>
    {
        public void Add(object value) => Add(value, value?.ToString());

        public void Add(object value, string displayName) => Add(new Item { Value = value, DisplayName = displayName });
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ItemsSourceAttribute : Attribute
    {
        public ItemsSourceAttribute(Type type)
        {
            if (!typeof(IItemsSource).IsAssignableFrom(type))
                throw new ArgumentException("Type must implement IItemsSource", nameof(type));
            Type = type;
        }

        public Type Type { get; }
    }
}
