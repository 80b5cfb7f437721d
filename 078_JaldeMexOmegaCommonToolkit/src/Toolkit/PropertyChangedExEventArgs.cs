/*
 * Property change arguments that also name the type that declares the changed property.
 */
using System;
using System.ComponentModel;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class PropertyChangedExEventArgs : PropertyChangedEventArgs
    {
        public PropertyChangedExEventArgs(string propertyName, Type propertyType) : base(propertyName)
        {
            PropertyType = propertyType;
        }

        public Type PropertyType { get; }
    }
}
