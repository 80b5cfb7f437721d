// Stand-in for the configurator's plug-in framework: the children a plug-in shows in the host's list, and the
// messages its validation hands back.
using System;
using System.Collections.Generic;

namespace de.cyteza.config_framework
{
    /// <summary>The children of a plug-in node, in the plug-in's order unless Sort is set.</summary>
    public class CPluginListItems
    {
        private readonly List<CPluginListItem> items = new List<CPluginListItem>();

        public CPluginListItems()
        {
            Sort = true;
        }

        public bool Sort { get; set; }

        public List<CPluginListItem> Items
        {
            get { return items; }
        }
    }

    /// <summary>One child: its ID and the plug-in's own object, shown by its ToString.</summary>
    public class CPluginListItem
    {
        public CPluginListItem(int id, object tag)
        {
            ID = id;
            Tag = tag;
        }

        public int ID { get; private set; }

        public object Tag { get; private set; }

        public override string ToString()
        {
            return Tag == null ? string.Empty : Convert.ToString(Tag);
        }
    }

    public class CPluginErrorItem
    {
        public CPluginErrorItem(EPluginErrorMsgType type, string message)
        {
            Type = type;
            Message = message;
        }

        public EPluginErrorMsgType Type { get; private set; }

        public string Message { get; private set; }

        /// <summary>Adds a message about one field of one item, naming the class that found it.</summary>
        public static void Log(List<CPluginErrorItem> errors, EPluginErrorMsgType type, Type source, string message, string item, string field)
        {
            errors.Add(new CPluginErrorItem(type, string.Format("{0}: {1} [{2}.{3}]", source.Name, message, item, field)));
        }

        public override string ToString()
        {
            return Type + ": " + Message;
        }
    }
}
