/*
 * Presents a list of NodeFunctionData entries to a PropertyGrid as properties, so that functions
 * can be started from the grid. GetProperties wraps each entry that is not hidden in a
 * DictionaryPropertyDescriptor, whose editor is FunctionRunTypeEditor. That editor asks Host for
 * the function's parameters, collects values through FunctionRunForm and returns them as an object
 * array. When the grid writes the array back through SetValue, the adapter raises FunctionCalled
 * with the function name and the array, so something has to subscribe to FunctionCalled for the
 * function to be run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.PropertyEditor;

[TypeConverter(typeof(ExpandableObjectConverter))]
public class FunctionInfoGridAdapter : ICustomTypeDescriptor
{
    #region Private fields

    /// <summary>
    /// The caller's list is stored by reference and read on each GetProperties call, so later
    /// changes to it appear on the next refresh.
    /// </summary>
    private List<NodeFunctionData> _dictionary;

    #endregion

    #region Public properties

    /// <summary>
    /// Must be set before a property is edited, because FunctionRunTypeEditor reads it from the
    /// grid context's instance to fetch parameters.
    /// </summary>
    public NodeHost Host { get; set; }

    /// <summary>
    /// Returning empty text keeps the grid row of this expandable object blank instead of showing
    /// the type name.
    /// </summary>
    public override string ToString()
    {
        return "";
    }

    #endregion

    #region Public constructors

    public FunctionInfoGridAdapter(List<NodeFunctionData> d)
    {
        _dictionary = d;
    }
    #endregion

    #region Public methods

    public String GetComponentName()
    {
        return TypeDescriptor.GetComponentName(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public String GetClassName()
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
    /// Every descriptor reads and writes against this adapter, whatever component the grid passes
    /// in.
    /// </summary>
    public Object GetPropertyOwner(PropertyDescriptor pd)
    {
        return this;
    }

    public AttributeCollection GetAttributes()
    {
        return TypeDescriptor.GetAttributes(this, true);
    }

    public Object GetEditor(Type editorBaseType)
    {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
        return null;
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
    { return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { }); }

    /// <summary>
    /// The attributes filter is ignored. A null list gives null rather than an empty collection,
    /// entries with Hidden set are left out, and each remaining entry is keyed by its Name.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
        var properties = new ArrayList();
        if (_dictionary==null) return null;
        foreach (var d in _dictionary)
        {
            if(!d.Hidden)
                properties.Add(new DictionaryPropertyDescriptor(this, d, d.Name));
        }
        return new PropertyDescriptorCollection(
            (PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor)));
    }
    #endregion

    #region class DictionaryPropertyDescriptor

    /// <summary>
    /// Exposes one function as a grid property. Its value is the function record itself, and
    /// setting a value means asking for the function to run.
    /// </summary>
    private class DictionaryPropertyDescriptor : PropertyDescriptor
    {
        #region Private fields

        private FunctionInfoGridAdapter mParent;
        private NodeFunctionData function;

        #endregion

        #region Public constructors

        internal DictionaryPropertyDescriptor(FunctionInfoGridAdapter parent, NodeFunctionData d, object key)
            : base(key.ToString(), null)
        {
            mParent = parent;
            function = d;
        }
        #endregion

        #region Public properties

        public override Type PropertyType
        { get { return typeof(object); } }

        public override object GetEditor(Type editorBaseType)
        {
            return new FunctionRunTypeEditor();
        }

        public override string DisplayName
        {
            get
            { 
                // Falls back to Name when DisplayName is null or empty.
                return (!string.IsNullOrEmpty(function.DisplayName)) ? function.DisplayName : function.Name;
            }
        }

        /// <summary>
        /// The component argument is ignored. A null value, which FunctionRunTypeEditor returns on
        /// cancel, raises nothing.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (mParent.FunctionCalled != null && value != null)
                mParent.FunctionCalled(function.Name, value);
        }

        public override object GetValue(object component)
        {
            return function;
        }

        public override String Description
        {
            get
            {
                return function.Description;
            }
        }

        /// <summary>
        /// Must stay writable; otherwise the grid disables the editor button and SetValue is never
        /// reached.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type ComponentType
        {
            get { return null; }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
        #endregion
    }
    #endregion

    #region Public events

    public delegate void FunctionCalledDelegate(string valueName, object value);

    public event FunctionCalledDelegate FunctionCalled;
    #endregion
}

/// <summary>
/// Modal editor that turns a function's parameters into the argument array that
/// DictionaryPropertyDescriptor.SetValue receives.
/// </summary>
public class FunctionRunTypeEditor : UITypeEditor
{
    #region Public methods

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        var lHost = ((FunctionInfoGridAdapter)context.Instance).Host;
        var iConfig = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(context);
        string functionName = ((NodeFunctionInfo) value).Name;

        // With no parameters, an empty array is returned at once without showing a form. Because
        // that array is not null, it still reaches FunctionCalled.
        var lParameters = lHost.GetFunctionParameters(functionName);
        if (lParameters.Length == 0)
            return new object[] { };

        using var lForm = new FunctionRunForm();
        List<object> val=new List<object>();
        foreach (var lParameter in lParameters)
        {
            // Each parameter's Type string is resolved with Type.GetType. Strings start as empty
            // text because string has no parameterless constructor, and other types get
            // Activator's default, such as 0 for int.
            var type = Type.GetType(lParameter.Type);
            object result = new object();
            if (type == typeof(string))
            {
                result = "";
            }
            else
            {
                result = Activator.CreateInstance(type);
            }

            val.Add(result);
        }

        // The val list given to Init is the one converted into the result, so whatever it holds
        // after the dialog becomes the argument list.
        lForm.Init(iConfig, lHost, lParameters, val);
        var rslt = lForm.ShowDialog();
        // Any dialog result other than OK gives null, which SetValue treats as nothing to run.
        if(rslt == DialogResult.OK)
            return val.ToArray();
        else
            return null;
    }
    #endregion

}
