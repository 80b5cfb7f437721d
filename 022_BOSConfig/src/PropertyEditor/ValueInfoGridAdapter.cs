using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace BOSConfig.PropertyEditor
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ValueInfoGridAdapter : ICustomTypeDescriptor
    {
        public override string ToString()
        {
            return "";
        }

        private class DictionaryPropertyDescriptor : System.ComponentModel.PropertyDescriptor
        {
            private NodeValueData mValueInfo;
            private ValueInfoGridAdapter mParent;

            internal DictionaryPropertyDescriptor(ValueInfoGridAdapter parent, NodeValueData d, object key)
                : base(key.ToString(), null)
            {
                mParent = parent;
                mValueInfo = d;
            }

            public override System.Type PropertyType
            {
                get { if (mValueInfo != null) return mValueInfo.GetType(); else return typeof(object); }
            }

            public override void SetValue(object component, object value)
            {
                mValueInfo = (NodeValueData)value;
                if (mParent.ValueChanged != null)
                    mParent.ValueChanged(mValueInfo.Name, value);
            }

            public override System.Object GetValue(System.Object component)
            {
                return mValueInfo;
            }

            public override string DisplayName
            {
                get
                {
                    if (!string.IsNullOrEmpty(mValueInfo.DisplayName)) return mValueInfo.DisplayName;
                    return mValueInfo.Name;
                }
            }

            public override string Description
            {
                get
                {
                    return mValueInfo.Description;
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (mValueInfo.ReadOnly);
                }
            }

            public override System.Type ComponentType
            {
                get { return null; }
            }

            public override bool CanResetValue(System.Object component)
            {
                return false;
            }

            public override void ResetValue(System.Object component)
            {
            }

            public override bool ShouldSerializeValue(System.Object component)
            {
                return true;
            }
        }

        public delegate void ValueChangedDelegate(string valueName, object value);
        public event ValueChangedDelegate ValueChanged;

        public NodeHost Host;
        private List<NodeValueData> _dictionary;

        public ValueInfoGridAdapter(List<NodeValueData> d)
        {
            _dictionary = d;
        }

        /// <summary>
        /// Returns the name of the component instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the name of the 
        /// component instance, or null if the component does not have a site.
        /// </returns>
        public string GetComponentName()
        {
            return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returns the event that is the default for the instance
        /// that this method is called on.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.EventDescriptor"/> 
        /// that represents the default event for this object, or a null reference 
        /// (<see langword="Nothing"/> in Visual Basic) if this object does not have events.
        /// </returns>
        public System.ComponentModel.EventDescriptor GetDefaultEvent()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the name of the class for this component instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents 
        /// the class name of this object, or a null reference 
        /// (<see langword="Nothing"/> in Visual Basic) if the class 
        /// name cannot be determined.
        /// </returns>
        public string GetClassName()
        {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        public System.ComponentModel.EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        public System.ComponentModel.TypeConverter GetConverter()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return _dictionary;
        }

        public System.ComponentModel.AttributeCollection GetAttributes()
        {
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        public object GetEditor(System.Type editorBaseType)
        {
            return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            return ((System.ComponentModel.ICustomTypeDescriptor)this).GetProperties(new System.Attribute[] { });
        }

        public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            ArrayList properties = new ArrayList();
            if (_dictionary == null)
                return null;
            foreach (NodeValueData d in _dictionary)
            {
                if (!d.Hidden)
                    properties.Add(new DictionaryPropertyDescriptor(this, d, d.Name));
            }

            // Convert the list of PropertyDescriptors to a collection that the 
            // ICustomTypeDescriptor can use:
            return new System.ComponentModel.PropertyDescriptorCollection((System.ComponentModel.PropertyDescriptor[])(properties.ToArray(typeof(System.ComponentModel.PropertyDescriptor))));

        }

        public void SetDictionary(List<NodeValueData> values)
        {
            _dictionary = values;
        }
    }
}
