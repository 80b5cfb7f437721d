// Stand-in for VisualHint SmartPropertyGrid (commercial, not served): the grid, built on the
// framework's PropertyGrid; only the members the quad client config editor uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyGrid : System.Windows.Forms.PropertyGrid
    {
        private readonly List<PropertyEnumerator> items = new List<PropertyEnumerator>();

        public class PropertyChangedEventArgs : EventArgs
        {
            public PropertyChangedEventArgs(PropertyEnumerator propertyEnum) { PropertyEnum = propertyEnum; }

            public PropertyEnumerator PropertyEnum { get; private set; }
        }

        public event EventHandler<PropertyButtonClickedEventArgs> PropertyButtonClicked;

        public NavigationKeyModes NavigationKeyMode { get; set; }

        public bool CommentsVisibility
        {
            get { return HelpVisible; }
            set { HelpVisible = value; }
        }

        public void Clear()
        {
            items.Clear();
            SelectedObject = null;
        }

        public PropertyEnumerator AppendRootCategory(int id, string name)
        {
            return Append(new PropertyEnumerator(new Property(id, name, null, null, null), null));
        }

        public PropertyEnumerator AppendProperty(PropertyEnumerator parent, int id, string name, object target, string propertyName, string comment)
        {
            return Append(new PropertyEnumerator(new Property(id, name, target, propertyName, comment), parent));
        }

        public void EnableProperty(PropertyEnumerator propEnum, bool enable)
        {
            propEnum.Property.Enabled = enable;
            Refresh();
        }

        public PropertyFeel GetRegisteredFeel(string name)
        {
            return new PropertyFeel(name);
        }

        public PropertyEnumerator FindProperty(int id)
        {
            return items.FirstOrDefault(i => i.Property.Target != null && i.Property.Id == id) ?? new PropertyEnumerator(null, null);
        }

        public void SelectProperty(PropertyEnumerator propEnum)
        {
            var item = FindGridItem(propEnum);
            if (item != null) SelectedGridItem = item;
        }

        public void SelectAndFocusProperty(PropertyEnumerator propEnum, bool focusLabel)
        {
            SelectProperty(propEnum);
            Focus();
        }

        protected virtual void OnDisplayedValuesNeeded(DisplayedValuesNeededEventArgs args) { }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) { }

        protected virtual void OnPropertyButtonClicked(PropertyButtonClickedEventArgs args)
        {
            PropertyButtonClicked?.Invoke(this, args);
        }

        protected override void OnPropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);
            var descriptor = e.ChangedItem?.PropertyDescriptor as ItemDescriptor;
            if (descriptor != null) OnPropertyChanged(new PropertyChangedEventArgs(descriptor.Item));
        }

        private PropertyEnumerator Append(PropertyEnumerator item)
        {
            items.Add(item);
            SelectedObject = new View(this);
            return item;
        }

        private System.Windows.Forms.GridItem FindGridItem(PropertyEnumerator propEnum)
        {
            var root = SelectedGridItem;
            while (root != null && root.Parent != null) root = root.Parent;
            return root == null ? null : Walk(root).FirstOrDefault(g =>
                propEnum.Property.Target == null
                    ? g.GridItemType == System.Windows.Forms.GridItemType.Category && g.Label == propEnum.Property.Name
                    : (g.PropertyDescriptor as ItemDescriptor)?.Item == propEnum);
        }

        private static IEnumerable<System.Windows.Forms.GridItem> Walk(System.Windows.Forms.GridItem item)
        {
            yield return item;
            foreach (System.Windows.Forms.GridItem child in item.GridItems)
                foreach (var g in Walk(child)) yield return g;
        }

        /// <summary>The object shown by the framework grid: one descriptor per appended property.</summary>
        private sealed class View : ICustomTypeDescriptor
        {
            private readonly PropertyGrid grid;

            public View(PropertyGrid grid) { this.grid = grid; }

            public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }

            public PropertyDescriptorCollection GetProperties()
            {
                return new PropertyDescriptorCollection(grid.items.Where(i => i.Property.Target != null)
                    .Select(i => (PropertyDescriptor)new ItemDescriptor(grid, i)).ToArray());
            }

            public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
            public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
            public string GetClassName() { return null; }
            public string GetComponentName() { return null; }
            public TypeConverter GetConverter() { return new TypeConverter(); }
            public EventDescriptor GetDefaultEvent() { return null; }
            public PropertyDescriptor GetDefaultProperty() { return null; }
            public object GetEditor(Type editorBaseType) { return null; }
            public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
            public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        }

        /// <summary>Binds one appended property to the target's real property.</summary>
        private sealed class ItemDescriptor : PropertyDescriptor
        {
            private readonly PropertyGrid grid;
            private readonly PropertyDescriptor inner;

            public ItemDescriptor(PropertyGrid grid, PropertyEnumerator item)
                : base("p" + item.Property.Id, null)
            {
                this.grid = grid;
                Item = item;
                inner = TypeDescriptor.GetProperties(item.Property.Target)[item.Property.PropertyName];
            }

            public PropertyEnumerator Item { get; private set; }

            private string FeelName { get { return Item.Property.Feel?.Name; } }

            public override string DisplayName { get { return Item.Property.Name; } }
            public override string Category { get { return Item.Parent?.Property.Name; } }
            public override string Description { get { return Item.Property.Comment; } }
            public override Type ComponentType { get { return typeof(View); } }
            public override Type PropertyType { get { return inner.PropertyType; } }
            public override bool IsReadOnly { get { return !Item.Property.Enabled || inner.IsReadOnly; } }

            public override AttributeCollection Attributes
            {
                get
                {
                    return Item.Property.Look is PropertyPasswordLook
                        ? AttributeCollection.FromExisting(inner.Attributes, PasswordPropertyTextAttribute.Yes)
                        : inner.Attributes;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    if (FeelName == "list") return new ListConverter(this);
                    if (FeelName == "checkbox") return new BooleanConverter();
                    return inner.Converter;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return FeelName == "editbutton" ? new ButtonEditor(this) : inner.GetEditor(editorBaseType);
            }

            public override object GetValue(object component) { return inner.GetValue(Item.Property.Target); }
            public override void SetValue(object component, object value) { inner.SetValue(Item.Property.Target, value); }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            internal object[] DisplayedValues()
            {
                var args = new DisplayedValuesNeededEventArgs(Item);
                grid.OnDisplayedValuesNeeded(args);
                return args.DisplayedValues ?? new object[0];
            }

            internal object ClickButton()
            {
                grid.OnPropertyButtonClicked(new PropertyButtonClickedEventArgs(Item));
                return inner.GetValue(Item.Property.Target);
            }
        }

        /// <summary>"list" feel: the values handed in by OnDisplayedValuesNeeded, shown by their text.</summary>
        private sealed class ListConverter : TypeConverter
        {
            private readonly ItemDescriptor descriptor;

            public ListConverter(ItemDescriptor descriptor) { this.descriptor = descriptor; }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(descriptor.DisplayedValues());
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return descriptor.DisplayedValues().FirstOrDefault(v => v.ToString() == (string)value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                return destinationType == typeof(string) ? (value?.ToString() ?? string.Empty) : base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>"editbutton" feel: the button raises PropertyButtonClicked.</summary>
        private sealed class ButtonEditor : UITypeEditor
        {
            private readonly ItemDescriptor descriptor;

            public ButtonEditor(ItemDescriptor descriptor) { this.descriptor = descriptor; }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                return descriptor.ClickButton();
            }
        }
    }
}
