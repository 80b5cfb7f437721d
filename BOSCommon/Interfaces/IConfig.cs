using BOSCommon.Node.Common;
using DrawingImage = System.Drawing.Image;

namespace BOSCommon.Interfaces;

/// <summary>
/// The configuration program's connection to a server as its editors see it (the configuration panel): the node
/// tree it holds (Configuration), changes sent to the server, the tree view and the editor panels.
/// </summary>
public interface IConfig
{
    /// <summary>The main node of the server's tree as the program holds it.</summary>
    NodeHost Configuration { get; }

    NodeHost ExportConfiguration(string path);

    Task ImportConfiguration(Stream stream);

    NodeHost GetNodeCopy(string path);

    object GetNodeObject(string path);

    void SetValue(NodeHost host, string name, object value);

    void RefreshSubnodes(NodeHost host);

    void RefreshTreeNode(NodeHost host);

    void SelectNode(string path);

    /// <summary>The node tree view (a NodeTreeView).</summary>
    object GetConfigNodes();

    List<string> FindExternalUsages(string path);

    void ShowSettings(NodeHost host);

    void ShowValueSettings(NodeHost host);

    void ShowFunctions(NodeHost host);

    void ShowHelp(string nodeObjectType);

    void ImportNode();

    void ExportNode();

    void Undo();

    void Redo();

    DrawingImage GetIcon(string icon, int size);

    DrawingImage GetMedia(References.ImageReference image, int size);

    DrawingImage GetImageFromArray(byte[] data, string name, int size);

    Task SetDataFile(string path, Stream input, string fileName);

    void RegisterSubnodeManager(ISubnodeManager manager);
}

/// <summary>The configuration program's main form: the configuration panel it shows.</summary>
public interface IConfigMain
{
    IConfig IConfigPanel { get; }
}

/// <summary>An editor that shows a node's subnodes and follows their value changes.</summary>
public interface ISubnodeManager
{
    NodeHost Host { get; }

    void PropertyChanged(string objectName, string propertyName, object value);
}
