/*
 * Base WinForms control for editing one node setting. LoadControl stores the configuration and
 * host, marks the passed setting data as locked and keeps it as NewObjectState. RefreshControl
 * calls LoadControl again with those stored values. OnAfterNodeEdited writes NewObjectState's
 * value back to the host under EditedData's name.
 */
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSConfig.Editors.Common.Config.Interfaces;

public class ConfigControlBase : UserControl
{
    #region Variables
    public NodeSettingData EditedData;
    public NodeHost Host;
    public IConfig Config;

    public NodeSettingData LastObjectState;
    public NodeSettingData NewObjectState;

    #endregion

    #region Virtual funcs/properties

    public virtual bool Docked => false;

    public virtual void LoadControl(IConfig configuration, NodeHost selectedObject, NodeSettingData value)
    {
        Config = configuration;
        Host = selectedObject;
        value.LockConfig = true;
        NewObjectState = value;
        OnBeforeNodeEdited();
    }

    #endregion

    #region Node Editing

    public void RefreshControl()
    {
        // Config is only set in LoadControl, so this does nothing until LoadControl has run once.
        if (Config != null)
        {
            LoadControl(Config, Host, NewObjectState);
        }
    }

    public void OnBeforeNodeEdited()
    {

    }

    public virtual void OnAfterNodeEdited()
    {
        // EditedData must already be set by the caller whenever NewObjectState is non-null,
        // because its Name is read here.
        if (NewObjectState != null)
        {
            Host.SetSetting(EditedData.Name, NewObjectState.Value, false);
        }
    }
    #endregion
}
