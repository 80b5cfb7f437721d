/*
 * Presents the settings of an arbitrary object as property-grid rows. The constructor reflects
 * over the public properties of the object's runtime type and wraps each SettingInfo attribute it
 * finds, bound to that object, in a SettingData. GetProperties refreshes every SettingData value
 * and decides which settings are visible, either through a filter rule or through the Hidden and
 * ConfigControl flags. It also counts the distinct categories among visible rows and reports a
 * pixel height through HeightChanged. A write through a descriptor runs an optional validator
 * named by type, stores the value through SettingData, raises Update, and raises Refresh when any
 * setting is filtered so the grid can rebuild its visible rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Validators;

namespace BOSConfig.Editors.Common.Config.SettingsAdapters {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GenericSettingsInfoGridAdapter : ICustomTypeDescriptor {
        public delegate void RefreshDelegate();
        public delegate void HeightChangedDelegate(int size);
        /// <summary>
        /// Row and category counts, assigned only inside GetProperties and used there to compute
        /// the height.
        /// </summary>
        private int mVisibleCount;
        private int mCategoryCount;
        
        public NodeHost Host { get; set; }

        /// <summary>
        /// Receives (categories + visible rows) * 16 after each GetProperties call.
        /// </summary>
        public event HeightChangedDelegate HeightChanged;

        public object SelectedObject { get; set; }

        /// <summary>
        /// One entry per SettingInfo attribute found; GetProperties and GetSettingData both search
        /// it.
        /// </summary>
        public List<SettingData> SettingList;

        public override string ToString() {
            return "";
        }
        /// <summary>
        /// Implement this event to be notified when the editor set's a value.
        /// </summary>
        public event RefreshDelegate Refresh;

        /// <summary>
        /// Implement this event to be notified when the editor changes the underling property.
        /// </summary>
        public event UpdateDelegate Update;

        /// <summary>
        /// Update delegate used to notify someone about a property change
        /// </summary>
        public delegate void UpdateDelegate();
        
        /// <summary>
        /// selectedObject must be non-null because GetType is called on it. A property carrying two
        /// SettingInfo attributes yields two entries. Entry order follows Type.GetProperties, which
        /// .NET does not guarantee.
        /// </summary>
        public GenericSettingsInfoGridAdapter(object selectedObject, NodeHost host) {
            Host = host;
            Type selectedType = selectedObject.GetType();
            var infos = new List<SettingInfoInfo>();

            foreach (PropertyInfo p in selectedType.GetProperties()) {  
                foreach (object o in p.GetCustomAttributes(true)) {
                    // The "as" cast also accepts attributes derived from SettingInfo.
                    SettingInfo attr = o as SettingInfo;
                    if (attr != null) {
                        var nsi = new SettingInfoInfo(p.Name, attr, p);
                        infos.Add(nsi);
                    }
                }
            }

            // Each SettingData keeps the selected object so it can read and write that object's
            // property later.
            SettingList = infos.Select(nsi => new SettingData(nsi, selectedObject)).ToList();
            SelectedObject = selectedObject;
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
        /// The adapter itself is reported as the owner of every row.
        /// </summary>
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
        /// Builds the visible rows on each call and recomputes the counts and height; the
        /// attributes argument is passed on to every descriptor.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            var properties = new ArrayList();
            var categories = new List<string>();
            mVisibleCount = 0;
            // All values are refreshed before the loop because filter checks read other settings'
            // Value; skipping this would compare against stale values.
            foreach (SettingData data in SettingList) {
                data.RefreshValue();
            }
            foreach (SettingData d in SettingList) {
                // The caller's array is shared unless a password attribute is appended, which
                // produces a new array.
                Attribute[] attrs = attributes;
                // PasswordPropertyTextAttribute makes the grid mask the text of this row.
                if (d.PasswordField) {
                    attrs = AddCategory(attributes, new PasswordPropertyTextAttribute(true));
                }
                var pointerdescriptor = new DictionaryPropertyDescriptor(d, d.Name, this, SettingList, attrs);
                // A filtered setting is shown only when its controlling setting's current value
                // matches FilterPropertyValue. Hidden and ConfigControl are not checked on this
                // branch. If the controlling setting is missing or its value is null, the row is
                // left out.
                if (!string.IsNullOrEmpty(d.FilterPropertyName)) {
                    SettingData filterSetting = GetSettingData(d.FilterPropertyName);
                    if (filterSetting?.Value != null) {
                        // Enum values are compared as ints: a controlling enum whose numeric value
                        // is 2 matches a FilterPropertyValue of 2. Other types compare by string,
                        // so true matches "True".
                        if (filterSetting.Value is Enum) {
                            if ((int) filterSetting.Value == (int) d.FilterPropertyValue) {
                                properties.Add(pointerdescriptor);
                            }
                        }
                        else if (filterSetting.Value.ToString() == d.FilterPropertyValue.ToString()) {
                            properties.Add(pointerdescriptor);
                        }
                    }
                }
                else if (!d.Hidden && string.IsNullOrEmpty(d.ConfigControl)) {
                    properties.Add(pointerdescriptor);
                }
                // A category is counted only when this setting's row was just added, and each
                // category only once.
                if (properties.Count > 0 && properties[properties.Count - 1] == pointerdescriptor && !categories.Contains(d.Category)) {
                    categories.Add(d.Category);
                }
            }
            mVisibleCount = properties.Count;
            mCategoryCount = categories.Count;
            // Example: 3 visible rows spread over 2 categories give (2 + 3) * 16 = 80.
            HeightChanged?.Invoke((mCategoryCount + mVisibleCount) * 16);
            return new PropertyDescriptorCollection((PropertyDescriptor[]) properties.ToArray(typeof(PropertyDescriptor)));
        }

        /// <summary>
        /// Returns the first setting with that Name, or null if there is none.
        /// </summary>
        public SettingData GetSettingData(string name) {
            return SettingList.FirstOrDefault(si => si.Name == name);
        }

        /// <summary>
        /// Appends any attribute, not only a category. Array.Resize copies the array into a new
        /// one, so the caller's array is left unchanged.
        /// </summary>
        private static Attribute[] AddCategory(Attribute[] attributes, Attribute attrObj) {
            Array.Resize(ref attributes, attributes.Length + 1);
            attributes[attributes.Length - 1] = attrObj;
            return attributes;
        }

        /// <summary>
        /// One grid row bound to a single SettingData; the full list is kept so SetValue can tell
        /// whether any setting is filtered.
        /// </summary>
        private class DictionaryPropertyDescriptor : PropertyDescriptor {
            private readonly SettingData mSettingInfo;
            private readonly List<SettingData> mList;
            private readonly GenericSettingsInfoGridAdapter mParent;

            internal DictionaryPropertyDescriptor(SettingData d, object key, GenericSettingsInfoGridAdapter parent, List<SettingData> dictionary, Attribute[] attributes)
                : base(key.ToString(), attributes) {
                mSettingInfo = d;
                mList = dictionary;
                mParent = parent;
            }

            public override string DisplayName {
                get {
                    if (!String.IsNullOrEmpty(mSettingInfo.DisplayName)) {
                        return mSettingInfo.DisplayName;
                    }
                    return mSettingInfo.Name;
                }
            }

            /// <summary>
            /// The setting's ValueType determines which converter and default editor the grid uses
            /// for the row.
            /// </summary>
            public override Type PropertyType => mSettingInfo.ValueType;

            /// <summary>
            /// Validator holds a type name. If Type.GetType cannot resolve it, the value is stored
            /// without validation. Activator needs a parameterless constructor.
            /// </summary>
            public override void SetValue(object component, object value) {
                if (!String.IsNullOrEmpty(mSettingInfo.Validator)) {
                    var type = Type.GetType(mSettingInfo.Validator);
                    if (type != null) {
                        var rule = Activator.CreateInstance(type);
                        // An auto-correct type replaces the value. A type that also implements
                        // IValidationAttribute is never validated, because this branch wins.
                        if (rule is IAutoCorrectAttribute validator) {
                            value = validator.GetCorrectedValue(value);
                        }
                        else if (rule is IValidationAttribute attribute && !attribute.Validate(mParent.Host, value)) {
                            // A failed validation shows the validator's message and returns before
                            // storing anything or raising any event.
                            MessageBox.Show(attribute.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                mSettingInfo.SetValue(value);
                mParent.Update?.Invoke();
                // Refresh fires at most once, and only if some setting in the list is filtered,
                // whether or not it depends on this setting.
                foreach (SettingData d in mList) {
                    if (!String.IsNullOrEmpty(d.FilterPropertyName)) {
                        mParent.Refresh?.Invoke();
                        
                        return;
                    }
                }
            }

            /// <summary>
            /// Returns the cached value, which GetProperties refreshes before listing rows.
            /// </summary>
            public override object GetValue(object component) {
                return mSettingInfo.Value;
            }
            public override string Description => mSettingInfo.Description;

            public override string Category => mSettingInfo.Category;

            /// <summary>
            /// Uses the editor supplied by the setting, if any, and otherwise falls back to the
            /// grid's default for PropertyType.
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
            
            /// <summary>
            /// Always reported as serializable, unlike the function adapter.
            /// </summary>
            public override bool ShouldSerializeValue(object component) {
                return true;
            }
        }    
    }
}
