/*
 * Exposes a list of SettingData entries to a Windows Forms PropertyGrid by implementing
 * ICustomTypeDescriptor, so each setting appears as its own grid property in place of the
 * adapter's real members. The adapter is built either from a NodeHost with a ready-made list or
 * from a theme control, whose settings are looked up by its assembly-qualified type name.
 * GetProperties decides which settings are visible and wraps each one in a nested
 * DictionaryPropertyDescriptor, which reads and writes the SettingData directly. After a write,
 * the descriptor may call Refresh, which raises ValueChanged so listeners can rebuild the grid
 * when a filtered setting's visibility could change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BOSCommon.Node.Attributes;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.Node.Settings;
using BOSCommon.Object.Attributes;

namespace BOSConfig.Editors.Common.Config.SettingsAdapters
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ControlSettingsInfoGridAdapter : ICustomTypeDescriptor
    {
        public IConfig Config { get; set; }
        public NodeHost Host { get; set; }
        public Type ObjectType;
        public bool UpdateHost;
        public List<SettingData> SettingList;
        public object Object { get; set; }
        public IThemePanel ThemePanel { get; set; }
        /// <summary>
        /// Returns an empty string so the collapsed row that ExpandableObjectConverter shows
        /// carries no summary text.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
        public delegate void ValueChangedDelegate();

        /// <summary>
        /// Raised only through Refresh, after a value is written while some setting in the list has
        /// a filter property.
        /// </summary>
        public event ValueChangedDelegate ValueChanged;

        /// <summary>
        /// Takes the config from the host, so host must not be null; the list is kept by reference,
        /// so edits made through the grid change these same SettingData objects.
        /// </summary>
        public ControlSettingsInfoGridAdapter(NodeHost host, List<SettingData> d, Type type, object themeObject, IThemePanel panel)
        {
            Config = host.Config;
            Host = host;
            ObjectType = type;
            SettingList = d;
            Object = themeObject;
            ThemePanel = panel;
        }

        /// <summary>
        /// Leaves Host, ObjectType and ThemePanel unset, so GetProperties never applies template
        /// hiding and validators receive a null host.
        /// </summary>
        public ControlSettingsInfoGridAdapter(IConfig config, IThemeControl themeObject)
        {
            Config = config;
            // Looks up type info by a string of the form "FullName, AssemblyName", e.g.
            // "Ns.Button, MyLib", and builds one SettingData per node setting, bound to the theme
            // control.
            var types = NamespaceBrowser.GetControlTypeInfo(themeObject.GetType().FullName + ", " + themeObject.GetType().Assembly.GetName().Name);

            var sloatsList = types.NodeSettings;
            List<SettingData> myList = new List<SettingData>();

            foreach (SettingInfoInfo setting in sloatsList)
            {
                SettingData data = new SettingData(setting, themeObject);
                myList.Add(data);
            }
            SettingList = myList;
            Object = themeObject;
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        /// <summary>
        /// Every descriptor reads from its own SettingData, so the adapter itself is reported as
        /// the owner of all properties.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        /// <summary>
        /// No default property, so the grid preselects none.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }
        /// <summary>
        /// Passes an empty array rather than null, because AddCategory reads the array's Length for
        /// password settings.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var hide = false;

            // When the host's node object type is one of these two template types, only
            // template-settable settings and the Image setting are shown.
            if (Host != null)
            {
                hide = Host.NodeObjectType == "DorroFen.Template.ControlTemplate, DorroFen" ||
                       Host.NodeObjectType == "DorroFen.Template.ControlType, DorroFen";
            }

            ArrayList properties = new ArrayList();
            foreach (SettingData d in SettingList)
            {
                var nativeAttributes = attributes;

                // Password settings get a PasswordPropertyTextAttribute so the grid masks their
                // text.
                if (d.PasswordField)
                {
                    nativeAttributes = AddCategory(attributes, new PasswordPropertyTextAttribute(true));
                }

                DictionaryPropertyDescriptor propDesc = new DictionaryPropertyDescriptor(d, d.Name, this, SettingList, nativeAttributes);
                if (hide)
                {
                    if (!d.TemplateSettable && d.Name != "Image")
                    {
                        continue;
                    }
                }
                else
                {
                    // For a value-data control with AutoStyle on and a template attached,
                    // template-settable settings are left out of the grid.
                    if (Object is IValueDataControl ctrl)
                    {
                        if (ctrl.AutoStyle && d.TemplateSettable && ctrl.HasTemplate)
                            continue;
                    }
                }

                // A filtered setting is shown only when the named property of Object, read by
                // reflection, has the same string form as FilterPropertyValue; e.g. a filter
                // Mode="Text" shows it when Object.Mode prints "Text" and hides it for "Image". If
                // Object has no such property, the setting is not shown.
                if (!string.IsNullOrEmpty(d.FilterPropertyName) && !d.Hidden)
                {
                    var type = Object.GetType();
                    var p = type.GetProperty(d.FilterPropertyName);
                    if (p != null)
                    {
                        var value = p.GetValue(Object, null).ToString() == d.FilterPropertyValue.ToString();
                        if (value)
                            properties.Add(propDesc);
                    }
                }
                else if (!d.Hidden)
                {
                    // Unfiltered visible settings are shown only when they name no ConfigControl.
                    if (string.IsNullOrEmpty(d.ConfigControl))
                        properties.Add(propDesc);
                }
            }

            return new PropertyDescriptorCollection(
                (PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor)));
        }
        /// <summary>
        /// Array.Resize allocates a new array and rebinds only the local parameter, so the caller's
        /// array stays unchanged and the new attribute is appended at the end, e.g. two attributes
        /// become three.
        /// </summary>
        static Attribute[] AddCategory(Attribute[] attributes, Attribute attrObj)
        {
            Array.Resize(ref attributes, attributes.Length + 1);
            attributes[attributes.Length - 1] = attrObj;
            return attributes;
        }


        /// <summary>
        /// Called by descriptors after a write, so subscribers can rebuild the property list.
        /// </summary>
        private void Refresh()
        {

            ValueChanged?.Invoke();
        }

        /// <summary>
        /// Bridges one SettingData to the grid: name, display name, type, category, editor and
        /// read-only state all come from the setting, and the component argument the grid passes is
        /// ignored.
        /// </summary>
        class DictionaryPropertyDescriptor : PropertyDescriptor
        {
            readonly SettingData mSettingInfo;
            readonly List<SettingData> mList;
            readonly ControlSettingsInfoGridAdapter mParent;

            /// <summary>
            /// The key's string form becomes the descriptor name; the list and parent are kept for
            /// the refresh check after writes.
            /// </summary>
            internal DictionaryPropertyDescriptor(SettingData d, object key, ControlSettingsInfoGridAdapter parent, List<SettingData> dictionary, Attribute[] attributes) : base(key.ToString(), attributes)
            {
                mSettingInfo = d;
                mList = dictionary;
                mParent = parent;
            }

            public override string DisplayName
            {
                get
                {
                    // Falls back to the setting's Name when no display name is set.
                    if (!string.IsNullOrEmpty(mSettingInfo.DisplayName))
                        return mSettingInfo.DisplayName;

                    return mSettingInfo.Name;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    if (mSettingInfo == null)
                        return null;

                    // The three System.Drawing types are matched by exact string and returned
                    // directly; any other type name goes through Type.GetType, which yields null
                    // when the type is not found, and any exception also yields null.
                    if (mSettingInfo.Type == "System.Drawing.Color, System.Drawing")
                    {
                        return typeof(System.Drawing.Color);
                    }
                    if (mSettingInfo.Type == "System.Drawing.Point, System.Drawing")
                    {
                        return typeof(System.Drawing.Point);
                    }
                    if (mSettingInfo.Type == "System.Drawing.Size, System.Drawing")
                    {
                        return typeof(System.Drawing.Size);
                    }
                    
                    try
                    {
                        return Type.GetType(mSettingInfo.Type);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }

            public override void SetValue(object component, object value)
            {
                // When a validator type is named, a new instance is created on each write; an
                // auto-correct validator may replace the value first, then a validation validator
                // checks it against the parent's host. A failed check shows the message and leaves
                // the setting unchanged.
                if (!string.IsNullOrEmpty(mSettingInfo.Validator))
                {
                    object validator = Activator.CreateInstance(Type.GetType(mSettingInfo.Validator));
                    if (validator is Validators.IAutoCorrectAttribute autoCorrect)
                    {
                        value = autoCorrect.GetCorrectedValue(value);
                    }
                    if (validator is Validators.IValidationAttribute attrib)
                    {
                        if (!attrib.Validate(mParent.Host, value))
                        {
                            MessageBox.Show(attrib.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                // A null value is never stored.
                if (value != null)
                    mSettingInfo.SetValue(value);

                // If any setting in the list has a filter, a single Refresh is raised so
                // visibility that depends on Object's properties can be recomputed; otherwise no
                // event fires.
                foreach (SettingData d in mList)
                {
                    if (!string.IsNullOrEmpty(d.FilterPropertyName))
                    {
                        mParent.Refresh();
                        return;
                    }
                }
            }

            public override object GetValue(object component)
            {
                return mSettingInfo.Value;
            }

            public override string Description
            {
                get
                {
                    return mSettingInfo.Description;
                }
            }


            public override string Category
            {
                get
                {
                    return mSettingInfo.Category;
                }
            }

            /// <summary>
            /// Uses the setting's own editor when it has one, otherwise the default editor for the
            /// property type.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                object edit = mSettingInfo.GetEditor();
                if (edit != null)
                    return edit;
                return base.GetEditor(editorBaseType);
            }

            public override bool IsReadOnly
            {
                get { return mSettingInfo.ReadOnly; }
            }

            public override Type ComponentType
            {
                get { return null; }
            }

            /// <summary>
            /// Reset is not offered, and ResetValue does nothing.
            /// </summary>
            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            /// <summary>
            /// Always true, so the grid treats every value as non-default and shows it in bold.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                return true;
            }
        }
    }
}
