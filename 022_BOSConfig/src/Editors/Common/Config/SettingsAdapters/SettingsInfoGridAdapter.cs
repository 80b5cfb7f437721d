/*
 * Presents a node's settings list as property-grid rows and writes edits back through the
 * NodeHost. Values are not refreshed before listing. Filter lookups read the host's
 * NodeObject.NodeSettings rather than SettingList. Settings with a ConfigControl never get a grid
 * row. A write validates through ValidatorHelper, stores whatever the host returns, and raises
 * RefreshConfigControl or Refresh once for each filtered setting in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BOSConfig.Validators;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSConfig.Editors.Common.Config.SettingsAdapters {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SettingsInfoGridAdapter : ICustomTypeDescriptor {
        public delegate void RefreshDelegate();
        public delegate void HeightChangedDelegate(int size);
        /// <summary>
        /// Config is copied from the host at construction; ThemePanel is read by
        /// SettingsInfoGridAdapterHelpers.
        /// </summary>
        public IConfig Config { get; set; }
        public NodeHost Host { get; set; }
        public IThemePanel ThemePanel { get; set; }

        /// <summary>
        /// The caller's list is stored as given, so changes the caller makes later are seen here.
        /// </summary>
        public List<NodeSettingData> SettingList;
        
        private int mVisibleCount;
        private int mCategoryCount;

        public event HeightChangedDelegate HeightChanged;

        public override string ToString() {
            return "";
        }
        
        /// <summary>
        /// Implement this event to be notified when the editor set's a value.
        /// </summary>
        public event RefreshDelegate Refresh;

        /// <summary>
        /// Raised for each filtered setting that is edited through a ConfigControl instead of a
        /// grid row.
        /// </summary>
        public event RefreshDelegate RefreshConfigControl;

        /// <summary>
        /// host must be non-null because host.Config is read immediately.
        /// </summary>
        public SettingsInfoGridAdapter(NodeHost host, List<NodeSettingData> d, IThemePanel panel) {
            Host = host;
            Config = host.Config;
            SettingList = d;
            ThemePanel = panel;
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
        public object GetPropertyOwner(PropertyDescriptor pd) {
            return this;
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
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
            return ((ICustomTypeDescriptor) this).GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// Builds the visible rows and recomputes the counts and height on each call; the
        /// attributes argument goes to every descriptor, with a password attribute appended when
        /// needed.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            var properties = new ArrayList();
            var categories = new List<string>();
            mVisibleCount = 0;

            foreach (NodeSettingData d in SettingList) {
                Attribute[] attrs = attributes;
                if (d.PasswordField) {
                    attrs = AddCategory(attributes, new PasswordPropertyTextAttribute(true));
                }
                var pointerdescriptor = new DictionaryPropertyDescriptor(d, d.Name, this, SettingList, attrs);
                // A filtered setting that has a ConfigControl fails this test and also fails the
                // else-if, so no ConfigControl setting ever gets a row.
                if (!string.IsNullOrEmpty(d.FilterPropertyName) && string.IsNullOrEmpty(d.ConfigControl)) {
                    // The controlling value is read from the host's node settings, not from
                    // SettingList.
                    NodeSettingData filterSetting = GetSettingData(Host, d.FilterPropertyName);
                    if (filterSetting?.Value != null) {
                        // Convert.ToInt32 turns the enum into its numeric value: a value of 1
                        // matches a FilterPropertyValue of 1. Non-enum values compare by string.
                        if (filterSetting.Value is Enum enumerable) {
                            if (Convert.ToInt32(enumerable) == (int) d.FilterPropertyValue) {
                                properties.Add(pointerdescriptor);
                            }
                        } else {
                            if (filterSetting.Value.ToString() == d.FilterPropertyValue.ToString()) {
                                properties.Add(pointerdescriptor);
                            }
                        }
                    }
                }
                else if (!d.Hidden && string.IsNullOrEmpty(d.ConfigControl)) {
                    properties.Add(pointerdescriptor);
                }
                // Counts a category only when this setting's row was just added, and each category
                // once.
                if (properties.Count > 0 && properties[properties.Count - 1] == pointerdescriptor && !categories.Contains(d.Category)) {
                    categories.Add(d.Category);
                }
            }
            mVisibleCount = properties.Count;
            mCategoryCount = categories.Count;
            // Example: 4 visible rows in 1 category give (1 + 4) * 16 = 80.
            HeightChanged?.Invoke((mCategoryCount + mVisibleCount) * 16);
            return new PropertyDescriptorCollection((PropertyDescriptor[]) properties.ToArray(typeof(PropertyDescriptor)));
        }
        
        /// <summary>
        /// Searches the given host's node settings by Name and returns the first match, or null.
        /// host.NodeObject must be non-null.
        /// </summary>
        public NodeSettingData GetSettingData(NodeHost host, string name) {
            return host.NodeObject.NodeSettings.FirstOrDefault(si => si.Name == name);
        }

        /// <summary>
        /// Returns a new, longer array and leaves the caller's array unchanged; any attribute can
        /// be appended.
        /// </summary>
        private static Attribute[] AddCategory(Attribute[] attributes, Attribute attrObj) {
            Array.Resize(ref attributes, attributes.Length + 1);
            attributes[attributes.Length - 1] = attrObj;
            return attributes;
        }

        public void RefreshSettings(string propertyName, object value) {
            
        }
        private class DictionaryPropertyDescriptor : PropertyDescriptor {
            private readonly NodeSettingData mSettingInfo;
            private readonly List<NodeSettingData> mList;
            private readonly SettingsInfoGridAdapter mParent;

            internal DictionaryPropertyDescriptor(NodeSettingData d, object key, SettingsInfoGridAdapter parent, List<NodeSettingData> dictionary, Attribute[] attributes)
                : base(key.ToString(), attributes) {
                mSettingInfo = d;
                mList = dictionary;
                mParent = parent;
            }
            
            public override string DisplayName {
                get {
                    if (!string.IsNullOrEmpty(mSettingInfo.DisplayName)) {
                        return mSettingInfo.DisplayName;
                    }
                    return mSettingInfo.Name;
                }
            }

            public override Type PropertyType => mSettingInfo.ValueType;

            /// <summary>
            /// ValidatorHelper can rewrite value through ref, and a false result aborts before
            /// anything is stored or raised.
            /// </summary>
            public override void SetValue(object component, object value) {
                if (!ValidatorHelper.Validate(mSettingInfo.Validator, mParent.Host, ref value))
                    return;
                // The stored value is what SetSetting returns, not the raw input. With no Host
                // nothing is stored, but the refresh events below still fire.
                if (mParent.Host != null) {
                    mSettingInfo.Value = mParent.Host.SetSetting(mSettingInfo.Name, value, false);
                }
                
                // No early exit: two filtered settings without a ConfigControl raise Refresh
                // twice.
                foreach (NodeSettingData d in mList) {
                    if (!string.IsNullOrEmpty(d.FilterPropertyName) && !string.IsNullOrEmpty(d.ConfigControl)) {
                        mParent.RefreshConfigControl?.Invoke();
                    }
                    else if (!string.IsNullOrEmpty(d.FilterPropertyName)) {
                        mParent.Refresh?.Invoke();
                    }
                }
            }

            /// <summary>
            /// Returns the cached Value, which is updated here only by SetValue.
            /// </summary>
            public override object GetValue(object component) {
                return mSettingInfo.Value;
            }
            public override string Description => mSettingInfo.Description;

            public override string Category => mSettingInfo.Category;

            /// <summary>
            /// Uses the setting's own editor if it has one, otherwise the default for PropertyType.
            /// </summary>
            public override object GetEditor(Type editorBaseType) {
                object o = mSettingInfo.GetEditor();
                if (o != null) {
                    return o;
                }
                return base.GetEditor(editorBaseType);
            }

            public override bool IsReadOnly => mSettingInfo.ReadOnly;

            public override Type ComponentType => null;

            public override bool CanResetValue(object component) {
                return false;
            }
            public override void ResetValue(object component) { }
            
            public override bool ShouldSerializeValue(object component) {
                return true;
            }
        }
    }
}
