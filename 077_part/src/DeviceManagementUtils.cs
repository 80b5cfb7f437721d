/*
 * DeviceManagementUtils declares only a static log4net logger and no other members.
 */
using log4net;

public class DeviceManagementUtils
{
    #region ClassFields
    private static readonly ILog Log = LogManager.GetLogger("DeviceManagementUtils");
    #endregion
}
