/*
 * Keeps the Templates node's tree of interface templates in line with the defaults shipped as an
 * embedded resource. InitTemplates chooses between a full rebuild and a merge.
 * LoadDefaultTemplates reads the resource and either replaces or imports the deserialized tree.
 * LastMergeVersion persists which installed version was last merged.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using BOSCommon;
using BOSCommon.Helpers;
using static BOSCommon.Helpers.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(SystemNode = true, DisplayName = "Templates", Icon = "Template.svg", Info = "User interface control templates.", ConfigPanel = "General.Config.TemplatesPanel", UnsortedNode = true)]
    public class Templates : NodeBase
    {
        #region ConstructorAndDestructor
        public Templates()
        {

        }

        public Templates(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }
        #endregion

        /// <summary>Name of the value template for temperatures (NodeValue Template).</summary>
        public const string Temperature = "Temperature [°C]";

        #region Settings
        [NodeSetting(Hidden=true)]
        public string LastMergeVersion { get; set; }
        #endregion

        #region CustomFunctions
        public void InitTemplates()
        {
            // A tree that does not have exactly two children, or whose second child has more than
            // three, is cleared and rebuilt. Otherwise the defaults are merged once per installed
            // version, so a restart does nothing until the version string changes.
            if (Host.GetNodeCount() != 2 || Host.GetNode(1).GetNodeCount() > 3)
            {
                Host.ClearNodes();
                LoadDefaultTemplates(true);
            }
            else
            {
                if (LastMergeVersion != BOSCommon.Helpers.Instance.AssemblyInfo.GetInstalledVersion())
                {
                    LoadDefaultTemplates(false);
                    LastMergeVersion = BOSCommon.Helpers.Instance.AssemblyInfo.GetInstalledVersion();
                    Host.PropertyChanged(nameof(LastMergeVersion), LastMergeVersion);
                }
            }  
        }

        [NodeFunction]
        public void LoadDefaultTemplates(bool overwrite)
        {
            // Any failure, such as the assembly or resource not being found, is swallowed, and
            // after ClearNodes in InitTemplates that leaves the tree empty.
            try
            {
                var assembly = Assembly.Load("BOSDefault");
                using (var stream = assembly.GetManifestResourceStream("BOSDefault.Templates.bos"))
                {
                    var formatter = new BinaryFormatter { Binder = new TypeNameConverter(), TypeFormat = FormatterTypeStyle.TypesWhenNeeded, FilterLevel = TypeFilterLevel.Full, SurrogateSelector = ConfigurationHelper.SurrogateSelector };
                    // Only a NodeHost result is used, and any other type leaves the tree as it
                    // was.
                    if (formatter.Deserialize(stream) is NodeHost nodeHost)
                    {
                        if (overwrite)
                        {
                            Host.ReplaceNode(nodeHost);
                        }
                        else
                        {
                            Host.ImportNode(nodeHost);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored not very important
            }
        }
        #endregion
    }
}
