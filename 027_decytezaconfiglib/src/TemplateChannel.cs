/*
 * Reads a channel element into three lists of small records. The constructor takes type and
 * function from the caller's reader, creates the lists, and hands the element's subtree to
 * LoadData. That method turns each connect, constrain and param element found below into a
 * ChannelLookup, ChannelConstrain or ParameterLookup and appends it in document order. Missing
 * attributes become null strings, false flags or zero offsets, and any other element is skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace de.cyteza.config_lib
{
    /// <summary>
    /// One connect element: the id it reads, the slot it names, and whether it is marked required.
    /// </summary>
    public class ChannelLookup
    {
        public string DpName
        {
            get; set;
        }

        public string SlotName
        {
            get; set;
        }

        public bool Required
        {
            get; set;
        }
    }

    /// <summary>
    /// One param element: its id, the parameter it names, and an integer offset.
    /// </summary>
    public class ParameterLookup
    {
        public string ParameterKey
        {
            get; set;
        }

        public string ParameterName
        {
            get; set;
        }

        public int Offset
        {
            get; set;
        }
    }

    public class ChannelConstrain
    {
        public ConstrainType Type
        {
            get; set;
        }

        public string Name
        {
            get; set;
        }

        public bool Assigned
        {
            get; set;
        }
    }

    public class TemplateChannel
    {
        public string ChannelType
        {
            get; set;
        }

        public string FunctionType
        {
            get; set;
        }

        // DPname, slot name, required?
        public List<ChannelLookup> connections;

        // type, name
        public List<ChannelConstrain> constrains;

        // key, name , offset
        public List<ParameterLookup> parameters;

        public TemplateChannel(XmlReader xml)
        {
            this.ChannelType = xml.GetAttribute("type");
            this.FunctionType = xml.GetAttribute("function");

            this.connections = new List<ChannelLookup>();
            this.constrains = new List<ChannelConstrain>();
            this.parameters = new List<ParameterLookup>();

            // The subtree keeps LoadData inside this channel element; disposing it leaves the
            // caller's reader at the element's end.
            using (XmlReader sr = xml.ReadSubtree())
            {
                this.LoadData(sr);
            }
        }

        private void LoadData(XmlReader xml)
        {
            xml.MoveToContent();

            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    switch (xml.Name)
                    {
                        case "connect":
                            ChannelLookup lookup = new ChannelLookup();
                            lookup.DpName = xml.GetAttribute("id");
                            lookup.SlotName = xml.GetAttribute("slot");
                            // Compared after upper-casing, so "true" and "True" both count; a
                            // missing attribute or any other text gives false.
                            lookup.Required = xml.GetAttribute("required") != null ? xml.GetAttribute("required").ToUpper() == "TRUE" : false;
                            this.connections.Add(lookup);
                            break;
                        case "constrain":
                            ChannelConstrain constrain = new ChannelConstrain();
                            ConstrainType type = ConstrainType.Slot;

                            // Enum.TryParse is case-sensitive here; when it fails, Type is not
                            // assigned and keeps the property's default value.
                            if (Enum.TryParse<ConstrainType>(xml.GetAttribute("type"), out type))
                            {
                                constrain.Type = type;
                            }

                            constrain.Name = xml.GetAttribute("name");

                            // Only slot constraints read assigned, with false for a missing or
                            // unparsable value; parameter constraints keep just type and name.
                            switch (constrain.Type)
                            {
                                case ConstrainType.Slot:
                                    bool assigned = false;
                                    bool.TryParse(xml.GetAttribute("assigned"), out assigned);
                                    constrain.Assigned = assigned;
                                    break;
                                case ConstrainType.Parameter:
                                    break;
                            }
                            this.constrains.Add(constrain);
                            break;
                        case "param":
                            ParameterLookup parameterLookup = new ParameterLookup();
                            parameterLookup.ParameterKey = xml.GetAttribute("id");
                            parameterLookup.ParameterName = xml.GetAttribute("parameter");
                            int offset = 0;
                            // A missing or non-numeric offset gives 0.
                            Int32.TryParse(xml.GetAttribute("offset"), out offset);
                            parameterLookup.Offset = offset;
                            this.parameters.Add(parameterLookup);
                            break;
                        // Here continue and break both move on to the next Read, since the switch
                        // is the last statement in the loop.
                        default:
                            continue;
                    }
                }
            }
        }
        
    }
}
