/*
 * Holds configuration read from an XML interface description, plus per-device slot data used when
 * generating logic output. HSLogicCPInterfaceData.ReadXml walks the document once and hands each
 * child element of the root to a subtree reader. Connections become ConfiguredSlot entries, each
 * transform element becomes four per-colour HSCPTransformation entries, and any other element goes
 * to the ReadMoreXml hook, which the TW subclass uses to collect HSLogicParameter entries. The
 * device-data classes start from a template's generated slots with id 0, so GetSlotID only returns
 * real ids after GenerateSlotIDs or SetIDOfSlot has run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using de.cyteza.config_lib;
using Quad = Velvalin.Datatypes;

namespace Velvalin.OutputFiles
{
    /// <summary>
    /// Splits a dotted identifier into an element part and an attribute part; GetAttributeList
    /// groups connections by the element part.
    /// </summary>
    public class HSLogicConnection
    {
        public string ID;
        public string Element;
        public string Attribute;
        public string Value;
        public HSLogicConnection(string id)
        {
            ID = id;
            // Only the first two dot-separated segments are kept, so "a.b.c" gives Element "a" and
            // Attribute "b". With no dot, index 1 throws and the catch leaves Element holding the
            // whole id and Attribute null; a null id leaves both null.
            try {
                Element = id.Split('.')[0];
                Attribute = id.Split('.')[1];
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// A template slot name paired with its numeric id; the id starts at 0 and is set later through
    /// HSLogicDeviceData.
    /// </summary>
    public class GeneratedSlot
    {
        public long id;
        public string name;
        public GeneratedSlot(long id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }
    /// <summary>
    /// Logic and slot attribute values taken from a node element; either may be null when that
    /// attribute is absent.
    /// </summary>
    public class ConfiguredSlot
    {
        public string logic_node;
        public string slot_id;
        public ConfiguredSlot(string logic, string slot)
        {
            logic_node = logic;
            slot_id = slot;
        }
    }

    /// <summary>
    /// Base for parsed interface descriptions; the constructor creates both lists so callers and
    /// subclasses can add to them without null checks.
    /// </summary>
    public abstract class HSLogicInterfaceData
    {
        public string id = "";
        public List<ConfiguredSlot> configured_slots;
        public List<HSLogicConnection> ConnectionList;
        /// <summary>
        /// Filled from the co_min and co_max attributes; stays 0 when an attribute is missing or
        /// not a number, because TryParse writes 0 on failure.
        /// </summary>
        public long ko_min;
        public long ko_max;
        public HSLogicInterfaceData()
        {
            ConnectionList = new List<HSLogicConnection>();
            configured_slots = new List<ConfiguredSlot>();
        }
        public abstract void ReadXml(XmlReader xml);

        /// <summary>
        /// Returns the Attribute of every connection whose Element equals the argument, in list
        /// order with duplicates kept; returns an empty list when nothing matches.
        /// </summary>
        public List<string> GetAttributeList(string element)
        {
            List<string> attributes = new List<string>();
            foreach (var ele in this.ConnectionList)
            {
                if (ele.Element == element)
                {
                    attributes.Add(ele.Attribute);
                }
            }
            return attributes;
        }
    }

    public class HSLogicCPInterfaceData : HSLogicInterfaceData
    {
        public string TemplateID;
        public string ID;
        public string cyteza_red;
        public string cyteza_red_rmo;
        public string par_transform_selection;

        /// <summary>
        /// Each entry is one colour of one transform id; GetFormulaIn and GetFormulaOut filter
        /// these lists by id.
        /// </summary>
        List<HSCPTransformation> transformList_in;
        List<HSCPTransformation> transformList_out;
        public HSLogicCPInterfaceData()
        {
            transformList_in = new List<HSCPTransformation>();
            transformList_out = new List<HSCPTransformation>();
        }
        public override void ReadXml(XmlReader xml)
        {
            xml.MoveToContent();//Used to skip <?xml version="1.0" encoding="UTF-8" ?>
            if (xml.HasAttributes)// Read the <interface> Terms
            {
                this.id = xml.GetAttribute("id", null);
                long.TryParse(xml.GetAttribute("co_min", null), out this.ko_min);
                long.TryParse(xml.GetAttribute("co_max", null), out this.ko_max);
            }
            // Each child element is read through ReadSubtree. Disposing that reader leaves the
            // outer reader on the child's end tag, so the next Read moves to the following sibling
            // instead of descending into the child's content.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "connections":
                                using ( var subtree = xml.ReadSubtree())
                                {
                                    this.readConnections(subtree);
                                }
                                break;
                            case "transform":
                                using ( var subtree = xml.ReadSubtree())
                                {
                                    this.readTransformations(subtree);
                                }
                                break;

                            // Unrecognised elements go to the ReadMoreXml hook; the name comes
                            // from the outer reader, which still sits on the element's start tag.
                            default:
                                using (var subtree = xml.ReadSubtree())
                                {
                                    ReadMoreXml(xml.Name, subtree);
                                }
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Hook for subclasses; the base ignores the subtree it is given.
        /// </summary>
        protected virtual void ReadMoreXml(string elementName, XmlReader xml)
        {
        }
        /// <summary>
        /// The subtree reader starts on the transform element itself, so its selection attribute is
        /// stored before the loop visits the descendants.
        /// </summary>
        private void readTransformations(XmlReader xml)
        {
            int index = 0;
            xml.MoveToContent();//Used to skip <?xml version="1.0" encoding="UTF-8" ?>
            if (xml.HasAttributes)
            {
                this.par_transform_selection = xml.GetAttribute("selection", null);
            }
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "transform_in":
                                // index is shared across elements, and a missing or non-numeric id
                                // sets it to 0. Example: a transform_in with id "2" and only a red
                                // attribute adds four entries with id 2, where green, blue and
                                // white have null formulas.
                                int.TryParse(xml.GetAttribute("id", null), out index);
                                transformList_in.Add(new HSCPTransformation(index, "red", xml.GetAttribute("red", null)));
                                transformList_in.Add(new HSCPTransformation(index, "green", xml.GetAttribute("green", null)));
                                transformList_in.Add(new HSCPTransformation(index, "blue", xml.GetAttribute("blue", null)));
                                transformList_in.Add(new HSCPTransformation(index, "white", xml.GetAttribute("white", null)));
                                break;
                            case "transform_out":
                                int.TryParse(xml.GetAttribute("id", null), out index);
                                transformList_out.Add(new HSCPTransformation(index, "red", xml.GetAttribute("red", null)));
                                transformList_out.Add(new HSCPTransformation(index, "green", xml.GetAttribute("green", null)));
                                transformList_out.Add(new HSCPTransformation(index, "blue", xml.GetAttribute("blue", null)));
                                transformList_out.Add(new HSCPTransformation(index, "white", xml.GetAttribute("white", null)));
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Every node element at any depth inside connections adds a ConfiguredSlot; all other
        /// elements are skipped.
        /// </summary>
        private void readConnections(XmlReader xml)
        {
            xml.MoveToContent();//Used to skip <?xml version="1.0" encoding="UTF-8" ?>
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "node":
                                this.configured_slots.Add(new ConfiguredSlot(xml.GetAttribute("logic"), xml.GetAttribute("slot")));
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Returns the input-direction entries with a matching id, in read order; one transform_in
        /// yields red, green, blue, white. Returns an empty list for an unknown id.
        /// </summary>
        public List<HSCPTransformation> GetFormulaIn(int id)
        {
            List<HSCPTransformation> formula = new List<HSCPTransformation>();
            foreach (var item in this.transformList_in)
            {
                if (item.id == id)
                {
                    formula.Add(item);
                }
            }
            return formula;
        }
        /// <summary>
        /// Same as GetFormulaIn, but over the transform_out entries.
        /// </summary>
        public List<HSCPTransformation> GetFormulaOut(int id)
        {
            List<HSCPTransformation> formula = new List<HSCPTransformation>();
            foreach (var item in this.transformList_out)
            {
                if (item.id == id)
                {
                    formula.Add(item);
                }
            }
            return formula;
        }
    }

    /// <summary>
    /// Adds logic parameter parsing through the ReadMoreXml hook; the base reader handles every
    /// other element.
    /// </summary>
    public sealed class HSLogicTWInterfaceData : HSLogicCPInterfaceData
    {
        List<HSLogicParameter> parameters;

        public HSLogicTWInterfaceData()
        {
            parameters = new List<HSLogicParameter>();
        }
        protected override void ReadMoreXml(string elementName, XmlReader xml)
        {
            switch (elementName)
            {
                case "logic_parameters":
                    readParameters(xml);
                    break;
            }
        }
        /// <summary>
        /// Each logic_parameter element in the subtree adds an entry with its id and ref
        /// attributes, which are null when absent; duplicates are kept.
        /// </summary>
        private void readParameters(XmlReader xml)
        {
            xml.MoveToContent();//Used to skip <?xml version="1.0" encoding="UTF-8" ?>
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "logic_parameter":
                                this.parameters.Add(new HSLogicParameter(xml.GetAttribute("id", null), xml.GetAttribute("ref", null)));
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first parameter whose reference equals the argument by
        /// ordinal string comparison, or null when none does.
        /// </summary>
        internal HSLogicParameter FindParameter(string reference)
        {
            foreach ( var par in this.parameters)
            {
                if (par.reference == reference)
                {
                    return par;
                }
            }
            return null;
        }
    }

    public class HSCPTransformation
    {
        public int id;
        public string color;
        public string formula;
        public HSCPTransformation(int _id, string _col, string _formula)
        {
            id = _id;
            color = _col;
            formula = _formula;
        }
    }




    /// <summary>
    /// The constructor keeps only template slots marked Generated, in template order, each with id
    /// 0.
    /// </summary>
    public abstract class HSLogicDeviceData
    {
        public List<GeneratedSlot> slotList;
        public HSLogicDeviceData(Quad.Template tpl)
        {
            slotList = new List<GeneratedSlot>();
            foreach (var s in tpl.Slots)
            {
                if (s.Generated)
                {
                    slotList.Add(new GeneratedSlot(0, s.Connector));
                }
            }
        }
        /// <summary>
        /// Numbers the slots consecutively from start and returns the first unused value. Example:
        /// start 100 with three slots assigns 100, 101 and 102 and returns 103; with no slots it
        /// returns start.
        /// </summary>
        public virtual long GenerateSlotIDs(long start)
        {
            var id = start++;
            foreach (var s in slotList)
            {
                s.id = id++;
            }
            return id;
        }
        /// <summary>
        /// Sets the id of the first slot with the given name and reports whether such a slot was
        /// found.
        /// </summary>
        public bool SetIDOfSlot(string name, long id)
        {
            foreach (var s in this.slotList)
            {
                if (name == s.name)
                {
                    s.id = id;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first matching slot's id, or 0 when no slot has that name; 0 is also the id
        /// of a slot not yet numbered, so the two cases cannot be told apart.
        /// </summary>
        public long GetSlotID(string name)
        {
            foreach (var s in this.slotList)
            {
                if (name == s.name)
                {
                    return s.id;
                }
            }
            return 0;
        }
    }

    public class HSLogicCPDeviceData : HSLogicDeviceData
    {
        public string TemplateID;
        public string ID;
        public long ko_min;
        public long ko_max;
        public int coRed;
        public int coGreen;
        public int coBlue;
        public int coWhite;
        public int coRedRM;
        public int coGreenRM;
        public int coBlueRM;
        public int coWhiteRM;
        public int coCyteza;
        public int coCytezaRM;
        public int coTrigger;
        public int coSave;

        public long colorFromCYTEZA;
        public long colorToCYTEZA;
        public long storageInput;
        public long storageOutput;

        public long transformFromCYTEZA_Red;
        public long transformToCYTEZA_Red;
        public long transformFromCYTEZA_Green;
        public long transformToCYTEZA_Green;
        public long transformFromCYTEZA_Blue;
        public long transformToCYTEZA_Blue;
        public long transformFromCYTEZA_White;
        public long transformToCYTEZA_White;

        public string slot_color_in;
        public string slot_color_out;

        /// <summary>
        /// Copies the co range from the template's HSLogic settings. The TemplateID set here is
        /// overwritten by the TW subclass constructor, which runs after this one.
        /// </summary>
        public HSLogicCPDeviceData(Quad.Template tpl) : base(tpl)
        {
            this.TemplateID = "1-120";
            this.ko_min = tpl.HSLogic.ko_min;
            this.ko_max = tpl.HSLogic.ko_max;
        }
        /// <summary>
        /// Forwards to the base numbering unchanged.
        /// </summary>
        public override long GenerateSlotIDs(long start)
        {
            return base.GenerateSlotIDs(start);
        }
    }

    /// <summary>
    /// Variant with its own TemplateID value; all other data comes from the CP base.
    /// </summary>
    public sealed class HSLogicTWDeviceData : HSLogicCPDeviceData
    {
        public long ctbr_in;
        public long ctbr_out;

        public HSLogicTWDeviceData(Quad.Template tpl) : base(tpl)
        {
            this.TemplateID = "1-128";
        }
    }

    /// <summary>
    /// Parameter entry read from a logic_parameter element; FindParameter matches on reference.
    /// </summary>
    public sealed class HSLogicParameter
    {
        public string id { get; set; }
        public string reference { get; set; }

        public HSLogicParameter(string id, string reference)
        {
            this.id = id;
            this.reference = reference;
        }
    }
}
