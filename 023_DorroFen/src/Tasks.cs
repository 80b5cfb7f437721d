/*
 * Declares the Tasks system node, a folder for grouping tasks, and TasksFolder, whose Parents list
 * lets it sit under Tasks or under another TasksFolder, so folders can nest to any depth.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(SystemNode = true, DisplayName = "Tasks", Icon = "Tasks.svg", FolderNode=true, Info = "Contains logical operations.", Catergory = "Tasks")]
    public class Tasks : NodeBase
    {
        #region ConstructorAndDestructor
        public Tasks()
        {

        }

        public Tasks(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }
        #endregion      
    }

    /// <summary>
    /// Neither type has state or behaviour of its own, and they differ only in their NodeInfo
    /// attributes.
    /// </summary>
    [Serializable]
    [NodeInfo(DisplayName = "Tasks", Icon = "Folder.svg", FolderNode=true, Info = "Contains logical operations.", 
        Parents = "DorroFen.Tasks, DorroFen; DorroFen.TasksFolder, DorroFen", Catergory = "Tasks")]
    public class TasksFolder : NodeBase
    {
        #region ConstructorAndDestructor
        public TasksFolder()
        {

        }

        public TasksFolder(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }
        #endregion      
    }
}
