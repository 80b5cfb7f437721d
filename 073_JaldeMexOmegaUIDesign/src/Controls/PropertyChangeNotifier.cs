/*
 * Raises ValueChanged each time a dependency property of an object changes, including attached
 * properties (for example ProductControl.IsSelectable set on a control).
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public sealed class PropertyChangeNotifier : IDisposable
    {
        private readonly DependencyObject source;
        private readonly DependencyPropertyDescriptor descriptor;

        public PropertyChangeNotifier(DependencyObject source, DependencyProperty property)
        {
            this.source = source;
            descriptor = DependencyPropertyDescriptor.FromProperty(property, source.GetType());
            descriptor.AddValueChanged(source, OnValueChanged);
        }

        public event EventHandler ValueChanged;

        public object Value => source.GetValue(descriptor.DependencyProperty);

        public void Dispose() => descriptor.RemoveValueChanged(source, OnValueChanged);

        private void OnValueChanged(object sender, EventArgs e) => ValueChanged?.Invoke(this, e);
    }
}
