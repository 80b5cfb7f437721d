// Stand-in for the configurator's plug-in framework: the rows of the host's property grid. A plug-in binds each row
// to a property of one of its objects; the host shows the property's value and writes what the user enters back
// into that property.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using de.cyteza.config_net.data.type;

namespace de.cyteza.config_framework
{
    /// <summary>The grid the host shows for the selected node or child.</summary>
    public class CGridFields
    {
        private readonly List<CGridField> fields = new List<CGridField>();

        public string HelpTopic { get; set; }

        public string Title { get; set; }

        public List<CGridField> Fields
        {
            get { return fields; }
        }
    }

    /// <summary>One row of the grid, bound to the property <see cref="PropertyName"/> of <see cref="Owner"/>.</summary>
    public abstract class CGridField
    {
        protected CGridField(int id, string caption, string comment, object owner, string propertyName)
        {
            ID = id;
            Caption = caption;
            Owner = owner;
            PropertyName = propertyName;
            Visible = true;
            Enabled = true;
        }

        public int ID { get; private set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public object Owner { get; private set; }

        public string PropertyName { get; private set; }

        /// <summary>Sets the caption from its text key; a link that must be set (Validation.Level.Mandatory on the property holding it) is marked "*".</summary>
        public void Label(string key, string infoKey, object owner, CPluginLink link)
        {
            Caption = CQConfig.FW.Translate(key);
            PropertyInfo property = owner == null ? null : owner.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 0 && ReferenceEquals(p.GetValue(owner, null), link));
            if (property == null)
            {
                return;
            }
            Validation validation = (Validation)Attribute.GetCustomAttribute(property, typeof(Validation));
            if (validation != null && validation.Value == Validation.Level.Mandatory)
            {
                Caption += " *";
            }
        }

        /// <summary>The current value of the bound property.</summary>
        public object GetValue()
        {
            PropertyInfo property = FindProperty();
            return property == null ? null : property.GetValue(Owner, null);
        }

        /// <summary>Takes what the user entered: a link takes the ID of an object it would take as a drop (0 clears it), other properties a value of their type.</summary>
        public virtual void SetText(string text)
        {
            CPluginLink link = GetValue() as CPluginLink;
            if (link != null)
            {
                int id = int.Parse(text, CultureInfo.InvariantCulture);
                if (id > 0 && !link.CanDrop(link.Find(id) as CHsBase))
                {
                    throw new ArgumentException("the link does not take object " + text);
                }
                link.SetID(id);
                return;
            }
            PropertyInfo property = FindProperty();
            if (property == null)
            {
                throw new InvalidOperationException("no property " + PropertyName);
            }
            Type type = property.PropertyType;
            property.SetValue(Owner, type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture), null);
        }

        /// <summary>The value as the grid shows it.</summary>
        public virtual string Text
        {
            get
            {
                object value = GetValue();
                return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        protected void SetValue(object value)
        {
            FindProperty().SetValue(Owner, value, null);
        }

        private PropertyInfo FindProperty()
        {
            if (Owner == null || PropertyName == null)
            {
                return null;
            }
            for (Type type = Owner.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(PropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }
    }

    /// <summary>A titled group of rows.</summary>
    public class CGridFieldGroup : CGridField
    {
        private readonly List<CGridField> fields = new List<CGridField>();

        public CGridFieldGroup(int id, string caption, bool expanded)
            : base(id, caption, null, null, null)
        {
        }

        public List<CGridField> Fields
        {
            get { return fields; }
        }

        public void Add(CGridField field)
        {
            fields.Add(field);
        }

        public override void SetText(string text)
        {
            throw new InvalidOperationException("a group has no value");
        }

        public override string Text
        {
            get { return string.Empty; }
        }
    }

    /// <summary>A text or number the user types.</summary>
    public class CGridFieldStandard : CGridField
    {
        public CGridFieldStandard(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    public class CGridFieldCheckbox : CGridField
    {
        public CGridFieldCheckbox(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    /// <summary>A choice among fixed items; the grid shows each item by its ToString.</summary>
    public class CGridFieldList : CGridField
    {
        public CGridFieldList(int id, string caption, string comment, object[] items, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
            Items = items;
        }

        public object[] Items { get; private set; }

        /// <summary>Selects the item shown as this text, or the item at this index.</summary>
        public override void SetText(string text)
        {
            object item = Items.FirstOrDefault(i => i != null && i.ToString() == text);
            int index;
            if (item == null && int.TryParse(text, out index) && index >= 0 && index < Items.Length)
            {
                item = Items[index];
            }
            if (item == null)
            {
                throw new ArgumentException("not in the list: " + text);
            }
            SetValue(item);
        }
    }

    /// <summary>A link to a communication object.</summary>
    public class CGridFieldCobject : CGridField
    {
        public CGridFieldCobject(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    /// <summary>A link to an archive column.</summary>
    public class CGridFieldArchive : CGridField
    {
        public CGridFieldArchive(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    /// <summary>A link to an archive.</summary>
    public class CGridFieldMsgArchive : CGridField
    {
        public CGridFieldMsgArchive(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    /// <summary>A link to a room of the quad client project.</summary>
    public class CGridFieldQuadClientRoom : CGridField
    {
        public CGridFieldQuadClientRoom(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }
    }

    /// <summary>A link whose action runs outside the grid (a file dialog, another program).</summary>
    public class CGridFieldExternal : CGridField
    {
        public CGridFieldExternal(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }

        /// <summary>What the host does when the user opens the row.</summary>
        public bool Call()
        {
            CPluginLink link = GetValue() as CPluginLink;
            return link != null && link.CallExternalLink();
        }
    }
}
