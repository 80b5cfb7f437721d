// Stand-in for the configurator's plug-in framework (de.cyteza.config_net.data.type): the base of plug-in objects
// that carry a name, links to project objects (kept by grid field ID, see DragDropUtils) and their grid rows.
using System;
using System.Collections.Generic;
using System.Xml;
using de.cyteza.config_framework;
using de.cyteza.config_framework.Core;

namespace de.cyteza.config_net.data.type
{
    public class CBaseItem
    {
        private readonly Dictionary<int, CPluginLink> links = new Dictionary<int, CPluginLink>();

        protected CBaseItem(int type, int instanceID)
        {
            ItemID = type * 10000000 + instanceID * 1000;
            NameField = new CGridFieldStandard(ItemID, CQConfig.FW.Translate("#name"), CQConfig.FW.Translate("#name.info"), this, "Name");
        }

        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>Base of the grid field IDs of this object (one block of IDs per type and instance).</summary>
        public int ItemID { get; private set; }

        /// <summary>Counter of the object's links; each link's field ID is CalculateFieldID of it.</summary>
        public int LinkID { get; set; }

        /// <summary>The object's links by the ID of the grid field that shows them.</summary>
        public Dictionary<int, CPluginLink> Links
        {
            get { return links; }
        }

        public CGridFieldStandard NameField { get; private set; }

        public int CalculateFieldID(int linkID)
        {
            return ItemID + linkID;
        }

        public virtual void AppendFields(CGridFields fields)
        {
            fields.Fields.Add(NameField);
        }

        public virtual void GetLinks(ref List<CPluginLink> links)
        {
            foreach (CPluginLink link in this.links.Values)
            {
                if (link != null)
                {
                    links.Add(link);
                }
            }
        }

        public virtual void LoadData(XmlReader xml)
        {
            string name = xml.GetAttribute("name");
            if (name != null)
            {
                Name = name;
            }
        }

        public virtual void WriteData(XmlWriter xml)
        {
            xml.WriteStartElement("item");
            xml.WriteAttributeString("id", ID.ToString());
            xml.WriteAttributeString("name", Name);
            xml.WriteEndElement();
        }

        /// <summary>An object needs a name.</summary>
        public bool CheckName(List<CPluginErrorItem> errors)
        {
            if (string.IsNullOrEmpty(Name))
            {
                CPluginErrorItem.Log(errors, EPluginErrorMsgType.Error, GetType(), CQConfig.FW.Translate("#item.missingIdentifier"), ID.ToString(), "Name");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Links the object whose ID the attribute holds. An ID the project no longer holds is dropped, unless
        /// keepUnresolved is set (for objects of the quad project, which the host may not have loaded yet).
        /// </summary>
        public static void LoadLink(CPluginLink link, XmlReader xml, string attribute, bool keepUnresolved = false)
        {
            int id;
            int.TryParse(xml.GetAttribute(attribute), out id);
            link.SetID(!keepUnresolved && id > 0 && link.Find(id) == null ? 0 : id);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>An object with one link to a communication object (Tag1).</summary>
    public class CTagItem : CBaseItem
    {
        protected CTagItem(int type, int instanceID)
            : base(type, instanceID)
        {
            Tag1 = new CPluginLinkCObject();
            int key = CalculateFieldID(++LinkID);
            Links[key] = Tag1;
            Tag1Field = new CGridFieldCobject(key, CQConfig.FW.Translate("#tag"), CQConfig.FW.Translate("#tag.info"), this, "Tag1");
        }

        public virtual CPluginLinkCObject Tag1 { get; set; }

        public CGridFieldCobject Tag1Field { get; set; }

        public override void AppendFields(CGridFields fields)
        {
            base.AppendFields(fields);
            if (Tag1Field != null)
            {
                fields.Fields.Add(Tag1Field);
            }
        }

        public override void LoadData(XmlReader xml)
        {
            base.LoadData(xml);
            if (Tag1 != null)
            {
                LoadLink(Tag1, xml, "tag");
            }
        }

        /// <summary>Tag1 must be linked unless its property is marked Validation.Level.LevelAOk.</summary>
        public bool CheckTag(List<CPluginErrorItem> errors)
        {
            Validation validation = (Validation)Attribute.GetCustomAttribute(GetType().GetProperty("Tag1"), typeof(Validation), true);
            if ((validation == null || validation.Value == Validation.Level.Mandatory) && (Tag1 == null || Tag1.ID <= 0))
            {
                CPluginErrorItem.Log(errors, EPluginErrorMsgType.Error, GetType(), CQConfig.FW.Translate("#item.missingTag"), Name, "Tag1");
                return false;
            }
            return true;
        }
    }

    /// <summary>An object shown with an image of the package's "Standard" group.</summary>
    public class CSymbolItem : CBaseItem
    {
        private readonly CGridFieldImages iconField;

        protected CSymbolItem(int type, int instanceID, CPluginImageManager imageManager)
            : base(type, instanceID)
        {
            Icon = new CPluginImage();
            Icon.Init(imageManager, "Standard", string.Empty);
            iconField = new CGridFieldImages(CalculateFieldID(++LinkID), CQConfig.FW.Translate("#symbol"), CQConfig.FW.Translate("#com_symbol"), this, "Icon");
        }

        public CPluginImage Icon { get; set; }

        public override void AppendFields(CGridFields fields)
        {
            base.AppendFields(fields);
            fields.Fields.Add(iconField);
        }

        public override void LoadData(XmlReader xml)
        {
            base.LoadData(xml);
            Icon.SetFile(xml.GetAttribute("icon"));
        }
    }
}
