/*
 * Builds afv images for a device through this.a, from either a source string with an int-to-int
 * map or an ry value. The inputs a form lacks go in as null, and the final flag is true only for
 * the source-and-map overload.
 */
using log4net;

public partial class DeviceImageBuilder
{
    #region ClassFields
    private ManagedTarget target;

    private static readonly ILog Log = LogManager.GetLogger("DeviceImage");
    #endregion
    #region Constructors
    public DeviceImageBuilder(ManagedTarget target)
    {
        this.target = target;
    }
    #endregion
    #region ClassMethods
    public afv BuildImage(object device, string source, System.Collections.Generic.Dictionary<int, int> map, ComStatus status, int code)
    {
        return this.a(device, (ry)null, source, map, status, code, true);
    }
    
    public afv BuildImage(object device, ry data, ComStatus status, int code)
    {
        return this.a(device, data, (string)null, (System.Collections.Generic.Dictionary<int, int>)null, status, code, false);
    }
    #endregion
}
