// Stand-in for the configurator's plug-in framework (de.cyteza.config_framework), which is not in the code base:
// the interfaces a config plug-in implements and the enumerations of the host's callbacks.
using System.Collections.Generic;
using System.Xml;

namespace de.cyteza.config_framework
{
    /// <summary>A config plug-in: the host creates it, hands it its data and the grid, and asks it for links and errors.</summary>
    public interface IPlugin
    {
        void Init(string defaultLang, XmlReader configXml, CPluginImageManager imageManager);
        void LoadFromArray(byte[] data);
        void SaveToArray(out byte[] data);
        void GetLinks(ref List<CPluginLink> links);
        CPluginListItems GetChilds();
        void OnSelectChild(CPluginListItem child, CGridFields fields);
        CPluginListItem CreateChild();
        bool DeleteChild(CPluginListItem child);
        void OnItemChanged(CHsBase item, ItemChangedTypes type);
        bool Validate(ref List<CPluginErrorItem> errors);
        void Free();
        void MoveChildUp(CPluginListItem child);
        void MoveChildDown(CPluginListItem child);
        void OnSelectNode(CGridFields fields);
        void OnGridChanged();
        bool CanAddChilds();
        bool CanDeleteChilds();
        bool CanMoveChilds();
        bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID);
        void DropOverGrid(CHsBase item, int fieldID);
        CPluginListItem DropOverList(CHsBase item);
    }

    /// <summary>A plug-in whose user texts are translated: pairs of key and text.</summary>
    public interface ILocalizablePlugin : IPlugin
    {
        string[,] L10NKeys { get; }
    }

    /// <summary>A plug-in that writes the widget project of the web client on transfer.</summary>
    public interface IWidgetProject
    {
        void Write(out byte[] data);
    }

    /// <summary>A plug-in that needs the files of the project it belongs to.</summary>
    public interface IProjectHS3
    {
        void SetHS3File(string hs3File);
        void SetInstanceID(string id);
        void SetConfigurationFile(string configFile);
        void SetProjectFile(string projectFile);
    }

    public enum ItemChangedTypes
    {
        Remove
    }

    /// <summary>Where the user drops a project object: the explorer tree, its list, the plug-in's list or its grid.</summary>
    public enum DragDropDestination
    {
        Explorer,
        ExplorerList,
        List,
        Grid
    }

    /// <summary>The host's explorer trees, by the item type of their objects.</summary>
    public enum CHsTreeView
    {
        /// <summary>Camera archives.</summary>
        Archives = 16100
    }

    public enum EPluginErrorMsgType
    {
        Warning,
        Error,
        emtError = Error
    }
}
