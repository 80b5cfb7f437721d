/*
 * Exposes a list of NodeFunctionData entries to a property grid as custom properties, one row for
 * each entry whose Hidden flag is false. GetProperties builds a private descriptor for each
 * visible entry. Each descriptor returns the function object itself as its value and offers a
 * FunctionRunTypeEditor. When the editor writes a non-null value back, the descriptor raises
 * FunctionCalled with the entry's Name and stores nothing. Most other ICustomTypeDescriptor
 * members defer to TypeDescriptor's default handling for this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.PropertyEditor;

namespace BOSConfig.Editors.Common.Config.SettingsAdapters {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FunctionInfoGridAdapter : ICustomTypeDescriptor {
        /// <summary>
        /// Signature of FunctionCalled: the function entry's Name, then the value the editor handed
        /// to SetValue.
        /// </summary>
        public delegate void FunctionCalledDelegate(string valueName, object value);
        
        /// <summary>
        /// List of function entries shown as rows; it may be null, and then GetProperties returns
        /// null instead of an empty collection.
        /// </summary>
        private List<NodeFunctionData> _dictionary;

        public event FunctionCalledDelegate FunctionCalled;

        public NodeHost Host { get; set; }

        /// <summary>
        /// Returning an empty string leaves the value cell of the expandable row blank instead of
        /// showing the type name.
        /// </summary>
        public override string ToString() {
            return "";
        }

        public FunctionInfoGridAdapter(List<NodeFunctionData> d) {
            _dictionary = d;
        }

        public String GetComponentName() {
            return TypeDescriptor.GetComponentName(this, true);
        }
        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public String GetClassName() {
            return TypeDescriptor.GetClassName(this, true);
        }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }
        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }
        /// <summary>
        /// Hands the list, not this adapter, to the grid as the owner of each row; the descriptors
        /// ignore their component argument anyway.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            return _dictionary;
        }
        public AttributeCollection GetAttributes() {
            return TypeDescriptor.GetAttributes(this, true);
        }
        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        public PropertyDescriptor GetDefaultProperty() {
            return null;
        }
        /// <summary>
        /// Forwards with an empty attribute array so both overloads run the same loop.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
            return ((ICustomTypeDescriptor) this).GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// The attributes argument is ignored. Rows follow list order with hidden entries skipped,
        /// so three entries whose second is Hidden give two rows.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            ArrayList properties = new ArrayList();
            if (_dictionary == null) {
                return null;
            }
            // Iterate through the dictionary settings and create the PropertyDescriptors
            foreach (NodeFunctionData d in _dictionary) {
                if (!d.Hidden) {
                    properties.Add(new DictionaryPropertyDescriptor(this, d, d.Name));
                }
            }

            // ToArray with an element type yields the typed PropertyDescriptor[] that the
            // collection constructor needs.
            return new PropertyDescriptorCollection((PropertyDescriptor[]) properties.ToArray(typeof(PropertyDescriptor)));
        }

        /// <summary>
        /// One grid row per function entry, named by the key passed in and created with no extra
        /// attributes.
        /// </summary>
        private class DictionaryPropertyDescriptor : PropertyDescriptor {
            private readonly FunctionInfoGridAdapter mParent;
            private readonly NodeFunctionData function;

            internal DictionaryPropertyDescriptor(FunctionInfoGridAdapter parent, NodeFunctionData d, object key):base(key.ToString(), null) {
                mParent = parent;
                function = d;
            }

            /// <summary>
            /// Reports the runtime type of the function object, which can be a derived type, or
            /// null if no entry was given.
            /// </summary>
            public override Type PropertyType {
                get {
                    if (function != null) {
                        return function.GetType();
                    }
                    else {
                        return null;
                    }
                    
                }
            }

            /// <summary>
            /// Ignores the requested editor base type and returns a new FunctionRunTypeEditor on
            /// every call.
            /// </summary>
            public override object GetEditor(Type editorBaseType) {
                return new FunctionRunTypeEditor();
            }

            /// <summary>
            /// Falls back to Name when DisplayName is null or empty.
            /// </summary>
            public override string DisplayName {
                get {
                    if (!string.IsNullOrEmpty(function.DisplayName)) {
                        return function.DisplayName;
                    }
                    return function.Name;
                }
            }

            /// <summary>
            /// Nothing is stored: a write only becomes a FunctionCalled event, and it is dropped
            /// when there is no subscriber or the value is null.
            /// </summary>
            public override void SetValue(object component, object value) {
                if (mParent.FunctionCalled != null && value != null) {
                    mParent.FunctionCalled(function.Name, value);
                }
                    
            }

            public override object GetValue(object component) {
                return function;
            }

            public override string Description {
                get {
                    return function.Description;
                }
            }

            /// <summary>
            /// Must stay writable, because the editor's write-back is the only thing that reaches
            /// SetValue and raises FunctionCalled.
            /// </summary>
            public override bool IsReadOnly => false;

            public override Type ComponentType => null;

            public override bool CanResetValue(object component) {
                return false;
            }

            public override void ResetValue(object component) {
                
            }

            /// <summary>
            /// Reset is unavailable, and the value is never reported as needing serialization.
            /// </summary>
            public override bool ShouldSerializeValue(object component) {
                return false;
            }
        }
    }
}
